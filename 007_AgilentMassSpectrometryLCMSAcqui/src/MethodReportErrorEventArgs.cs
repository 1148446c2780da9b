using System;
using Agilent.MassSpectrometry.Reporting;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin
{
    /// <summary>
    /// Rms report error event data
    /// </summary>
    public sealed class MethodReportErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Error message
        /// </summary>
        public String ErrorMessage { get; internal set; }

        /// <summary>
        /// True if error occured while processing report.
        /// </summary>
        public Boolean IsReportProcessingError { get; internal set; }

        /// <summary>
        /// The corresponding report options. 
        /// </summary>
        public IReportOptions ReportOptions { get; internal set; }

        /// <summary>
        /// Exception, optional
        /// </summary>
        public Exception ExceptionObject { get; internal set; }
    }
}
