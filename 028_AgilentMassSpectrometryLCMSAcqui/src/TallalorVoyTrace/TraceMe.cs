/*
 * Forwards trace output from managed code to a native tracing library through P/Invoke.
 * TR_SET_MODULE must run first: it obtains a module id from the library, names it, and stores the
 * id in the shared static s_ModuleID. Until that succeeds, or after any failure, the id stays at
 * Int32.MinValue and every trace method returns at once. The print methods ask the library whether
 * tracing is on before building any text, prefix a severity tag, and format optional arguments
 * through GetFormatedString. The calls into the library sit inside catch-all blocks, so failures
 * there, including a library that cannot be loaded, do not reach the caller.
 */
using System;
using System.Runtime.InteropServices;
namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
  class TraceMe
  {
    // Win32 Dll entry points

    [DllImport("ctrace01.dll", CallingConvention=CallingConvention.Cdecl, CharSet=CharSet.Unicode, EntryPoint="?CTrace_Entry@@YA_NJJPAG@Z")]
    static extern private bool
      CTrace_Entry	(int lModuleId, 
      int level, 
      string funcName);

    /// <summary>
    /// Entry points are bound by their exact exported, decorated names, so the native signatures
    /// must not change; this return is marshaled as a single byte.
    /// </summary>
    [DllImport("ctrace01.dll", CallingConvention=CallingConvention.Cdecl, CharSet=CharSet.Unicode, EntryPoint="?CTrace_CreateModuleId@@YA_NPAJ@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    static extern private bool
      CTrace_CreateModuleId	(ref int pVal);

    [DllImport("ctrace01.dll", CallingConvention=CallingConvention.Cdecl, CharSet=CharSet.Unicode, EntryPoint="?CTrace_SetNameOfModule@@YA_NJPAG@Z")]
    [return: MarshalAs(UnmanagedType.I1)]
    static extern private bool
      CTrace_SetNameOfModule	(int lModuleId, 
      string newVal);

    [DllImport("ctrace01.dll", CallingConvention=CallingConvention.Cdecl, CharSet=CharSet.Unicode, EntryPoint="?CTrace_IsTraceOn@@YA_NXZ")]
    [return: MarshalAs(UnmanagedType.I1)]
    static extern private bool
      CTrace_IsTraceOn();

    [DllImport("ctrace01.dll", CallingConvention=CallingConvention.Cdecl, CharSet=CharSet.Unicode, EntryPoint="?CTrace_TracePrint@@YA_NJJPAG0@Z")]
    static extern private bool
      CTrace_TracePrint	(int lModuleId, 
      int level, 
      string funcName, 
      string strToTrace);

    [DllImport("ctrace01.dll", CallingConvention=CallingConvention.Cdecl, CharSet=CharSet.Unicode, EntryPoint="?CTrace_GetTraceFlag@@YA_NPAJ@Z")]
    static extern private bool
      CTrace_GetTraceFlag	(ref int pVal);

    [DllImport("ctrace01.dll", CallingConvention=CallingConvention.Cdecl, CharSet=CharSet.Unicode, EntryPoint="?CTrace_GetIndent@@YA_NPAJ@Z")]
    static extern private bool
      CTrace_GetIndent	(ref int pVal);

    [DllImport("ctrace01.dll", CallingConvention=CallingConvention.Cdecl, CharSet=CharSet.Unicode, EntryPoint="?CTrace_Exit@@YA_NJJPAG@Z")]
    static extern private bool
      CTrace_Exit	(int lModuleId, 
      int level, 
      string funcName);

    [DllImport("ctrace01.dll", CallingConvention=CallingConvention.Cdecl, CharSet=CharSet.Unicode, EntryPoint="?CTrace_GetNameOfModule@@YA_NJPAPAG@Z")]
    static extern private bool
      CTrace_GetNameOfModule	(int lModuleId, 
      ref string pVal);

    // trace levels the error dialog passes
    public const int TR_FLOW = 1;
    public const int TR_METHOD = 2;

    // module id
    private static int s_ModuleID = Int32.MinValue;

    /// <summary>
    /// Call once before tracing; traceKey becomes the module name. Both library calls must succeed,
    /// and if either returns false or throws, the id is reset to Int32.MinValue. Later trace calls
    /// then stay disabled instead of using a half-registered id.
    /// </summary>
    public static void TR_SET_MODULE(string traceKey)
    {
      try
      {
        // create trace objects
        if (CTrace_CreateModuleId(ref s_ModuleID) == false)
        {
          s_ModuleID = Int32.MinValue;
          return;
        }

        // set the module name
        if (CTrace_SetNameOfModule(s_ModuleID, traceKey) == false)
        {
          s_ModuleID = Int32.MinValue;
          return;
        }
      }
      catch 
      {
        s_ModuleID = Int32.MinValue;
        return;
      }
    }

    // for profiling
    public static void Entry(int level, string functionName)
    {
      // Entry and Exit skip the trace-on check and call the library whenever a module id exists.
      if (s_ModuleID == Int32.MinValue)
        return;

      try
      {
        CTrace_Entry(s_ModuleID, level, functionName);
      }
      catch
      {
        return;
      }
    }

    // for profiling 
    public static void Exit(int level, string functionName)
    {
      if (s_ModuleID == Int32.MinValue)
        return;
      try
      {
        CTrace_Exit(s_ModuleID, level, functionName);
      }
      catch
      {
        return;
      }
    }

    /// <summary>
    /// The false argument makes calls compile with a warning rather than an error. Unlike the
    /// tagged methods, this one sends the message without a severity prefix.
    /// </summary>
    [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
    public static void TracePrint(int level, string functionName, string message)
    {
      if (s_ModuleID == Int32.MinValue)
        return;
      try
      {
        // Checking the library's switch first skips the native print call when tracing is off.
        if (false == CTrace_IsTraceOn())
          return;

        // The level goes to the library unchanged, and the module id ties the line to the name set
        // in TR_SET_MODULE.
        CTrace_TracePrint(s_ModuleID, level, functionName, message);
      }
      catch
      {
        return;
      }
    }
    /// <summary>
    /// With no extra arguments the compiler picks this overload over the params one, so braces in
    /// message are passed literally and never go through string.Format.
    /// </summary>
    public static void TraceInfo(int level, string functionName, string message)
    {
      if (s_ModuleID == Int32.MinValue)
        return;
      try
      {
        if (false == CTrace_IsTraceOn())
          return;

        CTrace_TracePrint(s_ModuleID, level, functionName,"#Info: " + message);
      }
      catch
      {
        return;
      }
    }

    // Added direct formating to this function to avert calling traceInfo(... string.Format(.....)
    // If this function is not called, we avert string formating overhead completely which might be a calculation intensive 
    // operation at some occassions.
    public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
    {
      if (s_ModuleID == Int32.MinValue)
        return;
      try
      {
        if (false == CTrace_IsTraceOn())
          return;

        // Formatting happens only after the trace-on check, so its cost is paid only when output
        // is written. For example, message "Scan {0} of {1}" with arguments 3 and 10 gives "#Info:
        // Scan 3 of 10".
        string msg = "#Info: " + TraceMe.GetFormatedString(message, formatArgs);
        CTrace_TracePrint(s_ModuleID, level, functionName, msg);
      }
      catch
      {
        return;
      }
    }

    public static void TraceWarning(int level, string functionName, string message)
    {
      if (s_ModuleID == Int32.MinValue)
        return;
      try
      {
        if (false == CTrace_IsTraceOn())
          return;

        CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
      }
      catch
      {
        return;
      }
    } 

    public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
    {
      if (s_ModuleID == Int32.MinValue)
        return;
      try
      {
        if (false == CTrace_IsTraceOn())
          return;

        string msg = "#Warning: " + TraceMe.GetFormatedString(message, formatArgs);
        CTrace_TracePrint(s_ModuleID, level, functionName, msg);
      }
      catch
      {
        return;
      }
    }
    
    public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
    {
      if (s_ModuleID == Int32.MinValue)
        return;
      try
      {
        if (false == CTrace_IsTraceOn())
          return;

        string msg = "#Error: " + TraceMe.GetFormatedString(message, formatArgs);
        CTrace_TracePrint(s_ModuleID, level, functionName, msg);
      }
      catch
      {
        return;
      }
    }

    public static void TraceError(int level, string functionName, string message)
    {
      if (s_ModuleID == Int32.MinValue)
        return;
      try
      {
        if (false == CTrace_IsTraceOn())
          return;

        CTrace_TracePrint(s_ModuleID, level, functionName,"#Error: " + message);
      }
      catch
      {
        return;
      }
    }

    public static void TraceException(int level, string functionName, string message)
    {
      if (s_ModuleID == Int32.MinValue)
        return;
      try
      {
        if (false == CTrace_IsTraceOn())
          return;

        CTrace_TracePrint(s_ModuleID, level, functionName,"#Exception: " + message);
      }
      catch
      {
        return;
      }
    }

    public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
    {
      if (s_ModuleID == Int32.MinValue)
        return;
      try
      {
        if (false == CTrace_IsTraceOn())
          return;

        string msg = "#Exception: " + TraceMe.GetFormatedString(message, formatArgs);
        CTrace_TracePrint(s_ModuleID, level, functionName, msg);
      }
      catch
      {
        return;
      }
    }

    /// <summary>
    /// ex.ToString() supplies the type, message and stack trace. That text then goes through the
    /// three-argument TraceException, which repeats the id and trace-on checks.
    /// </summary>
    public static void TraceException(int level, string functionName, System.Exception ex)
    {
      if (s_ModuleID == Int32.MinValue)
        return;

      TraceException(level, functionName, ex.ToString());
    }

    /// <summary>
    /// Never returns null. A null or empty message becomes a fixed placeholder, and with no
    /// arguments or a null array the message is returned as is; otherwise string.Format is applied.
    /// </summary>
    static private string GetFormatedString(string message, params object[] formatArgs)
    {
      string retString;

      if (false == string.IsNullOrEmpty(message))
      {
        if (null != formatArgs && formatArgs.Length > 0)
        {
          try
          {
            retString = string.Format(message, formatArgs);
          }
          catch (FormatException e)
          {
            // A bad format does not lose the message. For example, "x={1}" with one argument
            // throws FormatException because index 1 is out of range. The result is then "x={1}
            // <#TraceFormatException:" followed by the exception text and ">".
            retString = message + " <#TraceFormatException:" + e.Message + ">";
          }
          
        }
        else
        {
          retString = message;
        } 
      }
      else
      {
        retString = "<Null Or Empty string passed as trace message>";
      }
      return retString;
    }
  }
}
