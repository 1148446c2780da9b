namespace Agilent.MassSpectrometry.Reporting
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("4868C7D2-CFE2-4f8e-8D80-C2782EAC4F4D")]
    [ComVisible(true)]

    /// <summary>
    /// Provides support for generating report options from various other sources.
    /// Interface can be queried for intended outputs, or a new instance can be 
    /// registered to configurator to add these custom outputs rdl clients.
    /// </summary>
    public interface IReportOptionsProvider
	{
        /// <summary>
        /// Creates the options.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="reportTemplateFilePath">The report template file path.</param>
        /// <param name="reportOutputOption">The report output option.</param>
        /// <param name="destination">The destination.</param>
        /// <param name="optionsControl">The options control.</param>
        IReportOptions CreateOptions(string reportName, string reportTemplateFilePath, ReportOutput reportOutputOption, string destination, IReportOptionsControl optionsControl);
        /// <summary>
        /// Creates the options from report information.
        /// </summary>
        /// <param name="report">The source rdl report.</param>
        /// <param name="reportOutputOption">The report output option.</param>
        /// <param name="destination">The destination.</param>
        IReportOptions CreateOptionsFromReport(IRdlReport report, ReportOutput reportOutputOption, string destination);
        /// <summary>
        /// Creates the options from configuration.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="reportOutputOption">The report output option.</param>
        /// <param name="destination">The destination.</param>
        IReportOptions CreateOptionsFromConfig(string reportName, ReportOutput reportOutputOption, string destination);
        /// <summary>
        /// Creates the print options.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="reportTemplateFilePath">The report template file path.</param>
        /// <param name="printerSettings">The printer settings.</param>
        /// <param name="optionsControl">The options control.</param>
        [ComVisible(false)]
        IReportPrintOptions CreatePrintOptions(string reportName, string reportTemplateFilePath, System.Drawing.Printing.PrinterSettings printerSettings, IReportOptionsControl optionsControl);
	}
}
