namespace Agilent.MassSpectrometry.Reporting
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// User Interface to capture the report generation options.
    /// </summary>
    [ComVisible(true)]
    [Guid("117F6902-56C7-44ab-AAFF-D5D53CDEAA27")]
    public interface IReportOptionsUI
    {
        /// <summary>
        /// Gets the selected report options.
        /// </summary>
        IReportOptions GetSelectedReportOptions();
        /// <summary>
        /// Shows the report options dialog.
        /// </summary>
        bool ShowOptionsDialog();
    }
}
