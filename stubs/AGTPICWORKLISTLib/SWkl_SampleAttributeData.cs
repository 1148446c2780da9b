// Stand-in for the worklist type library's (COM) value of one added column of a sample, with the column's names and types.
namespace AGTPICWORKLISTLib
{
    public struct SWkl_SampleAttributeData
    {
        public string m_bstrAttrSystemName;
        public string m_bstrAttrHeaderName;
        public EnumFieldType m_enumAttrFieldType;
        public EnumVarDataType m_enumVarDataType;
        public object m_varDataValue;
    }
}
