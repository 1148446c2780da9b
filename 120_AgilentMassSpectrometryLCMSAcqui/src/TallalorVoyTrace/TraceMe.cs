using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
	/// <summary>
	/// Wrapper over the native tracing library. Every public call is a no-op until TR_SET_MODULE
	/// succeeds, and native errors are swallowed so tracing never throws into callers.
	/// </summary>
	internal class TraceMe
	{
		/// <summary>Trace levels the pane's files pass: by number, and by kind (function entry, function body, error).</summary>
		public const int TR_LVL_1 = 1, TR_LVL_3 = 3, TR_LVL_5 = 5, TR_LVL_7 = 7, TR_LVL_9 = 9;
		public const int LVL_FUNCENTRY = 1, LVL_FUNC = 3, LVL_ERROR = 1;

		/// <summary>
		/// The entry points are C++-decorated names with the cdecl convention; they must match the
		/// exports of the native library exactly.
		/// </summary>
		[DllImport ("ctrace01.dll", EntryPoint="?CTrace_Entry@@YA_NJJPAG@Z", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
		private static extern bool CTrace_Entry (int lModuleId, int level, string funcName);
		
		[DllImport ("ctrace01.dll", EntryPoint="?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		private static extern bool CTrace_CreateModuleId (ref int pVal);

		[DllImport ("ctrace01.dll", EntryPoint="?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		private static extern bool CTrace_SetNameOfModule (int lModuleId, string newVal);

		[DllImport ("ctrace01.dll", EntryPoint="?CTrace_IsTraceOn@@YA_NXZ", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		private static extern bool CTrace_IsTraceOn ();

		[DllImport ("ctrace01.dll", EntryPoint="?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
		private static extern bool CTrace_TracePrint (int lModuleId, int level, string funcName, string strToTrace);

		[DllImport ("ctrace01.dll", EntryPoint="?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
		private static extern bool CTrace_GetTraceFlag (ref int pVal);

		[DllImport ("ctrace01.dll", EntryPoint="?CTrace_GetIndent@@YA_NPAJ@Z", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
		private static extern bool CTrace_GetIndent (ref int pVal);

		[DllImport ("ctrace01.dll", EntryPoint="?CTrace_Exit@@YA_NJJPAG@Z", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
		private static extern bool CTrace_Exit (int lModuleId, int level, string funcName);
		
		[DllImport ("ctrace01.dll", EntryPoint="?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
		private static extern bool CTrace_GetNameOfModule (int lModuleId, ref string pVal);
		/// <summary>
		/// int.MinValue means tracing is disabled; every method checks it before any native call.
		/// </summary>
		private static int s_ModuleID = int.MinValue;
		
		/// <summary>
		/// Call once before tracing. On any failure the module id is reset so later calls do
		/// nothing.
		/// </summary>
		public static void TR_SET_MODULE (string traceKey)
		{
			// A missing or mismatched native library throws here; the catch turns that into
			// disabled tracing.
			try
			{
				// get a module ID
				if (! CTrace_CreateModuleId (ref s_ModuleID))   
				{
					// better to dissable in case of error
					s_ModuleID = int.MinValue;
					return;
				}
				// now setup the name
				if (! CTrace_SetNameOfModule (s_ModuleID, traceKey))  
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
		public static void Entry (int level, string functionName)
		{
			// Skips the native call entirely while tracing is disabled.
			if (s_ModuleID == int.MinValue) 
			{
				return;
			}
			try 
			{
				CTrace_Entry (s_ModuleID, level, functionName);
			}
			catch {} 
		}
		
	public static void Exit (int level, string functionName)
	{
		if (s_ModuleID == int.MinValue) 
		{
			return;
		}
		try 
		{
			CTrace_Exit (s_ModuleID, level, functionName);
		}
		catch {} 
	}
        
	/// <summary>
	/// This is equivalent to TraceInfo; use TraceInfo instead. 
	/// </summary>
	/// <param name="level"></param>
	/// <param name="functionName"></param>
	/// <param name="message"></param>
	[Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
	public static void TracePrint(int level, string functionName, string message)
	{
		if (s_ModuleID == int.MinValue) 
		{
			return;
		}
		try 
		{
			// Checked first so no message is built or sent while tracing is off.
			if (!CTrace_IsTraceOn())
			{
				return;
			}
			CTrace_TracePrint (s_ModuleID, level, functionName, message);
		}
		catch {} 
	}
        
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
			CTrace_TracePrint (s_ModuleID, level, functionName, "#Info: " + message);
		}
		catch {} 
	}
        
	public static void TraceInfo (int level, string functionName, string message, params object[] formatArgs)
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
			// The format arguments are applied only after the trace-on check, so formatting costs
			// nothing when tracing is off.
			string formatedMessage = "#Info: " + GetFormatedString(message, formatArgs);

			CTrace_TracePrint (s_ModuleID, level, functionName, formatedMessage);
		}
		catch {} 
	}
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
			CTrace_TracePrint (s_ModuleID, level, functionName, "#Warning: " + message);
		}
		catch {} 
	}
        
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
			string formatedMessage = "#Warning: " + GetFormatedString(message, formatArgs);

			CTrace_TracePrint (s_ModuleID, level, functionName, formatedMessage);
		}
		catch {} 
	}
        
	public static void TraceError (int level, string functionName, string message, params object[] formatArgs)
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
			string formatedMessage = "#Error: " + GetFormatedString(message, formatArgs);

			CTrace_TracePrint (s_ModuleID, level, functionName, formatedMessage);
		}
		catch {} 
	}
        
	public static void TraceError (int level, string functionName, string message)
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
			CTrace_TracePrint (s_ModuleID, level, functionName, "#Error: " + message);
		}
		catch {} 
	}
        
	/// <summary>
	/// The preferred way to trace Exceptions. 
	/// </summary>
	/// <param name="level"></param>
	/// <param name="functionName"></param>
	/// <param name="message"></param>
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
			CTrace_TracePrint (s_ModuleID, level, functionName, "#Exception: " + message);
		}
		catch {} 
	}
        
	public static void TraceException (int level, string functionName, string message, params object[] formatArgs)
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

			string formatedMessage = "#Exception: " + GetFormatedString(message, formatArgs);

			CTrace_TracePrint (s_ModuleID, level, functionName, formatedMessage);
		}
		catch {} 
	}
        
	/// <summary>
	/// The preferred way to trace Exceptions. 
	/// </summary>
	/// <param name="level"></param>
	/// <param name="functionName"></param>
	/// <param name="ex"></param>
	public static void TraceException (int level, string functionName, Exception ex)
	{
		// Checked here too so ex.ToString() is not built when tracing is disabled; a null ex
		// throws before reaching the inner try.
		if (s_ModuleID == int.MinValue) 
		{
			return;
		}

		// Delegates to the string overload, which adds the "#Exception: " prefix.
		TraceException(level, functionName, ex.ToString());
	}
	#region Private Fuctions
	/// <summary>
	/// Never returns null, so callers can prefix the result safely.
	/// </summary>
	private static string GetFormatedString(string message, params object[] formatArgs)
	{
		// Check whether the passed message is null or not. If message is null then we can not format the
		// string, so a placeholder text is returned instead.
		string setMessage=null;
		if(!String.IsNullOrEmpty(message))
		{
			// Check whether the passed Arguements are null or not. If true then return the message as is.
			//
			if((formatArgs==null)||(formatArgs.Length==0))
			{
				setMessage=message;
			}
			else
			{
				// use try catch to be safe. Incase of an error we just append the error to message and return
				// so that any exceptions in calling method remains untouched.
				try
				{
					// A message such as "a {1}" with one argument throws FormatException and takes
					// the fallback below.
					setMessage = String.Format(message, formatArgs);
				}
				catch(FormatException formatException)
				{
					// if error occurs the append the exception to the current message itself. so that the
					// data is not lost completely
					setMessage = message + " <#TraceFormatException:" + formatException.Message + ">";
				}
			}

		}
		else
		{
			// An empty message gives this placeholder even when arguments are supplied.
			setMessage="<Null Or Empty string passed as trace message>";
		}
		return setMessage;
	}
	#endregion
	}
}
