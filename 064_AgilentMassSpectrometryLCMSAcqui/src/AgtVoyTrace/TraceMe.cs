using System.Security;
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
	/// <summary>
	/// TraceMe is a utility class for managed C# / VB.NET level tracing.
	/// </summary>
	class TraceMe
	{
		/// <summary>
		/// Internal modle id variable.
		/// </summary>
        private static int s_ModuleID = int.MinValue;
        
        #region DllImports
        
        /// <summary>
        /// The entry point is the exact decorated export name, and it must match the DLL byte for
        /// byte or the call throws when first made. Cdecl must match the export's calling
        /// convention.
        /// </summary>
        [DllImport( "ctrace01.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z" )]
		[return: MarshalAsAttribute(UnmanagedType.I1)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		private static extern bool	CTrace_Entry(   
														Int32 lModuleId,
														Int32 level,
														[MarshalAsAttribute (UnmanagedType.LPWStr)]
														string funcName );
														
		[DllImport( "ctrace01.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z" )]
		[return: MarshalAsAttribute(UnmanagedType.I1)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		private static extern bool	CTrace_CreateModuleId
													(
														ref Int32 pVal
													);
		
		[DllImport( "ctrace01.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z" )]
		[return: MarshalAsAttribute(UnmanagedType.I1)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		private static extern bool	CTrace_SetNameOfModule
														(
															Int32 lModuleId,
															[MarshalAsAttribute (UnmanagedType.LPWStr)]
															string newVal
														);
		
		
		[DllImport( "ctrace01.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ" )]
		[return: MarshalAsAttribute(UnmanagedType.I1)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		private static extern bool	CTrace_IsTraceOn(); 
															
		
		[DllImport( "ctrace01.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z" )]
		[return: MarshalAsAttribute(UnmanagedType.I1)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		private static extern bool	CTrace_TracePrint
														(
															Int32 lModuleId,
															Int32 level,
															[MarshalAsAttribute (UnmanagedType.LPWStr)]
															string funcName,
															[MarshalAsAttribute (UnmanagedType.LPWStr)]
															string strToTrace
														); 
		[DllImport( "ctrace01.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z" )]
		[return: MarshalAsAttribute(UnmanagedType.I1)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		private static extern bool	CTrace_GetTraceFlag
													(
														ref Int32 pVal
													);
		
		[DllImport( "ctrace01.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z" )]
		[return: MarshalAsAttribute(UnmanagedType.I1)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		private static extern bool	CTrace_GetIndent
													(
														ref Int32 pVal
													);
		
		[DllImport( "ctrace01.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z" )]
		[return: MarshalAsAttribute(UnmanagedType.I1)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		private static extern bool	CTrace_Exit(
														Int32 lModuleId,
														Int32 level,
														[MarshalAsAttribute (UnmanagedType.LPWStr)]
														string funcName
													);
		
		/// <summary>
		/// The name comes back as a BSTR through the ref argument, so the marshaller converts it to
		/// a string and frees the native copy.
		/// </summary>
		[DllImport( "ctrace01.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z" )]
		[return: MarshalAsAttribute(UnmanagedType.I1)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		private static extern bool	CTrace_GetNameOfModule(
															Int32 lModuleId,
															[MarshalAs( UnmanagedType.BStr )]
															ref string pVal
														);
        
        #endregion DllImports
																
		/// <summary>
		/// This method sets the module id that will be traced. Also this method assigns
		/// the trace module name on which filtering will be applied.
		/// </summary>
		/// <param name="traceKey">Module / component name.</param>
		public static void TR_SET_MODULE(string traceKey)
		{
            try
            {
                // Create the module id.
                Boolean retVal = TraceMe.CTrace_CreateModuleId(ref TraceMe.s_ModuleID);

                if (retVal == false)
                {
                    // If create module id fails then dont do any tracing.
                    TraceMe.s_ModuleID = Int32.MinValue;
                    return;
                }

                // If naming fails, the id is reset to the sentinel and the module is never traced.
                // Trace output is never sent under an unnamed id.
                retVal = TraceMe.CTrace_SetNameOfModule(TraceMe.s_ModuleID, traceKey);

                if (retVal == false)
                {
                    // If set module name to module id fails then dont do any tracing.
                    TraceMe.s_ModuleID = Int32.MinValue;
                    return;
                }
            }
            catch (Exception)
            {
                // Ignore any exception because this is not a product code.

                // Dont do any trace logging what so ever.
                TraceMe.s_ModuleID = Int32.MinValue;
            }

		}
		
				
		/// <summary>
		/// Entry trace method.
		/// </summary>
		/// <param name="level">Trace level.</param>
		/// <param name="functionName">Function or method name within given trace level.</param>
		public static void Entry(int level, string functionName) 
		{		
			// Entry and Exit skip the IsTraceOn check that the print methods make and pass
			// straight to the native call once a module id exists.
			if(s_ModuleID == int.MinValue)
			{
				return;
			}
			
			try
			{
				// The native return value is ignored, and any exception is swallowed, so tracing
				// never affects the caller.
				bool retVal = CTrace_Entry(s_ModuleID, level, functionName);
			}
			catch(Exception)
			{
				// Ignore exception for now because it is not a product code.
			}
		}
		
		/// <summary>
		/// Exit trace method.
		/// </summary>
		/// <param name="level">Trace level.</param>
		/// <param name="functionName">Function or method name within given trace level.</param>
		public static void Exit(int level, string functionName) 
		{		
			if(s_ModuleID == int.MinValue)
			{
				return;
			}
			
			try
			{
				bool retVal = CTrace_Exit(s_ModuleID, level, functionName);
			}
			catch(Exception)
			{
				// Ignore exception for now because it is not a product code.
			}
		}
				
		/// <summary>
		/// Trace print method.
		/// </summary>
		/// <param name="level">Trace level.</param>
		/// <param name="functionName">Function or method name within given trace level.</param>
		/// <param name="message">Message trace print.</param>
		[Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
		public static void TracePrint(int level, string functionName, String message) 
		{		
			if(s_ModuleID == int.MinValue)
			{
				return;
			}
			
			try
			{
				// Check whether this process executable can be traced 
				// or not right away?
				bool traceOn = CTrace_IsTraceOn();
					
				if(traceOn == false)
				{
					return;
				}
				
				bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, message);
			}
			catch(Exception)
			{
				// Ignore exception for now because it is not a product code.
			}
		}

        /// <summary>
        /// Trace print info method.
        /// </summary>
        /// <param name="level">Trace level.</param>
        /// <param name="functionName">Function or method name within given trace level.</param>
        /// <param name="message">Message trace print.</param>
        public static void TraceInfo(int level, string functionName, String message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // Check whether this process executable can be traced 
                // or not right away?
                bool traceOn = CTrace_IsTraceOn();

                if (traceOn == false)
                {
                    return;
                }

                // The prefix tells the severity apart in the single native print call.
                // TraceWarning, TraceError and TraceException use their own prefixes in the same
                // way.
                String strToTrace = "#Info: " + message;

                bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch (Exception)
            {
                // Ignore exception for now because it is not a product code.
            }
        }

        /// <summary>
        /// Trace print info method.
        /// </summary>
        /// <param name="level">Trace level.</param>
        /// <param name="functionName">Function or method name within given trace level.</param>
        /// <param name="message">Message trace print.</param>
        public static void TraceInfo(int level, string functionName, String message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // Check whether this process executable can be traced 
                // or not right away?
                bool traceOn = CTrace_IsTraceOn();

                if (traceOn == false)
                {
                    return;
                }

                // Formatting happens only after the on-switch check, so no string is built while
                // tracing is off.
                String strToTrace = "#Info: " + TraceMe.GetFormatedString(message, formatArgs);

                bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch (Exception)
            {
                // Ignore exception for now because it is not a product code.
            }
        }

        /// <summary>
        /// Trace print warning method.
        /// </summary>
        /// <param name="level">Trace level.</param>
        /// <param name="functionName">Function or method name within given trace level.</param>
        /// <param name="message">Message trace print.</param>
        public static void TraceWarning(int level, string functionName, String message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // Check whether this process executable can be traced 
                // or not right away?
                bool traceOn = CTrace_IsTraceOn();

                if (traceOn == false)
                {
                    return;
                }

                String strToTrace = "#Warning: " + message;

                bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch (Exception)
            {
                // Ignore exception for now because it is not a product code.
            }
        }

        /// <summary>
        /// Trace print warning method.
        /// </summary>
        /// <param name="level">Trace level.</param>
        /// <param name="functionName">Function or method name within given trace level.</param>
        /// <param name="message">Message trace print.</param>
        public static void TraceWarning(int level, string functionName, String message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // Check whether this process executable can be traced 
                // or not right away?
                bool traceOn = CTrace_IsTraceOn();

                if (traceOn == false)
                {
                    return;
                }

                String strToTrace = "#Warning: " + TraceMe.GetFormatedString(message, formatArgs);

                bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch (Exception)
            {
                // Ignore exception for now because it is not a product code.
            }
        }

        /// <summary>
        /// Trace print error method.
        /// </summary>
        /// <param name="level">Trace level.</param>
        /// <param name="functionName">Function or method name within given trace level.</param>
        /// <param name="message">Message trace print.</param>
        public static void TraceError(int level, string functionName, String message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // Check whether this process executable can be traced 
                // or not right away?
                bool traceOn = CTrace_IsTraceOn();

                if (traceOn == false)
                {
                    return;
                }

                String strToTrace = "#Error: " + TraceMe.GetFormatedString(message, formatArgs);

                bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch (Exception)
            {
                // Ignore exception for now because it is not a product code.
            }
        }

        /// <summary>
        /// Trace print error method.
        /// </summary>
        /// <param name="level">Trace level.</param>
        /// <param name="functionName">Function or method name within given trace level.</param>
        /// <param name="message">Message trace print.</param>
        public static void TraceError(int level, string functionName, String message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // Check whether this process executable can be traced 
                // or not right away?
                bool traceOn = CTrace_IsTraceOn();

                if (traceOn == false)
                {
                    return;
                }

                String strToTrace = "#Error: " + message;

                bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch (Exception)
            {
                // Ignore exception for now because it is not a product code.
            }
        }

        /// <summary>
        /// Trace print exception method.
        /// </summary>
        /// <param name="level">Trace level.</param>
        /// <param name="functionName">Function or method name within given trace level.</param>
        /// <param name="message">Message trace print.</param>
        public static void TraceException(int level, string functionName, String message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // Check whether this process executable can be traced 
                // or not right away?
                bool traceOn = CTrace_IsTraceOn();

                if (traceOn == false)
                {
                    return;
                }

                String strToTrace = "#Exception: " + message;

                bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch (Exception)
            {
                // Ignore exception for now because it is not a product code.
            }
        }

        /// <summary>
        /// Trace print exception method.
        /// </summary>
        /// <param name="level">Trace level.</param>
        /// <param name="functionName">Function or method name within given trace level.</param>
        /// <param name="message">Message trace print.</param>
        public static void TraceException(int level, string functionName, String message, params object[] formatArgs)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                // Check whether this process executable can be traced 
                // or not right away?
                bool traceOn = CTrace_IsTraceOn();

                if (traceOn == false)
                {
                    return;
                }

                String strToTrace = "#Exception: " + TraceMe.GetFormatedString(message, formatArgs);

                bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
            }
            catch (Exception)
            {
                // Ignore exception for now because it is not a product code.
            }
        }

        /// <summary>
        /// Trace print exception method.
        /// </summary>
        /// <param name="level">Trace level.</param>
        /// <param name="functionName">Function or method name within given trace level.</param>
        /// <param name="ex">An exception thrown by some method.</param>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }

            // This runs straight into the message overload, which makes the IsTraceOn check. ex
            // must not be null: ToString on null throws here, outside any catch, so the caller
            // sees the exception.
            TraceMe.TraceException(level, functionName, ex.ToString());
        }

        #region private helper method

        /// <summary>
        /// This method accepts a message with format () containing place holders.
        /// It goes ahead and replaces all the place holders with given params and returns
        /// a formated message string to caller.
        /// </summary>
        /// <param name="message">Message text containing format and place holders.</param>
        /// <param name="formatArgs">Params to replace place holders in given message format string.</param>
        /// <returns>A formated message, which can be logged / traced at further level.</returns>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string retVal = "";

            // A null or empty message is replaced by a fixed placeholder, so the trace line is
            // never blank. This happens even when format arguments are given.
            if (String.IsNullOrEmpty(message) == false)
            {
                // With no arguments, the message is passed through unformatted, so literal braces
                // in it are kept and do not throw. For example, "a {b}" stays "a {b}".
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        // For example, "{0} of {1}" with 3 and 5 gives "3 of 5".
                        retVal = String.Format(message, formatArgs);
                    }
                    catch (FormatException exp1)
                    {
                        // A bad placeholder such as "{2}" with only one argument, or an unmatched
                        // brace, throws a FormatException. Instead of the message being lost, the
                        // raw text is kept and the error text is appended.
                        retVal = message + " <#TraceFormatException:" + exp1.Message + ">";
                    }
                }
                else
                {
                    retVal = message;
                }
            }
            else
            {
                retVal = "<Null Or Empty string passed as trace message>";
            }

            return retVal;
        }

        #endregion private helper method

	}//End of class TraceMe.
}//End of namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.
