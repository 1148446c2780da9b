// Stand-in for the maker's data-view GUI framework (outside code): part 004 imports this namespace but uses none of its types.
namespace Agilent.MassSpectrometry.GUI.Data
{
    public interface IDataView
    {
    }
}
