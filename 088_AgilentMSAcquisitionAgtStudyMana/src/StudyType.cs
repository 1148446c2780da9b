namespace Agilent.MSAcquisition.AgtStudyManager
{
    /// <summary>
    /// Which queue a study whose worklist is edited stands in: pending, current (running) or completed.
    /// Written from its uses: the context menus and frmEditWorklist.
    /// </summary>
    public enum StudyType
    {
        PendingStudy,
        CurrentStudy,
        CompletedStudy
    }
}
