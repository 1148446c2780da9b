using System;

using System.Runtime;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /*
    @ Description:
             This classes helps to trace the code written in C#
     * Release Used :
     *          ctrace01.dll
     */
    class TraceMe
    {
        /// <summary>
        /// Sentinel for no usable module id; every trace method returns at once while it holds this
        /// value, so tracing stays off until TR_SET_MODULE succeeds.
        /// </summary>
        private static int s_ModuleID = int.MinValue;


        //calling unmanaged functions of ctrace01.dll
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet=CharSet.Unicode)]
        private static extern bool CTrace_Entry(int lModuleId, int level, string funcName);
        /// <summary>
        /// Entry points are C++ decorated names, so a change to a native signature needs a matching
        /// change to the EntryPoint string here.
        /// </summary>
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet=CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(ref int pVal);
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(int lModuleId, string newVal);
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_IsTraceOn();
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace);
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_GetTraceFlag(ref int pVal);
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_GetIndent(ref int pVal);
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_Exit(int lModuleId, int level, string funcName);
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);

        /*
            * Method Name : TR_SET_MODULE
            * Parameters :
            *              tracekey : The trace key to be defined
            * Decription :
            *              This method defines and sets the module id
            */
        public static void TR_SET_MODULE(string traceKey)
        {
            // Any failure, including a missing ctrace01.dll or a bad entry point, leaves the
            // module id at the sentinel so that later trace calls do nothing instead of throwing.
            try
            {
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    // The native call may have written into the field before failing, so the
                    // sentinel is put back.
                    s_ModuleID = int.MinValue;
                }
                else if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    // An id without a name counts as unusable, so tracing stays off for this
                    // module.
                    s_ModuleID = int.MinValue;
                }
            }
            catch
            {
                s_ModuleID = int.MinValue;
            }
        }

        /*
            * Method Name : Entry
            * Parameters :
            *              level : The trace level
            *              functionName : The name of the function.
            * Decription :
            *              This method enters the function
            */
        public static void Entry(int level, string functionName)
        {
            // Returns before any native call, so ctrace01.dll is not loaded when the module was
            // never set up.
            if (s_ModuleID == int.MinValue)
            {
                return;
            }
            try
            {
                // The bool result is ignored and exceptions are swallowed, so tracing can never
                // break the caller.
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
            }
        }

        /*
        * Method Name : Exit
        * Parameters :
        *              level : The trace level
        *              functionName : The name of the function.
        * Decription :
        *              This method exits the function
        */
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
            catch
            {
            }
        }

        /// <summary>
        /// the trace output using CTrace_Print 
        /// Obsoleted. No other utility library should use CTrace_Print.
        /// Instead use
        /// <see cref="TraceInfo(int, string, string)"/> or 
        /// <see cref="TraceWarning(int, string, string)"/> or 
        /// <see cref="TraceException(int, string, string)"/>
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }
            try
            {
                // The global trace switch is checked on each call, so tracing can be turned on or
                // off at run time without setting the module up again.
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

        /*
        * Method Name : TraceInfo
        * Parameters :
        *              level : The trace level
        *              functionName : The name of the function.
        *              message : The message to be traced
        * Decription :
        *              This method traces the information messages
        */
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
                // The prefix lets the trace output be filtered by severity; TraceWarning,
                // TraceError and TraceException use the same scheme.
                string formattedString = "#Info: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, formattedString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// the trace output using CTrace_Print
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// <param name="formatArgs">The arguments for message.</param>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }
            try
            {
                // The switch is checked before the message is formatted, so string.Format costs
                // nothing while tracing is off.
                if (!CTrace_IsTraceOn())
                {
                    return;
                }
                // A bad format string does not throw here; GetFormatedString adds the format error
                // to the message text instead.
                string formattedString = "#Info: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedString);
            }
            catch
            {
            }
        }

        /*
        * Method Name : TraceWarning
        * Parameters :
        *              level : The trace level
        *              functionName : The name of the function.
        *              message : The message to be traced
        * Decription :
        *              This method tracess the warning messages
        */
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
                string formattedString = "#Warning: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, formattedString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// the trace output using CTrace_Print
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// <param name="formatArgs">The arguments for message.</param>
        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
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
                string formattedString = "#Warning: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// the trace output using CTrace_Print
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// <param name="formatArgs">The arguments for message.</param>
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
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
                string formattedString = "#Error: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same as the formatted overload except that the message is passed through as it is, so
        /// braces in it are never read as format items.
        /// </summary>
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
                string formattedString = "#Error: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, formattedString);
            }
            catch
            {
            }
        }
        /*
        * Method Name : TraceException
        * Parameters :
        *              level : The trace level
        *              functionName : The name of the function.
        *              message : The message to be traced
        * Decription :
        *              This method tracess the exception messages
        */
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
                string formattedString = "#Exception: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, formattedString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// the trace output using CTrace_Print
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// <param name="formatArgs">The arguments for message.</param>
        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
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
                string formattedString = "#Exception: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The guard runs before ex.ToString(), so the often long stack text is not built while the
        /// module is unset; a null ex would throw here, outside any try block.
        /// </summary>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }
            // ToString gives the type, the message, any inner exceptions and the stack trace, not
            // just Message.
            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// Builds a formated the string to log.
        /// </summary>
        /// <param name="message">The base string where argument substitutions can be referred.</param>
        /// <param name="formatArgs">The set of arguments that may be substituted in message.</param>
        /// <returns>A formated string.</returns>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string formattedString;
            // Null and empty messages are replaced by a fixed marker, so the trace line still
            // shows that a call was made.
            if (!string.IsNullOrEmpty(message))
            {
                // With no arguments the message is kept as it is, so literal braces such as "{x}"
                // do not cause a format error.
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        formattedString = string.Format(message, formatArgs);
                    }
                    catch (System.FormatException formatEx)
                    {
                        // Only FormatException is caught here; e.g. "Value {1}" with one argument
                        // is traced as the raw text followed by the error text, not dropped.
                        formattedString = message + " <#TraceFormatException:" + formatEx.Message + ">";
                    }
                }
                else
                {
                    formattedString = message;
                }
            }
            else
            {
                formattedString = "<Null Or Empty string passed as trace message>";
            }
            return formattedString;
        }
    }

}
