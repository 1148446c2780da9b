using System;

namespace Agilent.MSAcquisition
{
    /// <summary>
    /// the global system constants : The system constants
    /// </summary>
    public class GlobalConstants
    {
        /// <summary>
        /// the help directory
        /// </summary>
        public const string AGTPIC_SYS_HELP_DIR = @"help\";

        /* NOTE: Put additions in alphabetical ascending order, using the following sorting rules:
              1) Sort in ascending order on the 5th letter. If the 5th letters are equal, sort in 
                 order of the next letter, comparing only 5th through 9th letters.
              2) If the key is only 4 characters long, insert it alphabetically.
        */

        // ----------------------------------------------------------------------
        // -----------------------------5Letter----------------------------------

        /// <summary>
        /// the system instrument directory 
        /// </summary>
        public const string AGTPIC_SYS_INSTRUMENT_ROOT_DIR = @"instr\";
        /// <summary>
        /// the default instrument
        /// </summary>
        public const string AGTPIC_SYS_DEFAULT_INSTRUMENT = "default";
        /// <summary>
        /// the methods directory
        /// </summary>
        public const string AGTPIC_SYS_METHODS_DIR = @"methods\";
        /// <summary>
        /// the default method
        /// </summary>
        public const string AGTPIC_SYS_DEFAULT_METHOD = @"methods\default.m";
        /// <summary>
        /// the system worklists directory
        /// </summary>
        public const string AGTPIC_SYS_WORKLISTS_DIR = @"worklists\";
        /// <summary>
        /// the system containers directory
        /// </summary>
        public const string AGTPIC_SYS_CONTAINERS_DIR = @"containers\";
        /// <summary>
        /// the system column directory
        /// </summary>
        public const string AGTPIC_SYS_COLUMNS_DIR = @"columns\";
        /// <summary>
        /// the reports directory
        /// </summary>
        public const string AGTPIC_SYS_REPORTS_DIR = @"reports\";
        /// <summary>
        /// the tune directory
        /// </summary>
        public const string AGTPIC_SYS_TUNE_DIR = @"tune\";

        /// <summary>
        /// the DA method configuration directory 
        /// </summary>
        public const string AGTPIC_SYS_DA_METHOD_APPS_CONFIG_DIR = @"configuration\da_method_apps\";
        /// <summary>
        /// Key where MH Home registry typically resides
        /// </summary>
        public const string AGTPIC_SYS_HOME_REGISTRY_KEY = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq\";
        /// <summary>
        /// The APPNAME.
        /// </summary>
        public const string AGTPIC_SYS_APPNAME = "MassHunter Workstation Acquisition";

        /// <summary>
        /// Name of the method information file (xml format)
        /// </summary>
        public const string AGTPIC_SYS_METHOD_INFORMATION_FILE = "info.xml";

        /// <summary>
        /// These are value names and key paths for the MassHunter registry tree.
        /// </summary>
        public const string AGTPIC_SYS_LOGBOOK_VERBOSE_KEY = "SystemLogbookVerbose";
        public const string AGTPIC_SYS_SYSCONFIG_KEY = @"System\";

        /// <summary>
        /// This is the same key as AGTPIC_SYS_HOME_REGISTRY_KEY but without the trailing backslash.
        /// Choose the one that suits how the path is joined.
        /// </summary>
        public const string AGTPIC_MASSHUNTER_WORKSTATION_ACQ = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq";
        public const string AGTPIC_AGILENT_MASSHUNTER = @"SOFTWARE\Agilent\MassHunter";

        // Under AGTPIC_MASSHUNTER_WORKSTATION_ACQ
        // -----------------------------------------
        public const string AGTPIC_CONFIGURED_MS_DEVICE = "ConfiguredMSDevice";
        /// <summary>
        /// This is the registry value under AGTPIC_MASSHUNTER_WORKSTATION_ACQ that names the
        /// customer home directory.
        /// </summary>
        public const string AGTPIC_CUSTOMER_HOME = "CustomerHome";
        public const string AGTPIC_HOME = "Home";
        public const string AGTPIC_SETUP = "Setup";
        public const string AGTPIC_WORKSTATION = "Workstation";

