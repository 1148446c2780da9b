/*
 * Sends trace output from managed code to the native ctrace01.dll through P/Invoke. TR_SET_MODULE
 * must run first: it creates a module ID in the shared static s_ModuleID and names it. Until that
 * succeeds, the sentinel int.MinValue makes every other method return at once. Entry and Exit mark
 * function boundaries. The Info, Warning, Error and Exception methods check CTrace_IsTraceOn on
 * each call and add a severity tag, and their params overloads format the text through
 * GetFormatedString. Every native call is wrapped in a try, so its exceptions never reach the
 * caller.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Class to help Trace in the C#  environment. This class holds all info
    /// for the calls.
    /// </summary>
    internal class TraceMe
    {
        // The Native Dll API calls

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Entry(int lModuleId, int level, string funcName);

        /// <summary>
        /// The export names are decorated C++ symbols using cdecl, so a change to the native
        /// signature breaks the binding. MarshalAs I1 reads the one-byte C++ bool result, where
        /// default bool marshaling would read four bytes.
        /// </summary>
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
        private static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);

        // Stored after create
        private static int s_ModuleID = int.MinValue;

        /// <summary>
        /// Create a base integer as the module ID for all future calls.
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            // If ctrace01.dll or an entry point can't be found, the first native call throws
            // DllNotFoundException or EntryPointNotFoundException, and the catch below then leaves
            // tracing off.
            try
            {
                // The ID is written straight into s_ModuleID through ref, so on a false return the
                // field is reset to the sentinel rather than kept.
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }

                // Naming happens only after the ID exists, and if naming fails the ID is dropped,
                // so a module is used only when both steps succeed.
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
        /// Enter a tracing function
        /// </summary>
        public static void Entry(int level, string functionName)
        {
            // int.MinValue is the sentinel for "not set up", so a real ID equal to int.MinValue
            // would also leave tracing off.
            if (s_ModuleID == int.MinValue) return;

            try
            {
                // Unlike the message methods, Entry and Exit don't check CTrace_IsTraceOn first,
                // and the native return value is ignored.
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
            }
        }

        // Leave a tracing function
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
        /// Callers get a compile warning, and this overload passes the message through with no
        /// severity prefix.
        /// </summary>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            
            try
            {
                // The trace switch is queried on every call rather than cached, so turning tracing
                // on or off takes effect on the next call.
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
            }
        }

        // Add tracing information string with specified trace level.
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                // A null message still traces as "#Info: " because concatenation treats null as an
                // empty string, whereas the params overloads substitute a placeholder text.
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// A call with only three arguments binds to the three-argument overload above, because C#
        /// prefers the non-expanded form, so braces in such a message are never treated as format
        /// items.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) return;
            
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                // Formatting happens only after the switch check, so a disabled trace costs no
                // string.Format call. For example, "Loaded {0} in {1} ms" with ("a.m", 12) traces
                // "#Info: Loaded a.m in 12 ms".
                var formatedMessage = "#Info: " +  GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedMessage);
            }
            catch
            {
            }
        }

        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            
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
            if (s_ModuleID == int.MinValue) return;
            
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                var formatedMessage = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedMessage);
            }
            catch
            {
            }
        }

        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue) return;
            
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                var formatedMessage = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedMessage);
            }
            catch
            {
            }
        }
        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            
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

        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue) return;
            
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
            if (s_ModuleID == int.MinValue) return;
            
            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                var formatedMessage = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedMessage);
            }
            catch
            {
            }
        }

        /// <summary>
        /// This guard skips building ex.ToString() when no module is set, and the called overload
        /// checks again. A null ex throws NullReferenceException to the caller, because this call
        /// sits outside any try.
        /// </summary>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == int.MinValue) return;
            
            // Exception.ToString includes the exception type, message, inner exceptions and stack
            // trace, so the traced text can span several lines.
            TraceException(level, functionName, ex.ToString());
        }

        // The method pane tab hands its levels in as unsigned numbers; they trace as the same level.
        public static void Entry(uint level, string functionName) { Entry((int)level, functionName); }
        /// <summary>
        /// In the default unchecked context the cast keeps the bit pattern, so a level above
        /// int.MaxValue arrives as a negative int; for example, 4294967295 becomes -1.
        /// </summary>
        public static void Exit(uint level, string functionName) { Exit((int)level, functionName); }
        public static void TracePrint(uint level, string functionName, string message) { TracePrint((int)level, functionName, message); }
        public static void TraceInfo(uint level, string functionName, string message) { TraceInfo((int)level, functionName, message); }
        public static void TraceException(uint level, string functionName, Exception ex) { TraceException((int)level, functionName, ex); }

        /// <summary>
        /// Returns the message formatted with formatArgs when both are present, the message
        /// unchanged when there are no arguments, and a fixed placeholder when the message is null
        /// or empty.
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string formatedMessage;
            if (!string.IsNullOrEmpty(message))
            {
                // A null formatArgs, for example from an explicit null passed to the params
                // parameter, takes the same path as no arguments, so the message is used as it
                // stands with its braces intact.
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        formatedMessage = string.Format(message, formatArgs);
                    }
                    catch (FormatException ex)
                    {
                        // string.Format throws FormatException for a bad pattern or an index
                        // beyond the arguments, such as "Value {1}" with one argument. Here the
                        // raw message is kept and the error text is appended, so the trace line is
                        // not lost.
                        formatedMessage = message  + " <#TraceFormatException:" + ex.Message + ">";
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
