using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>
    /// Summary description for TraceMe.
    /// </summary>
    internal partial class TraceMe
    {
        #region Constants
        /// <summary>
        /// Default value for module id.
        /// </summary>
        private static int s_ModuleID = int.MinValue;
        #endregion

        #region PInvoked dlls
        //actual dll
        //declarations for native dll routines

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_Entry(int lModuleId, int level,  string funcName);
        
        /// <summary>
        /// Each entry point is a mangled name from the native library, 32-bit cdecl; the exact text
        /// must match its exports or the call fails to bind.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(ref int pVal);
        
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(int lModuleId, string newVal);
        
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_IsTraceOn();
        
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_TracePrint(int lModuleId, int level,  string funcName, string strToTrace);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_GetTraceFlag(ref int pVal);
        
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_GetIndent(ref int pVal);
        
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_Exit(int lModuleId, int level,  string funcName);
        
        /// <summary>
        /// Gets a string back through a ref parameter; the marshaller owns how that native buffer
        /// is read.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);

        #endregion

        /// <summary>
        /// Method to set module id.
        /// </summary>
        /// <param name="traceKey">Trace key</param>
        public static void TR_SET_MODULE(string traceKey)
        {
            // Any failure puts s_ModuleID back to int.MinValue, which turns every trace call into
            // a no-op.
            try
            {
                // The native call writes the new id straight into the static field.
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
                // An id whose name could not be set is dropped, so no output comes out without a
                // module name.
                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
            }
            catch (Exception)
            {
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Method to log entry of a function.
        /// </summary>
        /// <param name="level">Level to log</param>
        /// <param name="functionName">Function name</param>
        public static void Entry(int level, String functionName)
        {
            // Until a module is set up, Entry does nothing and never calls into the native
            // library.
            if (s_ModuleID == int.MinValue)
            {
                return;
            }
            // Errors inside the native library are swallowed so tracing can never break the
            // caller.
            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch (Exception) { } 
        }

        /// <summary>
        /// Method to log exit of a function.
        /// </summary>
        /// <param name="level">Level to log</param>
        /// <param name="functionName">Function name</param>
        public static void Exit(int level, String functionName)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }
            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Method to log information.
        /// </summary>
        /// <param name="level">Level to log</param>
        /// <param name="functionName">Function name</param>
        /// <param name="message">Message to log</param>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, String functionName, String message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }
            try
            {
                // Asking whether tracing is on first skips the native print when tracing is off;
                // Entry and Exit do not check this.
                if (!CTrace_IsTraceOn())
                {
                    return;
                }
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Method to log information.
        /// </summary>
        /// <param name="level">Level to log</param>
        /// <param name="functionName">Function name</param>
        /// <param name="message">Message to log</param>
        public static void TraceInfo(int level, String functionName, String message)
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
                // The prefix tags the line's kind in the output, for example "#Info: pump ready".
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Method to log information.
        /// </summary>
        /// <param name="level">Level to log</param>
        /// <param name="functionName">Function name</param>
        /// <param name="message">Message to log</param>
        /// <param name="formatArgs">format arguments to be passed to message formatter</param>
        public static void TraceInfo(int level, String functionName, String message, params object[] formatArgs)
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
                // The string is only built after the trace-on check, so formatting costs nothing
                // when tracing is off.
                string str = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, str);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Method to log warning.
        /// </summary>
        /// <param name="level">Level to log</param>
        /// <param name="functionName">Function name</param>
        /// <param name="message">Message to log</param>
        public static void TraceWarning(int level, String functionName, String message)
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
            catch (Exception) { }
        }

        /// <summary>
        /// Method to log warning.
        /// </summary>
        /// <param name="level">Level to log</param>
        /// <param name="functionName">Function name</param>
        /// <param name="message">Message to log</param>
        /// <param name="formatArgs">format arguments to be passed to message formatter</param>
        public static void TraceWarning(int level, String functionName, String message, params object[] formatArgs)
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
                string str = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, str);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Method to log error.
        /// </summary>
        /// <param name="level">Level to log</param>
        /// <param name="functionName">Function name</param>
        /// <param name="message">Message to log</param>
        /// <param name="formatArgs">format arguments to be passed to message formatter</param>
        public static void TraceError(int level, String functionName, String message, params object[] formatArgs)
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
                string str = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, str);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Method to log error.
        /// </summary>
        /// <param name="level">Level to log</param>
        /// <param name="functionName">Function name</param>
        /// <param name="message">Message to log</param>
        public static void TraceError(int level, String functionName, String message)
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
            catch (Exception) { }
        }
        /// <summary>
        /// Method to log exception.
        /// </summary>
        /// <param name="level">Level to log</param>
        /// <param name="functionName">Function name</param>
        /// <param name="message">Message to log</param>
        public static void TraceException(int level, String functionName, String message)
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
            catch (Exception) { }
        }

        /// <summary>
        /// Method to log exception.
        /// </summary>
        /// <param name="level">Level to log</param>
        /// <param name="functionName">Function name</param>
        /// <param name="message">Message to log</param>
        /// <param name="formatArgs">format arguments to be passed to message formatter</param>
        public static void TraceException(int level, String functionName, String message, params object[] formatArgs)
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
                string str = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, str);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Method to log exception.
        /// </summary>
        /// <param name="level">Level to log</param>
        /// <param name="functionName">Function name</param>
        /// <param name="ex">Exception</param>
        public static void TraceException(int level, String functionName, System.Exception ex)
        {
            // The early exit skips ex.ToString(), which can be costly, when no module is set; a
            // null ex would throw here, outside the try.
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// Method to check and get formatted string
        /// </summary>
        /// <param name="message">Message to format</param>
        /// <param name="formatArgs">format arguments to be passed to message formatter</param>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            // A null or empty message is swapped for marker text, so some line is always written.
            string str = null;
            if (!string.IsNullOrEmpty(message))
            {
                // Without arguments the message is not formatted, so braces in it pass through as
                // they are.
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        str = string.Format(message, formatArgs);
                    }
                    catch (FormatException ex)
                    {
                        // A bad format string keeps the raw message and adds the error, e.g. "x {0
                        // <#TraceFormatException:...>".
                        str = message + " <#TraceFormatException:" + ex.Message + ">";
                    }
                }
                else
                {
                    str = message;
                }
            }
            else
            {
                str = "<Null Or Empty string passed as trace message>";
            }
            return str;
        }
    }
}
