namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
	using System;
	using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Reflection.Emit;

	/// <summary>
	/// Static Trace class
	/// </summary>
	internal partial class TraceMe
	{
		/// <summary>
		/// Int32.MinValue is the "not registered" sentinel: every trace method checks it first and
		/// does nothing, so tracing stays silent until TR_SET_MODULE succeeds and after any failure
		/// there.
		/// </summary>
		private static int s_ModuleID = Int32.MinValue;
		/// <summary>
		/// Entry points are C++ mangled names with the Cdecl convention; renaming or changing a
		/// parameter type in the native export breaks the binding only at the first call, not at
		/// load.
		/// </summary>
		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		static extern bool CTrace_Entry(int lModuleId, int level, string funcName);
		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		static extern bool CTrace_CreateModuleId(ref int pVal);
		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		static extern bool CTrace_SetNameOfModule(int lModuleId, String newVal);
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
		/// <summary>
		/// Declared for completeness; no method in this class calls it, and a ref string out of
		/// native memory would need care over who frees the buffer.
		/// </summary>
		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		static extern bool CTrace_GetNameOfModule(int lModuleId, ref string pVal);

		/// <summary>
		/// Create the trace module id and register it under the passed trace key.
		/// </summary>
		/// <param name="traceKey">Name of the trace module</param>
        public static void TR_SET_MODULE(string traceKey)
        {
            // Any failure, returned false or thrown (for example the DLL missing), leaves the
            // sentinel set, so callers never see an exception from tracing setup.
            try
            {

                // The native call may have written into s_ModuleID before returning false, so the
                // sentinel has to be restored explicitly.
                if (false == CTrace_CreateModuleId(ref s_ModuleID))
                {
                    s_ModuleID = Int32.MinValue;
                    return;
                }

                // An id without a name is treated as unusable; the module only traces once both
                // steps succeed.
                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    s_ModuleID = Int32.MinValue;
                    return;
                }
            }
            catch
            {
                s_ModuleID = Int32.MinValue;
            }
        }		
		
		/// <summary>
		/// Trace entry into a function
		/// </summary>
		/// <param name="level">Level</param>
		/// <param name="functionName">Function name</param>
		public static void Entry(int level, string functionName)
		{
			// Entry and Exit skip the CTrace_IsTraceOn check that the message methods do, so the
			// native library decides whether to record them.
			if(s_ModuleID == Int32.MinValue)
			{
				return;
			}
			// Tracing must never disturb the caller, so native failures are swallowed and the
			// return value is ignored.
			try
			{
				CTrace_Entry(s_ModuleID, level, functionName);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Trace exit from a function
		/// </summary>
		/// <param name="level">Level</param>
		/// <param name="functionName">Function name</param>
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
			}
        }

        /// <summary>
        /// Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
		public static void TracePrint(int level, string functionName, string message)
		{
			if(s_ModuleID == Int32.MinValue)
			{
				return;
			}


			try
			{
				// Asking first avoids building and marshalling the message string when tracing is
				// off.
				bool isTraceOn = CTrace_IsTraceOn();

				if (!isTraceOn)
				{
					return;
				}

				CTrace_TracePrint(s_ModuleID, level, functionName, message);
			}
			catch
			{
			}
		}

        /// <summary>
        /// Trace message with #Info: prefix
        /// </summary>
        /// <param name="level">Trace level</param>
        /// <param name="functionName">Function where trace is called</param>
        /// <param name="message">Message to Trace</param>
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                bool isTraceOn = CTrace_IsTraceOn();

                if (!isTraceOn)
                {
                    return;
                }

                // Add #Info to trace it seperately.
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);

            }
            catch
            {
            }
        }

        /// <summary>
        /// Same as TraceInfo, but the message is a composite format string; formatting runs only
        /// after tracing is known to be on.
        /// </summary>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                bool isTraceOn = CTrace_IsTraceOn();

                if (!isTraceOn)
                {
                    return;
                }

                // With no formatArgs this overload behaves like the plain one, since
                // GetFormatedString returns the message unchanged.
                string tmp = "#Info: " + GetFormatedString(message, formatArgs);

                // Add #Info to trace it seperately.
                CTrace_TracePrint(s_ModuleID, level, functionName, tmp);

            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace Warning message for #Warning: prefix
        /// </summary>
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Function where trace is called</param>
        /// <param name="message">Message to trace</param>
        public static void TraceWarning(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                bool isTraceOn = CTrace_IsTraceOn();

                if (!isTraceOn)
                {
                    return;
                }

                // Add #Warning to trace it seperately.
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch
            {
            }

        }

        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                bool isTraceOn = CTrace_IsTraceOn();

                if (!isTraceOn)
                {
                    return;
                }

                
                // A bad format string does not throw here; the raw message is traced with the
                // format error appended.
                string tmp = "#Warning: " + GetFormatedString(message, formatArgs);

                // Add #Warning to trace it seperately.
                CTrace_TracePrint(s_ModuleID, level, functionName, tmp);
            }
            catch
            {
            }

        }	

		
		/// <summary>
		/// Trace error message with #Error prefix.
		/// </summary>
		/// <param name="level">Trace Level</param>
		/// <param name="functionName">Function where trace is called</param>
		/// <param name="message">Message to trace</param>
		public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
		{
			if(s_ModuleID == Int32.MinValue)
			{
				return;
			}


			try
			{
				bool isTraceOn = CTrace_IsTraceOn();

				if (!isTraceOn)
				{
					return;
				}
                // Unlike the other params overloads this one has the same XML summary as the plain
                // TraceError; both add the "#Error: " prefix.
                string tmp = "#Error: " + GetFormatedString(message, formatArgs);
				// Add #Error to trace it seperately.
				CTrace_TracePrint(s_ModuleID, level, functionName, tmp);

			}
			catch
			{
			}
		}

        /// <summary>
        /// Trace error message with #Error prefix.
        /// </summary>
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Function where trace is called</param>
        /// <param name="message">Message to trace</param>
        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }


            try
            {
                bool isTraceOn = CTrace_IsTraceOn();

                if (!isTraceOn)
                {
                    return;
                }

                // Add #Error to trace it seperately.
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);

            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace exception message with #Exception prefix. 
        /// </summary>
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Function where trace is called</param>
        /// <param name="message">Message to trace</param>
        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }


            try
            {
                bool isTraceOn = CTrace_IsTraceOn();

                if (!isTraceOn)
                {
                    return;
                }

                // Add #Exception to trace it seperately.
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);

            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace exception message with #Exception prefix and provided parameters.
        /// </summary>
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Function where trace is called</param>
        /// <param name="message">Message to trace</param>
        /// <param name="formatArgs">Useful to format message string with varying parameters variable.</param>
        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }


            try
            {
                bool isTraceOn = CTrace_IsTraceOn();

                if (!isTraceOn)
                {
                    return;
                }

                // Add #Exception to trace it seperately.
                string tmp = "#Exception: " + GetFormatedString(message, formatArgs);
                // Any exception thrown while formatting or calling native code is swallowed by the
                // catch below.
                CTrace_TracePrint(s_ModuleID, level, functionName, tmp);

            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace exception message. Add prefix "#Exception".
        /// </summary>
        /// <param name="level">Trace Level</param>
        /// <param name="functionName">Function where trace is called</param>
        /// <param name="message">Message to trace</param>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            // The check avoids the cost of ex.ToString() when tracing is not registered; a null ex
            // would throw here, outside any try.
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            // ToString includes the exception type, message and stack trace, so the whole text
            // goes under the "#Exception: " prefix.
            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// Format string and return formatted string.
        /// </summary>
        /// <param name="message">Message to use in format expression.</param>
        /// <param name="formatArgs">Format expression arguments</param>
        /// <returns>Formatted string - string.Format will be called to format string</returns>
        /// <remarks>
        ///  This methos is useful for scenario as follows-
        ///    Example - 
        ///          Assume, we need to trace session ID (SID) and shot number (ShotNumber) values frequently.
        ///          
        ///          Call to TraceMessage() could ne replace as -
        ///             TraceInfo(1, "Some message");
        ///          with following call.
        ///             TraceInfo(1, "SID = {0}, ShotNumber={1}", this.SID, this.ShotNumber);
        /// </remarks>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {

            string formattedString;

            // Null or empty messages are replaced by a fixed marker text, so the native call never
            // receives null from this path.
            if (!string.IsNullOrEmpty(message))
            {
                // Without arguments the message is passed through as is, so braces in it need no
                // escaping.
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        // string.Format throws FormatException when a placeholder index is past
                        // formatArgs, for example "{2}" with two arguments.
                        formattedString = string.Format(message, formatArgs);
                    }
                    catch (System.FormatException ex)
                    {
                        // Example: "SID={0} Shot={1}" with one argument gives the message followed
                        // by " <#TraceFormatException:" and the framework's error text and ">".
                        formattedString = message + " <#TraceFormatException:" + ex.Message + ">";
                    }
                }
                else
                {
                    formattedString = message;
                }
            }
            // OK -returning NULL str or concatinate NULL str to some other message display same wouldn't make lot sense.
            // But till the change we have this. 
            else
            {
                formattedString = "<Null Or Empty string passed as trace message>";
            }

            return formattedString;
        }
	}

}
