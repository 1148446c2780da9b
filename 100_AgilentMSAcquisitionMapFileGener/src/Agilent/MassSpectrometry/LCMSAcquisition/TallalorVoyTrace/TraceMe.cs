namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    using System.Runtime.InteropServices;
    using System;

    /// <summary>
    /// Wrapper for CTrace_dotNet.dll
    /// </summary>
    class TraceMe
    {
        #region Private Int Fields
        /// <summary>
        /// Module id for every native trace call. The value int.MinValue means tracing is not set
        /// up, and every public method checks for it first and returns without touching the native
        /// library.
        /// </summary>
        private static int s_ModuleID = int.MinValue;
        #endregion Private Int Fields

        #region Public Methods

        /// <summary>
        /// Public Static method TR_SET_MODULE
        /// </summary>
        public static void TR_SET_MODULE(string traceKey)
        {
            // Any failure here, including a missing native library or entry point, leaves tracing
            // turned off instead of throwing into the caller.
            try
            {
                // The native call writes the new id into the field through the reference, so the
                // field must be reset if this call or the naming step after it fails.
                if (!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    // Restores the disabled marker, because the native call may have written a
                    // partial value before reporting failure.
                    s_ModuleID = int.MinValue;
                    return;
                }

                // An unnamed module counts as a failure and turns tracing off, so entries are
                // never written under a module without a name.
                bool isSuccess = CTrace_SetNameOfModule(s_ModuleID, traceKey);
                if (!isSuccess)
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
            }
            catch
            {
                // Also covers the case where the id was created but naming threw, so every later
                // call finds the disabled marker.
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Public Static method Entry
        /// </summary>
        public static void Entry(int level, string functionName)
        {
            // Skips the native call when the module was never set up or setup failed, so this
            // method does nothing until TR_SET_MODULE succeeds.
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // The Boolean result of the native call is ignored, and exceptions are swallowed
                // so that tracing can never break the traced code.
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
                // Not much we can do here.
            }
        }

        /// <summary>
        /// Public Static method Exit
        /// </summary>
        public static void Exit(int level, string functionName)
        {
            // Same guard as Entry. Entry and exit calls should stay paired at the same level for
            // the trace to stay balanced.
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // The result is ignored and exceptions are swallowed, as in Entry.
                CTrace_Exit(s_ModuleID, level, functionName);
            }
            catch
            {
                // Not much we can do here.
            }
        }

        /// <summary>
        /// Obsolete method TracePrint
        /// </summary>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // Checks the global trace switch before the call so a message is only passed to
                // the native side while tracing is on.
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                // Passes the message unchanged with no severity prefix, unlike the Info, Warning,
                // Error and Exception methods.
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
                // Not much we can do here.
            }
        }

        /// <summary>
        /// Trace informational message with text message passed by calling function.
        /// </summary>
        /// <remarks>
        /// This method should be invoked by the function where the message to be traced is created.
        /// For message composed in function, that directly calls this method just use TraceInfo method.
        /// </remarks>
        /// <param name="level">
        ///     Trace verbose level, guideline for Trace verbose level values:
        ///         0 (for entry/exit of functions)
        ///         1 (for SetTraceName)
        ///         50 (for messages about upper-level info)
        ///         200 (for messages about each step, like method execute/plot)
        ///         999 (for informations are specially useful in debugging)
        /// </param>
        /// <param name="functionName">Name of the function where this>call is issued.</param>
        /// <param name="message">Informational message</param>
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // Checking the switch first means no prefixed string is built when tracing is off.
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                // The prefix tags severity in the shared trace output; the other methods use
                // Warning, Error and Exception prefixes in the same form.
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch
            {
                // Not much we can do here.
            }
        }

        /// <summary>
        /// Trace informational message with text message format built from passed in parameters.
        /// </summary>
        /// <remarks>
        /// This method should be invoked by the function where the message to be traced is created.
        /// For message composed in function, that directly calls this method just use TraceInfo method.
        /// </remarks>
        /// <param name="level">
        ///     Trace verbose level, guideline for Trace verbose level values:
        ///         0 (for entry/exit of functions)
        ///         1 (for SetTraceName)
        ///         50 (for messages about upper-level info)
        ///         200 (for messages about each step, like method execute/plot)
        ///         999 (for informations are specially useful in debugging)
        /// </param>
        /// <param name="functionName">Name of the function where this>call is issued.</param>
        /// <param name="message">Informational message</param>
        /// <param name="formatArgs">Parameters to be used while formatting the message.</param>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // Formatting comes after this check, so bad format strings cost nothing while
                // tracing is off.
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                // With no arguments the message is used as is, so braces in it are not treated as
                // placeholders. A bad format string is traced with an error note rather than
                // thrown.
                string messageToBeTraced = "#Info: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, messageToBeTraced);
            }
            catch
            {
                // Not much we can do here.
            }
        }

        /// <summary>
        /// Trace warning message with text message passed by calling function.
        /// </summary>
        /// <remarks>
        /// This method should be invoked by the function where the message to be traced is created.
        /// For message composed in function, that directly calls this method just use TraceInfo method.
        /// </remarks>
        /// <param name="level">
        ///     Trace verbose level, guideline for Trace verbose level values:
        ///         0 (for entry/exit of functions)
        ///         1 (for SetTraceName)
        ///         50 (for messages about upper-level info)
        ///         200 (for messages about each step, like method execute/plot)
        ///         999 (for informations are specially useful in debugging)
        /// </param>
        /// <param name="functionName">Name of the function where this>call is issued.</param>
        /// <param name="message">Warning message</param>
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

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch
            {
                // Not much we can do here.
            }
        }

        /// <summary>
        /// Trace warning message with text message format built from passed in parameters.
        /// </summary>
        /// <remarks>
        /// This method should be invoked by the function where the message to be traced is created.
        /// For message composed in function, that directly calls this method just use TraceInfo method.
        /// </remarks>
        /// <param name="level">
        ///     Trace verbose level, guideline for Trace verbose level values:
        ///         0 (for entry/exit of functions)
        ///         1 (for SetTraceName)
        ///         50 (for messages about upper-level info)
        ///         200 (for messages about each step, like method execute/plot)
        ///         999 (for informations are specially useful in debugging)
        /// </param>
        /// <param name="functionName">Name of the function where this>call is issued.</param>
        /// <param name="message">Warning message</param>
        /// <param name="formatArgs">Parameters to be used while formatting the message.</param>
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

                // Same formatting rules as the informational overload. Only the prefix differs.
                string messageToBeTraced = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, messageToBeTraced);
            }
            catch
            {
                // Not much we can do here.
            }
        }


        /// <summary>
        /// Trace error message with text message format built from passed in parameters.
        /// </summary>
        /// <remarks>
        /// This method should be invoked by the function where the message to be traced is created.
        /// For message composed in function, that directly calls this method just use TraceInfo method.
        /// </remarks>
        /// <param name="level">
        ///     Trace verbose level, guideline for Trace verbose level values:
        ///         0 (for entry/exit of functions)
        ///         1 (for SetTraceName)
        ///         50 (for messages about upper-level info)
        ///         200 (for messages about each step, like method execute/plot)
        ///         999 (for informations are specially useful in debugging)
        /// </param>
        /// <param name="functionName">Name of the function where this>call is issued.</param>
        /// <param name="message">Error message</param>
        /// <param name="formatArgs">Parameters to be used while formatting the message.</param>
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

                // Same formatting rules as the other formatted overloads.
                string messageToBeTraced = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, messageToBeTraced);
            }
            catch
            {
                // Not much we can do here.
            }
        }

        /// <summary>
        /// Trace error message with text message passed by calling function.
        /// </summary>
        /// <remarks>
        /// This method should be invoked by the function where the message to be traced is created.
        /// For message composed in function, that directly calls this method just use TraceInfo method.
        /// </remarks>
        /// <param name="level">
        ///     Trace verbose level, guideline for Trace verbose level values:
        ///         0 (for entry/exit of functions)
        ///         1 (for SetTraceName)
        ///         50 (for messages about upper-level info)
        ///         200 (for messages about each step, like method execute/plot)
        ///         999 (for informations are specially useful in debugging)
        /// </param>
        /// <param name="functionName">Name of the function where this>call is issued.</param>
        /// <param name="message">Error message</param>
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

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);
            }
            catch
            {
                // Not much we can do here.
            }
        }

        /// <summary>
        /// Trace exception message with text message passed by calling function.
        /// </summary>
        /// <remarks>
        /// This method should be invoked by the function where the message to be traced is created.
        /// For message composed in function, that directly calls this method just use TraceInfo method.
        /// </remarks>
        /// <param name="level">
        ///     Trace verbose level, guideline for Trace verbose level values:
        ///         0 (for entry/exit of functions)
        ///         1 (for SetTraceName)
        ///         50 (for messages about upper-level info)
        ///         200 (for messages about each step, like method execute/plot)
        ///         999 (for informations are specially useful in debugging)
        /// </param>
        /// <param name="functionName">Name of the function where this>call is issued.</param>
        /// <param name="message">Exception message to be traced.</param>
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


                // Passes the message unchanged, so braces are never interpreted in this overload.
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
            }
            catch
            {
                // Not much we can do here.
            }
        }

        /// <summary>
        /// Trace exception message with text message format built from passed in parameters.
        /// </summary>
        /// <remarks>
        /// This method should be invoked by the function where the message to be traced is created.
        /// For message composed in function, that directly calls this method just use TraceInfo method.
        /// </remarks>
        /// <param name="level">
        ///     Trace verbose level, guideline for Trace verbose level values:
        ///         0 (for entry/exit of functions)
        ///         1 (for SetTraceName)
        ///         50 (for messages about upper-level info)
        ///         200 (for messages about each step, like method execute/plot)
        ///         999 (for informations are specially useful in debugging)
        /// </param>
        /// <param name="functionName">Name of the function where this>call is issued.</param>
        /// <param name="message">Exception message to be traced.</param>
        /// <param name="formatArgs">Parameters to be used while formatting the message.</param>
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

                // A bad format string is still traced with the exception prefix and an error note
                // appended.
                string messageToBeTraced = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, messageToBeTraced);
            }
            catch
            {
                // Not much we can do here.
            }
        }

        /// <summary>
        /// Trace exception message with exception details.
        /// </summary>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            // Guards before ex.ToString so the possibly large text is not built when tracing is
            // disabled. A null exception would throw here because this call is outside any try
            // block.
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            // The guard and the trace switch are checked again inside the string overload.
            TraceException(level, functionName, ex.ToString());
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Private Static method GetFormatedString
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            // Never returns null, so concatenating it with a prefix always gives a traceable line.
            string returnString;
            // A null or empty message becomes a fixed placeholder, so the missing message shows up
            // in the trace.
            if (!string.IsNullOrEmpty(message))
            {
                // string.Format runs only when arguments are given. Without them, text such as "a
                // {b}" passes through unchanged rather than throwing.
                if ((formatArgs != null) && (formatArgs.Length > 0))
                {
                    try
                    {
                        returnString = string.Format(message, formatArgs);
                    }
                    catch (FormatException ex)
                    {
                        // Keeps the raw template and adds the format error, for example "Value
                        // {x}" becomes "Value {x} <#TraceFormatException:...>".
                        returnString = message + " <#TraceFormatException:" + ex.Message + ">";
                    }
                }
                else
                {
                    returnString = message;
                }
            }
            else
            {
                // Covers both null and an empty string.
                returnString = "<Null Or Empty string passed as trace message>";
            }

            return returnString;
        }

        #endregion Private Methods

        #region Private Static Wrapper methods

        /// <summary>
        /// Do the actual CTrace Entry.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)] 
        private static extern bool CTrace_Entry(
          /* [in] */ int lModuleId,
          /* [in] */ int level,
          /* [in] */ string funcName);

        /// <summary>
        /// Create a trace module Id.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)] 
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(
          /* [out] */ ref int pVal);

        /// <summary>
        /// Set the name of a trace module.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)] 
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(
          /* [in] */ int lModuleId,
          /* [in] */ string newVal);

        /// <summary>
        /// Check if the configured trace verbose level is > 0.
        /// </summary>
        /// <returns>true if trace verbose level is not 0, false otherwise</returns>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)] 
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_IsTraceOn();

        /// <summary>
        /// Do the Actual tracing.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)] 
        private static extern bool CTrace_TracePrint(
          /* [in] */ int lModuleId,
          /* [in] */ int level,
          /* [in] */ string funcName,
          /* [in] */ string strToTrace);

        /// <summary>
        /// Private static method CTrace_GetTraceFlag
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)] 
        private static extern bool CTrace_GetTraceFlag(
          /* [out] */ ref int pVal);

        /// <summary>
        /// Private static method CTrace_GetIndent
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)] 
        private static extern bool CTrace_GetIndent(
          /* [out] */ ref int pVal);

        /// <summary>
        /// Private static method CTrace_Exit
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)] 
        private static extern bool CTrace_Exit(
          /* [in] */ int lModuleId,
          /* [in] */ int level,
          /* [in] */ string funcName);

        /// <summary>
        /// Private static method CTrace_GetNameOfModule
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)] 
        private static extern bool CTrace_GetNameOfModule(
          /* [in] */ int lModuleId,
          /* [out] */ ref string pVal);

        #endregion
    }
}
