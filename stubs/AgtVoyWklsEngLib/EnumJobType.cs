// Stand-in for the worklist engine's (COM server) job types.
namespace AgtVoyWklsEngLib
{
    public enum EnumJobType
    {
        Sample
    }
}
