/*
 * Wraps a native tracing DLL behind static methods that share one process-wide module id.
 * TR_SET_MODULE registers that id and names it, and Entry, Exit and the Trace* methods pass the id
 * to the native functions. While s_ModuleID holds int.MinValue, every public method returns at
 * once, so nothing is traced until registration succeeds. The message methods also ask the DLL
 * whether tracing is on before they build text. They then prefix a severity tag and discard any
 * exception from the native calls or formatting.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Provides set of methods to set/unset trace in the function being called from the logical instruments.
    /// DLL ctrace01.dll needs to be copied in the same place where the LogicalInstrument dlls you are creating are.
    /// </summary>
    internal class TraceMe
    {
        /// <summary>Trace levels the logical instrument passes, from the most to the least important.</summary>
        public const int TR_ERROR = 1, TraceErrStart = 1, TR_INITIALIZATION = 3, TraceHigh0 = 1, TraceHigh2 = 3, TraceHigh6 = 7, TraceHigh8 = 9;

        /// <summary>The same levels under the names of the state handling files.</summary>
        public static class TraceLevel
        {
            public const int Error = 1, Warn = 2;
        }

        /// <summary>Trace categories of the device interface and error paths.</summary>
        public static class Categories
        {
            public const int Error = 1, RCIF = 5;
        }

        /// <summary>
        /// Sentinel int.MinValue means "no registered module"; every public method tests for it
        /// first, and TR_SET_MODULE puts it back on any failure.
        /// </summary>
        private static int s_ModuleID = int.MinValue;

        /// <summary>
        /// CharSet.Unicode passes the string arguments as UTF-16 wide strings, and Cdecl has the
        /// caller clean the stack; EntryPoint binds each import to the exact export name rather
        /// than the C# method name.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Entry(int lModuleId, int level, string funcName);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(ref int pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(int lModuleId, string newVal);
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
        private static extern bool CTrace_GetNameOfModule(int lModuleId, ref string  pVal);

        /// <summary>
        /// Registers the module in two steps: the native side writes a new id into s_ModuleID, then
        /// the id is named traceKey. A false result or an exception at either step, such as a
        /// DllNotFoundException when the DLL cannot be loaded, resets the id to the sentinel. Later
        /// trace calls then become no-ops instead of using a half-registered id.
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    // Reset because the native call may already have written into the by-reference
                    // field before reporting failure.
                    s_ModuleID = int.MinValue;
                    return;
                }

                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    // An id that exists but has no name is also discarded, so only a fully named
                    // module is ever used.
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
        /// Enter a trace point.  Call this function when entering the function.
        /// </summary>
        /// <param name="level">The traceability level associated with the function.</param>
        /// <param name="functionName">The qualified name of the function or method for which the entry trace point is defined.
        /// The name must include the name of class and method/function name, in addition to the namespace.
        /// Example: "Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyCommShare.TOFMSData"
        /// </param>
        public static void Entry(int level, string functionName)
        {
            // Entry and Exit do not check CTrace_IsTraceOn here; the native call receives the
            // level and decides what to record.
            if (s_ModuleID == int.MinValue) return;
            try
            {
                // The native result is ignored; a failed entry trace never affects the caller.
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Exit a trace point.  Call this function when leaving the function.
        /// </summary>
        /// <param name="level">The traceability level associated with the function.</param>
        /// <param name="functionName">The qualified name of the function or method for which the entry trace point is defined.
        /// The name must include the name of class and method/function name, in addition to the namespace.
        /// Example: "Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyCommShare.TOFMSData"
        /// </param>
        public static void Exit(int level, string functionName)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch
            {
            }
        }
		
		/// <summary>
		/// TracePrint sends the message with no severity prefix, and callers get an obsolete
		/// warning at build time.
		/// </summary>
		[Obsolete ("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                // Checking the switch first avoids the native print call when tracing is off.
                if (!CTrace_IsTraceOn())
                    return;
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds "#Info: " plus the raw message, so "Started" becomes "#Info: Started"; braces in
        /// the message are not interpreted.
        /// </summary>
        public static void TraceInfo (int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string messageParam = "#Info: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, messageParam);
            }
            catch
            {
            }
        }

        /// <summary>
        /// A call with only three arguments binds to the non-params overload above, so this one
        /// runs only when format arguments are supplied.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                // Formatting happens after the trace-on check, so callers pay nothing for
                // string.Format while tracing is off; TraceInfo(3, "F", "x={0}", 5) yields "#Info:
                // x=5".
                string formatedMessage = "#Info: " + GetFormatedString(message, formatArgs);                
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedMessage);
            }
            catch
            {
            }
        } 

        /// <summary>
        /// Same flow as TraceInfo but tagged "#Warning: "; level and tag are independent, so any
        /// level may carry this tag.
        /// </summary>
        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string messageParam = "#Warning: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, messageParam);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Formatted variant: message and arguments go through GetFormatedString before the
        /// "#Warning: " tag is added.
        /// </summary>
        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string formatedMessage = "#Warning: " + GetFormatedString(message, formatArgs);                
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedMessage);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Formatted error variant; a bad format string still produces a trace line because
        /// GetFormatedString turns the FormatException into text.
        /// </summary>
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string formatedMessage = "#Error: " + GetFormatedString(message, formatArgs);                
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedMessage);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Tags the raw message "#Error: " without format processing.
        /// </summary>
        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                string messageParam = "#Error: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, messageParam);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Tags a caller-built description "#Exception: " with no format processing.
        /// </summary>
        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string messageParam = "#Exception: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, messageParam);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Formatted exception variant, using the same GetFormatedString rules as the other params
        /// overloads.
        /// </summary>
        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string formatedMessage = "#Exception: " + GetFormatedString(message, formatArgs);                
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedMessage);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Converts the exception with ToString, which includes its type, message and stack trace,
        /// and hands the text to the string overload. That overload repeats the module and trace-on
        /// checks.
        /// </summary>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == int.MinValue) return;
            TraceMe.TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// Resolves the text for the params overloads. A null or empty message gives a fixed
        /// placeholder. With no arguments the message is returned verbatim, so "{0}" stays literal.
        /// Otherwise string.Format is applied, and a FormatException keeps the raw message with the
        /// error appended.
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string result = "";
            if (!string.IsNullOrEmpty(message))
            {
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        // For example "{0} of {1}" with only the argument 2 throws FormatException
                        // for the missing index, which the catch below turns into text.
                        result = string.Format(message, formatArgs);
                    }
                    catch (System.FormatException ex)
                    {
                        // The raw template is kept so the trace line still shows what the caller
                        // meant to log, followed by the format error's message.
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
                // An empty message still produces a visible line instead of a blank entry.
                result = "<Null Or Empty string passed as trace message>";
            }

            return result;
            
        }
    }

    

}
