// Stand-in for the worklist type library's (COM) field type of a worklist column.
namespace AGTPICWORKLISTLib
{
    public enum EnumFieldType
    {
        TEXT_TYPE,
        EnumFieldTypeUserAttr,
        EnumFieldTypeCustom,
        EnumFieldTypeOptimization,
        enumUser = EnumFieldTypeUserAttr,
        enumCustom = EnumFieldTypeCustom,
        enumCompoundDataColText,
        enumMSExtraDataColScan,
        enumMassDataColNominal,
        enumProteinDataColText,
        enumSCICSetpointColText
    }
}
