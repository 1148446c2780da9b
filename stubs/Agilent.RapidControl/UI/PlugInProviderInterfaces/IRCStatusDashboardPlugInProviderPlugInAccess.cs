// Stand-in for the device-control framework's plug-in provider's access to its plug-ins and their basic states (outside code).
using System;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    public interface IRCStatusDashboardPlugInProviderPlugInAccess
    {
        IRCStatusDashboardPlugIn[] GetPlugIns();

        IRCStatusDashboardPlugInProviderBasicStates BasicStates { get; }

        event EventHandler<EventArgs> BasicStatesChangedEvent;
    }
}
