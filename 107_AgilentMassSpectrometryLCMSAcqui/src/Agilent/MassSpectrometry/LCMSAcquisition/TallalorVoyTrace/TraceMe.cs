/*
 * Wraps a native trace library through P/Invoke so managed code can log call entry, call exit and
 * tagged messages. TR_SET_MODULE must run first: it gets a module id from the library and names
 * it. Until that succeeds, s_ModuleID keeps the int.MinValue sentinel, and every other public
 * method returns at once. The message methods ask CTrace_IsTraceOn before any formatting, add a
 * category prefix such as "#Error: ", and pass the text to CTrace_TracePrint. Exceptions raised
 * inside the native calls, including a missing library or entry point, are caught and dropped.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// class that provide trace facility with a help of C-trace.
    /// </summary>
    class TraceMe
    {
        /// <summary>Trace levels the module passes: errors, and the flow of calls.</summary>
        public const int TR_ERROR = 1, TR_FLOW = 5;

        /// <summary>
        /// Module id handed out by the native library and shared by all callers. int.MinValue means
        /// no usable module and turns every trace call into a no-op.
        /// </summary>
        private static int s_ModuleID = int.MinValue;

        /// <summary>
        /// Registers this module with the native library under traceKey. Any failure, whether a
        /// false return or an exception such as a missing library, puts s_ModuleID back to the
        /// sentinel, so tracing stays off rather than running with a half-set id.
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                // The library writes the new id through the ref parameter; on a false return that
                // value is discarded.
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }

                // An id that cannot be named is dropped too, so later calls do not trace under an
                // unnamed module.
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
        /// Unlike the message methods, this makes no CTrace_IsTraceOn check; the call goes to the
        /// library whenever a module id exists, and Exit does the same.
        /// </summary>
        public static void Entry(int level, string functionName)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }
            try
            {
                CTrace_Entry(s_ModuleID,
                    level,
                    functionName);
            }
            catch
            {
            }
        }

        public static void Exit(int level, string functionName)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                CTrace_Exit(s_ModuleID,
                    level,
                    functionName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes message unchanged, without the category prefix the methods below add.
        /// </summary>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // The trace-on check comes before the native print call, so nothing is sent while
                // tracing is switched off.
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                CTrace_TracePrint(s_ModuleID,
                    level,
                    functionName,
                    message);
            }
            catch
            {
            }
        }

        #region new methods


        /// <summary>
        /// Sends message with the "#Info: " prefix; braces in message are kept as written because
        /// this overload does no formatting.
        /// </summary>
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

                CTrace_TracePrint(s_ModuleID,
                    level,
                    functionName,
                    "#Info: " + message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Formatted form of TraceInfo. Example: message "Read {0} traces" with args [3] is sent as
        /// "#Info: Read 3 traces".
        /// </summary>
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
                // Formatting runs only after the trace-on check, so string.Format costs nothing
                // while tracing is off.
                string Message = "#Info: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, Message);
            }
            catch
            {                
            }
        }

        /// <summary>
        /// Same path as TraceInfo, with the "#Warning: " prefix.
        /// </summary>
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

                CTrace_TracePrint(s_ModuleID,
                    level,
                    functionName,
                    "#Warning: " + message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Format errors in message are turned into trace text by GetFormatedString rather than
        /// thrown.
        /// </summary>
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

                string Message = "#Warning: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, Message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// A null or empty message is replaced by GetFormatedString's placeholder text, still with
        /// the "#Error: " prefix.
        /// </summary>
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

                string Message = "#Error: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, Message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// With exactly three arguments the compiler picks this overload over the params form.
        /// </summary>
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
                string Message = "#Exception: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, Message);
            }
            catch
            {                
            }
        }
        /// <summary>
        /// Traces ex.ToString(), which carries the exception type, message and stack trace. The
        /// sentinel check avoids building that string when no module is registered. The ToString
        /// call runs outside any try block, so an exception from it reaches the caller.
        /// </summary>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            TraceException(level, functionName, ex.ToString());
        }

        //this function returns the string after formatting exceptio handling is also done in this function.
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            // Only FormatException is caught here. Any other exception from string.Format goes
            // back to the calling method, whose empty catch then drops the whole trace line.
            string MsgToTrace;
            if (!string.IsNullOrEmpty(message))
            {
                // With null or no arguments the message is used as is. A message containing
                // braces, such as "{x}", is then never passed to string.Format and cannot fail.
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        MsgToTrace = string.Format(message, formatArgs);
                    }
                    catch (FormatException ex)
                    {
                        // A bad format string still produces a trace line. Example: "Value {1}"
                        // with one argument gives "Value {1} <#TraceFormatException:" followed by
                        // the exception message and ">".
                        MsgToTrace = message + " <#TraceFormatException:" + ex.Message + ">";
                    }
                }
                else
                {
                    MsgToTrace = message;
                }
            }
            else
            {
                // Null or empty input yields a fixed placeholder, so the trace still shows that a
                // call was made.
                MsgToTrace = "<Null Or Empty string passed as trace message>";
            }

            return MsgToTrace;
        }       
        #endregion

#region C-Trace interface function
        /// <summary>
        /// All bindings use Cdecl and marshal strings as UTF-16 (CharSet.Unicode). Each names its
        /// export through EntryPoint, so renaming a managed method does not change which export is
        /// bound.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_Entry(int lModuleId, int level, string funcName);

        /// <summary>
        /// The return value is read as a one-byte bool.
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
        private static extern bool CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_GetTraceFlag(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_GetIndent(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_Exit(int lModuleId, int level, string funcName);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);
#endregion

    }
}
