// Stand-in for the device-control framework's expected trace side of a driver's config object (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ConfigInterfaces
{
    public interface IRCConfigIFExpectedTrace
    {
        void GetExpectedTraceInfo(int traceNumber, out IRCExpectedTraceInfo traceConfig);
        int GetTotalNumberOfExpectedTraces();
    }
}
