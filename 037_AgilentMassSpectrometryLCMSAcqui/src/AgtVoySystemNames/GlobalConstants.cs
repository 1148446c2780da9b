using System.Collections.Generic;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySystemNames
{
    /// <summary>
    /// System level pieces common to VOYAGER
    /// </summary>
    static class GlobalConstants
    {
        /// <summary>
        /// Relative folder names end in a backslash so a file name can be appended directly.
        /// </summary>
        public const string AGTVOY_SYS_HELP_DIR = @"help\";
        public const string AGTVOY_SYS_METHODS_DIR = @"methods\";
        public const string AGTVOY_SYS_DATA_DIR = @"data\";
        public const string AGTVOY_SYS_WORKLISTS_DIR = @"Worklists\";
        /// <summary>
        /// File name of the per-method information file held inside each method folder.
        /// </summary>
        public const string AGTVOY_SYS_METHOD_INFORMATION_FILE = "info.xml";
        /// <summary>
        /// Relative path of the default method, under the methods folder.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_METHOD = @"methods\default.m";
        public const string AGTVOY_SYS_BIN_DIR = @"Bin\";
        public const string AGTVOY_SYS_CONFIGURATION_DIR = @"Configuration\";
        public const string AGTVOY_SYS_INSTRUMENTS_DIR = @"Instruments\";
        public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR = @"Scripts\Acq\";
        public const string AGTVOY_SYS_CONFIG_DIR = @"config\";

        //Default script config(system) data for new instruments.
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\default\";
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";

        //Mode only Operation - These are strings to modes that have been strongly typed into a DataSource. These strings will be queried within a modal dialog only. 
        // Example - mode "ShowOpenLabMenu=True" would enable the customer's facility-level Queue Menu within their OpenLab eCM solution.
        public const string AGTVOY_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
        /// <summary>
        /// Mode keys are looked up by exact name, so renaming one breaks the lookup.
        /// </summary>
        public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";
        /// <summary>
        /// Engine names identify acquisition, worklist and study engines; they must match the names
        /// the engines use.
        /// </summary>
        public const string AGTVOY_ENG_NAME_ACQ = "AcqEng";
        public const string AGTVOY_ENG_NAME_WKLS = "WklsEng";
        public const string AGTVOY_ENG_NAME_STUDY = "StudyEng";
        /// <summary>
        /// The trailing space lets the product family be joined directly with the subfamily text.
        /// </summary>
        public const string PRODUCT_FAMILY = "Agilent MassHunter ";
        public const string PRODUCT_SUBFAMILY = "Workstation Software";
        public const string SOFTWARE_NAME = "Data Acquisition";
        public const string AGTVOY_APP_ACQUISITION = "Acquisition";
    }
}
