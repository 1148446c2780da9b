/*
 * Holds the shared string names that the acquisition code uses to build paths, registry keys, and
 * XML or event lookups, plus a few queue-status colours. GlobalConstants gathers folder names
 * relative to a root, registry sub-keys and mode names. StudySystemConstants gathers the names
 * used by the study queue: parameter keys, XML element names, event names, queue states and XPath
 * queries. Nothing here holds logic, so callers join these pieces themselves and must supply any
 * separators the values lack.
 */
using System;
using System.Windows.Forms;

namespace Agilent.MSAcquisition
{
	/// <summary>
	/// Has only const members and a public parameterless constructor, so an instance offers nothing
	/// beyond the type name; read members as GlobalConstants.NAME.
	/// </summary>
	public class GlobalConstants
	{
		/// <summary>
		/// Each directory value ends in a backslash, so a file or folder name can be appended by
		/// plain concatenation. None starts with one, so each must follow a root that already ends
		/// in a separator.
		/// </summary>
		public const string AGTPIC_SYS_HELP_DIR = @"help\";
		public const string AGTPIC_SYS_INSTRUMENT_ROOT_DIR = @"instr\";
		public const string AGTPIC_SYS_DEFAULT_INSTRUMENT = "default";
		public const string AGTPIC_SYS_METHODS_DIR = @"methods\";
		/// <summary>
		/// Already includes the methods folder, so it must not be prefixed with
		/// AGTPIC_SYS_METHODS_DIR again; after a root it yields root followed by methods\default.m.
		/// </summary>
		public const string AGTPIC_SYS_DEFAULT_METHOD = @"methods\default.m";
		public const string AGTPIC_SYS_WORKLISTS_DIR = @"worklists\";
		public const string AGTPIC_SYS_CONTAINERS_DIR = @"containers\";
		public const string AGTPIC_SYS_COLUMNS_DIR = @"columns\";
		public const string AGTPIC_SYS_REPORTS_DIR = @"reports\";
		public const string AGTPIC_SYS_TUNE_DIR = @"tune\";
		public const string AGTPIC_SYS_DA_METHOD_APPS_CONFIG_DIR = @"configuration\da_method_apps\";
		/// <summary>
		/// Same registry path as AGTPIC_MASSHUNTER_WORKSTATION_ACQ but with a trailing backslash,
		/// so a sub-key such as AGTPIC_SYS_SYSCONFIG_KEY can be appended directly. Use the other
		/// constant where the key path is needed without it.
		/// </summary>
		public const string AGTPIC_SYS_HOME_REGISTRY_KEY = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq\";
		public const string AGTPIC_SYS_APPNAME = "MassHunter Workstation Acquisition";
		public const string AGTPIC_SYS_METHOD_INFORMATION_FILE = "info.xml";

		public const string AGTPIC_SYS_LOGBOOK_VERBOSE_KEY = "SystemLogbookVerbose";
		public const string AGTPIC_SYS_SYSCONFIG_KEY = "System\\";

		public const string AGTPIC_MASSHUNTER_WORKSTATION_ACQ = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq";
		public const string AGTPIC_AGILENT_MASSHUNTER = @"SOFTWARE\Agilent\MassHunter";
		/// <summary>
		/// Bare names with no separators, used as value or sub-key names; callers add the
		/// backslashes between them.
		/// </summary>
		public const string AGTPIC_CONFIGURED_MS_DEVICE = @"ConfiguredMSDevice";
		public const string AGTPIC_CUSTOMER_HOME	= @"CustomerHome";
		public const string AGTPIC_HOME				= @"Home";
		public const string AGTPIC_SETUP			= @"Setup";
		public const string AGTPIC_WORKSTATION		= @"Workstation";
		public const string AGTPIC_QUANT			= @"Quant";
		public const string AGTPIC_QUAL				= @"Qual";
		public const string AGTPIC_ACQ				= @"Acq";
		public const string AGTPIC_APP_STORE		= @"appstore\";
		/// <summary>
		/// Evaluated at compile time from AGTPIC_APP_STORE, so it equals appstore\keys\ and follows
		/// any change to that constant.
		/// </summary>
		public const string AGTPIC_APPSTORE_KEYS	= AGTPIC_APP_STORE + @"keys\";
		public const string AGTPIC_SCRIPTS			= @"Scripts";

