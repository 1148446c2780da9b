// Stand-in for the data-analysis core libraries (outside code): a molecule as element and isotope counts, parsed from a formula.
using System;
using System.Collections.Generic;
using System.Text;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Atom counts by element symbol ("C") or isotope ("[13C]"; "D" is read as "[2H]"), with the masses
    /// and formula strings derived from them.
    /// </summary>
    public class Molecule
    {
        internal readonly SortedDictionary<string, int> counts = new SortedDictionary<string, int>(StringComparer.Ordinal);

        public Molecule() { }

        /// <summary>Parses a formula such as "C6H12O6", "C6 H12 O6", "[13C]2C4H12O6" or "CH3D"; null when it is not one.</summary>
        public static Molecule Parse(string formula)
        {
            var m = new Molecule();
            return m.Read(formula) ? m : null;
        }

        internal bool Read(string formula)
        {
            if (formula == null) return false;
            int i = 0, n = formula.Length;
            bool any = false;
            while (i < n)
            {
                char c = formula[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                string key;
                if (c == '[')
                {
                    int close = formula.IndexOf(']', i);
                    if (close < 0) return false;
                    key = formula.Substring(i, close - i + 1);
                    PeriodicTable.ElementData e; int index;
                    if (!PeriodicTable.TryGetIsotope(key, out e, out index)) return false;
                    i = close + 1;
                }
                else if (char.IsUpper(c))
                {
                    int j = i + 1;
                    while (j < n && char.IsLower(formula[j])) j++;
                    key = formula.Substring(i, j - i);
                    if (key == "D") key = "[2H]";
                    else if (!PeriodicTable.Contains(key)) return false;
                    i = j;
                }
                else return false;
                int start = i;
                if (i < n && formula[i] == '-') i++;
                while (i < n && char.IsDigit(formula[i])) i++;
                int count = 1;
                if (i > start && !int.TryParse(formula.Substring(start, i - start), out count)) return false;
                Add(key, count);
                any = true;
            }
            return any;
        }

        /// <summary>Adds another molecule's atoms, times times (negative to remove).</summary>
        public void Add(Molecule other, int times)
        {
            foreach (var p in other.counts) Add(p.Key, p.Value * times);
        }

        internal void Add(string element, int count)
        {
            int old;
            counts.TryGetValue(element, out old);
            if (old + count == 0) counts.Remove(element);
            else counts[element] = old + count;
        }

        public void AddElements(string element, int count) { Add(element, count); }

        public Molecule Clone()
        {
            var m = new Molecule();
            foreach (var p in counts) m.counts.Add(p.Key, p.Value);
            return m;
        }

        public string[] Elememts
        {
            get { var list = new List<string>(HillOrder()); return list.ToArray(); }
        }

        public int GetAtomCountOf(string element)
        {
            if (element == "D") element = "[2H]";
            int n;
            return counts.TryGetValue(element, out n) ? n : 0;
        }

        /// <summary>Atoms of the natural element of that atomic number.</summary>
        public int GetAtomCountOf(int atomicNumber)
        {
            int n;
            return counts.TryGetValue(PeriodicTable.Get(atomicNumber).Symbol, out n) ? n : 0;
        }

        public int AtomCount
        {
            get { int n = 0; foreach (int c in counts.Values) n += c; return n; }
        }

        public bool IsSubsetOf(Molecule other)
        {
            foreach (var p in counts)
                if (p.Value > other.GetAtomCountOf(p.Key)) return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            var other = obj as Molecule;
            if (other == null || other.counts.Count != counts.Count) return false;
            foreach (var p in counts)
                if (other.GetAtomCountOf(p.Key) != p.Value) return false;
            return true;
        }

        public override int GetHashCode() { return Formula.GetHashCode(); }

        /// <summary>The natural-element molecule of the same chemistry: isotopes are counted as their element.</summary>
        public Molecule GetChemicallyEquivalentNaturalMolecule()
        {
            var m = new Molecule();
            foreach (var p in counts) m.Add(ElementOf(p.Key).Symbol, p.Value);
            return m;
        }

        internal static PeriodicTable.ElementData ElementOf(string key)
        {
            PeriodicTable.ElementData e; int index;
            if (PeriodicTable.TryGetIsotope(key, out e, out index)) return e;
            return PeriodicTable.Get(key);
        }

        IEnumerable<string> HillOrder()
        {
            bool carbon = counts.ContainsKey("C");
            if (carbon) yield return "C";
            if (carbon && counts.ContainsKey("H")) yield return "H";
            foreach (var key in counts.Keys)
                if (!(carbon && (key == "C" || key == "H"))) yield return key;
        }

        /// <summary>Hill order: C, then H, then the rest alphabetically; isotopes follow their bracket.</summary>
        public string HillFormula
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var key in HillOrder())
                {
                    sb.Append(key);
                    if (counts[key] != 1) sb.Append(counts[key]);
                }
                return sb.ToString();
            }
        }

        public string Formula { get { return HillFormula; } }

        /// <summary>The formula with a space before each element: "C6 H12 O6".</summary>
        public static string SpacedFormula(string formula)
        {
            var m = Parse(formula);
            if (m == null) return formula;
            var parts = new List<string>();
            foreach (var key in m.HillOrder()) parts.Add(m.counts[key] == 1 ? key : key + m.counts[key]);
            return string.Join(" ", parts.ToArray());
        }

        double Sum(Func<PeriodicTable.ElementData, double> natural)
        {
            double mass = 0;
            foreach (var p in counts)
            {
                PeriodicTable.ElementData e; int index;
                if (PeriodicTable.TryGetIsotope(p.Key, out e, out index)) mass += p.Value * e.Masses[index];
                else mass += p.Value * natural(PeriodicTable.Get(p.Key));
            }
            return mass;
        }

        /// <summary>Mass with every element as its most abundant isotope.</summary>
        public double MonoisotopicMass { get { return Sum(e => e.Masses[e.MostAbundant]); } }

        /// <summary>Mass with every element as its lightest isotope.</summary>
        public double LowestIsotopeMass { get { return Sum(e => e.Masses[0]); } }

        /// <summary>Abundance-weighted (average) mass.</summary>
        public double CentroidMass { get { return Sum(e => e.Centroid); } }

        public int MonoisotopicNominalMass { get { return (int)Math.Round(Sum(e => e.MassNumbers[e.MostAbundant])); } }

        public int LowestIsotopeNominalMass { get { return (int)Math.Round(Sum(e => e.MassNumbers[0])); } }

        /// <summary>Rings plus double bonds: 1 + sum of count * (valence - 2) / 2.</summary>
        public float DoubleBondEquivalent
        {
            get
            {
                double dbe = 1;
                foreach (var p in counts) dbe += p.Value * (ElementOf(p.Key).Valence - 2) / 2.0;
                return (float)dbe;
            }
        }

        /// <summary>Sum of the atomic numbers: the electrons of the neutral molecule.</summary>
        public int ElectronCount
        {
            get { int n = 0; foreach (var p in counts) n += p.Value * ElementOf(p.Key).AtomicNumber; return n; }
        }

        public override string ToString() { return Formula; }
    }
}
