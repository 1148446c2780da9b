// Stand-in for the worklist type library's (COM) kind of a worklist column.
namespace AGTPICWORKLISTLib
{
    public enum EnumAttributeType
    {
        NORMAL_ATTR,
        EnumAttributeTypeReport,
        EnumAttributeTypeOptimization,
        EnumAcqMethodAttribute
    }
}
