namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
    /// <summary>
    /// IDataChangeEvent interface that exposes the event AfterDataChanged that other management layers can use.  This event
    /// is raised when the view is updated with the data.
    /// </summary>
    internal interface IDataChangeEvent
    {
        /// <summary>
        /// event that is raised when the view is updated with the data.
        /// </summary>
        event EventAfterDataChanged AfterDataChanged;

    }
}
