using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Static wrapper over the native trace library; every public method turns into a no-op until
    /// TR_SET_MODULE has obtained a module id, and no failure inside the native calls is allowed to
    /// reach the caller.
    /// </summary>
    internal class TraceMe
    {
        #region Member variables

        /// <summary>
        /// Int32.MinValue is the "no module" sentinel tested at the top of every trace method; it
        /// is restored whenever registration fails so later calls stay silent instead of using a
        /// half-made id.
        /// </summary>
        static int s_ModuleID = Int32.MinValue;

        /// <summary>Trace module name of the method loader.</summary>
        public static class Module
        {
            public const string MethodFile = "MethodFile";
        }

        /// <summary>Trace level of the loader's public entry points.</summary>
        public static class EntryPoint
        {
            public const int Interface = 1;
        }

        /// <summary>Trace levels of the loader's messages.</summary>
        public static class Severity
        {
            public const int Error = 1, Information = 3;
        }

        #endregion

        #region extrenal native function calls

        /// <summary>
        /// The entry points are decorated C++ names with cdecl, so the exact strings and calling
        /// convention must match the exported symbols; a mismatch only shows up at first call as
        /// EntryPointNotFoundException.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern bool CTrace_Entry(int lModuleId, int level, string funcName);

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

        #endregion

        #region Public static member functions

        #region Module ID

        /*-------------------------------------------------------------------------
CLASS    TraceMe
METHOD  TR_SET_MODULE
        Takes in the name of the module for which trace message are needed
         to be printed.
PARMS    traceKey, name of the module

RETURNS  None.

Return Codes - <None>
----------------------------------------------------------------------------*/
        public static void TR_SET_MODULE(string traceKey)
        {
            // A missing or incompatible native library throws here on first call; the catch turns
            // that into the sentinel so tracing is simply off.
            try
            {
                // The native call writes the id through the ref; on failure its content is
                // unknown, hence the sentinel reset.
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    System.Diagnostics.Debug.Assert(false);
                    s_ModuleID = Int32.MinValue;
                    return;
                }

                // An id with no name is treated as unusable, so naming failure also disables
                // tracing rather than tracing under an anonymous module.
                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    System.Diagnostics.Debug.Assert(false);
                    s_ModuleID = Int32.MinValue;
                    return;
                }
            }
            catch
            {
                s_ModuleID = Int32.MinValue;
            }
        }
        #endregion

        #region Entry and Exit message

        /*-------------------------------------------------------------------------
CLASS    TraceMe
METHOD  Entry
        To print an entry message. This method displays the fuction entered.
PARMS   level - required debug level
        functionName - Name of the function

RETURNS  None

Return Codes - <None>
----------------------------------------------------------------------------*/
        public static void Entry(int level, string functionName)
        {
            // Skipped before any native call, so an unregistered module never loads or calls into
            // the library.
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            // Exceptions from the native side are swallowed so tracing can never break the traced
            // code; debug builds still stop on the assert.
            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
                System.Diagnostics.Debug.Assert(false);
            }
        }

        /*-------------------------------------------------------------------------
CLASS    TraceMe
METHOD  Exit
        To print an exit message. This method displays the fuction exited.
PARMS   level - required debug level
        functionName - Name of the function

RETURNS  None

Return Codes - <None>
----------------------------------------------------------------------------*/
        public static void Exit(int level, string functionName)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }
            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch
            {
                System.Diagnostics.Debug.Assert(false);
            }
        }
        #endregion

        #region Tracing methods retaining for backward compatibility

        /*-------------------------------------------------------------------------
CLASS    TraceMe
METHOD  TracePrint
        Retaining this method for backward compatibility.
        This method prints only the infromation users needed to be traced .
PARMS   level - required debug level
        functionName - Name of the function
        message - Trace Message 

RETURNS  None

NOTES:  Retaining this method for backward compatibility instead use TraceInfo 
        or TraceError or TraceWarning or TraceException as per need.
        
Return Codes - <None>
----------------------------------------------------------------------------*/
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }
            try
            {
                // Checked before building the message, so formatting and string concatenation cost
                // nothing while tracing is off.
                if (!CTrace_IsTraceOn())
                {
                    return;
                }
                // The message goes out unprefixed, unlike TraceInfo, TraceWarning, TraceError and
                // TraceException, which mark their level in the text.
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
                System.Diagnostics.Debug.Assert(false);
            }
        }
        #endregion

        #region Information messages

        /*-------------------------------------------------------------------------
CLASS    TraceMe
METHOD  TraceInfo
        To print a Information level message. This method prints only the 
        infromation users are getting traced . 
PARMS   level - required debug level
        functionName - Name of the function
        message - Trace Message 

RETURNS  None

Return Codes - <None>
----------------------------------------------------------------------------*/
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }
            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                // The level is carried only as a text prefix; the native call gets the same
                // numeric level for every kind of message.
                string formattedMessage = "#Info: " + message;

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedMessage);
            }
            catch
            {
                System.Diagnostics.Debug.Assert(false);
            }
        }

        /*-------------------------------------------------------------------------
CLASS    TraceMe
METHOD  TraceInfo
        To print a Information level message. This method prints only the 
        infromation users are getting traced . 
PARMS   level - required debug level
        functionName - Name of the function
        message - Trace Message object array containing message arguments

RETURNS  None

Return Codes - <None>
----------------------------------------------------------------------------*/
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }
            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                // Formatting errors are absorbed inside GetFormatedString, so a bad format string
                // still produces a trace line.
                string formattedMessage = "#Info: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedMessage);
            }
            catch
            {
                System.Diagnostics.Debug.Assert(false);
            }
        }
        #endregion

        #region Warning messages

        /*-------------------------------------------------------------------------
CLASS    TraceMe
METHOD  TraceWarning
        To print a  Warning level message. This method prints only the 
        infromation users are getting traced . 
PARMS   level - required debug level
        functionName - Name of the function
        message - Trace Message 

RETURNS  None

Return Codes - <None>
----------------------------------------------------------------------------*/
        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }
            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                string formattedMessage = "#Warning: " + message;

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedMessage);
            }
            catch
            {
                System.Diagnostics.Debug.Assert(false);
            }
        }

        /*-------------------------------------------------------------------------
CLASS    TraceMe
METHOD  TraceWarning
        To print a Warning level message. This method prints only the 
        infromation users are getting traced . 
PARMS   level - required debug level
        functionName - Name of the function
        message - Trace Message object array containing message arguments

RETURNS  None

Return Codes - <None>
----------------------------------------------------------------------------*/
        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }
            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                string formattedMessage = "#Warning: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedMessage);
            }
            catch
            {
                System.Diagnostics.Debug.Assert(false);
            }
        }
        #endregion

        #region Error messages

        /*-------------------------------------------------------------------------
CLASS    TraceMe
METHOD  TraceError
        To print a Error level message. This method prints only the 
        infromation users are getting traced . 
PARMS   level - required debug level
        functionName - Name of the function
        message - Trace Message object array containing message arguments

RETURNS  None

Return Codes - <None>
----------------------------------------------------------------------------*/
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }
            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                string formattedMessage = "#Error: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedMessage);
            }
            catch
            {
                System.Diagnostics.Debug.Assert(false);
            }
        }

        /*-------------------------------------------------------------------------
CLASS    TraceMe
METHOD  TraceError
        To print a Error level message. This method prints only the 
        infromation users are getting traced . 
PARMS   level - required debug level
        functionName - Name of the function
        message - Trace Message 

RETURNS  None

Return Codes - <None>
----------------------------------------------------------------------------*/
        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }
            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                string formattedMessage = "#Error: " + message;

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedMessage);
            }
            catch
            {
                System.Diagnostics.Debug.Assert(false);
            }
        }
        #endregion

        #region Exception messages

        /*-------------------------------------------------------------------------
CLASS    TraceMe
METHOD  TraceException
        To print a Exception level message. This method prints only the 
        infromation users are getting traced . 
PARMS   level - required debug level
        functionName - Name of the function
        message - Trace Message 

RETURNS  None

Return Codes - <None>
----------------------------------------------------------------------------*/
        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }
            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                string formattedMessage = "#Exception: " + message;

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedMessage);
            }
            catch
            {
                System.Diagnostics.Debug.Assert(false);
            }
        }

        /*-------------------------------------------------------------------------
CLASS    TraceMe
METHOD  TraceException
        To print a Exception level message. This method prints only the 
        infromation users are getting traced . 
PARMS   level - required debug level
        functionName - Name of the function
        message - Trace Message 

RETURNS  None

Return Codes - <None>
----------------------------------------------------------------------------*/
        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }
            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                string formattedMessage = "#Exception: " + GetFormatedString(message, formatArgs);

                CTrace_TracePrint(s_ModuleID, level, functionName, formattedMessage);
            }
            catch
            {
                System.Diagnostics.Debug.Assert(false);
            }
        }

        /*-------------------------------------------------------------------------
CLASS    TraceMe
METHOD  TraceException
        To print a Exception level message. This method prints only the 
        infromation users are getting traced . 
PARMS   level - required debug level
        functionName - Name of the function
        ex - Exception object

RETURNS  None

Return Codes - <None>
----------------------------------------------------------------------------*/
        public static void TraceException(int level, string functionName, Exception ex)
        {
            // Checked here as well, so ex.ToString(), which can be costly for deep stacks, is
            // skipped when no module is registered.
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            // A null ex throws NullReferenceException here, outside any try block, so it reaches
            // the caller.
            TraceException(level, functionName, ex.ToString());
        }
        #endregion

        #endregion

        #region Private Helper Functions

        /*-------------------------------------------------------------------------
CLASS    TraceMe
METHOD  GetFormatedString
        To format the trace string with proper string message.
PARMS   message - Trace Message string
        formatArgs - arguments to be replaced in trace message.

RETURNS  String - Formatted trace message string.

Return Codes - <None>
----------------------------------------------------------------------------*/
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string formattedMessage;

            // A null or empty message is replaced by a fixed placeholder, so the trace always
            // shows that a call happened.
            if (!string.IsNullOrEmpty(message))
            {
                // With no arguments the message is used verbatim, so literal braces in it need no
                // escaping; with arguments, "{0} of {1}" and (3, 5) gives "3 of 5".
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        formattedMessage = string.Format(message, formatArgs);
                    }
                    catch (FormatException formatEx)
                    {
                        formattedMessage = message + " <#TraceFormatException:" + formatEx.Message + ">";
                    }
                }
                else
                {
                    formattedMessage = message;
                }
            }
            else
            {
                formattedMessage = "<Null Or Empty string passed as trace message>";
            }

            return formattedMessage;
        }

        #endregion
    }
}
