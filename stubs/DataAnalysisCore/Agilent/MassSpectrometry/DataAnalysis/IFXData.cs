// Stand-in for the data-analysis core libraries (outside code): a spectrum's data: its peak list.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public interface IFXData
    {
        IPeakList PeakList { get; }
    }
}
