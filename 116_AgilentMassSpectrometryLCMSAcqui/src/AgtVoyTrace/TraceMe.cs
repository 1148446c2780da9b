using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
	/// <summary>
	/// This is a static wrapper over the native trace library. Every public method returns silently
	/// when tracing is not set up or a native call throws, so tracing never stops the caller.
	/// </summary>
	internal class TraceMe
	{
        
        #region CT_DLLImports
        /// <summary>
        /// The entry points are decorated C++ names taken from the native export table. Their
        /// signatures and the Cdecl convention must match that export exactly, or the call fails to
        /// bind or corrupts the stack.
        /// </summary>
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        extern static private bool CTrace_CreateModuleId(ref int pVal); 
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        extern static private bool CTrace_SetNameOfModule(int lModuleId, string newVal); 
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        extern static private bool CTrace_IsTraceOn(); 
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
        extern static private bool CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace); 
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        extern static private bool CTrace_GetTraceFlag(ref int pVal); 
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        extern static private bool CTrace_GetIndent(ref int pVal); 
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        extern static private bool CTrace_Exit(int lModuleId, int level, string funcName); 
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        extern static private bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);
        [DllImport(@"ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
        extern static private bool CTrace_Entry (int lModuleId, int level, string funcName);
        #endregion CT_DLLImports

        /// <summary>
        /// int.MinValue means "no module". Each trace method checks for it before calling into
        /// native code.
        /// </summary>
        static private int s_ModuleID = int.MinValue;

		public TraceMe()
		{

		}

        /// <summary>
        /// Static Method that sets up Trace. This method MUST be the first call to ANY of the 
        /// other TraceMethods presented in this class since it sets up the trace module
        /// </summary>
        /// <param name="traceKey">Key that will appear in the Trace window</param>
        static public void TR_SET_MODULE(string traceKey) 
        {
            try 
            {
                // A false return is treated as failure. The ID is reset to the sentinel, because
                // the native call may have written a partial value into it.
                bool rtnCode = CTrace_CreateModuleId(ref s_ModuleID);
                if (rtnCode == false)
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
                // A module that was created but has no name is disabled as well, so trace lines
                // never show up without a key.
                rtnCode = CTrace_SetNameOfModule(s_ModuleID, traceKey);
                if (rtnCode == false)
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
            }
            catch (Exception)
            {
                //If this fails, Trace don't happen
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Print the given Entry message if its tracing level is lower than the 
        /// trace LEVEL that has been set via Trace Dialog
        /// </summary>
        /// <param name="functionName"></param>
        static public void Entry(int level, string functionName) 
        { 
            // This check runs before the try block. Without TR_SET_MODULE, no native call is ever
            // made.
            if(s_ModuleID == int.MinValue)
            	return;
            try 
            {
                // Unlike the print methods, Entry and Exit do not check CTrace_IsTraceOn. The
                // level filtering is left to the native side.
                CTrace_Entry(s_ModuleID, level, functionName); 
            }
            catch (Exception)
            {
                //If this fails, Trace don't happen
                return;
            }
        }

        /// <summary>
        /// Print the given Exit message if its tracing level is lower than the 
        /// trace LEVEL that has been set via Trace Dialog
        /// </summary>
        /// <param name="functionName"></param>
        static public void Exit(int level, string functionName) 
        {
            if(s_ModuleID == int.MinValue)
                return;
            try 
            {
                CTrace_Exit(s_ModuleID, level, functionName); 
            }
            catch (Exception)
            {
                //If this fails, Trace don't happen
                return;
            }
        }

        /// <summary>
        /// Print the given message if its tracing level is lower than the 
        /// trace LEVEL that has been set via Trace Dialog.
        /// This method can be replaced by TraceInfo, TraceWarning, TraceError or TraceException
        /// These new methods extends TracePrint (which just prints message) by allowing you to
        /// select message type (Info, Warn, Error, Exception) and also support simple string formatting.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        static public void TracePrint(int level, string functionName, string message) 
        {
            if(s_ModuleID == int.MinValue)
                return;
            try 
            {
                // Checking whether the window is open first skips the native print call and any
                // string work when nobody is watching.
                if(CTrace_IsTraceOn() == false)
                    return; //Trace window is not open - so don't waste time printing messages
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch (Exception)
            {
                //If this fails, Trace don't happen
                return;
            }
        }

        /// <summary>
        /// Print the given message if its tracing level is lower than the 
        /// trace LEVEL that has been set via Trace Dialog.
        /// This method extends TracePrint (which just logs message) by prepending 'Info' before printing message.
        /// </summary>
        /// <param name="level">Trace Level - Can be anything above 100 or so</param>
        /// <param name="functionName">Function Name to show up in Trace window</param>
        /// <param name="message">Info message to be logged in Trace window</param>
        static public void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                //Trace window is not open - so don't waste time printing messages
                if (CTrace_IsTraceOn() == false)
                    return; 

                // The "#Info: " prefix, and the "#Warning:", "#Error:" and "#Exception:" prefixes
                // in the other methods, tag the message type in the shared output.
                string msg = "#Info: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch (Exception)
            {
                //If this fails, Trace don't happen
                return;
            }
        }

        /// <summary>
        /// Print the given formatted message if its tracing level is lower than the 
        /// trace LEVEL that has been set via Trace Dialog.
        /// This method extends TracePrint (which just logs message) by prepending 'Info' before printing message.
        /// </summary>
        /// <param name="level">Trace Level - Can be anything above 100 or so</param>
        /// <param name="functionName">Function Name to show up in Trace window</param>
        /// <param name="message">Info message to be logged in Trace window</param>
        static public void TraceInfo(int level, string functionName, string message, params Object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (CTrace_IsTraceOn() == false)
                    return; //Trace window is not open - so don't waste time printing messages

                // Formatting runs only after the IsTraceOn check, so the cost of string.Format is
                // paid only when the trace window is open.
                string formattedMsg = GetFormatedString(message, formatArgs);

                string msg = "#Info: " + formattedMsg;
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch (Exception)
            {
                //If this fails, Trace don't happen
                return;
            }
        }

        /// <summary>
        /// Print the given message if its tracing level is lower than the 
        /// trace LEVEL that has been set via Trace Dialog.
        /// This method extends TracePrint (which just logs message) by prepending 'Warning' before printing message.
        /// </summary>
        /// <param name="level">Trace Level - Can be anything above 100 or so</param>
        /// <param name="functionName">Function Name to show up in Trace window</param>
        /// <param name="message">Warning message to be logged in Trace window</param>
        static public void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (CTrace_IsTraceOn() == false)
                    return; //Trace window is not open - so don't waste time printing messages

                string msg = "#Warning: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch (Exception)
            {
                //If this fails, Trace don't happen
                return;
            }
        }

        /// <summary>
        /// Print the given formatted message if its tracing level is lower than the 
        /// trace LEVEL that has been set via Trace Dialog.
        /// This method extends TracePrint (which just logs message) by prepending 'Warning' before printing message.
        /// </summary>
        /// <param name="level">Trace Level - Can be anything above 100 or so</param>
        /// <param name="functionName">Function Name to show up in Trace window</param>
        /// <param name="message">Warning message to be logged in Trace window</param>
        static public void TraceWarning(int level, string functionName, string message, params Object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (CTrace_IsTraceOn() == false)
                    return; //Trace window is not open - so don't waste time printing messages

                string formattedMsg = GetFormatedString(message, formatArgs);

                string msg = "#Warning: " + formattedMsg;
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch (Exception)
            {
                //If this fails, Trace don't happen
                return;
            }
        }

        /// <summary>
        /// Print the given formatted message if its tracing level is lower than the 
        /// trace LEVEL that has been set via Trace Dialog.
        /// This method extends TracePrint (which just logs message) by prepending 'Error' before printing message.
        /// </summary>
        /// <param name="level">Trace Level - Can be anything above 100 or so</param>
        /// <param name="functionName">Function Name to show up in Trace window</param>
        /// <param name="message">Error message to be logged in Trace window</param>
        static public void TraceError(int level, string functionName, string message, params Object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (CTrace_IsTraceOn() == false)
                    return; //Trace window is not open - so don't waste time printing messages

                string formattedMsg = GetFormatedString(message, formatArgs);

                string msg = "#Error: " + formattedMsg;
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch (Exception)
            {
                //If this fails, Trace don't happen
                return;
            }
        }

        /// <summary>
        /// Print the given message if its tracing level is lower than the 
        /// trace LEVEL that has been set via Trace Dialog.
        /// This method extends TracePrint (which just logs message) by prepending 'Error' before printing message.
        /// </summary>
        /// <param name="level">Trace Level - Can be anything above 100 or so</param>
        /// <param name="functionName">Function Name to show up in Trace window</param>
        /// <param name="message">Information message to be logged in Trace</param>
        static public void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (CTrace_IsTraceOn() == false)
                    return; //Trace window is not open - so don't waste time printing messages

                string msg = "#Error: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch (Exception)
            {
                //If this fails, Trace don't happen
                return;
            }
        }

        /// <summary>
        /// Print the given message if its tracing level is lower than the 
        /// trace LEVEL that has been set via Trace Dialog.
        /// This method extends TracePrint (which just logs message) by prepending 'Exception' before printing message.
        /// </summary>
        /// <param name="level">Trace Level - Can be anything above 100 or so</param>
        /// <param name="functionName">Function Name to show up in Trace window</param>
        /// <param name="message">Exception message to be logged in Trace window</param>
        static public void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (CTrace_IsTraceOn() == false)
                    return; //Trace window is not open - so don't waste time printing messages

                string msg = "#Exception: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch (Exception)
            {
                //If this fails, Trace don't happen
                return;
            }
        }

        /// <summary>
        /// Print the given formatted message if its tracing level is lower than the 
        /// trace LEVEL that has been set via Trace Dialog.
        /// This method extends TracePrint (which just logs message) by prepending 'Exception' before printing message.
        /// </summary>
        /// <param name="level">Trace Level - Can be anything above 100 or so</param>
        /// <param name="functionName">Function Name to show up in Trace window</param>
        /// <param name="message">Exception message to be logged in Trace window</param>
        static public void TraceException(int level, string functionName, string message, params Object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
                return;
            try
            {
                if (CTrace_IsTraceOn() == false)
                    return; //Trace window is not open - so don't waste time printing messages

                string formattedMsg = GetFormatedString(message, formatArgs);

                string msg = "#Exception: " + formattedMsg;
                CTrace_TracePrint(s_ModuleID, level, functionName, msg);
            }
            catch (Exception)
            {
                //If this fails, Trace don't happen
                return;
            }
        }

        /// <summary>
        /// Print the given Exception's ToString() if its tracing level is lower than the 
        /// trace LEVEL that has been set via Trace Dialog.
        /// This method extends all the traceException(...)/traceError(...)/traceInfo(...)/traceWarning(...) 
        /// by prepending exception type before printing exception message details including stack trace and inner exception traces if any.
        /// </summary>
        static public void TraceException(int level, string functionName, System.Exception ex)
        {
            if (s_ModuleID == int.MinValue)
                return;

            // The exception's ToString carries the type, message, stack trace and inner
            // exceptions. It is routed through the string overload, so the same checks apply. A
            // null ex throws here, outside any try block.
            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// Helper method to get the string formatted based on the given format and arguments.
        /// Allows to format the string using the the given Format e.g., Hex.
        /// NOTE: If the formatting fails then formatted string contains unformatted message with extra message
        /// indicating formatting exception and the reason.
        /// </summary>
        /// <param name="message">String to format</param>
        /// <param name="formatArgs">format and string arguments</param>
        /// <returns>formatted string</returns>
        private static string GetFormatedString(string message, params Object[] formatArgs)
        {
            string finalStr;
            // A null or empty message is replaced with a placeholder, so the trace line is never
            // blank.
            if (!string.IsNullOrEmpty(message))
            {
                // With no arguments the message is passed through unformatted. Literal braces such
                // as "{x}" are therefore safe only when there are no arguments.
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    // Only FormatException is caught. For example, ("a {1}", 5) yields "a {1}
                    // <#TraceFormatException:...>" rather than losing the line. Other exceptions
                    // go up to the caller's catch.
                    try { finalStr = string.Format(message, formatArgs); }
                    catch (System.FormatException fe) 
                    { 
                        finalStr = message + " <#TraceFormatException:" + fe.Message + ">"; 
                    }
                }
                else
                    finalStr = message;
            }
            else
            {
                //Somebody passed null or empty string as message. 
                finalStr = "<Null Or Empty string passed as trace message>";
            }
            return finalStr;
        }
    }
}
