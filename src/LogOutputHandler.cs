/*
 * Routes log text through one MonoBehaviour kept in the static instance field. Awake hooks the
 * instance handler to Unity's logMessageReceived, and OnDestroy unhooks it. The static HandleLog
 * prints with Debug.Log, then passes the text to the live instance if one exists.
 */
using UnityEngine;

public class LogOutputHandler : MonoBehaviour
{
    static string message = string.Empty;

    public static LogOutputHandler instance;

    bool canLog = true;
    string level = string.Empty;

    void Awake()
    {
        instance = this;
        Application.logMessageReceived += this.HandleLog;
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= this.HandleLog;
    }

    public void HandleLog(string logString, string stackTrace, LogType type)
    {
    }

    public static void HandleLog(string logString, LogType type = LogType.Exception)
    {
        Debug.Log(logString);

        if ( instance != null)
            instance.HandleLog(logString, string.Empty, type);
    }

    public static void SendMessage()
    {
        // The pending message is cleared only while an instance exists.
        if ( instance != null)
            message = string.Empty;
    }

    public static void AddToNextMessage( string logstring )
    {
    }
}
