// Stand-in for the device-control framework's UV spectrum side of a driver's unified control object (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlUVSpectrumTraces
    {
        void GetUVSpectrumRunTraceData(int deviceIndex, int traceNumber, out IRCUVSpectra[] spectra, out IRCUVSpectrumTraceDataInfo traceDataInfo);
    }
}
