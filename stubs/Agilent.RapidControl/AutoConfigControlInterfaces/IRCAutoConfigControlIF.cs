// Stand-in for the device-control framework's silent auto-configuration interface (outside code): told the connection settings, it reports the modules found.
namespace Agilent.RapidControl.AutoConfigControlInterfaces
{
    public interface IRCAutoConfigControlIF
    {
        void SetAutoConfigInfo(string autoConfigInfo);
        void GetDeviceInformation(out string[] autoConfigIDs, out string[] autoConfigSettings);
    }
}
