/*
 * Groups compile-time string constants: relative directory names, file names, mode setting keys,
 * engine names and product name parts. Directory constants end in a backslash so they can be
 * joined to a root path and to each other without adding separators.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoySystemNames
{
    internal static class GlobalConstants
    {
        // Agtsys sub-directories.
        public const string AGTVOY_SYS_HELP_DIR = "help" + "\\";

        public const string AGTVOY_SYS_METHODS_DIR = "methods" + "\\";

        public const string AGTVOY_SYS_DATA_DIR = "data" + "\\";

        public const string AGTVOY_SYS_WORKLISTS_DIR = "Worklists" + "\\";

        public const string AGTVOY_SYS_METHOD_INFORMATION_FILE = "info.xml";

        /// <summary>
        /// Written as a literal rather than built from AGTVOY_SYS_METHODS_DIR, so renaming that
        /// directory does not change this path.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_METHOD = "methods" + "\\default.m";

        // Agtsys\bin related names
        public const string AGTVOY_SYS_BIN_DIR = "Bin" + "\\";

        public const string AGTVOY_SYS_CONFIGURATION_DIR = "Configuration\\";

        // New sub-directories for instruments & scripts
        public const string AGTVOY_SYS_INSTRUMENTS_DIR = "Instruments\\";
        /// <summary>
        /// Two levels deep, so joining it to a root yields a nested path ending in a backslash.
        /// </summary>
        public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR = "Scripts\\Acq\\";
        public const string AGTVOY_SYS_CONFIG_DIR = "config" + "\\";

        /// <summary>
        /// Joined with AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE this gives
        /// "Configuration\system\default\script_config.xml".
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = "Configuration\\system\\default\\";
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";

        //Software Mode settings
        public const string AGTVOY_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
        public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";

        // Engine names
        public const string AGTVOY_ENG_NAME_ACQ = "AcqEng";
        public const string AGTVOY_ENG_NAME_WKLS = "WklsEng";
        public const string AGTVOY_ENG_NAME_STUDY = "StudyEng";
        // Applications
        public const string PRODUCT_FAMILY = "Agilent MassHunter ";
        /// <summary>
        /// PRODUCT_FAMILY ends with a space, so it can be joined to this directly.
        /// </summary>
        public const string PRODUCT_SUBFAMILY = "Workstation Software";
        public const string SOFTWARE_NAME = "Data Acquisition";
        public const string AGTVOY_APP_ACQUISITION = "Acquisition";

    }
}
