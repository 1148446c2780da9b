// Stand-in for the device-control framework's auxiliary trace side of a driver's config object (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ConfigInterfaces
{
    public interface IRCConfigIFAuxTrace
    {
        void GetAuxTraceInfo(int traceNumber, out IRCAuxTraceInfo traceConfig);
        int GetTotalNumberOfAuxTraces();
    }
}
