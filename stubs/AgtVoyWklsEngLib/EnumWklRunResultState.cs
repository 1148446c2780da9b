// Stand-in for the worklist engine's (COM server) run results. The callers spell the same result in several ways;
// each spelling is a member of the same value.
namespace AgtVoyWklsEngLib
{
    public enum EnumWklRunResultState
    {
        Normal = 0,
        ERS_COMPLETE_NORMAL = Normal,
        Abort = 1,
        ERS_COMPLETE_ABORT = Abort,
        wkrsAborted = Abort,
        Failed = 2,
        ERS_COMPLETE_ERROR = Failed,
        wkrsError = Failed,
        Paused = 3,
        wkrsPaused = Paused,
        Stop = 4,
        wkrsStopped = Stop,
        ERS_CANCEL_BATCH = Stop,
        wkrsNotStarted = Normal,
        wkrsSeqAcqError = 6,
        ERS_CANCEL_ACQUIRE = 7,
        ERS_CANCEL_ROW = 8
    }
}
