// Stand-in for the chemistry interface type library's (COM) event interface of IChemNotifySink; no caller handles an event.
namespace HpChemIfc
{
    public interface IChemNotifySink_Event
    {
    }
}
