/*
 * Names the folders and files of the acquisition installation relative to its home folder, plus
 * GUI mode, engine and product name strings. Callers split some of these values on the backslash,
 * so their segment layout matters. For example, methods\default.m splits into methods and
 * default.m, which the method check compares against a method file's parent folder and file name.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoySystemNames
{
    internal static class GlobalConstants
    {
        #region Voyager System Directories

        public const string AGTVOY_SYS_HELP_DIR = @"help\";
        /// <summary>
        /// Callers take only the text before the backslash, methods, and compare it
        /// case-insensitively with the name of a method file's parent folder.
        /// </summary>
        public const string AGTVOY_SYS_METHODS_DIR = @"methods\";
        /// <summary>
        /// Combined with the install home to give the default data folder, which is created if it
        /// does not exist.
        /// </summary>
        public const string AGTVOY_SYS_DATA_DIR = @"data\";
        public const string AGTVOY_SYS_WORKLISTS_DIR = @"Worklists\";
        public const string AGTVOY_SYS_METHOD_INFORMATION_FILE = @"info.xml";
        /// <summary>
        /// Element 1 of the backslash split, default.m, is matched against a file that has info.xml
        /// beside it; the whole value joined to the install home gives the default method path.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_METHOD = @"methods\default.m";
        public const string AGTVOY_SYS_BIN_DIR = @"Bin\";
        public const string AGTVOY_SYS_CONFIGURATION_DIR = @"Configuration\";
        public const string AGTVOY_SYS_INSTRUMENTS_DIR = @"Instruments\";
        public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR = @"Scripts\Acq\";
        public const string AGTVOY_SYS_CONFIG_DIR  =  @"config\";
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\" + "default" + @"\";
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";

        #endregion
       
        #region GUI modes

        public const string AGTVOY_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
        public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";

        #endregion

        #region Workstation Engine Names

        public const string AGTVOY_ENG_NAME_ACQ = "AcqEng";
        public const string AGTVOY_ENG_NAME_WKLS = "WklsEng";
        public const string AGTVOY_ENG_NAME_STUDY = "StudyEng";

        #endregion

        #region Product Names

        public const string PRODUCT_FAMILY = "Agilent MassHunter ";
        public const string PRODUCT_SUBFAMILY = "Workstation Software";
        public const string SOFTWARE_NAME = "Data Acquisition";
        
        #endregion
        public const string AGTVOY_APP_ACQUISITION  =  @"Acquisition";        
    }
}
