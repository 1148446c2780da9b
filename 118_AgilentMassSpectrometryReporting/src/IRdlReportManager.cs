namespace Agilent.MassSpectrometry.Reporting
{
    using System;
    using System.Runtime.InteropServices;
	using Agilent.MassSpectrometry.Reporting.XmlProviders;

    /// <summary>
    ///  Error info delegate.
    /// </summary>
    [ComVisible(true)]
    [Guid("10586AD1-A124-4609-B30D-407B99EAF97E")]
    public delegate void ErrorInfo(IReportOptions reportOptions, Exception error);

    /// <summary>
    /// Report success info delegate.
    /// </summary>
    [Guid("722210FF-F625-49b0-8A3C-E38DC5433BB6")]
    [ComVisible(true)]
    public delegate void ReportGenerationInfo(IReportOptions reportOptions);

	/// <summary>
    /// Interface for report manager that provides complete control for report generation.
    /// </summary>
    [Guid("CDBF4D8F-E3D7-4dec-BC9D-7DD14900FCBC")]
    [ComVisible(true)]
    public interface IRdlReportManager
    {
        /// <summary>
        /// Error encountered during report generation.
        /// </summary>
        event ErrorInfo Error;
        /// <summary>
        /// Report generated 
        /// </summary>
        event ReportGenerationInfo ReportGenerated;

        /// <summary>
        /// Configures report manager with configuration files.
        /// </summary>
        /// <param name="reportXmlConfigFilePath">Path to report configuration file.</param>
        void Configure(string reportXmlConfigFilePath);
        /// <summary>
        /// This method is used to allow other assemblies to register report data provider to add reports
        ///at runtime.
        /// </summary>
        /// <param name="reportProvider"></param>
        void RegisterReportProvider(IRdlReportProvider reportProvider);
        /// <summary>
        /// Shows the options UI.
        /// </summary>
        /// <returns> bool, value to indicate if options selected. IReportOptions instance for generation.</returns>
        /// <param name="reportName">Name of the report.</param>
        bool ShowOptions(string reportName, out IReportOptions reportOptions);
        /// <summary>
        /// Generates the report.
        /// </summary>
        /// <param name="reportOptions">Report generation options.</param>
        /// <param name="useAsycMode">if set to <c>true</c> [use asyc mode].</param>
        void GenerateReport(IReportOptions reportOptions, bool useAsycMode);
    }
}
