// Stand-in for the data-analysis core libraries (outside code): a calculated isotope pattern.
using BasicTypes;

namespace IsotopePatternCalculator
{
    public interface IIsotopePattern
    {
        /// <summary>One peak per nominal isotope step, lightest first; heights relative to the highest (100).</summary>
        PeakList Peaks { get; }
        double MZCentroid { get; }
        double MZAtMax { get; }
        /// <summary>Profile spectrum of the peaks, sampled from StartMZ every DeltaMZ.</summary>
        double[] Spectrum { get; }
        double StartMZ { get; }
        double DeltaMZ { get; }
    }
}
