// Stand-in for the device-control framework's UV spectrum side of a driver's process object: the run information of its spectra (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFUVSpectrumTrace
    {
        void GetUVSpectrumTraceRunInfo(int traceNumber, out IRCUVSpectrumTraceRunInfo traceRunInfo);
    }
}
