// Stand-in for the data-analysis core libraries (outside code): which mass of a molecule is meant. Its users name each choice in several ways; each name of one choice is the same value.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public enum MassIsotopeChoice
    {
        LowestIsotopeMass = 0,
        LowestMassIsotope = LowestIsotopeMass,
        kLowestMassIsotope = LowestIsotopeMass,
        MolecularWeight = LowestIsotopeMass,
        MonoisotopicMass = 1,
        Monoisotopic = MonoisotopicMass,
        AverageMass = 2,
        Average = AverageMass,
        RelativeIsotopic = 3
    }
}
