using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>
    /// Static wrapper over the native tracing library. Every public method swallows its own
    /// failures so tracing can never throw into the caller.
    /// </summary>
    class TraceMe
    {
        /// <summary>
        /// int.MinValue marks "no usable module". Every trace method checks it first and returns at
        /// once, so until TR_SET_MODULE succeeds nothing reaches the native library.
        /// </summary>
        static int s_ModuleID = int.MinValue;

        /// <summary>Trace levels the part's callers pass: a higher number is a more detailed level.</summary>
        internal const int TR_MEDIUM = 2, TR_VERBOSE = 3;

        /// <summary>
        /// The entry points are decorated C++ names, so they must match the exported symbols of
        /// ctrace01.dll exactly. Renaming the managed method does not change what is bound.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", PreserveSig = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Entry(
            System.Int32 lModuleId,
            System.Int32 level,
            string funcName);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", PreserveSig = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(
            ref System.Int32 pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", PreserveSig = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(
            System.Int32 lModuleId,
            string newVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", PreserveSig = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_IsTraceOn();

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", PreserveSig = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_TracePrint(
            System.Int32 lModuleId,
            System.Int32 level,
            string funcName,
            string strToTrace);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", PreserveSig = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetTraceFlag(
            ref System.Int32 pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", PreserveSig = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetIndent(
            ref System.Int32 pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", PreserveSig = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Exit(
            System.Int32 lModuleId,
            System.Int32 level,
            string funcName);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", PreserveSig = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetNameOfModule(
            System.Int32 lModuleId,
            ref string pVal);

        /// <summary>
        /// Call this once before any other trace method. On any failure the module id is reset to
        /// int.MinValue, which turns all later calls into no-ops instead of letting them use a
        /// half-made id.
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                // The native call may already have written into s_ModuleID before reporting
                // failure, so the id is reset explicitly rather than trusting its current value.
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
                // A module id without a name is treated as unusable, so the id is discarded here
                // as well.
                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
            }
            catch
            {
                // Just eat and continue, as nothing much can be done about this.
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Unlike the print methods, Entry and Exit do not check CTrace_IsTraceOn. Whether to
        /// record when tracing is off is left to the native side.
        /// </summary>
        public static void Entry(System.Int32 level, string functionName)
        {
            // Module Id can be min value in two cases, one is when it is never initialized - which is erroeous situation
            // another is when trace has been disabled, in this case we won't enter below loop as trace setting in following command will return false
            if (int.MinValue == s_ModuleID)
            {
                return;
            }

            try
            {
                // The return value is ignored. A false result is handled the same way as success.
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
            }
        }

        public static void Exit(
            System.Int32 level,
            string functionName)
        {
            // Module Id can be min value in two cases, one is when it is never initialized - which is erroeous situation
            // another is when trace has been disabled, in this case we won't enter below loop as trace setting in following command will return false
            if (int.MinValue == s_ModuleID)
            {
                return;
            }

            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch
            {
            }
        }
        /// <summary>
        /// This method is deprecated as it does not takes into account the severity of trace statement being printed.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>		
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(System.Int32 level, string functionName, string message)
        {
            // Module Id can be min value in two cases, one is when it is never initialized - which is erroeous situation
            // another is when trace has been disabled, in this case we won't enter below loop as trace setting in following command will return false
            if (int.MinValue == s_ModuleID)
            {
                return;
            }

            try
            {
                // Checking the native trace switch before building the text skips the string
                // concatenation when tracing is off.
                bool status = CTrace_IsTraceOn();
                if (false == status)
                {
                    return;
                }

                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each message is prefixed with its severity tag, so "disk full" is logged as "#Info: disk
        /// full". The same applies to Warning, Error and Exception.
        /// </summary>
        public static void TraceInfo(System.Int32 level, string functionName, string message)
        {
            // Module Id can be min value in two cases, one is when it is never initialized - which is erroeous situation
            // another is when trace has been disabled, in this case we won't enter below loop as trace setting in following command will return false
            if (int.MinValue == s_ModuleID)
            {
                return;
            }

            try
            {
                bool status = CTrace_IsTraceOn();
                if (false == status)
                {
                    return;
                }

                // Unlike the formatting overload, a null or empty message here is sent as just the
                // tag, for example "#Info: ".
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The format arguments are applied only after the trace switch is found on, so a disabled
        /// trace never pays for string.Format.
        /// </summary>
        public static void TraceInfo(System.Int32 level, string functionName, string message, params object[] formatArgs)
        {
            // Module Id can be min value in two cases, one is when it is never initialized - which is erroeous situation
            // another is when trace has been disabled, in this case we won't enter below loop as trace setting in following command will return false
            if (int.MinValue == s_ModuleID)
            {
                return;
            }

            try
            {
                bool status = CTrace_IsTraceOn();
                if (false == status)
                {
                    return;
                }

                // GetFormatedString never returns null, so the tagged text always carries a
                // message or a placeholder.
                string formattedString = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formattedString);
            }
            catch
            {
            }
        }

        public static void TraceWarning(System.Int32 level, string functionName, string message)
        {
            // Module Id can be min value in two cases, one is when it is never initialized - which is erroeous situation
            // another is when trace has been disabled, in this case we won't enter below loop as trace setting in following command will return false
            if (int.MinValue == s_ModuleID)
            {
                return;
            }

            try
            {
                bool status = CTrace_IsTraceOn();
                if (false == status)
                {
                    return;
                }
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch
            {
            }
        }

        public static void TraceWarning(System.Int32 level, string functionName, string message, params object[] formatArgs)
        {
            // Module Id can be min value in two cases, one is when it is never initialized - which is erroeous situation
            // another is when trace has been disabled, in this case we won't enter below loop as trace setting in following command will return false
            if (int.MinValue == s_ModuleID)
            {
                return;
            }

            try
            {
                bool status = CTrace_IsTraceOn();
                if (false == status)
                {
                    return;
                }

                string formattedString = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formattedString);
            }
            catch
            {
            }
        }

        public static void TraceError(System.Int32 level, string functionName, string message, params object[] formatArgs)
        {
            // Module Id can be min value in two cases, one is when it is never initialized - which is erroeous situation
            // another is when trace has been disabled, in this case we won't enter below loop as trace setting in following command will return false
            if (int.MinValue == s_ModuleID)
            {
                return;
            }

            try
            {
                bool status = CTrace_IsTraceOn();
                if (false == status)
                {
                    return;
                }

                string formattedString = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formattedString);
            }
            catch
            {
            }
        }

        public static void TraceError(System.Int32 level, string functionName, string message)
        {
            // Module Id can be min value in two cases, one is when it is never initialized - which is erroeous situation
            // another is when trace has been disabled, in this case we won't enter below loop as trace setting in following command will return false
            if (int.MinValue == s_ModuleID)
            {
                return;
            }

            try
            {
                bool status = CTrace_IsTraceOn();
                if (false == status)
                {
                    return;
                }

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);
            }
            catch
            {
            }
        }

        public static void TraceException(System.Int32 level, string functionName, string message)
        {
            // Module Id can be min value in two cases, one is when it is never initialized - which is erroeous situation
            // another is when trace has been disabled, in this case we won't enter below loop as trace setting in following command will return false
            if (int.MinValue == s_ModuleID)
            {
                return;
            }

            try
            {
                bool status = CTrace_IsTraceOn();
                if (false == status)
                {
                    return;
                }
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
            }
            catch
            {
            }
        }

        public static void TraceException(System.Int32 level, string functionName, string message, params object[] formatArgs)
        {
            // Module Id can be min value in two cases, one is when it is never initialized - which is erroeous situation
            // another is when trace has been disabled, in this case we won't enter below loop as trace setting in following command will return false
            if (int.MinValue == s_ModuleID)
            {
                return;
            }

            try
            {
                bool status = CTrace_IsTraceOn();
                if (false == status)
                {
                    return;
                }

                string formattedString = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formattedString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// ex.ToString() includes the type, message and stack trace. A null ex would throw here,
        /// because this call is outside any try block.
        /// </summary>
        public static void TraceException(System.Int32 level, string functionName, Exception ex)
        {
            // The early return also keeps ex.ToString() from running when tracing has no module.
            if (int.MinValue == s_ModuleID)
            {
                return;
            }

            TraceException(level, functionName, ex.ToString());
        }

        // This method is used only in Info,Warning,Error and Exception methods, not the obsoleted TracePrint.
        // In order to maintain same behaviour as TracePrint.
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            // Each path below assigns a value, so null is never returned.
            string formattedString = null;
            if (false == string.IsNullOrEmpty(message))
            {
                // Ok let's print it only if we have valid format arguments
                if (null != formatArgs && formatArgs.Length > 0)
                {
                    // A message holding braces with no matching argument, such as "{1}" with one
                    // argument, throws FormatException. The raw message is then kept and the error
                    // text is appended rather than lost.
                    try
                    {
                        formattedString = string.Format(message, formatArgs);
                    }
                    catch (FormatException fex)
                    {
                        formattedString = message + " <#TraceFormatException:" + fex.Message + ">";
                    }
                }
                // If no formatarguments, then just print the message as is rather than printing null.
                else
                {
                    formattedString = message;
                }
            }
            else
            {
                // Null or Empty message passed, just print it so that reason can be understood why it
                // got printed and user could track down the problematic code.
                formattedString = "<Null Or Empty string passed as trace message>";
            }

            return formattedString;
        }
    }
}
