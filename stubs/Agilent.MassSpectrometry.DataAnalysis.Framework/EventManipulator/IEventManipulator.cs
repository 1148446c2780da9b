// Stand-in for the maker's data-analysis event-manipulator framework (outside code): part 004 imports this namespace but uses none of its types.
namespace Agilent.MassSpectrometry.DataAnalysis.EventManipulator
{
    public interface IEventManipulator
    {
    }
}
