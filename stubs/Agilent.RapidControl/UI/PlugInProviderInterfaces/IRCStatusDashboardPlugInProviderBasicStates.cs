// Stand-in for the device-control framework's combined states of a plug-in provider's device (outside code).
using System;
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    public interface IRCStatusDashboardPlugInProviderBasicStates
    {
        IRCBasicStates BasicStates { get; }

        IRCBasicStateInfos BasicStateInfos { get; }
    }
}
