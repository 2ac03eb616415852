/*
 * Relays Timer's static add and subtract signals to UnityEvents set in the inspector, but only
 * while this component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class TimeChangeEvents : MonoBehaviour
{
    [SerializeField]
    private UnityEvent onAdd;
    [SerializeField]
    private UnityEvent onSubtract;

    /// <summary>
    /// Starting with empty delegates lets Timer invoke these with no subscribers.
    /// </summary>
    public static System.Action OnAdd = () => { };
    public static System.Action OnSubtract = () => { };

    void OnEnable()
    {
        OnAdd += onAdd.Invoke;
        OnSubtract += onSubtract.Invoke;
    }

    void OnDisable()
    {
        OnAdd -= onAdd.Invoke;
        OnSubtract -= onSubtract.Invoke;
    }
}
