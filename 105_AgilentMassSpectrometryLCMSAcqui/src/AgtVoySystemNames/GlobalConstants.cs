namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySystemNames
{
    /// <summary>
    /// the global system constants : The system constants
    /// </summary>
    internal static class GlobalConstants
    {
        #region system and customer level directory sturctures
        /// <summary>
        /// the help directory
        /// </summary>
        public const string AGTVOY_SYS_HELP_DIR = @"help\";
        /// <summary>
        /// the methods directory
        /// </summary>
        public const string AGTVOY_SYS_METHODS_DIR = @"methods\";
        /// <summary>
        /// the data directory
        /// </summary>
        public const string AGTVOY_SYS_DATA_DIR = @"data\";
        /// <summary>
        /// the worklists directory
        /// </summary>
        public const string AGTVOY_SYS_WORKLISTS_DIR = @"Worklists\";
        /// <summary>
        /// Name of the method information file (xml format)
        /// </summary>
        public const string AGTVOY_SYS_METHOD_INFORMATION_FILE = "info.xml";
        /// <summary>
        /// the default method
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_METHOD = @"methods\default.m";


        /// <summary>
        /// the binary directory 
        /// </summary>
        public const string AGTVOY_SYS_BIN_DIR = @"Bin\";
        /// <summary>
        /// the system configuration directory 
        /// </summary>
        public const string AGTVOY_SYS_CONFIGURATION_DIR = @"Configuration\";

        /// <summary>
        /// the system instrument directory 
        /// </summary>
        public const string AGTVOY_SYS_INSTRUMENTS_DIR = @"Instruments\";

        /// <summary>
        /// Acq scripts directory under $MH_HOME
        /// </summary>
        public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR = @"Scripts\Acq\";

        /// <summary>
        /// System config file directory
        /// </summary>
        public const string AGTVOY_SYS_CONFIG_DIR = @"config\";

        /// <summary>
        /// Customer config script directory under $mh_customer.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\default\";

        /// <summary>
        /// Default script config file.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = @"script_config.xml";

        #endregion


        #region CONSTANTS USED ACROSS SOFTWARE MODULES

        /* NOTE: Put additions in alphabetical ascending order, using the following sorting rules:
              1) Sort in ascending order on the 5th letter. If the 5th letters are equal, sort in 
                 order of the next letter, comparing only 5th through 9th letters.
              2) If the key is only 4 characters long, insert it alphabetically.
        */


        // ----------------------------------------------------------------------
        // -----------------------------MODE MENUS-------------------------------

        public const string AGTVOY_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
        /// <summary>
        /// These are mode keys whose text is identical to the AGTPIC_MODE_* constants. Change both
        /// sets together.
        /// </summary>
        public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";
        #endregion
        #region Registered Engine Names
        /// <summary>
        /// Engine name for Acquisition Engine
        /// </summary>
        public const string AGTVOY_ENG_NAME_ACQ = "AcqEng";
        /// <summary>
        /// Engine name for Wkls Engine
        /// </summary>
        public const string AGTVOY_ENG_NAME_WKLS = "WklsEng";
        /// <summary>
        /// Engine name for Study Engine
        /// </summary>
        public const string AGTVOY_ENG_NAME_STUDY = "StudyEng";

        #endregion

        #region Agilent Product Family Name
        /// <summary>
        /// Agilent's product family name beginning
        /// </summary>
        public const string PRODUCT_FAMILY = "Agilent MassHunter ";
        /// <summary>
        /// Agilent's Software subfamily
        /// </summary>
        public const string PRODUCT_SUBFAMILY = "Workstation Software";
        /// <summary>
        /// Software Name
        /// </summary>
        public const string SOFTWARE_NAME = "Data Acquisition";

        /// <summary>
        /// AGTVOY_APP_ACQUISITION
        /// </summary>
        public const string AGTVOY_APP_ACQUISITION = "Acquisition";

        #endregion
    }
}
