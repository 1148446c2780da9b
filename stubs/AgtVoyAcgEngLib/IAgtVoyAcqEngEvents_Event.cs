// Stand-in for the acquisition engine's (COM server) outgoing event interface.
namespace AgtVoyAcgEngLib
{
    public interface IAgtVoyAcqEngEvents_Event
    {
        event IAgtVoyAcqEngEvents_NotifyMsgChangesEventHandler NotifyMsgChanges;
    }
}
