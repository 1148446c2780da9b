namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySystemNames
{
    /// <summary>
    /// This class defines Unique acquisition system level constants that should be shared only in the acquisiton solution alone
    /// </summary>
    static class GlobalConstants
    {
        #region Agilent Voyager System related Directories
        //This specifies the acquisition system help directory
        public const string AGTVOY_SYS_HELP_DIR = @"help\";
        //This specifies the acquisition system Method directory
        public const string AGTVOY_SYS_METHODS_DIR = @"methods\";
        //This specifies the acquisition system Data directory
        public const string AGTVOY_SYS_DATA_DIR = @"data\";
        //This specifies the acquisition system Worklists directory
        public const string AGTVOY_SYS_WORKLISTS_DIR = @"Worklists\";

        /// <summary>
        /// This specifies the acquisition system method information file
        /// </summary>
        public const string AGTVOY_SYS_METHOD_INFORMATION_FILE = @"info.xml";

        /// <summary>
        /// Due to Unknown reasons, In future if we lose the last load  method information, this should have atleast some valid method information to load so that users wont get lost
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_METHOD = @"methods\default.m";

        /// <summary>
        /// This specifies the acquisition system Bin directory from the root
        /// </summary>
        public const string AGTVOY_SYS_BIN_DIR = @"Bin\";

        /// <summary>
        /// This specifies the acquisition system Configuration directory from the root
        /// </summary>
        public const string AGTVOY_SYS_CONFIGURATION_DIR = @"Configuration\";
        /// <summary>
        /// This specifies the acquisition system Instruments directory from the root
        /// </summary>
        public const string AGTVOY_SYS_INSTRUMENTS_DIR = @"Instruments\";
        /// <summary>
        /// This specifies the acquisition Scripts directory from the root
        /// </summary>
        public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR = @"Scripts\Acq\";
        /// <summary>
        /// Each directory constant ends in a backslash, so it can be joined to a root or to a file
        /// name by plain string concatenation, e.g. root + AGTVOY_SYS_BIN_DIR + name.
        /// </summary>
        public const string AGTVOY_SYS_CONFIG_DIR = @"config\";
        /// <summary>
        /// Joined with AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE this gives
        /// Configuration\system\default\script_config.xml, relative to the system root.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\default\"; 
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = @"script_config.xml";
        /// <summary>
        /// These mode names are keys, not paths, so they carry no trailing backslash.
        /// </summary>
        public const string AGTVOY_MODE_SHOWOPENLABMENU = @"ShowOpenLabMenu";
        public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = @"MethodDialogUsesOpenLab";
        public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB = @"DataDialogUsesOpenLab";
        #endregion Agilent Voyager System related Directories
    #region Agilent Voyager Engine Names
        /// <summary>
        /// Engine names are matched as exact strings, and a change here must match the engine side
        /// too.
        /// </summary>
        public const string AGTVOY_ENG_NAME_ACQ = @"AcqEng";
        public const string AGTVOY_ENG_NAME_WKLS = @"WklsEng";
        public const string AGTVOY_ENG_NAME_STUDY = @"StudyEng";
        #endregion  Agilent Voyager Engine Names

        #region Product, family and Software names
        /// <summary>
        /// Product Family name
        /// </summary>
        public const string PRODUCT_FAMILY = @"Agilent MassHunter ";

        /// <summary>
        /// Product Sub family name
        /// </summary>
        public const string PRODUCT_SUBFAMILY = @"Workstation Software";

        /// <summary>
        /// Software name
        /// </summary>
        public const string SOFTWARE_NAME = @"Data Acquisition";

        /// <summary>
        /// Acquisition App Name - Hardcoded
        /// </summary>
        public const string AGTVOY_APP_ACQUISITION = "Acquisition";
        #endregion Product, family and Software names
    }
}
