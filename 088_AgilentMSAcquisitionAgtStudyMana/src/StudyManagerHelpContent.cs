namespace Agilent.MSAcquisition.AgtStudyManager
{
    /// <summary>
    /// The help topics F1 opens for the part of the window that has the focus (topic IDs of the help file).
    /// Written from its uses in ProcessCmdKey.
    /// </summary>
    public enum StudyManagerHelpContent
    {
        ToolbarHelpTopic = 57080,
        SettingsTabHelpTopic,
        PendingStudyTabHelpTopic,
        CompletedStudyTabHelpTopic,
        CurrentStudyHelpTopic
    }
}
