namespace Agilent.MassSpectrometry.LCMSAcquisition.SyvaTiaSystemNames
{
    internal static class GlobalConstants
    {
        /// <summary>
        /// Relative path parts end with a backslash so they can be joined by plain concatenation.
        /// </summary>
        public const string SYVATIA_SYS_HELP_DIR = "help\\";
        public const string SYVATIA_SYS_METHODS_DIR = "methods\\";
        public const string SYVATIA_SYS_DATA_DIR = "data\\";
        public const string SYVATIA_SYS_WORKLISTS_DIR = "Worklists\\";
        public const string SYVATIA_SYS_METHOD_INFORMATION_FILE = "info.xml";
        public const string SYVATIA_SYS_DEFAULT_METHOD = "methods\\default.m";

        public const string SYVATIA_SYS_BIN_DIR = "Bin\\";
        public const string SYVATIA_SYS_CONFIGURATION_DIR = "Configuration\\";
        public const string SYVATIA_SYS_INSTRUMENTS_DIR = "Instruments\\";
        public const string SYVATIA_SYS_SCRIPTS_ACQ_DIR = "Scripts\\Acq\\";
        public const string SYVATIA_SYS_CONFIG_DIR = "config\\";
        public const string SYVATIA_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = "Configuration\\system\\default\\";
        public const string SYVATIA_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";

        //New mode string keys should be added here.
        public const string SYVATIA_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
        /// <summary>
        /// Mode keys are looked up by these exact strings, so renaming one breaks the matching
        /// setting.
        /// </summary>
        public const string SYVATIA_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        public const string SYVATIA_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";

        //important for Event Watcher to know what is installed where, and what Engine handling what process and so on.
        public const string SYVATIA_ENG_NAME_ACQ = "AcqEng"; //Acq Engine
        /// <summary>
        /// Engine names identify which process an engine runs in, so they must match the names the
        /// engines register under.
        /// </summary>
        public const string SYVATIA_ENG_NAME_WKLS = "WklsEng"; //Batch Engine
        public const string SYVATIA_ENG_NAME_STUDY = "StudyEng"; //LCMSStudyEngine

        //This Product Fmaily and Product Sub-Family
        public const string PRODUCT_FAMILY = "Agilent MassHunter ";
        /// <summary>
        /// The trailing space in PRODUCT_FAMILY lets the family and sub-family be concatenated
        /// directly into one product name.
        /// </summary>
        public const string PRODUCT_SUBFAMILY = "Workstation Software";
        public const string SOFTWARE_NAME = "Data Acquisition";

        public const string SYVATIA_APP_ACQUISITION = "Acquisition";
    }
}
