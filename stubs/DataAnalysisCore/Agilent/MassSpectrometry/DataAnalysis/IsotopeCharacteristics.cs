// Stand-in for the data-analysis core libraries (outside code): the isotope characteristics of the instrument data (no setting of it is read here).
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public class IsotopeCharacteristics
    {
    }
}
