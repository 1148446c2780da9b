using System;
using System.Runtime.InteropServices;


namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Static wrapper over the native tracing library. Every public call first checks the module ID
    /// and swallows any exception, so tracing never raises into the caller even when the library is
    /// missing or fails.
    /// </summary>
    [ComVisible( false )]
    class TraceMe
    {
        /// <summary>
        /// Contans native trace module ID
        /// If the ID is int.Min value, it returns all calls trace toolset is not properly installed.
        /// </summary>
        private static int s_ModuleID = int.MinValue;

        /// <summary>
        /// It Sets the Trace ModuleID with Trace key(traceKey) 
        /// </summary>
        /// <param name="traceKey"></param>
        public static void TR_SET_MODULE( string traceKey )
        {
            // The library may be absent or fail to load, which surfaces here as an exception; the
            // catch keeps the module ID at int.MinValue so every later call returns at once.
            try
            {
                // Both steps must succeed: an ID is kept only if it can be created and then named
                // with traceKey. Either failure resets it to the int.MinValue sentinel.
                if( CTrace_CreateModuleId( ref s_ModuleID ) )
                {
                    if( !CTrace_SetNameOfModule( s_ModuleID, traceKey ) )
                        s_ModuleID = int.MinValue;
                }
                else
                    s_ModuleID = int.MinValue;
            }
            catch
            {
                s_ModuleID = int.MinValue;
            }
        }

        /// <summary>
        /// Entry trace. 
        /// </summary>
        /// <param name="functionName">Name of the function to be traced.</param>
        /// <param name="level">Level(.e.g. 3) of the trace. It helps to filter the traces by levels in the Log viewer.</param>
        public static void Entry( int level, string functionName )
        {
            // Until TR_SET_MODULE has succeeded, the ID stays at int.MinValue and every trace call
            // is a no-op.
            if( s_ModuleID == int.MinValue ) return;

            try
            {
                CTrace_Entry( s_ModuleID, level, functionName );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Exit trace. 
        /// </summary>
        /// <param name="functionName">Name of the function to be traced.</param>
        /// <param name="level">Level(.e.g. 3) of the trace. It helps to filter the traces by levels in the Log viewer.</param>
        public static void Exit( int level, string functionName )
        {
            if( s_ModuleID == int.MinValue ) return;

            try
            {
                CTrace_Exit( s_ModuleID, level, functionName );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Use instead TraceInfo, TraceWarning, TraceError or TraceException
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        [Obsolete( "Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need." )]
        public static void TracePrint( int level, string functionName, string message )
        {
            if( s_ModuleID == int.MinValue ) return;

            try
            {
                // Checking the global trace switch first avoids building and sending the message
                // when tracing is turned off.
                if( !CTrace_IsTraceOn() )
                    return;

                CTrace_TracePrint( s_ModuleID, level, functionName, message );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace information
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        public static void TraceInfo( int level, string functionName, string message )
        {
            if( s_ModuleID == int.MinValue ) return;

            try
            {
                if( !CTrace_IsTraceOn() )
                    return;

                // The "#Info: " prefix marks the severity inside the message text, since every
                // kind goes through the same TracePrint entry point.
                CTrace_TracePrint( s_ModuleID, level, functionName, "#Info: " + message );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace Info
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// Valid format string is " {0} --  {1} --  {2} "  , "abc", "xyz", 123, "error" 
        public static void TraceInfo( int level, string functionName, string message, params object[] formatArgs )
        {
            if( s_ModuleID == int.MinValue ) return;

            try
            {
                if( !CTrace_IsTraceOn() )
                    return;

                // Formatting happens only after the trace-on check, so no formatting cost is paid
                // while tracing is off.
                string msg = "#Info: " + GetFormatedString( message, formatArgs );
                CTrace_TracePrint( s_ModuleID, level, functionName, msg );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace warning
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        public static void TraceWarning( int level, string functionName, string message )
        {
            if( s_ModuleID == int.MinValue ) return;

            try
            {
                if( !CTrace_IsTraceOn() )
                    return;

                CTrace_TracePrint( s_ModuleID, level, functionName, "#Warning: " + message );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace warning 
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// Valid format string is " {0} --  {1} --  {2} "  , "abc", "xyz", 123, "error" 
        public static void TraceWarning( int level, string functionName, string message, params object[] formatArgs )
        {
            if( s_ModuleID == int.MinValue ) return;

            try
            {
                if( !CTrace_IsTraceOn() )
                    return;

                string msg = "#Warning: " + GetFormatedString( message, formatArgs );
                CTrace_TracePrint( s_ModuleID, level, functionName, msg );
            }
            catch
            {
            }
        }


        /// <summary>
        /// Trace error using format arguments
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// Valid format string is " {0} --  {1} --  {2} "  , "abc", "xyz", 123, "error" 
        public static void TraceError( int level, string functionName, string message, params object[] formatArgs )
        {
            if( s_ModuleID == int.MinValue ) return;

            try
            {
                if( !CTrace_IsTraceOn() )
                    return;

                string msg = "#Error: " + GetFormatedString( message, formatArgs );
                CTrace_TracePrint( s_ModuleID, level, functionName, msg );
            }
            catch
            {
            }
        }


        /// <summary>
        /// Trace error
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        public static void TraceError( int level, string functionName, string message )
        {
            if( s_ModuleID == int.MinValue ) return;

            try
            {
                if( !CTrace_IsTraceOn() )
                    return;

                CTrace_TracePrint( s_ModuleID, level, functionName, "#Error: " + message );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace exception toString
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        public static void TraceException( int level, string functionName, string message )
        {
            if( s_ModuleID == int.MinValue ) return;

            try
            {
                if( !CTrace_IsTraceOn() )
                    return;

                CTrace_TracePrint( s_ModuleID, level, functionName, "#Exception: " + message );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trace exception with format path
        /// </summary>
        /// <param name="level"></param>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// Valid format string is " {0} --  {1} --  {2} "  , "abc", "xyz", 123, "error" 
        public static void TraceException( int level, string functionName, string message, params object[] formatArgs )
        {
            if( s_ModuleID == int.MinValue ) return;

            try
            {
                if( !CTrace_IsTraceOn() )
                    return;

                string msg = "#Exception: " + GetFormatedString( message, formatArgs );
                CTrace_TracePrint( s_ModuleID, level, functionName, msg );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates a string from message and format args.
        /// </summary>
        /// <param name="message"> message with exception pattern </param>
        /// <param name="formatArgs"> format arguments</param>
        /// <returns>Valid format string is " {0} --  {1} --  {2} "  , "abc", "xyz", 123, "error" 
        ///          if message is null or empty, it will return &lt;Null Or Empty string passed as trace message&gt;
        ///         if format is not valid return @"input message" &lt;TraceFormatException: details of exceptions&gt;
        /// </returns>
        private static string GetFormatedString( string message, params object[] formatArgs )
        {
            String res;
            // Null and empty messages are replaced by a fixed placeholder rather than being sent
            // to the native call.
            if( null != message && message.Length > 0 )
            {
                // With no arguments the message is used verbatim, so literal braces in a plain
                // message never cause a FormatException.
                if( null != formatArgs && formatArgs.Length > 0 )
                {
                    try
                    {
                        res = String.Format( message, formatArgs );
                    }
                    catch( FormatException fe )
                    {
                        // A bad pattern still yields a trace line. For example, "a {1}" with one
                        // argument becomes "a {1} <#TraceFormatException:...>" with the exception
                        // text appended.
                        res = message + " <#TraceFormatException:" + fe.Message + ">";
                    }
                }
                else
                {
                    res = message;
                }
            }
            else
            {
                res = "<Null Or Empty string passed as trace message>";
            }
            return res;
        }

        /// <summary>
        /// ex.ToString() carries the type, message and stack trace. A null ex would throw here,
        /// because this overload has no try block.
        /// </summary>
        public static void TraceException( int level, string functionName, Exception ex )
        {
            if( s_ModuleID == int.MinValue ) return;

            TraceException( level, functionName, ex.ToString() );
        }


        #region DLL Import
        /// <summary>
        /// Each EntryPoint is a decorated native export name and must match the library's export
        /// exactly. Strings are marshalled as Unicode with the Cdecl calling convention.
        /// </summary>
        [DllImport( "ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl )]
        private extern static bool CTrace_Entry( int lModuleId, int level, string funcName );

        [DllImport( "ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z",
                CharSet = CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl )]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_CreateModuleId( ref int pVal );

        [DllImport( "ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl )]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_SetNameOfModule( int lModuleId, string newVal );

        [DllImport( "ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl )]
        [return: MarshalAs(UnmanagedType.I1)]
        private extern static bool CTrace_IsTraceOn();

        [DllImport( "ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl )]
        private extern static bool CTrace_TracePrint( int lModuleId, int level, string funcName, string strToTrace );

        [DllImport( "ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl )]
        private extern static bool CTrace_GetTraceFlag( ref int pVal );

        [DllImport( "ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl )]
        private extern static bool CTrace_GetIndent( ref int pVal );

        [DllImport( "ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl )]
        private extern static bool CTrace_Exit( int lModuleId, int level, string funcName );

        [DllImport( "ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl )]
        private extern static bool CTrace_GetNameOfModule( int lModuleId, ref string pVal );

        #endregion
    }
}
