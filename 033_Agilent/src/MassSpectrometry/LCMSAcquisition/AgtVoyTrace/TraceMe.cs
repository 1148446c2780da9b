using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>
    /// Static wrapper over the native ctrace01.dll. Every call is a no-op while no module id is
    /// registered, and native failures are swallowed so tracing can never break the caller.
    /// </summary>
    class TraceMe
    {
        /// <summary>Trace levels of function entries and exits, and of notifications.</summary>
        public const int TR_FUNCTION = 1;
        public const int TR_NOTIFY = 2;

        /// <summary>
        /// int.MinValue is the sentinel for no registered module. Every public method checks it
        /// first and returns without touching the native library.
        /// </summary>
        private static int s_ModuleID = int.MinValue;
         
        /// <summary>
        /// The entry points are C++ decorated names with the cdecl convention. They must match the
        /// exported symbols exactly, or the call throws EntryPointNotFoundException, which the
        /// wrappers swallow.
        /// </summary>
        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z")]
        static extern bool CTrace_Entry(int lModuleId, int level, string funcName);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z")]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_CreateModuleId(ref int pVal);


        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z")]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_SetNameOfModule(int lModuleId, string newVal);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ")]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_IsTraceOn();
 
        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z")]
        static extern bool CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z")]
        static extern bool CTrace_GetTraceFlag(ref int pVal);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z")]
        static extern bool CTrace_GetIndent(ref int pVal);
       
 
        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z")]
        static extern bool CTrace_Exit(int lModuleId, int level, string funcName);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z")]
        static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);

        //should be called only once
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                // Any failure resets the id to the sentinel, so a half-registered module with no
                // name is never used.
                if ( !CTrace_CreateModuleId(ref s_ModuleID) )
                {
                    s_ModuleID = int.MinValue;
                    return;
                }

                if ( !CTrace_SetNameOfModule(s_ModuleID, traceKey) )
                {
                    s_ModuleID = int.MinValue;
                    return;     
                }
            }
            catch
            {
                // This also catches DllNotFoundException when ctrace01.dll is absent, so the
                // program runs with tracing disabled.
                s_ModuleID = int.MinValue;
            }
        }
     
 
        public static void Entry(int level, string functionName)
        {
            // Entry and Exit skip the IsTraceOn check, so the native library itself decides
            // whether to record them.
            if(s_ModuleID == int.MinValue)return;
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
            if(s_ModuleID == int.MinValue)return;
            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch
            {
            }
        }
     
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
        public static void TracePrint(int level, string functionName, string message) 
        {
            if(s_ModuleID == int.MinValue)return;
            try
            {
                // The message is passed on only when tracing is switched on globally. Callers
                // still build the string before this call.
                if (!CTrace_IsTraceOn())
                    return;
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Use this method to trace information to perform selective filtering
        /// </summary>
        /// <param name="level">Trace value as defined in ctrace dll enum</param>
        /// <param name="functionName">Name of function in which this method is called</param>
        /// <param name="message">Message to trace</param>
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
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
        /// Use this method to trace information to perform selective filtering
        /// </summary>
        /// <param name="level">Trace value as defined in ctrace dll enum</param>
        /// <param name="functionName">Name of function in which this method is called</param>
        /// <param name="message">Message to trace</param>
        /// <param name="formatArgs">argumets to fill format items in message string</param>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                // Formatting happens after the IsTraceOn check, so its cost is paid only when
                // tracing is on.
                string strFormattedMsg = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, strFormattedMsg);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Use this method to trace warning to perform selective filtering
        /// </summary>
        /// <param name="level">Trace value as defined in ctrace dll enum</param>
        /// <param name="functionName">Name of function in which this method is called</param>
        /// <param name="message">Message to trace</param>
        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Use this method to trace warning to perform selective filtering
        /// </summary>
        /// <param name="level">Trace value as defined in ctrace dll enum</param>
        /// <param name="functionName">Name of function in which this method is called</param>
        /// <param name="message">Message to trace</param>
        /// <param name="formatArgs">argumets to fill format items in message string</param>
        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                string strFormattedMsg = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, strFormattedMsg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Use this method to trace error to perform selective filtering
        /// </summary>
        /// <param name="level">Trace value as defined in ctrace dll enum</param>
        /// <param name="functionName">Name of function in which this method is called</param>
        /// <param name="message">Message to trace</param>
        /// <param name="formatArgs">argumets to fill format items in message string</param>
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                // Since we don't want to call Entry or Exit for error tracing as it can add many hook entry and exits
                string strFormattedMsg = "#Error: " + GetFormatedString(message, formatArgs);
                // The "#Error: " prefix lets trace output be filtered by kind. The Info, Warning
                // and Exception variants use their own prefixes in the same way.
                CTrace_TracePrint(s_ModuleID, level, functionName, strFormattedMsg);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Use this method to trace error to perform selective filtering
        /// </summary>
        /// <param name="level">Trace value as defined in ctrace dll enum</param>
        /// <param name="functionName">Name of function in which this method is called</param>
        /// <param name="message">Message to trace</param>
        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Use this method to trace exception to perform selective filtering
        /// </summary>
        /// <param name="level">Trace value as defined in ctrace dll enum</param>
        /// <param name="functionName">Name of function in which this method is called</param>
        /// <param name="message">Message to trace</param>
        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                // Since we don't want to call Entry or Exit for exception tracing as it can add many hook entry and exits
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Use this method to trace exception to perform selective filtering
        /// </summary>
        /// <param name="level">Trace value as defined in ctrace dll enum</param>
        /// <param name="functionName">Name of function in which this method is called</param>
        /// <param name="message">Message to trace</param>
        /// <param name="formatArgs">argumets to fill format items in message string</param>
        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                string strFormattedMsg = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, strFormattedMsg);
            }
            catch
            {
            }
        }

        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == int.MinValue) return;
            // ex.ToString() includes the type, message and stack trace. A null ex throws here,
            // because this line is outside any try.
            TraceException(level, functionName, ex.ToString());
        }

        #region Private methods        

        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string formattedMessage = "";
            // A null or empty message is replaced with a placeholder, so a trace line never has an
            // empty body.
            if (!string.IsNullOrEmpty(message))
            {
                // With no arguments the message is not passed to string.Format, so literal braces
                // such as "{x}" survive unchanged.
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    // A bad format string does not throw to the caller. For example, "Port {1}"
                    // with one argument becomes "Port {1} <#TraceFormatException:...>".
                    try { formattedMessage = string.Format(message, formatArgs); }
                    catch (FormatException exc) { formattedMessage = message + " <#TraceFormatException:" + exc.Message + ">"; }
                }
                else
                    formattedMessage = message;
            }
            else
                formattedMessage = "<Null Or Empty string passed as trace message>";         
            return formattedMessage;
        }
        #endregion
    }
}
