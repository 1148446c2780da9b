// Stand-in for the LC driver framework's module connection states (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public enum DeviceConnectionStates
    {
        Unknown,
        Disconnected,
        Connected,
        Offline,
        Online
    }
}
