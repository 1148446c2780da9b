// Stand-in for the worklist type library's (COM) kind of a worklist job.
namespace AGTPICWORKLISTLib
{
    public enum EnumJobType
    {
        EnumJobTypeSample,
        EnumJobTypeScript,
        EnumJobTypeBatch,
        /// <summary>The other name callers give a sample (acquisition) job.</summary>
        ENUM_JOB_TYPE__ACQUISITION = EnumJobTypeSample,
        /// <summary>The name the optimizer (part 063) gives a sample job.</summary>
        EnumJobType_Sample = EnumJobTypeSample
    }
}
