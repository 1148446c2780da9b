/*
 * Defines system-wide names: the application and engine names, mode keys, relative folder and file
 * names, and parts of the product name. Folder values end with a backslash so that plain
 * concatenation can join them to a following name.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoySystemNames
{
    internal static class GlobalConstants
    {
        public const string AGTVOY_APP_ACQUISITION = "Acquisition";
        public const string AGTVOY_ENG_NAME_ACQ = "AcqEng";
        public const string AGTVOY_ENG_NAME_STUDY = "StudyEng";
        public const string AGTVOY_ENG_NAME_WKLS = "WklsEng";
        public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";
        public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        public const string AGTVOY_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
        public const string AGTVOY_SYS_BIN_DIR = "Bin\\";
        public const string AGTVOY_SYS_CONFIG_DIR = "config\\";
        public const string AGTVOY_SYS_CONFIGURATION_DIR = @"Configuration\";
        public const string AGTVOY_SYS_DATA_DIR = "data\\";
        /// <summary>
        /// This value equals AGTVOY_SYS_METHODS_DIR + "default.m", so the two must be kept in step
        /// if either one changes.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_METHOD = @"methods\default.m";
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";
        /// <summary>
        /// Joined with AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE, this value gives
        /// Configuration\system\default\script_config.xml.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\default\";
        public const string AGTVOY_SYS_HELP_DIR = "help\\";
        public const string AGTVOY_SYS_INSTRUMENTS_DIR = "Instruments\\";
        public const string AGTVOY_SYS_METHOD_INFORMATION_FILE = "info.xml";
        public const string AGTVOY_SYS_METHODS_DIR = "methods\\";
        public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR = @"Scripts\Acq\";
        public const string AGTVOY_SYS_WORKLISTS_DIR = @"Worklists\";
        /// <summary>
        /// The value ends in a space so it can be placed directly before PRODUCT_SUBFAMILY or
        /// SOFTWARE_NAME with no separator added.
        /// </summary>
        public const string PRODUCT_FAMILY = "Agilent MassHunter ";
        public const string PRODUCT_SUBFAMILY = "Workstation Software";
        public const string SOFTWARE_NAME = "Data Acquisition";
    }
}
