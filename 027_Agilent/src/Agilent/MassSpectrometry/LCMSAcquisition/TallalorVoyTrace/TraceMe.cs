using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace {
    /// <summary>
    /// This is wrapper class for trace helper engine. This wrapper helps to
    /// use an existing and in general any other managed (C# or VB) application,
    /// whether in VB.Net or C# , trouble free without worrying about change in
    /// CLR environment.
    /// </summary>
    internal class TraceMe {
        #region Interop with native DLL

        /// <summary>
        /// On Entry of any function or any scope, you want to trace for.
        /// </summary>
        /// <param name="lModuleId">ModuleID to be sent to the native CTrace_TracePrint OR pass null</param>
        /// <param name="level">Incase you want to trace at certain specific level. Ignore it for time being. Keep '0'.</param>
        /// <param name="funcName">Name of function you are tracing for.</param>
        /// <returns>True if Trace Entry is through, false otherwise</returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Entry(int lModuleId, int level, string funcName);

        /// <summary>
        /// Create unique module identification.
        /// Note Multiprocess consideration makes things complicated
        /// during trace. To help track down this issue, CTrace_SetModuleId()
        /// was implemented and is our recommendation to use services of this
        /// method
        /// </summary>
        /// <param name="lModuleId"></param>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(ref int pVal);

        /// <summary>
        /// Set unique module/class/file identification name.
        /// In trace log file, this name is used to make it identifiable during Trace Log Analysis.
        /// </summary>
        /// <param name="lModuleId"></param>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(int lModuleId, string newVal);

        /// <summary>
        /// Check for whether trace output is requiered or not.
        /// </summary>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_IsTraceOn();

        /// <summary>
        /// Generic Tracing service in Trace Helper library engine.
        /// </summary>
        /// <param name="lModuleId"></param>
        /// <param name="level"></param>
        /// <param name="funcName"></param>
        /// <param name="strToTrace"></param>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace);

        /// <summary>
        /// Get whether trace to be printed or not.
        /// </summary>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetTraceFlag(ref int pVal);

        /// <summary>
        /// In trace log, get at what indentation level is the trace statement required to be traced at.
        /// </summary>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetIndent(ref int pVal);


        /// <summary>
        /// On Exit of function or scope you want to trace for.
        /// </summary>
        /// <param name="lModuleId">ModuleID to be sent to the native CTrace_TracePrint OR pass as null</param>
        /// <param name="level">Incase you want to trace at certain specific level. Ignore it for time being. Keep '0'.</param>
        /// <param name="funcName">Name of function or scope you are tracing for.</param>
        /// <returns>True, if Trace Exit is through, false otherwise</returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Exit(int lModuleId, int level, string funcName);

        /// <summary>
        /// Get unique module identification.
        /// Note Multiprocess consideration makes things complicated
        /// during trace. To help track down this issue, CTrace_SetModuleId()
        /// was implemented and is our recommendation to use services of this
        /// method.
        /// </summary>
        /// <param name="lModuleId"></param>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);

        #endregion Interop with native DLL

        #region Member variable declarations

        /// <summary>
        /// int.MinValue means "tracing off": every public method returns straight away while it
        /// holds, so a failed or skipped TR_SET_MODULE makes all tracing silently do nothing.
        /// </summary>
        private static int s_ModuleID = int.MinValue;

        #endregion Member variable declarations

        #region Public methods

        /// <summary>
        /// Set Module Name to identify from which source file the trace is recieved in trace log.
        /// This static function call to be place in class's static constructor.
        /// </summary>
        /// <param name="traceKey">Name of the source module, class name, file name, or any such identifier</param>
        public static void TR_SET_MODULE(string traceKey) {
            // In case trace system is not working, ignore this call
            // and do not trace.
            // Generate the module id and set the module name to it.
            try {
                // The native call writes the new id into s_ModuleID through the ref argument; if
                // it reports failure, the value it may have written is replaced by the sentinel so
                // later calls do not use a half-set id.
                if (!CTrace_CreateModuleId(ref s_ModuleID)) {
                    s_ModuleID = int.MinValue;
                    return;
                }
                // A module id without a name is also dropped, so tracing happens only once both
                // steps succeed.
                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey)) {
                    s_ModuleID = int.MinValue;
                    return;
                }
            } catch {
                // Any failure, including a missing ctrace01.dll or a missing entry point, disables
                // tracing instead of reaching the caller.
                s_ModuleID = int.MinValue;
                // Ignore errors.
            }
        }

        /// <summary>
        /// Add this method call on entry of any method in the module/class.
        /// </summary>
        /// <param name="level">present 0.</param>
        /// <param name="functionName">Name of the method/function/constructor/destructor related to source file passed as part of TR_SET_MODULE</param>
        public static void Entry(int level, string functionName) {
            // Entry and Exit do not check CTrace_IsTraceOn; whether they print is up to the native
            // side.
            if (s_ModuleID == int.MinValue) {
                return;
            }
            try {
                CTrace_Entry(s_ModuleID, level, functionName);
            } catch {
                // Ignore errors.
            }
        }

        /// <summary>
        /// Add this method call on exit of any method in the module/class.
        /// </summary>
        /// <param name="level">present 0.</param>
        /// <param name="functionName">Name of the method/function/constructor/destructor related to source file passed as part of TR_SET_MODULE</param>
        public static void Exit(int level, string functionName) {
            if (s_ModuleID == int.MinValue) {
                return;
            }
            try {
                CTrace_Exit(s_ModuleID, level, functionName);
            } catch {
                // Ignore this error.
            }
        }

        /// <summary>
        /// Add this call, to print any crutial trace for different places
        /// in the function/operation such as on error, on undamental operation
        /// success/failure etc,
        /// </summary>
        /// <param name="level">Present 0.</param>
        /// <param name="functionName">Name of the method/function/constructor/destructor related to source file passed as part of TR_SET_MODULE</param>
        /// <param name="message">Trace info message appropriately describing the situation</param>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
        public static void TracePrint(int level, string functionName, string message) {
            if (s_ModuleID == int.MinValue) {
                return;
            }
            try {
                // Checked within the try, because this is the first native call the trace methods
                // make and may throw when the library cannot be loaded.
                if (!CTrace_IsTraceOn()) {
                    return;
                }
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            } catch {
                // Ignore all errors.
            }
        }

        /// <summary>
        /// Use this function to print informative trace.
        /// </summary>
        /// <param name="level">Present 0.</param>
        /// <param name="functionName">Name of the method/function/constructor/destructor related to source file passed as part of TR_SET_MODULE</param>
        /// <param name="message">Trace info message appropriately describing the situation</param>
        public static void TraceInfo(int level, string functionName, string message) {
            if (s_ModuleID == int.MinValue) {
                return;
            }
            try {
                if (!CTrace_IsTraceOn()) {
                    return;
                }
                // The "#Info: ", "#Warning: ", "#Error: " and "#Exception: " prefixes are what
                // tell the levels apart in the log; the level argument is passed through but none
                // of these methods reads it.
                string toTrace = "#Info: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, toTrace);
            } catch {
                // Ignore errors.
            }
        }

        /// <summary>
        /// Same as TraceInfo above, but first formats message with formatArgs through
        /// GetFormatedString, so a malformed format string is still traced, not dropped.
        /// </summary>
        public static void TraceInfo(int level, string functionName
            , string message, params object[] formatArgs) {
            if (s_ModuleID == int.MinValue) {
                return;
            }
            try {
                if (!CTrace_IsTraceOn()) {
                    return;
                }
                string strTemp = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, strTemp);
            } catch {
                // Ignore errors.
            }
        }

        /// <summary>
        /// Use this function to print warning trace.
        /// </summary>
        /// <param name="level">Present 0.</param>
        /// <param name="functionName">Name of the method/function/constructor/destructor related to source file passed as part of TR_SET_MODULE</param>
        /// <param name="message">Trace warning message appropriately describing the situation</param>
        public static void TraceWarning(int level, string functionName, string message) {
            if (s_ModuleID == int.MinValue) {
                return;
            }
            try {
                if (!CTrace_IsTraceOn()) {
                    return;
                }
                string strTemp = "#Warning: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, strTemp);
            } catch {
                // Ignore errors.
            }
        }

        public static void TraceWarning(int level, string functionName
            , string message, params object[] formatArgs) {
            if (s_ModuleID == int.MinValue) {
                return;
            }
            try {
                if (!CTrace_IsTraceOn()) {
                    return;
                }
                string strTemp = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, strTemp);
            } catch {
                // Ignore errors.
            }
        }

        /// <summary>
        /// Use this function to trace out failure, possible exception without code passed as input to the method/constructor/destructor/function.
        /// For example, non success status from a success/failure functions that returns boolean success/failure but does not call
        /// System.Exception class during failure.
        /// </summary>
        /// <param name="level">Present 0.</param>
        /// <param name="functionName">Name of the method/function/constructor/destructor related to source file passed as part of TR_SET_MODULE</param>
        /// <param name="message">Message appropriately describing the error situation</param>
        /// <param name="formatArgs">List of parameters with which message needs to be formatted with.</param>
        public static void TraceError(int level, string functionName
            , string message, params object[] formatArgs) {
            if (s_ModuleID == int.MinValue) {
                return;
            }
            try {
                if (!CTrace_IsTraceOn()) {
                    return;
                }
                string strTemp = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, strTemp);
            } catch {
                // Ignore errors.
            }
        }

        /// <summary>
        /// Use this function to trace out failure, possible exception without code passed as input to the method/constructor/destructor/function.
        /// For example, non success status from a success/failure functions that returns boolean success/failure but does not call
        /// System.Exception class during failure.
        /// </summary>
        /// <param name="level">Present 0.</param>
        /// <param name="functionName">Name of the method/function/constructor/destructor related to source file passed as part of TR_SET_MODULE</param>
        /// <param name="message">Message appropriately describing the error situation</param>
        public static void TraceError(int level, string functionName, string message) {
            if (s_ModuleID == int.MinValue) {
                return;
            }
            try {
                if (!CTrace_IsTraceOn()) {
                    return;
                }
                string toTrace = "#Error: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, toTrace);
            } catch {
                // Ignore errors.
            }
        }

        /// <summary>
        /// Sends message as it stands, so braces in exception text are never read as format slots.
        /// </summary>
        public static void TraceException(int level, string functionName
            , string message) {
            if (s_ModuleID == int.MinValue) {
                return;
            }
            try {
                if (!CTrace_IsTraceOn()) {
                    return;
                }
                string strTemp = "#Exception: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, strTemp);
            } catch {
                // Ignore errors.
            }
        }

        public static void TraceException(int level, string functionName
            , string message, params object[] formatArgs) {
            if (s_ModuleID == int.MinValue) {
                return;
            }
            try {
                if (!CTrace_IsTraceOn()) {
                    return;
                }
                string strTemp = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, strTemp);
            } catch {
                // Ignore errors.
            }
        }

        /// <summary>
        /// Use this function to trace out managed exceptions
        /// that you catch in your code.
        /// </summary>
        /// <param name="level">Present 0.</param>
        /// <param name="functionName">Name of the method/function/constructor/destructor related to source file passed as part of TR_SET_MODULE</param>
        /// <param name="ex">Exception object that you catch.</param>
        public static void TraceException(int level, string functionName, Exception ex) {
            if (s_ModuleID == int.MinValue) {
                return;
            }
            // A null ex throws NullReferenceException here, outside any try, unlike the other
            // trace methods.
            TraceException(level, functionName, ex.ToString());
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Never returns null and never throws FormatException. Examples: ("a {0}", 5) gives "a 5";
        /// ("a {1}", 5) gives "a {1} &lt;#TraceFormatException:...&gt;"; ("a {0}") with no args is
        /// returned unformatted; null or "" gives a fixed placeholder text.
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs) {
            string tempstr;
            if (!string.IsNullOrEmpty(message)) {
                if (formatArgs != null && formatArgs.Length > 0) {
                    try {
                        tempstr = string.Format(message, formatArgs);
                    } catch (FormatException ex) {
                        tempstr = message + " <#TraceFormatException:" + ex.Message + ">";
                    }
                } else {
                    tempstr = message;
                }
            } else {
                tempstr = "<Null Or Empty string passed as trace message>";
            }
            return tempstr;
        }

        #endregion Private methods
    }
}
