// Stand-in for the device-control framework's chromatogram side of a driver's control object: the trace data of a run (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ControlInterfaces
{
    public interface IRCControlChromTraces
    {
        void GetChromTraceData(int traceNumber, out double[] timeData, out double[] signalData, out IRCChromTraceDataInfo traceDataInfo);
    }
}
