namespace Agilent.MassSpectrometry.Reporting
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Report generation options.
    /// </summary>
    [ComVisible(true)]
    [Guid("3E5F9362-2525-4084-8EB3-1BB59D704C59")]
    public interface IReportOptions {
        /// <summary>
        /// Gets or sets the report output option.
        /// </summary>
        ReportOutput ReportOutputOption { get; set; }
        /// <summary>
        /// Gets or sets the destination file path.
        /// </summary>
        string DestinationFilePath { get; set; }
        /// <summary>
        /// Gets or sets the selected report template.
        /// </summary>
        IRdlReportTemplate SelectedReportTemplate { get; set; }
        /// <summary>
        /// Gets or sets the source xml file path.
        /// </summary>
        string XmlSourceFilePath { get; set; }
        /// <summary>
        /// Gets the associated report.
        /// </summary>
        IRdlReport AssociatedReport { get; }
    }

    /// <summary>
    /// Adds persisted-settings round trip to an options control; settings travel as a single
    /// string.
    /// </summary>
    [Guid("93CA509D-44FB-4f65-A9D9-01D68C375378")]
    [ComVisible(true)]

     /// <summary>
     /// <para>IReportOptionControlSetting : IReportOptionsControl </para>
     ///
     /// <para>Defines the single user control user interface for [read/write] report generation options </para>
     /// </summary>
     /// <seealso cref="Agilent.MassSpectrometry.Reporting.IReportOptionsControl" />
	public interface IReportOptionControlSetting : IReportOptionsControl {
	    /// <summary>
	    /// Sets the settings.
	    /// </summary>
	    /// <param name="persistedSetting">The persisted setting.</param>
	    void SetSettings(string persistedSetting);
	    /// <summary>
	    /// Gets the settings.
	    /// </summary>
	    /// <returns>string.</returns>
	    string GetSettings();
	    /// <summary>
	    /// Gets the default settings.
	    /// </summary>
	    /// <returns>string.</returns>
	    string GetDefaultSettings();
	}
}
