// Stand-in for the device-control framework's monitoring spectra side of a driver's control object (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ControlInterfaces
{
    public interface IRCControlSpectraMonitorTrace
    {
        void GetSpectraMonitorTraceData(int traceNumber, out IRCMonitorTraceDataInfo traceDataInfo, out IRCMonitoringSpectra[] spectra);
    }
}
