/*
 * Collects the fixed strings the study system shares: XML attribute and element names for studies
 * and their operations, event names, queue status texts with matching display colors, system file
 * and folder names, and XPath queries. The class holds no instance state and cannot be created, so
 * every value is read through the class name.
 */
using System.Drawing;
namespace Agilent.MSAcquisition
{
    internal class StudySystemConstants
    {
        // Study XML Attributes
        public const string STUDY_ID = "StudyID";
        public const string STUDY_NAME = "StudyName";
        public const string STUDY_PATH = "StudyPath";
        public const string SUBMITTER = "Submitter";
        public const string CODEX = "Codex";
        public const string PLATE_LOCATION = "PlateLocation";
        public const string ESTIMATED_RUN_TIME = "EstimatedRunTime";
        public const string STATUS = "Status";
        public const string STUDY_PASS_FAIL = "StudyPassFail";
        public const string STUDY_STARTED_AT = "StudyStartedAt";
        public const string STUDY_COMPLETED_AT = "StudyCompletedAt";
        public const string LAST_OPERATION_COMPLETED = "LastOperationCompleted";
        public const string START_TYPE = "StartType";
        public const string SAMPLE_COUNT = "SampleCount";
        public const string ACQDATALOCKEDMODE = "AcqDataLockedMode";
        public const string STUDYCREATORPATH = "StudyCreatorPath";
        public const string STUDYTYPE = "StudyType";
        public const string STUDY_INFO = "StudyInfo";
        public const string VERSION = "Version";
        public const string PARAMETERS = "Parameters";
        // study data
        public const string STUDY_OPERATIONS = "StudyOperations";
        public const string STUDY_OPERATION = "StudyOperation";
        public const string NAME = "Name";
        public const string INPUT_FILE = "InputFile";

        // Event Names
        public const string EVENT_STUDYSTARTED  = "StudyStarted";
        public const string EVENT_STUDYENDED = "StudyEnded";
        public const string EVENT_QSTATUSCHANGED = "QueueStatusChanged";
        public const string EVENT_READONLYSTATUSCHANGED = "ReadOnlyStatusChanged";
        public const string EVENT_CURRENTSTUDYSTATUSCHANGED = "CurrentStudyStatusChanged";
        public const string EVENT_QSTARTED = "QueueStarted";
        public const string EVENT_QENDED = "QueueEnded";
        public const string EVENT_PENDINGSTUDYQUPDATED = "PendingStudyQueueUpdated";
        public const string EVENT_COMPLETEDSTUDYQUPDATED = "CompletedStudyQueueUpdated";
        public const string EVENT_LOCKSTATUSCHANGED = "LockStatusChanged";

        /// <summary>
        /// These are queue status texts. Idle, Stopped and Stopping each have a color field below
        /// with the matching name.
        /// </summary>
        public const string IDLE = "Idle";
        public const string RUNNING = "Running";
        public const string STOPPED = "Stopped";
        public const string STOPPING = "Stopping";
        /// <summary>
        /// A Color cannot be a C# constant, so the three queue status colors are static fields that
        /// get their values when the type is first initialized.
        /// </summary>
        public static System.Drawing.Color QUEUESTATUS_IDLE_COLOR = Color.Lime;
        public static System.Drawing.Color QUEUESTATUS_STOPPED_COLOR = Color.Red;
        public static System.Drawing.Color QUEUESTATUS_STOPPING_COLOR = Color.Yellow;
        public const string STUDY_ENG = "StudyEng";
        public const string SYSTEM_FOLDER = "system";
        public const string DESKTOP_INI_FILE = "desktop.ini";
        public const string OPTIMIZER_ONLY = "OptimizerOnly";

        // xml
        public const string EVENT_TYPE_XPATH = "//EventType";
        /// <summary>
        /// The leading // makes each query match elements at any depth. So PARAMETER_XPATH returns
        /// every Parameter element in a document, whatever its parent.
        /// </summary>
        public const string PARAMETER_XPATH = "//Parameter";

        /// <summary>
        /// The private constructor stops instances from being created outside the class.
        /// </summary>
        private StudySystemConstants()
        {
        }
    }
}
