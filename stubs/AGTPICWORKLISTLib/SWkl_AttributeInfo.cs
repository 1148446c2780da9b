// Stand-in for the worklist type library's (COM) description of a worklist column (attribute): its ID, system and header names, kind and default.
namespace AGTPICWORKLISTLib
{
    public struct SWkl_AttributeInfo
    {
        public int m_lAttributeID;
        public string m_bstrAttrSystemName;
        public string m_bstrAttrHeaderName;
        public EnumFieldType m_enumAttrFieldType;
        public EnumAttributeType m_enumAttrType;
        public EnumVarDataType m_enumVarDataType;
        public object m_varDefaultDataValue;
    }
}
