// Stand-in for the data-analysis core libraries (outside code): the isotope pattern of a molecule, by convolving its elements' isotope distributions.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;
using BasicTypes;

namespace IsotopePatternCalculator
{
    /// <summary>
    /// Distributions are kept per nominal step above the lightest isotope mass, each step with its
    /// probability and its probability-weighted mass, so a peak's location is the centroid of the
    /// isotopologues in that step. An ion of charge z is placed at (mass - z * electron mass) / |z|.
    /// </summary>
    public class IsotopePatternCalculatorAlgebra : IIsotopePattern
    {
        const double ElectronMass = 0.00054857990946;
        const int DefaultSteps = 40;
        readonly IsotopePatternCalculatorParameters parameters;
        readonly PeakList peaks = new PeakList();
        double[] spectrum;
        double startMZ, deltaMZ;

        sealed class Distribution
        {
            public double[] P, W;
            public Distribution(int size) { P = new double[size]; W = new double[size]; }
        }

        public IsotopePatternCalculatorAlgebra(Molecule molecule, int charge, IsotopePatternCalculatorParameters parameters)
        {
            this.parameters = parameters ?? new IsotopePatternCalculatorParameters();
            var parts = new List<KeyValuePair<Distribution, int>>();
            foreach (string key in molecule.Elememts)
                parts.Add(new KeyValuePair<Distribution, int>(Of(key, DefaultSteps), molecule.GetAtomCountOf(key)));
            Build(parts, DefaultSteps, charge, true);
        }

        /// <summary>The first peakCount peaks of a molecule given as (mean) atom counts by atomic number; counts are rounded.</summary>
        public IsotopePatternCalculatorAlgebra(Dictionary<byte, float> atomCounts, int peakCount, int charge, IsotopePatternCalculatorParameters parameters)
        {
            this.parameters = parameters ?? new IsotopePatternCalculatorParameters();
            var parts = new List<KeyValuePair<Distribution, int>>();
            foreach (var pair in atomCounts)
                parts.Add(new KeyValuePair<Distribution, int>(Of(pair.Key, Math.Max(1, peakCount)), (int)Math.Round(pair.Value)));
            Build(parts, Math.Max(1, peakCount), charge, false);
        }

        static Distribution Of(string key, int size)
        {
            Molecule one = Molecule.Parse(key);
            if (key.StartsWith("["))
            {
                var d = new Distribution(size);
                d.P[0] = 1; d.W[0] = one.LowestIsotopeMass;
                return d;
            }
            return Of(PeriodicTable.GetAtomicNumber(key), size);
        }

        static Distribution Of(int atomicNumber, int size)
        {
            var d = new Distribution(size);
            int count = PeriodicTable.GetIsotopeCount(atomicNumber);
            double lightest = PeriodicTable.GetMass(atomicNumber, 0), total = 0;
            var abundances = new double[count];
            for (int i = 0; i < count; i++)
            {
                abundances[i] = PeriodicTable.GetAbundance(atomicNumber, i);
                total += abundances[i];
            }
            for (int i = 0; i < count; i++)
            {
                double mass = PeriodicTable.GetMass(atomicNumber, i);
                int step = (int)Math.Round(mass - lightest);
                if (step >= size) continue;
                d.P[step] += abundances[i] / total;
                d.W[step] += abundances[i] / total * mass;
            }
            return d;
        }

        static Distribution Convolve(Distribution a, Distribution b, int size)
        {
            var r = new Distribution(size);
            for (int i = 0; i < size; i++)
            {
                if (a.P[i] == 0) continue;
                for (int j = 0; i + j < size; j++)
                {
                    if (b.P[j] == 0) continue;
                    r.P[i + j] += a.P[i] * b.P[j];
                    r.W[i + j] += a.P[i] * b.W[j] + a.W[i] * b.P[j];
                }
            }
            return r;
        }

        static Distribution Power(Distribution d, int n, int size)
        {
            var result = new Distribution(size);
            result.P[0] = 1;
            var square = d;
            while (n > 0)
            {
                if ((n & 1) == 1) result = Convolve(result, square, size);
                n >>= 1;
                if (n > 0) square = Convolve(square, square, size);
            }
            return result;
        }

        void Build(List<KeyValuePair<Distribution, int>> parts, int size, int charge, bool trim)
        {
            var total = new Distribution(size);
            total.P[0] = 1;
            foreach (var part in parts)
                if (part.Value > 0) total = Convolve(total, Power(part.Key, part.Value, size), size);
            double max = 0;
            for (int i = 0; i < size; i++) max = Math.Max(max, total.P[i]);
            int last = size - 1;
            if (trim) while (last > 0 && total.P[last] < max * 1e-4) last--;
            int chargeCount = Math.Max(1, Math.Abs(charge));
            double lightestMass = total.P[0] > 0 ? total.W[0] / total.P[0] : 0;
            for (int i = 0; i <= last; i++)
            {
                double mass = total.P[i] > 0 ? total.W[i] / total.P[i] : lightestMass + i * 1.0033548378;
                peaks.Add(new Peak2D((mass - charge * ElectronMass) / chargeCount, (float)(max > 0 ? 100 * total.P[i] / max : 0)));
            }
        }

        public PeakList Peaks { get { return peaks; } }

        public double MZCentroid
        {
            get
            {
                double sum = 0, weight = 0;
                for (int i = 0; i < peaks.Length; i++) { sum += peaks[i].Location * peaks[i].Height; weight += peaks[i].Height; }
                return sum / weight;
            }
        }

        public double MZAtMax
        {
            get
            {
                int best = 0;
                for (int i = 1; i < peaks.Length; i++) if (peaks[i].Height > peaks[best].Height) best = i;
                return peaks[best].Location;
            }
        }

        void Profile()
        {
            if (spectrum != null) return;
            double first = peaks[0].Location, last = peaks[peaks.Length - 1].Location;
            double fwhm = parameters.PeakWidthFunction != null ? parameters.PeakWidthFunction.Y(first) : first / 20000;
            if (!(fwhm > 0)) fwhm = 0.01;
            double sigma = fwhm / 2.3548200450309493;
            deltaMZ = fwhm / 10;
            startMZ = first - 4 * fwhm;
            int n = (int)Math.Ceiling((last + 4 * fwhm - startMZ) / deltaMZ) + 1;
            spectrum = new double[n];
            for (int k = 0; k < n; k++)
            {
                double mz = startMZ + k * deltaMZ, y = 0;
                for (int i = 0; i < peaks.Length; i++)
                {
                    double x = (mz - peaks[i].Location) / sigma;
                    if (Math.Abs(x) < 8) y += peaks[i].Height * Math.Exp(-0.5 * x * x);
                }
                spectrum[k] = y;
            }
        }

        public double[] Spectrum { get { Profile(); return spectrum; } }
        public double StartMZ { get { Profile(); return startMZ; } }
        public double DeltaMZ { get { Profile(); return deltaMZ; } }
    }
}
