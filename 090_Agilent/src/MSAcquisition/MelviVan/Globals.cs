/*
 * Shared string constants for the namespace. They cover the trace key, registry and configuration
 * names, bracketed placeholder tags, help file location, XML node names and XPath queries for the
 * wizard configuration, and the study data category names with their default XML.
 */
namespace Agilent.MSAcquisition.MelviVan
{
    class Globals
    {
        public const string TRACEKEY_STUDYWIZARD = "StudyWizard";
        
        public const string REGKEY_HOME = "Home";
        public const string REGPATH_LOCAL_MACHINE = "HKEY_LOCAL_MACHINE";

        public const string DEFAULT_LOCALE_DIRECTORY = "enu";

        public const string DEFAULT_CONFIG_MODE = "release";
        public const string DEBUG_CONFIG_MODE = "debug";

        public const string CONFIGURATION_TAG = "[configuration]";
        public const string CUSTOMER_HOME_TAG = "[CustomerHome]";
        public const string LOCALE_TAG = "[locale]";
        public const string INSTALL_HOME_TAG = "[InstallHome]";

        public const string AGTPIC_SYS_HELP_DIR = "help\\";
        public const string ACQ_HELP_FILE = "acq.chm";

        public const string NODE_ASSEMBLYNAME = "AssemblyName";
        public const string NODE_CLASSNAME = "ClassName";
        public const string NODE_TITLE = "Title";
        public const string NODE_NAME = "Name";

        /// <summary>
        /// The leading // lets the query match a StudyWizardConfiguration element anywhere in the
        /// document, not only at the root.
        /// </summary>
        public const string XPATH_WIZARDHELPFILE = @"//StudyWizardConfiguration/HelpFile";
        public const string XPATH_WIZARDPAGE_NODE =
            @"//StudyWizardConfiguration/WizardConfiguration/WizardPages/WizardPage";

        /// <summary>
        /// The accessor constructor seeds StudyInfo and StudyDefaults. Any other name, including
        /// Settings, exists only after a Set call stores it.
        /// </summary>
        public const string STUDY_DATA_CATEGORY_STUDYINFO = "StudyInfo";
        public const string STUDY_DATA_CATEGORY_STUDYDEFAULTS = "StudyDefaults";
        public const string STUDY_DATA_CATEGORY_SETTINGS = "Settings";

        /// <summary>
        /// This template, with every input element empty, is what Get returns for StudyDefaults
        /// until a Set call replaces it.
        /// </summary>
        public const string STUDY_DATA_CATEGORY_STUDYDEFAULTS_XML =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>"
            + "<Inputs>"
            + "<StudyName></StudyName>"
            + "<Submitter></Submitter>"
            + "<AcquisitionMethod></AcquisitionMethod>"
            + "<OptimizerDatabasePath></OptimizerDatabasePath>"
            + "<OptimizerProjectName></OptimizerProjectName>"
            + "<PlateAssignment></PlateAssignment>"
            + "</Inputs>";
    }
}
