using System;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.DalriVik.Properties;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Wraps the native tracing library. Every public call is a no-op while the module id is
    /// int.MinValue, and native failures are swallowed so tracing can never break the caller.
    /// </summary>
    class TraceMe
    {
        /// <summary>
        /// Starts at int.MinValue, the "no module" marker, so nothing is traced until TR_SET_MODULE
        /// succeeds.
        /// </summary>
        private static int s_ModuleID = -2147483648;

        /// <summary>
        /// The entry points are decorated C++ names, so they must match the exported symbols
        /// exactly; a mismatch throws EntryPointNotFoundException, which the callers catch.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern bool CTrace_Entry(int lModuleId, int level, string funcName);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_CreateModuleId(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_SetNameOfModule(int lModuleId, string newVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_IsTraceOn();

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern bool CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern bool CTrace_GetTraceFlag(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern bool CTrace_GetIndent(ref int pVal);


        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern bool CTrace_Exit(int lModuleId, int level, string funcName);

        /// <summary>
        /// Declared for completeness; the returned string is marshalled back through a ref
        /// parameter.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);

        /// <summary>
        /// Creates a trace id and name of the module which is passed along with every TRACE macro.
        /// </summary>
        /// <param name="traceKey">
        /// String describing module to trace. This value will appear in the trace
        /// output.(It is recommended that the command interface DLL name is specified.)
        /// </param>
        public static void TR_SET_MODULE(string traceKey)
        {
            // Any failure, including a missing DLL, leaves the module id at int.MinValue, which
            // turns off all later tracing.
            try
            {
                // The native call writes the new id into s_ModuleID even if it then reports
                // failure, so the id is reset explicitly.
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }

                // A module without a name is treated as unusable; the id created above is
                // discarded.
                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
            }
            catch
            {
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// This method is called when control enters to a function.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName">Function Name from which this method is called </param>
        public static void Entry(int level, string functionName)
        {
            // Entry and Exit do not check whether tracing is switched on; the native library
            // decides.
            if (s_ModuleID == int.MinValue) { return; }
            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch{}
        }

        /// <summary>
        /// This method is called when control exits to a function.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        public static void Exit(int level, string functionName)
        {
            if (s_ModuleID == int.MinValue) { return; }
            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch{}
        }

        /// <summary>
        /// This method should not be used, Use TraceInfo instead
        /// </summary>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) { return; }
            try
            {
                // Checked on every call so tracing can be switched on or off while the program
                // runs without restarting.
                if (!CTrace_IsTraceOn()) { return; }
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch{}
        }

        /// <summary>
        /// Traces Information about the Method
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) { return; }

            try
            {
                if (!CTrace_IsTraceOn()) { return; }

                // The prefix lets trace readers filter by severity; the same pattern gives
                // "#Warning: ", "#Error: " and "#Exception: " below.
                string traceMessage = "#Info: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, traceMessage);
            }
            catch { }
        }

        /// <summary>
        /// Traces Information about the method with formated arguments
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName">Name of the method calling this function</param>
        /// <param name="message">Message with formating arguments</param>
        /// <param name="formatArgs">Arguments for the messages given in the message argument</param>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) { return; }

            try
            {
                if (!CTrace_IsTraceOn()) { return; }

                // Formatting happens only after the trace-on check, so disabled tracing pays no
                // formatting cost.
                string formatedMsg = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedMsg);
            }
            catch { }
        }

        /// <summary>
        /// Traces Warning about the method without formated arguments
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName">Name of the method calling this function</param>
        /// <param name="message">Message without any formating arguments</param>
        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) { return; }

            try
            {
                if (!CTrace_IsTraceOn()) { return; }

                string traceMessage = "#Warning: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, traceMessage);
            }
            catch { }
        }

        /// <summary>
        /// Traces Warning about the method with formated arguments
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName">Name of the method calling this function</param>
        /// <param name="message">Message with formating arguments</param>
        /// <param name="formatArgs">Arguments for the messages given in the message argument</param>
        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) { return; }

            try
            {
                if (!CTrace_IsTraceOn()) { return; }

                string formatedMsg = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedMsg);
            }
            catch { }
        }

        /// <summary>
        /// Traces errors about the method with formated arguments
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName">Name of the method calling this function</param>
        /// <param name="message">Message with formating arguments</param>
        /// <param name="formatArgs">Arguments for the messages given in the message argument</param>
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) { return; }

            try
            {
                if (!CTrace_IsTraceOn()) { return; }

                string formatedMsg = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedMsg);
            }
            catch { }
        }

        /// <summary>
        /// Traces Errors about the method without formated arguments
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName">Name of the method calling this function</param>
        /// <param name="message">Message without any formating arguments</param>
        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) { return; }

            try
            {
                if (!CTrace_IsTraceOn()) { return; }

                string traceMessage = "#Error: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, traceMessage);
            }
            catch { }
        }

        /// <summary>
        /// Traces exception occured about the method without formated arguments
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName">Name of the method calling this function</param>
        /// <param name="message">Message without any formating arguments</param>
        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) { return; }

            try
            {
                if (!CTrace_IsTraceOn()) { return; }

                string traceMessage = "#Exception: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, traceMessage);
            }
            catch { }
        }

        /// <summary>
        /// Traces exception occured about the method with formated arguments
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName">Name of the method calling this function</param>
        /// <param name="message">Message with formating arguments</param>
        /// <param name="formatArgs">Arguments for the messages given in the message argument</param>
        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) { return; }

            try
            {
                if (!CTrace_IsTraceOn()) { return; }

                string formatedMsg = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedMsg);
            }
            catch { }
        }

        /// <summary>
        /// Prints the exception object in the string format
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName">Name of the method calling this function</param>
        /// <param name="ex">Exception Object</param>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            // Checked here as well as in the overload so ex.ToString() is skipped when no module
            // is set; a null ex throws here, outside any catch.
            if (s_ModuleID == int.MinValue) { return; }

            // ToString includes the type, message, inner exceptions and stack trace.
            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// Returns formated string
        /// </summary>
        /// <param name="message">Unformated string</param>
        /// <param name="formatArgs">Format Arguments</param>
        /// <returns>Returns Formated string</returns>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string formattedMsg;
            // A null or empty message is replaced by a marker text rather than being passed to
            // string.Format, which would throw on null.
            if (!string.IsNullOrEmpty (message))
            {
                // Without arguments the message is used verbatim, so braces in it need no
                // escaping; for example "a{b" with no arguments is printed as "a{b".
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        // A mismatch between placeholders and arguments, such as "{1}" with one
                        // argument, raises FormatException.
                        formattedMsg = string.Format(message, formatArgs);
                    }
                    catch (FormatException fE)
                    {
                        // The raw message is kept and the error appended, so a bad format string
                        // still produces a trace line instead of being lost.
                        formattedMsg = message + " <#TraceFormatException:" + fE.Message + ">";
                    }
                }
                else
                {
                    formattedMsg = message;
                }
            }
            else
            {
                formattedMsg = "<Null Or Empty string passed as trace message>"; 
            }
            return formattedMsg;
        }
    }
}
