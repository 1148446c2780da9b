// Stand-in for the worklist engine's (COM server) pause states.
namespace AgtVoyWklsEngLib
{
    public enum EnumPauseStatus
    {
        NotPaused = 0,
        PauseCompleted = 1
    }
}
