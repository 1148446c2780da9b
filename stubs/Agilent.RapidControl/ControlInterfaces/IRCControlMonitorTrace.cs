// Stand-in for the device-control framework's monitor trace side of a driver's control object: the monitor trace data a device reports (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ControlInterfaces
{
    public interface IRCControlMonitorTrace
    {
        void GetMonitorTraceData(int traceNumber, out IRCMonitorTraceDataInfo traceDataInfo, out double[] timeData, out double[] signalData);
    }
}
