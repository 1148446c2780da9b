namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// What kinds of things can go wrong in the sordid SMA functions like
    /// MethodCreationCriteria
    /// </summary>
    public enum SordidError
    {
        /// <summary>
        /// Being first and unassigned, None has the value zero, so a default SordidError means no
        /// error.
        /// </summary>
        None,
        /// <summary>
        /// There are no points to constitute a chromatogram
        /// </summary>
        NotEnoughPoints,
        /// <summary>
        /// ions come and go during the time span of the user's chromatogram
        /// </summary>
        InsufficientBaseline,
        /// <summary>
        /// The user's chromatogram baseline is higher than the peaks
        /// </summary>
        NoSignificantSignal,
        /// <summary>
        /// SOIL to MCC yields zero-intensity chromatogram
        /// </summary>
        ThresholdedData
    }
}
