using System;
using System.Linq;

using LogCategory = Agilent.MassSpectrometry.LCMSAcquisition.WellaVel.LogEnumObj.LogCategory;
using LogSource = Agilent.MassSpectrometry.LCMSAcquisition.WellaVel.LogEnumObj.LogSource;
using LogType = Agilent.MassSpectrometry.LCMSAcquisition.WellaVel.LogEnumObj.LogType;

using System.Diagnostics;
using AgtPicLogbookLib;
using AgtpicLogbookData;

namespace Agilent.MassSpectrometry.LCMSAcquisition.WellaVel
{
    // the Log category is defined as an enumerated constant, as there are only a few such categories which need
    // to be supported by the log book subsystem
    // the Log type is defined as enumerated contants, as a very few type of audit log
    // the Log sources do not matter from the point of view of the log book library, it would simply accept it
    // it is defined based on functional units or threads in the system
    public class LogEnumObj: ICloneable
    {
        /// <summary>
        /// Category values are passed as-is to the logbook's AppendSystemLog, so existing numbers
        /// must not be renumbered.
        /// </summary>
        public enum LogCategory
        {
            CAT_EMPTY = 0,          // an empty string for category
            CAT_STARTUP = 1,		// acq and data analysis application start-up
            CAT_SHUTDOWN = 2,		// acq and data analysis application shut down
            CAT_WORKLISTSTART = 3,	// acquisition started for a worklist
            CAT_WORKLISTEND = 4,	// acquisition stopped for a worklist
            CAT_RUNSTARTED = 5,		// run start for an individual sample
            CAT_RUNSTOPPED = 6,		// user manually stopped an acquisition worklist
            CAT_RUNABORTED = 7,		// acq aborted by instr mgr or device fault
            CAT_METHODLOADED = 8,
            CAT_RUNCOMPLETED = 9,   // Indicates that particular run is completed
        }

        public enum LogType
        {
            /// <summary>
            /// Each type is a distinct power of two (0x10 through 0x100), so the values never
            /// overlap as bits.
            /// </summary>
            EVT_NORMAL = 0x10, // = 16
            EVT_ERROR = 0x20,	// = 32
            EVT_WARNING = 0x40, //64
            EVT_AUDIT = 0x80,   // =128
            EVT_SUMMARY = 0x100 // = 256
        }

        /// <summary>
        /// Source values are passed straight to the logbook. The logbook accepts any value here, so
        /// adding a source only needs a new member.
        /// </summary>
        public enum LogSource
        {
            SRC_WORKLISTMGR = 0,
            SRC_INSTRMGR = 1,
            SRC_APPUI = 2,
            SRC_LAUNCHER = 3,
            SRC_DAMGR = 4,
            SRC_INSTRUMENT = 5,
            SRC_INSTR_CONFIG = 6,
            SRC_SYSREPORTS = 7
        }
        // internal data members
        private LogCategory m_logCateg = LogCategory.CAT_EMPTY;
        private LogType m_logType = LogType.EVT_AUDIT;
        private LogSource m_logSource = LogSource.SRC_INSTRMGR;
        /// <summary>
        /// Defaults to 0 when no help topic is linked.
        /// </summary>
        private int m_helpID;           // this is an ID to help link error messages to help topics later
        private String m_Msg;
        private String m_eventUser;

        // access functions
        public LogCategory logCateg
        {
            get { return m_logCateg; }
            set { m_logCateg = value; }
        }

        public LogType logType
        {
            get { return m_logType; }
            set 
            {
                m_logType = value; 
            }
        }

        public LogSource logSource
        {
            get { return m_logSource; }
            set 
            {
                m_logSource = value; 
            }
        }

        public int helpID
        {
            get { return m_helpID; }
            set 
            {
                m_helpID = value; 
            }
        }

        public string Msg
        {
            get
            {
                return m_Msg;
            }
            set
            {
                m_Msg = value;
            }
        }

        public string eventUser
        {
            get
            {
                return m_eventUser;
            }
            set
            {
                m_eventUser = value;
            }
        }

        /// <summary>
        /// Defaults give an audit entry from the instrument manager with no category, an empty
        /// message and an empty user, so a caller only sets what differs.
        /// </summary>
        public LogEnumObj()
        {
            m_Msg = "";
            m_helpID = 0;
            m_eventUser = "";
            this.logCateg = LogCategory.CAT_EMPTY;
            this.logType = LogType.EVT_AUDIT;
            this.logSource = LogSource.SRC_INSTRMGR;
        }

        #region ICloneable Members

        /// <summary>
        /// Field-by-field copy. The two strings are shared with the source object, and the rest are
        /// value types.
        /// </summary>
        public object Clone()
        {
            LogEnumObj clonedObject = new LogEnumObj()
            {
                logCateg = logCateg,
                logSource = logSource,
                logType = logType,
                helpID = helpID,
                eventUser = eventUser,
                Msg = Msg
            };
            return clonedObject;
        }

        #endregion
    }

    // This class implements the interactions with LogBook Library (wrapper to manage the logging of
    // audit messages) These audit messages will be logged to the log book
    // This SHOULD NOT be used to report acquisition fault conditions, for such
    // cases CDeviceFaultObj needs to be created AND CONTROL ExceptionHandler should be called.
    public class LogMessageToLogBook
    {
        // maintain a single log pointer variable
        // the logbook library creates the logbook file on demand
        private static LogEnumObj logObj = new LogEnumObj();
        private static IAgtPicLogbookWrite logPtr = null;
        private static string m_lastLogErrorMsg = "";

        /// <summary>
        /// Returns the text of the most recent LogMessage call, whether or not the logbook write
        /// succeeded. It is empty until the first call.
        /// </summary>
        public static string GetLastLoggedErrorMessage()
        {
            return m_lastLogErrorMsg;
        }

        /// <summary>
        /// Writes one entry to the system logbook. Any failure from the logbook is swallowed and
        /// only sent to debug output, so callers never see an exception from the write itself.
        /// </summary>
        public static void LogMessage(LogEnumObj itemObj)
        {
            // The message is recorded before the write is attempted. GetLastLoggedErrorMessage
            // therefore reflects this call even when the write then fails.
            logObj = itemObj;
            m_lastLogErrorMsg = logObj.Msg;


            // The writer is created on first use and reused for every later call. The logbook file
            // itself is created on demand by the library.
            if (logPtr == null)
                logPtr = new AgtpicLogbookWriteClass();

            try
            {
                // Argument order follows the logbook interface: type, message, source, category,
                // help id, user.
                logPtr.AppendSystemLog(logObj.logType, logObj.Msg, logObj.logSource, logObj.logCateg, logObj.helpID, logObj.eventUser);
            }
            catch (System.Exception ex)
            {
                string tempError = "EngCore: LogMessage. " + ex.Message;
                Debug.WriteLine(tempError);
            }
        }
    }
}
