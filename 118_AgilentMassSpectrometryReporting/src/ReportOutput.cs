namespace Agilent.MassSpectrometry.Reporting
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Values are distinct powers of two so they can be combined as flags, though the enum carries
    /// no Flags attribute.
    /// </summary>
    [Guid("4F71C1DE-7125-42fc-BE0C-073152A63B41")]
    [ComVisible(true)]
    /// <summary>
    /// [Flag] Enumeration that specifies possible report output option.
    /// </summary>
    public enum ReportOutput
    {
        /// <summary>
        /// Report output on screen.
        /// </summary>
        Screen = 1,
        /// <summary>
        /// Report output in excel format on disk.
        /// </summary>
        Excel = 2,
        /// <summary>
        /// Report output in pdf format on disk.
        /// </summary>
        Pdf = 4,
        /// <summary>
        /// Report output onto printer.
        /// </summary>
        Printer = 8,
    }
}
