// Stand-in for the device-control framework's chromatogram side of a driver's unified control object (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlChromTraces
    {
        void GetChromTraceData(int deviceIndex, int traceNumber, out double[] timeData, out double[] signalData, out IRCChromTraceDataInfo traceDataInfo);
    }
}
