/*
 * Supplies compile-time string constants for the acquisition side: relative directory fragments,
 * registry key paths and names, file names, application titles and mode flag names. Because they
 * are const, each value is copied into every assembly that uses it at compile time, so a change
 * takes effect only after those callers are rebuilt. The class holds no state, and its public
 * constructor creates an empty object.
 */
using System;

namespace Agilent.MSAcquisition
{
	public class GlobalConstants
	{
		/// <summary>
		/// Directory fragments here end in a backslash, so a file name or another fragment can be
		/// appended by plain concatenation. For example, the methods fragment plus "default.m"
		/// gives the AGTPIC_SYS_DEFAULT_METHOD value below.
		/// </summary>
		public const string AGTPIC_SYS_HELP_DIR = "help\\";
		public const string AGTPIC_SYS_INSTRUMENT_ROOT_DIR = "instr\\";
		public const string AGTPIC_SYS_DEFAULT_INSTRUMENT = "default";
		public const string AGTPIC_SYS_METHODS_DIR = "methods\\";
		public const string AGTPIC_SYS_DEFAULT_METHOD = "methods\\default.m";
		public const string AGTPIC_SYS_WORKLISTS_DIR = "worklists\\";
		public const string AGTPIC_SYS_CONTAINERS_DIR = "containers\\";
		public const string AGTPIC_SYS_COLUMNS_DIR = "columns\\";
		public const string AGTPIC_SYS_REPORTS_DIR = "reports\\";
		public const string AGTPIC_SYS_TUNE_DIR = "tune\\";
		public const string AGTPIC_SYS_DA_METHOD_APPS_CONFIG_DIR = "configuration\\da_method_apps\\";
		/// <summary>
		/// Same path as AGTPIC_MASSHUNTER_WORKSTATION_ACQ plus a trailing backslash, so a subkey
		/// such as AGTPIC_SYS_SYSCONFIG_KEY can be concatenated onto it. The two must change
		/// together.
		/// </summary>
		public const string AGTPIC_SYS_HOME_REGISTRY_KEY = "SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq\\";
		public const string AGTPIC_SYS_APPNAME = "MassHunter Workstation Acquisition";
		public const string AGTPIC_SYS_METHOD_INFORMATION_FILE = "info.xml";
		public const string AGTPIC_SYS_LOGBOOK_VERBOSE_KEY = "SystemLogbookVerbose";
		public const string AGTPIC_SYS_SYSCONFIG_KEY = "System\\";
		public const string AGTPIC_MASSHUNTER_WORKSTATION_ACQ = "SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq";
		/// <summary>
		/// Both Acq key paths above begin with this value. It is also the same text as
		/// SharedMSStrings.CustomerHome_Location.
		/// </summary>
		public const string AGTPIC_AGILENT_MASSHUNTER = "SOFTWARE\\Agilent\\MassHunter";
		public const string AGTPIC_CONFIGURED_MS_DEVICE = "ConfiguredMSDevice";
		public const string AGTPIC_CUSTOMER_HOME = "CustomerHome";
		public const string AGTPIC_HOME = "Home";
		public const string AGTPIC_SETUP = "Setup";
		public const string AGTPIC_WORKSTATION = "Workstation";
		public const string AGTPIC_QUANT = "Quant";
		public const string AGTPIC_QUAL = "Qual";
		public const string AGTPIC_ACQ = "Acq";
		public const string AGTPIC_APP_STORE = "appstore\\";
		public const string AGTPIC_APPSTORE_KEYS = "appstore\\keys\\";
		/// <summary>
		/// Unlike the directory fragments, this has no trailing separator.
		/// AGTPIC_SYS_SCRIPTS_ACQ_DIR spells out this value joined with AGTPIC_ACQ, with
		/// backslashes after each.
		/// </summary>
		public const string AGTPIC_SCRIPTS = "Scripts";
		public const string AGTPIC_SYS_TEMP_DIR = "temp\\";
		public const string AGTPIC_SYS_CONSOLEAPPNAME = "MassHunter Workstation Acquisition Console";
		public const string AGTPIC_SYS_VBASCRIPT_DIR = "VBAScript\\";
		public const string AGTPIC_SYS_TEMPLATE_DIR = "Report Templates\\";
		public const string AGTPIC_SYS_WKLST_CUSTOM_COLUMN_CONFIG_DIR = "configuration\\wklst_column\\";
		public const string AGTPIC_SYS_REPORT_DESTINATION_AS_DATA_FILE = "F=Custom:DataFilePath";
		public const string AGTPIC_SYS_SUMMARY_REPORTS_DIR = "reports\\summary\\";
		public const string AGTPIC_SYS_DA_REPORTS_DIR = "dareports\\";
		public const string AGTPIC_SYS_SOLVENTS_DIR = "solvents\\";
		public const string AGTPIC_SYS_WORKLIST_TEMPLATES_DIR = "Worklist Templates\\";
		public const string AGTPIC_SYS_WORKLIST_IMPORT_DIR = "worklist_import\\";
		public const string AGTPIC_SYS_WORKLIST_IMPORT_EXAMPLES_DIR = "examples\\worklist_import\\";
		public const string AGTPIC_SYS_SCRIPTS_ACQ_DIR = "Scripts\\Acq\\";
		public const string AGTPIC_SYS_CONFIG_DIR = "config\\";
		public const string AGTPIC_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = "Configuration\\system\\default\\";
		public const string AGTPIC_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";
		public const string AGTPIC_SYS_BIN_NLS_DIR = "Bin\\nls\\";
		public const string AGTPIC_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
		public const string AGTPIC_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
		public const string AGTPIC_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";

		public GlobalConstants()
		{
		}
	}
}
