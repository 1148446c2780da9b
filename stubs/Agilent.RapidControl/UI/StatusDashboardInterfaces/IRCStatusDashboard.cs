// Stand-in for the device-control framework's status dashboard interface its hosts configure (outside code).
using System;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;

namespace Agilent.RapidControl.UI.StatusDashboardInterfaces
{
    public interface IRCStatusDashboard : IDisposable
    {
        void BeginConfiguration();

        void SetPlugInProviders(IRCStatusDashboardPlugInProviderBase[] pluginProviders);

        void SetPlugInPosition(int deviceId, int row, int col);

        void EndConfiguration();
    }
}
