using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// This is the primary means to support tracing in code. 
    /// A new class instance must be created for each block to be traced. 
    /// The class will trace module name/ID, module name/function name
    /// parameters, and time taken to execute. Note that the instance variable, 
    /// iTraceLevel, should bechanged to the required tracing level.
    /// Tracelevel_0(highest) to Tracelevel_4(lowest).
    /// </summary>
    /// <example>
    ///   Sample:
    ///if (true)
    ///{
    ///    // We need to generate a unique identifier for this module
    ///    Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TR_SET_MODULE("TallalorStudyTrack");
    ///    // the variable level represent the level of the trace entry , which can range from 0 to 4
    ///    //  level = 0 is always printed when tracing is on
    ///    // level =4  will be printed only when trace level set is 4.
    ///    // Please note that the call to following function will do nothing unless NTraceFlag is set(use ctrl + T in TraceWatcher to set Trace Flags)
    ///    Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(0, "myFuncIncreaseClickCount");
       
    ///    // give a print out or two in the function if needed
    ///    // this call will do nothing if not trace ON is not turned on and if NTraceFlags is not set to 0x01(Trace on and any)
    ///    string sMsgToTrace = string.Format ("m_nClickCount = {0}", m_nClickCount);
    ///    Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(0, "myFuncIncreaseClickCount()", sMsgToTrace);
        
       
    ///    // need to let the TraceMe class know when we are leaving this function scope
    ///    // which will reduce number of calls to trace method
    ///    Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(0,"myFuncIncreaseClickCount");
    /// }
    /// </example>
    internal class TraceMe
    {
        /// <summary>
        /// int.MinValue marks "no module registered"; every trace method checks for it and returns
        /// without calling the native library.
        /// </summary>
        private static int s_ModuleID = int.MinValue;
        
        #region App Functions
        /// <summary>
        /// Any app that wish to use the tracing mechanism calls TR_SET_MODULE to obtain
        /// a unique identifier for the app.  This method should be called from a static 
        /// context to obtain an identifier for a particular application.
        /// </summary>
        /// <param name="traceKey">
        /// String used to represent a unique module that wishes to access it's private 
        /// resource information in a consistent manner.
        /// This uniquely identifies the module which provides the information
        /// </param>
        public static void TR_SET_MODULE(string traceKey)
        {
            // Any failure, whether a false return or an exception such as a missing or mismatched
            // DLL, resets the ID so that later trace calls do nothing instead of failing again.
            try
            {
                // The native library fills in the ID by reference; a false return means no ID was
                // issued.
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
                // Naming can fail after an ID was created; the ID is then dropped, so a module
                // with no name is never traced.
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
        /// Any app that wish to use the tracing mechanism trace a function entry
        /// Tag it with TraceLevel constant and use static method to indent the 
        /// trace message for each function entry.
        /// </summary>
        /// <param name="level">
        /// the variable level represent the level of the trace entry , which can range from 0 to 4.<br></br>
        /// level = 0 is always printed when tracing is on<br></br>
        /// Please note that the call to following function will do nothing unless NTraceFlag is set(use ctrl + T in TraceWatcher to set Trace Flags)<br></br>
        /// </param>
        /// <param name="functionName"> Name of the Function to be traced</param>
        // The study data accessor hands its trace section in as an unsigned number; it traces as the same level.
        public static void Entry(uint level, string functionName) { Entry((int)level, functionName); }
        public static void Exit(uint level, string functionName) { Exit((int)level, functionName); }
        public static void TracePrint(uint level, string functionName, string message) { TracePrint((int)level, functionName, message); }

        public static void Entry(int level,string functionName)
        {
            // Returns at once if no module is registered, so tracing costs nothing when
            // TR_SET_MODULE failed or was never called.
            if(s_ModuleID == int.MinValue)
                return;
            // Exceptions from the native call are swallowed so tracing can never break the caller.
            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pairs with Entry; pass the same level and function name so the entry and exit lines
        /// match in the trace output.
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
        /// Any app that wish to use the tracing mechanism trace a function entry
        /// Tag it with TraceLevel constant and use static method to indent the 
        /// trace message for each function entry.
        /// </summary>
        /// <param name="level">
        /// the variable level represent the level of the trace entry , which can range from 0 to 4.<br></br>
        /// level = 0 is always printed when tracing is on<br></br>
        /// Please note that the call to following function will do nothing unless NTraceFlag is set(use ctrl + T in TraceWatcher to set Trace Flags)<br></br>
        /// </param>
        /// <param name="functionName"> Name of the Function to be traced</param>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if(s_ModuleID == int.MinValue)
                return;
            try
            {
                // Asks the native library whether tracing is on before any message is built or
                // sent.
                if(!CTrace_IsTraceOn())
                    return;
                CTrace_TracePrint(s_ModuleID,level,functionName,message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Any app that wish to use the tracing mechanism trace a function entry
        /// Tag it with TraceLevel constant and use static method to indent the 
        /// trace message for each function entry.
        /// </summary>
        /// <param name="level">
        /// the variable level represent the level of the trace entry , which can range from 0 to 4.<br></br>
        /// level = 0 is always printed when tracing is on<br></br>
        /// Please note that the call to following function will do nothing unless NTraceFlag is set(use ctrl + T in TraceWatcher to set Trace Flags)<br></br>
        /// </param>
        /// <param name="functionName"> Name of the Function to be traced</param>
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                // The "#Info: " prefix marks the message kind in the shared output; Warning, Error
                // and Exception use the same pattern.
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Any app that wish to use the tracing mechanism trace a function entry
        /// Tag it with TraceLevel constant and use static method to indent the 
        /// trace message for each function entry.
        /// </summary>
        /// <param name="level">
        /// the variable level represent the level of the trace entry , which can range from 0 to 4.<br></br>
        /// level = 0 is always printed when tracing is on<br></br>
        /// Please note that the call to following function will do nothing unless NTraceFlag is set(use ctrl + T in TraceWatcher to set Trace Flags)<br></br>
        /// </param>
        /// <param name="functionName"> Name of the Function to be traced</param>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            // The formatting overloads check for an ID and for tracing before formatting, so the
            // string.Format cost falls only on messages that are sent.
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                // A bad format string does not throw here; GetFormatedString appends the error to
                // the raw message instead.
                string tracemsg = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, tracemsg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Any app that wish to use the tracing mechanism trace a function entry
        /// Tag it with TraceLevel constant and use static method to indent the 
        /// trace message for each function entry.
        /// </summary>
        /// <param name="level">
        /// the variable level represent the level of the trace entry , which can range from 0 to 4.<br></br>
        /// level = 0 is always printed when tracing is on<br></br>
        /// Please note that the call to following function will do nothing unless NTraceFlag is set(use ctrl + T in TraceWatcher to set Trace Flags)<br></br>
        /// </param>
        /// <param name="functionName"> Name of the Function to be traced</param>
        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;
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

        /// <summary>
        /// Any app that wish to use the tracing mechanism trace a function entry
        /// Tag it with TraceLevel constant and use static method to indent the 
        /// trace message for each function entry.
        /// </summary>
        /// <param name="level">
        /// the variable level represent the level of the trace entry , which can range from 0 to 4.<br></br>
        /// level = 0 is always printed when tracing is on<br></br>
        /// Please note that the call to following function will do nothing unless NTraceFlag is set(use ctrl + T in TraceWatcher to set Trace Flags)<br></br>
        /// </param>
        /// <param name="functionName"> Name of the Function to be traced</param>
        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                string tracemsg = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, tracemsg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Any app that wish to use the tracing mechanism trace a function entry
        /// Tag it with TraceLevel constant and use static method to indent the 
        /// trace message for each function entry.
        /// </summary>
        /// <param name="level">
        /// the variable level represent the level of the trace entry , which can range from 0 to 4.<br></br>
        /// level = 0 is always printed when tracing is on<br></br>
        /// Please note that the call to following function will do nothing unless NTraceFlag is set(use ctrl + T in TraceWatcher to set Trace Flags)<br></br>
        /// </param>
        /// <param name="functionName"> Name of the Function to be traced</param>
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                // Formats with the same rules as TraceInfo, for example "Count {0}" with 5 gives
                // "#Error: Count 5".
                string tracemsg = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, tracemsg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Any app that wish to use the tracing mechanism trace a function entry
        /// Tag it with TraceLevel constant and use static method to indent the 
        /// trace message for each function entry.
        /// </summary>
        /// <param name="level">
        /// the variable level represent the level of the trace entry , which can range from 0 to 4.<br></br>
        /// level = 0 is always printed when tracing is on<br></br>
        /// Please note that the call to following function will do nothing unless NTraceFlag is set(use ctrl + T in TraceWatcher to set Trace Flags)<br></br>
        /// </param>
        /// <param name="functionName"> Name of the Function to be traced</param>
        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;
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
        /// Any app that wish to use the tracing mechanism trace a function entry
        /// Tag it with TraceLevel constant and use static method to indent the 
        /// trace message for each function entry.
        /// </summary>
        /// <param name="level">
        /// the variable level represent the level of the trace entry , which can range from 0 to 4.<br></br>
        /// level = 0 is always printed when tracing is on<br></br>
        /// Please note that the call to following function will do nothing unless NTraceFlag is set(use ctrl + T in TraceWatcher to set Trace Flags)<br></br>
        /// </param>
        /// <param name="functionName"> Name of the Function to be traced</param>
         public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;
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
        /// Any app that wish to use the tracing mechanism trace a function entry
        /// Tag it with TraceLevel constant and use static method to indent the 
        /// trace message for each function entry.
        /// </summary>
        /// <param name="level">
        /// the variable level represent the level of the trace entry , which can range from 0 to 4.<br></br>
        /// level = 0 is always printed when tracing is on<br></br>
        /// Please note that the call to following function will do nothing unless NTraceFlag is set(use ctrl + T in TraceWatcher to set Trace Flags)<br></br>
        /// </param>
        /// <param name="functionName"> Name of the Function to be traced</param>
        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            // Any exception from formatting or the native call is caught below, so a trace call
            // never throws into the caller.
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (!CTrace_IsTraceOn())
                    return;
                string tracemsg = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, tracemsg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Any app that wish to use the tracing mechanism trace a function entry
        /// Tag it with TraceLevel constant and use static method to indent the 
        /// trace message for each function entry.
        /// </summary>
        /// <param name="level">
        /// the variable level represent the level of the trace entry , which can range from 0 to 4.<br></br>
        /// level = 0 is always printed when tracing is on<br></br>
        /// Please note that the call to following function will do nothing unless NTraceFlag is set(use ctrl + T in TraceWatcher to set Trace Flags)<br></br>
        /// </param>
        /// <param name="functionName"> Name of the Function to be traced</param>
        public static void TraceException(int level, string functionName, System.Exception ex)
        {
            // Checked here as well so ex.ToString() is not built when no module is registered; a
            // null ex throws NullReferenceException, since this call has no try block.
            if (s_ModuleID == int.MinValue)
                return;
            // ex.ToString() includes the type, message and stack trace, so the full trace is
            // logged with the "#Exception: " prefix.
            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// A null or empty message always becomes a fixed placeholder, so the native call never
        /// receives null text.
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            if (!string.IsNullOrEmpty(message))
            {
                string tracemsg;
                // With no arguments the message is used as is, so braces in it are never read as
                // format items.
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        // For example "{0} of {1}" with 3 and 7 gives "3 of 7"; a format item
                        // index past the argument count raises FormatException.
                        tracemsg = string.Format(message, formatArgs);
                    }
                    catch (System.FormatException ex)
                    {
                        // The raw message is kept and the format error is appended, for example
                        // "Bad {x} <#TraceFormatException:...>", so the text is not lost.
                        tracemsg = message + " <#TraceFormatException:" + ex.Message + ">";
                    }
                }
                else
                    tracemsg = message;
                return tracemsg;
            }
            else
            {
                return "<Null Or Empty string passed as trace message>";
            }
        }
        #endregion

        #region Dll Functions
        /// <summary>
        /// Entry points use mangled C++ names with the Cdecl convention; each string must match the
        /// export of ctrace01.dll exactly or the call fails with EntryPointNotFoundException.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet=CharSet.Unicode,CallingConvention=CallingConvention.Cdecl)]
        static extern bool CTrace_Entry(int lModuleId, int level, string funcName);

        /// <summary>
        /// Strings go as UTF-16, which matches the wide character pointer parameters in the mangled
        /// names.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet=CharSet.Unicode,CallingConvention=CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_CreateModuleId(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet=CharSet.Unicode,CallingConvention=CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_SetNameOfModule(int lModuleId, string newVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet=CharSet.Unicode,CallingConvention=CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool CTrace_IsTraceOn();

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet=CharSet.Unicode,CallingConvention=CallingConvention.Cdecl)]
        static extern bool CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet=CharSet.Unicode,CallingConvention=CallingConvention.Cdecl)]
        static extern bool CTrace_GetTraceFlag(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet=CharSet.Unicode,CallingConvention=CallingConvention.Cdecl)]
        static extern bool CTrace_GetIndent(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet=CharSet.Unicode,CallingConvention=CallingConvention.Cdecl)]
        static extern bool CTrace_Exit(int lModuleId, int level,string funcName);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet=CharSet.Unicode,CallingConvention=CallingConvention.Cdecl)]
        static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);
        #endregion
    }
}
