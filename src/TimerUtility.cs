/*
 * Asset that exposes Timer's static controls as instance methods. UnityEvents set in the inspector
 * can then target this asset to reset, adjust, pause or resume the countdown.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TimerUtility", menuName = "Utility/Timer Utility")]
public class TimerUtility : ScriptableObject
{
    public void Reset()
    {
        Timer.Reset();
    }

    public void AddTime(float seconds)
    {
        Timer.AddTime(seconds);
    }

    public void SubtractTime(float seconds)
    {
        Timer.SubtractTime(seconds);
    }

    public void Pause()
    {
        Timer.Pause();
    }

    public void Resume()
    {
        Timer.Resume();
    }

    public void TogglePauseState()
    {
        Timer.TogglePauseState();
    }
}
