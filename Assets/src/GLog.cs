/*
 * Forwards every message to UnityEngine.Debug at the matching level (Log, LogWarning, LogError,
 * LogException), so Unity's console and log file decide where it ends up. Category overloads put
 * the category name in brackets in front, Format overloads run string.Format before that, and
 * context overloads pass a Unity object along with the line.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's logger: writes each line to the Unity log, prefixed with its category.
/// </summary>
public static class GLog
{
    public static GLogConfig config;

    /// <summary>
    /// Builds "[NAME] message" from the enum member's name; for example GLogCategory.UI with
    /// "opened" gives "[UI] opened", so renaming a member changes the text in the logs.
    /// </summary>
    static string Prefix(GLogCategory category, string message)
    {
        return string.Concat("[", category.ToString(), "] ", message);
    }

    public static void Log(string message)
    {
        Debug.Log(message);
    }

    public static void Log(GLogCategory category, string message)
    {
        Debug.Log(Prefix(category, message));
    }

    /// <summary>
    /// string.Format throws FormatException when format refers to an index beyond args, and then
    /// nothing reaches the log.
    /// </summary>
    public static void LogFormat(string format, params object[] args)
    {
        Debug.Log(string.Format(format, args));
    }

    public static void LogFormat(GLogCategory category, string format, params object[] args)
    {
        Debug.Log(Prefix(category, string.Format(format, args)));
    }

    /// <summary>
    /// The context object is handed to Unity with the line, so selecting the entry in the editor
    /// console highlights that object.
    /// </summary>
    public static void LogFormat(UnityEngine.Object context, GLogCategory category, string format, params object[] args)
    {
        Debug.Log(Prefix(category, string.Format(format, args)), context);
    }

    public static void LogWarning(string message)
    {
        Debug.LogWarning(message);
    }

    public static void LogWarning(string message, UnityEngine.Object context)
    {
        Debug.LogWarning(message, context);
    }

    public static void LogWarning(GLogCategory category, string message)
    {
        Debug.LogWarning(Prefix(category, message));
    }

    public static void LogWarning(GLogCategory category, string message, UnityEngine.Object context)
    {
        Debug.LogWarning(Prefix(category, message), context);
    }

    public static void LogWarningFormat(string format, params object[] args)
    {
        Debug.LogWarning(string.Format(format, args));
    }

    public static void LogWarningFormat(GLogCategory category, string format, params object[] args)
    {
        Debug.LogWarning(Prefix(category, string.Format(format, args)));
    }

    public static void LogWarningFormat(UnityEngine.Object context, GLogCategory category, string format, params object[] args)
    {
        Debug.LogWarning(Prefix(category, string.Format(format, args)), context);
    }

    public static void LogError(string message)
    {
        Debug.LogError(message);
    }

    public static void LogError(string message, UnityEngine.Object context)
    {
        Debug.LogError(message, context);
    }

    public static void LogError(GLogCategory category, string message)
    {
        Debug.LogError(Prefix(category, message));
    }

    public static void LogError(GLogCategory category, string message, UnityEngine.Object context)
    {
        Debug.LogError(Prefix(category, message), context);
    }

    public static void LogErrorFormat(string format, params object[] args)
    {
        Debug.LogError(string.Format(format, args));
    }

    public static void LogErrorFormat(GLogCategory category, string format, params object[] args)
    {
        Debug.LogError(Prefix(category, string.Format(format, args)));
    }

    /// <summary>
    /// Unity logs the exception with its own type, message and stack trace; no prefix is added
    /// here.
    /// </summary>
    public static void LogException(Exception exception)
    {
        Debug.LogException(exception);
    }

    /// <summary>
    /// Produces the same entry as the overload without a category.
    /// </summary>
    public static void LogException(GLogCategory category, Exception exception)
    {
        Debug.LogException(exception);
    }

    /// <summary>
    /// Called once when the application quits.
    /// </summary>
    public static void CleanUp()
    {
        // Only the settings reference is released; the logging methods still write to the Unity
        // log after this call.
        config = null;
    }
}
