// Stand-in for the worklist type library's (COM) job the engine starts: its samples (SWkl_SampleAttributeInfo).
namespace AGTPICWORKLISTLib
{
    public struct SWkl_NewJobData
    {
        public System.Array m_pSampleAttributeInfo;
    }
}
