/*
 * Relative sub-directory names, file names, product mode keys, engine names and product naming
 * text for the acquisition system, held as string constants. Each directory constant ends in a
 * backslash, so a file or sub-folder name can be appended directly.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySystemNames
{
	// 
	// sub-directories of AGTVOY_SYS_SYSTEM_DIR currently defined
	// 
	static class GlobalConstants
	{
        public const string AGTVOY_SYS_HELP_DIR			= @"help\";
        public const string AGTVOY_SYS_METHODS_DIR		= @"methods\";
        public const string AGTVOY_SYS_DATA_DIR			= @"data\";
        public const string AGTVOY_SYS_WORKLISTS_DIR		= @"Worklists\";
        public const string AGTVOY_SYS_METHOD_INFORMATION_FILE = @"info.xml";
        /// <summary>
        /// Written out in full; it equals AGTVOY_SYS_METHODS_DIR followed by default.m.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_METHOD = @"methods\default.m";
        public const string AGTVOY_SYS_BIN_DIR		    = @"Bin\";
        public const string AGTVOY_SYS_CONFIGURATION_DIR = @"Configuration\";
        public const string AGTVOY_SYS_INSTRUMENTS_DIR   = @"Instruments\";
        public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR   = @"Scripts\Acq\";
        public const string AGTVOY_SYS_CONFIG_DIR = @"config\";

        /// <summary>
        /// Uses escaped backslashes rather than a verbatim string; joined with
        /// AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE it gives
        /// Configuration\system\default\script_config.xml.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = "Configuration\\system\\default\\";
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";

        // Product modes
        public const string AGTVOY_MODE_SHOWOPENLABMENU        = "ShowOpenLabMenu";
        public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB   = "DataDialogUsesOpenLab";

        /// <summary>
        /// Engine names
        /// </summary>
        public const string AGTVOY_ENG_NAME_ACQ = "AcqEng";
        public const string AGTVOY_ENG_NAME_WKLS = "WklsEng";
        public const string AGTVOY_ENG_NAME_STUDY = "StudyEng";

        /// <summary>
        /// The trailing space means PRODUCT_FAMILY + PRODUCT_SUBFAMILY yields the two parts
        /// separated by exactly one space.
        /// </summary>
        public const string PRODUCT_FAMILY = "Agilent MassHunter ";
        public const string PRODUCT_SUBFAMILY = "Workstation Software";

        public const string SOFTWARE_NAME = "Data Acquisition";

        public const string AGTVOY_APP_ACQUISITION = "Acquisition";
    }
 }
