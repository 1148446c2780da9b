namespace Agilent.MassSpectrometry.Reporting {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Report UI Control
    /// </summary>
    [Guid("653ED4BD-DE5D-477b-8C93-16BA786DB435")]
    [ComVisible(true)]
    public interface IReportOptionsControl {
        /// <summary>
        /// Implement LoadLayout of the UI. Called to load layout post initialization
        /// </summary>
        void LoadLayout();
        /// <summary>
        /// Gets a value indicatign if the controls state is valid. Generates the output IReportOptions, if 
        /// input state of the control is valid for report generation
        /// </summary>
        bool ValidateAndCreateOptions();
        /// <summary>
        /// Gets the title for this options control.
        /// </summary>
        string Title { get; }
    }
}
