// Stand-in for the data-analysis core libraries (outside code): the periodic table: element symbols, isotope masses and abundances.
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Elements by symbol and atomic number with their stable isotopes (masses in u, abundances in
    /// percent). Isotope index 0 is the lightest isotope.
    /// </summary>
    public static class PeriodicTable
    {
        internal sealed class ElementData
        {
            public string Symbol;
            public byte AtomicNumber;
            public int Valence;
            public double[] Masses;
            public double[] Abundances;
            public int[] MassNumbers;

            public int MostAbundant
            {
                get
                {
                    int best = 0;
                    for (int i = 1; i < Abundances.Length; i++)
                        if (Abundances[i] > Abundances[best]) best = i;
                    return best;
                }
            }

            public double Centroid
            {
                get
                {
                    double sum = 0, total = 0;
                    for (int i = 0; i < Masses.Length; i++) { sum += Masses[i] * Abundances[i]; total += Abundances[i]; }
                    return sum / total;
                }
            }
        }

        static readonly Dictionary<string, ElementData> bySymbol = new Dictionary<string, ElementData>();
        static readonly Dictionary<int, ElementData> byNumber = new Dictionary<int, ElementData>();

        static void Add(string symbol, byte z, int valence, params double[] massAbundance)
        {
            var e = new ElementData { Symbol = symbol, AtomicNumber = z, Valence = valence };
            int n = massAbundance.Length / 2;
            e.Masses = new double[n]; e.Abundances = new double[n]; e.MassNumbers = new int[n];
            for (int i = 0; i < n; i++)
            {
                e.Masses[i] = massAbundance[2 * i];
                e.Abundances[i] = massAbundance[2 * i + 1];
                e.MassNumbers[i] = (int)Math.Round(e.Masses[i]);
            }
            bySymbol.Add(symbol, e);
            byNumber.Add(z, e);
        }

        static PeriodicTable()
        {
            Add("H", 1, 1, 1.00782503207, 99.9885, 2.0141017778, 0.0115);
            Add("Li", 3, 1, 6.015122795, 7.59, 7.01600455, 92.41);
            Add("B", 5, 3, 10.0129370, 19.9, 11.0093054, 80.1);
            Add("C", 6, 4, 12.0, 98.93, 13.0033548378, 1.07);
            Add("N", 7, 3, 14.0030740048, 99.636, 15.0001088982, 0.364);
            Add("O", 8, 2, 15.99491461956, 99.757, 16.99913170, 0.038, 17.9991610, 0.205);
            Add("F", 9, 1, 18.99840322, 100.0);
            Add("Na", 11, 1, 22.9897692809, 100.0);
            Add("Mg", 12, 2, 23.985041700, 78.99, 24.98583692, 10.00, 25.982592929, 11.01);
            Add("Si", 14, 4, 27.9769265325, 92.223, 28.976494700, 4.685, 29.97377017, 3.092);
            Add("P", 15, 3, 30.97376163, 100.0);
            Add("S", 16, 2, 31.97207100, 94.99, 32.97145876, 0.75, 33.96786690, 4.25, 35.96708076, 0.01);
            Add("Cl", 17, 1, 34.96885268, 75.76, 36.96590259, 24.24);
            Add("K", 19, 1, 38.96370668, 93.2581, 39.96399848, 0.0117, 40.96182576, 6.7302);
            Add("Ca", 20, 2, 39.96259098, 96.941, 41.95861801, 0.647, 42.9587666, 0.135, 43.9554818, 2.086, 45.9536926, 0.004, 47.952534, 0.187);
            Add("Fe", 26, 2, 53.9396105, 5.845, 55.9349375, 91.754, 56.9353940, 2.119, 57.9332756, 0.282);
            Add("Cu", 29, 2, 62.9295975, 69.15, 64.9277895, 30.85);
            Add("Zn", 30, 2, 63.9291422, 48.268, 65.9260334, 27.975, 66.9271273, 4.102, 67.9248442, 19.024, 69.9253193, 0.631);
            Add("Se", 34, 2, 73.9224764, 0.89, 75.9192136, 9.37, 76.9199140, 7.63, 77.9173091, 23.77, 79.9165213, 49.61, 81.9166994, 8.73);
            Add("Br", 35, 1, 78.9183371, 50.69, 80.9162906, 49.31);
            Add("I", 53, 1, 126.904473, 100.0);
        }

        internal static ElementData Get(string symbol)
        {
            ElementData e;
            if (symbol == null || !bySymbol.TryGetValue(symbol, out e))
                throw new ArgumentException("Unknown element: " + symbol);
            return e;
        }

        internal static ElementData Get(int atomicNumber)
        {
            ElementData e;
            if (!byNumber.TryGetValue(atomicNumber, out e))
                throw new ArgumentException("Unknown atomic number: " + atomicNumber);
            return e;
        }

        /// <summary>An isotope written "[13C]": its element and the index of that isotope; false when it is none.</summary>
        internal static bool TryGetIsotope(string isotope, out ElementData element, out int index)
        {
            element = null; index = -1;
            if (isotope == null || isotope.Length < 4 || isotope[0] != '[' || isotope[isotope.Length - 1] != ']') return false;
            int i = 1;
            while (i < isotope.Length - 1 && char.IsDigit(isotope[i])) i++;
            int massNumber;
            if (!int.TryParse(isotope.Substring(1, i - 1), out massNumber)) return false;
            if (!bySymbol.TryGetValue(isotope.Substring(i, isotope.Length - 1 - i), out element)) return false;
            index = Array.IndexOf(element.MassNumbers, massNumber);
            return index >= 0;
        }

        public static bool Contains(string symbol) { return symbol != null && bySymbol.ContainsKey(symbol); }

        public static byte GetAtomicNumber(string symbol) { return Get(symbol).AtomicNumber; }

        public static int GetIsotopeCount(int atomicNumber) { return Get(atomicNumber).Masses.Length; }

        /// <summary>Mass of an element's isotope, 0 being the lightest.</summary>
        public static double GetMass(string symbol, int isotopeIndex) { return Get(symbol).Masses[isotopeIndex]; }

        public static double GetMass(int atomicNumber, int isotopeIndex) { return Get(atomicNumber).Masses[isotopeIndex]; }

        /// <summary>Mass of the most abundant isotope.</summary>
        public static double GetMonoisotopicMass(string symbol) { var e = Get(symbol); return e.Masses[e.MostAbundant]; }

        /// <summary>Abundance-weighted mean mass.</summary>
        public static double GetCentroidMass(int atomicNumber) { return Get(atomicNumber).Centroid; }

        /// <summary>Abundance one mass unit above the lightest isotope, relative to the lightest.</summary>
        public static double GetA1_A0Ratio(string symbol) { return RatioAt(Get(symbol), 1); }

        /// <summary>Abundance two mass units above the lightest isotope, relative to the lightest.</summary>
        public static double GetA2_A0Ratio(string symbol) { return RatioAt(Get(symbol), 2); }

        static double RatioAt(ElementData e, int step)
        {
            double a = 0;
            for (int i = 0; i < e.Masses.Length; i++)
                if (e.MassNumbers[i] == e.MassNumbers[0] + step) a += e.Abundances[i];
            return a / e.Abundances[0];
        }

        /// <summary>Whether an isotope ("[12C]") is its element's most abundant one.</summary>
        public static bool IsMonoisotopicIsotope(string isotope)
        {
            ElementData e; int index;
            return TryGetIsotope(isotope, out e, out index) && index == e.MostAbundant;
        }

        internal static double GetAbundance(int atomicNumber, int isotopeIndex) { return Get(atomicNumber).Abundances[isotopeIndex]; }

        internal static int GetValence(string symbol) { return Get(symbol).Valence; }
    }
}
