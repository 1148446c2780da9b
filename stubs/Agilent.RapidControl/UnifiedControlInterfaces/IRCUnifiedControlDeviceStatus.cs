// Stand-in for the device-control framework's status of the modules of a unified driver as XML (outside code).
namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlDeviceStatus
    {
        void GetDeviceStatus(int deviceNum, out string statusXml);
    }
}
