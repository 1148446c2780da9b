// Stand-in for the LC driver framework's XML enumeration DeviceErrorStates (outside code).
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public enum DeviceErrorStates
    {
        eUnknown, eError, eNoError
    }
}
