/*
 * An asset that lets inspector events destroy a GameObject or component through Object.Destroy
 * without a scene reference.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Utility/Destruction Utility")]

public class DestructionUtility : ScriptableObject
{
    public void Destroy(GameObject gameObject)
    {
        Object.Destroy(gameObject);
    }

    public void Destroy(Component component)
    {
        Object.Destroy(component);
    }
}
