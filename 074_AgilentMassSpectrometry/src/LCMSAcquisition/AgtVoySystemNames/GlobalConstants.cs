using System.Resources;
using System;

/// <summary>
/// The system names used by the voyager engines.
/// </summary>
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySystemNames
{
    /// <summary>
    /// The global constants.
    /// </summary>
    internal static class GlobalConstants
    {
        // These are directory structure string literals
        public const String AGTVOY_SYS_HELP_DIR
                            = "help\\";

        // All methods & worklists
        public const String AGTVOY_SYS_METHODS_DIR
                            = "methods\\";

        /// <summary>
        /// Folder names end with a backslash for direct joining; the case here differs from the
        /// other GlobalConstants class.
        /// </summary>
        public const String AGTVOY_SYS_DATA_DIR
                            = "data\\";

        public const String AGTVOY_SYS_WORKLISTS_DIR
                            = "Worklists\\";

        // Method info file.
        public const String AGTVOY_SYS_METHOD_INFORMATION_FILE
                            = "info.xml";

        /// <summary>
        /// Relative to the home folder; it includes the methods folder itself.
        /// </summary>
        public const String AGTVOY_SYS_DEFAULT_METHOD
                            = "methods\\default.m";

        /// <summary>
        /// Agilent Bin directory
        /// </summary>
        public const String AGTVOY_SYS_BIN_DIR
                            = "Bin\\";

        /// <summary>
        /// Configure directory
        /// </summary>
        public const String AGTVOY_SYS_CONFIGURATION_DIR
                            = "Configuration\\";

        /// <summary>
        /// Instruments directory
        /// </summary>
        public const String AGTVOY_SYS_INSTRUMENTS_DIR
                            = "Instruments\\";

        /// <summary>
        /// Scripts directory
        /// </summary>
        public const String AGTVOY_SYS_SCRIPTS_ACQ_DIR
                            = "Scripts\\Acq\\";

        /// <summary>
        /// These repeat the values in the other GlobalConstants class, so both must be changed
        /// together.
        /// </summary>
        public const String AGTVOY_SYS_CONFIG_DIR =
                                    "config\\";

        public const String AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION =
                            "Configuration\\system\\default\\";

        public const String AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE =
                            "script_config.xml";

        #region MsProfile Constants

        // MS Profile Setting to show OpenLab Menu
        public const String AGTVOY_MODE_SHOWOPENLABMENU =
            "ShowOpenLabMenu";

        // MS Profile Setting to allow selection of OpenLab Method
        public const String AGTVOY_MODE_METHODDIALOGUSESOPENLAB =
            "MethodDialogUsesOpenLab";

        // MS Profile Setting to allow selection of OpenLab Data
        public const String AGTVOY_MODE_DATADIALOGUSESOPENLAB =
            "DataDialogUsesOpenLab";

        #endregion

        /// <summary>
        /// Engine names used to find engines; they must match what the engines register.
        /// </summary>
        public const String AGTVOY_ENG_NAME_ACQ =
            "AcqEng";

        public const String AGTVOY_ENG_NAME_WKLS =
            "WklsEng";

        public const String AGTVOY_ENG_NAME_STUDY =
            "StudyEng";


        /// <summary>
        /// The trailing space lets the family name be joined straight to the subfamily.
        /// </summary>
        public const String PRODUCT_FAMILY =
            "Agilent MassHunter ";

        public const String PRODUCT_SUBFAMILY =
            "Workstation Software";

        public const String SOFTWARE_NAME =
            "Data Acquisition";

        /// <summary>
        /// Application name segment, not the same as the folder name constant.
        /// </summary>
        public const String AGTVOY_APP_ACQUISITION =
            "Acquisition";
    }
}
