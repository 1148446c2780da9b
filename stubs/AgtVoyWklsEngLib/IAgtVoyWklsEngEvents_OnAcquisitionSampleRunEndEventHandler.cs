// Stand-in for the worklist engine's (COM server) sample-run-end delegate.
namespace AgtVoyWklsEngLib
{
    public delegate void IAgtVoyWklsEngEvents_OnAcquisitionSampleRunEndEventHandler(object lWklBatchID, int lSampleID);
}
