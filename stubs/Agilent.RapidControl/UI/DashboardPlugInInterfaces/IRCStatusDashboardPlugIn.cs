// Stand-in for the device-control framework's status dashboard plug-in interface: a device's panel with its header, status bar and WPF resources (outside code).
using System;

namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    public interface IRCStatusDashboardPlugIn
    {
        int DeviceNumber { get; }

        IRCDeviceHeaderInformation DeviceHeaderInformation { get; }

        IRCDeviceStatusBarInformation StatusBarInformation { get; }

        /// <summary>A WPF ResourceDictionary holding the plug-in's panel template.</summary>
        object PluginResourceDictionary { get; }

        event EventHandler<EventArgs> HeaderInformationChangedEvent;

        event EventHandler<EventArgs> StatusBarInformationChangedEvent;
    }
}
