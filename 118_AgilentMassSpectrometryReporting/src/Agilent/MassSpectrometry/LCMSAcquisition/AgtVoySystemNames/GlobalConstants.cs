using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySystemNames
{
	/// <summary>
	/// Class <c>SystemNames.GlobalConstants</c> define the set of GlobalConstants
	/// for the whole software system (AgtVoy)
	/// </summary>
	internal static class GlobalConstants
	{
		/// <summary>Sub-directory for AgtVoy help files</summary>
		public const string AGTVOY_SYS_HELP_DIR = @"help\";
		/// <summary>Directory name (relative) for methods</summary>
		public const string AGTVOY_SYS_METHODS_DIR = @"methods\";
		/// <summary>Directory name (relative) for data files</summary>
		public const string AGTVOY_SYS_DATA_DIR = @"data\";
		/// <summary>Directory name (relative) for worklists</summary>
		public const string AGTVOY_SYS_WORKLISTS_DIR = @"Worklists\";
		/// <summary>The name of the file in a method that contains the information of the method</summary>
		public const string AGTVOY_SYS_METHOD_INFORMATION_FILE = "info.xml";
		/// <summary>Full name (relative) of the default MassHunter Method</summary>
		public const string AGTVOY_SYS_DEFAULT_METHOD = @"methods\default.m";
		/// <summary>Directory name (within AgtVoy installation) for program binary files</summary>
		public const string AGTVOY_SYS_BIN_DIR = @"Bin\";
		/// <summary>Directory name (within AgtVoy installation) for software configuartion</summary>
		public const string AGTVOY_SYS_CONFIGURATION_DIR = @"Configuration\";
		/// <summary>Directory name (within AgtVoy instsallation, for instrument configurations)</summary>
		public const string AGTVOY_SYS_INSTRUMENTS_DIR = @"Instruments\";
		/// <summary>Directory name (within AgtVoy installation) for script snippets that are part of the acquisition timed events method</summary>
		public const string AGTVOY_SYS_SCRIPTS_ACQ_DIR = @"Scripts\Acq\";
		/// <summary>Sub-directory for configuration files</summary>
		public const string AGTVOY_SYS_CONFIG_DIR = @"config\";
		/// <summary>Location of script_config.xml containing global events for the system</summary>
		public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_LOCATION = AGTVOY_SYS_CONFIGURATION_DIR + @"system\default\";
		/// <summary>Filename for system wide script_config.xml</summary>
		public const string AGTVOY_SYS_DEFAULT_SCRIPT_CONFIG_FILE = "script_config.xml";
		/// <summary>Tag name for a flag to enable using the Open Lab Menu</summary>
		public const string AGTVOY_MODE_SHOWOPENLABMENU = "ShowOpenLabMenu";
	    /// <summary>Tag name for a flag to enable using the Open Lab Method dialog</summary>
	    public const string AGTVOY_MODE_METHODDIALOGUSESOPENLAB = "MethodDialogUsesOpenLab";
	    /// <summary>Tag name for a flag to enable using the Open Lab Data dialog</summary>
	    public const string AGTVOY_MODE_DATADIALOGUSESOPENLAB = "DataDialogUsesOpenLab";
		/// <summary>Object name for acquisition engine</summary>
		public const string AGTVOY_ENG_NAME_ACQ = "AcqEng";
		/// <summary>Object name for worklist engine</summary>
		public const string AGTVOY_ENG_NAME_WKLS = "WklsEng";
		/// <summary>Object name for workflow engine</summary>
		public const string AGTVOY_ENG_NAME_STUDY = "StudyEng";
		/// <summary>Product family</summary>
		public const string PRODUCT_FAMILY = "Agilent MassHunter ";
		/// <summary>Product subfamily</summary>
		public const string PRODUCT_SUBFAMILY = "Workstation Software";
		/// <summary>Software name</summary>
		public const string SOFTWARE_NAME = "Data Acquisition";
		/// <summary>Application Identifier for Acquisition Application</summary>
		public const string AGTVOY_APP_ACQUISITION = "Acquisition";
	}
}
