/*
 * Fires one of two inspector events at random, succeeding with the configured probability.
 */
using UnityEngine;
using UnityEngine.Events;

public class ChanceEvent : MonoBehaviour
{
    [SerializeField, Range(0, 1)]
    private float chanceOfSuccess = 0.5f;

    [SerializeField]
    private UnityEvent onSucceed;

    [SerializeField]
    private UnityEvent onFail;

    public void TemptChance()
    {
        // Random.value lies between 0 and 1, so a chance of 0 never succeeds; at a chance of 0.25,
        // a roll of 0.3 fails.
        if (Random.value < chanceOfSuccess)
        {
            onSucceed?.Invoke();
        }
        else
        {
            onFail?.Invoke();
        }
    }
}
