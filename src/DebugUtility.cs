/*
 * An asset whose methods forward to Unity's logger, so inspector events can log without a scene
 * component. The object overloads log the object's name and pass the object as context, letting
 * the console highlight it.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Utility/Debug Utility")]
public class DebugUtility : ScriptableObject
{
    public void Log(string message)
    {
        Debug.Log(message);
    }

    public void LogWarning(string message)
    {
        Debug.LogWarning(message);
    }

    public void LogError(string message)
    {
        Debug.LogError(message);
    }

    public void Log(UnityEngine.Object unityObject)
    {
        Debug.Log(unityObject.name, unityObject);
    }

    public void LogWarning(UnityEngine.Object unityObject)
    {
        Debug.LogWarning(unityObject.name, unityObject);
    }

    public void LogError(UnityEngine.Object unityObject)
    {
        Debug.LogError(unityObject.name, unityObject);
    }
}
