// Stand-in for the maker's compound-view GUI framework (outside code): part 004 imports this namespace but uses none of its types.
namespace Agilent.MassSpectrometry.GUI.Compounds
{
    public interface ICompoundView
    {
    }
}
