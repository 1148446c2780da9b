/*
 * Wraps a native tracing library in static methods that ResourceIDConfigRW calls when it enters,
 * leaves and reports from each traced method. TR_SET_MODULE must run first, because it stores a
 * module id in the shared static field. Until that succeeds, every other method returns at once.
 * Entry and Exit then pass straight to the native side, while the Info, Warning, Error and
 * Exception methods also need the native trace switch to be on and add a severity tag. Every
 * native call sits inside a catch-all, so tracing failures never reach the caller.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
  internal class TraceMe
  {
    #region EnumConstants

    /// <summary>
    /// While this field holds Int32.MinValue no module is registered and every trace method does
    /// nothing, so tracing stays off quietly if registration failed or never ran.
    /// </summary>
    private static int s_ModuleID = Int32.MinValue;

    #endregion EnumConstants

    #region Public Methods

    // method to create, initialize trace module for individual projects
    public static void TR_SET_MODULE(string traceKey)
    {
      try
      {
        // The native call writes the new id through the reference, so a false return could leave a
        // partial value in the field; resetting it to the sentinel keeps tracing disabled.
        if (CTrace_CreateModuleId(ref s_ModuleID) == false)
        {
          s_ModuleID = Int32.MinValue;
          return;
        }
        // Names the module after the given key, which is Globals.TraceKey for ResourceIDConfigRW;
        // the id is kept only if naming succeeds too.
        if (CTrace_SetNameOfModule(s_ModuleID, traceKey) == false)
        {
          s_ModuleID = Int32.MinValue;
          return;
        }
      }
      catch
      {
        // A missing native library shows up here as an exception such as DllNotFoundException; it
        // is turned into the disabled state so the calling constructor does not fail.
        s_ModuleID = Int32.MinValue;
      }

    }

    // this method needs to be called whenever you enter a function/method to be traced
    public static void Entry(int level, string functionName)
    {
      if (s_ModuleID == Int32.MinValue)
      {
        return;
      }

      try
      {
        // Unlike the message methods, Entry and Exit do not ask whether tracing is switched on;
        // they call the native side whenever a module is registered.
        CTrace_Entry(s_ModuleID, level, functionName);
      }
      catch
      {

      }
    }

    // this method needs to be called whenever you exit a function/method to be traced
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
        // The switch is checked before any message text is built, so no string work is done while
        // tracing is off.
        if (CTrace_IsTraceOn() == false)
        {
          return;
        }

        CTrace_TracePrint(s_ModuleID, level, functionName, message);
      }
      catch
      {
      }
    }

    public static void TraceInfo(int level, string functionName, string message)
    {
      if (s_ModuleID == Int32.MinValue)
      {
        return;
      }

      try
      {
        if (CTrace_IsTraceOn() == false)
        {
          return;
        }

        CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
      }
      catch
      {
      }
    }

    /// <summary>
    /// This params overload formats through GetFormatedString. A call with no extra arguments binds
    /// to the three-argument overload instead, which joins the raw message to the tag with no
    /// format handling.
    /// </summary>
    public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
    {
      if (s_ModuleID == Int32.MinValue)
      {
        return;
      }

      try
      {
        if (CTrace_IsTraceOn() == false)
        {
          return;
        }
        var strToTrace = "#Info: " + GetFormatedString(message, formatArgs);
        {
          CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
        }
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
        if (CTrace_IsTraceOn() == false)
        {
          return;
        }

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
        if (CTrace_IsTraceOn() == false)
        {
          return;
        }
        var strToTrace = "#Warning: " + GetFormatedString(message, formatArgs);
        {
          CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
        }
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
        if (CTrace_IsTraceOn() == false)
        {
          return;
        }
        var strToTrace = "#Error: " + GetFormatedString(message, formatArgs);

        {
          CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
        }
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
        if (CTrace_IsTraceOn() == false)
        {
          return;
        }

        CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);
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
        if (CTrace_IsTraceOn() == false)
        {
          return;
        }

        CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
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
        if (CTrace_IsTraceOn() == false)
        {
          return;
        }
        var strToTrace = "#Exception: " + GetFormatedString(message, formatArgs);
        {
          CTrace_TracePrint(s_ModuleID, level, functionName, strToTrace);
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// ex.ToString() includes the stack trace, and the string overload repeats the registration and
    /// switch checks before printing.
    /// </summary>
    public static void TraceException(int level, string functionName, Exception ex)
    {
      if (s_ModuleID == Int32.MinValue)
      {
        return;
      }
      TraceException(level, functionName, ex.ToString());
    }

    //method to format the trace string
    private static string GetFormatedString(string message, params object[] formatArgs)
    {
      string traceString;
      // A null or empty message is replaced by a fixed placeholder, so the trace line is never
      // blank.
      if (!string.IsNullOrEmpty(message))
      {
        //format the message with format Arguments
        if (formatArgs != null && formatArgs.Length > 0)
        {
          // For example, "Device {0}" with argument "X" gives "Device X". "Device {1}" with one
          // argument throws FormatException, so the raw message is kept with the error text
          // appended.
          try
          {
            traceString = string.Format(message, formatArgs);
          }
          catch (FormatException ex)
          {
            traceString = message + " <#TraceFormatException:" + ex.Message + ">";
          }
        }
        else
        {
          // With no arguments the message skips string.Format, so literal braces such as "{x}"
          // come through unchanged.
          traceString = message;
        }

      }
      else
      {
        traceString = "<Null Or Empty string passed as trace message>";
      }
      return traceString;
    }

    #endregion Public Methods

    #region DLL Wrapper method

    /// <summary>
    /// Every import marshals strings as UTF-16, uses the cdecl convention and names an exact
    /// exported symbol as its entry point.
    /// </summary>
    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern bool CTrace_Entry(Int32 lModuleId, Int32 level, string funcName);

    /// <summary>
    /// One-byte return marshaling makes the native boolean read correctly, and TR_SET_MODULE relies
    /// on this result to decide whether tracing is enabled.
    /// </summary>
    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool CTrace_CreateModuleId(ref Int32 pVal);

    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool CTrace_SetNameOfModule(Int32 lModuleId, string newVal);

    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool CTrace_IsTraceOn();

    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern bool CTrace_TracePrint(Int32 lModuleId, Int32 level, string funcName, string strToTrace);

    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern bool CTrace_GetTraceFlag(ref Int32 pVal);

    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern bool CTrace_GetIndent(ref Int32 pVal);

    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern bool CTrace_Exit(Int32 lModuleId, Int32 level, string funcName);

    [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern bool CTrace_GetNameOfModule(Int32 lModuleId, ref String pVal);
    #endregion DLL Wrapper method

  }
}
