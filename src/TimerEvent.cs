/*
 * Fires atOrBelowTime on the frame the countdown drops to the threshold and aboveTime on the frame
 * it rises back above it, as after AddTime. Each crossing fires once, not every frame.
 */
using UnityEngine;
using UnityEngine.Events;

public class TimerEvent : MonoBehaviour
{
    [SerializeField]
    private float secondsRemaining;
    [SerializeField]
    private UnityEvent aboveTime;
    [SerializeField]
    private UnityEvent atOrBelowTime;

    /// <summary>
    /// This starts at 0, so with a non-negative threshold the first frame spent above it fires
    /// aboveTime.
    /// </summary>
    private float timeLastFrame;

    void Update()
    {
        if (timeLastFrame > secondsRemaining
            && Timer.SecondsRemaining <= secondsRemaining)
        {
            atOrBelowTime?.Invoke();
        }
        else if (Timer.SecondsRemaining > secondsRemaining
            && timeLastFrame <= secondsRemaining)
        {
            aboveTime?.Invoke();
        }

        timeLastFrame = Timer.SecondsRemaining;
    }
}
