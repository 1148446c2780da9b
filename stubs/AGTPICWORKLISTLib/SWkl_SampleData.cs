// Stand-in for the worklist type library's (COM) value of one column (attribute) of a sample.
namespace AGTPICWORKLISTLib
{
    public struct SWkl_SampleData
    {
        public int m_lAttributeID;
        public object m_varDataValue;
    }
}
