namespace Agilent.MassSpectrometry.Reporting.XmlProviders {
    /// <summary>
    /// Describes one image pane for reports; PaneType tells which kind of pane the image is.
    /// </summary>
    public interface IRtpImageInfo {
        /// <summary>
        /// Gets the title.
        /// </summary>
        string Title { get; }
        /// <summary>
        /// Gets the technique.
        /// </summary>
        string Technique { get; }
        /// <summary>
        /// Gets the details.
        /// </summary>
        string Details { get; }
        /// <summary>
        /// Gets the path of image.
        /// </summary>
        string ImagePath { get; }
        /// <summary>
        /// Gets the type of pane.
        /// </summary>
        RtpReportType PaneType { get; }
    }

    /// <summary>
    /// Powers of two, so values may be combined bitwise.
    /// </summary>
    public enum RtpReportType {
        Chromatogram = 1,
        Spectrum = 2,
        RTP = 4
    }
}
