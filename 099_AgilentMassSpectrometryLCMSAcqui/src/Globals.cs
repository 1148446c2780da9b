/*
 * Holds the element names, XPath strings and file names that AgtStudyInfoRW uses to read, migrate
 * and save the study XML. Bare names are either appended to PARAMETERS_NODE_XPATH or selected
 * relative to a single StudyOperation node, while the constants that begin with "//" are selected
 * from the document root.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW
{
    /// <summary>
    ///Provides global variables
    /// </summary>
    class Globals
    {
        #region Node names

        /// <summary>
        /// The trailing slash lets a field name be appended directly, e.g. "StudyName" gives
        /// "//StudyInfo/Parameters/StudyName".
        /// </summary>
        public const string PARAMETERS_NODE_XPATH = "//StudyInfo/Parameters/";
        public const string PARAMETERS_NODE = "//StudyInfo/Parameters";
        public const string STUDYINFO_NODE = "//StudyInfo";
        /// <summary>
        /// Migration inserts this element as the first child of StudyInfo when a loaded document
        /// has none.
        /// </summary>
        public const string VERSION_NODE = "Version";
        public const string NAME_NODE = "Name";
        public const string INPUTFILE_NODE = "InputFile";
        public const string SUBMITTER_NODE = "Submitter";
        public const string CODEX_NODE = "Codex";
        public const string ESTIMATEDRUNTIME_NODE = "EstimatedRunTime";
        public const string TIMEOUT_NODE = "Timeout";
        public const string ACQDATALOCKEDMDOE_NODE = "AcqDataLockedMode";
        public const string STUDYCREATORPATH_NODE = "StudyCreatorPath";
        public const string STUDYTYPE_NODE = "StudyType";
        public const string STUDYOPERATION_NODE = "StudyOperation";
        //Added for the UTC timings
        public const string STUDYSTARTEDATUTC_NODE = "StudyStartedAtUTC";
        public const string STUDYCOMPLETEDATUTC_NODE = "StudyCompletedAtUTC";        
        public const string STUDYSTARTEDAT_NODE = "StudyStartedAt";
        public const string STUDYCOMPLETEDAT_NODE = "StudyCompletedAt";

        public const string STUDYOPERATIONS_NODE = "//StudyInfo/StudyOperations";
        public const string STUDYOPERATION_XPATH = "//StudyInfo/StudyOperations/StudyOperation";

        //Study Checksum 
        public const string STUDY_NAME = "StudyName";
        public const string STUDY_PATH = "StudyPath";

        #endregion
        #region xpaths for frequently used nodes
        public const string XPATH_STUDY_ESTIMATEDRUNTIME = "//StudyInfo/Parameters/EstimatedRunTime";
        /// <summary>
        /// Its matches are summed into the Parameters EstimatedRunTime node, and text that does not
        /// parse counts as zero.
        /// </summary>
        public const string XPATH_STUDYOP_ESTIMATEDRUNTIME = "//StudyInfo/StudyOperations/StudyOperation/EstimatedRunTime";
        #endregion
        /// <summary>
        /// This is combined with the study folder, so the XML sits inside the system subfolder that
        /// SaveStudy creates.
        /// </summary>
        public const string STUDY_XML_FILE_NAME = @"system\study.xml";
        public const string SYSTEM_DIR_NAME = "system";
        public const string STUDY_FOLDER_ICON = @"C:\WINDOWS\system32\agtMassHunterStudy.ico";
    } ;

}
