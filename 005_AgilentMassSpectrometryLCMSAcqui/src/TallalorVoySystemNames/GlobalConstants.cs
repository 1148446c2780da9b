using System;

// These constants implement the naming convention for standard files and directories.
// These constants can be defined in different ways if non-standard directory structures are 
// used. Globalization of our name space is the main reason for these constants.
namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoySystemNames
{
    static class GlobalConstants
    {
        /// <summary>
        /// Directory constants end with a backslash so file names can be appended directly, e.g.
        /// "methods\\" + "default.m".
        /// </summary>
        public const String AGTVOY_SYS_HELP_DIR = "help\\";
        public const String AGTVOY_SYS_METHODS_DIR = "methods\\";
        public const String AGTVOY_SYS_DATA_DIR = "data\\";
        public const String AGTVOY_SYS_WORKLISTS_DIR = "Worklists\\";
        public const String AGTVOY_SYS_METHOD_INFORMATION_FILE = "info.xml";
        /// <summary>
        /// Already includes the methods folder, so it is relative to the system root and not to
        /// AGTVOY_SYS_METHODS_DIR.
        /// </summary>
        public const String AGTVOY_SYS_DEFAULT_METHOD = "methods\\default.m"; 
        public const String AGTVOY_SYS_BIN_DIR = "Bin\\";
        public const String AGTVOY_SYS_CONFIGURATION_DIR = "Configuration\\";
        public const String AGTVOY_SYS_INSTRUMENTS_DIR = "Instruments\\";
        public const String AGTVOY_SYS_SCRIPTS_ACQ_DIR = "Scripts\\Acq\\";
        public const String AGTVOY_SYS_CONFIG_DIR = "config\\";
        /// <summary>
        /// Combine with AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE to reach the default script
        /// configuration file.
        /// </summary>
        public const String AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = "Configuration\\system\\default\\";
        public const String AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";

        // OpenLab related
        public const String AGTVOY_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu"; 
        public const String AGTVOY_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        public const String AGTVOY_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";

        // Engineering Environment
        public const String AGTVOY_ENG_NAME_ACQ = "AcqEng";
        public const String AGTVOY_ENG_NAME_WKLS = "WklsEng";
        public const String AGTVOY_ENG_NAME_STUDY = "StudyEng";
        /// <summary>Account for Products Renaming.</summary>
        public const String PRODUCT_FAMILY = "Agilent MassHunter ";
        /// <summary>Account for Products Renaming.</summary>
        public const String PRODUCT_SUBFAMILY = "Workstation Software";
        public const String SOFTWARE_NAME = "Data Acquisition";
        public const String AGTVOY_APP_ACQUISITION = "Acquisition";
    }
}
