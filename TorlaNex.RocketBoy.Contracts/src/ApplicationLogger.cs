/*
 * Static relay for log output that writes nothing itself. Each method turns its argument into a
 * string and raises the matching event, and the subscribed handlers decide where the text goes.
 * Every event starts with an empty handler, so raising one with no other subscribers does nothing.
 * Handlers run synchronously on the calling thread.
 */
using System;

namespace TorlaNex.RocketBoy.Contracts
{
    public static class ApplicationLogger
    {
        public static event Action<string> OnLog = e => { };
        public static event Action<string> OnWarning = e => { };
        public static event Action<string> OnError = e => { };
        public static event Action<Exception> OnException = e => { };

        /// <summary>
        /// Calls ToString on the argument, so a null log throws NullReferenceException before any
        /// handler runs.
        /// </summary>
        public static void Log(object log)
        {
            ApplicationLogger.OnLog?.Invoke(log.ToString());
        }

        public static void LogWarning(object warning)
        {
            ApplicationLogger.OnWarning?.Invoke(warning.ToString());
        }

        public static void LogError(object error)
        {
            ApplicationLogger.OnError?.Invoke(error.ToString());
        }

        /// <summary>
        /// string.Format throws FormatException when the format refers to more arguments than objs
        /// holds.
        /// </summary>
        public static void LogFormat(string format, params object[] objs)
        {
            ApplicationLogger.OnLog?.Invoke(string.Format(format, objs));
        }

        public static void LogWarningFormat(string format, params object[] objs)
        {
            ApplicationLogger.OnWarning?.Invoke(string.Format(format, objs));
        }

        public static void LogErrorFormat(string format, params object[] objs)
        {
            ApplicationLogger.OnError?.Invoke(string.Format(format, objs));
        }

        public static void LogException(Exception e)
        {
            ApplicationLogger.OnException?.Invoke(e);
        }
    }
}
