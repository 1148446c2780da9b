#region Using
#endregion

namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    /// <summary>
    /// This class contains the C# enums corresponding to the logbook enums.
    /// It holds the arguments of a log message: category, source, type,
    /// help ID, message text and the user that created the entry.
    /// </summary>
    public class LogEnumObj : System.ICloneable
    {
        #region Enumerations

        /// <summary>
        /// Values start at 0 and count up in order, so reordering or inserting members changes the
        /// numbers passed to the logbook.
        /// </summary>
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
            CAT_RUNCOMPLETED
        };

        /// <summary>
        /// Data Acquisition has some source of error that
        /// it can generate. These will be noted by
        /// taking the source of the error to follow a
        /// documented naming convention
        /// </summary>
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
        };
        /// <summary>
        /// <para>Name:    LogType</para>
        /// 
        /// <para>Purpose: Enumeration of different canned log message types. 
        /// These log types will tell the log book whether the log message
        /// is a error, warning, informational etc
        /// </para>
        /// 
        /// </summary>
        public enum LogType
        {
            /// <summary>
            /// These are bit-style values (16, 32, 64, and so on) with explicit numbers. They must
            /// stay as they are to match the logbook's types.
            /// </summary>
            EVT_NORMAL = 16,
            EVT_ERROR = 32,
            EVT_WARNING = 64,
            EVT_AUDIT = 128,
            EVT_SUMMARY = 256
        };
        #endregion

        #region Nonpublic methods

        LogCategory m_logCateg;
        LogType m_logType;
        LogSource m_logSource;
        int m_helpID;
        string m_Msg;
        //Used to store the user that created the log message.
        string m_eventUser;
        #endregion

        #region Constructors
        /// <summary>
        /// initializes all strings to empty strings
        /// and all enums to empty enum
        /// </summary>
        public LogEnumObj()
        {
            m_Msg = string.Empty;
            m_helpID = 0;
            m_eventUser = string.Empty;

            m_logCateg = LogCategory.CAT_EMPTY;
            // New entries default to audit type from the instrument manager. Callers override
            // these where needed.
            m_logType = LogType.EVT_AUDIT;
            m_logSource = LogSource.SRC_INSTRMGR;
        }
        #endregion  // Constructors

        #region Functional properties
        public LogCategory logCateg
        {
            get
            {
                return m_logCateg;
            }
            set
            {
                m_logCateg = value;
            }
        }
        public LogType logType
        {
            get
            {
                return m_logType;
            }
            set
            {
                m_logType = value;
            }
        }

        public LogSource logSource
        {
            get
            {
                return m_logSource;
            }
            set
            {
                m_logSource = value;
            }
        }

        public int helpID
        {
            get
            {
                return m_helpID;
            }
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
        #endregion  // Functional properties

        /// <summary>
        /// Copies every field. All fields are value types or strings, so the clone shares no
        /// mutable state with the original.
        /// </summary>
        public object Clone()
        {
            LogEnumObj clonedObj = new LogEnumObj();

            clonedObj.logCateg = this.logCateg;
            clonedObj.logSource = this.logSource;
            clonedObj.logType = this.logType;
            clonedObj.helpID = this.helpID;
            clonedObj.eventUser = this.eventUser;
            clonedObj.Msg = this.Msg;

            return clonedObj;
        }
    }
}
