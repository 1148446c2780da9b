/*
 * Relative folder names, file names, mode keys, engine names and product naming strings used to
 * build paths and labels.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoySystemNames
{
    //class containing constants
    static class GlobalConstants
    {
        /// <summary>
        /// Each folder constant ends in a backslash, so a file name can be appended directly:
        /// "methods\" plus "info.xml" gives "methods\info.xml".
        /// </summary>
        public const string AGTVOY_SYS_HELP_DIR = @"help\";
        public const string AGTVOY_SYS_METHODS_DIR = @"methods\";
        public const string AGTVOY_SYS_DATA_DIR = @"data\";
        public const string AGTVOY_SYS_WORKLISTS_DIR = @"Worklists\";
        public const string AGTVOY_SYS_METHOD_INFORMATION_FILE = "info.xml";
        /// <summary>
        /// This path is relative and already includes the methods folder, so it must not be
        /// prefixed with AGTVOY_SYS_METHODS_DIR again.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_METHOD = @"methods\default.m";

        public const string AGTVOY_SYS_BIN_DIR = @"Bin\";
        public const string AGTVOY_SYS_CONFIGURATION_DIR = @"Configuration\";
        public const string AGTVOY_SYS_INSTRUMENTS_DIR = @"Instruments\";
        public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR = @"Scripts\Acq\";

        public const string AGTVOY_SYS_CONFIG_DIR = @"config\";

        /// <summary>
        /// This location joined with AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE gives
        /// "Configuration\system\default\script_config.xml".
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\default\";
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";

        //TallalorVoyVis
        public const string AGTVOY_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
        public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";

        public const string AGTVOY_ENG_NAME_ACQ = "AcqEng";
        public const string AGTVOY_ENG_NAME_WKLS = "WklsEng";
        public const string AGTVOY_ENG_NAME_STUDY = "StudyEng";

        /// <summary>
        /// PRODUCT_FAMILY keeps a trailing space, so it can be joined directly to PRODUCT_SUBFAMILY
        /// without adding a separator.
        /// </summary>
        public const string PRODUCT_FAMILY = "Agilent MassHunter ";
        public const string PRODUCT_SUBFAMILY = "Workstation Software";
        public const string SOFTWARE_NAME = "Data Acquisition";
        public const string AGTVOY_APP_ACQUISITION = "Acquisition";
    }
}
