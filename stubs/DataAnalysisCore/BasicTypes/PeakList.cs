// Stand-in for the data-analysis core libraries (outside code): an ordered list of peaks.
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace BasicTypes
{
    public class PeakList
    {
        readonly List<Peak> peaks = new List<Peak>();

        public PeakList() { }

        public PeakList(IList<SpectralPeak> spectralPeaks)
        {
            foreach (var p in spectralPeaks) peaks.Add(new Peak2D(p.CentroidMZ, p.Height));
        }

        public int Length { get { return peaks.Count; } }

        public Peak this[int index] { get { return peaks[index]; } }

        public void Add(Peak peak) { peaks.Add(peak); }
    }
}
