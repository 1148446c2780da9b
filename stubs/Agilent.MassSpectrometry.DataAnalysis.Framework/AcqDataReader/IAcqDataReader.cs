// Stand-in for the maker's acquired-data reader framework (outside code): part 058 imports this namespace but uses none of its types.
namespace Agilent.MassSpectrometry.DataAnalysis.AcqDataReader
{
    public interface IAcqDataReader
    {
    }
}
