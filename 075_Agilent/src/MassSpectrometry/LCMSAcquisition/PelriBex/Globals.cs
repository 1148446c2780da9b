/*
 * Collects the string constants used to locate acquisition settings: registry key paths and value
 * names, folder and file names appended to the install or customer home, XPath expressions and
 * node names for the application configuration and application-keys XML files, and element names
 * for the exported help-ID XML. Folder constants carry their own trailing backslash because
 * callers join them by plain concatenation.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.PelriBex
{
    internal static class Globals
    {
        #region HOMEDIRCTORY
        /// <summary>
        /// Registry key whose values give the install and customer home folders, the compliance
        /// flags and the configured MS device and model.
        /// </summary>
        public const string MASSHUNTER_WORKSTATION_ACQ = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq";
		public const string INSTALL_HOME = "Home";
        public const string CONFIGURED_MS_DEVICE = "ConfiguredMsDevice";
        #endregion
  
        #region REGISTEY

        public const string MASSHUNTERBASEREGKEY = @"Software\Agilent\MassHunter\";
        public const string CUSTOMER_HOME = "CustomerHome";
        /// <summary>
        /// The value read under this name goes through Convert.ToBoolean, so it must hold something
        /// convertible such as "True"; a null result reads as false.
        /// </summary>
        public const string COMPLIANCE_ON = @"ComplianceOn";
        public const string COMPLIANCE_SUPPORTED = @"ComplianceSupported";
        public const string OPENLABACTIVE = "OpenLabActive";
        #endregion       
  
        #region MATHSTRING

        public const string MSTechniqueKey = "ConfiguredMSDevice";
        public const string MSModelKey = "ConfiguredMSModel";
		public const string BACKSLASH = @"\";
		public const string DATA_FOLDER = @"Data";
        /// <summary>
        /// Appended straight after the install home with no separator, so that home must end in a
        /// backslash; with schemas\ and Default it gives home +
        /// Configuration\system\schemas\Default.
        /// </summary>
        public const string CONFIGURATION_FOLDER = @"Configuration\system\";
        public const string APPLICATION_CONFIGURATION_FILE = @"app_config.xml";
        public const string CORE_CONFIGURATION_FILE = @"core_config.xml";
        /// <summary>
        /// Appended after the customer home and followed by Default, giving customer home +
        /// ReportOutput\Acquisition\Default.
        /// </summary>
        public const string REPORTOUTPUTFOLDER = @"ReportOutput\Acquisition\";
        public const string SCHEMAFOLDER = @"schemas\";
        public const string DEFAULT_FOLDER = @"Default";
        public const string CORE_FOLDER = @"core";
        public const string APPKEYS_DIR = @"appstore\keys\";
        #endregion

        #region INSTANRUMENT

        public const string STR_QQQ = "QQQ";
        public const string STR_QTOF = "QTOF";
        public const string STR_TOF = "TOF";
        #endregion
  
        #region TRACEKEY

        public const string TRACEKEY_SYSHELP = "SysHelp";
        public const string TRACEKEY_APPCONFIGMGR = "AppConfigMgr";
        #endregion
 
        #region QUANT

        public const string QuantRegPath = "SOFTWARE\\Agilent\\MassHunter\\Workstation\\Quant";        
        public const string QuantHome = "Home";
        #endregion
 
        #region HELPFILE

        /// <summary>
        /// Both are XPath expressions starting with //, which searches the whole document, so the
        /// HelpFile lookup takes the first HelpFile element anywhere in the file, not only one
        /// under Name.
        /// </summary>
        public const string HELP_FILE = @"//HelpFile";
        public const string KEY_NAME = "//Name";
        #endregion
 
        #region APPCONFIGMANAGER

        public const string NODENAME_APPPLUGINS = @"//AppPlugIns";
        public const string NODENAME_PLUGINNAME = @"PlugInName";
        public const string NODENAME_PLUGINPROGID = @"ProgID";
        public const string NODENAME_PLUGINLICENSEKEY = @"LicenseKey";
        public const string NODENAME_PLUGINASSEMBLYNAME = @"AssemblyName";
        #endregion  
 
        #region IMAGES

        public const string IMAGES_PATH = "Images";
        #endregion
 
        #region REGISTRY

		/// <summary>
		/// Root element created when an application-keys file is first written; it holds one
		/// AppSettings element whose add children carry Key and Value attributes.
		/// </summary>
		public const string APPLICATION_KEYS = "Application_Keys";
        public const string KEY = "Key";
        public const string NAME = "Name";
		public const string VALUE = "Value";
        #endregion
  
        #region XML

        public const string STR_XML_DOC_TARGET = "xml";
        public const string STR_XML_DOC_DATA = @"version=""1.0"" encoding=""utf-8""";
        public const string STR_XML_VERSION_NODE = @"<?xml version=""1.0"" encoding=""utf-8"" ?>";
        public const string STR_CHILDCONTROL_NODE = "ChildControl";
        public const string STR_CONTROL_NODE = "Control";
        public const string STR_DIALOG_NODE = "Dialog";
        public const string STR_HELPID_NODE = "HelpID";
        public const string STR_NAME_NODE = "Name";
        public const string STR_HELP_GROUP_ATTRIBUTE = "HelpIDGroup";
        public const string STR_PANE = "Pane";
        #endregion
 
        /// <summary>
        /// Returned in place of the value for each requested key that has no matching add element.
        /// </summary>
        public const string REGISTRY_DEFAULT_VALUE = @"NothingFound";
    }
}
