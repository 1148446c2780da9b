// Stand-in for the device-control framework's monitor trace side of a driver's unified control object (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlMonitorTrace
    {
        void GetMonitorTraceData(int deviceIndex, int traceNumber, out IRCMonitorTraceDataInfo traceDataInfo, out double[] timeData, out double[] signalData);
    }
}
