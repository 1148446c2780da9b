// Stand-in for the data-analysis core libraries (outside code): an ion species as the modification utilities use it.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public interface IMolModificationSpecies
    {
        int Z { get; }
        double CalculateLowestIsotopeMZ(double neutralMass);
        double CalculateMonomerLowestIsotopeMass(double mz);
    }
}
