/*
 * Holds the relative directory and file names, mode keys, engine names and display texts as
 * compile-time constants. The directory values end in a backslash, so a file name appended to one
 * forms a relative file path.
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
    /// Already carries the methods\ prefix, so it equals AGTVOY_SYS_METHODS_DIR followed by
    /// default.m.
    /// </summary>
    public const string AGTVOY_SYS_DEFAULT_METHOD = @"methods\default.m";
    public const string AGTVOY_SYS_BIN_DIR = @"Bin\";
    public const string AGTVOY_SYS_CONFIGURATION_DIR = @"Configuration\";
    public const string AGTVOY_SYS_INSTRUMENTS_DIR = @"Instruments\";
    public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR = @"Scripts\Acq\";

    public const string AGTVOY_SYS_CONFIG_DIR = @"config\";

    /// <summary>
    /// Joined with AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE it gives
    /// Configuration\system\default\script_config.xml.
    /// </summary>
    public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = @"Configuration\system\default\";
    public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = @"script_config.xml";

    public const string AGTVOY_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
    public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
    public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";

    public const string AGTVOY_ENG_NAME_ACQ = "AcqEng";
    public const string AGTVOY_ENG_NAME_WKLS = "WklsEng";
    public const string AGTVOY_ENG_NAME_STUDY = "StudyEng";

    /// <summary>
    /// The trailing space lets PRODUCT_FAMILY + PRODUCT_SUBFAMILY read as separate words.
    /// </summary>
    public const string PRODUCT_FAMILY = "Agilent MassHunter ";
    public const string PRODUCT_SUBFAMILY = "Workstation Software"; 

    public const string SOFTWARE_NAME = "Data Acquisition";
    public const string AGTVOY_APP_ACQUISITION = "Acquisition";

 }
}
