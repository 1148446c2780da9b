// Stand-in for the data-analysis core libraries (outside code): groups MS/MS product peaks into isotope clusters.
using System;
using System.Collections.Generic;
using BasicTypes;

namespace Agilent.MassSpectrometry.DataAnalysis.MassHunter
{
    public static class MS2IsotopeGrouper
    {
        const double IsotopeStep = 1.0033548378;

        /// <summary>
        /// Walks the peaks by m/z: a peak one isotope step (1.00335 / z, within the mass accuracy) above
        /// a cluster's last peak, for a charge up to the precursor's, joins that cluster. A cluster of one
        /// peak has charge 0 (unknown).
        /// </summary>
        public static IList<IsotopeCluster> Run(Agilent.MassSpectrometry.DataAnalysis.SpectralPeak[] peaks, int precursorZ, double[] massAccuracyCoefficients,
            Agilent.MassSpectrometry.DataAnalysis.IsotopeCharacteristics isotopeCharacteristics, Agilent.MassSpectrometry.DataAnalysis.IsolationWindow isolationWindow)
        {
            var accuracy = new Agilent.MassSpectrometry.DataAnalysis.FunctionPolynomial(massAccuracyCoefficients);
            var sorted = new List<Agilent.MassSpectrometry.DataAnalysis.SpectralPeak>(peaks ?? new Agilent.MassSpectrometry.DataAnalysis.SpectralPeak[0]);
            sorted.Sort((a, b) => a.CentroidMZ.CompareTo(b.CentroidMZ));
            var used = new bool[sorted.Count];
            var clusters = new List<IsotopeCluster>();
            int maxZ = Math.Max(1, Math.Abs(precursorZ));
            for (int i = 0; i < sorted.Count; i++)
            {
                if (used[i]) continue;
                used[i] = true;
                var members = new List<int> { i };
                int clusterZ = 0;
                for (int z = 1; z <= maxZ && members.Count == 1; z++)
                {
                    int last = i;
                    for (int j = i + 1; j < sorted.Count; j++)
                    {
                        if (used[j]) continue;
                        double tolerance = accuracy.Y(sorted[j].CentroidMZ * z) / z;
                        double offset = sorted[j].CentroidMZ - sorted[last].CentroidMZ - IsotopeStep / z;
                        if (offset > tolerance) break;
                        if (Math.Abs(offset) <= tolerance) { members.Add(j); last = j; }
                    }
                    if (members.Count > 1) clusterZ = z;
                }
                var list = new PeakList();
                foreach (int m in members)
                {
                    used[m] = true;
                    list.Add(new Peak2D(sorted[m].CentroidMZ, sorted[m].Height));
                }
                int sign = precursorZ < 0 ? -1 : 1;
                clusters.Add(new IsotopeCluster(null, list, sign * clusterZ));
            }
            return clusters;
        }
    }
}
