using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Static wrapper over the native tracing library. Every public call is guarded by the module
    /// id and wrapped in a catch-all, so a missing DLL or a failing native call never reaches the
    /// host.
    /// </summary>
    class TraceMe
    {
        //this will be used by all the Trace() api's to indicate that Module is created successfully
        private static int s_ModuleID = Int32.MinValue;


        /// <summary>
        /// The entry points are decorated C++ names with cdecl, so the name strings must match the
        /// exported symbols exactly. A wrong name only shows up as EntryPointNotFoundException when
        /// the method is first called.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Entry@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Entry(int lModuleId,int level,string funcName);


        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_CreateModuleId@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_CreateModuleId(ref int pVal);


        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_SetNameOfModule@@YA_NJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_SetNameOfModule(int lModuleId,string newVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_IsTraceOn@@YA_NXZ", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CTrace_IsTraceOn();

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_TracePrint@@YA_NJJPAG0@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_TracePrint(int lModuleId,int level,string funcName,string strToTrace);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetTraceFlag@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetTraceFlag(ref int pVal);

        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetIndent@@YA_NPAJ@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetIndent(ref int pVal);
        
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_Exit@@YA_NJJPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_Exit(int lModuleId,int level,string funcName);

        /// <summary>
        /// A native string returned through ref is marshaled back by the runtime, which then owns
        /// its release. This import is not called by any method shown here.
        /// </summary>
        [DllImport("ctrace01.dll", EntryPoint = "?CTrace_GetNameOfModule@@YA_NJPAPAG@Z", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool CTrace_GetNameOfModule(int lModuleId,ref string pVal);

        /// <summary>
        /// Method to set module-id and module-name
        /// NOTE: Strictly all other TRACE_...() should only be called after calling TR_SET_MODULE()
        /// CTrace.dll should be available, if CTrace.dll is not present no debug print will show, 
        /// no error and no exception will be thrown
        /// </summary>
        /// <param name="traceKey"> unique Key to identify the trace in xml file to enable disable trace</param>
        public static void TR_SET_MODULE(string traceKey)
        {
            // The catch also covers DllNotFoundException and EntryPointNotFoundException, which
            // are thrown on the first call into the DLL if it or the export is missing.
            try
            {
                //step1 -- creating Module Id
                if(!CTrace_CreateModuleId(ref s_ModuleID))
                {
                    // The native call may already have written into s_ModuleID through the ref
                    // before reporting failure, so the sentinel is restored to keep later calls
                    // disabled.
                    s_ModuleID = Int32.MinValue;
                    return;
                }

                //step2 -- setting Module Name
                if (!CTrace_SetNameOfModule(s_ModuleID, traceKey))
                {
                    // A module id without a name is treated as unusable, so the id obtained in
                    // step 1 is thrown away here.
                    s_ModuleID = Int32.MinValue;
                    return;
                }
            }
            catch
            {
                //always set ModuleId to Int32.Minvalue, so that we will not proceed with rest of the
                //api calls, as Int32.Minvalue indicates Module Creation fail.
                s_ModuleID = Int32.MinValue;
            }
        }

        public static void Entry(int level, string functionName)
        {
            // Checked before the try, so no native call is attempted once module setup has failed.
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                CTrace_Entry(s_ModuleID, level, functionName);
            }
            catch
            {
                //swallow any exception, so that if this call does not result in any error
                //which can be shown or circled back to the caller
                //because this api is mainly for trace purpose and any error in this api
                //should not cause error on host app.

            }

        }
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
                //swallow any exception, so that if this call does not result in any error
                //which can be shown or circled back to the caller
                //because this api is mainly for trace purpose and any error in this api
                //should not cause error on host app.

            }

        }
        /// <summary>
        /// Unlike the Trace* methods, this sends the message with no category prefix.
        /// </summary>
        [Obsolete("Instead of TracePrint use TraceInfo or TraceError or TraceWarning or TraceException as per need.", false)]
        public static void TracePrint(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                // Checking the trace flag first skips the native print when tracing is off.
                if(!(CTrace_IsTraceOn()))
                    return;

                CTrace_TracePrint(s_ModuleID,level,functionName,message);
            }
            catch
            {
                //swallow any exception, so that if this call does not result in any error
                //which can be shown or circled back to the caller
                //because this api is mainly for trace purpose and any error in this api
                //should not cause error on host app.
            }
        }

        /// <summary>
        /// Trace Information
        /// </summary>
        /// <param name="level">one of the enum TraceLevel</param>
        /// <param name="functionName">function of class name with or without namespace</param>
        /// <param name="message">information message for debugging</param>
        public static void TraceInfo(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                // The string concatenation happens after this check, so no message string is built
                // when tracing is off.
                if (!(CTrace_IsTraceOn()))
                    return;
                CTrace_TracePrint(s_ModuleID, level, functionName, "#Info: " + message);
            }
            catch
            {
                //swallow any exception, so that if this call does not result in any error
                //which can be shown or circled back to the caller
                //because this api is mainly for trace purpose and any error in this api
                //should not cause error on host app.
            }
        }
        /// <summary>
        ///Trace Information
        /// </summary>
        /// <param name="level">one of the enum TraceLevel</param>
        /// <param name="functionName">function of class name with or without namespace</param>
        /// <param name="message">information message for debugging</param>
        /// <param name="formatArgs">to Format the output message if any args</param>
        public static void TraceInfo(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!(CTrace_IsTraceOn()))
                    return;

                // Formatting happens only after the trace-on check, so a bad format string is
                // never evaluated while tracing is off.
                string formatedString = "#Info: " + GetFormatedString(message,formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedString);
            }
            catch
            {
                //swallow any exception, so that if this call does not result in any error
                //which can be shown or circled back to the caller
                //because this api is mainly for trace purpose and any error in this api
                //should not cause error on host app.
            }
        }

        /// <summary>
        /// Trace Warning
        /// </summary>
        /// <param name="level">one of the enum TraceLevel</param>
        /// <param name="functionName">function of class name with or without namespace</param>
        /// <param name="message">warning message for debugging</param>
        public static void TraceWarning(int level, string functionName, string message)
        { 
            if (s_ModuleID == Int32.MinValue)
                    return;
            try
            {
                if (!(CTrace_IsTraceOn()))
                    return;

               CTrace_TracePrint(s_ModuleID, level, functionName, "#Warning: " + message);
            }
            catch
            {
                //swallow any exception, so that if this call does not result in any error
                //which can be shown or circled back to the caller
                //because this api is mainly for trace purpose and any error in this api
                //should not cause error on host app.
            }
        }
        /// <summary>
        ///Trace Warning
        /// </summary>
        /// <param name="level">one of the enum TraceLevel</param>
        /// <param name="functionName">function of class name with or without namespace</param>
        /// <param name="message">warning message for debugging</param>
        /// <param name="formatArgs">to Format the output message if any args</param>
        public static void TraceWarning(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!(CTrace_IsTraceOn()))
                    return;

                string formatedString = "#Warning: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedString);
            }
            catch
            {
                //swallow any exception, so that if this call does not result in any error
                //which can be shown or circled back to the caller
                //because this api is mainly for trace purpose and any error in this api
                //should not cause error on host app.
            }
        }

        /// <summary>
        /// Trace Error
        /// </summary>
        /// <param name="level">one of the enum TraceLevel</param>
        /// <param name="functionName">function of class name with or without namespace</param>
        /// <param name="message">error message for debugging</param>
        /// <param name="formatArgs">to Format the output message if any args</param>
        public static void TraceError(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!(CTrace_IsTraceOn()))
                    return;

                string formatedString = "#Error: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedString);
            }
            catch
            {
                //swallow any exception, so that if this call does not result in any error
                //which can be shown or circled back to the caller
                //because this api is mainly for trace purpose and any error in this api
                //should not cause error on host app.
            }
        }

        /// <summary>
        /// Trace Error
        /// </summary>
        /// <param name="level">one of the enum TraceLevel</param>
        /// <param name="functionName">function of class name with or without namespace</param>
        /// <param name="message">Error message for debugging</param>
        public static void TraceError(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!(CTrace_IsTraceOn()))
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Error: " + message);
            }
            catch
            {
                //swallow any exception, so that if this call does not result in any error
                //which can be shown or circled back to the caller
                //because this api is mainly for trace purpose and any error in this api
                //should not cause error on host app.
            }
        }

        /// <summary>
        /// Trace Exception
        /// </summary>
        /// <param name="level">one of the enum TraceLevel</param>
        /// <param name="functionName">function of class name with or without namespace</param>
        /// <param name="message">Exception message for debugging</param>
        public static void TraceException(int level, string functionName, string message)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!(CTrace_IsTraceOn()))
                    return;

                CTrace_TracePrint(s_ModuleID, level, functionName, "#Exception: " + message);
                
            }
            catch
            {
                //swallow any exception, so that if this call does not result in any error
                //which can be shown or circled back to the caller
                //because this api is mainly for trace purpose and any error in this api
                //should not cause error on host app.

            }
        }

        /// <summary>
        /// Trace Exception
        /// </summary>
        /// <param name="level">one of the enum TraceLevel</param>
        /// <param name="functionName">function of class name with or without namespace</param>
        /// <param name="message">Exception message for debugging</param>
        /// <param name="formatArgs">to Format the output message if any args</param>
        public static void TraceException(int level, string functionName, string message, params object[] formatArgs)
        {
            if (s_ModuleID == Int32.MinValue)
                return;
            try
            {
                if (!(CTrace_IsTraceOn()))
                    return;

                string formatedString = "#Exception: " + GetFormatedString(message, formatArgs);
                CTrace_TracePrint(s_ModuleID, level, functionName, formatedString);
            }
            catch
            {
                //swallow any exception, so that if this call does not result in any error
                //which can be shown or circled back to the caller
                //because this api is mainly for trace purpose and any error in this api
                //should not cause error on host app.

            }
        }

        /// <summary>
        /// Trace Exception
        /// </summary>
        /// <param name="level">one of the enum TraceLevel</param>
        /// <param name="functionName">function of class name with or without namespace</param>
        /// <param name="ex">Exception instance</param>
        public static void TraceException(int level, string functionName, Exception ex)
        {
            // This guard returns before ex.ToString() is called. When the module is set, a null ex
            // throws NullReferenceException here, outside any try, and that exception reaches the
            // caller.
            if (s_ModuleID == Int32.MinValue)
                return;
            TraceException(level, functionName, ex.ToString());
        }

        /// <summary>
        /// This never throws for null or empty input. A bad format string is reported inside the
        /// returned text instead of raising an exception.
        /// </summary>
        private static string GetFormatedString(string message, params object[] formatArgs)
        {
            string formatedString;

            // Null and empty messages are replaced with a placeholder, so the trace line never
            // carries an empty body.
            if (!(String.IsNullOrEmpty(message)))
            {
                // With no arguments the message is passed through unformatted, so literal braces
                // in it stay as they are. Example: "a{b}" with no args stays "a{b}".
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    try
                    {
                        formatedString = String.Format(message, formatArgs);
                    }
                    catch (System.FormatException ex)
                    {
                        //if any exception due to format related problem, 
                        //then show this message along with exception
                        formatedString = message + " <#TraceFormatException:" + ex.Message + ">";

                    }
                }
                else
                {
                    formatedString = message;
                }

            }
            else
            {
                formatedString = "<Null Or Empty string passed as trace message>";

            }

            return formatedString;


        }
    }
}
