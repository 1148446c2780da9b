// Stand-in for the device-control framework's auto-configuration side of a driver's config object (outside code): turns a detected module's settings into its configuration XML.
namespace Agilent.RapidControl.ConfigInterfaces
{
    public interface IRCConfigIFAutoCFGBase
    {
        void SetAutoConfigSettings(string autoConfigSettings);
        void GetConfigSettings(out string configSettings);
    }
}
