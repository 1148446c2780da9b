using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Principal;
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>
    /// Class to handle trace calls
    /// </summary>
    internal partial class TraceMe
    {
        #region STATIC variables
        /// <summary>
        /// Int32.MinValue is the sentinel for "no trace module". Every trace method returns at once
        /// while it holds this value, so trace calls before TR_SET_MODULE or after it fails cost
        /// nothing.
        /// </summary>
        private static int s_ModuleID = Int32.MinValue;
        #endregion STATIC variables
        #region  PRIVATE UNMANAGED DECLARATIONS
        /// <summary>
        /// The entry points use decorated C++ export names with the cdecl convention. The names
        /// must match the exports of ctrace01.dll exactly, or the call throws
        /// EntryPointNotFoundException. That exception is swallowed by the callers.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_Entry(int lModuleId, int level, [MarshalAs(UnmanagedType.LPWStr)] string funcName);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_CreateModuleId(ref int pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_SetNameOfModule(int lModuleId, [MarshalAs(UnmanagedType.LPWStr)] string newVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_IsTraceOn();
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_TracePrint(int lModuleId, int level, [MarshalAs(UnmanagedType.LPWStr)] string funcName,
                                                     [MarshalAs(UnmanagedType.LPWStr)] string strToTrace);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_GetTraceFlag(ref int pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_GetIndent(ref int pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_Exit(int lModuleId, int level, [MarshalAs(UnmanagedType.LPWStr)] string funcName);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_GetNameOfModule(int lModuleId, [MarshalAs(UnmanagedType.BStr)]ref string pVal);

        #endregion  PRIVATE UNMANAGED DECLARATIONS



        #region PUBLIC STATIC MANAGED METHODS
        /// <summary>
        /// Static method for Setting Module name as defined earlier in trace.ini
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                // Any failure resets the module to the sentinel, so tracing turns itself off
                // instead of writing under a half-registered ID.
                if (CTrace_CreateModuleId(ref s_ModuleID) == false)
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
                if (CTrace_SetNameOfModule(s_ModuleID, traceKey) == false)
                {
                    s_ModuleID = int.MinValue;
                    return;
                }

            }
            catch
            {
                // A missing ctrace01.dll throws DllNotFoundException here. It is swallowed so that
                // the host keeps running without tracing.
                s_ModuleID = int.MinValue;
            }

        }
        /// <summary>
        /// Traces Entry of a method
        /// </summary>
        public static void Entry(int level, string functionName)
        {


            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                // Errors from the native trace call are swallowed, so tracing can never make the
                // caller fail.
                CTrace_Entry(s_ModuleID, level, functionName);

            }
            catch
            {
            }


            return;



        }
        /// <summary>
        /// Trace Exit of a method
        /// </summary>
        public static void Exit(int level, string functionName)
        {

            if (s_ModuleID == Int32.MinValue)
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
        /// Traces a string of information.
        /// Use this only where the information cannot be classified as TraceError, TraceWarning, TraceInfo or Exception
        /// But NOT TO BE USED WHEN trace is an exception, warning or error because trace categorization is essential for quick debugging
        /// usage wise, TraceError,TraceWarning, TraceInfo and TraceException are similar to TracePrint because they take exact same arguments
        /// </summary>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                //Avoid further unnecessary calls if trace is off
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
        /// Traces a info type of information.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                //Avoid further unnecessary calls if trace is off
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
        /// Traces a info type of information with string format arguments
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                //Avoid further unnecessary calls if trace is off
                if (!CTrace_IsTraceOn())
                {
                    return;
                }
                string message2 = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, message2);
            }
            catch
            {
            }


        }
        /// <summary>
        /// Traces a warning type of information.
        /// </summary>
        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                //Avoid further unnecessary calls if trace is off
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
        /// Traces a warning type of information with string format arguments
        /// </summary>
        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                //Avoid further unnecessary calls if trace is off
                if (!CTrace_IsTraceOn())
                {
                    return;
                }
                string message2 = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, message2);
            }
            catch
            {
            }


        }

        /// <summary>
        /// Traces an error type of information with string format arguments
        /// </summary>
        public static void TraceError(int level, string functionName, string message,params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                //Avoid further unnecessary calls if trace is off
                if (!CTrace_IsTraceOn())
                {
                    return;
                }
                string message2 = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, message2);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Traces an error type of information.
        /// </summary>
        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                //Avoid further unnecessary calls if trace is off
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
        /// Traces an exception type of information.
        /// </summary>
        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                //Avoid further unnecessary calls if trace is off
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
        /// Traces an exception type of information with string format arguments
        /// </summary>
        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                //Avoid further unnecessary calls if trace is off
                if (!CTrace_IsTraceOn())
                {
                    return;
                }
                string message2 = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, message2);
            }
            catch
            {
            }


        }
        /// <summary>
        /// Traces exception type of information
        /// </summary>
        public static void TraceException(int level, string functionName,Exception ex)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }
            // Records ex.ToString(), which includes the stack trace. A null ex throws
            // NullReferenceException here, outside any catch.
            TraceException( level,  functionName,  ex.ToString());



        }
        /// <summary>
        /// Formats the trace message with the given arguments
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string message2 = null;

            if (!String.IsNullOrEmpty(message))
            {
                //Array not null and has some items in it.
                //Its better to do explicit NULL check as there can be a 
                //situation where programmer passed some NullString as one of the arguments 
                //therefore arrays length will be > 0 but there can also be NULL items in array
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        message2 = string.Format(message, formatArgs);
                    }
                    catch (System.FormatException fe)
                    {
                        // For example, "Value {1}" with a single argument gives "Value {1}
                        // <#TraceFormatException:...>". The trace line is kept, not lost.
                        message2 = message + " <#TraceFormatException:" + fe.Message + ">";
                    }
                }
                else
                {
                    message2 = message;
                }
            }
            else
            {
                message2 = "<Null Or Empty string passed as trace message>";
            }
            return message2;
        }
        #endregion PUBLIC METHODS
    }
}
