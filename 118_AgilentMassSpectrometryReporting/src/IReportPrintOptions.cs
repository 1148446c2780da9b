namespace Agilent.MassSpectrometry.Reporting {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// PrintDocument is hidden from COM because the type is a .NET printing class.
    /// </summary>
    [Guid("08A7EC7F-6AB0-421a-A21B-30CC6984580E")]
    [ComVisible(true)]
    
    /// <summary>
    /// Report Print Options support for direct printing of generated report.
    /// </summary>
    /// <seealso cref="Agilent.MassSpectrometry.Reporting.IReportOptions" />
    public interface IReportPrintOptions : IReportOptions {
        /// <summary>
        /// Gets the print document.
        /// </summary>
        /// <value>
        /// The print document.
        /// </value>
        [ComVisible(false)]
        System.Drawing.Printing.PrintDocument PrintDocument { get; }
    }
}
