using System;

namespace Agilent.MSAcquisition
{
    /// <summary>
    /// Holds only string constants, so every member is substituted into callers at compile time;
    /// changing a value means rebuilding every assembly that uses it.
    /// </summary>
    public class GlobalConstants
    {
        // These are directory structure string literals

        // Dir for the User Manual.
        public const String AGTPIC_SYS_HELP_DIR = "help\\";

        // Dir for all instrument configurations.
        public const String AGTPIC_SYS_INSTRUMENT_ROOT_DIR = "instr\\";

        // Dir for the default instrument.
        public const String AGTPIC_SYS_DEFAULT_INSTRUMENT = "default";

        // Dir for all methods.
        public const String AGTPIC_SYS_METHODS_DIR = "methods\\";

        // Default method.
        public const String AGTPIC_SYS_DEFAULT_METHOD =
           "methods\\default.m";

        // Dir for all worklists.
        public const String AGTPIC_SYS_WORKLISTS_DIR = "worklists\\";

        // Dir for all containers.
        public const String AGTPIC_SYS_CONTAINERS_DIR = "containers\\";

        // Dir for all columns.
        public const String AGTPIC_SYS_COLUMNS_DIR = "columns\\";

        // Dir for all reports.
        public const String AGTPIC_SYS_REPORTS_DIR = "reports\\";

        // Dir for all tunes.
        public const String AGTPIC_SYS_TUNE_DIR = "tune\\";

        // Dir for method apps configuration.
        public const String AGTPIC_SYS_DA_METHOD_APPS_CONFIG_DIR =
                                            "configuration\\da_method_apps\\";

        // Registry Strings

        // Home Registry key.
        public const String AGTPIC_SYS_HOME_REGISTRY_KEY =
            "SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq\\";

        // Master GUI app name.
        public const String AGTPIC_SYS_APPNAME =
            "MassHunter Workstation Acquisition";

        // Method info file name.
        public const String AGTPIC_SYS_METHOD_INFORMATION_FILE =
           "info.xml";

        /// <summary>
        /// Registry value name, read under the home key, not a folder; it carries no trailing
        /// backslash.
        /// </summary>
        public const String AGTPIC_SYS_LOGBOOK_VERBOSE_KEY =
            "SystemLogbookVerbose";

        /// <summary>
        /// Subkey name with a trailing backslash so a value name can be appended directly.
        /// </summary>
        public const String AGTPIC_SYS_SYSCONFIG_KEY =
            "System\\";

        // Registry Keys for Agilent
        public const String AGTPIC_MASSHUNTER_WORKSTATION_ACQ =
            "SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq";

        /// <summary>
        /// Parent of the workstation key; the subkey names below are appended to it.
        /// </summary>
        public const String AGTPIC_AGILENT_MASSHUNTER

            = "SOFTWARE\\Agilent\\MassHunter";

        /// <summary>
        /// Value names under the registry keys above; they are joined to a key path, never used as
        /// folder names.
        /// </summary>
        public const String AGTPIC_CONFIGURED_MS_DEVICE =
            "ConfiguredMSDevice";

        public const String AGTPIC_CUSTOMER_HOME =
            "CustomerHome";

        public const String AGTPIC_HOME =
            "Home";

        public const String AGTPIC_SETUP =
            "Setup";

        public const String AGTPIC_WORKSTATION =
            "Workstation";

        public const String AGTPIC_QUANT =
            "Quant";

        public const String AGTPIC_QUAL =
                        "Qual";
        /// <summary>
        /// Short product segment names; with the MassHunter key they spell out the same path as the
        /// acquisition key above.
        /// </summary>
        public const String AGTPIC_ACQ =
                "Acq";

        /// <summary>
        /// Misc
        /// </summary>
        public const String AGTPIC_APP_STORE =
            "appstore\\";

        /// <summary>
        /// Relative path under the app store folder; it repeats that prefix rather than being built
        /// from it.
        /// </summary>
        public const String AGTPIC_APPSTORE_KEYS =
            "appstore\\keys\\";

        public const String AGTPIC_SCRIPTS =
                    "Scripts";

        /// <summary>
        /// Folder names from here on end with a backslash so a file name can be appended without a
        /// separator.
        /// </summary>
        public const String AGTPIC_SYS_TEMP_DIR =
            "temp\\";

        // Acq Console App Name
        public const String AGTPIC_SYS_CONSOLEAPPNAME =
            "MassHunter Workstation Acquisition Console";

        // Folder of VBAScript engine & Task Manager
        public const String AGTPIC_SYS_VBASCRIPT_DIR =
            "VBAScript\\";

        public const String AGTPIC_SYS_TEMPLATE_DIR =
            "Report Templates\\";

        public const String AGTPIC_SYS_WKLST_CUSTOM_COLUMN_CONFIG_DIR =
                "configuration\\wklst_column\\";

        /// <summary>
        /// Report destination token, not a folder; the part after the equals sign is a placeholder
        /// field, not a literal path.
        /// </summary>
        public const String AGTPIC_SYS_REPORT_DESTINATION_AS_DATA_FILE =
            "F=Custom:DataFilePath";

        /// <summary>
        /// Nested under the reports folder above, so moving one moves the other.
        /// </summary>
        public const String AGTPIC_SYS_SUMMARY_REPORTS_DIR =
            "reports\\summary\\";
        
        public const String AGTPIC_SYS_DA_REPORTS_DIR =
            "dareports\\";
        
        public const String AGTPIC_SYS_SOLVENTS_DIR =
            "solvents\\";

        public const String AGTPIC_SYS_WORKLIST_TEMPLATES_DIR =
                    "Worklist Templates\\";

        public const String AGTPIC_SYS_WORKLIST_IMPORT_DIR =
                    "worklist_import\\";

        public const String AGTPIC_SYS_WORKLIST_IMPORT_EXAMPLES_DIR =
                    "examples\\worklist_import\\";

        public const String AGTPIC_SYS_SCRIPTS_ACQ_DIR =
                    "Scripts\\Acq\\";

        public const String AGTPIC_SYS_CONFIG_DIR =
            "config\\";

        /// <summary>
        /// Relative location plus file name below together give the default script configuration
        /// path.
        /// </summary>
        public const String AGTPIC_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION =
            "Configuration\\system\\default\\";

        public const String AGTPIC_SYS_DEFAULT_SCRIPT_CONFIG_FILE =
            "script_config.xml";

        /// <summary>
        /// Relative to the install home, like the other folder constants.
        /// </summary>
        public const String AGTPIC_SYS_BIN_NLS_DIR =
            "Bin\\nls\\";

        // MS Profile Setting to show OpenLab Menu
        public const String AGTPIC_MODE_SHOWOPENLABMENU =
            "ShowOpenLabMenu";

        // MS Profile Setting to allow selection of OpenLab Method
        public const String AGTPIC_MODE_METHODDIALOGUSESOPENLAB =
            "MethodDialogUsesOpenLab";

        // MS Profile Setting to allow selection of OpenLab Data
        public const String AGTPIC_MODE_DATADIALOGUSESOPENLAB =
            "DataDialogUsesOpenLab";
    }
}
