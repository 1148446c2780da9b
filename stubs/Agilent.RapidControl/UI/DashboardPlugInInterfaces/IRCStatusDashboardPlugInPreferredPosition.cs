// Stand-in for the device-control framework's interface of a plug-in that names where the dashboard should place it (outside code).
namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    public interface IRCStatusDashboardPlugInPreferredPosition
    {
        int Row { get; }

        int Column { get; }
    }
}
