// Stand-in for the data-analysis core libraries (outside code): an ion species: n-mer of a molecule with charge carriers gained or lost and electrons.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace BasicTypes
{
    /// <summary>
    /// An ion of MultimerNumber molecules that gains and loses atoms (its charge carriers) and gains
    /// electrons (negative: loses them); its charge Z is minus the electrons gained.
    /// </summary>
    public class IonSpecies : IMolModificationSpecies
    {
        const double ElectronMass = 0.00054857990946;
        readonly int multimer;
        readonly Molecule gains, losses;
        readonly int electrons;

        public IonSpecies(IIonSpeciesDetails details)
            : this(details.MultimerNumber, Read(details.GainedFormula), Read(details.LostFormula), details.ElectronCount)
        {
        }

        /// <summary>An n-mer charged by count carriers of a formula, gained for a positive z and lost for a negative one, or by electrons alone when there is no carrier.</summary>
        public IonSpecies(int multimer, string carrierFormula, int carrierCount, int z)
            : this(multimer, Carrier(carrierFormula, carrierCount, z, true), Carrier(carrierFormula, carrierCount, z, false), -z)
        {
        }

        public IonSpecies(int multimer, ChargeCarrier carrier)
            : this(multimer, carrier.Formula, carrier.Count, carrier.Z)
        {
        }

        IonSpecies(int multimer, Molecule gains, Molecule losses, int electrons)
        {
            if (multimer < 1) throw new ArgumentOutOfRangeException("multimer");
            this.multimer = multimer;
            this.gains = gains ?? new Molecule();
            this.losses = losses ?? new Molecule();
            this.electrons = electrons;
        }

        static Molecule Read(string formula)
        {
            if (string.IsNullOrEmpty(formula)) return null;
            Molecule m = Molecule.Parse(formula);
            if (m == null) throw new ArgumentException("Invalid charge carrier formula: " + formula);
            return m;
        }

        static Molecule Carrier(string formula, int count, int z, bool gained)
        {
            if (string.IsNullOrEmpty(formula) || count == 0 || z == 0 || (z > 0) != gained) return null;
            Molecule one = Read(formula), all = new Molecule();
            foreach (string e in one.Elememts) all.Add(e, one.GetAtomCountOf(e) * count);
            return all;
        }

        public int Z { get { return -electrons; } }

        public int MultimerNumber { get { return multimer; } }

        public int ElectronCount { get { return electrons; } }

        internal Molecule Gains { get { return gains; } }

        internal Molecule Losses { get { return losses; } }

        /// <summary>Charged by electrons alone, with no carrier atoms.</summary>
        public bool IsElectronCharged { get { return gains.AtomCount == 0 && losses.AtomCount == 0; } }

        /// <summary>The carriers by kind with their count (one kind here).</summary>
        public Dictionary<ChargeUnit, ushort> ChargeList
        {
            get
            {
                var list = new Dictionary<ChargeUnit, ushort>();
                if (!IsElectronCharged) list.Add(new ChargeUnit(gains, losses), 1);
                return list;
            }
        }

        /// <summary>One kind of carrier that either adds or removes atoms.</summary>
        public bool HasSingleKindAndSimpleChargeUnit { get { return (gains.AtomCount == 0) != (losses.AtomCount == 0); } }

        public Dictionary<Molecule, int> GetChargeCarrierGains()
        {
            var d = new Dictionary<Molecule, int>();
            if (gains.AtomCount > 0) d.Add(gains.Clone(), 1);
            return d;
        }

        public Dictionary<Molecule, int> GetChargeCarrierLosses()
        {
            var d = new Dictionary<Molecule, int>();
            if (losses.AtomCount > 0) d.Add(losses.Clone(), 1);
            return d;
        }

        /// <summary>Mass the carriers and electrons add to the n-mer, lightest isotopes.</summary>
        public double ChargeCarrierLowestIsotopeMass
        {
            get { return gains.LowestIsotopeMass - losses.LowestIsotopeMass + electrons * ElectronMass; }
        }

        double ChargeCarrierMonoisotopicMass
        {
            get { return gains.MonoisotopicMass - losses.MonoisotopicMass + electrons * ElectronMass; }
        }

        int ChargeCount { get { return Math.Max(1, Math.Abs(Z)); } }

        /// <summary>The atoms of the whole ion (electrons aside); throws when the molecule lacks an atom the ion loses.</summary>
        public Molecule GetMoleculeOfTotalIon(Molecule molecule)
        {
            var total = new Molecule();
            foreach (string e in molecule.Elememts) total.Add(e, molecule.GetAtomCountOf(e) * multimer);
            foreach (string e in gains.Elememts) total.Add(e, gains.GetAtomCountOf(e));
            foreach (string e in losses.Elememts)
            {
                if (total.GetAtomCountOf(e) < losses.GetAtomCountOf(e))
                    throw new MSDAApplicationException(MfeBaseMessage.IonSpeciesIsNotCompatibleWithFormula,
                        "The ion species does not fit the formula " + molecule.Formula);
                total.Add(e, -losses.GetAtomCountOf(e));
            }
            return total;
        }

        public double CalculateMonoisotopicMZ(double neutralMonoisotopicMass)
        {
            return (multimer * neutralMonoisotopicMass + ChargeCarrierMonoisotopicMass) / ChargeCount;
        }

        public double CalculateLowestIsotopeMZ(double neutralLowestIsotopeMass)
        {
            return (multimer * neutralLowestIsotopeMass + ChargeCarrierLowestIsotopeMass) / ChargeCount;
        }

        /// <summary>The neutral monomer's lightest-isotope mass from the ion's lightest-isotope m/z.</summary>
        public double CalculateMonomerLowestIsotopeMass(double lowestIsotopeMZ)
        {
            return (lowestIsotopeMZ * ChargeCount - ChargeCarrierLowestIsotopeMass) / multimer;
        }
    }
}
