// Stand-in for the data-analysis core libraries (outside code): message ids of the formula engine errors (both names mean the ion species does not fit the formula).
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public enum MfeBaseMessage
    {
        IonSpeciesIsNotCompatibleWithFormula = 1,
        kScoreNOVM_A = IonSpeciesIsNotCompatibleWithFormula
    }
}
