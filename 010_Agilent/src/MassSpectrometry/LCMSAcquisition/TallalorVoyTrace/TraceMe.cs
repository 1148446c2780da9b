/*
 * Wraps a native tracing library behind static methods that record function entry, function exit
 * and tagged messages. TR_SET_MODULE must be called first: it asks the library for a module id,
 * names that id, and stores it in one static field shared by all callers. int.MinValue in that
 * field means tracing is off, and every other method returns at once when it sees it. The message
 * methods also ask the library whether tracing is on, prefix the text with a tag such as "#Error:
 * ", and may format it through GetFormatedString. Exceptions thrown by the library calls are
 * caught and dropped.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /*  
        For using trace in your code use following ways
        1.  Once per module use
            TraceMe.TR_SET_MODULE("ModuleName");
            As first line of your functions use
            TraceMe.Entry(1, "ClassName::FunctionName");

        2.  Just before return line of if statement in your function put
            TraceMe.Exit(1, "ClassName::FunctionName");
            For Example :
            if(Value == 1)
            {
                TraceMe.Exit(1, "ClassName::FunctionName");
                return;
            }

        3.  At the end of function , right before function closing parenthesis put following line
            TraceMe.Exit(1, "ClassName::FunctionName");

    */

    /// <summary>
    /// Used to trace C#.net file functions
    /// </summary>
    class TraceMe
    {
        /// <summary>
        /// Holds the module id from the native library, or int.MinValue when no module is
        /// registered or registration failed. It is the only state the class keeps, so the last
        /// successful TR_SET_MODULE call decides which id is passed with every trace call.
        /// </summary>
        private static int s_ModuleID = int.MinValue;

        /// <summary>
        /// The entry points are given as exported symbol names, strings are passed as Unicode, and
        /// the calling convention has the caller clean up the stack. Only the three functions
        /// marked I1 marshal their bool result as one byte; the others use the default four-byte
        /// bool.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Entry(int lModuleId, int level, System.String funcName);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(ref int pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(int lModuleId, System.String newVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_IsTraceOn();
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_TracePrint(int lModuleId, int level, System.String funcName, System.String strToTrace);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetTraceFlag(ref int pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetIndent(ref int pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Exit(int lModuleId, int level, System.String funcName);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetNameOfModule(int lModuleId, ref System.String pVal);

        /// <summary>
        /// Sets Module ID With Name of module passed as tracekey
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                // The library writes the new id through the ref argument. If that reports failure,
                // or naming the module then fails, the field is reset to int.MinValue so the other
                // methods never use a half-registered id.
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
                // Any exception here, such as the native library failing to load, also leaves
                // tracing off instead of reaching the caller.
                s_ModuleID = int.MinValue;
                //Suppress Exception
            }
        }

        /// <summary>
        /// Used to Trace Entry of any Function
        /// </summary>
        public static void Entry(int level, string functionName)
        {
            // Entry and Exit check only that a module is registered. Unlike the message methods,
            // they do not ask the library whether tracing is on before calling it.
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

        /// <summary>
        /// Used to Trace Exit of any Function
        /// </summary>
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
        /// Works like the other message methods but sends the text with no tag. Callers that still
        /// use it must disable the obsolete-member warning, as ComparisonViewerForm does.
        /// </summary>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, String functionName, String message)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                // The library is asked on every call rather than once, so the answer can change
                // between calls; when tracing is off, nothing is sent.
                if (!CTrace_IsTraceOn()) return;
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {

            }
        }


        /// <summary>
        /// Calls with exactly three arguments bind to this overload rather than the params one. The
        /// message is therefore sent as is, and braces in it are not treated as format items.
        /// </summary>
        public static void TraceInfo(int level, String functionName, String message)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch
            {

            }
        }
        public static void TraceInfo(int level, String functionName, String message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                // Formatting and the tag join happen only after the is-on check, so a disabled
                // trace does no string work.
                string myMessage = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, myMessage);
            }
            catch
            {

            }
        }


        public static void TraceWarning(int level, String functionName, String message)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch
            {

            }
        }
        public static void TraceWarning(int level, String functionName, String message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                string myMessage = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, myMessage);
            }
            catch
            {
            }
        }



        public static void TraceError(int level, String functionName, String message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                string myMessage = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, myMessage);
            }
            catch
            {

            }
        }
        public static void TraceError(int level, String functionName, String message)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);
            }
            catch
            {
            }
        }



        /// <summary>
        /// The exception overloads use the "#Exception: " tag. The overload taking an exception
        /// object funnels into this one.
        /// </summary>
        public static void TraceException(int level, String functionName, String message)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
            }
            catch
            {

            }
        }
        public static void TraceException(int level, String functionName, String message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn()) return;
                string myMessage = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, myMessage);
            }
            catch
            {
            }
        }
        public static void TraceException(int level, String functionName, System.Exception ex)
        {
            if (s_ModuleID == int.MinValue)
                return;
            // Passes ex.ToString(), which carries the exception type, message and stack trace, so
            // the trace holds more than the Ex.Message alone.
            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// Builds the text for the params overloads. A null or empty message becomes a fixed
        /// placeholder, a message with no arguments is returned unchanged, and otherwise
        /// string.Format fills in the items. For example, "Read {0} of {1}" with 3 and 10 gives
        /// "Read 3 of 10". "Read {2}" with the same two arguments throws FormatException, so the
        /// raw text is kept and the exception message is appended in angle brackets.
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            String formatedMessage;
            if (!string.IsNullOrEmpty(message))
            {
                // A null array counts as no arguments, just like an empty one, so a caller passing
                // null explicitly still gets the message unchanged.
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        formatedMessage = string.Format(message, formatArgs);
                    }
                    catch (System.FormatException Ex)
                    {
                        formatedMessage = message + " <#TraceFormatException:" + Ex.Message + ">";
                    }
                }
                else
                {
                    formatedMessage = message;
                }
            }
            else
            {
                formatedMessage = "<Null Or Empty string passed as trace message>";
            }
            return formatedMessage;
        }
    }
}
