// Stand-in for the dynamic menu type library's menu entry: its display name and state (an EnumDynMenuStatus value).
namespace AGTPICDYNMENUBUTTONSTATUSBARLib
{
    public struct SPaneDynMenu
    {
        public string m_dispName;
        public int m_status;
    }
}
