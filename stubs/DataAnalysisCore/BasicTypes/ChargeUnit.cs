// Stand-in for the data-analysis core libraries (outside code): one kind of charge carrier: the atoms it adds and removes.
using Agilent.MassSpectrometry.DataAnalysis;

namespace BasicTypes
{
    public class ChargeUnit
    {
        readonly Molecule plus, minus;

        public ChargeUnit(Molecule plus, Molecule minus)
        {
            this.plus = plus ?? new Molecule();
            this.minus = minus ?? new Molecule();
        }

        public void GetNeutralPart(out Molecule plus, out Molecule minus)
        {
            plus = this.plus.Clone();
            minus = this.minus.Clone();
        }
    }
}
