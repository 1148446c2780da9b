// Stand-in for the worklist type library's (COM) script job of a worklist (its callers copy it whole).
namespace AGTPICWORKLISTLib
{
    public struct SWkl_ScriptInfo
    {
    }
}
