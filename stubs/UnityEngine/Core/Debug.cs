// Stands in for UnityEngine.Debug: every log line goes to the engine's output (standard output).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Always true here; Unity gives false in a player built without the development build
        /// option.
        /// </summary>
        public static bool isDebugBuild => true;

        public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");

        public static void Log(object message, Object context) => Log(message);

        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));

        public static void LogWarning(object message) => Engine.Print("warning: " + message);

        public static void LogWarning(object message, Object context) => LogWarning(message);

        public static void LogError(object message) => Engine.Print("error: " + message);

        public static void LogError(object message, Object context) => LogError(message);

        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));

        public static void LogException(Exception exception) => Engine.Print("exception: " + exception);

        public static void Break() => Engine.Print("Debug.Break");

        public static void DrawLine(Vector3 start, Vector3 end) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
