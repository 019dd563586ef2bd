// Stand-in for UnityEngine's Debug (Unity can't be had here): each message is one line on the console.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Log messages, written to the console, one line each.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        /// <summary>
        /// The exception's type and message.
        /// </summary>
        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().FullName + ": " + exception.Message);
        }
    }
}
