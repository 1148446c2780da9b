using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Trace class provides tracing functionality via magellan-trace.
    /// </summary>
    /// <code>
    /// // Setting Trace Module:
    /// TraceMe.TR_SET_MODULE("Voyager.DataAcquisition.Methods"); // TR_SET_MODULE() needs to be called before any trace can be used.
    /// void SetModuleName(string name); // set the name of module that is being traced.
    /// 
    /// // Using Trace:
    /// TraceMe.Entry mm(1, "VoyMethodDataAccEng#SaveMethodWithInfo( idmpMethodID=012... )"),
    /// TraceMe.Exit();
    /// TraceMe.TraceInfo("Hello World");
    /// TraceMe.TraceError("Method returned with E_FAIL_RET");
    /// 
    /// // Enabling Trace using Magellan:
    /// Run "Trace" to open the trace window
    /// Enter "agtvoydataacqengine on" command.
    /// 
    /// // Disable Trace:
    /// Enter "off" command
    /// </code>
    internal class TraceMe
    {
        /// <summary>Trace levels of the part's function entries and of their details.</summary>
        public const int _LEVEL_FUNCTION_ = 1;
        public const int _LEVEL_FUNCTIONDETAILED_ = 2;

        /// <summary>Trace levels by kind: the tab's user actions (run) and its data handling.</summary>
        internal static class TM
        {
            public const int RUN = 1;
            public const int DATA = 2;
        }

        #region Interop calls to ctrace01.dll
        /// <summary>
        /// FORMAL DEFINITION -
        /// __declspec( dllexport ) BOOL  
        /// /__stdcall CTrace_Entry( LONG lModuleId, LONG lLevel, CONST WCHAR* strFuncName );
        /// </summary>
        /// <param name="lModuleId">Unique Id of the module.</param>
        /// <param name="level">Level.</param>
        /// <param name="funcName">Name of the function being entered.</param>
        /// <returns>Returns true if successful else false.</returns>
        [DllImport( "ctrace01.dll", CharSet =CharSet.Unicode,  CallingConvention=CallingConvention.Cdecl, EntryPoint="?CTrace_Entry@@YA_NJJPAG@Z")]
        private extern static bool CTrace_Entry( int lModuleId, int level, string funcName );
        
        /// <summary>
        /// FORMAL DEFINITION
        /// __declspec( dllexport ) BOOL CTrace_CreateModuleId( long* pVal );
        /// </summary>
        /// <param name="pVal">Unique Module Id allocated by CTrace for each module that need tracing.</param>
        /// <returns>Returns true if successful else false.</returns>
        [DllImport( "ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z" )]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_CreateModuleId(ref int pVal );

        /// <summary>
        /// FORMAL DEFINITION
        /// __declspec( dllexport ) BOOL      CTrace_SetNameOfModule( LONG lModuleId, const WCHAR *newVal );
        /// </summary>
        /// <param name="lModuleId">Unique module ID allocated to the module.</param>
        /// <param name="newVal">New name to be assigned to module.</param>
        /// <returns>Returns true if successfull else false.</returns>
        [DllImport( "ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z" )]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_SetNameOfModule( int lModuleId, string newVal );

        /// <summary>
        /// FORMAL DEFINITION
        /// __declspec(dllexport) BOOL CTrace_IsTraceOn();
        /// </summary>
        /// <returns>Returns true if trace is on else false.</returns>
        [DllImport("ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ")]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_IsTraceOn();

        /// <summary>
        /// FORMAL DEFINITION
        /// __declspec( dllexport ) BOOL  CTrace_TracePrint( LONG lModuleId, LONG lLevel, CONST WCHAR* strFuncName, CONST WCHAR* strToTrace );
        /// </summary>
        /// <param name="lModuleId">Unique Id of the module.</param>
        /// <param name="level">Level.</param>
        /// <param name="funcName">Name of the function being entered.</param>
        /// <param name="strToTrace">Message to trace.</param>
        /// <returns>Returns true if successfull else false.</returns>
        [DllImport( "ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z" )]
        private extern static  bool CTrace_TracePrint( int lModuleId, int level, string funcName, string strToTrace );

        /// <summary>
        /// FORMAL DEFINITION
        /// STDMETHOD(GetTraceFlag)( CTRACEMODE *pVal );
        /// </summary>
        /// <param name="pVal">Gets the trace value flag.</param>
        /// <returns>Returns true if successful else false.</returns>
        [DllImport( "ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z" )]
        private extern static bool CTrace_GetTraceFlag( ref int pVal );

        /// <summary>
        /// FORMAL DEFINITION
        /// __declspec( dllexport ) BOOL CTrace_GetIndent( long* pVal );
        /// </summary>
        /// <param name="pVal">Indent value to pVal.</param>
        /// <returns>Returns true if successful else false.</returns>
        [DllImport( "ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z" )]
        private extern static bool CTrace_GetIndent( ref int pVal );

        /// <summary>
        /// /__declspec( dllexport ) BOOL CTrace_Exit( LONG lModuleId, LONG lLevel, CONST WCHAR* strFuncName );
        /// </summary>
        /// <param name="lModuleId">Unique Id of the module.</param>
        /// <param name="level">Level.</param>
        /// <param name="funcName">Name of the function being entered.</param>
        /// <returns>Returns true if successfull else fase.</returns>
        [DllImport( "ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z" )]
        private extern static bool CTrace_Exit( int lModuleId, int level, string funcName );

        /// <summary>
        /// FORMAL DEFINITION
        /// __declspec( dllexport ) BOOL CTrace_GetNameOfModule( LONG lModuleId, WCHAR **pVal );
        /// </summary>
        /// <param name="lModuleId">Unique Module Id.</param>
        /// <param name="pVal">Name of the module.</param>
        /// <returns>Returns true if successful else tfalse.</returns>
        [DllImport( "ctrace01.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z" )]
        private extern static bool CTrace_GetNameOfModule( int lModuleId, ref string pVal );
        #endregion

        #region Private Fields
        /// <summary>Unique ID of the module to be traced.</summary>
        static private int s_ModuleID = int.MinValue;
        #endregion

        #region Public Class Methods
        /// <summary>
        /// Initialize Magellan Interface.
        /// To be called before any trace can be issued.
        /// </summary>
        /// <param name="traceKey">Name of the module to be traced through magellan. 
        /// Typical usage "Hunter.Applications.MyApps#MyMethod", or
        /// "void MyClass::MyMethod()", or "myexewithoutspaces".
        /// </param>
        /// <example>
        /// TRACE::TR_SET_MODULE("Voyager.DataAcquisition.Methods").
        /// </example>
        public static void TR_SET_MODULE( string traceKey )
        {
            // Registration is all or nothing. int.MinValue marks "no module", and every trace
            // method checks for it and returns at once, so any failure here quietly turns tracing
            // off instead of throwing into the caller.
            try
            {
                // The native call writes the new id straight into s_ModuleID through the ref.
                // After a failed call the field may hold an id that was never named, so it is put
                // back to int.MinValue.
                if( !CTrace_CreateModuleId( ref s_ModuleID ) )
                {
                    // The sentinel is restored so later trace calls skip the native library
                    // instead of using an id it refused.
                    s_ModuleID = int.MinValue;
                    return;
                }

                // The module is named only after an id exists. If naming fails the id is dropped,
                // so nothing is traced under a module with no name.
                if( !CTrace_SetNameOfModule( s_ModuleID, traceKey ) )
                {
                    s_ModuleID = int.MinValue;
                    return;
                }
            }
            catch
            {
                // Any exception here, such as ctrace01.dll or one of its entry points not being
                // found, leaves tracing disabled rather than stopping startup.
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Call from function entry point where you want to start tracing.
        /// Must be matched by call to TraceMe.Exit AND
        /// parameters must be same for both matching calls.
        /// </summary>
        /// <param name="level">The trace level. Normal Level is 1.</param>
        /// <param name="functionName">The name of the function that needs tracing. 
        /// Typical usage "Voyager::CMyClass::MyMethod( idList=012... )", or
        /// "void MyClass::MyMethod( int inp1 )", or "MyClassMethod()".
        /// </param>
        /// <example>
        /// TraceMe.Entry("VoyMethodDataAccEng#SaveMethodWithInfo( idmpMethodID=012... )");
        /// TraceMe.TraceInfo("Hello World");
        /// TraceMe.TraceError("Method returned with E_FAIL_RET");
        /// TraceMe.Exit();
        /// </example>
        public static void Entry( int level, string functionName )
        {
            // Entry and Exit do not check CTrace_IsTraceOn, so they reach the native library on
            // every call once a module is registered. Pass the same level and name to both calls
            // so they pair up.
            if( TraceMe.s_ModuleID != int.MinValue )
            {
                try
                {
                    // The bool result is ignored. A failed or throwing native call must never
                    // affect the traced code.
                    CTrace_Entry( TraceMe.s_ModuleID, level, functionName );
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Must match previous call to TraceMe.Entry.
        /// </summary>
        public static void Exit( int level, string functionName )
        {
            if( TraceMe.s_ModuleID != int.MinValue )
            {
                try
                {
                    // Must use the same level and functionName as the matching Entry call.
                    CTrace_Exit( TraceMe.s_ModuleID, level, functionName );
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Trace a message on disk file.
        /// </summary>
        /// <param name="level">The trace level. Normal Level is 1.</param>
        /// <param name="functionName">The name of the Function that needs tracing.</param>
        /// <param name="message">Message to be traced.</param>
        [Obsolete( "Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need." )]
        public static void TracePrint( int level, string functionName, string message )
        {
            // return immediately if module Id is not valid.
            if( TraceMe.s_ModuleID == int.MinValue )
            {
                return;
            }

            // Native calls can throw marshalling or load exceptions. Every public method swallows
            // them so tracing can never break the caller.
            try
            {
                // The on/off check comes after the module check and before any string is built, so
                // disabled tracing costs one native call.
                if( !CTrace_IsTraceOn() )
                {
                    return;
                }

                CTrace_TracePrint( TraceMe.s_ModuleID, level, functionName, message );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace Info type of message on disk file.
        /// </summary>
        /// <param name="level">The trace level. Normal Level is 1.</param>
        /// <param name="functionName">The name of the Function that needs tracing.</param>
        /// <param name="message">Message to be traced.</param>
        public static void TraceInfo( int level, string functionName, string message )
        {
            // return immediately if module Id is not valid.
            if( TraceMe.s_ModuleID == int.MinValue )
            {
                return;
            }

            try
            {
                if( !CTrace_IsTraceOn() )
                {
                    return;
                }

                // The "#Info: " prefix tags the message kind, since all kinds go through the same
                // CTrace_TracePrint export.
                CTrace_TracePrint( TraceMe.s_ModuleID, level, functionName, "#Info: " + message );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace Info type of message on disk file.
        /// </summary>
        /// <param name="level">The trace level. Normal Level is 1.</param>
        /// <param name="functionName">The name of the Function that needs tracing.</param>
        /// <param name="message">Message, in formated form like "Out of {0:d} params, only {1:d} params are valid", to be traced.</param>
        /// <param name="formatArgs">List of objects to be used to format message.</param>
        public static void TraceInfo( int level, string functionName, string message, params object[] formatArgs )
        {
            // return immediately if module Id is not valid.
            if( TraceMe.s_ModuleID == int.MinValue )
            {
                return;
            }

            // The format work sits inside the try. Any exception other than FormatException thrown
            // while formatting the arguments is caught here, and the message is dropped.
            try
            {
                // This check runs before GetFormatedString, so format arguments are never
                // formatted while tracing is off.
                if( !CTrace_IsTraceOn() )
                {
                    return;
                }

                // For example, message "Out of {0:d} params, only {1:d} params are valid" with
                // arguments 5 and 3 is traced as "#Info: Out of 5 params, only 3 params are
                // valid".
                string msgToTrace = "#Info: " + GetFormatedString( message, formatArgs );
                CTrace_TracePrint( TraceMe.s_ModuleID, level, functionName, msgToTrace );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace Warning type of message on disk file.
        /// </summary>
        /// <param name="level">The trace level. Normal Level is 1.</param>
        /// <param name="functionName">The name of the Function that needs tracing.</param>
        /// <param name="message">Message to be traced.</param>
        public static void TraceWarning( int level, string functionName, string message )
        {
            // return immediately if module Id is not valid.
            if( TraceMe.s_ModuleID == int.MinValue )
            {
                return;
            }

            try
            {
                if( !CTrace_IsTraceOn() )
                {
                    return;
                }

                // Same as TraceInfo apart from the "#Warning: " prefix. Only the prefix tells the
                // kinds apart in the trace output.
                CTrace_TracePrint( TraceMe.s_ModuleID, level, functionName, "#Warning: " + message );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace Warning type of message on disk file.
        /// </summary>
        /// <param name="level">The trace level. Normal level is 1.</param>
        /// <param name="functionName">The name of the Function that needs tracing.</param>
        /// <param name="message">Message, in formated form like "Out of {0:d} params, only {1:d} params are valid", to be traced.</param>
        /// <param name="formatArgs">List of objects to be used to format message.</param>
        public static void TraceWarning( int level, string functionName, string message, params object[] formatArgs )
        {
            // return immediately if module Id is not valid.
            if( TraceMe.s_ModuleID == int.MinValue )
            {
                return;
            }

            try
            {
                if( !CTrace_IsTraceOn() )
                {
                    return;
                }

                // Formatting runs only after both the module check and the on/off check have
                // passed.
                string msgToTrace = "#Warning: " + GetFormatedString( message, formatArgs );
                CTrace_TracePrint( TraceMe.s_ModuleID, level, functionName, msgToTrace );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace Error type of message on disk file.
        /// </summary>
        /// <param name="level">The trace level. Normal Level is 1.</param>
        /// <param name="functionName">The name of the Function that needs tracing.</param>
        /// <param name="message">Message, in formated form like "Out of {0:d} params, only {1:d} params are valid", to be traced.</param>
        /// <param name="formatArgs">List of objects to be used to format message.</param>
        public static void TraceError( int level, string functionName, string message, params object[] formatArgs )
        {
            // return immediately if module Id is not valid.
            if( TraceMe.s_ModuleID == int.MinValue )
            {
                return;
            }

            try
            {
                if( !CTrace_IsTraceOn() )
                {
                    return;
                }

                // A bad format string does not lose the error. GetFormatedString keeps the raw
                // text and adds the format failure to it.
                string msgToTrace = "#Error: " + GetFormatedString( message, formatArgs );
                CTrace_TracePrint( TraceMe.s_ModuleID, level, functionName, msgToTrace );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace Error type of message on disk file.
        /// </summary>
        /// <param name="level">The trace level. Normal Level is 1.</param>
        /// <param name="functionName">The name of the Function that needs tracing.</param>
        /// <param name="message">Message to be traced.</param>
        public static void TraceError(int level, string functionName, string message)
        {
            // return immediately if module Id is not valid.
            if (TraceMe.s_ModuleID == int.MinValue)
            {
                return;
            }

            try
            {
                if (!CTrace_IsTraceOn())
                {
                    return;
                }

                // Unlike the params overload, this one does no formatting, so braces in message
                // are traced as they are.
                CTrace_TracePrint(TraceMe.s_ModuleID, level, functionName, "#Error: " + message);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Trace Exception type of message on disk file.
        /// </summary>
        /// <param name="level">The trace level. Normal Level is 1.</param>
        /// <param name="functionName">The name of the Function that needs tracing.</param>
        /// <param name="message">Message to be traced.</param>
        public static void TraceException( int level, string functionName, string message )
        {
            // return immediately if module Id is not valid.
            if( TraceMe.s_ModuleID == int.MinValue )
            {
                return;
            }

            try
            {
                if( !CTrace_IsTraceOn() )
                {
                    return;
                }

                // The "#Exception: " prefix marks text that usually holds a full
                // Exception.ToString() from the overload below.
                CTrace_TracePrint( TraceMe.s_ModuleID, level, functionName, "#Exception: " + message );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace Exception type of message on disk file.
        /// </summary>
        /// <param name="level">The trace level. Normal Level is 1.</param>
        /// <param name="functionName">The name of the Function that needs tracing.</param>
        /// <param name="message">Message, in formated form like "Out of {0:d} params, only {1:d} params are valid", to be traced.</param>
        /// <param name="formatArgs">List of objects to be used to format message.</param>
        public static void TraceException( int level, string functionName, string message, params object[] formatArgs )
        {
            // return immediately if module Id is not valid.
            if( TraceMe.s_ModuleID == int.MinValue )
            {
                return;
            }

            try
            {
                if( !CTrace_IsTraceOn() )
                {
                    return;
                }

                string msgToTrace = "#Exception: " + GetFormatedString( message, formatArgs );
                CTrace_TracePrint( TraceMe.s_ModuleID, level, functionName, msgToTrace );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace the exception in Magellan/Scintilla. 
        /// Use no one line expception message and call ToString method 
        /// of Exception type to get the stack with messages.
        /// </summary>
        /// <param name="level">Level of the trace set in Magellan.</param>
        /// <param name="functionName">Function name to be traced.</param>
        /// <param name="ex">Exception.</param>
        public static void TraceException( int level, string functionName, Exception ex )
        {
            // return immediately if module Id is not valid.
            if( TraceMe.s_ModuleID == int.MinValue )
            {
                // Checking here avoids building ex.ToString(), which includes the stack trace and
                // inner exceptions, when no module is registered.
                return;
            }

            // ex.ToString() is built before the on/off check in the overload it calls, so it is
            // paid for even while tracing is off, as long as a module is registered.
            TraceException( level, functionName, ex.ToString() );
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds message string from provided format and arguments for trace/print.
        /// </summary>
        /// <param name="message">Message to format.</param>
        /// <param name="formatArgs">Arguments to the message which will be substituted 
        /// in the message to form the desired formated message.</param>
        /// <returns>Returns the formated string.</returns>
        private static string GetFormatedString( string message, params object[] formatArgs )
        {
            // Every branch below assigns this value, so the result is never null.
            string ret_statement;

            // A null or empty message is replaced by a visible placeholder, even when arguments
            // are given, so the trace line still shows that a call was made.
            if( !string.IsNullOrEmpty( message ) )
            {
                // With no arguments the message is returned unformatted. Text like "a {0} b" then
                // stays literal instead of throwing a FormatException for the missing argument.
                if( ( formatArgs != null ) && ( 0 < formatArgs.Length ) )
                {
                    try
                    {
                        // string.Format uses the current culture, so numbers and dates in the
                        // trace follow the machine's regional settings.
                        ret_statement = string.Format( message, formatArgs );
                    }
                    catch( System.FormatException fEx )
                    {
                        // For example, "{1}" with a single argument gives "{1}
                        // <#TraceFormatException:" plus the exception message and ">". The
                        // template is kept so the call site can still be found.
                        ret_statement = message + " <#TraceFormatException:" + fEx.Message + ">";
                    }
                }
                else
                {
                    // A null formatArgs, which can come from a caller passing null explicitly, is
                    // handled the same way as an empty array.
                    ret_statement = message; //message does not have any format buildup
                }
            }
            else
            {
                ret_statement = "<Null Or Empty string passed as trace message>";
            }

            return ret_statement;
        }
        #endregion
    }
}
