// Stand-in for the data-analysis core libraries (outside code): how the most significant peaks of a list are chosen.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public enum SignificantPeaks
    {
        /// <summary>The highest peaks, by the attribute asked for.</summary>
        HighestPeaks,
        Select = HighestPeaks
    }
}
