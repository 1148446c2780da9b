/*
 * Wraps a native tracing library, reached through P/Invoke, in static methods. TR_SET_MODULE must
 * run first: it registers a module id in the shared field s_ModuleID and names it. Until that
 * succeeds, every public method returns at once, and after any failure tracing stays off. The
 * message methods also ask the library whether tracing is on before building text, add a category
 * prefix and swallow every exception, so a trace call never throws into its caller. The TraceLevel
 * overloads cast the level to int and forward it.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
  internal class TraceMe
  {
    /// <summary>
    /// Int32.MinValue means no module is registered, and every public method tests for it. Because
    /// the field is static, one registration serves all callers in the process.
    /// </summary>
    static int s_ModuleID = Int32.MinValue;//declared as a static member

    /// <summary>The trace levels the optimizer's files name on the class.</summary>
    public const int TRACE_LEVEL_1 = 1;
    public const int TRACE_LEVEL_2 = 2;

    #region Handling Of CTrace Dll
    /// <summary>
    /// Each EntryPoint must match the exported symbol exactly, because the C# method name is not
    /// used for binding. CharSet.Unicode passes strings as UTF-16.
    /// </summary>
    [DllImport("ctrace01.dll",
                EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z",
                CharSet = CharSet.Unicode,
                CallingConvention = CallingConvention.Cdecl)]
    static private extern bool CTrace_Entry(int lModuleId,
                                           int level,
                                           string funcName);


    /// <summary>
    /// The native side writes the new id back through the ref parameter, which is why TR_SET_MODULE
    /// passes s_ModuleID itself.
    /// </summary>
    [DllImport("ctrace01.dll",
                EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z",
                CharSet = CharSet.Unicode,
                CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    static private extern bool
        CTrace_CreateModuleId(ref int pVal);

    [DllImport("ctrace01.dll",
                EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z",
                CharSet = CharSet.Unicode,
                CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    static private extern bool
        CTrace_SetNameOfModule(int lModuleId, string newVal);

    [DllImport("ctrace01.dll",
                EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ",
                CharSet = CharSet.Unicode,
                CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    static private extern bool
        CTrace_IsTraceOn();

    [DllImport("ctrace01.dll",
                EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z",
                CharSet = CharSet.Unicode,
                CallingConvention = CallingConvention.Cdecl)]
    static private extern bool
        CTrace_TracePrint(int lModuleId, int level, string funcName, string strToTrace);

    [DllImport("ctrace01.dll",
                EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z",
                CharSet = CharSet.Unicode,
                CallingConvention = CallingConvention.Cdecl)]
    static private extern bool
        CTrace_GetTraceFlag(ref int pVal);

    [DllImport("ctrace01.dll",
                EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z",
                CharSet = CharSet.Unicode,
                CallingConvention = CallingConvention.Cdecl)]
    static private extern bool
        CTrace_GetIndent(ref int pVal);

    [DllImport("ctrace01.dll",
                EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z",
                CharSet = CharSet.Unicode,
                CallingConvention = CallingConvention.Cdecl)]
    static private extern bool
    CTrace_Exit(int lModuleId, int level, string funcName);

    [DllImport("ctrace01.dll",
                EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z",
                CharSet = CharSet.Unicode,
                CallingConvention = CallingConvention.Cdecl)]
    static private extern bool
        CTrace_GetNameOfModule(int lModuleId, ref string pVal);

    

    #endregion //CTrace Dll Related


    #region Public Interface To LowLevelTrace

    /// <summary>
    /// Two native calls run in order: create an id, then attach traceKey as its name. If either
    /// returns false or throws, the field goes back to the sentinel, so a half-registered id is
    /// never used. Calling this again creates a fresh id.
    /// </summary>
    public static void TR_SET_MODULE(string traceKey)
    {
        try
        {
            if (CTrace_CreateModuleId(ref s_ModuleID) == false)
            {
                s_ModuleID = Int32.MinValue;
                return;
            }

            if (CTrace_SetNameOfModule(s_ModuleID, traceKey) == false)
            {
                s_ModuleID = Int32.MinValue;
                return;
            }
        }
        catch
        {
            // This untyped catch also covers the library or an export failing to load, for example
            // a missing DLL. Tracing is then simply disabled.
            s_ModuleID = Int32.MinValue;
        }
    }


    /// <summary>
    /// This function should be used to trace function entry
    /// </summary>
    /// <param name="level"></param>
    /// <param name="functionName"></param>
    public static void Entry(int level, string functionName)
    {
        // Unlike the message methods, Entry and Exit do not check CTrace_IsTraceOn, so once a
        // module exists the library is called every time.
        if (s_ModuleID == Int32.MinValue)
            return;

        try
        {
            CTrace_Entry(s_ModuleID, level, functionName);    
        }
        catch
        { }
    }


    /// <summary>
    /// This function should be used to trace funciton exit
    /// </summary>
    /// <param name="level"></param>
    /// <param name="functionName"></param>
    public static void Exit(int level, string functionName)
    {
        if (s_ModuleID == Int32.MinValue)
            return;

        try
        {
            CTrace_Exit(s_ModuleID, level, functionName);
        }
        catch
        { }
    }

    /// <summary>
    /// This function should be used to trace any messages inside functions
    /// </summary>
    /// <param name="level"></param>
    /// <param name="functionName"></param>
    /// <param name="message"></param>
    [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
    public static void TracePrint(int level, string functionName, string message)
    {
        if (s_ModuleID == Int32.MinValue)
            return;
        try
        {
            // The check comes before any string is built, so no concatenation or native print
            // happens while tracing is off.
            if (CTrace_IsTraceOn() == false)
                return;

            // The result is ignored, so a failed print has no effect on the caller.
            bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, message);
        }
        catch
        { }
    }

    /// <summary>
    /// For Info only messages
    /// </summary>
    /// <param name="level"></param>
    /// <param name="functionName"></param>
    /// <param name="message"></param>
    public static void TraceInfo(int level, string functionName, string message)
    {
        if (s_ModuleID == Int32.MinValue)
            return;
        try
        {
            if (CTrace_IsTraceOn() == false)
                return;

            bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
        }
        catch
        { }
    }

    /// <summary>
    ///  For Info only messages
    /// </summary>
    /// <param name="level"></param>
    /// <param name="functionName"></param>
    /// <param name="message"></param>
    /// <param name="formatArgs"></param>
    public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
    {
        if (s_ModuleID == Int32.MinValue)
            return;
        try
        {
            if (CTrace_IsTraceOn() == false)
                return;

            // Formatting happens only after the on-check, so arguments are not formatted when
            // nothing will be printed. GetFormatedString turns a bad format or an empty message
            // into text instead of throwing.
            string newMsg = "#Info: " + GetFormatedString(message, formatArgs);

            bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, newMsg);
        }
        catch
        { }
    }

    public static void TraceWarning(int level, string functionName, string message)
    {
        if (s_ModuleID == Int32.MinValue)
            return;
        try
        {
            if (CTrace_IsTraceOn() == false)
                return;

            bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
        }
        catch
        { }
    }

    public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
    {
        if (s_ModuleID == Int32.MinValue)
            return;
        try
        {
            if (CTrace_IsTraceOn() == false)
                return;

            string newMsg = "#Warning: " + GetFormatedString(message, formatArgs);

            bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, newMsg);
        }
        catch
        { }
    }

    public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
    {
        if (s_ModuleID == Int32.MinValue)
            return;
        try
        {
            if (CTrace_IsTraceOn() == false)
                return;

            string newMsg = "#Error: " + GetFormatedString(message, formatArgs);

            bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, newMsg);
        }
        catch
        { }
    }

    public static void TraceError(int level, string functionName, string message)
    {
        if (s_ModuleID == Int32.MinValue)
            return;
        try
        {
            if (CTrace_IsTraceOn() == false)
                return;

            bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);
        }
        catch
        { }
    }


    public static void TraceException(int level, string functionName, string message)
    {
        if (s_ModuleID == Int32.MinValue)
            return;
        try
        {
            if (CTrace_IsTraceOn() == false)
                return;

            bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
        }
        catch
        { }
    }

    public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
    {
        if (s_ModuleID == Int32.MinValue)
            return;
        try
        {
            if (CTrace_IsTraceOn() == false)
                return;

            string newMsg = "#Exception: " + GetFormatedString(message, formatArgs);

            bool retVal = CTrace_TracePrint(s_ModuleID, level, functionName, newMsg);
        }
        catch
        { }
    }

    public static void TraceException(int level, string functionName, System.Exception ex)
    {
        if (s_ModuleID == Int32.MinValue)
            return;
        // Exception.ToString includes the type, the message and the stack trace. The string
        // overload then applies the on-check and the "#Exception: " prefix. The early return skips
        // building that string when no module is registered.
        TraceException(level, functionName, ex.ToString());
    }

    /// <summary>The calls of the optimizer's report code, which names its levels by System.Diagnostics.TraceLevel.</summary>
    public static void Entry(System.Diagnostics.TraceLevel level, string functionName) { Entry((int)level, functionName); }
    public static void Exit(System.Diagnostics.TraceLevel level, string functionName) { Exit((int)level, functionName); }
    /// <summary>
    /// System.Diagnostics.TraceLevel casts as Off=0, Error=1, Warning=2, Info=3, Verbose=4. So
    /// TraceLevel.Error arrives as level 1, the same as TRACE_LEVEL_1. formatArgs is already an
    /// object[], so it is passed on as the params array rather than wrapped again.
    /// </summary>
    public static void TraceInfo(System.Diagnostics.TraceLevel level, string functionName, string message, params object[] formatArgs) { TraceInfo((int)level, functionName, message, formatArgs); }
    public static void TraceError(System.Diagnostics.TraceLevel level, string functionName, string message, params object[] formatArgs) { TraceError((int)level, functionName, message, formatArgs); }
    public static void TraceException(System.Diagnostics.TraceLevel level, string functionName, System.Exception ex) { TraceException((int)level, functionName, ex); }

    /// <summary>
    /// Produces the text in one of three ways. ("Mass {0}", [118.1]) gives "Mass 118.1". ("Mass
    /// {1}", [118.1]) raises FormatException and gives "Mass {1} &lt;#TraceFormatException:…&gt;"
    /// with the runtime's message. A null or empty message gives a fixed placeholder.
    /// </summary>
    private static string GetFormatedString(string message, params object[] formatArgs)
    {
        string strFormatedMessage;
        if (!string.IsNullOrEmpty(message))
        {
            // With null or no arguments the message is returned as written, so braces in plain
            // text are never parsed and cannot throw.
            if (formatArgs != null && formatArgs.Length > 0)
            {
                try
                {
                    strFormatedMessage = String.Format(message, formatArgs);
                }
                catch (FormatException traceFormatException)
                {
                    // Only FormatException is caught here. Any other exception reaches the
                    // caller's catch-all, which drops that trace line.
                    strFormatedMessage = message + " <#TraceFormatException:" + traceFormatException.Message + ">";
                } 
            }
            else
            {
                strFormatedMessage = message;
            }
        }
        else
        {
            strFormatedMessage = "<Null Or Empty string passed as trace message>";
        }

        return strFormatedMessage;      
    }

    #endregion
  }
}
