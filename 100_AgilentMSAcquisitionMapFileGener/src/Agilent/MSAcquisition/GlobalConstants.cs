namespace Agilent.MSAcquisition
{
	/// <summary>
	/// Holds path fragments, registry key paths and names shared across the tool. Directory
	/// fragments end in a backslash so they can be joined by plain concatenation, while name
	/// constants such as the default instrument do not and need a separator added by the caller.
	/// </summary>
	public class GlobalConstants
    {
		#region inc/UtilityDefinitions.h - System Acqusition Directory Definitions
        /// <summary>
        /// System help sub-directory under the C:/ ProgramData
        /// </summary>
        public const string AGTPIC_SYS_HELP_DIR = "help\\";
        /// <summary>
        /// System instrument root sub-directory under the C:/ ProgramData
        /// </summary>
        public const string AGTPIC_SYS_INSTRUMENT_ROOT_DIR = "instr\\";
        /// <summary>
        /// System default instrument sub-directory under the C:/ ProgramData
        /// </summary>
        public const string AGTPIC_SYS_DEFAULT_INSTRUMENT = "default";
        /// <summary>
        /// System methods sub-directory under the system instrument sub-directory under the C:/ ProgramData
        /// </summary>
        public const string AGTPIC_SYS_METHODS_DIR = "methods\\";
        /// <summary>
        /// System default method  sub-directory under the system default instrument sub-directory
        /// under the C:/ ProgramData
        /// </summary>
        public const string AGTPIC_SYS_DEFAULT_METHOD = AGTPIC_SYS_METHODS_DIR + "default.m";
        /// <summary>
        /// System worklist sub-directory under the system instrument sub-directory under the C:/ ProgramData
        /// </summary>
        public const string AGTPIC_SYS_WORKLISTS_DIR = "worklists\\";
        /// <summary>
        /// System containers sub-directory under the C:/ ProgramData
        /// </summary>
        public const string AGTPIC_SYS_CONTAINERS_DIR = "containers\\";
        /// <summary>
        /// System columns sub-directory under the C:/ ProgramData
        /// </summary>
        public const string AGTPIC_SYS_COLUMNS_DIR = "columns\\";
        /// <summary>
        /// System reports sub-directory under the system instrument sub-directory under the C:/ ProgramData
        /// </summary>
        public const string AGTPIC_SYS_REPORTS_DIR = "reports\\";
        /// <summary>
        /// System tune sub-directory under the system instrument sub-directory under the C:/ ProgramData
        /// </summary>
        public const string AGTPIC_SYS_TUNE_DIR = "tune\\";
        /// <summary>
        /// System da_method apps configuration sub-directory under the system instrument sub-directory
        /// under the C:/ ProgramData
        /// </summary>
        public const string AGTPIC_SYS_DA_METHOD_APPS_CONFIG_DIR = "configuration\\da_method_apps\\";
        /// <summary>
        /// Registry key under HKEY_LOCAL_MACHINE which holds the MHAcq installation home directory path.
        /// </summary>
        public const string AGTPIC_SYS_HOME_REGISTRY_KEY = "SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq\\";
        /// <summary>
        /// System application name
        /// </summary>
        public const string AGTPIC_SYS_APPNAME = "MassHunter Workstation Acquisition";
        /// <summary>
        /// file name of the system define XML file that stores the method definition CONFIGURATION
        /// </summary>
        public const string AGTPIC_SYS_METHOD_INFORMATION_FILE = "info.xml";
        /// <summary>
        /// Configuration key to do verbose logging
        /// </summary>
        public const string AGTPIC_SYS_LOGBOOK_VERBOSE_KEY = "SystemLogbookVerbose";
        /// <summary>
        /// System Configuration Key
        /// </summary>
        public const string AGTPIC_SYS_SYSCONFIG_KEY = "System\\";

        /// <summary>
        /// Same registry path as the home key above but without the trailing backslash, so it suits
        /// APIs that take a full key path rather than a prefix to be extended.
        /// </summary>
        public const string AGTPIC_MASSHUNTER_WORKSTATION_ACQ = "SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq";
        /// <summary>
        /// Parent registry key of the workstation key. The single-word names that follow are value
        /// or sub-key names read beneath these paths.
        /// </summary>
        public const string AGTPIC_AGILENT_MASSHUNTER = "SOFTWARE\\Agilent\\MassHunter";
        /// <summary>
        /// Registry value or sub-key name, used together with the registry paths above rather than
        /// as a file system path.
        /// </summary>
        public const string AGTPIC_CONFIGURED_MS_DEVICE = "ConfiguredMSDevice";
        public const string AGTPIC_CUSTOMER_HOME = "CustomerHome";
        public const string AGTPIC_HOME = "Home";
        public const string AGTPIC_SETUP = "Setup";
        public const string AGTPIC_WORKSTATION = "Workstation";
        public const string AGTPIC_QUANT = "Quant";
        public const string AGTPIC_QUAL = "Qual";
        public const string AGTPIC_ACQ = "Acq";
        /// <summary>
        /// The keys fragment below is this fragment plus a further sub-directory, so changing one
        /// without the other splits the two locations apart.
        /// </summary>
        public const string AGTPIC_APP_STORE = "appstore\\";
        public const string AGTPIC_APPSTORE_KEYS = "appstore\\keys\\";
        /// <summary>
        /// Unlike the scripts fragment with a trailing backslash further down, this is a bare name
        /// and carries no separator.
        /// </summary>
        public const string AGTPIC_SCRIPTS = "Scripts";

        /// <summary>
        /// Temporary sub-directory fragment; like the other directory fragments it ends in a
        /// separator so a file name can be appended directly.
        /// </summary>
        public const string AGTPIC_SYS_TEMP_DIR = "temp\\";
        /// <summary>
        /// System Console Application name used in logbook.
        /// </summary>
        public const string AGTPIC_SYS_CONSOLEAPPNAME = "MassHunter Workstation Acquisition Console";
        /// <summary>
        /// System VBA SCRIPT directory
        /// </summary>
        public const string AGTPIC_SYS_VBASCRIPT_DIR = "VBAScript\\";
        #endregion inc/UtilityDefinitions.h - System Acqusition Directory Definitions

        #region Acq/Utility/HardCopyUtility.cs
        /// <summary>
        /// System templates directory
        /// </summary>
        public const string AGTPIC_SYS_TEMPLATE_DIR = "Report Templates\\";
        #endregion Acq/Utility/HardCopyUtility.cs

        #region Acq/Worklist/WorklistCommon.cs
        /// <summary>
        /// System Custom Column Configurations WorklistColumn File sub-directory
        /// </summary>
        public const string AGTPIC_SYS_WKLST_CUSTOM_COLUMN_CONFIG_DIR = "configuration\\wklst_column\\";
        #endregion Acq/Worklist/WorklistCommon.cs

        #region Configuration/GlobalConstants.cs
        /// <summary>
        /// System report destination for data file path
        /// </summary>
        public const string AGTPIC_SYS_REPORT_DESTINATION_AS_DATA_FILE = "F=Custom:DataFilePath";
        /// <summary>
        /// System summary reports sub-directory under the system instrument
        /// sub-directory under the Program Data directory
        /// </summary>
        public const string AGTPIC_SYS_SUMMARY_REPORTS_DIR = "reports\\summary\\";
        /// <summary>
        /// System DA Reports IA sub-directory under Program Data.
        /// </summary>
        public const string AGTPIC_SYS_DA_REPORTS_DIR = "dareports\\";
        /// <summary>
        /// System solvents sub-directory under installation directory.
        /// </summary>
        public const string AGTPIC_SYS_SOLVENTS_DIR = "solvents\\";
        #endregion Configuration/GlobalConstants.cs

        #region Acq/Worklist_Templates/WorklistTemplateManager.cs
        /// <summary>
        /// System worklist templates directory
        /// </summary>
        public const string AGTPIC_SYS_WORKLIST_TEMPLATES_DIR = "Worklist Templates\\";
        #endregion Acq/Worklist_Templates/WorklistTemplateManager.cs

        #region Acq/Worklist_Import/TallalorImportPlugin/TallalorImportPlugin.cs
        /// <summary>
        /// System worklist import directory. 
        /// </summary>
        /// <remarks>
        /// Typically this is <installDir>\worklist_import
        /// </remarks>
        public const string AGTPIC_SYS_WORKLIST_IMPORT_DIR = "worklist_import\\";
        /// <summary>
        /// System worklist import examples directory.
        /// </summary>
        /// <remarks>
        /// Typically this is <installDir>\examples\worklist_import
        /// </remarks>
        public const string AGTPIC_SYS_WORKLIST_IMPORT_EXAMPLES_DIR = "examples\\worklist_import\\";

        #endregion Acq/Worklist_Import/TallalorImportPlugin/TallalorImportPlugin.cs

        #region Acq/Scripts/ScriptConfiguration.cs
        /// <summary>
        /// System Scripts ACQ directory
        /// </summary>
        public const string AGTPIC_SYS_SCRIPTS_ACQ_DIR = "Scripts\\Acq\\";
        /// <summary>
        /// System configuration sub-directory under the system instrument sub-directory under the C:/ ProgramData
        /// </summary>
        public const string AGTPIC_SYS_CONFIG_DIR = "config\\";
        /// <summary>
        /// System script configuration sub-directory under the default system instrument directory
        /// </summary>
        public const string AGTPIC_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = "Configuration\\system\\default\\";
        /// <summary>
        /// System script configuration file
        /// </summary>
        public const string AGTPIC_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";
        #endregion Acq/Scripts/ScriptConfiguration.cs

        #region Acq/ScriptingObjects/ScriptingGateway.cs
        /// <summary>
        /// System NLS directory
        /// </summary>
        public const string AGTPIC_SYS_BIN_NLS_DIR = "Bin\\nls\\";
        #endregion  Acq/ScriptingObjects/ScriptingGateway.cs

        #region Scripts/Generic/Tallalor_Hpc_Raw_Data_In.vbs
        /// <summary>
        /// Mode flag names. They are plain keys with no path separator and must match the names the
        /// consumer looks up exactly, letter case included.
        /// </summary>
        public const string AGTPIC_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
        public const string AGTPIC_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        public const string AGTPIC_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";
        #endregion Scripts/Generic/Tallalor_Hpc_Raw_Data_In.vbs
    }
}
