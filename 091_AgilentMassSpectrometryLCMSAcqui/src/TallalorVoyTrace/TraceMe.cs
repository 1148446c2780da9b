/*
 * Wraps a native tracing library in static methods that never pass an exception back to the
 * caller. TR_SET_MODULE must run first. It gets a module id from the native side, names the module
 * with the trace key and keeps the id in s_ModuleID. If any step fails, the field is set to the
 * sentinel Int32.MinValue, and every other method then returns at once. Entry and Exit forward
 * their calls directly. The message methods first ask whether tracing is on, then add a severity
 * tag and pass the text to the native print call.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
  class TraceMe
  {
    /// <summary>
    /// This field is shared by every method. Int32.MinValue means there is no usable module, so
    /// nothing is traced until TR_SET_MODULE succeeds.
    /// </summary>
    static int s_ModuleID = Int32.MinValue;
    /// <summary>
    /// The imports take Unicode strings and use the cdecl convention. Each one is bound by its
    /// EntryPoint string, which must match the export in the native library exactly.
    /// </summary>
    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern bool CTrace_Entry(int lModuleId, int level, String funcName);
    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool CTrace_CreateModuleId(ref int pVal);
    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool CTrace_SetNameOfModule(int lModuleId, String newVal);
    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool CTrace_IsTraceOn();
    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern bool CTrace_TracePrint(int lModuleId, int level, String funcName, String strToTrace);
    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern bool CTrace_GetTraceFlag(ref int pVal);
    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern bool CTrace_GetIndent(ref int pVal);
    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern bool CTrace_Exit(int lModuleId, int level, String funcName);
    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern bool CTrace_GetNameOfModule(int lModuleId, ref String pVal);

    public static void TR_SET_MODULE(string traceKey)
    {
      try
      {
        // The native call writes the id straight into s_ModuleID through ref. On failure, whatever
        // it left there is replaced by the sentinel, so the other methods stay inert.
        if(!CTrace_CreateModuleId(ref s_ModuleID))
        {
          s_ModuleID = Int32.MinValue;
          return;
        }
        // An id that cannot be named is also discarded, so tracing runs only with a module that is
        // fully set up.
        if(!CTrace_SetNameOfModule(s_ModuleID, traceKey))
        {
          s_ModuleID = Int32.MinValue;
          return;
        }
      }
      catch
      {
        // An exception from the native calls also turns tracing off instead of reaching the
        // caller. One example is a DllNotFoundException or EntryPointNotFoundException raised on
        // first use.
        s_ModuleID = Int32.MinValue;
      }
    }

    /// <summary>
    /// Unlike the message methods, Entry and Exit do not check CTrace_IsTraceOn. Once a module
    /// exists, each call reaches the native side.
    /// </summary>
    public static void Entry(int level, string functionName)
    {
      if (s_ModuleID == Int32.MinValue)
      {
        return;
      }
      try
      {
        // The native result is ignored and any exception is swallowed, so tracing cannot change
        // the caller's control flow.
        CTrace_Entry(s_ModuleID, level, functionName);
      }
      catch
      {
      }
    }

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

    [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.")]
    public static void TracePrint(int level, string functionName, string message)
    {
      if (s_ModuleID == Int32.MinValue)
      {
        return;
      }
      try
      {
        // The trace flag is queried on every call rather than cached, so its current native value
        // always applies.
        if(!CTrace_IsTraceOn())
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
    /// A call with exactly three arguments binds to this overload, not the params one. The message
    /// is concatenated as is, so braces stay literal, and a null message yields just the tag.
    /// </summary>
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
        CTrace_TracePrint(s_ModuleID, level, functionName, ("#Info: " + message));
      }
      catch
      {
      }
    }

    /// <summary>
    /// The text passes through GetFormatedString. For example, the message "Step {0} of {1}" with
    /// the arguments 2 and 5 becomes "#Info: Step 2 of 5".
    /// </summary>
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
        string formatedMsg = "#Info: " + GetFormatedString(message, formatArgs);
        CTrace_TracePrint(s_ModuleID, level, functionName, formatedMsg);
      }
      catch
      {
      }
    }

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
        CTrace_TracePrint(s_ModuleID, level, functionName, ("#Warning: " + message));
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
        if (!CTrace_IsTraceOn())
        {
          return;
        }
        string formatedMsg = "#Warning: " + GetFormatedString(message, formatArgs);
        CTrace_TracePrint(s_ModuleID, level, functionName, formatedMsg);
      }
      catch
      {
      }
    }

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
        string formatedMsg = "#Error: " + GetFormatedString(message, formatArgs);
        CTrace_TracePrint(s_ModuleID, level, functionName, formatedMsg);
      }
      catch
      {
      }
    }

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
        CTrace_TracePrint(s_ModuleID, level, functionName, ("#Error: " + message));
      }
      catch
      {
      }
    }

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
        CTrace_TracePrint(s_ModuleID, level, functionName, ("#Exception: " + message));
      }
      catch
      {
      }
    }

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
        string formatedMsg = "#Exception: " + GetFormatedString(message, formatArgs);
        CTrace_TracePrint(s_ModuleID, level, functionName, formatedMsg);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Sends ex.ToString(), which holds the type, the message and the stack trace, through the
    /// plain overload. That overload checks the module and the trace flag again.
    /// </summary>
    public static void TraceException(int level, string functionName, Exception ex)
    {
      if (s_ModuleID == Int32.MinValue)
      {
        return;
      }
      TraceException(level, functionName, ex.ToString());
    }
    
    private static string GetFormatedString(string message, params object[] formatArgs)
    {
      string ret;
      if (!String.IsNullOrEmpty(message))
      {
        // With no format arguments the message is returned unformatted, so braces such as "{0}"
        // are kept as written.
        if ((formatArgs != null) && (formatArgs.Length > 0))
        {
          try
          {
            ret = String.Format(message, formatArgs);
          }
          catch (FormatException ex)
          {
            // A bad format keeps the raw message and appends the exception text, so the trace line
            // is not lost. For example, "{1}" with one argument triggers this path.
            ret = message + " <#TraceFormatException:" + ex.Message + ">";
          }
        }
        else
        {
          ret = message;
        }
      }
      else
      {
        // A null or empty message is replaced by a fixed notice, so the trace still shows that the
        // call happened.
        ret = "<Null Or Empty string passed as trace message>";
      }
      return ret;
    }
  }
}
