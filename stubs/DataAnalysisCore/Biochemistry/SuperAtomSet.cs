// Stand-in for the data-analysis core libraries (outside code): a set of residues used as building blocks ("super atoms") of a composition.
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Biochemistry
{
    public abstract class SuperAtomSet
    {
        readonly Dictionary<string, Molecule> residues = new Dictionary<string, Molecule>();

        protected void Add(string symbol, string formula) { residues.Add(symbol, Molecule.Parse(formula)); }

        public bool Contains(string symbol) { return symbol != null && residues.ContainsKey(symbol); }

        public double GetMass(string symbol, MassIsotopeChoice massChoice)
        {
            Molecule m = residues[symbol];
            switch (massChoice)
            {
                case MassIsotopeChoice.MonoisotopicMass: return m.MonoisotopicMass;
                case MassIsotopeChoice.AverageMass: return m.CentroidMass;
                default: return m.LowestIsotopeMass;
            }
        }

        public ushort GetElectronCount(string symbol) { return (ushort)residues[symbol].ElectronCount; }
    }
}
