/*
 * Forwards the static OnPause and OnResume actions to this object's inspector events while it is
 * enabled. The statics start with empty delegates so they can be invoked with no listeners.
 * Unsubscribing in OnDisable keeps disabled objects from responding.
 */
using UnityEngine;
using UnityEngine.Events;

public class PauseEvents : MonoBehaviour
{
    [SerializeField]
    private UnityEvent onPause;

    [SerializeField]
    private UnityEvent onResume;


    public static System.Action OnPause = delegate { };
    public static System.Action OnResume = delegate { };

    private void OnEnable()
    {
        OnPause += onPause.Invoke;
        OnResume += onResume.Invoke;
    }

    private void OnDisable()
    {
        // Removal matches because delegates with the same target and method compare equal.
        OnPause -= onPause.Invoke;
        OnResume -= onResume.Invoke;
    }
}
