namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    using System;
    using System.Runtime.InteropServices;

    internal class TraceMe
    {
        #region c++ ctrace01 dll imports
        /// <summary>
        /// The entry points are C++ decorated names, so the native exports must keep exactly these
        /// signatures and the 32-bit calling convention or the lookup fails at first call.
        /// </summary>
        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z")]
        static extern private bool CTrace_Entry(Int32 lModuleId, Int32 level, String funcName);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z")]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern private bool CTrace_CreateModuleId(ref Int32 pVal);

        /// <summary>
        /// Sets the name of tracing module.
        /// </summary>
        /// <param name="lModuleId">The ModuleId</param>
        /// <param name="newVal">The name of tracing module.</param>
        /// <returns>bool - true on success</returns>
        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z")]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern private bool CTrace_SetNameOfModule(Int32 lModuleId, String newVal);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ")]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern private bool CTrace_IsTraceOn();

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z")]
        static extern private bool CTrace_TracePrint(Int32 lModuleId, Int32 level, String funcName, String strToTrace);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z")]
        static extern private bool CTrace_GetTraceFlag(ref Int32 pVal);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z")]
        static extern private bool CTrace_GetIndent(ref Int32 pVal);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z")]
        static extern private bool CTrace_Exit(Int32 lModuleId, Int32 level, String funcName);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z")]
        static extern private bool CTrace_GetNameOfModule(Int32 lModuleId, ref String pVal);

        #endregion

        /// <summary>
        /// Int32.MinValue marks tracing as unavailable; every public trace call checks it first and
        /// returns at once, so nothing reaches the native library until TR_SET_MODULE succeeds.
        /// </summary>
        private static int s_ModuleID = int.MinValue;

        /// <summary>
        /// Creates the module ID and links module ID with supplied Trace key name.
        /// </summary>
        /// <param name="traceKey">The trace key name</param>
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                // The native call writes the new id straight into the static field; on failure it
                // is reset so a partly written value never counts as a valid id.
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }

                // A module id without a name is not kept: failure here turns tracing off again.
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
        /// Trace entrance of fucntion body
        /// </summary>
        /// <param name="level">tracing level</param>
        /// <param name="functionName">The function name</param>
        public static void Entry(Int32 level, String functionName)
        {
            if ( s_ModuleID == Int32.MinValue )
                return;
            // Failures inside the native call are swallowed so tracing can never break the caller.
            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Trace exit of function body
        /// </summary>
        /// <param name="level">tracing level</param>
        /// <param name="functionName">The function name</param>
        public static void Exit(Int32 level, string functionName)
        {
            if ( s_ModuleID == Int32.MinValue )
                return;
            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch
            {
                
            }
        }

        #region PublicMethods

        /// <summary>
        /// Trace any message. include new lines as needed.
        /// </summary>
        /// <param name="level">tracing level</param>
        /// <param name="functionName">The lpszFunction which is Function or routine name from where this function is called.</param>
        /// <param name="message">The strToTrace</param>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need."
            )]
        public static void TracePrint(Int32 level, String functionName, String message)
        {
            if ( s_ModuleID == Int32.MinValue )
                return;
            try
            {
                // Skips the native print when tracing is switched off globally, even with a valid
                // module id.
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Trace Infomation messages. include new lines as needed.
        /// </summary>
        /// <param name="level">tracing level</param>
        /// <param name="functionName">Function or routine name from where this function is called.</param>
        /// <param name="message">Message to trace.</param>
        public static void TraceInfo(Int32 level, String functionName, String message)
        {
            if ( s_ModuleID == Int32.MinValue )
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Trace Infomation messages. include new lines as needed.
        /// </summary>
        /// <param name="level">tracing level</param>
        /// <param name="functionName">Function or routine name from where this function is called.</param>
        /// <param name="message">Message to trace.</param>
        /// <param name="formatArgs">Arguments to format message.</param>
        public static void TraceInfo(Int32 level, String functionName, String message, params object[] formatArgs)
        {
            if ( s_ModuleID == Int32.MinValue )
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                // Formatting runs only after the trace-on check, so disabled tracing costs no
                // string formatting.
                string theMessageToTrace = "#Info: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, theMessageToTrace);
            }
            catch
            {
                
            }
        }


        /// <summary>
        /// Trace Warning messages.
        /// </summary>
        /// <param name="level">tracing level</param>
        /// <param name="functionName">Function or routine name from where this function is called.</param>
        /// <param name="message">Message to trace.</param>
        public static void TraceWarning(Int32 level, String functionName, String message)
        {
            if ( s_ModuleID == Int32.MinValue )
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Trace Warning messages.
        /// </summary>
        /// <param name="level">tracing level</param>
        /// <param name="functionName">Function or routine name from where this function is called.</param>
        /// <param name="message">Message to trace.</param>
        /// <param name="formatArgs">Arguments to format message.</param>
        public static void TraceWarning(Int32 level, String functionName, String message, params object[] formatArgs)
        {
            if ( s_ModuleID == Int32.MinValue )
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                string theMessageToTrace = "#Warning: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, theMessageToTrace);
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Trace Error messages.  
        /// </summary>
        /// <param name="level">tracing level</param>
        /// <param name="functionName">Function or routine name from where this function is called.</param>
        /// <param name="message">Message to trace.</param>
        /// <param name="formatArgs">Arguments to format message.</param>
        public static void TraceError(Int32 level, String functionName, String message, params object[] formatArgs)
        {
            if ( s_ModuleID == Int32.MinValue )
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                string theMessageToTrace = "#Error: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, theMessageToTrace);
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Trace Error messages.  
        /// </summary>
        /// <param name="level">tracing level</param>
        /// <param name="functionName">Function or routine name from where this function is called.</param>
        /// <param name="message">Message to trace.</param>
        public static void TraceError(Int32 level, String functionName, String message)
        {
            if ( s_ModuleID == Int32.MinValue )
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message );
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Trace Exception messages
        /// </summary>
        /// <param name="level">tracing level</param>
        /// <param name="functionName">Function or routine name from where this function is called.</param>
        /// <param name="message">Message to trace.</param>
        public static void TraceException(Int32 level, string functionName, string message)
        {
            if ( s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Trace Exception messages.
        /// </summary>
        /// <param name="level">tracing level</param>
        /// <param name="functionName">Function or routine name from where this function is called.</param>
        /// <param name="message">Message to trace.</param>
        /// <param name="formatArgs">Arguments to format message.</param>
        public static void TraceException(Int32 level, String functionName, String message, params object[] formatArgs)
        {
            if ( s_ModuleID == Int32.MinValue )
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                string theMessageToTrace = "#Exception: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, theMessageToTrace);
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Trace Exception messages.
        /// </summary>
        /// <param name="level">tracing level</param>
        /// <param name="functionName">Function or routine name from where this function is called.</param>
        /// <param name="ex">Exception to trace.</param>
        public static void TraceException(Int32 level, String functionName, Exception ex)
        {
            if ( s_ModuleID == Int32.MinValue )
                return;
            // Goes through the string overload, which repeats the module-id and trace-on checks;
            // ex.ToString() here throws if ex is null, and that exception is not caught.
            TraceMe.TraceException(level, functionName, ex.ToString());
        }
        #endregion

        #region private_members

        /// <summary>
        /// Never throws on a bad format string: for example "Value {1}" with one argument yields
        /// the raw text plus a TraceFormatException note.
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string result;
            // A null or empty message becomes a fixed placeholder text, so the trace line still
            // shows that a call was made.
            if (!string.IsNullOrEmpty(message))
            {
                // With no arguments the message is used as is, so braces in it are not treated as
                // format items.
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        result = String.Format(message, formatArgs);
                    }
                    catch ( FormatException ex )
                    {
                        result = message + " <#TraceFormatException:" + ex.Message + ">";
                    }
                }
                else
                {
                    result = message;
                }
            }
            else
            {
                result = "<Null Or Empty string passed as trace message>";
            }
            return result;
        }
        #endregion
    }
}
