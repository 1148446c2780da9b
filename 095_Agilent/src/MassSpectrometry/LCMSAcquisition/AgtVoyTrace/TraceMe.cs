/*
 * Wraps a native tracing library so managed code can write trace records through static calls.
 * TR_SET_MODULE has to run first: it obtains a module id from the library and names it, and until
 * that succeeds the shared s_ModuleID stays at its sentinel and every other call returns at once.
 * Entry and Exit record function entry and exit at a level. The Trace methods first check that
 * tracing is on, then prefix a severity tag, format any arguments through GetFormatedString, and
 * print. Exceptions raised by the wrapped native calls are caught and dropped.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    using System;
    using System.Runtime.InteropServices;

    internal class TraceMe
    {
        /// <summary>
        /// int.MinValue is the sentinel for no registered module. Every public method tests it
        /// before touching the library, and TR_SET_MODULE restores it on any failure.
        /// </summary>
        static int s_ModuleID = int.MinValue;
        /// <summary>
        /// Each import binds by a C++ decorated entry-point name with the Cdecl convention. If the
        /// name does not match an export of ctrace01.dll, or the DLL is missing, the first call
        /// throws, and the callers' catch blocks absorb that.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern bool CTrace_Entry(Int32 lModuleId, Int32 level, [MarshalAs(UnmanagedType.LPWStr)] String funcName);
        /// <summary>
        /// The I1 marshal reads the native bool return as a single byte; the imports without it use
        /// the default four-byte Win32 BOOL.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_CreateModuleId(ref Int32 pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_SetNameOfModule(Int32 lModuleId, [MarshalAs(UnmanagedType.LPWStr)] String newVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_IsTraceOn();
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern bool CTrace_TracePrint(Int32 lModuleId, Int32 level, [MarshalAs(UnmanagedType.LPWStr)] String funcName, [MarshalAs(UnmanagedType.LPWStr)]String strToTrace);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern bool CTrace_GetTraceFlag(ref Int32 pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern bool CTrace_GetIndent(ref Int32 pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern bool CTrace_Exit(Int32 lModuleId, Int32 level, [MarshalAs(UnmanagedType.LPWStr)] String funcName);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern bool CTrace_GetNameOfModule(Int32 lModuleId, ref String pVal);

        /// <summary>
        /// Named trace levels (the trace calls take the level as a number); Low is the level of routine entries.
        /// </summary>
        internal static class TraceLevel
        {
            internal const int Low = 5;
        }


        /// <summary>
        /// Registers this module: it gets an id through the ref parameter, then names it with
        /// traceKey. A false result or an exception at either step puts the sentinel back, so
        /// tracing stays off rather than running under a half-registered id. Calling it again
        /// registers a fresh id over the old one.
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                // The library writes straight into s_ModuleID through the ref, so after a failure
                // the field could hold whatever was written; it is reset explicitly.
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
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Records entry into functionName. Unlike the message methods, it does not ask
        /// CTrace_IsTraceOn first, so the library alone decides whether the record is kept.
        /// </summary>
        public static void Entry(int level, string functionName)
        {
            if (int.MinValue == s_ModuleID)
            {
                return;
            }
            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Counterpart of Entry, with the same sentinel guard and the same lack of a trace-on
        /// check.
        /// </summary>
        public static void Exit(int level, string functionName)
        {
            if (int.MinValue == s_ModuleID)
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
        /// Marked obsolete with false, so callers get a compiler warning, not an error. It prints
        /// the message with no severity prefix.
        /// </summary>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (int.MinValue == s_ModuleID)
            {
                return;
            }
            try
            {
                // Tracing is checked on every call, so switching it off in the library stops
                // output without re-registering.
                if (CTrace_IsTraceOn() == false)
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
        /// Adds the #Info: prefix. The message is used as given, with no format step, so any braces
        /// in it are sent unchanged.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (int.MinValue == s_ModuleID)
            {
                return;
            }
            try
            {
                if (CTrace_IsTraceOn() == false)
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
        /// Formatted overload. For example, the message "{0} of {1}" with 3 and 5 is sent as
        /// "#Info: 3 of 5". A call with no extra arguments binds to the plain overload above
        /// instead.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (int.MinValue == s_ModuleID)
            {
                return;
            }
            try
            {
                if (CTrace_IsTraceOn() == false)
                {
                    return;
                }
                // Formatting happens only after the trace-on check, so nothing is built while
                // tracing is off.
                string fmtMsg = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, fmtMsg);
            }
            catch
            {
            }
        }


        /// <summary>
        /// Same flow as TraceInfo, with the #Warning: prefix.
        /// </summary>
        public static void TraceWarning(int level, string functionName, string message)
        {
            if (int.MinValue == s_ModuleID)
            {
                return;
            }
            try
            {
                if (CTrace_IsTraceOn() == false)
                {
                    return;
                }
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch
            {
            }
        }


        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (int.MinValue == s_ModuleID)
            {
                return;
            }
            try
            {
                if (CTrace_IsTraceOn() == false)
                {
                    return;
                }
                string fmtMsg = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, fmtMsg);
            }
            catch
            {
            }
        }


        /// <summary>
        /// Error overload with formatting. A bad format string yields the raw message with the
        /// format error appended, not an exception.
        /// </summary>
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (int.MinValue == s_ModuleID)
            {
                return;
            }
            try
            {
                if (CTrace_IsTraceOn() == false)
                {
                    return;
                }
                string fmtMsg = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, fmtMsg);
            }
            catch
            {
            }
        }

        public static void TraceError(int level, string functionName, string message)
        {
            if (int.MinValue == s_ModuleID)
            {
                return;
            }
            try
            {
                if (CTrace_IsTraceOn() == false)
                {
                    return;
                }
                CTrace_TracePrint(s_ModuleID, level, functionName , "#Error: "+message);
            }
            catch
            {
            }
        }


        /// <summary>
        /// Sends a ready-made message under the #Exception: prefix.
        /// </summary>
        public static void TraceException(int level, string functionName, string message)
        {
            if (int.MinValue == s_ModuleID)
            {
                return;
            }
            try
            {
                if (CTrace_IsTraceOn() == false)
                {
                    return;
                }
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: "+ message);
            }
            catch
            {
            }
        }

        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (int.MinValue == s_ModuleID)
            {
                return;
            }
            try
            {
                if (CTrace_IsTraceOn() == false)
                {
                    return;
                }
                string fmtMsg = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, fmtMsg);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Traces the exception's ToString text, which includes its type, message and stack trace,
        /// through the string overload. The sentinel test here skips building that text when
        /// unregistered, and the called overload tests again.
        /// </summary>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (int.MinValue == s_ModuleID)
            {
                return;
            }
            TraceException(level, functionName, ex.ToString());
        }


        /// <summary>
        /// Turns a message and arguments into the final text. A null or empty message becomes a
        /// fixed placeholder, and no arguments leaves the message untouched. A FormatException is
        /// folded into the text; for example, "{1}" with one argument gives the message followed by
        /// " &lt;#TraceFormatException:" and the error text.
        /// </summary>
        static string GetFormatedString(string message, params object[] formatArgs)
        {
            string formatedMsg;
            if (string.IsNullOrEmpty(message) == false)
            {
                // A null or empty argument array means the message is not treated as a format
                // string, so literal braces such as "{x}" pass through.
                if (((null != formatArgs) && (formatArgs.Length > 0)))
                {
                    try
                    {
                        // Only FormatException is caught here; anything else propagates to the
                        // calling trace method, whose own catch drops it.
                        formatedMsg = String.Format(message, formatArgs);
                    }
                    catch (FormatException ex)
                    {
                        //If any string.format replacement error, then trace this message, GetFormatedString should not throw exception
                        formatedMsg = message + " <#TraceFormatException:" + ex.Message + ">";
                    }
                }
                else
                {
                    formatedMsg = message;
                }
            }
            else
            {
                //If null message passed by caller, then GetFormatedString should not throw exception
                formatedMsg = "<Null Or Empty string passed as trace message>";
            }
            return formatedMsg;
        }

        /// <summary>
        /// Instances carry no state, since every member is static.
        /// </summary>
        public TraceMe()
        {

        }
    }
}
