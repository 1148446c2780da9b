// Stand-in for the worklist engine's (COM server) execution-complete delegate.
namespace AgtVoyWklsEngLib
{
    public delegate void IAgtVoyWklsEngEvents_OnExecutionCompleteEventHandler(EnumWklRunResultState enumRunState, object hrResultVal, string bstrErrorMsg);
}
