/*
 * Holds compile-time string constants for the acquisition components: relative folder names, file
 * names, registry key paths and registry value names. Folder constants end in a backslash, so a
 * caller can append a file or subfolder name directly. Several constants repeat the text of others
 * as literals rather than referring to them, so related values must be edited together. Because
 * they are const, each value is copied into any assembly that uses it, and a change reaches that
 * assembly only after it is rebuilt.
 */
using System;

namespace Agilent.MSAcquisition
{
    /// <summary>
    /// Global constants shared by the acquisition components.
    /// </summary>
    public class GlobalConstants
    {
        public const string AGTPIC_SYS_HELP_DIR = @"help\";
        public const string AGTPIC_SYS_INSTRUMENT_ROOT_DIR = @"instr\";
        public const string AGTPIC_SYS_DEFAULT_INSTRUMENT = "default";
        public const string AGTPIC_SYS_METHODS_DIR = @"methods\";
        /// <summary>
        /// Spells out AGTPIC_SYS_METHODS_DIR followed by default.m, so the two must stay in step.
        /// </summary>
        public const string AGTPIC_SYS_DEFAULT_METHOD = @"methods\default.m";
        public const string AGTPIC_SYS_WORKLISTS_DIR = @"worklists\";
        public const string AGTPIC_SYS_CONTAINERS_DIR = @"containers\";
        public const string AGTPIC_SYS_COLUMNS_DIR = @"columns\";
        public const string AGTPIC_SYS_REPORTS_DIR = @"reports\";
        public const string AGTPIC_SYS_TUNE_DIR = @"tune\";
        public const string AGTPIC_SYS_DA_METHOD_APPS_CONFIG_DIR = @"configuration\da_method_apps\";
        /// <summary>
        /// Same path as AGTPIC_MASSHUNTER_WORKSTATION_ACQ plus a trailing backslash, so appending
        /// AGTPIC_SYS_SYSCONFIG_KEY gives ...\Workstation\Acq\System\.
        /// </summary>
        public const string AGTPIC_SYS_HOME_REGISTRY_KEY = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq\";
        public const string AGTPIC_SYS_APPNAME = "MassHunter Workstation Acquisition";
        public const string AGTPIC_SYS_METHOD_INFORMATION_FILE = "info.xml";
        public const string AGTPIC_SYS_LOGBOOK_VERBOSE_KEY = "SystemLogbookVerbose";
        public const string AGTPIC_SYS_SYSCONFIG_KEY = @"System\";
        /// <summary>
        /// Equals AGTPIC_AGILENT_MASSHUNTER, AGTPIC_WORKSTATION and AGTPIC_ACQ joined by
        /// backslashes.
        /// </summary>
        public const string AGTPIC_MASSHUNTER_WORKSTATION_ACQ = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq";
        public const string AGTPIC_AGILENT_MASSHUNTER = @"SOFTWARE\Agilent\MassHunter";
        public const string AGTPIC_CONFIGURED_MS_DEVICE = "ConfiguredMSDevice";
        public const string AGTPIC_CUSTOMER_HOME = "CustomerHome";
        public const string AGTPIC_HOME = "Home";
        public const string AGTPIC_SETUP = "Setup";
        public const string AGTPIC_WORKSTATION = "Workstation";
        public const string AGTPIC_QUANT = "Quant";
        public const string AGTPIC_QUAL = "Qual";
        public const string AGTPIC_ACQ = "Acq";
        public const string AGTPIC_APP_STORE = @"appstore\";
        /// <summary>
        /// Nested inside AGTPIC_APP_STORE, so renaming that folder means editing this value too.
        /// </summary>
        public const string AGTPIC_APPSTORE_KEYS = @"appstore\keys\";
        public const string AGTPIC_SCRIPTS = "Scripts";
        public const string AGTPIC_SYS_TEMP_DIR = @"temp\";
        public const string AGTPIC_SYS_CONSOLEAPPNAME = "MassHunter Workstation Acquisition Console";
        public const string AGTPIC_SYS_VBASCRIPT_DIR = @"VBAScript\";
        public const string AGTPIC_SYS_TEMPLATE_DIR = @"Report Templates\";
        public const string AGTPIC_SYS_WKLST_CUSTOM_COLUMN_CONFIG_DIR = @"configuration\wklst_column\";
        public const string AGTPIC_SYS_REPORT_DESTINATION_AS_DATA_FILE = "F=Custom:DataFilePath";
        /// <summary>
        /// A subfolder of AGTPIC_SYS_REPORTS_DIR.
        /// </summary>
        public const string AGTPIC_SYS_SUMMARY_REPORTS_DIR = @"reports\summary\";
        public const string AGTPIC_SYS_DA_REPORTS_DIR = @"dareports\";
        public const string AGTPIC_SYS_SOLVENTS_DIR = @"solvents\";
        public const string AGTPIC_SYS_WORKLIST_TEMPLATES_DIR = @"Worklist Templates\";
        public const string AGTPIC_SYS_WORKLIST_IMPORT_DIR = @"worklist_import\";
        /// <summary>
        /// Places AGTPIC_SYS_WORKLIST_IMPORT_DIR under an examples folder.
        /// </summary>
        public const string AGTPIC_SYS_WORKLIST_IMPORT_EXAMPLES_DIR = @"examples\worklist_import\";
        /// <summary>
        /// AGTPIC_SCRIPTS and AGTPIC_ACQ written as nested folders.
        /// </summary>
        public const string AGTPIC_SYS_SCRIPTS_ACQ_DIR = @"Scripts\Acq\";
        public const string AGTPIC_SYS_CONFIG_DIR = @"config\";
        /// <summary>
        /// Appending AGTPIC_SYS_DEFAULT_SCRIPT_CONFIG_FILE gives
        /// Configuration\system\default\script_config.xml.
        /// </summary>
        public const string AGTPIC_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\default\";
        public const string AGTPIC_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";
        public const string AGTPIC_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
        public const string AGTPIC_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        public const string AGTPIC_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";
    }
}
