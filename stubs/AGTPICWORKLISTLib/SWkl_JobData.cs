// Stand-in for the worklist type library's (COM) job of a worklist: its kind and its samples.
namespace AGTPICWORKLISTLib
{
    public struct SWkl_JobData
    {
        public int m_lJobID;
        public EnumJobType m_enumJobType;
        public System.Array m_pSampleInfo;
    }
}
