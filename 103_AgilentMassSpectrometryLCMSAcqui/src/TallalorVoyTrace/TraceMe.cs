using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// TallalorVoyTrace class.
    /// </summary>

    internal class TraceMe
    {   
        /// <summary>
        /// Stores the trace module id.
        /// </summary>
        private static int s_ModuleID = int.MinValue;

        /// <summary>
        /// The entry points are given as exact decorated names with the Cdecl convention, so the
        /// native export names must match them character for character or loading fails.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static private extern bool CTrace_Entry(
                      int lModuleId,
                      int level,
                      string funcName);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static private extern bool CTrace_CreateModuleId(
                      ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static private extern bool CTrace_SetNameOfModule(
                      int lModuleId,
                      string newVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static private extern bool CTrace_IsTraceOn();

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static private extern bool CTrace_TracePrint(
                    int lModuleId,
                    int level,
                    string funcName,
                    string strToTrace);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static private extern bool CTrace_GetTraceFlag(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static private extern bool CTrace_GetIndent(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static private extern bool CTrace_Exit(
                    int lModuleId,
                    int level,
                    string funcName);

        /// <summary>
        /// Here pVal receives a native string pointer that the marshaller converts.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static private extern bool CTrace_GetNameOfModule(
                     int lModuleId,
                     ref string pVal);


        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                // Any failure leaves the id at int.MinValue, which every trace method treats as
                // "tracing disabled".
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }

                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
            }
            catch
            {
                // A missing DLL or a missing entry point is swallowed here, so the host keeps
                // running without tracing.
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Call to indicate entry into the functions, to be traced .
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>

        public static void Entry(int level, string functionName)
        {
            // Entry does not check CTrace_IsTraceOn, unlike the print methods; the native side
            // decides whether to log.
            if (s_ModuleID == int.MinValue)
                return;

            // Trace errors are swallowed so that tracing never changes the caller's control flow,
            // including inside finally blocks.
            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {   
            }
        }
        /// <summary>
        /// Call to Indicate exit from the function, to be traced.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        
        public static void Exit(int level, string functionName)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Call to print the message, to be traced
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>

        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                // The on-off check comes first so a message is not built or sent when tracing is
                // off.
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Call to print the Info message, to be traced
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>

        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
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
        /// Call to print the Info message, to be traced
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// <param name="formatArgs"></param>

        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                // The check happens before formatting, so string.Format costs nothing while
                // tracing is off.
                if (!CTrace_IsTraceOn())
                    return;

                string formattedMsg = "#Info: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedMsg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Call to print the Warning message, to be traced
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>

        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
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
        /// Call to print the Warning message, to be traced
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// <param name="formatArgs"></param>

        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string formattedMsg = "#Warning: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedMsg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Call to print the Error message, to be traced
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// <param name="formatArgs"></param>

        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string formattedMsg = "#Error: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedMsg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Call to print the Error message, to be traced
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>

        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Call to print the Exception message, to be traced
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>

        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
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
        /// Call to print the Exception message, to be traced
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// <param name="formatArgs"></param>

        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string formattedMsg = "#Exception: " + GetFormatedString(message, formatArgs); ;

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedMsg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Call to print the Exception message, to be traced
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="ex"></param>

        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == int.MinValue)
                return;

            // The full ToString output includes the stack trace and inner exceptions, not only the
            // message.
            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// Applies format for the given message.
        /// </summary>
        /// <param name="message"> String to be formated.</param>
        /// <param name="formatArgs">Arguments to Format String values.</param>
        /// <returns></returns>

        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string strFormat;

            if (!string.IsNullOrEmpty(message))
            {
                // With no arguments the message is used as it is, so braces in it are not treated
                // as format items.
                if ((null != formatArgs) && (formatArgs.Length > 0))
                {
                    try
                    {
                        strFormat = string.Format(message, formatArgs);
                    }
                    catch (FormatException ex)
                    {
                        // A bad format string is still traced, with the error appended, instead of
                        // losing the message. For example, "x {1}" with one argument gives "x {1}
                        // <#TraceFormatException:...>".
                        strFormat = message + " <#TraceFormatException:" + ex.Message + ">";
                    }
                }
                else
                {
                    strFormat = message;
                }
            }
            else
            {
                // Null and empty messages both produce this fixed marker, so the trace always has
                // some text.
                strFormat = "<Null Or Empty string passed as trace message>";
            }

            return strFormat;
        }
    }
}
