// Stand-in for the device-control framework's auxiliary trace side of a driver's unified control object (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlAuxTraces
    {
        void GetAuxTraceData(int deviceIndex, int traceNumber, out double[] timeData, out double[] signalData, out IRCAuxTraceDataInfo traceDataInfo);
    }
}
