using System;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using System.Diagnostics;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SyvaTiaTrace
{
	/// <summary>
	/// Wrapper around the native tracing library.
	/// </summary>
	internal class TraceMe
	{
		/// <summary>
		/// Entry points are C++ mangled names, so the native export signatures must match exactly
		/// or the call throws EntryPointNotFoundException.
		/// </summary>
		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet=CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool CTrace_Entry(Int32 lModuleId, Int32 level, string funcName);
		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet=CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		private static extern bool CTrace_CreateModuleId(	ref Int32 pVal);
		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet=CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		private static extern bool CTrace_SetNameOfModule(Int32 lModuleId, string newVal);
		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet=CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		private static extern bool CTrace_IsTraceOn();
		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet=CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool CTrace_TracePrint(Int32 lModuleId, Int32 level, string funcName, string strToTrace);
		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet=CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool CTrace_GetTraceFlag(ref Int32 pVal);
		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet=CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool CTrace_GetIndent(ref Int32 pVal);
		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet=CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool CTrace_Exit(Int32 lModuleId, Int32 level, string funcName);
		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet=CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool CTrace_GetNameOfModule(Int32 lModuleId, ref string pVal);

        /// <summary>
        /// int.MinValue marks that no module is registered; every trace call returns at once while
        /// it holds.
        /// </summary>
        static int s_ModuleID = int.MinValue;

        // trace levels part 089 passes
        public const int TR_IMPORTANT = 1, TR_INTERMEDIATE = 2;

		/// <summary>
		/// Must run before any other trace call, or all of them do nothing.
		/// </summary>
		public static void TR_SET_MODULE(string traceKey)
		{
			try
			{
                // Any failure, including a missing DLL, resets the sentinel so tracing stays off
                // and the caller never sees an exception.
                if (!CTrace_CreateModuleId(ref(s_ModuleID)))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
			}
			catch
			{
                s_ModuleID = int.MinValue;
                return; //do nothing;
			}
		}

        /// <summary>
        /// This method trace entry in the method if the trace is enabled
        /// </summary>
        /// <param name="level">Tracing level for this method entry </param>
        /// <param name="functionName">method name from which this method is called </param>
		public static void Entry(int level, string functionName)
		{
            // Skipping the native call while unregistered also avoids loading the DLL in that
            // case.
            if (s_ModuleID == int.MinValue)
            {
                return;
            }
			try
			{
				// The return value is ignored; tracing never affects the caller's flow.
				CTrace_Entry(s_ModuleID, level, functionName);
			}
			catch
			{
				return; //do nothing;
			}
		}

        /// <summary>
        /// This method traces exit from method if the trace is enabled.
        /// </summary>
        /// <param name="level">Tracing level for this method exit </param>
        /// <param name="functionName">method name from which this method is called</param>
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
				return; //do nothing;
			}
		}


        /// <summary>
        /// This call has been deprecated. Use TraceInfo, TraceWarning, TraceError, TraceException instead.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }
            try
            {
                // Checked on every call so that switching tracing at run time takes effect without
                // registering again.
                if (!CTrace_IsTraceOn())
                {
                    return;
                }
                CTrace_TracePrint(s_ModuleID, level, functionName, message);
            }
            catch
            {
                return; //do nothing;
            }
        }

        /// <summary>
        /// This method traces generic information via tracing infrastructure, but if tracing is disabled nothing is traced.
        /// </summary>
        /// <param name="level">Tracing level for this method exit</param>
        /// <param name="functionName">method name from which this method is called </param>
        /// <param name="message">Information to traced.</param>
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
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch
            {
                return; //do nothing;
            }
        }


        /// <summary>
        /// This method traces generic information along with null check and string format if trace is enabled.
        /// </summary>
        /// <param name="level">Tracing level for this method exit</param>
        /// <param name="functionName">method name from which this method is called </param>
        /// <param name="message">Trace message can contains format placeholders.</param>
        /// <param name="formatArgs">sequence of arguments matching against placeholders.</param>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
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
                // Formatting happens only after the trace-on check, so disabled tracing costs no
                // string building.
                string traceMessage = "#Info: "+GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, traceMessage);
            }
            catch
            {
                return; //do nothing;
            }
        }

        /// <summary>
        /// This method traces warning information.
        /// </summary>
        /// <param name="level">Tracing level for this method exit</param>
        /// <param name="functionName">method name from which this method is called </param>
        /// <param name="message">Warning message to be traced.</param>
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
                return; //do nothing;
            }
        }

        /// <summary>
        /// This method traces warning information along with null check and format application if trace is enabled.
        /// </summary>
        /// <param name="level">Tracing level for this method exit</param>
        /// <param name="functionName">method name from which this method is called </param>
        /// <param name="message">Trace message can contains format placeholders.</param>
        /// <param name="formatArgs">sequence of arguments matching against placeholders.</param>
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
                string traceMessage = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, traceMessage);
            }
            catch
            {
                return; //do nothing;
            }
        }

        /// <summary>
        /// This method traces error information along with null check and format application if trace is enabled.
        /// </summary>
        /// <param name="level">Tracing level for this method exit</param>
        /// <param name="functionName">method name from which this method is called </param>
        /// <param name="message">Trace message can contains format placeholders.</param>
        /// <param name="formatArgs">sequence of arguments matching against placeholders.</param>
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
                string traceMessage = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, traceMessage);
            }
            catch
            {
                return; //do nothing;
            }
        }

        /// <summary>
        /// This method traces error information.
        /// </summary>
        /// <param name="level">Tracing level for this method exit</param>
        /// <param name="functionName">method name from which this method is called </param>
        /// <param name="message">Information to traced.</param>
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
                return; //do nothing;
            }
        }

        /// <summary>
        /// This method traces exception information.
        /// </summary>
        /// <param name="level">Tracing level for this method exit</param>
        /// <param name="functionName">method name from which this method is called </param>
        /// <param name="message">Information to traced.</param>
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
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
            }
            catch
            {
                return; //do nothing;
            }
        }

        /// <summary>
        /// This method traces exception information along with null check and format application if trace is enabled.
        /// </summary>
        /// <param name="level">Tracing level for this method exit</param>
        /// <param name="functionName">method name from which this method is called </param>
        /// <param name="message">Trace message can contains format placeholders.</param>
        /// <param name="formatArgs">sequence of arguments matching against placeholders.</param>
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
                string traceMessage = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, traceMessage);
            }
            catch
            {
                return; //do nothing;
            }
        }

        /// <summary>
        /// This method traces exception information.
        /// </summary>
        /// <param name="level">Tracing level for this method exit</param>
        /// <param name="functionName">method name from which this method is called </param>
        /// <param name="ex">Information to traced.</param>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            if (s_ModuleID == int.MinValue)
            {
                return;
            }
            // The exception's ToString carries the stack trace and inner exceptions into the trace
            // output.
            TraceException(level, functionName, ex.ToString());
        }


        /// <summary>
        /// This method applied format on string message if format arguments are not null or empty.
        /// Also returns some error message if string in null or empty.
        /// </summary>
        /// <param name="message">Format message.</param>
        /// <param name="formatArgs">Array of format messages.</param>
        /// <returns>Formatted string.</returns>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string traceMessage;

            // An empty message is replaced by a marker so the trace line is never blank.
            if (!string.IsNullOrEmpty(message))
            {
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        // Braces in a message with no arguments are left as they are, since
                        // formatting is skipped then.
                        traceMessage = string.Format(message, formatArgs);
                    }
                    catch (FormatException ex)
                    {
                        // A message that does not match its arguments is still traced, with the
                        // format error added, and is never thrown.
                        traceMessage =message + " <#TraceFormatException:" + ex.Message + ">";
                    }
                }
                else
                {
                    traceMessage = message;
                }
            }
            else
            {
                traceMessage = "<Null Or Empty string passed as trace message>";
            }

            return traceMessage;
        }
	}

    /// <summary>Trace levels the part's callers name as TraceLevel.X.</summary>
    internal static class TraceLevel
    {
        public const int ERROR = 1, Warning = 2, INTERNAL = 2, Info = 3;
    }
}
