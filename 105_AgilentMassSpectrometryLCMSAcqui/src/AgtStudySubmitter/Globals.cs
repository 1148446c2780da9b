/*
 * Holds shared string constants for the study submitter: a trace key, XML element and attribute
 * names for study creator entries, the XPath selecting each StudyCreator node, and a relative
 * configuration folder.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySubmitter
{
    class Globals
    {
        public const string TRACEKEY_STUDYSUBMITTER =   "StudySubmitter";

        // XML elements and attributes
        public const string STUDY_CREATOR_NAME = "Name";
        public const string STUDY_CREATOR_DISPLAYNAME = "DisplayName";
        public const string STUDY_CREATOR_ASSEMBLY_NAME = "AssemblyName";
        public const string STUDY_CREATOR_PROGID = "ProgID";
        public const string STUDY_CREATOR_INPUTPARAMETER = "InputParameter";
        public const string STUDY_CREATOR_HELPTEXT = "HelpText";
        public const string ENABLED = "Enabled";
        public const string ENABLED_VALUE_NO = "No";

        public const string DEFAULT_LOCALE_DIRECTORY = "enu";

        public const string STUDY_CREATOR_XPATH = "//StudyCreatorConfiguration/StudyCreators/StudyCreator";

        #region Configuration folder
        /// <summary>
        /// Relative path ending in a backslash, so a file name can be appended by plain
        /// concatenation.
        /// </summary>
        public const string CONFIG_STUDYCREATORS_FOLDER = "Configuration\\study_creators\\";
        #endregion
    }
}
