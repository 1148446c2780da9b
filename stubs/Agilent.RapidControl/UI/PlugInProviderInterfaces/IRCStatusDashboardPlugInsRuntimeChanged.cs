// Stand-in for the device-control framework's plug-in provider that reports run times (outside code).
using System;
using Agilent.RapidControl.ComponentProvider;

namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    public interface IRCStatusDashboardPlugInsRuntimeChanged : IRCComponentProviderBase
    {
        event EventHandler<RuntimeChangedEventArgs> RuntimeChangedEvent;
    }
}
