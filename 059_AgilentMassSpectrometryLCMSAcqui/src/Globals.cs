/*
 * Holds the constants the form uses to find and edit study creator files: the registry key and
 * value name, the folder layout, the XPath and element names, and the Enabled values.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.StudyCreatorEnabler
{
    static class Globals
    {
        public const string AGTPIC_AGILENT_MASSHUNTER_ACQ = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq";
        public const string AGTPIC_AGILENT_MASSHUNTER = @"SOFTWARE\Agilent\MassHunter";
        public const string AGTPIC_HOME = "Home";
        public const string AGTPIC_CUSTOMER = "CustomerHome";
        /// <summary>
        /// Relative to each study creator subfolder, so a subfolder X gives X\enu\StudyCreator.xml.
        /// </summary>
        public const string AGTPIC_STUDYXMLFILE = @"enu\StudyCreator.xml";
        public const string AGTPIC_STUDYXMLNODE = "//StudyCreatorConfiguration/StudyCreators/StudyCreator";
        public const string AGTPIC_STUDYATTRIBUTE = "Enabled";
        public const string AGTPIC_STUDYATTRIBUTEHELPTEXT = "HelpText";
        public const string AGTPIC_STUDYATTRIBUTEDISPLAYNAME = "DisplayName";
        public const string AGTPIC_XPATH = @"enu\StudyCreator.xml";
        public const string AGTPIC_ATTRIBUTEVALUE = "Yes";
        /// <summary>
        /// Always means enabled and not removable in the form; the form writes No for disabled
        /// studies as a literal, not through a constant.
        /// </summary>
        public const string AGTPIC_ATTRIBUTEVALUE2 = "Always";
        public const string AGTPIC_CAPTION = "Study Creator Enabler";
        public const string AGTPIC_XMLPATH = @"Configuration\study_creators";
        public const string AGTPIC_SYS_HELP_DIR = @"help\";
        public const string ACQ_HELP_FILE = "acq.chm";

        /// <summary>
        /// default locale directory
        /// </summary>        
        public const string DEFAULT_LOCALE_DIRECTORY = "enu";

    }
}
