/*
 * Holds shared string constants: relative folder and file names, mode key names, engine service
 * names, the parts of the product name and an application key name.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySystemNames
{
    /// <summary>
    /// Constants that are used across voyager
    /// </summary>
    static class GlobalConstants
    {
        #region Path Related Constants

        // Directory names
        
        public const string AGTVOY_SYS_HELP_DIR =           @"help\";
        /// <summary>
        /// Folder names end in a backslash, so a file name or sub-folder can be appended directly;
        /// none has a drive or root, so a base folder must go in front.
        /// </summary>
        public const string AGTVOY_SYS_METHODS_DIR =        @"methods\";
        public const string AGTVOY_SYS_DATA_DIR =           @"data\";
        public const string AGTVOY_SYS_WORKLISTS_DIR =      @"Worklists\";
        public const string AGTVOY_SYS_METHOD_INFORMATION_FILE = @"info.xml";
        /// <summary>
        /// Repeats the methods folder name, so this path matches AGTVOY_SYS_METHODS_DIR only while
        /// both are changed together.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_METHOD =     @"methods\default.m";
        public const string AGTVOY_SYS_BIN_DIR =            @"Bin\";
        public const string AGTVOY_SYS_CONFIGURATION_DIR =  @"Configuration\";
        public const string AGTVOY_SYS_INSTRUMENTS_DIR =    @"Instruments\";
        public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR =    @"Scripts\Acq\";
        public const string AGTVOY_SYS_CONFIG_DIR =         @"config\";
        /// <summary>
        /// Joined with AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE it gives
        /// Configuration\system\default\script_config.xml.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\default\";
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = @"script_config.xml";

        #endregion

        #region Mode Related key
        public const string AGTVOY_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
        public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";

        #endregion

        #region service display names
        public const string AGTVOY_ENG_NAME_ACQ = "AcqEng";
        public const string AGTVOY_ENG_NAME_WKLS = "WklsEng";
        public const string AGTVOY_ENG_NAME_STUDY = "StudyEng";
        #endregion

        #region Software version constants
        /// <summary>
        /// The trailing space lets PRODUCT_FAMILY + PRODUCT_SUBFAMILY read "Agilent MassHunter
        /// Workstation Software" with no added separator.
        /// </summary>
        public const string PRODUCT_FAMILY = "Agilent MassHunter ";
        public const string PRODUCT_SUBFAMILY = "Workstation Software";
        public const string SOFTWARE_NAME = "Data Acquisition";
        #endregion

        #region App Executable key names
        public const string AGTVOY_APP_ACQUISITION = "Acquisition";
        #endregion
    }
}
