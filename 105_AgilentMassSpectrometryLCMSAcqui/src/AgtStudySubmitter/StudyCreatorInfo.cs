namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySubmitter
{
    /// <summary>
    /// Class containing the info related to a study creator
    /// </summary>
    public class StudyCreatorInfo
    {
        /// <summary>
        /// Internal constructor so that only this assembly can create an instance of this class
        /// </summary>
        internal StudyCreatorInfo()
        {
            // Every field starts as an empty string rather than null, so readers can test with
            // IsNullOrEmpty or compare safely.
            m_StudyCreatorID = string.Empty;
            m_StudyCreatorName = string.Empty;
            m_StudyCreatorAssemblyName = string.Empty;
            m_StudyCreatorProgID = string.Empty;
            m_StudyCreatorHelpText = string.Empty;
            m_StudyCreatorInputParameter = string.Empty;
            m_StudyCreatorFolder = string.Empty;
        }

        /// <summary>
        /// The fields are assembly-internal and read directly by the selector dialog;
        /// m_StudyCreatorName is what the list shows and matches on.
        /// </summary>
        internal string m_StudyCreatorID;
        internal string m_StudyCreatorName;
        internal string m_StudyCreatorAssemblyName;
        internal string m_StudyCreatorProgID;
        internal string m_StudyCreatorHelpText;
        internal string m_StudyCreatorInputParameter;
        internal string m_StudyCreatorFolder;
    }
}
