// Stand-in for the LC driver framework's XML enumeration DeviceConnectionStates (outside code).
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public enum DeviceConnectionStates
    {
        eUnknown, eOnline, eOffline
    }
}
