// Stand-in for the data-analysis core libraries (outside code): the electron count a neutral molecule must have (the short and long names are the same values).
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public enum CompoundElectronState
    {
        OddEvenIrrelavant = 0,
        Any = OddEvenIrrelavant,
        EvenElectronCount = 1,
        Even = EvenElectronCount,
        OddElectronCount = 2,
        Odd = OddElectronCount,
        DoubleBond = 3
    }
}
