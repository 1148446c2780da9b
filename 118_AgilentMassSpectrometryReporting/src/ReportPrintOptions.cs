using System.Drawing.Printing;

namespace Agilent.MassSpectrometry.Reporting
{
    /// <summary>
    /// Print options
    /// </summary>
    internal class ReportPrintOptions : ReportOptions, IReportPrintOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportPrintOptions"/> class.
        /// </summary>
        /// <param name="report">The report.</param>
        public ReportPrintOptions(IRdlReport report) : base(report) { }

        /// <summary>
        /// Gets or sets the print document.
        /// </summary>
        /// <value>
        /// The print document.
        /// </value>
        public PrintDocument PrintDocument { get; set; }
    }
}
