// Stand-in for the worklist type library's (COM) kind of a worklist job.
namespace AGTPICWORKLISTLib
{
    public enum EnumJobType
    {
        EnumJobTypeSample,
        EnumJobTypeScript,
        EnumJobTypeBatch
    }
}
