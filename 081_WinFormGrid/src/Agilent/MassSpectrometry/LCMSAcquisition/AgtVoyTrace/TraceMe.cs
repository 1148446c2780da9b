/*
 * Wraps a native tracing library behind static methods that never pass exceptions on to callers.
 * TR_SET_MODULE must run first: it asks the library for a module id and names it, and the id is
 * kept in one static field that every other method shares. While that field holds int.MinValue,
 * whether before setup or after any setup failure, each public method returns at once without
 * calling the library. Entry and Exit send call markers directly. The message methods first ask
 * the library whether tracing is on, then prefix the text with a severity tag, format it if
 * arguments are given, and print it under the module id.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    internal class TraceMe
    {
        /// <summary>
        /// Module id passed to every trace call; int.MinValue is the disabled marker and stays in
        /// place until TR_SET_MODULE succeeds. Being static, one id serves the whole process, and a
        /// later TR_SET_MODULE call replaces it.
        /// </summary>
        private static int s_ModuleID = int.MinValue;

        /// <summary>
        /// Native functions are bound by the exported symbol names given in EntryPoint, using cdecl
        /// calls, with strings marshaled as UTF-16.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Entry(int lModuleId, int level, string funcName);

        /// <summary>
        /// The library writes the new id straight into the field passed by ref; the I1 attribute
        /// reads the result as a one-byte bool.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(int lModuleId, string newVal);

        /// <summary>  
        /// To enable tracing call this static function
        /// Eg: TR_SET_MODULE("FinalFileWritter");
        /// </summary>
        /// <param name="traceKey"></param>
        public static void TR_SET_MODULE(string traceKey)
        {
            // Any failure, whether a false return or an exception such as the DLL failing to load,
            // leaves the field at the disabled marker, so every later trace call does nothing.
            try
            {
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }

                // Naming runs only after an id exists; if it fails, the id already written is
                // dropped so tracing stays off instead of running under an unnamed module.
                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    s_ModuleID = int.MinValue;//trace initialization falied. So disable tracing by this module
                    return;
                }
            }
            catch
            {
                s_ModuleID = int.MinValue;//trace initialization falied. So disable tracing by this module
            }
        }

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

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);

        //Function Entry
        public static void Entry(int level, string functionName)
        {
            // Entry and Exit skip the CTrace_IsTraceOn check that the message methods make, so
            // markers reach the library whenever a module id exists; the empty catch keeps a
            // tracing failure from ever reaching the caller.
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
            }
        }

        //Function Exit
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

        //TracePrint
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.",false)]
        public static void TracePrint(int level, string functionName, string message)
        {
            // Sends the message with no severity prefix; otherwise it follows the same gate and
            // switch check as TraceInfo.
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
            }
        }

        #region TRACE FOR INFO,WARNING,ERRORS,EXCEPTIONS

        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                // Checking the library's switch before building the string avoids the
                // concatenation, and in the params overloads the formatting, whenever tracing is
                // off.
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch
            {
            }
        }
        /// <summary>
        /// A call with only three arguments binds to the overload above, so placeholders in the
        /// message stay as written. This overload runs only when format arguments are passed; for
        /// example TraceInfo(7, "F", "Read {0} rows", 12) prints "#Info: Read 12 rows".
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string traceString = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, traceString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same flow as TraceInfo, with the #Warning: tag.
        /// </summary>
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

        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string traceString = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, traceString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same flow as the formatting TraceInfo, with the #Error: tag; a bad format string is
        /// reported inside the traced text instead of being thrown.
        /// </summary>
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string traceString = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, traceString);
            }
            catch
            {
            }
        }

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
        /// Same flow as TraceInfo, with the #Exception: tag.
        /// </summary>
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

        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string traceString = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, traceString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The disabled check is repeated here so that ex.ToString(), which includes the type,
        /// message and stack trace, is not built while tracing is off; the text then goes through
        /// the three-argument TraceException.
        /// </summary>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == int.MinValue)
                return;

            TraceException(level, functionName, ex.ToString());
        }
        #endregion

        /// <summary>
        /// Builds the trace text. A null or empty message gives a fixed placeholder, no arguments
        /// leave the message unchanged, and a bad format keeps the raw message with the error
        /// appended. For example "Read {0} of {1}" with args (3, 5) gives "Read 3 of 5", but with
        /// args (3) index 1 is out of range, so the result is "Read {0} of {1}
        /// &lt;#TraceFormatException:...&gt;".
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string strToTrace;
            if (!string.IsNullOrEmpty(message))
            {
                // A null array arrives when a caller passes null explicitly as the params
                // argument; it is treated the same as no arguments.
                if ((formatArgs != null) && (formatArgs.Length > 0))
                {
                    try
                    {
                        strToTrace = string.Format(message, formatArgs);//Data given to trace is formatted using data from the args and formating information in the message.
                    }
                    catch (FormatException ex)// Because of unexpected format argument this method may throw 'Format Exception'
                    {
                        strToTrace = message + " <#TraceFormatException:" + ex.Message + ">";
                    }
                }
                else
                {
                    strToTrace = message;
                }
            }
            else
            {
                strToTrace = "<Null Or Empty string passed as trace message>";
            }

            return strToTrace;
        }
    }
}
