// Stand-in for the device-control framework's status of a module driver as XML (outside code).
namespace Agilent.RapidControl.ControlInterfaces
{
    public interface IRCControlDeviceStatus
    {
        void GetDeviceStatus(out string statusXml);
    }
}
