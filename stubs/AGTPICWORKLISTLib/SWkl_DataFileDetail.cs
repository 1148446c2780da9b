// Stand-in for the worklist type library's (COM) data file settings of a worklist: the default data folder.
namespace AGTPICWORKLISTLib
{
    public struct SWkl_DataFileDetail
    {
        public string m_bstrDefaultPath;
    }
}