		public const string AGTPIC_SYS_TEMP_DIR = @"temp\";
		public const string AGTPIC_SYS_CONSOLEAPPNAME = "MassHunter Workstation Acquisition Console";
		public const string AGTPIC_SYS_VBASCRIPT_DIR = @"VBAScript\";
		public const string AGTPIC_SYS_TEMPLATE_DIR = @"Report Templates\";
		public const string AGTPIC_SYS_WKLST_CUSTOM_COLUMN_CONFIG_DIR = @"configuration\wklst_column\";
		public const string AGTPIC_SYS_REPORT_DESTINATION_AS_DATA_FILE = "F=Custom:DataFilePath";
		public const string AGTPIC_SYS_SUMMARY_REPORTS_DIR = @"reports\summary\";
		public const string AGTPIC_SYS_DA_REPORTS_DIR = @"dareports\";
        public const string AGTPIC_SYS_SOLVENTS_DIR = @"solvents\";
		public const string AGTPIC_SYS_WORKLIST_TEMPLATES_DIR = @"Worklist Templates\";
		public const string AGTPIC_SYS_WORKLIST_IMPORT_DIR = @"worklist_import\";
		public const string AGTPIC_SYS_WORKLIST_IMPORT_EXAMPLES_DIR = @"examples\worklist_import\";
		public const string AGTPIC_SYS_SCRIPTS_ACQ_DIR = @"Scripts\Acq\";
        public const string AGTPIC_SYS_CONFIG_DIR = @"config\";
        public const string AGTPIC_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\default\";
        public const string AGTPIC_SYS_DEFAULT_SCRIPT_CONFIG_FILE = @"script_config.xml";
		public const string AGTPIC_SYS_BIN_NLS_DIR = @"Bin\nls\";

		public const string AGTPIC_MODE_SHOWOPENLABMENU = @"ShowOpenLabMenu";
		public const string AGTPIC_MODE_METHODDIALOGUSESOPENLAB = @"MethodDialogUsesOpenLab";
		public const string AGTPIC_MODE_DATADIALOGUSESOPENLAB = @"DataDialogUsesOpenLab";

   		public GlobalConstants()
		{
		}
	}

    /// <summary>
    /// Declared with no access modifier, so it is internal to the assembly. The private constructor
    /// leaves the static members as the only way to use it.
    /// </summary>
    class StudySystemConstants
    {
        /// <summary>
        /// Each study parameter key is a plain string, so any lookup or comparison by it depends on
        /// exact spelling and case.
        /// </summary>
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

        /// <summary>
        /// STUDY_OPERATIONS and STUDY_OPERATION differ by one letter; using the wrong one matches a
        /// different element name.
        /// </summary>
        public const string STUDY_INFO = "StudyInfo";
        public const string VERSION = "Version";
        public const string PARAMETERS = "Parameters";
        public const string STUDY_OPERATIONS = "StudyOperations";
        public const string STUDY_OPERATION = "StudyOperation";
        public const string NAME = "Name";
        public const string INPUT_FILE = "InputFile";

        public const string EVENT_STUDYSTARTED = "StudyStarted";
        public const string EVENT_STUDYENDED = "StudyEnded";
        public const string EVENT_QSTATUSCHANGED = "QueueStatusChanged";
        public const string EVENT_READONLYSTATUSCHANGED = "ReadOnlyStatusChanged";
        public const string EVENT_CURRENTSTUDYSTATUSCHANGED = "CurrentStudyStatusChanged";
        public const string EVENT_QSTARTED  = "QueueStarted";
        public const string EVENT_QENDED = "QueueEnded";
        public const string EVENT_PENDINGSTUDYQUPDATED  = "PendingStudyQueueUpdated";
        public const string EVENT_COMPLETEDSTUDYQUPDATED = "CompletedStudyQueueUpdated";
        public const string EVENT_LOCKSTATUSCHANGED = "LockStatusChanged";

        /// <summary>
        /// Only Idle, Stopped and Stopping have a matching colour below; Running has none.
        /// </summary>
        public const string IDLE = "Idle";
        public const string RUNNING = "Running";
        public const string STOPPED = "Stopped";
        public const string STOPPING = "Stopping";
        /// <summary>
        /// These are static fields rather than const because a Color struct cannot be a C#
        /// constant.
        /// </summary>
        public static System.Drawing.Color QUEUESTATUS_IDLE_COLOR = System.Drawing.Color.Lime;
        public static System.Drawing.Color QUEUESTATUS_STOPPED_COLOR = System.Drawing.Color.Red;
        public static System.Drawing.Color QUEUESTATUS_STOPPING_COLOR = System.Drawing.Color.Yellow;

        public const string STUDY_ENG = "StudyEng";
        public const string SYSTEM_FOLDER = "system";
        public const string DESKTOP_INI_FILE = "desktop.ini";

        public const string OPTIMIZER_ONLY = "OptimizerOnly";

        /// <summary>
        /// An XPath starting with // matches elements of that name at any depth in the document,
        /// not just under the root.
        /// </summary>
        public const string EVENT_TYPE_XPATH = "//EventType";
        public const string PARAMETER_XPATH = "//Parameter";

        // Prevent instances of this class from being instantiated
        private StudySystemConstants()
        {
        }
    }
}
