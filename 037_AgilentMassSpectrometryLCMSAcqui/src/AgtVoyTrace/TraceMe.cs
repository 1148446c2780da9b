/*
 * Wraps a native tracing library so managed code can log function entry, exit and tagged messages
 * under one shared module ID. TR_SET_MODULE must run first: it asks the library for a module ID
 * and names it, and every other method returns at once while the ID still holds the Int32.MinValue
 * sentinel. The message methods also skip work when the library reports tracing off. They add a
 * tag such as "#Info: " or "#Error: " and format any arguments through GetFormatedString. Every
 * call into the library sits in a try block whose catch discards the error, so tracing failures
 * never reach the caller.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>
    /// All members are static, so one module ID is shared by every caller in the process, and a
    /// later successful TR_SET_MODULE replaces it.
    /// </summary>
    class TraceMe
    {

        #region Trace DLL functions

        /// <summary>
        /// Each import is bound by the exported symbol name given in EntryPoint, uses the Cdecl
        /// calling convention and passes strings as UTF-16.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern bool CTrace_Entry(int lModuleId, int level, string funcName);

        /// <summary>
        /// The I1 return marshalling reads the native result as a one-byte bool; the new ID comes
        /// back through pVal.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_CreateModuleId(ref int pVal );

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_SetNameOfModule(int lModuleId, string newVal);

        /// <summary>
        /// Polled before each message so that no tagged string is built or sent while tracing is
        /// off.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_IsTraceOn();

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern bool CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern bool CTrace_GetTraceFlag(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern bool CTrace_GetIndent(ref int pVal);            

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern bool CTrace_Exit(int lModuleId, int level, string funcName);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);


        #endregion

        #region Util internal Fields

        /// <summary>
        /// Int32.MinValue marks that there is no usable module. It is the start value, it is
        /// restored whenever setup fails, and every public method tests for it first.
        /// </summary>
        private static int s_ModuleID = Int32.MinValue;

        #endregion


        /// <summary>
        /// Registers the trace module under traceKey; until this succeeds, every other member of
        /// the class does nothing.
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            // A missing or unloadable ctrace01.dll surfaces as an exception such as
            // DllNotFoundException or EntryPointNotFoundException on the first call, and the catch
            // below turns that into tracing being off.
            try
            {
                // The library writes the ID straight into the shared static field through ref.
                bool moduleIDReturned = CTrace_CreateModuleId(ref s_ModuleID);

                if (moduleIDReturned == false)
                {
                    //i.e. Invalid module ID. In this case tracing cannot take place. Reset the module ID.
                    s_ModuleID = Int32.MinValue;
                    return;
                }

                // Naming is a second step, and its failure also discards the ID, so tracing is
                // either fully set up or off.
                bool setNameReturned = CTrace_SetNameOfModule(s_ModuleID, traceKey); //Set the Name of module to be traced.

                if (setNameReturned == false)
                {
                    //Invalid module Name. In this case tracing cannot take place. Reset the module ID.
                    s_ModuleID = Int32.MinValue;
                    return;
                }
            }
            catch
            {
                //Exception may be thrown by dll while loading. In such cases reset module5 ID and ignore trace.
                s_ModuleID = Int32.MinValue;
            }
        }

        /// <summary>
        /// Records entry into functionName at the given level; unlike the message methods it does
        /// not call CTrace_IsTraceOn first.
        /// </summary>
        public static void Entry(int level, string functionName)
        {
            if (s_ModuleID == Int32.MinValue)
                return;            
            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
                //ignore any trace errors
            }
        }

        /// <summary>
        /// Counterpart of Entry with the same level and name; the estimator calls it from finally
        /// blocks so it runs on both normal and exception exits.
        /// </summary>
        public static void Exit(int level, string functionName)
        {
            if (s_ModuleID == Int32.MinValue)
                return;            
            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch
            {
                //ignore any trace errors
            }
        }

        /// <summary>
        /// API is obsolete need to use individual tracing APIs as per the need and guidelines.
        /// </summary>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.",false)]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
                //ignore any trace errors
            }
        }

        #region TracePrint methods for better understanding of trace output.
        /// <summary>
        /// Each Trace* pair differs only in its tag; the overload without formatArgs sends message
        /// as given, so braces in it are never parsed.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                // Concatenating a null message yields just the tag.
                string prependedMessage = "#Info: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, prependedMessage);
            }
            catch
            {
                //ignore any trace errors
            }
        }

        /// <summary>
        /// Chosen only when extra arguments are passed; a call with none binds to the
        /// three-parameter overload, because the non-expanded form wins overload resolution.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params Object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                // Unlike the plain overload, a null or empty message here becomes placeholder text
                // from GetFormatedString.
                string prependedMessage = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, prependedMessage);
            }
            catch
            {
                //ignore any trace errors
            }
        }

        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                string prependedMessage = "#Warning: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, prependedMessage);
            }
            catch
            {
                //ignore any trace errors
            }
        }

        public static void TraceWarning(int level, string functionName, string message, params Object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                string prependedMessage = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, prependedMessage);
            }
            catch
            {
                //ignore any trace errors
            }
        }

        public static void TraceError(int level, string functionName, string message, params Object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                string prependedMessage = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, prependedMessage);
            }
            catch
            {
                //ignore any trace errors
            }
        }

        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                string prependedMessage = "#Error: "+message;
                CTrace_TracePrint(s_ModuleID, level, functionName, prependedMessage);
            }
            catch
            {
                //ignore any trace errors
            }
        }

        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                string prependedMessage = "#Exception: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, prependedMessage);
            }
            catch
            {
                //ignore any trace errors
            }
        }

        public static void TraceException(int level, string functionName, string message, params Object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                string prependedMessage = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, prependedMessage);
            }
            catch
            {
                //ignore any trace errors
            }
        }

        /// <summary>
        /// Its own sentinel check runs before ex is touched. ex.ToString(), with type, message and
        /// stack trace, then goes through the string overload, so the trace-on check and the
        /// "#Exception: " tag apply there.
        /// </summary>
        public static void TraceException(int level, string functionName, System.Exception ex)
        {
            if (s_ModuleID == Int32.MinValue)
                return;

             TraceException(level, functionName, ex.ToString());
        }


        /// <summary>
        /// A null or empty message becomes a fixed placeholder, and null or empty formatArgs return
        /// message untouched; otherwise String.Format fills the holes. Example: ("Rows {0}", 5)
        /// gives "Rows 5", while ("Rows {1}", 5) throws FormatException and yields "Rows {1}
        /// &lt;#TraceFormatException:" plus the exception text and "&gt;".
        /// </summary>
        private static string GetFormatedString(string message, params Object[] formatArgs)
        {       
            string formatedString;
            if (!String.IsNullOrEmpty(message))
            {
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        formatedString = String.Format(message, formatArgs);
                    }
                    catch (FormatException ex)
                    {
                        // A format error is reported inside the trace line instead of being
                        // thrown, and the raw template stays visible.
                        formatedString = message + " <#TraceFormatException:" +ex.Message+">";
                    }
                }
                else
                {
                    formatedString = message;
                }
            }
            else
            {
                formatedString = "<Null Or Empty string passed as trace message>";
            }
            return formatedString;
        }
        #endregion
    }
}
