using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Thin wrapper over the native trace library; every public call is a no-op until TR_SET_MODULE
    /// has registered a module ID, and native failures are swallowed so tracing never throws into
    /// callers.
    /// </summary>
    internal class TraceMe
    {
        /// <summary>
        /// int.MinValue marks "no module registered"; every entry point checks it first and returns
        /// without touching the native library.
        /// </summary>
        static int s_ModuleID = int.MinValue;

        #region DLL IMPORTS
        /// <summary>
        /// Entry points use the decorated C++ export names, so a rebuild of the native library that
        /// changes signatures must be mirrored here or the call will fail to bind.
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

        /// <summary>
        /// Declared for completeness; no method in this class calls it.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);

        #endregion
    
        /// <summary>
        /// One time initialization subroutine for trace services
        /// The string passed in the argument to function must match the registry trace key of the module
        /// for tracing to be on.
        /// </summary>
        /// <param name="traceKey">
        /// Regsitry trace key string corresponding to this module.
        /// </param>

        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                // Creation failure leaves the class in the disabled state rather than keeping
                // whatever the native call wrote into the ID.
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }

                // A module ID without a name does not match any trace key, so it is discarded and
                // tracing stays off.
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
        /// Public method to call to print the function entry, and the string passed for later tracing.
        /// </summary>
        /// <param name="level">
        /// This is a level number passed to the subroutine. If the reg trace key value is set to a level lower than this, then
        /// tracing is not performed.
        /// For most traces, it is safe to pass Trace_Level_Normal by default
        /// </param>
        /// <param name="functionName">
        /// This is the name of the function. For consistency TR_FUNCTION_ENTRY is used as the name of the function.
        /// </param>
        public static void Entry(int level, string functionName)
        {
            // Entry and Exit skip the CTrace_IsTraceOn check that the print methods make, leaving
            // level filtering to the native side.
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
                return;
            }
        }
        /// <summary>
        /// Public method to call to print the function exit, and the string passed for later tracing.
        /// </summary>
        /// <param name="level">
        /// This is a level number passed to the subroutine. If the reg trace key value is set to a level lower than this, then
        /// tracing is not performed.
        /// For most traces, it is safe to pass Trace_Level_Normal by default
        /// </param>
        /// <param name="functionName">
        /// This is the name of the function. For consistency TR_FUNCTION_EXIT is used as the name of the function.
        /// </param>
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
                return;
            }
        }

        /// <summary>
        /// Use the overloaded method with error or info type as needed. Passing of Str:don't use boolean
        /// to indicate function entry and exit is encouraged, just use the function entry and exit method
        /// to have cleaner code (no ifdefs required)
        /// 
        /// Public method to call to trace strings for later interpretation by the trace analyzer.
        /// </summary>
        /// <param name="level">
        /// This is a level number passed to the subroutine. If the reg trace key value is set to a level lower than this, then
        /// tracing is not performed.
        /// For most traces, it is safe to pass Trace_Level_Normal by default
        /// </param>
        /// <param name="functionName">
        /// This is the name of the function. For consistency TR_FUNCTION_NAME is used as the name of the function.
        /// </param>
        /// <param name="message">
        /// This is the string that is to be traced. A new line is automatically appended to the end of the string if its not already there.
        /// This can be parsed by the trace analyzer.
        /// </param>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }
            
            try
            {
                // Checking the global flag first avoids building and marshalling the string when
                // tracing is switched off.
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }

            catch
            {
                return;
            }
        }

        /// <summary>
        /// Public method to call to trace info strings for later interpretation by the trace analyzer.
        /// OLT trace tool by default will filter Info type traces. Select Info field and check it to see Info traces
        /// </summary>
        /// <param name="level">
        /// This is a level number passed to the subroutine. If the reg trace key value is set to a level lower than this, then
        /// tracing is not performed.
        /// For most traces, it is safe to pass Trace_Level_Normal by default
        /// </param>
        /// <param name="functionName">
        /// This is the name of the function. For consistency TR_FUNCTION_NAME is used as the name of the function.
        /// </param>
        /// <param name="message">
        /// This is the string that is to be traced. A new line is automatically appended to the end of the string if its not already there.
        /// This can be parsed by the trace analyzer.
        /// </param>
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if(!CTrace_IsTraceOn())
                    return;

                // The "#Info: " prefix is what lets the trace viewer classify and filter this
                // line; keep the prefixes exact.
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }

            catch
            {
                return;
            }
        }

        /// <summary>
        /// Overloaded for consistency.
        /// Public method to call to trace info strings for later interpretation by the trace analyzer.
        /// OLT trace tool by default will filter Info type traces. Select Info field and check it to see Info traces
        /// </summary>
        /// <param name="level">
        /// This is a level number passed to the subroutine. If the reg trace key value is set to a level lower than this, then
        /// tracing is not performed.
        /// For most traces, it is safe to pass Trace_Level_Normal by default
        /// </param>
        /// <param name="functionName">
        /// This is the name of the function. For consistency TR_FUNCTION_NAME is used as the name of the function.
        /// </param>
        /// <param name="message">
        /// This is the string that is to be traced. A new line is automatically appended to the end of the string if its not already there.
        /// This can be parsed by the trace analyzer.
        /// </param>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                // Formatting happens only after the trace-on check, so format arguments cost
                // nothing while tracing is off.
                string traceString = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, traceString);
            }

            catch
            {
                return;
            }
        }
        /// <summary>
        /// Public method to call to trace warning strings for later interpretation by the trace analyzer.
        /// OLT trace tool by default will filter Warning type traces. Select Warning field and check it to see Warning traces
        /// </summary>
        /// <param name="level">
        /// This is a level number passed to the subroutine. If the reg trace key value is set to a level lower than this, then
        /// tracing is not performed.
        /// For most traces, it is safe to pass Trace_Level_Normal by default
        /// </param>
        /// <param name="functionName">
        /// This is the name of the function. For consistency TR_FUNCTION_NAME is used as the name of the function.
        /// </param>
        /// <param name="message">
        /// This is the string that is to be traced. A new line is automatically appended to the end of the string if its not already there.
        /// This can be parsed by the trace analyzer.
        /// </param>
        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if(!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: "+ message);
            }

            catch
            {
                return;
            }
        }
        /// <summary>
        /// Overloaded for consistency.
        /// Public method to call to trace warning strings for later interpretation by the trace analyzer.
        /// OLT trace tool by default will filter Warning type traces. Select Warning field and check it to see Warning traces
        /// </summary>
        /// <param name="level">
        /// This is a level number passed to the subroutine. If the reg trace key value is set to a level lower than this, then
        /// tracing is not performed.
        /// For most traces, it is safe to pass Trace_Level_Normal by default
        /// </param>
        /// <param name="functionName">
        /// This is the name of the function. For consistency TR_FUNCTION_NAME is used as the name of the function.
        /// </param>
        /// <param name="message">
        /// This is the string that is to be traced. A new line is automatically appended to the end of the string if its not already there.
        /// This can be parsed by the trace analyzer.
        /// </param>
        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string traceString = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, traceString);
            }

            catch
            {
                return;
            }
        }
        /// <summary>
        /// Public method to call to trace error strings for later interpretation by the trace analyzer.
        /// OLT trace tool by default will filter Error type traces. Select Error field and check it to see Error traces
        /// </summary>
        /// <param name="level">
        /// This is a level number passed to the subroutine. If the reg trace key value is set to a level lower than this, then
        /// tracing is not performed.
        /// For most traces, it is safe to pass Trace_Level_Normal by default
        /// </param>
        /// <param name="functionName">
        /// This is the name of the function. For consistency TR_FUNCTION_NAME is used as the name of the function.
        /// </param>
        /// <param name="message">
        /// This is the string that is to be traced. A new line is automatically appended to the end of the string if its not already there.
        /// This can be parsed by the trace analyzer.
        /// </param>
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string traceString = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, traceString);
            }

            catch
            {
                return;
            }
        }
        /// <summary>
        /// Overloaded for Consistency
        /// Public method to call to trace error strings for later interpretation by the trace analyzer.
        /// OLT trace tool by default will filter Error type traces. Select Error field and check it to see Error traces
        /// </summary>
        /// <param name="level">
        /// This is a level number passed to the subroutine. If the reg trace key value is set to a level lower than this, then
        /// tracing is not performed.
        /// For most traces, it is safe to pass Trace_Level_Normal by default
        /// </param>
        /// <param name="functionName">
        /// This is the name of the function. For consistency TR_FUNCTION_NAME is used as the name of the function.
        /// </param>
        /// <param name="message">
        /// This is the string that is to be traced. A new line is automatically appended to the end of the string if its not already there.
        /// This can be parsed by the trace analyzer.
        /// </param>
        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if(!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: "+message);
            }

            catch
            {
                return;
            }
        }
        /// <summary>
        /// Public method to call to trace exception strings for later interpretation by the trace analyzer.
        /// OLT trace tool by default will filter Exception type traces. Select Exception field and check it to see Exception traces
        /// </summary>
        /// <param name="level">
        /// This is a level number passed to the subroutine. If the reg trace key value is set to a level lower than this, then
        /// tracing is not performed.
        /// For most traces, it is safe to pass Trace_Level_Normal by default
        /// </param>
        /// <param name="functionName">
        /// This is the name of the function. For consistency TR_FUNCTION_NAME is used as the name of the function.
        /// </param>
        /// <param name="message">
        /// This is the string that is to be traced. A new line is automatically appended to the end of the string if its not already there.
        /// This can be parsed by the trace analyzer.
        /// </param>
        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
            }

            catch
            {
                return;
            }
        }

        /// <summary>
        /// Overloaded for consistency.
        /// Public method to call to trace exception strings for later interpretation by the trace analyzer.
        /// OLT trace tool by default will filter Exception type traces. Select Exception field and check it to see Exception traces
        /// </summary>
        /// <param name="level">
        /// This is a level number passed to the subroutine. If the reg trace key value is set to a level lower than this, then
        /// tracing is not performed.
        /// For most traces, it is safe to pass Trace_Level_Normal by default
        /// </param>
        /// <param name="functionName">
        /// This is the name of the function. For consistency TR_FUNCTION_NAME is used as the name of the function.
        /// </param>
        /// <param name="message">
        /// This is the string that is to be traced. A new line is automatically appended to the end of the string if its not already there.
        /// This can be parsed by the trace analyzer.
        /// </param>
        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string traceString = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, traceString);
            }

            catch
            {
                return;
            }
        }

        /// <summary>
        /// A null ex would throw here, outside any try block, because ex.ToString() runs before the
        /// inner call's guard.
        /// </summary>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            TraceException(level, functionName, ex.ToString());
        }
        /// <summary>
        /// Never throws for bad input: a null or empty message gets a placeholder, and a mismatched
        /// format string keeps the raw text with the error appended, e.g. "x={1}" with one argument
        /// becomes "x={1} &lt;#TraceFormatException:...&gt;".
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string traceString;

            if (!string.IsNullOrEmpty(message))
            {
                // With no arguments the message is used verbatim, so literal braces in it are not
                // treated as format items.
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        traceString = string.Format(message, formatArgs);
                    }
                    catch (FormatException fex)
                    {
                        traceString = message + " <#TraceFormatException:" + fex.Message + ">";
                    }
                }
                else
                {
                    traceString = message;
                }
            }
            else
            {
                traceString = "<Null Or Empty string passed as trace message>";
            }

            return traceString;
        }
    }
}
