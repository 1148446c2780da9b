namespace Agilent.MassSpectrometry.Reporting
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Providers are registered through IRdlReportManager.RegisterReportProvider; CanProvideReport
    /// is the query to use before GetReport.
    /// </summary>
    [Guid("5C57AC8B-709F-4c62-92FB-39EC234B22F5")]
    [ComVisible(true)]
    /// <summary>
    /// Interface for report provider. Allows supplying an IRdlReport using report name.
    /// Allows querying for capability to supply IRdlReport using particular report name.
    /// </summary>
    public interface IRdlReportProvider
    {
        /// <summary>
        /// Gets the report interface for the specified report name.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        IRdlReport GetReport(string reportName);
        /// <summary>
        /// Determines whether provider can supply rdl based report with specified name.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        bool CanProvideReport(string reportName);
    }
}
