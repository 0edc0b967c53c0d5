// Stand-in for UnityEngine.Debug: one line per message on stdout, raising Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Always false here, whereas Unity gives true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => false;

        static void Write(LogType type, string message, string stack)
        {
            string prefix = type == LogType.Log ? "" : type + ": ";
            Console.WriteLine(prefix + message);
            Application.Raise(message, stack, type);
        }

        static string Text(object message) => message == null ? "Null" : message.ToString();

        public static void Log(object message) => Write(LogType.Log, Text(message), "");
        public static void LogWarning(object message) => Write(LogType.Warning, Text(message), "");
        public static void LogError(object message) => Write(LogType.Error, Text(message), "");
        public static void LogException(Exception exception) => LogException(exception, null);
        public static void LogException(Exception exception, Object context)
        {
            var at = exception.StackTrace?.Split('\n')[0].Trim();
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + (at != null ? " " + at : ""), exception.StackTrace ?? "");
        }
    }
}
