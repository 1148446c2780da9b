using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>
    /// This class wraps AgtVoyTrace functions.
    /// </summary>
    /// <name>TraceMe</name>
    class TraceMe
    {
        #region c-type static functions declarations

        /// <summary>
        /// For native function wrapper. Not to be used for any other purpose.
        /// To put an entry.
        /// </summary>
        /// <param name="lModuleId">The L id of the module.</param>
        /// <param name="level">The level.</param>
        /// <param name="funcName">Name of the func.</param>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Entry(Int32 lModuleId, Int32 level, string funcName);

        /// <summary>
        /// For native function wrapper. Not to be used for any other purpose.
        /// CTrace_CreateModuleId
        /// </summary>
        /// <param name="pVal">The p val.</param>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(ref Int32 pVal);

        /// <summary>
        /// For native function wrapper. Not to be used for any other purpose.
        /// CTrace_SetNameOfModule
        /// </summary>
        /// <param name="lModuleId">The L module id.</param>
        /// <param name="newVal">The new val.</param>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(Int32 lModuleId, string newVal);

        /// <summary>
        /// For native function wrapper. Not to be used for any other purpose.
        /// CTrace_IsTraceOn
        /// </summary>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_IsTraceOn();

        /// <summary>
        /// For native function wrapper. Not to be used for any other purpose.
        /// CTrace_TracePrint
        /// </summary>
        /// <param name="lModuleId">The L module id.</param>
        /// <param name="level">The level.</param>
        /// <param name="funcName">Name of the func.</param>
        /// <param name="strToTrace">The STR to trace.</param>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_TracePrint(Int32 lModuleId, Int32 level, string funcName, string strToTrace);

        /// <summary>
        /// For native function wrapper. Not to be used for any other purpose.
        /// CTrace_GetTraceFlag
        /// </summary>
        /// <param name="pVal">The p val.</param>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetTraceFlag(ref Int32 pVal);

        /// <summary>
        /// For native function wrapper. Not to be used for any other purpose.
        /// CTrace_GetIndent
        /// </summary>
        /// <param name="pVal">The p val.</param>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetIndent(ref Int32 pVal);

        /// <summary>
        /// For native function wrapper. Not to be used for any other purpose.
        /// CTrace_Exit
        /// </summary>
        /// <param name="lModuleId">The L module id.</param>
        /// <param name="level">The level.</param>
        /// <param name="funcName">Name of the func.</param>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Exit(Int32 lModuleId, Int32 level, string funcName);

        /// <summary>
        /// For native function wrapper. Not to be used for any other purpose.
        /// CTrace_GetNameOfModule
        /// </summary>
        /// <param name="lModuleId">The L module id.</param>
        /// <param name="pVal">The p val.</param>
        /// <returns></returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetNameOfModule(Int32 lModuleId, ref string pVal);
        #endregion

        #region Methods

        /// <summary>
        /// Sets the name of the current module.
        /// The current module is the one in which this function call is made. Best practice is to
        /// have a private const string to hold on to the trace key to by passed to this function.
        /// Call this function before calling the Entry and Exit functions other wise these functions
        /// will be no-ops.
        /// Once called, no need to call is again, for all subsequent calls, the same name is used
        /// across different methods and instances.
        /// </summary>
        /// <param name="traceKey">Key based on which the tracing is controlled.</param>
        /// <SDKFeature />
        public static void TR_SET_MODULE(string traceKey)
        {
            // Any failure leaves s_ModuleID at int.MinValue, which turns every later trace call
            // into a no-op. A missing ctrace01.dll therefore disables tracing and is not raised to
            // the caller.
            try
            {
                // Short-circuit order matters: the name is set only when an id was created. A
                // failed name step still resets the id, so a module with no name is never traced.
                if (!CTrace_CreateModuleId(ref s_ModuleID) || !CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    // int.MinValue is the sentinel for "no module". Every public method checks it
                    // before it calls into the native library.
                    s_ModuleID = int.MinValue;
                }
            }
            catch
            {
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Marks an entry into a function call.
        /// </summary>
        /// <param name="level">The tracing level.</param>
        /// <param name="functionName">Function name which is going to be executed next.</param>
        /// <SDKFeature />
        public static void Entry(int level, string functionName)
        {
            // Returns before any native call, so tracing stays off without loading the library
            // when the module is not set.
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // The bool result from the native call is ignored. Any exception, including a
                // failure to load the DLL, is swallowed so tracing never disturbs the caller.
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Marks an exit from a function call.
        /// </summary>
        /// <param name="level">The tracing level.</param>
        /// <param name="functionName">Function name which has finished executing</param>
        /// <SDKFeature />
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
            }
        }

        /// <summary>
        /// Traces a message
        /// </summary>
        /// <param name="level">The tracing level.</param>
        /// <param name="functionName">Function from which this message is being logged.</param>
        /// <param name="message">Atual message which needs to be traced.</param>
        /// <SDKFeature />
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // Checked before building or sending the message, so a disabled trace costs only
                // this one native call.
                if (!CTrace_IsTraceOn())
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
        /// Traces an informational message.
        /// </summary>
        /// <param name="level">Tracing level.</param>
        /// <param name="functionName">Function from which this message is being logged.</param>
        /// <param name="message">Atual message which needs to be traced.</param>
        /// <SDKFeature />
        public static void TraceInfo(int level, string functionName, string message)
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

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Traces an informational message. If format arguments are passed the message string is
        /// formatted before tracing. Any exceptions during the formatting operation are handled
        /// internally and nonetheless the internal exception is logged.
        /// No intellisense for the function. The message together with args is a formatted string
        /// "{0} some message {1}"
        /// </summary>
        /// <param name="level">Tracing level.</param>
        /// <param name="functionName">Function from which this message is being logged.</param>
        /// <param name="message">Atual message which needs to be traced.</param>
        /// <param name="formatArgs">Can be one or more arguments to the message.</param>
        /// <SDKFeature />
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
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

                // Formatting happens only after the trace-on check, so a disabled trace never pays
                // for string.Format.
                string msg = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Traces a warning message.
        /// </summary>
        /// <param name="level">Tracing level.</param>
        /// <param name="functionName">Function from which this message is being logged.</param>
        /// <param name="message">Atual message which needs to be traced.</param>
        /// <SDKFeature />
        public static void TraceWarning(int level, string functionName, string message)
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
            catch
            {
            }
        }

        /// <summary>
        /// Traces a warning message. If format arguments are passed the message string is
        /// formatted before tracing. Any exceptions during the formatting operation are handled
        /// internally and nonetheless the internal exception is logged.
        /// No intellisense for the function. The message together with args is a formatted string
        /// "{0} some message {1}"
        /// </summary>
        /// <param name="level">Tracing level.</param>
        /// <param name="functionName">Function from which this message is being logged.</param>
        /// <param name="message">Atual message which needs to be traced.</param>
        /// <param name="formatArgs">Can be one or more arguments to the message.</param>
        /// <SDKFeature />
        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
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

                string msg = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Traces an error message. If format arguments are passed the message string is formatted
        /// before tracing. Any exceptions during the formatting operation are handled internally
        /// and nonetheless the internal exception is logged.
        /// No intellisense for the function. The message together with args is a formatted string
        /// "{0} some message {1}"
        /// </summary>
        /// <param name="level">Tracing level.</param>
        /// <param name="functionName">Function from which this message is being logged.</param>
        /// <param name="message">Atual message which needs to be traced.</param>
        /// <param name="formatArgs">Can be one or more arguments to the message.</param>
        /// <SDKFeature />
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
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

                string msg = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Traces an error message.
        /// </summary>
        /// <param name="level">Tracing level.</param>
        /// <param name="functionName">Function from which this message is being logged.</param>
        /// <param name="message">Atual message which needs to be traced.</param>
        /// <SDKFeature />
        public static void TraceError(int level, string functionName, string message)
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
            catch
            {
            }
        }

        /// <summary>
        /// Traces an exception message.
        /// </summary>
        /// <param name="level">Tracing level.</param>
        /// <param name="functionName">Function from which this message is being logged.</param>
        /// <param name="message">Atual message which needs to be traced.</param>
        /// <SDKFeature />
        public static void TraceException(int level, string functionName, string message)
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
            catch
            {
            }
        }

        /// <summary>
        /// Traces an exception.
        /// No intellisense for the function. The message together with args is a formatted string
        /// "{0} some message {1}"
        /// </summary>
        /// <param name="level">Tracing level.</param>
        /// <param name="functionName">Function from which this message is being logged.</param>
        /// <param name="message">Atual message which needs to be traced.</param>
        /// <param name="formatArgs">Can be one or more arguments to the message.</param>
        /// <SDKFeature />
        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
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

                string msg = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Traces an exception.
        /// </summary>
        /// <param name="level">Tracing level.</param>
        /// <param name="functionName">Function from which this message is being logged.</param>
        /// <param name="ex">Atual exception which needs to be traced.</param>
        /// <SDKFeature />
        public static void TraceException(int level, string functionName, Exception ex)  
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            // ex.ToString() includes the type, the message and the stack trace. A null ex throws
            // NullReferenceException here, because this overload has no try block; the guard above
            // skips it only while tracing is off.
            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// Format the message string with given arguments.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="formatArgs">The format args.</param>
        /// <returns>Resulting formatted message.</returns>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string msg;

            // A null or empty message is replaced with a fixed placeholder and is never formatted,
            // so the trace line still shows that the call was made.
            if (!string.IsNullOrEmpty(message))
            {
                // Without arguments the message is used as it is. Braces in it are then never read
                // as format items, so "a {b}" passes through unchanged.
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        msg = string.Format(message, formatArgs);
                    }
                    catch (FormatException fe)
                    {
                        // A mismatch such as "{2}" with only one argument keeps the raw message
                        // and adds the reason, so the trace is never lost. Other exceptions go up
                        // to the caller's catch and the trace is dropped.
                        msg = message + " <#TraceFormatException:" + fe.Message + ">";
                    }
                }
                else
                {
                    msg = message;
                }
            }
            else
            {
                msg = "<Null Or Empty string passed as trace message>";
            }

            return msg;
        }
        #endregion

        #region Member Declarations
        /// <summary>
        /// The module ID
        /// </summary>
        private static int s_ModuleID = int.MinValue;
        #endregion
    }
}
