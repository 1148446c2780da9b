// Stand-in for the data-analysis core libraries (outside code): finds peaks that repeat the mass of a higher one.
using System;
using System.Collections.Generic;

namespace CommonAlgorithms
{
    public static class DuplicatedPeakChecker
    {
        /// <summary>Indices of entries whose mass equals (within 1e-6 u) that of a higher entry; NaN masses are skipped.</summary>
        public static IList<int> Find(double[] masses, float[] heights)
        {
            var result = new List<int>();
            for (int i = 0; i < masses.Length; i++)
            {
                if (double.IsNaN(masses[i])) continue;
                for (int j = 0; j < masses.Length; j++)
                {
                    if (i == j || double.IsNaN(masses[j]) || Math.Abs(masses[i] - masses[j]) > 1e-6) continue;
                    if (heights[j] > heights[i] || (heights[j] == heights[i] && j < i)) { result.Add(i); break; }
                }
            }
            return result;
        }
    }
}
