using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Since this is a library, there are some issues in operating the underlying 
    /// trace DLL(s) often used for debug or diagnostic output to a file.
    /// 
    /// 1) Since this is a library and often DLLs, exception handlers, etc. may be present the 
    /// underlying trace DLL(s) must function with multiple instances and especially multiple 
    /// concurrent executions.
    /// 
    /// 2) Each call to Entry with a level constitutes a scope.  Exit must be called with the same 
    /// level at the end of the scope.  In this way, output can be seen based on what is important to 
    /// see (based on level), and trace output can be indented to present a visually appealing, 
    /// easy-to-read display.
    /// 
    /// 3) Call TR_SET_MODULE() first to set a name to identify traces from this assembly/library.  
    /// Because there might be multiple assemblies using the same underlying trace DLL(s), be sure 
    /// to use a name that is unique to this assembly (e.g. "Studylib.Wl.Submit")
    /// </summary>
    internal class TraceMe
    {
        /// <summary>
        /// Entry points are bound by their decorated C++ export names, so renaming or changing a
        /// parameter type in the native library breaks the binding at first call, not at load.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Entry(int lModuleId, int level, string funcName);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(int lModuleId, string newVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_IsTraceOn();

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetTraceFlag(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetIndent(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Exit(int lModuleId, int level, string funcName);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);

        public static void TR_SET_MODULE(string traceKey)
        {
            // on any exception we just reset the s_ModuleID to disable any
            // call to C Trace
            try
            {
                // Int32.MinValue is the sentinel for "no module"; every public method checks it
                // first, so a failed create or name leaves all tracing as a no-op.
                if (!TraceMe.CTrace_CreateModuleId(ref TraceMe.s_ModuleID))
                {
                    TraceMe.s_ModuleID = Int32.MinValue;
                    return;
                }

                // A module id without a name is also dropped, so traces are never emitted under an
                // unnamed module.
                if (!TraceMe.CTrace_SetNameOfModule(TraceMe.s_ModuleID, traceKey))
                {
                    TraceMe.s_ModuleID = Int32.MinValue;
                    return;
                }
            }
            catch
            {
                TraceMe.s_ModuleID = Int32.MinValue;
            }
        }

        /// <summary>
        /// Opens a trace scope at the given level; pair it with Exit at the same level so the
        /// native indent stays balanced.
        /// </summary>
        public static void Entry(int level, string functionName)
        {
            if (TraceMe.s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                // The bool result is ignored; a false return leaves no trace of its own and the
                // caller carries on.
                TraceMe.CTrace_Entry(TraceMe.s_ModuleID, level, functionName);
            }
            catch
            {
                // swallow trace errors, unreachable trace is not a critical exception
            }
        }

        /// <summary>
        /// Closes the scope opened by Entry with the same level and function name.
        /// </summary>
        public static void Exit(int level, string functionName)
        {
            if (TraceMe.s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                TraceMe.CTrace_Exit(TraceMe.s_ModuleID, level, functionName);
            }
            catch
            {
                // swallow trace errors, unreachable trace is not a critical exception
            }
        }

        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (TraceMe.s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                // Checked before building the message so nothing is prefixed or formatted when
                // tracing is switched off.
                if (!TraceMe.CTrace_IsTraceOn())
                {
                    return;
                }

                TraceMe.CTrace_TracePrint(TraceMe.s_ModuleID, level, functionName, message);
            }
            catch
            {
                // swallow trace errors, unreachable trace is not a critical exception
            }
        }

        public static void TraceInfo(int level, string functionName, string message)
        {
            if (TraceMe.s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                {
                    return;
                }

                TraceMe.CTrace_TracePrint(TraceMe.s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch
            {
                // swallow trace errors, unreachable trace is not a critical exception
            }
        }

        /// <summary>
        /// Formatted variant; a null or empty format string or a bad placeholder still yields a
        /// line instead of an exception.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (TraceMe.s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                {
                    return;
                }

                string formatedMessage = "#Info: " + GetFormatedString(message, formatArgs);
                TraceMe.CTrace_TracePrint(TraceMe.s_ModuleID, level, functionName, formatedMessage);
            }
            catch
            {
                // swallow trace errors, unreachable trace is not a critical exception
            }
        }

        public static void TraceWarning(int level, string functionName, string message)
        {
            if (TraceMe.s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                {
                    return;
                }

                TraceMe.CTrace_TracePrint(TraceMe.s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch
            {
                // swallow trace errors, unreachable trace is not a critical exception
            }
        }

        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (TraceMe.s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                {
                    return;
                }

                string formattedMessage = "#Warning: " + GetFormatedString(message, formatArgs);

                TraceMe.CTrace_TracePrint(TraceMe.s_ModuleID, level, functionName, formattedMessage);
            }
            catch
            {
                // swallow trace errors, unreachable trace is not a critical exception
            }
        }

        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (TraceMe.s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                {
                    return;
                }

                string formattedMessage = "#Error: " + GetFormatedString(message, formatArgs);

                TraceMe.CTrace_TracePrint(TraceMe.s_ModuleID, level, functionName, formattedMessage);
            }
            catch
            {
                // swallow trace errors, unreachable trace is not a critical exception
            }
        }

        public static void TraceError(int level, string functionName, string message)
        {
            if (TraceMe.s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                {
                    return;
                }

                TraceMe.CTrace_TracePrint(TraceMe.s_ModuleID, level, functionName, "#Error: " + message);
            }
            catch
            {
                // swallow trace errors, unreachable trace is not a critical exception
            }
        }

        public static void TraceException(int level, string functionName, string message)
        {
            if (TraceMe.s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                {
                    return;
                }

                TraceMe.CTrace_TracePrint(TraceMe.s_ModuleID, level, functionName, "#Exception: " + message);
            }
            catch
            {
                // swallow trace errors, unreachable trace is not a critical exception
            }
        }

        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (TraceMe.s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                {
                    return;
                }

                string formattedMessage = "#Exception: " + GetFormatedString(message, formatArgs);

                TraceMe.CTrace_TracePrint(TraceMe.s_ModuleID, level, functionName, formattedMessage);
            }
            catch
            {
                // swallow trace errors, unreachable trace is not a critical exception
            }
        }

        /// <summary>
        /// The sentinel is checked here before ex.ToString() so the stack trace text is never built
        /// while tracing is off; a null ex would throw NullReferenceException, which is not caught
        /// here.
        /// </summary>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (TraceMe.s_ModuleID == Int32.MinValue)
            {
                return;
            }

            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// Never throws for a bad format: e.g. "Count {0} {1}" with one argument yields the raw
        /// text plus a "&lt;#TraceFormatException:...&gt;" suffix.
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string formattedMessage;
            if (!string.IsNullOrEmpty(message))
            {
                // With no arguments the message is passed through untouched, so literal braces
                // such as "{x}" need no escaping.
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        formattedMessage = string.Format(message, formatArgs);
                    }
                    catch (FormatException ex)
                    {
                        formattedMessage = message + " <#TraceFormatException:" + ex.Message + ">";
                    }
                }
                else
                {
                    formattedMessage = message;
                }
            }
            else
            {
                // Null and empty messages are replaced so the trace line is never blank.
                formattedMessage = "<Null Or Empty string passed as trace message>";
            }

            return formattedMessage;
        }

        /// <summary>
        /// Shared by every caller in the process; TR_SET_MODULE must run before any trace call or
        /// all output is skipped.
        /// </summary>
        private static int s_ModuleID = Int32.MinValue;
    }
}
