// Stand-in for the data-analysis core libraries (outside code): the description of an ion species.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An ion of MultimerNumber neutral molecules that gains and loses the given atoms and gains
    /// ElectronCount electrons (negative: loses them), so its charge is -ElectronCount. [M+H]+ gains
    /// "H" with ElectronCount -1; [M-H]- loses "H" with ElectronCount 1.
    /// </summary>
    public interface IIonSpeciesDetails
    {
        int MultimerNumber { get; }
        string GainedFormula { get; }
        string LostFormula { get; }
        int ElectronCount { get; }
    }
}
