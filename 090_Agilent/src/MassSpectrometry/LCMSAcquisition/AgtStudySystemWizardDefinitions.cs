namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions
{
    /// <summary>A page of the study wizard: a UserControl the wizard loads from its configuration and drives through these calls.</summary>
    public interface IAgtStudyWizardPage
    {
        void Initialize(ref IAgtStudyDataAccessor pStudyDataAccessor);

        void SetHelpFile(string helpFilePath);

        bool Show(out string errorMessage);

        bool Hide(out string errorMessage);

        bool ReadData(out string errorMessage);

        bool Validate(out string errorMessage);

        bool WriteData(out string errorMessage);

        bool Output(out string errorMessage);

        void Release();
    }

    /// <summary>A page that takes the Settings text of its configuration entry.</summary>
    public interface IAgtStudyWizardPageSettings
    {
        string Settings { get; set; }
    }

    /// <summary>The study data the wizard shares with its pages, as XML by category ("StudyInfo", "StudyDefaults", ...).</summary>
    public interface IAgtStudyDataAccessor
    {
        void Get(string category, ref string studyDataXMLString);

        void Set(string category, string studyDataXMLString);
    }
}
