/*
 * Wraps the native tracing library ctrace01.dll behind static methods that never let an exception
 * escape. TR_SET_MODULE must run first: it obtains a module id from the library, names it, and
 * stores the id in s_ModuleID, which every other public method reads. Until that succeeds, or
 * after any failure in it, s_ModuleID holds int.MinValue and all trace calls return at once. The
 * message methods also ask the library whether tracing is on, then send text tagged with a
 * severity prefix, formatting any arguments through GetFormatedString first.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    internal class TraceMe
    {
        /// <summary>
        /// Registered module id shared by all methods; int.MinValue is the sentinel for no module,
        /// so every public method checks it before touching the native library.
        /// </summary>
        private static int s_ModuleID = int.MinValue;

        /// <summary>
        /// EntryPoint gives the exact exported symbol names with the cdecl convention, and strings
        /// are marshalled as UTF-16 because CharSet is Unicode; if the library cannot be loaded,
        /// each call throws, and the callers catch that.
        /// </summary>
        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl)]
        extern private static bool CTrace_Entry(int lModuleId, int level, string funcName);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        extern private static bool CTrace_CreateModuleId(ref int pVal);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        extern private static bool CTrace_SetNameOfModule(int lModuleId, string newVal);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        extern private static bool CTrace_IsTraceOn();

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CallingConvention = CallingConvention.Cdecl)]
        extern private static bool CTrace_TracePrint(int lModuleId, int level, string funcName, 
            string strToTrace);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl)]
        extern private static bool CTrace_GetTraceFlag(ref int pVal);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl)]
        private extern static bool CTrace_GetIndent(ref int pVal);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl)]
        extern private static bool CTrace_Exit(int lModuleId, int level, string funcName);

        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CallingConvention = CallingConvention.Cdecl)]
        extern private static bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);


        /// <summary>
        /// Registers the trace module under traceKey. The id is written straight into s_ModuleID by
        /// reference, so when either native step reports failure the field must be reset, or later
        /// calls would trace with an id the library did not fully set up.
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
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
                // Catches any exception, such as the library failing to load, and leaves tracing
                // disabled rather than failing the caller.
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Reports entering functionName; unlike the message methods it does not first check
        /// CTrace_IsTraceOn, and the native result is ignored.
        /// </summary>
        public static void Entry(int level, string functionName)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }
            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch { } //trace must never throw upwards
        }

        /// <summary>
        /// Counterpart of Entry for leaving functionName, with the same module guard and no
        /// trace-on check.
        /// </summary>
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
            catch { } //trace must never throw upwards
        }

        /// <summary>
        /// Sends message unchanged with no severity prefix, which is what separates it from
        /// TraceInfo and the other message methods.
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
                // Checking the trace switch first skips the native print call when tracing is off;
                // this guard recurs in every message method below.
                if (!CTrace_IsTraceOn())
                {
                    return;
                }
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch { } //trace must never throw upwards
        }

        /// <summary>
        /// Prefixes "#Info: " and sends the message as is, without interpreting any braces in it.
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
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: "+ message);
            }
            catch { } //trace must never throw upwards
        }

        /// <summary>
        /// Formats message with formatArgs before prefixing, so a bad format string still yields a
        /// trace line instead of an exception; for example "Scan {0}" with 5 gives "#Info: Scan 5".
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params Object[] formatArgs)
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
                string strToTrace = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch { } //trace must never throw upwards
        }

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
            catch { } //trace must never throw upwards
        }

        public static void TraceWarning(int level, string functionName, string message, params Object[] formatArgs)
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
                string strToTrace = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch { } //trace must never throw upwards
        }

        /// <summary>
        /// The Error overloads mirror the Info ones with the "#Error: " prefix; with an empty
        /// formatArgs array the message is passed through unformatted.
        /// </summary>
        public static void TraceError(int level, string functionName, string message, params Object[] formatArgs)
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
                string strToTrace = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch { } //trace must never throw upwards
        }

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
            catch { } //trace must never throw upwards
        }

        /// <summary>
        /// Prefixes "#Exception: "; the other TraceException overloads end up here or build the
        /// same prefix.
        /// </summary>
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
            catch { } //trace must never throw upwards
        }

        public static void TraceException(int level, string functionName, string message, params Object[] formatArgs)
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
                string strToTrace = "#Exception: "+ GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch { } //trace must never throw upwards
        }

        /// <summary>
        /// Traces ex.ToString(), which carries the exception type, message and stack trace, through
        /// the string overload, which repeats the module and trace-on checks.
        /// </summary>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }
            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// Builds the text to trace: a null or empty message becomes a fixed placeholder, a message
        /// with no arguments passes through untouched, and otherwise string.Format is applied.
        /// </summary>
        private static string GetFormatedString(string message, params Object[] formatArgs)
        {
            string msgStr;
            if (!string.IsNullOrEmpty(message))
            {
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    //format
                    try
                    {
                        msgStr = string.Format(message, formatArgs);
                    }
                    catch (FormatException fe)
                    {
                        // A mismatch between placeholders and arguments, for example "Scan {1}"
                        // with a single argument, keeps the raw message and appends the
                        // FormatException text instead of throwing.
                        msgStr = message + " <#TraceFormatException:"+fe.Message+">";
                    }
                }
                else
                {
                    msgStr = message;
                }
            }
            else
            {
                msgStr = "<Null Or Empty string passed as trace message>";
            }
            return msgStr;
        }
    }
}
