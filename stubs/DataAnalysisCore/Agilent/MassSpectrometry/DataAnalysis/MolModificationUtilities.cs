// Stand-in for the data-analysis core libraries (outside code): mass and charge helpers for an ion species.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public static class MolModificationUtilities
    {
        public static double GetBaseMoleculeMass(double mz, IMolModificationSpecies species) { return species.CalculateMonomerLowestIsotopeMass(mz); }

        public static double GetIonMz(Molecule molecule, IMolModificationSpecies species) { return species.CalculateLowestIsotopeMZ(molecule.LowestIsotopeMass); }

        public static int GetNetZ(IMolModificationSpecies species) { return species.Z; }
    }
}
