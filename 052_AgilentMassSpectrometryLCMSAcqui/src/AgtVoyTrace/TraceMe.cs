/*
 * Sends trace output from managed code to the native tracing library ctrace01.dll through
 * P/Invoke. TR_SET_MODULE has to run first: it gets a module id from the library and names it, and
 * if either step fails or throws, s_ModuleID stays at int.MinValue. Every public method checks
 * that value and returns at once, so tracing quietly turns off instead of failing. The message
 * methods also ask the library whether tracing is on before they build any text, put a category
 * tag in front of the message, and pass it to CTrace_TracePrint. Any exception from the native
 * calls is caught and dropped.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace {
    /// <summary>
    /// Tracing implemented as interop to ctrace01.dll.
    /// </summary>
    internal class TraceMe {

        #region From hpCTrace
        /// <summary>
        /// EntryPoint gives each function's decorated C++ export name, called with Cdecl. If the
        /// native export changes its name or signature, binding fails on the first call, and the
        /// try blocks around each call absorb that failure.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        extern static bool CTrace_Entry(int lModuleId, int level, string funcName);

        /// <summary>
        /// Writes a new module id into pVal and returns success. The one-byte return marshalling
        /// matches a C++ bool.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_CreateModuleId(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_SetNameOfModule(int lModuleId, string newVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_IsTraceOn();

        /// <summary>
        /// The text given here reaches the library unchanged; each public method builds its own
        /// prefix before the call.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private extern static bool CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private extern static bool CTrace_GetTraceFlag(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private extern static bool CTrace_GetIndent(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        extern static bool CTrace_Exit(int lModuleId, int level, string funcName);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private extern static bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);
        #endregion //From hpCTrace

        #region Public Interface
        /// <summary>Trace levels of the container functions, from the public ones down to the minor internal ones.</summary>
        public const int PUBLIC_CLASS_FUNCTIONS = 2;
        /// <summary>
        /// Callers pass these values as the level argument. The library receives only the number,
        /// and each higher value marks a more minor, more internal function.
        /// </summary>
        public const int INTERNAL_CLASS_FUNCTIONS = 3;
        public const int INTERNAL_CLASS_FUNCTIONS_MINOR = 4;
        public const int INTERNAL_FUNCTIONS = 5;
        public const int INTERNAL_FUNCTIONS_MINOR = 6;

        /// <summary>
        /// int.MinValue is the sentinel for "no module registered". Every public method reads it
        /// before it touches the native library.
        /// </summary>
        private static int s_ModuleID = int.MinValue;

        /// <summary>
        /// Registers this process's trace module under traceKey. Calling it again asks the library
        /// for a new id and replaces the old one.
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                // The native call writes straight into s_ModuleID, so after a failure the field
                // may hold a value the library gave out. That is why it is reset to the sentinel.
                if (! CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
                // If the name cannot be set, the id is dropped too, so a module with no name never
                // sends any trace.
                if (! CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
            }
            catch
            {
                // This also catches the load failure when ctrace01.dll or one of its exports
                // cannot be found. Tracing then stays off for the rest of the run unless
                // TR_SET_MODULE succeeds later.
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Entry and Exit mark the start and end of a function. Unlike the message methods, they do
        /// not check CTrace_IsTraceOn first and leave that decision to the library.
        /// </summary>
        public static void Entry(int level, string functionName)
        {
            if (int.MinValue == s_ModuleID)
                return;
            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch { }
        }

        public static void Exit(int level, string functionName)
        {
            if (int.MinValue == s_ModuleID)
                return;
            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch { }
        }

        /// <summary>
        /// Passes the message through without a category prefix. The tagged methods below send the
        /// same data with a tag.
        /// </summary>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", /*iserror*/false)]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (int.MinValue == s_ModuleID)
                return;
            try
            {
                // Checking that tracing is on before building the string means a disabled trace
                // costs no string work.
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, message);               
            }
            catch { }
        }

        public static void TraceInfo(int level, string functionName, string message)
        {
            if (int.MinValue == s_ModuleID)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                // For example, message "started" is sent as "#Info: started".
                string strToTrace = "#Info: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch { }
        }

        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (int.MinValue == s_ModuleID)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                // Formatting takes place inside the try and only after the trace-on check, so the
                // argument objects are never formatted while tracing is off.
                string strFormatedMsg = GetFormatedString(message, formatArgs);
                string strToTrace = "#Info: " + strFormatedMsg;

                CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch { }
        }

        public static void TraceWarning(int level, string functionName, string message)
        {
            if (int.MinValue == s_ModuleID)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string strToTrace = "#Warning: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch { }
        }

        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (int.MinValue == s_ModuleID)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string strFormatedMsg = GetFormatedString(message, formatArgs);
                string strToTrace = "#Warning: " + strFormatedMsg;

                CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch { }
        }

        /// <summary>
        /// A call with exactly three arguments binds to the overload without params. Only calls
        /// with extra arguments come here and go through GetFormatedString.
        /// </summary>
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (int.MinValue == s_ModuleID)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string strFormatedMsg = GetFormatedString(message, formatArgs);
                string strToTrace = "#Error: " + strFormatedMsg;

                CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch { }
        }

        public static void TraceError(int level, string functionName, string message)
        {
            if (int.MinValue == s_ModuleID)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string strToTrace = "#Error: " + message;

                CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch { }
        }

        public static void TraceException(int level, string functionName, string message)
        {
            if (int.MinValue == s_ModuleID)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string strToTrace = "#Exception: " + message;

                CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch { }
        }

        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (int.MinValue == s_ModuleID)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string strFormatedMsg = GetFormatedString(message, formatArgs);
                string strToTrace = "#Exception: " + strFormatedMsg;

                CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch { }
        }

        /// <summary>
        /// ex.ToString() adds the exception type and stack trace to the message. The string is
        /// built before the called overload checks whether tracing is on.
        /// </summary>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (int.MinValue == s_ModuleID)
                return;

            TraceException(level, functionName, ex.ToString());
        }

        #endregion //Public Interface

        #region Private Methods

        /// <summary>
        /// Takes a string message and parameters. It handles null or empty string.
        /// and then formats with supplied message with (may be empty) arguments. 
        /// </summary>
        /// <param name="message">Message string</param>
        /// <param name="formatArgs">Format arguments</param>
        /// <returns>Formated string</returns>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            // Works out the text to send. For example, "{0} of {1}" with arguments 3 and 5 gives
            // "3 of 5".
            string retMsg;

            if (!String.IsNullOrEmpty(message))
            {
                // When there are no arguments the message is sent as it is, so braces in it are
                // not read as placeholders and cannot cause a format error.
                if ((null != formatArgs) && (formatArgs.Length > 0))
                {
                    try
                    {
                        retMsg = string.Format(message, formatArgs);
                    }
                    catch (FormatException fex)
                    {
                        // A bad pattern, such as "{2}" with only one argument, throws
                        // FormatException here. The raw message is then kept and the error text is
                        // added after it, so the trace line is not lost.
                        retMsg = message + " <#TraceFormatException:" + fex.Message + ">";
                    }
                }
                else
                {
                    retMsg = message;
                }
            }
            else
            {
                // Null or empty messages are replaced with fixed text, so an empty entry still
                // shows up in the trace.
                retMsg = "<Null Or Empty string passed as trace message>";
            }

            return retMsg;
        }
        #endregion //Private Methods
    }
}
