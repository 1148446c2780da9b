namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoySystemNames
{
    /// <summary>
    /// A list of System relevant Strings for the TallalorVoy System.
    /// </summary>
    internal static class GlobalConstants
    {
        /// <summary> Template APP API Voyager's sys_help path. </summary>
        public const string AGTVOY_SYS_HELP_DIR = @"help\";

        /// <summary> Template APP API Voyager's sys_method path. </summary>
        public const string AGTVOY_SYS_METHODS_DIR = @"methods\";

        /// <summary> Template APP API Voyager's Default Data folder Path. </summary>
        public const string AGTVOY_SYS_DATA_DIR = @"data\";

        /// <summary> Template APP API Voyager's Default Worklists folder Path. </summary>
        public const string AGTVOY_SYS_WORKLISTS_DIR = @"Worklists\";

        /// <summary> Template APP API Voyager's method information file path. </summary>
        public const string AGTVOY_SYS_METHOD_INFORMATION_FILE = @"info.xml";

        /// <summary> Template APP API Voyager's default method path. </summary>
        public const string AGTVOY_SYS_DEFAULT_METHOD = AGTVOY_SYS_METHODS_DIR + "default.m";

        /// <summary> The voyager bin directory. </summary>
        public const string AGTVOY_SYS_BIN_DIR = @"Bin\";

        /// <summary> The voyager configuration directory. </summary>
        public const string AGTVOY_SYS_CONFIGURATION_DIR = @"Configuration\";

        /// <summary> The voyager instruments directory. </summary>
        public const string AGTVOY_SYS_INSTRUMENTS_DIR = @"Instruments\";

        /// <summary> The voyager scripts acq directory. </summary>
        public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR = @"Scripts\Acq\";

        /// <summary> The voyager config directory. </summary>
        public const string AGTVOY_SYS_CONFIG_DIR = @"config\";

        /// <summary> Default script_config.xml location. </summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\default\";

        /// <summary> Default script_config.xml file. </summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = @"script_config.xml";

        /// <summary> Show OpenLab menu in acquisition mode. </summary>
        public const string AGTVOY_MODE_SHOWOPENLABMENU = @"ShowOpenLabMenu";

        /// <summary> Method Dialog uses OpenLab type mode. </summary>
        public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = @"MethodDialogUsesOpenLab";

        /// <summary> Data Dialog uses OpenLab type mode. </summary>
        public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB = @"DataDialogUsesOpenLab";

        /// <summary> The name of the agtvoydataacq engine. </summary>
        public const string AGTVOY_ENG_NAME_ACQ = @"AcqEng";

        /// <summary> The name of the agtvoydataacqwkls engine. </summary>
        public const string AGTVOY_ENG_NAME_WKLS = @"WklsEng";

        /// <summary> The name of the agtvoydataacqstudy engine. </summary>
        public const string AGTVOY_ENG_NAME_STUDY = @"StudyEng";

        /// <summary> Your Product Family </summary>
        public const string PRODUCT_FAMILY = "Agilent MassHunter ";

        /// <summary> Product subfamily </summary>
        public const string PRODUCT_SUBFAMILY = "Workstation Software";

        /// <summary>Your Software Name</summary>        
        public const string SOFTWARE_NAME = "Data Acquisition";

        /// <summary>Your Code, as used in application specification doc. GENERated with applicationspecs</summary>
        public const string AGTVOY_APP_ACQUISITION = "Acquisition";
    }
}
