/*
 * Wraps a native tracing library in static methods that add a severity prefix to a message and
 * pass it on. TR_SET_MODULE must run first: it obtains and names a module ID held in a shared
 * static field. Until that succeeds, every public trace method returns at once because the field
 * still holds Int32.MinValue. The message methods also ask the library whether tracing is on
 * before building the line. Every native call sits in a catch-all block, so a missing DLL or entry
 * point never reaches callers.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
	class TraceMe
	{
		public TraceMe()
		{
		}

		// Trace levels this part's callers hand in.
		public const int ERROR = 1, GENERAL_INFO = 2, FUNCTION = 4, DATA = 8, TRACE_GETTING_VALUE = 16;

		/// <summary>
		/// Int32.MinValue is the sentinel for "no usable module ID". TR_SET_MODULE replaces it, and
		/// every public method compares against it before touching the native library. The field is
		/// static, so all callers share it.
		/// </summary>
		static int s_ModuleID = int.MinValue;

		/// <summary>
		/// Entry points are bound by their exact decorated export names and must match the DLL's
		/// exports character for character. CharSet.Unicode marshals the strings as UTF-16.
		/// </summary>
		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		private static extern Boolean CTrace_Entry(Int32 lModuleId, Int32 level, String funcName);

		/// <summary>
		/// The I1 return attribute reads the native result as a one-byte bool instead of the
		/// default four-byte Win32 BOOL.
		/// </summary>
		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.I1)]
		private static extern bool CTrace_CreateModuleId(ref Int32 pVal);

		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.I1)]
		private static extern bool CTrace_SetNameOfModule(Int32 lModuleId , String newVal);

		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.I1)]
		private static extern bool CTrace_IsTraceOn();

		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		private static extern bool CTrace_TracePrint(Int32 lModuleId , Int32 level , String funcName , String strToTrace );

		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		private static extern bool CTrace_GetTraceFlag(ref Int32 pVal);

		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		private static extern bool CTrace_GetIndent(ref Int32 pVal);

		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		private static extern Boolean CTrace_Exit(Int32 lModuleId, Int32 level, String funcName);

		[DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		private static extern bool CTrace_GetNameOfModule(Int32 lModuleId, ref String pVal);


		/// <summary>
		/// Two steps are needed: the library fills s_ModuleID through the ref parameter, then the
		/// ID is given the traceKey name. If either step returns false or throws, the field is
		/// reset to Int32.MinValue, so a partly written ID is never used and tracing stays off.
		/// </summary>
		public static void TR_SET_MODULE(String traceKey)
		{
			try
			{
				if( !CTrace_CreateModuleId( ref s_ModuleID ))
				{
					s_ModuleID = Int32.MinValue;
					return;
				}

				if( !CTrace_SetNameOfModule( s_ModuleID , traceKey ))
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
		/// Entry and Exit skip the trace-on check that the message methods make and are guarded
		/// only by the module ID.
		/// </summary>
		public static void Entry(Int32 level , String functionName  )
		{
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }
            
			try
			{
				CTrace_Entry( s_ModuleID , level , functionName );
			}
            catch { }
		}


		public static void Exit(Int32 level , String functionName )
		{
            if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

            try
            {
                CTrace_Exit(s_ModuleID, level, functionName);                
            }
            catch { }
			
		}

		/// <summary>
		/// Marked obsolete with error set to false, so callers get a compiler warning, not an
		/// error. It passes the message through with no prefix.
		/// </summary>
		[Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
		public static void TracePrint(Int32 level , String functionName , String message)
		{
			if (s_ModuleID == Int32.MinValue)
            {
                return;
            }

			try
			{
				if( !CTrace_IsTraceOn())
				{
					return;
				}

				CTrace_TracePrint( s_ModuleID , level , functionName , message );
			}
			catch { }
		}
		
		/// <summary>
		/// With no format arguments, the message is slotted in as the {0} argument, so braces in it
		/// print literally: "a {b}" logs "#Info: a {b}". A call with exactly three arguments binds
		/// to this overload rather than the params one.
		/// </summary>
		public static void TraceInfo(Int32 level, String functionName, String message)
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

				CTrace_TracePrint(s_ModuleID, level, functionName, String.Format( CultureInfo.CurrentCulture , "#Info: {0}" ,  message) );
			}
			catch { }
		}

		/// <summary>
		/// Here the message is itself the format string, filled by GetFormatedString. For example,
		/// "Loaded {0} devices" with the argument 3 gives "#Info: Loaded 3 devices".
		/// </summary>
		public static void TraceInfo(Int32 level, String functionName, String message, params object[] formatArgs)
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

				String line = "#Info: " + GetFormatedString(message, formatArgs);

				CTrace_TracePrint(s_ModuleID, level, functionName, line);
			}
			catch { }
		}

		public static void TraceWarning(Int32 level, String functionName, String message)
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

				CTrace_TracePrint(s_ModuleID, level, functionName, String.Format(CultureInfo.CurrentCulture , "#Warning: {0}" , message));
			}
			catch { }
		}

		public static void TraceWarning(Int32 level, String functionName, String message, params object[] formatArgs)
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

				String line = "#Warning: " + GetFormatedString(message, formatArgs);

				CTrace_TracePrint(s_ModuleID, level, functionName, line);
			}
			catch { }
		}


		/// <summary>
		/// Same shape as the other formatting overloads, with the "#Error: " prefix. A bad format
		/// string still produces a traced line instead of an exception.
		/// </summary>
		public static void TraceError(Int32 level, String functionName, String message, params object[] formatArgs)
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

				String line = "#Error: " + GetFormatedString(message, formatArgs);

				CTrace_TracePrint(s_ModuleID, level, functionName, line);
			}
			catch { }
		}

		/// <summary>
		/// Uses concatenation rather than String.Format, which also leaves braces in the message
		/// untouched. A null message yields just the bare prefix.
		/// </summary>
		public static void TraceError(Int32 level, String functionName , String message)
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

				CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message );
			}
			catch { }
		}

		public static void TraceException(Int32 level, String functionName , String message)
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

				CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
			}
			catch { }
		}

		public static void TraceException(Int32 level, String functionName , String message, params object[] formatArgs)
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

				String line = "#Exception: " + GetFormatedString(message, formatArgs);

				CTrace_TracePrint(s_ModuleID, level, functionName, line);
			}
			catch { }
		}

		/// <summary>
		/// Checks the sentinel before calling ex.ToString(), so the full text, including the stack
		/// trace, is built only when a module ID exists. The string overload then repeats both
		/// checks.
		/// </summary>
		public static void TraceException(Int32 level, String functionName, System.Exception ex)
		{
			if (s_ModuleID == Int32.MinValue)
			{
				return;
			}

			TraceException(level , functionName , ex.ToString());
		}

		/// <summary>
		/// Never returns null. A null or empty message becomes a fixed placeholder, a message
		/// without args is returned unchanged, and a FormatException keeps the raw message with the
		/// exception text appended. For example, "{1} done" with one argument fails because index 1
		/// is out of range, giving "{1} done &lt;#TraceFormatException:...&gt;".
		/// </summary>
		private static String GetFormatedString(String message, params object[] formatArgs)
		{
			String line = null;

			if (!String.IsNullOrEmpty(message))
			{
				//Format string if args are passed
				if (formatArgs != null && formatArgs.Length > 0)
				{
					try
					{
						line = String.Format(message, formatArgs);
					}
					catch (FormatException ex)
					{
						line = message + " <#TraceFormatException:" + ex.Message + ">";
					}
				}
				else
				{
					line = message;
				}
			}
			else
				line = "<Null Or Empty string passed as trace message>";

			return line;
		}

	}

	// Trace tags this part's callers hand in (cast to the level).
	enum TraceTag
	{
		/// <summary>
		/// The values continue the powers of two after TRACE_GETTING_VALUE (16), so each tag
		/// occupies a separate bit from the level constants.
		/// </summary>
		clientTracing = 32,
		tagConfigAcqInit = 64
	}
}
