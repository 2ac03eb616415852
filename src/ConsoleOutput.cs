/*
 * Mirrors Unity's log into a colour-tagged text buffer and passes the whole buffer to a UnityEvent
 * on every message, for an in-game console. The buffer is static, so it survives scene loads and a
 * new instance notes the change. Each instance subscribes in Awake and unsubscribes in OnDestroy.
 * A run of messages containing the ignored netcode text shows as one full line followed by dots.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class ConsoleOutput : MonoBehaviour
{
    const string Ignore = "[Netcode] Syncing Time To Clients";

    private const int TruncationLength = 5000;

    [SerializeField]
    private bool triggerWhileDisabled = true;

    [SerializeField]
    private UnityEvent<string> onLogRecieved = new UnityEvent<string>();

    private string currentLog = "";
    private static string fullLog = "";

    private void Awake()
    {
        Application.logMessageReceived += UpdateLog;

        // A non-empty static buffer means an earlier instance already logged, so this Awake
        // follows a scene change.
        if (fullLog != "")
        {
            UpdateLog("Detected scene change.", "", LogType.Log);
        }
    }

    private void OnDestroy()
    {
        Application.logMessageReceived -= UpdateLog;
    }

    public void UpdateLog(string logString, string stackTrace, LogType type)
    {
        // With triggerWhileDisabled set, an inactive console still accumulates messages.
        if (!isActiveAndEnabled && !triggerWhileDisabled)
        {
            return;
        }

        // After a line with the ignored text, further ignored messages append only "." each; any
        // other message brings back normal formatting.
        if (currentLog.Contains(Ignore) || currentLog == ".")
        {
            if (logString.Contains(Ignore))
            {
                currentLog = ".";
            }
            else
            {
                // Each line starts with a newline, the log type's first letter in its colour, and
                // the time of day.
                currentLog = $"\n<color=\"{LogColor(type)}\">{type.ToString()[0]}</color> [{DateTime.Now.TimeOfDay:hh\\:mm\\:ss}] {logString}";
            }
        }
        else
        {
            currentLog = $"\n<color=\"{LogColor(type)}\">{type.ToString()[0]}</color> [{DateTime.Now.TimeOfDay:hh\\:mm\\:ss}] {logString}";
        }

        fullLog += currentLog;

        if (fullLog.Length > TruncationLength)
        {
            // Keeps a marker plus the last 5000 characters; for example, a 5200-character log
            // loses its first 200.
            fullLog = "--Truncated--\n" + fullLog[^TruncationLength..];
        }

        onLogRecieved?.Invoke(fullLog);
    }

    public string LogColor(LogType logType)
    {
        return logType switch
        {
            LogType.Error => "red",
            LogType.Assert => "black",
            LogType.Warning => "yellow",
            LogType.Log => "grey",
            LogType.Exception => "orange",
            _ => "pink"
        };
    }

    /// <summary>
    /// These forward to Debug, so their messages come back through UpdateLog via the subscription.
    /// </summary>
    public void Log(string message)
    {
        Debug.Log(message);
    }

    public void LogWarning(string message)
    {
        Debug.LogWarning(message);
    }

    public void LogError(string message)
    {
        Debug.LogError(message);
    }
}
