// Stand-in for UnityEngine.Debug: each log is one line on standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string level, object message) => Console.Out.WriteLine(level + message);

        public static void Log(object message) => Write("", message);
        /// <summary>
        /// The context object is ignored here; in Unity it selects that object in the editor when
        /// the log entry is clicked.
        /// </summary>
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogError(object message, Object context) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
    }
}
