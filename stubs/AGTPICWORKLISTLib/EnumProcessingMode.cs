// Stand-in for the worklist type library's (COM) processing mode of a worklist: acquisition and data analysis, or one of them.
namespace AGTPICWORKLISTLib
{
    public enum EnumProcessingMode
    {
        ACQ_AND_DA,
        ACQ_ONLY,
        DA_ONLY
    }
}
