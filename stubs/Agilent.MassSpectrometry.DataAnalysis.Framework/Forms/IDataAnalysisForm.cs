// Stand-in for the maker's data-analysis forms framework (outside code): part 004 imports this namespace but uses none of its types.
namespace Agilent.MassSpectrometry.DataAnalysis.Forms
{
    public interface IDataAnalysisForm
    {
    }
}
