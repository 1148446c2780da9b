// Stand-in for the worklist type library's (COM) data type of a worklist column's values.
namespace AGTPICWORKLISTLib
{
    public enum EnumVarDataType
    {
        BSTR_VAR,
        EnumVarDataTypeString = BSTR_VAR
    }
}
