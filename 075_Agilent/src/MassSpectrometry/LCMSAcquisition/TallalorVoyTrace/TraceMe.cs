/*
 * Wraps a native tracing DLL behind static methods that share one module ID. TR_SET_MODULE must
 * run first: it asks the DLL for an ID and names the module. Any failure or exception leaves the
 * ID at int.MinValue, which every public trace method treats as tracing off and returns at once.
 * Once an ID exists, the message methods ask the DLL whether tracing is on, prefix the text with a
 * tag such as #Info: or #Error:, and send it with a level and function name. Each native call sits
 * in a try block with an empty catch, so DLL failures are swallowed.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// All members that do work are static; an instance carries no state.
    /// </summary>
    class TraceMe
    {
        /// <summary>
        /// These levels are passed straight through as the DLL's level argument; no filtering by
        /// level happens in this class.
        /// </summary>
        public const int Level1 = 1, Level2 = 2, Level3 = 3;

        #region Constructors

        public TraceMe()
        {

        }
        #endregion

        #region Data Members

        // Common DLL Interface for Tracing Subsystem
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Entry(int lModuleId, int level, [MarshalAs(UnmanagedType.LPWStr)] string funcName);

        /// <summary>
        /// The DLL writes the new ID into the variable passed by ref; I1 marshalling reads the
        /// native result as a one-byte bool.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(int lModuleId, [MarshalAs(UnmanagedType.LPWStr)] string newVal);

        /// <summary>
        /// Queried before each message so nothing is formatted or sent while tracing is off.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_IsTraceOn();

        /// <summary>
        /// Shared by all message methods; the tag prefix is added in managed code before this call.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_TracePrint(int lModuleId, int level, [MarshalAs(UnmanagedType.LPWStr)] string funcName, [MarshalAs(UnmanagedType.LPWStr)] string strToTrace);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetTraceFlag(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetIndent(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Exit(int lModuleId, int level, [MarshalAs(UnmanagedType.LPWStr)] String funcName);
  
        /// <summary>
        /// Module ID shared by every method; int.MinValue means no module and disables all tracing
        /// calls.
        /// </summary>
        private static int s_ModuleID = int.MinValue;
        #endregion

        #region Methods

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetNameOfModule(int lModuleId, ref String pVal);

        /// <summary>
        /// Call once with the module name before any other trace method, otherwise every call
        /// returns without doing anything.
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                // s_ModuleID itself is passed by ref, so on a false return whatever the DLL wrote
                // is discarded by resetting it to int.MinValue.
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
                // A module that was created but could not be named is also treated as unusable, so
                // no trace is sent under an unnamed ID.
                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
            }
            catch
            {
                // Also covers a missing DLL or entry point, which the runtime reports as an
                // exception on the first call, leaving tracing off.
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Sends an entry marker whenever a module ID exists; unlike the message methods it does
        /// not ask whether tracing is on, and the DLL's result is ignored.
        /// </summary>
        public static void Entry(int level, string functionName)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch{}
        }

        /// <summary>
        /// Same checks as Entry, sending the exit marker instead.
        /// </summary>
        public static void Exit(int level, string functionName)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch { }
        }

        /// <summary>
        /// Marked obsolete without being an error, so existing callers still build; unlike the
        /// other message methods it sends the text with no tag.
        /// </summary>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                CTrace_TracePrint(s_ModuleID, level, functionName, message);                    
            }
            catch { }
        }
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch { }
        }
        /// <summary>
        /// A call with only a message picks the three-argument overload; extra arguments route here
        /// and are formatted first, e.g. ("{0} samples", 3) sends "#Info: 3 samples".
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                string alignedMessage = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, alignedMessage);
            }
            catch { }
        }
        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch { }
        }
        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                string alignedMessage = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, alignedMessage);
            }
            catch { }
        }
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                string alignedMessage = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, alignedMessage);
            }
            catch { }
        }
        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);
            }
            catch { }
        }
        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
            }
            catch { }
        }
        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn()) return;

                string alignedMessage = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, alignedMessage);
            }
            catch { }
        }
        /// <summary>
        /// The module ID is checked before ex.ToString() runs, so the exception text is built only
        /// when a module exists; the trace-on check happens in the string overload.
        /// </summary>
        public static void TraceException(int level, string functionName, System.Exception ex)
        {
            if (s_ModuleID == int.MinValue)
                return;

            TraceException(level, functionName, ex.ToString());
        }
        /// <summary>
        /// Builds the text for the formatted overloads, never throwing a FormatException to the
        /// caller.
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string alignedMessage;
            if (!string.IsNullOrEmpty(message))
            {
                // With null or no arguments the message is sent as is, so braces are not treated
                // as placeholders; "{x}" stays "{x}".
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        alignedMessage = string.Format(message, formatArgs);
                    }
                    catch (FormatException ex)
                    {
                        // A bad format string or too few arguments, e.g. "{0} and {1}" with one
                        // argument, still produces a trace line: the raw message with the
                        // exception text appended.
                        alignedMessage = message + " <#TraceFormatException:" + ex.Message + ">"; 
                    }
                }
                else {
                    alignedMessage = message;
                }
            }
            else
            {
                // A null or empty message yields this marker so the trace line still appears; any
                // arguments are ignored in that case.
                alignedMessage = "<Null Or Empty string passed as trace message>";
            }
            return alignedMessage;
        }

        #endregion        
    }
}
