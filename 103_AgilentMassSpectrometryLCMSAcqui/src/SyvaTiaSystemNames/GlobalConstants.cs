/*
 * Holds string constants for the acquisition code: relative folder paths, fixed file names, mode
 * keys, engine names and product display text. Each folder path ends in a backslash, so a file
 * name can be appended without adding a separator. Since these are const, their values are copied
 * into the code that uses them, which must be rebuilt after a change.
 */
#region
#endregion

namespace Agilent.MassSpectrometry.LCMSAcquisition.SyvaTiaSystemNames
{
    // GLOBAL CONSTANT DEFINITIONS
    internal static class GlobalConstants
    {
        // system directories
        public const string SYVATIA_SYS_HELP_DIR = @"help\";
        /// <summary>
        /// Each folder is relative and ends in a backslash, so callers join it by plain
        /// concatenation.
        /// </summary>
        public const string SYVATIA_SYS_METHODS_DIR = @"methods\";
        public const string SYVATIA_SYS_DATA_DIR = @"data\";
        public const string SYVATIA_SYS_WORKLISTS_DIR = @"Worklists\";
        /// <summary>
        /// A bare file name with no folder part.
        /// </summary>
        public const string SYVATIA_SYS_METHOD_INFORMATION_FILE = "info.xml";
        /// <summary>
        /// This already includes the methods folder prefix, so it is not joined to
        /// SYVATIA_SYS_METHODS_DIR again.
        /// </summary>
        public const string SYVATIA_SYS_DEFAULT_METHOD = @"methods\default.m";
        public const string SYVATIA_SYS_BIN_DIR = @"Bin\";
        public const string SYVATIA_SYS_CONFIGURATION_DIR = @"Configuration\";
        public const string SYVATIA_SYS_INSTRUMENTS_DIR = @"Instruments\";
        public const string SYVATIA_SYS_SCRIPTS_ACQ_DIR = @"Scripts\Acq\";
        public const string SYVATIA_SYS_CONFIG_DIR = @"config\";
        /// <summary>
        /// Joined with SYVATIA_SYS_DEFAULT_SCRIPT_CONFIG_FILE to give the full relative path of
        /// the default script configuration.
        /// </summary>
        public const string SYVATIA_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\default\";
        /// <summary>
        /// Appended to the location above, this gives
        /// Configuration\system\default\script_config.xml.
        /// </summary>
        public const string SYVATIA_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";

        /// <summary>
        /// Mode keys compared as exact strings.
        /// </summary>
        public const string SYVATIA_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
        public const string SYVATIA_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        public const string SYVATIA_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";

        public const string SYVATIA_ENG_NAME_ACQ = "AcqEng";
        public const string SYVATIA_ENG_NAME_WKLS = "WklsEng";
        public const string SYVATIA_ENG_NAME_STUDY = "StudyEng";

        /// <summary>
        /// The trailing space lets this be joined directly with PRODUCT_SUBFAMILY to form a spaced
        /// name.
        /// </summary>
        public const string PRODUCT_FAMILY = @"Agilent MassHunter ";
        public const string PRODUCT_SUBFAMILY = "Workstation Software";
        public const string SOFTWARE_NAME = "Data Acquisition";

        public const string SYVATIA_APP_ACQUISITION = "Acquisition";
 
    }

}
