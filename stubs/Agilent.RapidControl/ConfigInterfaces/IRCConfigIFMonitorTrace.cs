// Stand-in for the device-control framework's monitor trace side of a driver's config object (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ConfigInterfaces
{
    public interface IRCConfigIFMonitorTrace
    {
        void GetMonitorTraceInfo(int traceNumber, out IRCMonitorTraceInfo traceConfig);
        int GetTotalNumberOfMonitorTraces();
    }
}
