// Stand-in for the data-analysis core libraries (outside code): whether an ion is known to be a radical.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public enum RadicalCationOrAnion
    {
        NotHardRadicalCationOrAnion,
        EvenElectron,
        RadicalCation,
        OddButDoNotRequirePairedElectrons
    }
}
