/*
 * A stand-in for Unity's engine: Debug writes each message to the console, led by its LogType.
 */
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Log,
        Warning,
        Error,
        Assert,
        Exception
    }

    public static class Debug
    {
        static void Write(LogType logType, object message)
        {
            Console.WriteLine(logType + ": " + message);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        /// <summary>
        /// Every context argument below is ignored here; in Unity it names the object that the
        /// Editor highlights when the message is selected.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogFormat(Object context, string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogWarningFormat(Object context, string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogErrorFormat(Object context, string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Write(LogType.Assert, "Assertion failed");
            }
        }
    }
}
