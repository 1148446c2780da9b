/*
 * Forwards managed trace calls to a native tracing library through P/Invoke, all keyed by one
 * static module ID. TR_SET_MODULE has to run first: it gets an ID from the native side and
 * registers a name under it, and any failure leaves the ID at int.MinValue. Every public trace
 * method checks for that sentinel and returns silently while it is set, so nothing is traced until
 * registration succeeds. The message methods also ask the native side whether tracing is on, then
 * prefix a category tag such as "#Info: ". Each native call sits in a catch block that discards
 * exceptions.
 */
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    internal class TraceMe
    {
        /// <summary>
        /// Sentinel int.MinValue means no module is registered. TR_SET_MODULE is the only method
        /// that writes it, and every trace method reads it before touching native code. Because it
        /// is static, one registration serves all callers.
        /// </summary>
        private static int s_ModuleID = int.MinValue;  // the module ID for this DLL

        /// <summary>Trace levels the part's callers name as TraceMe.TraceLevel.X.</summary>
        internal static class TraceLevel
        {
            /// <summary>
            /// These are plain int constants rather than an enum, so callers pass them directly as
            /// the int level argument of the trace methods.
            /// </summary>
            public const int Minimal = 1, Normal = 3, Verbose = 5;
        }

        // The path resolver passes System.Diagnostics.TraceLevel values as the level.
        public static void Entry(System.Diagnostics.TraceLevel level, string functionName) { Entry((int)level, functionName); }

        /// <summary>
        /// Casting the enum gives its underlying value, so System.Diagnostics.TraceLevel.Error
        /// arrives as 1 and Verbose as 4 on the same int scale the overloads use.
        /// </summary>
        public static void Exit(System.Diagnostics.TraceLevel level, string functionName) { Exit((int)level, functionName); }

        public static void TracePrint(System.Diagnostics.TraceLevel level, string functionName, string message) { TracePrint((int)level, functionName, message); }

        #region NativeMethods

        #region PInvoke_Calls_To_CTRACE_DLL

        /// <summary>
        /// Every import uses cdecl and Unicode marshalling, so strings reach native code as UTF-16
        /// pointers. The entry points are given as exported decorated names rather than plain
        /// function names.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Entry(int lModuleId, int level, string funcName);

        /// <summary>
        /// The return value is marshalled as a one-byte bool. The native side writes the new ID
        /// through the ref argument straight into s_ModuleID.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(int lModuleId, string newVal);

        /// <summary>
        /// This call takes no module ID. The message methods call it before building any text, so
        /// no formatting work is done while tracing is off.
        /// </summary>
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

        #endregion
        #endregion NativeMethods

        /// <summary>
        /// Registers this module with the native tracer, and must be called before any other method
        /// here has an effect. The ID is written into s_ModuleID before the name is set, so a
        /// failed name registration has to reset it. Otherwise trace calls would go out under a
        /// half-registered ID.
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }

                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
            }
            catch
            {
                // Failures to load the native library or find an entry point land here, which
                // leaves tracing disabled instead of failing the caller.
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Unlike the message methods, this does not ask CTrace_IsTraceOn first; it only needs a
        /// registered module.
        /// </summary>
        public static void Entry(int level, string functionName)
        {
            // The sentinel means TR_SET_MODULE never ran or failed, so nothing is sent.
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
                // Do nothing
            }
        }

        public static void Exit(int level, string functionName)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch
            {
                // Do nothing
            }
        }

        [System.Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // The on/off check sits inside the try, so a native failure here is discarded like
                // one from the print call.
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Prepends "#Info: " so the category can be read from the text; for example, message
        /// "ready" goes out as "#Info: ready". No formatting is applied, so any braces in message
        /// are sent as they are.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Format arguments are applied only after tracing is confirmed on. With message "scan {0}"
        /// and the single argument 7, the text sent is "#Info: scan 7". With no arguments, the
        /// message is sent unformatted.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                string traceMessage = "#Info: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, traceMessage);
            }
            catch
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Same flow as the plain TraceInfo, using the "#Warning: " tag.
        /// </summary>
        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch
            {
                // Do nothing
            }
        }

        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                string traceMessage = "#Warning: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, traceMessage);
            }
            catch
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Same flow as the TraceInfo format overload, using the "#Error: " tag. A null formatArgs
        /// array falls back to the raw message in GetFormatedString.
        /// </summary>
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                string traceMessage = "#Error: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, traceMessage);
            }
            catch
            {
                // Do nothing
            }
        }

        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);
            }
            catch
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Tags the text "#Exception: ", the category the exception-object overload below also
        /// routes through.
        /// </summary>
        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
            }
            catch
            {
                // Do nothing
            }
        }

        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                string traceMessage = "#Exception: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, traceMessage);
            }
            catch
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Sends ex.ToString(), which includes the type, message and stack trace, through the
        /// string overload. The sentinel check here only avoids building that string when no module
        /// is registered; the overload checks it again.
        /// </summary>
        public static void TraceException(int level, string functionName, System.Exception ex)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// Builds the final trace text and never lets a FormatException escape. A null or empty
        /// message yields a fixed placeholder. Null or empty args return the message untouched.
        /// Otherwise string.Format applies the args.
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string traceMessage;
            if (!string.IsNullOrEmpty(message))
            {
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        // string.Format uses the current culture here, so numbers in the args
                        // follow its separators.
                        traceMessage = string.Format(message, formatArgs);
                    }
                    catch (System.FormatException formatEx)
                    {
                        // A mismatched format, such as "{1}" with one argument, keeps the raw
                        // message and appends the parse error, so the trace line is not lost.
                        traceMessage = message + " <#TraceFormatException:" + formatEx.Message + ">";
                    }
                }
                else
                {
                    traceMessage = message;
                }
            }
            else
            {
                traceMessage = "<Null Or Empty string passed as trace message>";
            }

            return traceMessage;
        }
    }

    /// <summary>Trace levels named after message categories (VcTraceCategory.X).</summary>
    internal static class VcTraceCategory
    {
        /// <summary>
        /// All three values equal the matching System.Diagnostics.TraceLevel values (Error 1,
        /// Warning 2, Info 3), so both level scales agree for these categories.
        /// </summary>
        public const int Error = 1, Warning = 2, Information = 3;
    }

    /// <summary>Trace level of the XML transformation helpers.</summary>
    internal static class TraceLevelAliases
    {
        /// <summary>
        /// The value 4 equals System.Diagnostics.TraceLevel.Verbose and falls between
        /// VcTraceCategory.Information (3) and TraceMe.TraceLevel.Verbose (5).
        /// </summary>
        public const int RdlUtl = 4;
    }
}
