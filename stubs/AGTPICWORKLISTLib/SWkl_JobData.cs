// Stand-in for the worklist type library's (COM) job of a worklist: its kind.
namespace AGTPICWORKLISTLib
{
    public struct SWkl_JobData
    {
        public EnumJobType m_enumJobType;
    }
}
