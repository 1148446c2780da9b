// Stand-in for the device-control framework's plug-in provider that takes the device's answer to its request (outside code).
namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    public interface IRCStatusDashboardPlugInProviderControl
    {
        void ReturnedRequestResponse(int deviceNumber, string xmlResponse);
    }
}
