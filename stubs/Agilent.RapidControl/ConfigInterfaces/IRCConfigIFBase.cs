// Stand-in for the device-control framework's module configuration interface (outside code): a driver's config object takes its settings XML and reports its options.
namespace Agilent.RapidControl.ConfigInterfaces
{
    public interface IRCConfigIFBase
    {
        void SetConfigSettings(string configSettings);
        void GetDefaultConfigSettings(out string configSettings);
        void GetConfigOptions(out Agilent.RapidControl.DataInterfaces.IRCConfigOptions configOptions);
    }
}
