// Stand-in for the device-control framework's chromatogram side of a driver's process object: the run information of its traces (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFChromTrace
    {
        void GetChromTraceRunInfo(int traceNumber, out IRCChromTraceRunInfo traceRunInfo);
    }
}
