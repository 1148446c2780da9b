// Stand-in for the worklist engine's (COM server) job-start delegate.
namespace AgtVoyWklsEngLib
{
    public delegate void IAgtVoyWklsEngEvents_OnJobRunStartEventHandler(object lWklBatchID, int lJobID, EnumJobType EnumJobType);
}
