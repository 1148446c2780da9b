namespace Agilent.MassSpectrometry.Reporting
{
    /// <summary>
    /// Enumeration that specifies the kind of report notification.
    /// </summary>
    internal enum ReportNotification
    {
        /// <summary>
        /// No notification.
        /// </summary>
        None = 0,
        /// <summary>
        /// Success notification.
        /// </summary>
        Success = 1,
        /// <summary>
        /// Error notification.
        /// </summary>
        Error = 2,
        /// <summary>
        /// Warning notification.
        /// </summary>
        Warning = 4,
    }
}
