// Stand-in for the device-control framework's plug-in power control interface: turns the device on or to standby (outside code).
using System;

namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    public interface IRCStatusDashboardPlugInPowerControl
    {
        bool IsControlAllowed { get; }

        event EventHandler<EventArgs> IsControlAllowedChangedEvent;

        void TurnOn();

        void StandBy();
    }
}
