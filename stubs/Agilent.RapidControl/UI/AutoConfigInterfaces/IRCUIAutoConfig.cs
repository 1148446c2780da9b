// Stand-in for the device-control framework's auto-configuration dialog interface (outside code): hands back the connection settings the user chose.
namespace Agilent.RapidControl.UI.AutoConfigInterfaces
{
    public interface IRCUIAutoConfig
    {
        void GetAutoConfigInfo(out string autoConfigInfo);
        void GetConnectionInfo(out Agilent.RapidControl.DataInterfaces.IRCConnectionInfo connectionInfo);
    }
}
