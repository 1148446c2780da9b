// Stand-in for the LC driver framework's XML enumeration DeviceReadyStates (outside code).
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public enum DeviceReadyStates
    {
        eUnknown, eReady, eNotReady
    }
}
