// Stand-in for the worklist engine's (COM server) outgoing event interface.
namespace AgtVoyWklsEngLib
{
    public interface IAgtVoyWklsEngEvents_Event
    {
        event IAgtVoyWklsEngEvents_NotifyChangeEventHandler NotifyChange;

        event IAgtVoyWklsEngEvents_OnRunStartEventHandler OnRunStart;

        event IAgtVoyWklsEngEvents_OnJobRunStartEventHandler OnJobRunStart;

        event IAgtVoyWklsEngEvents_OnAcquisitionSampleRunEndEventHandler OnAcquisitionSampleRunEnd;

        event IAgtVoyWklsEngEvents_OnExecutionCompleteEventHandler OnExecutionComplete;
    }
}
