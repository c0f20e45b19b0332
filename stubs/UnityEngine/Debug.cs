// Stand-in for the Unity engine: Debug (the log goes to standard output).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object s_lock = new object();

        /// <summary>
        /// Always true here; Unity gives false in a non-development player build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Write(null, message); }

        public static void LogWarning(object message) { Write("Warning: ", message); }

        public static void LogError(object message) { Write("Error: ", message); }

        static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (s_lock)
            {
                Console.Out.WriteLine(prefix == null ? text : prefix + text);
                Console.Out.Flush();
            }
        }
    }
}
