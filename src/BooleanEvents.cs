/*
 * Routes one boolean to one of two inspector-assigned events, so a single bool-valued call can
 * drive separate true and false responses.
 */
using UnityEngine;
using UnityEngine.Events;

public class BooleanEvents : MonoBehaviour
{
    [SerializeField]
    private UnityEvent onTrue;

    [SerializeField]
    private UnityEvent onFalse;

    public void Trigger(bool value)
    {
        if (value)
        {
            onTrue?.Invoke();
        }
        else
        {
            onFalse?.Invoke();
        }
    }
}
