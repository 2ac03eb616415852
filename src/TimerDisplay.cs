/*
 * Rewrites the text each frame with the remaining time between the prefix and suffix. For example,
 * 75.5 seconds shows as 1:15.500.
 */
using TMPro;
using UnityEngine;

public class TimerDisplay : MonoBehaviour
{
    [SerializeField]
    private TMP_Text timerText;

    [SerializeField]
    private string prefix;
    [SerializeField]
    private string suffix;

    void Update()
    {
        timerText.text = string.Format("{0}{1:m\\:ss\\.fff}{2}", prefix, System.TimeSpan.FromSeconds(Timer.SecondsRemaining), suffix);
    }
}