        // Under AGTPIC_AGILENT_MASSHUNTER
        // -----------------------------------------
        public const string AGTPIC_QUANT = "Quant";
        /// <summary>
        /// Values in this group are subkey names under AGTPIC_AGILENT_MASSHUNTER.
        /// </summary>
        public const string AGTPIC_QUAL = "Qual";
        public const string AGTPIC_ACQ = "Acq";


        /// <summary>
        /// First directory after $CUSTOMER_HOME
        /// </summary>
        public const string AGTPIC_APP_STORE = @"appstore\";

        /// <summary>
        /// Directory in the appstore where the key files reside
        /// </summary>
        public const string AGTPIC_APPSTORE_KEYS = @"appstore\keys\";

        /// <summary>
        /// The folder where built-in scripts reside.
        /// </summary>
        public const string AGTPIC_SCRIPTS = "Scripts";

        /// <summary>
        /// The temp directory.
        /// </summary>
        public const string AGTPIC_SYS_TEMP_DIR = @"temp\";

        /// <summary>
        /// The console APPNAME.
        /// </summary>
        public const string AGTPIC_SYS_CONSOLEAPPNAME = "MassHunter Workstation Acquisition Console";

        /// <summary>
        /// the VBAScript directory
        /// </summary>
        public const string AGTPIC_SYS_VBASCRIPT_DIR = @"VBAScript\";

        /// <summary>
        /// Report templates dir
        /// </summary>
        public const string AGTPIC_SYS_TEMPLATE_DIR = @"Report Templates\";

        /// <summary>
        /// Worklist acquisition table column config dir 
        /// </summary>
        public const string AGTPIC_SYS_WKLST_CUSTOM_COLUMN_CONFIG_DIR = @"configuration\wklst_column\";

        /// <summary>
        /// The report destination type report to data file.
        /// </summary>
        public const string AGTPIC_SYS_REPORT_DESTINATION_AS_DATA_FILE = "F=Custom:DataFilePath";

        /// <summary>
        /// Summary reports dir. This directory lives under main reports dir (AGTPIC_SYS_REPORTS_DIR)
        /// </summary>
        public const string AGTPIC_SYS_SUMMARY_REPORTS_DIR = @"reports\summary\";

        /// <summary>
        /// DA Reports directory
        /// </summary>
        public const string AGTPIC_SYS_DA_REPORTS_DIR = @"dareports\";

        /// <summary>
        /// AEST solvents directory
        /// </summary>
        public const string AGTPIC_SYS_SOLVENTS_DIR = @"solvents\";

        /// <summary>
        /// Worklist templates directory
        /// </summary>
        public const string AGTPIC_SYS_WORKLIST_TEMPLATES_DIR = @"Worklist Templates\";

        /// <summary>
        /// Worklist import configuration files directory
        /// </summary>
        public const string AGTPIC_SYS_WORKLIST_IMPORT_DIR = @"worklist_import\";

        /// <summary>
        /// Worklist import example files directory
        /// </summary>
        public const string AGTPIC_SYS_WORKLIST_IMPORT_EXAMPLES_DIR = @"examples\worklist_import\";

        /// <summary>
        /// Acq scripts directory under $MH_HOME
        /// </summary>
        public const string AGTPIC_SYS_SCRIPTS_ACQ_DIR = @"Scripts\Acq\";

        /// <summary>
        /// System config file directory
        /// </summary>
        public const string AGTPIC_SYS_CONFIG_DIR = @"config\";

        /// <summary>
        /// Customer config script directory under $mh_customer.
        /// </summary>
        public const string AGTPIC_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\default\";

        /// <summary>
        /// Default script config file.
        /// </summary>
        public const string AGTPIC_SYS_DEFAULT_SCRIPT_CONFIG_FILE = @"script_config.xml";

        /// <summary>
        /// Acq NLS dir
        /// </summary>
        public const string AGTPIC_SYS_BIN_NLS_DIR = @"Bin\nls\";

        // ----------------------------------------------------------------------
        // -----------------------------MODE MENUS-------------------------------

        public const string AGTPIC_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
        /// <summary>
        /// The mode flag strings must match the AGTVOY_MODE_* values in AgtVoySystemNames, because
        /// both sets name the same settings.
        /// </summary>
        public const string AGTPIC_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        public const string AGTPIC_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";
        
    }
}
