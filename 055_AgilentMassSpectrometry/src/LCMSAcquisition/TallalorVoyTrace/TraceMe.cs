/*
 * Wraps the tracing functions exported by ctrace01.dll so managed code can write entry, exit and
 * categorised messages without ever seeing a native failure. TR_SET_MODULE must run first. It
 * obtains a module ID and names it, and until that succeeds s_ModuleID stays int.MinValue, so
 * every other method returns at once. Message methods check the global trace switch, add a "#Info:
 * ", "#Warning: ", "#Error: " or "#Exception: " prefix, optionally format the text through
 * GetFormatedString, and pass it to CTrace_TracePrint. Exceptions raised inside their try blocks,
 * including a missing DLL, are caught and dropped.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Holds one static module ID, shared by every caller in the process, so only one trace key is
    /// active at a time.
    /// </summary>
    internal class TraceMe
    {

        //All methods are with same signatures and functions as CTraceLogEx 
        //Hence no need for further comments

        private static int s_ModuleID = int.MinValue;

        // Trace levels the part's callers name (the part itself uses 2 for reads).
        public const int TR_LEVEL_INFO = 3;
        /// <summary>
        /// Values are passed through unchanged as the native level argument; nothing here checks
        /// the range.
        /// </summary>
        public const int TR_LEVEL_FUNCTION = 4;
        public const int TR_LEVEL_VERBOSE = 5;
        /// <summary>
        /// The entry points are the exact decorated export names in the DLL, so a lookup by plain
        /// name would fail. Cdecl and the Unicode charset fix how the ints and UTF-16 strings are
        /// pushed.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Entry(int lModuleId, int level, String funcName);
        /// <summary>
        /// The one-byte return marshalling reads the native bool from a single byte rather than as
        /// a four-byte Win32 BOOL.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(ref int pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(int lModuleId, String newVal);
        /// <summary>
        /// Takes no module ID: this is one global switch, checked before any message text is built.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_IsTraceOn();
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_TracePrint(int lModuleId, int level, String funcName, String strToTrace);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetTraceFlag(ref int pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetIndent(ref int pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Exit(int lModuleId, int level, String funcName);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetNameOfModule(int lModuleId, ref String pVal);


        /// <summary>
        /// Calling this again requests a fresh ID and overwrites the old one. Any failure leaves
        /// tracing disabled rather than half set up.
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                // The ref argument writes straight into s_ModuleID even when the call fails, so
                // the field is reset to the disabled value afterwards.
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
                // An ID that could not be named is thrown away too, so traces never go out under
                // an unnamed module.
                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    s_ModuleID = int.MinValue;
                }
            }
            catch 
            {
                // Covers a missing DLL or missing export as well: the first P/Invoke call throws,
                // and tracing stays off.
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Entry and Exit skip the IsTraceOn check and leave filtering to the native side.
        /// </summary>
        public static void Entry(int level, string functionName)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch{}
        }

        public static void Exit(int level, string functionName)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch 
            {}
        }

        [System.Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                // Checking the switch first means the prefix concatenation and the formatting cost
                // nothing while tracing is off.
                if (!CTrace_IsTraceOn()) return;
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch{}
        }

        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch { }
        }

        /// <summary>
        /// Example: TraceInfo(4, "Run", "Step {0} of {1}", 2, 5) traces "#Info: Step 2 of 5". A
        /// call with no extra arguments binds to the overload above and is not formatted.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                string formatedToTrace = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedToTrace);
            }
            catch { }
        }

        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch{}
        }

        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                string formatedToTrace = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedToTrace);
            }
            catch { }
        }

        /// <summary>
        /// Same path as the info overload, with the "#Error: " prefix.
        /// </summary>
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                string formatedToTrace = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedToTrace);
            }
            catch { }
        }

        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);
            }
            catch { }
        }

        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
            }
            catch { }
        }

        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                string formatedToTrace = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedToTrace);
            }
            catch { }
        }

        /// <summary>
        /// The module guard is repeated here so ex.ToString(), which includes the type, message and
        /// stack trace, is not built while tracing is disabled.
        /// </summary>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == int.MinValue) return;
            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// A null or empty message becomes a fixed placeholder. With no arguments the message is
        /// returned as is, so braces in it stay literal. A bad pattern keeps the raw message and
        /// appends the error: "Value {1}" with one argument gives "Value {1}
        /// &lt;#TraceFormatException:" plus the FormatException text and "&gt;".
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string strToReturn;
            if (!string.IsNullOrEmpty(message))
            {
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        strToReturn = string.Format(message, formatArgs);
                    }
                    catch (System.FormatException formatException)
                    {
                        strToReturn = message + " <#TraceFormatException:" + formatException.Message + ">";
                    }
                }
                else
                {
                    strToReturn = message;
                }
            }
            else
            {
                strToReturn = "<Null Or Empty string passed as trace message>";
            }
            return strToReturn;
        }
    }
}
