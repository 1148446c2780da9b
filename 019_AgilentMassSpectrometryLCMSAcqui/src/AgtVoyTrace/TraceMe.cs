using System;
using System.Diagnostics;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>
    /// Writes trace entries through the native trace driver.
    /// </summary>
    internal class TraceMe
    {
        /// <summary>Trace levels the callers hand in, as numbers: 1 the most general.</summary>
        internal static class TraceLevel
        {
            public const int TRACE_LVL_1 = 1;
            public const int TRACE_LVL_2 = 2;
            public const int TRACE_LVL_3 = 3;
        }

        #region "Data members"
        /// <summary>
        /// Int32.MinValue marks the module as not registered. Every public trace method checks for
        /// it first and returns early, so tracing does nothing until TR_SET_MODULE succeeds.
        /// </summary>
        static Int32 s_ModuleID = Int32.MinValue;
        #endregion

        #region "DLL imports"

        /// <summary>
        /// The entry points are decorated C++ names, so they must match the exported symbols of
        /// ctrace01.dll exactly. Strings go to the native side as Unicode with the Cdecl
        /// convention, so a mismatch fails at the first call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
             CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern System.Boolean CTrace_Entry(System.Int32 lModuleId, System.Int32 level, System.String funcName);

        // Create a module entry in the trace.ini
        [System.Runtime.InteropServices.DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
             CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        private static extern System.Boolean CTrace_CreateModuleId(ref System.Int32 pVal);

        // Assign the text to the trace module identified by lModuleId
        [System.Runtime.InteropServices.DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        private static extern System.Boolean CTrace_SetNameOfModule(System.Int32 lModuleId, System.String newVal);

        // Read the globanl trace flag which determines if tracing is enabled or disabled in general
        [System.Runtime.InteropServices.DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        private static extern bool CTrace_IsTraceOn();

        // Print a text in the appropriate module and fuction with the indentanion
        [System.Runtime.InteropServices.DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern bool CTrace_TracePrint(System.Int32 lModuleId, System.Int32 level, System.String funcName, System.String strToTrace);

        // Get the current value of the trace global enabled/disabled status parameter
        [System.Runtime.InteropServices.DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern bool CTrace_GetTraceFlag(ref System.Int32 pVal);

        // Get the indentation. This function is used by the test App only.
        [System.Runtime.InteropServices.DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern bool CTrace_GetIndent(ref System.Int32 pVal);

        // CTraceExit is called at the end of a Trace section (method or function)
        [System.Runtime.InteropServices.DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern bool CTrace_Exit(System.Int32 lModuleId, System.Int32 level, System.String funcName);

        /// <summary>
        /// The module name comes back through a ref string. Nothing in this class calls this
        /// import.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern bool CTrace_GetNameOfModule(System.Int32 lModuleId, ref System.String pVal);


        #endregion

        #region "Module ID init"

        // In Managed C++ SET_MODULE was a #define macro
        public static void TR_SET_MODULE(string traceKey)
        {
            // A missing ctrace01.dll or a missing entry point shows up here as an exception. It is
            // caught below, so tracing is switched off and the host keeps running.
            try
            {
                // Create the module id associated with the .NET module that we trace
                Boolean bRet = CTrace_CreateModuleId(ref s_ModuleID);
                // The native call may already have written to s_ModuleID before it reported
                // failure. Resetting it keeps the sentinel the only sign that tracing is off.
                if (bRet == false)
                {
                    s_ModuleID = Int32.MinValue; // Invalidate since something failed
                    return;
                }

                // Assing a name to the module id. This will be the name that will be written to
                // the trace output (-> It is the ExeName name that is used in the 
                // traceout.ini when filtering for traces to be outputted by the 
                // C - Trace driver.
                //
                // This is also useful to detect if this module id has been already 
                // initialized in the traceini parsing.
                bRet = CTrace_SetNameOfModule(s_ModuleID, traceKey);
                // If the id exists but has no name, it must not be used. The trace output filters
                // on this name, so the id is reset here as well.
                if (bRet == false)
                {
                    s_ModuleID = Int32.MinValue; // Invalidate since something failed
                    return;
                }
            }
            catch (System.Exception)
            { // Unable to interact with the c-trace driver 
                s_ModuleID = Int32.MinValue; // Invalidate since something failed
            }
        }

        #endregion

        #region "Service Methods"

        /// <summary>
        /// Call this at the entry of a class. This also could be the begining of a sub section
        /// in an operation which is as of now not a full fledged method/function so should not
        /// be considered as a new class
        /// Enter the name os the module and the level of the TraceEntry
        /// </summary>
        /// <param name="level">Specify the Trace Level to enter.</param>
        /// <param name="functionName">Specify name of the function or class/function name.</param>
        public static void Entry(int level, string functionName)
        {
            // This guard sits outside the try because it only reads a static field. The later
            // native call is wrapped so that a tracing failure can never reach the caller.
            if (s_ModuleID == System.Int32.MinValue)
            {
                return;
            }
            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
                // Just bail to avoid breaking the UI
            }
        }

        /// <summary>
        /// Call this at the exit of a class/function. Specify same level and function name values
        /// passed in the entry function.
        /// </summary>
        /// <param name="level">Specify the Trace Level to exit.</param>
        /// <param name="functionName">Specify name of the function or class/function name.</param>
        public static void Exit(int level, string functionName)
        {
            // Exit is meant to be paired with Entry using the same level and function name. Unlike
            // the print methods, it does not check CTrace_IsTraceOn.
            if (s_ModuleID == System.Int32.MinValue)
            {
                return;
            }
            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch
            {
                // Just bail to avoid breaking the UI
            }
        }

        /// <summary>
        ///  Use TraceInfo/TraceWarning/TraceError/TraceException for more categorized trace messages than the generice TracePrint
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == System.Int32.MinValue)
            {
                return;
            }
            try
            {
                // The global trace flag is read on every call, so tracing can be switched on or
                // off at run time without registering the module again.
                if (false == CTrace_IsTraceOn())
                    return;
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
                // Just bail to avoid breaking the UI
            }
        }

        /// <summary>
        /// Traces an informational message.
        /// </summary>
        /// <param name="message"></param>
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == System.Int32.MinValue)
            {
                return;
            }
            try
            {
                if (false == CTrace_IsTraceOn())
                    return;
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch
            {
                // Just bail to avoid breaking the UI
            }
        }

        /// <summary>
        /// With formatArgs the message is a format string. With no args it is sent as is, so braces
        /// in it are never treated as placeholders.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == System.Int32.MinValue)
            {
                return;
            }
            try
            {
                if (false == CTrace_IsTraceOn())
                    return;
                // Formatting happens only after the trace-on check, so when tracing is off no
                // format cost is paid.
                string msg = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch
            {
                // Just bail to avoid breaking the UI
            }
        }

        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == System.Int32.MinValue)
            {
                return;
            }
            try
            {
                if (false == CTrace_IsTraceOn())
                    return;
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch
            {
                // Just bail to avoid breaking the UI
            }
        }

        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == System.Int32.MinValue)
            {
                return;
            }
            try
            {
                if (false == CTrace_IsTraceOn())
                    return;
                string msg = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch
            {
                // Just bail to avoid breaking the UI
            }
        }

        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == System.Int32.MinValue)
            {
                return;
            }
            try
            {
                if (false == CTrace_IsTraceOn())
                    return;
                string msg = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch
            {
                // Just bail to avoid breaking the UI
            }
        }

        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == System.Int32.MinValue)
            {
                return;
            }
            try
            {
                if (false == CTrace_IsTraceOn())
                    return;
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);
            }
            catch
            {
                // Just bail to avoid breaking the UI
            }
        }

        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == System.Int32.MinValue)
            {
                return;
            }
            try
            {
                if (false == CTrace_IsTraceOn())
                    return;
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
            }
            catch
            {
                // Just bail to avoid breaking the UI
            }
        }

        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == System.Int32.MinValue)
            {
                return;
            }
            try
            {
                if (false == CTrace_IsTraceOn())
                    return;
                string msg = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch
            {
                // Just bail to avoid breaking the UI
            }
        }

        /// <summary>
        /// ex.ToString() throws a NullReferenceException if ex is null. That happens outside any
        /// try, so it reaches the caller, unlike the failures in the other overloads.
        /// </summary>
        public static void TraceException(int level, string functionName, System.Exception ex)
        {
            if (s_ModuleID == System.Int32.MinValue)
            {
                return;
            }
            // This delegates to the string overload, which checks the module id and the trace flag
            // again.
            TraceException(level, functionName, ex.ToString());
        }

        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string formatedString;

            // A null or empty message is replaced by a fixed placeholder text, so an entry is
            // still written.
            if ((false == string.IsNullOrEmpty(message)))
            {
                // A null or empty args array skips string.Format. This means a message containing
                // literal braces, such as "{x}", is sent unchanged instead of throwing.
                if ((null != formatArgs) && (formatArgs.Length > 0))
                {
                    try
                    {
                        formatedString = string.Format(message, formatArgs);
                    }
                    catch (FormatException ex)
                    {
                        // A bad format string is kept, with the exception text appended. Example:
                        // "Count {1}" with one argument gives "Count {1}
                        // <#TraceFormatException:...>".
                        formatedString = message + " <#TraceFormatException:" + ex.Message + ">";
                    }
                }
                else
                {
                    //might happen if the message has new line character etc
                    formatedString = message;
                }
            }
            else
            {
                formatedString = "<Null Or Empty string passed as trace message>";
            }

            return formatedString;
        }

        #endregion

    }
}
