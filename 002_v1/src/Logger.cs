/*
 * Sends messages to Unity's console through UnityEngine.Debug only when two gates pass: ENABLE_LOG
 * must be defined where a call is compiled, since the Conditional attribute otherwise drops the
 * call and its argument evaluation, and the running build must be a debug build.
 */
using System.Diagnostics;

public static class Logger
{
    [Conditional("ENABLE_LOG")]
    public static void Log(object message)
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            // A null message logs just the newline, because concatenation treats null as empty.
            UnityEngine.Debug.Log(message + "\n");
        }
    }

    [Conditional("ENABLE_LOG")]
    public static void LogFormat(string format, params object[] args)
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(string.Format(format, args));
        }
    }

    [Conditional("ENABLE_LOG")]
    public static void LogWarning(object message)
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            UnityEngine.Debug.LogWarning(message + "\n");
        }
    }

    [Conditional("ENABLE_LOG")]
    public static void LogFormatWarning(string message, params object[] args)
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            UnityEngine.Debug.LogWarning(string.Format(message, args));
        }
    }

    [Conditional("ENABLE_LOG")]
    public static void LogError(object message)
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            UnityEngine.Debug.LogError(message + "\n");
        }
    }

    public static void Crash()
    {
        Crash();
    }
}
