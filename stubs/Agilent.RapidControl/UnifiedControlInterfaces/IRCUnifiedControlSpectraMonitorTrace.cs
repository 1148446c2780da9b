// Stand-in for the device-control framework's monitoring spectra side of a driver's unified control object (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlSpectraMonitorTrace
    {
        void GetSpectraMonitorTraceData(int deviceIndex, int traceNumber, out IRCMonitorTraceDataInfo traceDataInfo, out IRCMonitoringSpectra[] spectra);
    }
}
