/*
 * Starts the song at a point that matches how much of the Timer has already elapsed, so music
 * position follows game time rather than always starting fresh.
 */
using System.Collections;
using UnityEngine;

public class AdaptiveMusic : MonoBehaviour
{
    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    private float startOfSongInSeconds = 96;

    private IEnumerator Start()
    {
        yield return null; // wait a frame for Variables to be intialized

        SetPlaybackLocationToTimer();
        audioSource.Play();
    }

    public void SetPlaybackLocationToTimer()
    {
        // Example: with a start of 96, StartingSeconds of 60 and 45 remaining, playback begins at
        // 96 + 15 = 111 seconds.
        audioSource.time = startOfSongInSeconds + Timer.StartingSeconds - Timer.SecondsRemaining;
    }
}
