// Stand-in for the worklist type library's (COM) jobs of a loaded worklist, as LoadWorklist hands them back.
namespace AGTPICWORKLISTLib
{
    public struct SWkl_JobInfo
    {
        public System.Array m_pJobDataArray;
    }
}
