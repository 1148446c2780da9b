// Stand-in for the worklist engine's (COM server) run-start delegate: the batch the run starts with.
namespace AgtVoyWklsEngLib
{
    public delegate void IAgtVoyWklsEngEvents_OnRunStartEventHandler(object lWklBatchID);
}
