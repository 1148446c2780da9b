// Stand-in for the LC driver framework's XML enumeration DeviceSeriesEnum (outside code).
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public enum DeviceSeriesEnum
    {
        LC11001200, LC1120
    }
}
