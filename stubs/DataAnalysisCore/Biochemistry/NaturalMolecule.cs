// Stand-in for the data-analysis core libraries (outside code): a molecule of natural elements only (no labelled isotopes).
using Agilent.MassSpectrometry.DataAnalysis;

namespace Biochemistry
{
    public class NaturalMolecule : Molecule
    {
        /// <summary>Null when the formula is not one or names a labelled isotope.</summary>
        public static new NaturalMolecule Parse(string formula)
        {
            var m = new NaturalMolecule();
            if (!m.Read(formula)) return null;
            foreach (string key in m.Elememts)
                if (key.StartsWith("[")) return null;
            return m;
        }

        /// <summary>Double bond equivalent per half carbon (and silicon) count: near 1 for a fully unsaturated carbon frame.</summary>
        public float RelativeDoubleBondEquivalent
        {
            get
            {
                int frame = GetAtomCountOf("C") + GetAtomCountOf("Si");
                return frame == 0 ? 0f : DoubleBondEquivalent / (frame / 2f);
            }
        }
    }
}
