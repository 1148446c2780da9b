namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySystemNames
{   
    static class GlobalConstants
    {
        #region Agilent Constants
        // The Agilent directories of interest.
        public const string AGTVOY_SYS_HELP_DIR = "help\\";
        /// <summary>
        /// Folder names end in a backslash so a file name can be appended directly, e.g.
        /// "methods\\" + "x.m" gives "methods\\x.m".
        /// </summary>
        public const string AGTVOY_SYS_METHODS_DIR = "methods\\";
        public const string AGTVOY_SYS_DATA_DIR = "data\\";
        public const string AGTVOY_SYS_WORKLISTS_DIR = "Worklists\\";
        /// <summary>
        /// A bare file name, joined to a method folder by the caller.
        /// </summary>
        public const string AGTVOY_SYS_METHOD_INFORMATION_FILE = "info.xml";
        public const string AGTVOY_SYS_DEFAULT_METHOD = "methods\\default.m";
        public const string AGTVOY_SYS_BIN_DIR = "Bin\\";
        public const string AGTVOY_SYS_CONFIGURATION_DIR = "Configuration\\";
        public const string AGTVOY_SYS_INSTRUMENTS_DIR = "Instruments\\";
        public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR = "Scripts\\Acq\\";
        public const string AGTVOY_SYS_CONFIG_DIR = "config\\";
        /// <summary>
        /// Verbatim string; it is relative like the others and also ends in a separator.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\default\";
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";

        /// <summary>
        /// Determines whether to enable or disable the content of OpenLab menu.
        /// </summary>
        public const string AGTVOY_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
        /// <summary>
        /// Determines whether to use OpenLab version of method loading/saving.
        /// </summary>
        public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        /// <summary>
        /// Determines whether to use OpenLab version of data view loading/saving.
        /// </summary>
        public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";

        // The engine names.
        public const string AGTVOY_ENG_NAME_ACQ = "AcqEng";
        /// <summary>
        /// Engine names are used as lookup keys and must match exactly, including case.
        /// </summary>
        public const string AGTVOY_ENG_NAME_WKLS = "WklsEng";
        public const string AGTVOY_ENG_NAME_STUDY = "StudyEng";
        /// <summary>
        /// The trailing space lets PRODUCT_FAMILY + PRODUCT_SUBFAMILY read as one title without
        /// adding a separator.
        /// </summary>
        public const string PRODUCT_FAMILY = "Agilent MassHunter ";
        public const string PRODUCT_SUBFAMILY = "Workstation Software";
        public const string SOFTWARE_NAME = "Data Acquisition";
        public const string AGTVOY_APP_ACQUISITION = "Acquisition";
        #endregion
    }
}
