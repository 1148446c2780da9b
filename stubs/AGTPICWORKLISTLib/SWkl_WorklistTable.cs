// Stand-in for the worklist type library's (COM) worklist table: its columns and its jobs.
namespace AGTPICWORKLISTLib
{
    public struct SWkl_WorklistTable
    {
        public SWkl_AttributeInfo[] m_pAtrributeInfoArray;
        public SWkl_JobData[] m_pJobDataArray;
    }
}
