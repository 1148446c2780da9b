// Stand-in for the device-control framework's UV spectrum side of a driver's control object: the spectra of a run (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ControlInterfaces
{
    public interface IRCControlUVSpectrumTraces
    {
        void GetUVSpectrumRunTraceData(int traceNumber, out IRCUVSpectra[] spectra, out IRCUVSpectrumTraceDataInfo traceDataInfo);
    }
}
