using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;
using System.Diagnostics.SymbolStore;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>
    /// Class for integrating Trace Support in Managed Code For Agilent Voyager.
    ///    <c>TraceMe</c> must initialized by calling its static function <c>TR_SET_MODULE("TraceKey")</c>.
    ///    This function associates a trace key to the class.
    ///    Each class file exposing trace functionality must ideally have an initialization like this:
    ///    A good practice is to have the Intialization like this in the constructor of the class.
    ///    In addition to that the developer should also call static Enter and Exit functions to check the nesting
    ///    of trace messages
    /// </summary>
    ///  <example>
    ///    It can be done in a constructor or a suitable member function using the statement
    ///    <code>
    ///    public RandomClass() 
    ///    {
    ///       TraceMe.TR_SET_MODULE("AgtVoyRandomClass"); 
    ///       TraceMe.Entry(3, "RandomClass::RandomClass");
    ///       //Do some work here
    ///       TraceMe.Exit(3, "Exiting RandomClass::RandomClass");
    ///    }
    ///    </code>
    ///   In the above example the <c>TraceKey</c> is "AgtVoyRandomClass". 
    /// </example>
    internal class TraceMe
    {
        // Private variables to determine if the trace is enabled

        #region Members

        // This module id is created by global function CTrace_CreateModuleId and is associated with the "TraceKey"
        private static int s_ModuleID = Int32.MinValue;

        // Trace levels the viewer's calls are traced at, from the outermost (every user action) to the innermost details.
        public const int TL_All = 1;
        public const int TL_Calls = 2;
        public const int TL_Funnel = 3;
        public const int TL_Details = 4;

        #endregion

        // Import the necessary functions from the trace DLL

        #region Win32 functions

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern private Boolean CTrace_Entry(int lModuleId, int level, string funcName);

        /// <summary>
        /// These entry points are C++ decorated names with Cdecl, so they bind only to the exact
        /// exported signatures; changing any parameter type means changing the name as well.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern private Boolean CTrace_CreateModuleId(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern private Boolean CTrace_SetNameOfModule(int lModuleId, string newVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern private Boolean CTrace_IsTraceOn();

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern private Boolean CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern private Boolean CTrace_GetTraceFlag(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern private Boolean CTrace_GetIndent(ref int pVal);

        // function to Exit a function
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern private Boolean CTrace_Exit(int lModuleId, int level, string funcName);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static extern private Boolean CTrace_GetNameOfModule(int lModuleId, ref string pVal);

        #endregion

        #region Public Functions

        /// <summary>
        /// Set the trace key for tracing
        /// </summary>
        /// <param name="traceKey">String Key for Tracing</param>
        static public void TR_SET_MODULE(string traceKey)
        {
            // Any failure, whether a false return or an exception such as DllNotFoundException
            // when ctrace01.dll is missing, sets the sentinel. Tracing is then turned off silently
            // and the application keeps running.
            try
            {
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = Int32.MinValue;
                    return;
                }

                // A module id is used only once its name has been registered; if the name step
                // fails, the id is thrown away.
                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    s_ModuleID = Int32.MinValue;
                    return;
                }
            }
            catch
            {
                // Trace Failure due to any exception need not terminate the main application.
                s_ModuleID = Int32.MinValue;
                return;
            }
        }

        /// <summary>
        /// Logs the entry point of a function
        /// </summary>
        /// <param name="level">Trace level</param>
        /// <param name="functionName">Fully qualified function name</param>
        static public void Entry(int level, string functionName)
        {
            // Entry and Exit do not check CTrace_IsTraceOn, unlike the print methods below; any
            // filtering of these two calls is left to the native library.
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }
            try
            {
                // Log Entry Message
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
                // Trace Failure due to any exception need not terminate the function.
            }
        }

        /// <summary>
        /// Logs the exit point of a function
        /// </summary>
        /// <param name="level">Trace level</param>
        /// <param name="functionName">Fully qualified function name</param>
        static public void Exit(int level, string functionName)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                // Log Exit Message
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch
            {
                // Trace Failure due to any exception need not terminate the function.
            }
        }

        /// <summary>
        /// Logs anything within a function - depends upon the level setting
        /// </summary>
        /// <param name="level">Trace level</param>
        /// <param name="functionName">Fully qualified function name</param>
        /// <param name="message">Message to be traced out</param>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        static public void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                // The native trace-on check runs before any string is built, so formatting costs
                // nothing while tracing is off.
                if (!CTrace_IsTraceOn())
                {
                    return;
                }
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
                // Trace Failure due to any exception need not terminate the function.
            }
        }

        /// <summary>
        /// Logs the info within a function - depends upon the level setting
        /// </summary>
        /// <param name="level">Trace level</param>
        /// <param name="functionName">Fully qualified function name</param>
        /// <param name="message">Message to be traced out</param>
        static public void TraceInfo(int level, string functionName, string message)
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

                string strOut = "#Info: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, strOut);
            }
            catch
            {
                // Trace Failure due to any exception need not terminate the function.
            }
        }

        /// <summary>
        /// Logs the info within a function - depends upon the level setting
        /// </summary>
        /// <param name="level">Trace level</param>
        /// <param name="functionName">Fully qualified function name</param>
        /// <param name="message">Message to be traced out</param>
        /// <param name="formatArgs">Arguments for formatting the message</param>
        static public void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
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

                string strOut = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, strOut);
            }
            catch
            {
                // Trace Failure due to any exception need not terminate the function.
            }
        }

        /// <summary>
        /// Logs the Warning within a function - depends upon the level setting
        /// </summary>
        /// <param name="level">Trace level</param>
        /// <param name="functionName">Fully qualified function name</param>
        /// <param name="message">Message to be traced out</param>
        static public void TraceWarning(int level, string functionName, string message)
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

                string strOut = "#Warning: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, strOut);
            }
            catch
            {
                // Trace Failure due to any exception need not terminate the function.
            }
        }

        /// <summary>
        /// Logs the Warning within a function - depends upon the level setting
        /// </summary>
        /// <param name="level">Trace level</param>
        /// <param name="functionName">Fully qualified function name</param>
        /// <param name="message">Message to be traced out</param>
        /// <param name="formatArgs">Arguments for formatting the message</param>
        static public void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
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

                string strOut = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, strOut);
            }
            catch
            {
                // Trace Failure due to any exception need not terminate the function.
            }
        }

        /// <summary>
        /// Logs the error within a function - depends upon the level setting
        /// </summary>
        /// <param name="level">Trace level</param>
        /// <param name="functionName">Fully qualified function name</param>
        /// <param name="message">Message to be traced out</param>
        /// <param name="formatArgs">Arguments for formatting the message</param>
        static public void TraceError(int level, string functionName, string message, params object[] formatArgs)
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

                string strOut = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, strOut);
            }
            catch
            {
                // Trace Failure due to any exception need not terminate the function.
            }
        }

        /// <summary>
        /// Logs the error within a function - depends upon the level setting
        /// </summary>
        /// <param name="level">Trace level</param>
        /// <param name="functionName">Fully qualified function name</param>
        /// <param name="message">Message to be traced out</param>
        static public void TraceError(int level, string functionName, string message)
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

                string strOut = "#Error: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, strOut);
            }
            catch
            {
                // Trace Failure due to any exception need not terminate the function.
            }
        }

        /// <summary>
        /// Logs the exception within a function - depends upon the level setting
        /// </summary>
        /// <param name="level">Trace level</param>
        /// <param name="functionName">Fully qualified function name</param>
        /// <param name="message">Message to be traced out</param>
        static public void TraceException(int level, string functionName, string message)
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

                string strOut = "#Exception: " + message;
                CTrace_TracePrint(s_ModuleID, level, functionName, strOut);
            }
            catch
            {
                // Trace Failure due to any exception need not terminate the function.
            }
        }

        /// <summary>
        /// Logs the exception within a function - depends upon the level setting
        /// </summary>
        /// <param name="level">Trace level</param>
        /// <param name="functionName">Fully qualified function name</param>
        /// <param name="message">Message to be traced out</param>
        /// <param name="formatArgs">Arguments for formatting the message</param>
        static public void TraceException(int level, string functionName, string message, params object[] formatArgs)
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
                string strOut = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, strOut);
            }
            catch
            {
                // Trace Failure due to any exception need not terminate the function.
            }
        }

        /// <summary>
        /// Logs the exception within a function - depends upon the level setting
        /// </summary>
        /// <param name="level">Trace level</param>
        /// <param name="functionName">Fully qualified function name</param>
        /// <param name="ex">Exception object</param>
        static public void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }
            // ex.ToString() carries the type, message and stack trace. A null ex throws
            // NullReferenceException here, outside any try block.
            TraceException(level, functionName, ex.ToString());
        }
        #endregion



        #region Private Helper Functions
        /// <summary>
        /// Never throws for a bad format. A null or empty message becomes a placeholder text. A
        /// format error keeps the raw message and adds the error text, so {0} with no arguments is
        /// traced unformatted.
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string strOut;

            if (!String.IsNullOrEmpty(message))
            {
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        // Only FormatException is caught here; any other exception goes to the
                        // catch block in the caller, and that trace line is then dropped.
                        strOut = String.Format(message, formatArgs);
                    }
                    catch (FormatException formatException)
                    {
                        // Got exception in format, log exception message as part of trace message.
                        strOut = message + " <#TraceFormatException:" + formatException.Message + ">";
                    }
                }
                else
                {
                    strOut = message;
                }
            }
            else
            {
                strOut = "<Null Or Empty string passed as trace message>";
            }

            return strOut;
        }

        #endregion
    }
}
