// Stand-in for the device-control framework's plug-in help interface (outside code).
namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    public interface IRCStatusDashboardPlugInHelp
    {
        void ShowHelp();
    }
}
