/*
 * Wraps a native trace library through P/Invoke so that managed code can log method entry, exit
 * and tagged messages under a single module id. TR_SET_MODULE must run first: it obtains the id
 * and names the module, and until that succeeds the id holds the int.MinValue sentinel, which
 * makes every public tracing method return at once. The message methods also ask the native side
 * whether tracing is on, prefix the text with a severity tag and, in their params overloads, build
 * the text through GetFormatedString. Exceptions raised by the native calls are caught and
 * discarded.
 */
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    internal class TraceMe
    {
        /// <summary>
        /// Module id shared by every method of the class; int.MinValue means no module is
        /// registered, both at startup and after any failure in TR_SET_MODULE.
        /// </summary>
        static int s_ModuleID = int.MinValue;

        /// <summary>
        /// Each import binds to the exact export named in EntryPoint, with Cdecl calling and
        /// Unicode string marshalling, so each managed signature must match its native counterpart.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern bool CTrace_Entry(int lModuleId, int level, string funcName);
        /// <summary>
        /// MarshalAs(I1) reads the native bool return as one byte instead of the default four-byte
        /// Win32 BOOL.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_CreateModuleId(ref int pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_SetNameOfModule(int lModuleId, string newVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_IsTraceOn();
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern bool CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern bool CTrace_GetTraceFlag(ref int pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern bool CTrace_GetIndent(ref int pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern bool CTrace_Exit(int lModuleId, int level, string funcName);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);

        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                // The native call writes the new id straight into s_ModuleID through ref, so on a
                // reported failure the value it left behind is overwritten with the sentinel.
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue; // <Invalid Value>.
                    return;
                }
                // A naming failure also resets the id, so an unnamed module is never used for
                // output.
                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    s_ModuleID = int.MinValue; // <Invalid Value>.
                    return;
                }
            }
            catch
            {
                // Reached when, for example, the library or an export cannot be loaded; tracing
                // then stays disabled for the process.
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Unlike the message methods, Entry and Exit do not consult CTrace_IsTraceOn and pass the
        /// level and name directly; callers pair them in try/finally blocks, as WklsColumnsMgr
        /// does.
        /// </summary>
        public static void Entry(int level, string functionName)
        {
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
        /// Obsolete with error set to false only raises a compiler warning; the message goes out
        /// with no severity tag.
        /// </summary>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                // Checked on every call, so output follows the native trace switch at run time.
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

        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                // A message such as "Done" is sent as "#Info: Done".
                string trMessage = "#Info: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, trMessage);
            }
            catch
            {
            }
        }

        /// <summary>
        /// A call with no format arguments binds to the three-parameter overload, which never runs
        /// string.Format.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                // Checked before GetFormatedString, so no formatting work is done while tracing is
                // off.
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                string trMessage = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, trMessage);
            }
            catch
            {
            }
        }

        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                string trMessage = "#Warning: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, trMessage);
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
                {
                    return;
                }

                string trMessage = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, trMessage);
            }
            catch
            {
            }
        }

        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                string trMessage = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, trMessage);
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
                {
                    return;
                }

                string trMessage = "#Error: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, trMessage);
            }
            catch
            {
            }
        }

        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;

            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                string trMessage = "#Exception: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, trMessage);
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
                {
                    return;
                }

                string trMessage = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, trMessage);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The sentinel check here avoids building ex.ToString(), which includes the stack trace,
        /// when no module is registered; the string overload then repeats both checks and adds the
        /// "#Exception: " tag.
        /// </summary>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == int.MinValue)
                return;

            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// With message "Count {0}" and args [3] this returns "Count 3". With "Count {1}" and one
        /// argument, string.Format throws FormatException and the result is the raw message plus a
        /// "&lt;#TraceFormatException:...&gt;" suffix. With no arguments the message is returned as
        /// is, so its braces are not parsed. Only FormatException is caught here; any other
        /// exception reaches the caller's catch, which discards it.
        /// </summary>
        static string GetFormatedString(string message, params object[] formatArgs)
        {
            string formatedString;
            if (!string.IsNullOrEmpty(message))
            {
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        formatedString = string.Format(message, formatArgs);
                    }
                    catch (FormatException ex)
                    {
                        formatedString = message + " <#TraceFormatException:" + ex.Message + ">";
                    }
                }
                else
                {
                    formatedString = message;
                }
            }
            else
            {
                // Replaces a null or empty message with fixed text, so a trace line is still
                // written.
                formatedString = "<Null Or Empty string passed as trace message>";
            }

            return formatedString;
        }
    }
}
