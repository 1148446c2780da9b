namespace Agilent.MassSpectrometry.Reporting
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Lets automation get options by report name and output kind instead of through the options
    /// UI.
    /// </summary>
    [ComVisible(true)]
    [Guid("9708052A-574C-4269-A8BB-4DC5B16816F3")]
    /// <summary>
    /// Provides report options information for the specified report.
    /// </summary>
    public interface IReportDataProvider
    {
        /// <summary>
        /// Gets the report data.
        /// </summary>
        IReportOptions GetReportData(string reportName, ReportOutput reportOutputOption, string destination,string reportSpecificOptions) ;
        /// <summary>
        /// Gets the supported report names.
        /// </summary>
        /// <returns> Supported report names.</returns>
        string[] GetSupportedReportNames();
    }
}
