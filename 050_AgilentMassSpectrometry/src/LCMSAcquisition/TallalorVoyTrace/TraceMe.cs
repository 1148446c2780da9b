/*
 * Routes trace output from managed code into a native tracing library through P/Invoke.
 * TR_SET_MODULE must run first: it registers a module id in the shared static s_ModuleID, and
 * every other method returns at once while that field still holds Int32.MinValue. The trace
 * methods check that the native trace switch is on, add a severity prefix ("#Info: ", "#Warning:
 * ", "#Error: ", "#Exception: "), optionally run the text through String.Format via
 * GetFormatedString, and pass it to CTrace_TracePrint. Every native call sits inside a catch-all,
 * so tracing failures never reach the caller.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    internal class TraceMe
    {
        /// <summary>
        /// All imports use the Cdecl convention and marshal strings as UTF-16 LPWStr, matching the
        /// Unicode CharSet.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false)]
        private static extern bool CTrace_Entry(int lModuleId, int level, [MarshalAs(UnmanagedType.LPWStr)] string funcName);

        /// <summary>
        /// The native function writes the new id straight into the ref argument, which
        /// TR_SET_MODULE passes as s_ModuleID itself.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(int lModuleId, [MarshalAs(UnmanagedType.LPWStr)] string newVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_IsTraceOn();

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false)]
        private static extern bool CTrace_TracePrint(int lModuleId, int level,
                            [MarshalAs(UnmanagedType.LPWStr)]string funcName, [MarshalAs(UnmanagedType.LPWStr)]string strToTrace);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false)]
        private static extern bool CTrace_GetTraceFlag(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false)]
        private static extern bool CTrace_GetIndent(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false)]
        private static extern bool CTrace_Exit(int lModuleId, int level, [MarshalAs(UnmanagedType.LPWStr)]string funcName);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false)]
        private static extern bool CTrace_GetNameOfModule(int lModuleId, [MarshalAs(UnmanagedType.LPWStr)] ref string pVal);

        /// <summary>
        /// Int32.MinValue is the "no module" sentinel. It stays in place until TR_SET_MODULE
        /// succeeds and is restored on any failure, which turns every trace call into a no-op.
        /// </summary>
        private static int s_ModuleID = System.Int32.MinValue;

        /// <summary>
        /// Creation and naming must both succeed. Otherwise the id is reset, because CreateModuleId
        /// may already have written a value that later calls would treat as live.
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = Int32.MinValue;
                    return;
                }

                //Set name on return value of create module id
                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    s_ModuleID = Int32.MinValue;
                    return;
                }
            }
            catch
            {
                // Any exception, including the runtime failing to load the native library or find
                // an entry point, leaves tracing disabled rather than propagating.
                s_ModuleID = Int32.MinValue;
            }
        }

        /// <summary>
        /// Entry and Exit do not consult CTrace_IsTraceOn, so they reach the native library
        /// whenever a module id exists. Their boolean results are ignored.
        /// </summary>
        public static void Entry(int level, string functionName)
        {
            if (s_ModuleID == Int32.MinValue) return;

            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
            }
        }

        public static void Exit(int level, string functionName)
        {
            if (s_ModuleID == Int32.MinValue) return;

            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends the message unprefixed and unformatted.
        /// </summary>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue) return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// With no format arguments, C# overload resolution picks this overload over the params
        /// one. Braces in the message are then sent literally, and a null message becomes just
        /// "#Info: ".
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue) return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The IsTraceOn check comes before formatting, so no String.Format cost is paid while
        /// tracing is off.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue) return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                string formatedString = "#Info: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, formatedString);
            }
            catch
            {
            }
        }

        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue) return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch
            {
            }
        }

        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue) return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                string formatedString = "#Warning: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, formatedString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The same pattern as TraceInfo and TraceWarning, differing only in the "#Error: " prefix.
        /// The params and plain overloads keep the same split in brace handling and null handling.
        /// </summary>
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue) return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                string formatedString = "#Error: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, formatedString);
            }
            catch
            {
            }
        }

        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue) return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);
            }
            catch
            {
            }
        }

        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue) return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
            }
            catch
            {
            }
        }

        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue) return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                string formatedString = "#Exception: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, formatedString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Traces ex.ToString(), which carries the type, message and stack trace. The string
        /// overload is chosen, so braces in that text are not treated as format items.
        /// </summary>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == Int32.MinValue) return;

            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// Turns a message and its arguments into trace text without ever throwing a
        /// FormatException. For example, "Count {0}" with {5} gives "Count 5". "Count {1}" with
        /// only {5} fails to format and yields "Count {1} &lt;#TraceFormatException:...&gt;", with
        /// the exception's own message inside.
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string formatedString;

            if (!String.IsNullOrEmpty(message))
            {
                // A null or empty argument array skips String.Format entirely, so "{0}" stays
                // literal instead of raising an index error.
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        formatedString = String.Format(message, formatArgs);
                    }
                    catch (FormatException formatEx)
                    {
                        formatedString = message + " <#TraceFormatException:" + formatEx.Message + ">";
                    }
                }
                else
                {
                    formatedString = message;
                }
            }
            else
            {
                // A null or empty message is replaced by a visible marker, so the trace line still
                // shows that a call was made.
                formatedString = "<Null Or Empty string passed as trace message>";
            }

            return formatedString;
        }
    }
}
