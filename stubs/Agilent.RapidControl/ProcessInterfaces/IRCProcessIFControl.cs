// Stand-in for the device-control framework's process interface through which a driver is told the device status (outside code).
namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFControl
    {
        void SetDeviceStatus(string deviceStatusXml);
    }
}
