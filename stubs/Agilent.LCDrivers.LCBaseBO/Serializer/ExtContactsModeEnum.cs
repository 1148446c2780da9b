// Stand-in for the LC driver framework's XML enumeration ExtContactsModeEnum (outside code).
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public enum ExtContactsModeEnum
    {
        ExtCont_Open, ExtCont_Closed, ExtCont_NotSet
    }
}
