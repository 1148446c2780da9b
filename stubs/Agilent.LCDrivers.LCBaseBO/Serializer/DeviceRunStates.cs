// Stand-in for the LC driver framework's XML enumeration DeviceRunStates (outside code).
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public enum DeviceRunStates
    {
        eUnknown, eRStandby, eRIdle, eRPrerun, eRInjecting, eRRun, eRPostrun
    }
}
