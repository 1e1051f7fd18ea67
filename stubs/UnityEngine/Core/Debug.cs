// Stand-in for the Unity engine (UnityEngine): Debug; log calls write to standard output and raise
// Application.logMessageReceived. Drawing calls do nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static readonly object s_Lock = new object();

        /// <summary>
        /// Always true in this stub; in Unity it is true only in the Editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static bool developerConsoleVisible { get; set; }

        public static void Log(object message) { Write(LogType.Log, message, null); }
        /// <summary>
        /// The context object is ignored here and in every overload below; Unity uses it to
        /// highlight that object in the Editor when the message is selected.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message, null); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args), null); }
        public static void LogFormat(Object context, string format, params object[] args) { Write(LogType.Log, string.Format(format, args), null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, null); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), null); }
        public static void LogWarningFormat(Object context, string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), null); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message, null); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), null); }
        public static void LogErrorFormat(Object context, string format, params object[] args) { Write(LogType.Error, string.Format(format, args), null); }
        public static void LogAssertion(object message) { Write(LogType.Assert, message, null); }
        // As Unity does: the innermost exception with its stack, then a "Rethrow as" line and stack for each outer one.
        public static void LogException(Exception exception)
        {
            if (exception == null)
            {
                Write(LogType.Exception, "null", "");
                return;
            }
            string stack = "";
            Exception inner = exception;
            for (; inner.InnerException != null; inner = inner.InnerException)
                stack = "Rethrow as " + inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace + (stack.Length > 0 ? "\n" : "") + stack;
            Write(LogType.Exception, inner.GetType().Name + ": " + inner.Message, inner.StackTrace + (stack.Length > 0 ? "\n" : "") + stack);
        }
        public static void LogException(Exception exception, Object context) { LogException(exception); }

        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message, null); }
        public static void Assert(bool condition, string message) { if (!condition) Write(LogType.Assert, message, null); }

        /// <summary>
        /// Does nothing here; in the Unity Editor it pauses play mode.
        /// </summary>
        public static void Break() { }
        public static void ClearDeveloperConsole() { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        private static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (s_Lock)
            {
                string prefix = type == LogType.Log ? "" : type + ": ";
                try
                {
                    System.Console.Out.WriteLine(prefix + text);
                    if (!string.IsNullOrEmpty(stackTrace)) System.Console.Out.WriteLine(stackTrace);
                    System.Console.Out.Flush();
                }
                catch (System.IO.IOException)
                {
                    // Standard output was closed by the reader; the log still reaches logMessageReceived.
                }
            }
            Application.RaiseLog(text, stackTrace ?? "", type);
        }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }
}
