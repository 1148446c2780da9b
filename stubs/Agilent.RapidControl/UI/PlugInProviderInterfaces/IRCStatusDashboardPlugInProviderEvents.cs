// Stand-in for the device-control framework's commands and requests a plug-in provider sends its devices through the host (outside code).
namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    public interface IRCStatusDashboardPlugInProviderEvents
    {
        event UnifiedDirectControlEventHandler UnifiedDirectControl;

        event UnifiedRequestResponseEventHandler UnifiedRequestResponse;
    }
}
