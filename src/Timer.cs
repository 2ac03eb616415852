/*
 * Static countdown measured from level load. The remaining time is the total budget minus
 * Time.timeSinceLevelLoad, floored at zero. Adding or subtracting time shifts the budget and
 * raises the matching TimeChangeEvents signal, but only while time is left.
 */
using UnityEngine;

public class Timer
{
    public const float StartingSeconds = 60f;

    private static float totalSeconds = StartingSeconds;
    public static float SecondsRemaining
    {
        // timeSinceLevelLoad is scaled time, so Pause setting timeScale to 0 also freezes the
        // countdown.
        get { return Mathf.Max(totalSeconds - Time.timeSinceLevelLoad, 0); }
    }

    public static bool IsPaused
    {
        get { return Time.timeScale == 0; }
    }

    public static void AddTime(float seconds)
    {
        // Once the countdown expires, its time can no longer change.
        if (SecondsRemaining <= 0)
        {
            return;
        }

        totalSeconds += seconds;
        TimeChangeEvents.OnAdd();
    }

    public static void SubtractTime(float seconds)
    {
        if (SecondsRemaining <= 0)
        {
            return;
        }

        totalSeconds -= seconds;
        TimeChangeEvents.OnSubtract();
    }

    public static void Pause()
    {
        Time.timeScale = 0;

        // Pausing after expiry still stops time, but the pause signal is not raised.
        if (SecondsRemaining > 0)
        {
            PauseEvents.OnPause();
        }
    }

    public static void Resume()
    {
        Time.timeScale = 1;

        if (SecondsRemaining > 0)
        {
            PauseEvents.OnResume();
        }
    }

    public static void TogglePauseState()
    {
        if (IsPaused)
        {
            Resume();
        }
        else
        {
            Pause();
        }
    }

    public static void Reset()
    {
        totalSeconds = StartingSeconds;
        Time.timeScale = 1f;
    }
}
