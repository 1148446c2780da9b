// Stand-in for the device-control framework's auxiliary trace side of a driver's control object: the trace data of a run (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ControlInterfaces
{
    public interface IRCControlAuxTraces
    {
        void GetAuxTraceData(int traceNumber, out double[] timeData, out double[] signalData, out IRCAuxTraceDataInfo traceDataInfo);
    }
}
