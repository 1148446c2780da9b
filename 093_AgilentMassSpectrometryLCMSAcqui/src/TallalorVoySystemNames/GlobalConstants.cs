namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoySystemNames
{
    /// <summary>
    /// Class contain system wide global constants.
    /// </summary>
    internal static class GlobalConstants
    {
        /// <summary>
        /// Help files directory.
        /// </summary>
        public const string AGTVOY_SYS_HELP_DIR = "help\\";

        /// <summary>
        /// Methods directory.
        /// </summary>
        public const string AGTVOY_SYS_METHODS_DIR = "methods\\";

        /// <summary>
        /// Data directory.
        /// </summary>
        public const string AGTVOY_SYS_DATA_DIR = "data\\";

        /// <summary>
        /// Worklists directory.
        /// </summary>
        public const string AGTVOY_SYS_WORKLISTS_DIR = "Worklists\\";

        /// <summary>
        /// Method information file.
        /// </summary>
        public const string AGTVOY_SYS_METHOD_INFORMATION_FILE = "info.xml";

        /// <summary>
        /// Default method.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_METHOD = AGTVOY_SYS_METHODS_DIR + "default.m";

        /// <summary>
        /// Binary directory.
        /// </summary>
        public const string AGTVOY_SYS_BIN_DIR = "Bin\\";

        /// <summary>
        /// Configuration directory.
        /// </summary>
        public const string AGTVOY_SYS_CONFIGURATION_DIR = "Configuration\\";

        /// <summary>
        /// Instrument directory.
        /// </summary>
        public const string AGTVOY_SYS_INSTRUMENTS_DIR = "Instruments\\";

        /// <summary>
        /// Script Acq directory.
        /// </summary>
        public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR = "Scripts\\Acq\\";

        /// <summary>
        /// Configuration directory.
        /// </summary>
        public const string AGTVOY_SYS_CONFIG_DIR = "config\\";

        /// <summary>
        /// Location of default script configuration file.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = "Configuration\\system\\default\\";

        ///<summary>
        /// The name of the default script configuration file.
        ///</summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";

        /// <summary>
        /// Stand-alone mode string for "ShowOpenLabMenu" mode.
        /// </summary>
        public const string AGTVOY_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";

        /// <summary>
        /// Stand-alone mode string for "MethodDialogUsesOpenLab" mode.
        /// </summary>
        public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";

        /// <summary>
        /// Stand-alone mode string for "DataDialogUsesOpenLab" mode.
        /// </summary>
        public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";

        /// <summary>
        /// Acquisition engine name.
        /// </summary>
        public const string AGTVOY_ENG_NAME_ACQ = "AcqEng";

        /// <summary>
        /// Worklist engine name.
        /// </summary>
        public const string AGTVOY_ENG_NAME_WKLS = "WklsEng";

        /// <summary>
        /// Study engine name.
        /// </summary>
        public const string AGTVOY_ENG_NAME_STUDY = "StudyEng";

        /// <summary>
        /// Product family name.
        /// </summary>
        public const string PRODUCT_FAMILY = "Agilent MassHunter ";

        /// <summary>
        /// Product subfamily name.
        /// </summary>
        public const string PRODUCT_SUBFAMILY = "Workstation Software";

        /// <summary>
        /// Software name.
        /// </summary>
        public const string SOFTWARE_NAME = "Data Acquisition";

        /// <summary>
        /// Acquisition application name.
        /// </summary>
        public const string AGTVOY_APP_ACQUISITION = "Acquisition";
    }
}
