// Stand-in for the device-control framework's chromatogram trace side of a driver's config object (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ConfigInterfaces
{
    public interface IRCConfigIFChromTrace
    {
        void GetChromTraceInfo(int traceNumber, out IRCChromTraceInfo traceConfig);
        int GetTotalNumberOfChromTraces();
    }
}
