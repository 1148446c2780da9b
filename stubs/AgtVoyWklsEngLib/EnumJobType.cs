// Stand-in for the worklist engine's (COM server) job types; no caller names a member.
namespace AgtVoyWklsEngLib
{
    public enum EnumJobType
    {
    }
}
