namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace {
    using System;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    /// <summary>
    /// Static wrapper over the native tracing library. Callers must invoke TR_SET_MODULE once
    /// before any trace call has an effect. No method here lets an exception escape from the native
    /// calls, so tracing can never break the caller.
    /// </summary>
    internal class TraceMe {
        #region Variables

        /// <summary>
        /// int.MinValue is the "no module" sentinel. Every public trace method checks it first and
        /// returns quietly, so a failed or skipped TR_SET_MODULE turns all tracing into a no-op
        /// instead of an error.
        /// </summary>
        private static int s_ModuleID = int.MinValue;

        /// <summary>Trace level of the part's public (interface) calls.</summary>
        public const int TR_LEVEL_USER_1 = 1;
        #endregion

        #region Methods

        // DO NOT change signatures of functions declared here

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
        private static extern bool CTrace_Entry(int lModuleId, int level, string funcName);

        /// <summary>
        /// The entry points are mangled C++ export names with cdecl convention. The managed
        /// signatures and the mangled names must stay in step, because a mismatch fails only at the
        /// first call or corrupts the stack.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(int lModuleId, string newVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_IsTraceOn();

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
        private static extern bool CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
        private static extern bool CTrace_GetTraceFlag(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
        private static extern bool CTrace_GetIndent(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
        private static extern bool CTrace_Exit(int lModuleId, int level, string funcName);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
        private static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);

        /// <summary>
        /// Registers this process with the native tracer under traceKey. On any failure the id is
        /// put back to the sentinel so later calls skip the native library.
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                // The native call writes the new id straight into s_ModuleID through the ref. A
                // partly written value is possible if it then reports failure, hence the resets
                // below.
                if (CTrace_CreateModuleId(ref s_ModuleID))
                {
                    if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                    {
                        // A module without a name is treated as unusable, so the id already
                        // obtained is dropped.
                        s_ModuleID = int.MinValue;
                        return;
                    }
                }
                else
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
            }
            catch
            {
                // This also catches DllNotFoundException and EntryPointNotFoundException when the
                // native DLL is absent or its exports differ, leaving tracing disabled.
                s_ModuleID = int.MinValue;
            }
        }

        public static void Entry(int level, string functionName)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                // Entry and Exit do not ask CTrace_IsTraceOn, so the native side decides whether
                // to record them.
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch { }
        }

        public static void Exit(int level, string functionName)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch { }
        }

        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                // Checked before building the text so that no concatenation or formatting cost is
                // paid while tracing is off.
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch { }
        }

        /// <summary>
        /// Trace the information passed in the message argument
        /// </summary>
        /// <param name="level">Tracing level</param>
        /// <param name="functionName">Name of the calling function</param>
        /// <param name="message">The trace message</param>
        /// <remarks>
        /// Use this to print the trace messages just for activity tracing or logging purposes.
        /// This function should not be used anywhere to trace the information on a faliure condition
        /// or exception caught.
        /// </remarks>
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                // The "#Info: " prefix is what marks the severity in the output. The other methods
                // use "#Warning: ", "#Error: " and "#Exception: " in the same way.
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch { }
        }

        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                // Formatting happens inside the try and after the IsTraceOn check, so a bad format
                // string costs nothing while tracing is off and cannot throw to the caller.
                string traceMsg = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, traceMsg);
            }
            catch { }
        }

        /// <summary>
        /// To trace a warning message i.e. if the anomaly occurs because of wrong user input
        /// </summary>
        /// <param name="level">Tracing level</param>
        /// <param name="functionName">Name of the calling function</param>
        /// <param name="message">The trace message</param>
        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch { }
        }

        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string traceMsg = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, traceMsg);
            }
            catch { }
        }

        /// <summary>
        /// To trace an error message i.e. if the anomaly occurs because of conditions like running
        /// out of memory or failure of a system function etc
        /// </summary>
        /// <param name="level">Tracing level</param>
        /// <param name="functionName">Name of the calling function</param>
        /// <param name="message">The trace message</param>
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string traceMsg = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, traceMsg);
            }
            catch { }
        }


        /// <summary>
        /// To trace an error message i.e. if the anomaly occurs because of conditions like running
        /// out of memory or failure of a system function etc
        /// </summary>
        /// <param name="level">Tracing level</param>
        /// <param name="functionName">Name of the calling function</param>
        /// <param name="message">The trace message</param>
        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);
            }
            catch { }
        }

        /// <summary>
        /// To trace any exeception
        /// </summary>
        /// <param name="level">Tracing level</param>
        /// <param name="functionName">Name of the calling function</param>
        /// <param name="message">The trace message</param>
        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
            }
            catch { }
        }

        /// <summary>
        /// To trace any exeception
        /// </summary>
        /// <param name="level">Tracing level</param>
        /// <param name="functionName">Name of the calling function</param>
        /// <param name="message">The trace message</param>
        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                // The parameter is reused to hold the prefixed, formatted text.
                message = "#Exception: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch { }
        }

        /// <summary>
        /// To trace any exeception
        /// </summary>
        /// <param name="level">Tracing level</param>
        /// <param name="functionName">Name of the calling function</param>
        /// <param name="ex">The thrown exception</param>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == int.MinValue)
                return;

            // The sentinel check is repeated in the overload it calls. ToString includes the
            // exception type, message and stack trace.
            TraceMe.TraceException(level, functionName, ex.ToString());
        }

        #region Private methods

        /// <summary>
        /// Always returns a non-null string. With args present, a format string whose placeholders
        /// do not match yields the raw message plus a marker. For example, "x={1}" with one arg
        /// gives "x={1} &lt;#TraceFormatException:...&gt;".
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string strFormatedMsg;
            if (!String.IsNullOrEmpty(message))
            {
                // With no args the message is passed through unformatted, so literal braces in it
                // stay as they are.
                if (null != formatArgs && formatArgs.Length > 0)
                {
                    try
                    {
                        strFormatedMsg = string.Format(message, formatArgs);
                    }
                    catch (FormatException fe)
                    {
                        strFormatedMsg = message + " <#TraceFormatException:" + fe.Message + ">";
                    }
                }
                else
                {
                    strFormatedMsg = message;
                }
            }
            else
            {
                // Null or empty messages are replaced with visible text, so the trace line still
                // shows that a call happened.
                strFormatedMsg = "<Null Or Empty string passed as trace message>";
            }
            return strFormatedMsg;
        }

        #endregion
        #endregion
    }
}
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySystemNames
{
    using System;

    /// <summary>
    /// Directory constants end in a backslash so that they can be joined by plain concatenation.
    /// </summary>
    internal static class GlobalConstants
    {

        /// <summary>Help directory name (for standalone and G2300A)</summary>
        public const string AGTVOY_SYS_HELP_DIR = @"help\";
        /// <summary>Methods directory name (for standalone and G2300A)</summary>
        public const string AGTVOY_SYS_METHODS_DIR = @"methods\";
        /// <summary>Data directory name (for standalone and G2300A)</summary>
        public const string AGTVOY_SYS_DATA_DIR = @"data\";
        /// <summary>Work Lists directory name (for standalone and G2300A)</summary>
        public const string AGTVOY_SYS_WORKLISTS_DIR = @"Worklists\";
        /// <summary>Method information file name (for standalone and G2300A)</summary>
        public const string AGTVOY_SYS_METHOD_INFORMATION_FILE = @"info.xml";
        /// <summary>Default method path (for standalone and G2300A)</summary>
        public const string AGTVOY_SYS_DEFAULT_METHOD = AGTVOY_SYS_METHODS_DIR + "default.m";

        /// <summary>Bin directory name (for standalone and G2300A)</summary>
        public const string AGTVOY_SYS_BIN_DIR = @"Bin\";
        /// <summary>Config directory name (for standalone and G2300A)</summary>
        public const string AGTVOY_SYS_CONFIGURATION_DIR = @"Configuration\";
        /// <summary>Instruments directory name (for standalone and G2300A)</summary>
        public const string AGTVOY_SYS_INSTRUMENTS_DIR = @"Instruments\";
        /// <summary>Script directory name (for standalone and G2300A)</summary>
        public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR = @"Scripts\Acq\";

        /// <summary>Script config directory name</summary>
        public const string AGTVOY_SYS_CONFIG_DIR = @"config\";
        /// <summary>Script default config location</summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\default\";
        /// <summary>Script default config file</summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = @"script_config.xml";

        /// <summary>Product mode - Show the OpenLab menu (for G2300A)</summary>
        public const string AGTVOY_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";

        /// <summary>Product mode - Method dialogs use OpenLab (for G2300A)</summary>
        public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";

        /// <summary>Product mode - Data dialogs use OpenLab (for G2300A)</summary>
        public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";

        /// <summary>Engine name</summary>
        public const string AGTVOY_ENG_NAME_ACQ = "AcqEng";
        /// <summary>Engine name</summary>
        public const string AGTVOY_ENG_NAME_WKLS = "WklsEng";
        /// <summary>Study Engine name</summary>
        public const string AGTVOY_ENG_NAME_STUDY = "StudyEng";

        // registry tree name
        public const string PRODUCT_FAMILY = @"Agilent MassHunter ";
        /// <summary>
        /// PRODUCT_FAMILY ends in a space so that PRODUCT_FAMILY + PRODUCT_SUBFAMILY reads as two
        /// words.
        /// </summary>
        public const string PRODUCT_SUBFAMILY = "Workstation Software";
        public const string SOFTWARE_NAME = @"Data Acquisition";
        public const string AGTVOY_APP_ACQUISITION  = @"Acquisition";

    }
}
