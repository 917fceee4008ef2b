// Stand-in for the vendor's logger (ArchestrA.Diagnostics.Logger), which is not to be had here.
// A small working replacement holding only the members the libraries call: each call writes one
// line through System.Diagnostics.Trace, and each registered custom flag gets a number of its own.
using System.Collections.Generic;
using System.Diagnostics;

namespace ArchestrA.Diagnostics
{
    /// <summary>
    /// Writes the libraries' log lines through <see cref="Trace"/>.
    /// </summary>
    public static class Logger
    {
        private static readonly Dictionary<string, int> customFlags = new Dictionary<string, int>();
        private static readonly List<string> customFlagNames = new List<string>();

        public static void LogEntryExit(string message)
        {
            Write("EntryExit", message);
        }

        public static void LogTrace(string message)
        {
            Write("Trace", message);
        }

        public static void LogWarning(string message)
        {
            Write("Warning", message);
        }

        public static void LogError(string message)
        {
            Write("Error", message);
        }

        /// <summary>
        /// Registers a custom log flag by name and returns its number; a name registered again
        /// gets the number it had.
        /// </summary>
        public static int LogRegisterCustomFlag(string name)
        {
            lock (customFlags)
            {
                int flag;
                if (!customFlags.TryGetValue(name, out flag))
                {
                    flag = customFlagNames.Count + 1;
                    customFlags.Add(name, flag);
                    customFlagNames.Add(name);
                }
                return flag;
            }
        }

        public static void LogCustom(int flag, string message)
        {
            string name;
            lock (customFlags)
            {
                name = flag > 0 && flag <= customFlagNames.Count ? customFlagNames[flag - 1] : "Custom" + flag;
            }
            Write(name, message);
        }

        private static void Write(string category, string message)
        {
            Trace.WriteLine(message, category);
        }
    }
}
