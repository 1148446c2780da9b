// Stand-in for the dynamic menu type library's entry states.
namespace AGTPICDYNMENUBUTTONSTATUSBARLib
{
    public enum EnumDynMenuStatus
    {
        dmenuUnchecked = 0,
        dmenuChecked = 1,
        dmenuDisabled = 2
    }
}
