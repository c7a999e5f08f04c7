// Stand-in for Unity's Debug: messages are kept for the host; errors also go to the standard error stream.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Logs.Add(message == null ? "Null" : message.ToString());
        }

        public static void Log(object message, Object context)
        {
            Log(message);
        }

        /// <summary>
        /// Warnings are recorded just as Log messages are; Unity logs them with the warning type.
        /// </summary>
        public static void LogWarning(object message)
        {
            Log(message);
        }

        public static void LogWarning(object message, Object context)
        {
            Log(message);
        }

        public static void LogError(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Host.Errors.Add(text);
            Console.Error.WriteLine(text);
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        internal static void LogException(Exception exception)
        {
            LogError(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
        {
        }
    }
}
