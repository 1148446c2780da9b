// Stand-in for the device-control framework's spectra monitor trace side of a driver's config object (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ConfigInterfaces
{
    public interface IRCConfigIFSpectraMonitorTrace
    {
        void GetSpectraMonitorTraceInfo(int traceNumber, out IRCTraceInfoBase traceConfig);
        int GetTotalNumberOfSpectraMonitorTraces();
    }
}
