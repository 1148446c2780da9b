/*
 * Holds one logbook entry and writes it to the system logbook. LogEnumObj carries the entry's
 * type, source, category, help ID, message and user, with defaults set in its constructor.
 * LogMessageToLogBook.LogMessage sends those fields through a logbook writer that is created on
 * first use and kept in a static field for later calls.
 */
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using AgtPicLogbookLib;
using AgtpicLogbookData;

namespace Agilent.MSAcquisition.SharedScripts
{
    public class LogEnumObj : ICloneable
    {
        private LogCategory m_logCateg;

        /// <summary>
        /// The defaults describe an audit event from the instrument manager with no category, an
        /// empty message and user, and help ID 0; callers set only the fields that differ.
        /// </summary>
        public LogEnumObj()
        {
            m_Msg = "";
            m_helpID = 0;
            m_eventUser = "";
            m_logCateg = LogCategory.CAT_EMPTY;
            m_logType = LogType.EVT_AUDIT;
            m_logSource = LogSource.SRC_INSTRMGR;
        }
        public LogCategory logCateg
        {
            get { return m_logCateg; }
            set { m_logCateg = value; }
        }
        private LogType m_logType;
        public LogType logType
        {
            get { return m_logType; }
            set { m_logType = value; }
        }
        private LogSource m_logSource;
        public LogSource logSource
        {
            get { return m_logSource; }
            set { m_logSource = value; }
        }
        private int m_helpID;
        public int helpID
        {
            get { return m_helpID; }
            set { m_helpID = value; }
        }
        private string m_Msg;
        public string Msg
        {
            get { return m_Msg; }
            set { m_Msg = value; }
        }
        private string m_eventUser;
        public string eventUser
        {
            get { return m_eventUser; }
            set { m_eventUser = value; }
        }
        //Implement from ICloneable
        public object Clone()
        {
            // Copies each of the six fields into a new instance. All are enums, ints or strings,
            // so the copy shares no mutable state with the original.
            LogEnumObj ret = new LogEnumObj();
            ret.logCateg = this.logCateg;
            ret.logSource = this.logSource;
            ret.logType = this.logType;
            ret.helpID = this.helpID;
            ret.eventUser = this.eventUser;
            ret.Msg = this.Msg;
            return ret;
        }
        public enum LogType
        {
            /// <summary>
            /// Each type is a separate bit value, from 0x0010 up to 0x0100.
            /// </summary>
            EVT_NORMAL = 0x0010,
            EVT_ERROR = 0x0020,
            EVT_WARNING = 0x0040,
            EVT_AUDIT = 0x0080,
            EVT_SUMMARY = 0x0100
        }
        public enum LogCategory
        {
            CAT_EMPTY = 0,
            CAT_STARTUP,
            CAT_SHUTDOWN,
            CAT_WORKLISTSTART,
            CAT_WORKLISTEND,
            CAT_RUNSTARTED,
            CAT_RUNSTOPPED,
            CAT_RUNABORTED,
            CAT_METHODLOADED,
            CAT_RUNCOMPLETED,
        }
        public enum LogSource
        {
            SRC_WORKLISTMGR = 0,
            SRC_INSTRMGR,
            SRC_APPUI,
            SRC_LAUNCHER,
            SRC_DAMGR,
            SRC_INSTRUMENT,
            SRC_INSTR_CONFIG,
            SRC_SYSREPORTS
        }
    }
    public class LogMessageToLogBook
    {
        /// <summary>
        /// Holds a reference to the most recently logged entry, not a copy, because LogMessage
        /// assigns the passed object directly.
        /// </summary>
        private static LogEnumObj logObj = new LogEnumObj();
        /// <summary>
        /// Created on the first LogMessage call and reused by every call after that.
        /// </summary>
        private static IAgtPicLogbookWrite logPtr = null;
        private static string m_lastLogErrorMsg = "";

        public static string GetLastLoggedErrorMessage()
        {
            return m_lastLogErrorMsg;
        }

        public static void LogMessage(LogEnumObj itemObj)
        {
            logObj = itemObj;
            // The message is recorded before the write, for every entry type and not only errors.
            // GetLastLoggedErrorMessage therefore returns it even when the write below fails.
            m_lastLogErrorMsg = logObj.Msg;
            if (logPtr == null)
            {
                logPtr = new AgtpicLogbookWriteClass();
            }

            try
            {
                logPtr.AppendSystemLog(logObj.logType, logObj.Msg, logObj.logSource, logObj.logCateg, logObj.helpID, logObj.eventUser);
            }
            catch (Exception Ex)
            {
                // A failure in AppendSystemLog is caught here and not rethrown, so it does not
                // reach callers such as SCP_LoadIdleMethod.
                string TracePrefix = "EngCore: LogMessage. ";
                string err = TracePrefix + Ex.Message;
            }
        }
    }
}
