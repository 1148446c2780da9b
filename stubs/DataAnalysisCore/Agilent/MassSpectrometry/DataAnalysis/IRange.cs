// Stand-in for the data-analysis core libraries (outside code): a range on an axis.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public interface IRange
    {
    }
}
