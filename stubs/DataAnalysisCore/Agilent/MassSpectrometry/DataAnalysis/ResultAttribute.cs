// Stand-in for the data-analysis core libraries (outside code): the attributes a found peak may carry.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public enum ResultAttribute
    {
        Height,
        ChargeState,
        Z = ChargeState,
        IsotopeCluster
    }
}
