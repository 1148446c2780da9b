using System;
using System.Runtime.InteropServices;
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    class TraceMe
    {
        #region pinvoke functions
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern bool CTrace_Entry(int lModuleId, int level, string funcName);
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_CreateModuleId(ref int pVal);
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_SetNameOfModule(int lModuleId, string newVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_IsTraceOn();
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern bool CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern bool CTrace_GetTraceFlag(ref int pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern bool CTrace_GetIndent(ref int pVal);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern bool CTrace_Exit(int lModuleId, int level, string funcName);
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);
        #endregion
        static int s_ModuleID = int.MinValue;

        #region static functions
        /// <summary>
        /// Set module name and creates module ID.
        /// All Trace functions shall be called after calling TR_SET_MODULE othervise trace shall show wrong information.
        /// </summary>
        /// <param name="traceKey">Module name</param>
        public static void TR_SET_MODULE(string traceKey)
        {
            try
            {
                if (!TraceMe.CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }

                if (!TraceMe.CTrace_SetNameOfModule(s_ModuleID, traceKey))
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
        /// Trace function entry points.
        /// </summary>
        /// <param name="level">Trace Level</param>        
        /// <param name="functionName">Name of function</param>        
        public static void Entry(int level, string functionName)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                TraceMe.CTrace_Entry(s_ModuleID, level, functionName);  
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace exits of function.
        /// </summary>
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Name of function</param> 
        public static void Exit(int level, string functionName)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                TraceMe.CTrace_Exit(s_ModuleID, level, functionName);    
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prints the given trace messages
        /// Class and methos shall be provided.
        /// </summary>
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Name of Function</param>
        /// <param name="message">Trace message</param>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                    return;

                TraceMe.CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prints the given trace info. Messages will be printed if Trace level is more than or equal to provided level.
        /// </summary>
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Name of Function</param>
        /// <param name="message">Trace message</param>
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                    return;

                TraceMe.CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// <para>Prints the given trace info. Messages will be printed if Trace level is more than or equal to provided level.</para>
        /// <para>Avoid usage of this override, unless there is an specific requirement; use the TraceInfo function without formatArgs to minimize the over head.</para>
        /// </summary>        
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Name of Function</param>
        /// <param name="message">Trace message</param>
        /// <param name="formatArgs">Optional arguments that should be used along with message. Formatting of message is done using String.Format function.</param>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                    return;

                string str = "#Info: " + GetFormatedString(message, formatArgs);

                TraceMe.CTrace_TracePrint(s_ModuleID, level, functionName, str);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prints the given trace warning. Messages will be printed if Trace level is more than or equal to provided level.
        /// </summary>
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Name of Function</param>
        /// <param name="message">Trace message</param>
        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                    return;

                TraceMe.CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// <para>Prints the given trace warning. Messages will be printed if Trace level is more than or equal to provided level.</para>
        /// <para>Avoid usage of this override, unless there is an specific requirement; use the TraceWarning function without formatArgs to minimize the over head.</para>
        /// </summary>        
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Name of Function</param>
        /// <param name="message">Trace message</param>
        /// <param name="formatArgs">Optional arguments that should be used along with message. Formatting of message is done using String.Format function.</param>
        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                    return;

                string str = "#Warning: " + GetFormatedString(message, formatArgs);
                TraceMe.CTrace_TracePrint(s_ModuleID, level, functionName, str);
            }
            catch
            {
            }
        }        

        /// <summary>
        /// <para>Prints the given trace error. Messages will be printed in always irrespective of trace level.</para>
        /// <para>Avoid usage of this override, unless there is an specific requirement; use the TraceError function without formatArgs to minimize the over head.</para>
        /// </summary>        
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Name of Function</param>
        /// <param name="message">Trace message</param>
        /// <param name="formatArgs">Optional arguments that should be used along with message. Formatting of message is done using String.Format function.</param>
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                    return;
                string str = "#Error: " + GetFormatedString(message, formatArgs);
                TraceMe.CTrace_TracePrint(s_ModuleID, level, functionName, str);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prints the given trace error. Messages will be printed in always irrespective of trace level.
        /// </summary>
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Name of Function</param>
        /// <param name="message">Trace message</param>
        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                    return;
                TraceMe.CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prints the given trace exception. Messages will be printed in always irrespective of trace level.
        /// </summary>
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Name of Function</param>
        /// <param name="message">Trace message</param>
        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                    return;
                TraceMe.CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// <para>Prints the given trace exception. Messages will be printed in always irrespective of trace level.</para>
        /// <para>Avoid usage of this override, unless there is an specific requirement; use the TraceException function without formatArgs to minimize the over head.</para>
        /// </summary>        
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Name of Function</param>
        /// <param name="message">Trace message</param>
        /// <param name="formatArgs">Optional arguments that should be used along with message. Formatting of message is done using String.Format function.</param>
        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!TraceMe.CTrace_IsTraceOn())
                    return;
                string str = "#Exception: " + GetFormatedString(message, formatArgs);
                TraceMe.CTrace_TracePrint(s_ModuleID, level, functionName, str);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prints the given exception.
        /// </summary>
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Name of Function</param>
        /// <param name="ex">Exception which should be traced</param>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            TraceException(level, functionName, ex.ToString());
        }
        #endregion

        #region Private methods

        /// <summary>
        /// This function returns the formated version of given message using the formatArgs
        /// </summary>
        /// <param name="message">Message that is ti be formatted</param>
        /// <param name="formatArgs">Array of format arguments</param>
        /// <returns>Returns the formated version of give message</returns>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string result;

            if (string.IsNullOrEmpty(message) == false)
            {
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        result = string.Format(message, formatArgs);
                    }
                    catch (System.FormatException e)
                    {
                        result = message + " <#TraceFormatException:" + e.Message + ">";
                    }
                }
                else
                {
                    result = message;
                }
            }
            else
            {
                result = "<Null Or Empty string passed as trace message>";
            }

            return result;
        }

        #endregion
    }
}
