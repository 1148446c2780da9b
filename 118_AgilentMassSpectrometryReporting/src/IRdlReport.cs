namespace Agilent.MassSpectrometry.Reporting
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ConfigFolderPath must name an existing folder with at least one top-level ".xml" file for
    /// RdlUnifiedXmlTransformer to accept the report.
    /// </summary>
    [Guid("BA58FDB3-2A7F-4aa1-9D40-9476065178E8")]
    [ComVisible(true)]
    public interface IRdlReport
    {
        /// <summary>
        /// Gets or sets the display title.
        /// </summary>
        /// <value>
        /// The display title.
        /// </value>
        string DisplayTitle { get; set; }
        /// <summary>
        /// Gets the rdl report name.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Gets the report options UI object.
        /// </summary>
        IReportOptionsControl GetReportOptionControl();
        /// <summary>
        /// Gets the report templates.
        /// </summary>
        IRdlReportTemplate[] GetReportTemplates();
        /// <summary>
        /// Gets or sets the default rdl file.
        /// </summary>
        string DefaultTemplateFile { get; set; }
        /// <summary>
        /// Gets the config folder path.
        /// </summary>
        string ConfigFolderPath { get; }
        /// <summary>
        ///Gets default output folder for the report. 
        /// </summary>
        string DefaultReportOutputFolder { get; }
        /// <summary>
        /// Gets the value indicating display help Id for the UI.
        /// </summary>
        string ReportOptionsUIHelpId { get; }
        /// <summary>
        /// Gets a value indicating whether [display on top].
        /// </summary>
        bool DisplayOnTop { get; }
    }
}
