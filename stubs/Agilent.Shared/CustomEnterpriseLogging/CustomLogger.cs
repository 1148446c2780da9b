// Stand-in for the shared logging library's logger (outside code): writes each entry to the trace listeners.
using System;
using System.Diagnostics;

namespace Agilent.Shared.CustomEnterpriseLogging
{
    public static class CustomLogger
    {
        public static void AddDebugLog(string message, LoggingPriorities priority)
        {
            Trace.WriteLine(string.Format("[{0}] {1}", priority, message));
        }

        public static void AddExceptionLog(Exception exception, LoggingPriorities priority)
        {
            Trace.WriteLine(string.Format("[{0}] {1}", priority, exception));
        }

        public static void AddExceptionLog(Exception exception)
        {
            AddExceptionLog(exception, LoggingPriorities.High);
        }

        public static void AddErrorLog(string message, LoggingPriorities priority = LoggingPriorities.High)
        {
            Trace.WriteLine(string.Format("[{0}] Error: {1}", priority, message));
        }

        /// <summary>The logging configuration file in use (the listeners it names are not read here).</summary>
        public static string ConfigFile { get; private set; }

        public static void ChangeConfigFile(string configFile)
        {
            ConfigFile = configFile;
        }
    }
}
