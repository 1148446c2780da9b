// Stand-in for the device-control framework's plug-in provider that reports running actions (outside code).
using System;
using Agilent.RapidControl.ComponentProvider;

namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    public interface IRCStatusDashboardPlugInsActionChanged : IRCComponentProviderBase
    {
        event EventHandler<ActionChangedEventArgs> ActionChangedEvent;
    }
}
