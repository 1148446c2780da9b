/*
 * Holds the fixed strings that the acquisition software shares: folder and file names, registry
 * value names, engine names and product name parts. The folder names have no drive or root and end
 * in a backslash, so they must be joined to a base folder, and a file name can then be appended to
 * them directly.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySystemNames
{
    internal static class GlobalConstants
    {
        public const string AGTVOY_SYS_HELP_DIR = @"help\";
        public const string AGTVOY_SYS_METHODS_DIR = @"methods\";
        public const string AGTVOY_SYS_DATA_DIR = @"data\";
        public const string AGTVOY_SYS_WORKLISTS_DIR = @"Worklists\";
        public const string AGTVOY_SYS_METHOD_INFORMATION_FILE = @"info.xml";

        /// <summary>
        /// The "methods\" folder prefix is already part of this value, so joining it to
        /// AGTVOY_SYS_METHODS_DIR as well would repeat that folder.
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_METHOD = @"methods\default.m";
        public const string AGTVOY_SYS_BIN_DIR = @"Bin\";
        public const string AGTVOY_SYS_CONFIGURATION_DIR = @"Configuration\";
        public const string AGTVOY_SYS_INSTRUMENTS_DIR = @"Instruments\";
        /// <summary>
        /// Contains script directories like Acq, Data, CIU, Prerun etc.
        /// </summary>
        public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR = @"Scripts\Acq\";
        public const string AGTVOY_SYS_CONFIG_DIR = @"config\";
        /// <summary>
        /// The default script configuration relative to MH install home
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\default\";
        /// <summary>
        /// The default script configuration filename
        /// </summary>
        public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";

#region Register Keys

        public const string AGTVOY_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
        public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
        public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";

#endregion

#region AGTVOY_ENG_NAME

        public const string AGTVOY_ENG_NAME_ACQ = "AcqEng";
        public const string AGTVOY_ENG_NAME_WKLS = "WklsEng";
        public const string AGTVOY_ENG_NAME_STUDY = "StudyEng";

#endregion//AGTVOY_ENG_NAME




        //AFW.IAssemblyRegister.Name
        public const string PRODUCT_FAMILY = "Agilent MassHunter ";
        /// <summary>
        /// PRODUCT_FAMILY ends in a space, so concatenating it with this value needs no separator.
        /// </summary>
        public const string PRODUCT_SUBFAMILY = "Workstation Software";
        public const string SOFTWARE_NAME = "Data Acquisition";


        //Acquisition AFW Name
        public const string AGTVOY_APP_ACQUISITION = "Acquisition";
    }
}
