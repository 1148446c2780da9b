// Stand-in for the device-control framework's run time state of a device (outside code).
namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    public enum RuntimeStateEnum
    {
        RuntimeStateIdle,
        RuntimeStateRun,
        Unknown,
        NotReady,
        Progressive
    }
}
