// Stand-in for the maker's shared-interfaces framework (outside code): part 004 imports this namespace but uses none of its types.
namespace Agilent.MassSpectrometry.GlobalInterfaces
{
    public interface IGlobalInterface
    {
    }
}
