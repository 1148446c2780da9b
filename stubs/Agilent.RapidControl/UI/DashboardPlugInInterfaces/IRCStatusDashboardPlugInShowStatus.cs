// Stand-in for the device-control framework's plug-in interface of a device that shows its status XML (outside code).
namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    public interface IRCStatusDashboardPlugInShowStatus : IRCStatusDashboardPlugIn
    {
        /// <summary>The device's last status XML.</summary>
        string StatusXml { get; }
    }
}
