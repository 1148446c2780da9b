using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Trace Functions for tracing on any computer with or without dependency on TallalorVoyTraceCS.DLL
    /// </summary>
    internal class TraceMe
    {
        #region Private Dll Imports
        /// <summary>
        /// Import CTrace_Entry
        /// </summary>
        /// <param name="lModuleId"></param>
        /// <param name="level"></param>
        /// <param name="funcName"></param>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Entry(int lModuleId, int level, string funcName);

        /// <summary>
        /// Import CreateModuleId
        /// </summary>
        /// <param name="pVal"></param>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(ref int pVal);

        /// <summary>
        /// Import CTrace_SetNameOfModule
        /// </summary>
        /// <param name="lModuleId"></param>
        /// <param name="newVal"></param>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(int lModuleId, string newVal);

        /// <summary>
        /// Import ctrace01.dll!CTrace_IsTraceOn
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_IsTraceOn();

        /// <summary>
        /// Import ctrace01.dll!CTrace_TracePrint
        /// </summary>
        /// <param name="lModuleId"></param>
        /// <param name="level"></param>
        /// <param name="funcName"></param>
        /// <param name="strToTrace"></param>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace);

        /// <summary>
        /// Import ctrace01.dll!CTrace_GetTraceFlag
        /// </summary>
        /// <param name="pVal"></param>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetTraceFlag(ref int pVal);

        /// <summary>
        /// Import ctrace01.dll!CTrace_GetIndent
        /// </summary>
        /// <param name="pVal"></param>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetIndent(ref int pVal);

        /// <summary>
        /// Import CTrace_Exit
        /// </summary>
        /// <param name="lModuleId"></param>
        /// <param name="level"></param>
        /// <param name="funcName"></param>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Exit(int lModuleId, int level, string funcName);

        /// <summary>
        /// Import ctrace01.dll!CTrace_GetNameOfModule function
        /// </summary>
        /// <param name="lModuleId"></param>
        /// <param name="pVal"></param>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);
        #endregion

        #region Private Member Variables
        /// <summary>
        /// static Member variable for Module ID
        /// </summary>
        static private int s_ModuleID = int.MinValue;
        #endregion

        #region Public Member Functions
        /// <summary>
        /// Function to Set the Module ID
        /// </summary>
        /// <param name="traceKey">Name of module</param>
        static public void TR_SET_MODULE(string traceKey)
        {
            // The module id stays int.MinValue unless both native calls succeed, and every other
            // trace method checks that sentinel first, so a partial registration disables tracing
            // instead of writing under an unnamed id.
            try
            {
                // Any failure here, including a missing ctrace01.dll or entry point surfacing as
                // an exception, is caught below so the host runs without tracing.
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }

                // A module id that was created but could not be named is discarded by resetting to
                // the sentinel.
                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
            }
            catch
            {
                // A bare catch also covers DllNotFoundException and EntryPointNotFoundException
                // from the first call into the native library.
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Function to give the entry point of function.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        static public void Entry(int level, string functionName)
        {
            // Skips the native call entirely when TR_SET_MODULE never ran or failed, so no
            // exception is thrown and swallowed on every call.
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // The returned bool is ignored; tracing failures never reach the caller.
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Function to give the exit point of function
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        static public void Exit(int level, string functionName)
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
        /// Function to give the inforamtion of function of function parameters
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        [System.Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
        static public void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // Checked per call so messages are not built or passed to the native side while
                // tracing is switched off.
                if (!CTrace_IsTraceOn())
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// TraceInfo
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        static public void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                // The prefix marks the message kind because all kinds go through the same native
                // print call; a null message becomes just the prefix.
                string infoToBeTraced = "#Info: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, infoToBeTraced);

            }
            catch
            {
            }
        }

        /// <summary>
        /// TraceInfo with information and argument
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// <param name="formatArgs"></param>
        static public void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                // Formatting happens only after the trace-on check, so format arguments cost
                // nothing while tracing is off.
                string messageFormat = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, messageFormat);

            }
            catch
            {
            }

        }

        /// <summary>
        /// TraceWarning provided only information
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        static public void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string warningMessage = "#Warning: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, warningMessage);
            }
            catch
            {
            }
        }
        /// <summary>
        /// TraceWaring with information and argument
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// <param name="formatArgs"></param>
        static public void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string warningMessage = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, warningMessage);
            }
            catch
            {
            }
        }

        /// <summary>
        /// TraceError with information and argument
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// <param name="formatArgs"></param>
        static public void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string error = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, error);
            }
            catch
            {
            }
        }

        /// <summary>
        /// TraceError provide only information.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        static public void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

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

        /// <summary>
        /// TraceException with Message
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        static public void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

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


        /// <summary>
        /// TraceException with message and Argument
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// <param name="formatArgs"></param>
        static public void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                    return;

                string exception = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, exception);
            }
            catch
            {
            }
        }

        /// <summary>
        /// TraceException with Exception
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="ex"></param>
        static public void TraceException(int level, string functionName, System.Exception ex)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            // ex.ToString() includes the type, message and stack trace; a null ex throws
            // NullReferenceException here, outside any catch, unless the sentinel check has
            // already returned.
            TraceException(level, functionName, ex.ToString());
        }
        #endregion

        #region Private Member Functions
        /// <summary>
        /// Private member function for GetFormatString
        /// </summary>
        /// <param name="message"></param>
        /// <param name="formatArgs"></param>
        /// <returns></returns>
        static private string GetFormatedString(string message, params object[] formatArgs)
        {
            string messageFormat;
            // A null or empty message is replaced by a fixed placeholder, so the trace still shows
            // that a call was made.
            if (!string.IsNullOrEmpty(message))
            {
                //if any parameter passed. then only apply string format else ignore
                if ((formatArgs != null) && (formatArgs.Length > 0))
                {
                    // Placeholders are expanded only when arguments are given, so a message
                    // holding literal braces and no arguments passes through unchanged.
                    try
                    {
                        messageFormat = string.Format(message, formatArgs);
                    }
                    catch (System.FormatException e)
                    {
                        // A bad format string keeps the raw message plus the error text instead of
                        // dropping the trace, e.g. "Value {1}" with one argument yields "Value {1}
                        // <#TraceFormatException:...>".
                        messageFormat = message + " <#TraceFormatException:" + e.Message + ">";
                    }
                }
                else
                {
                    messageFormat = message;
                }
            }
            else
            {
                messageFormat = "<Null Or Empty string passed as trace message>";
            }

            return messageFormat;
        }
        #endregion
    }
}
