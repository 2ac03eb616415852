/*
 * Fires an inspector-assigned event once in Start, so scene setup can run without a custom script.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnStart : MonoBehaviour
{
    [SerializeField]
    private UnityEvent start;

    void Start()
    {
        start?.Invoke();
    }
}
