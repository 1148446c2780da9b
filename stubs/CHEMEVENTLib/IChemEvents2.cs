// Stand-in for the chemistry event type library's (COM) event collection that an instrument driver hands with its error and event notifications (1-based items: description and type).
namespace CHEMEVENTLib
{
    public interface IChemEvents2
    {
        int GetNumEvents();

        string GetDescription(int index);

        int GetType(int index);
    }
}
