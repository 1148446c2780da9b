// Stand-in for the device-control framework's status dashboard plug-in provider (the driver side that hands its plug-ins to the dashboard) (outside code).
using Agilent.RapidControl.ComponentProvider;

namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    public interface IRCStatusDashboardPlugInProviderBase : IRCComponentProviderBase
    {
        /// <summary>Hands a device of the provider a status XML, as if the device had reported it.</summary>
        void SetDeviceStatus(int deviceNumber, string statusXml);

        /// <summary>Opens the configuration: SetConfigSettings for each device of the provider, then EndConfiguration.</summary>
        void BeginConfiguration();

        void SetConfigSettings(int deviceNumber, string xmlConfigSettings);

        void UpdateConfigSettings(int deviceNumber, string xmlConfigSettings);

        void EndConfiguration();
    }
}
