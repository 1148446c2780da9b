// Stand-in for the maker's data-analysis persistence framework (outside code): part 004 imports this namespace but uses none of its types.
namespace Agilent.MassSpectrometry.DataAnalysis.Persist
{
    public interface IPersistable
    {
    }
}
