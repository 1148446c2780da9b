// Stand-in for the device-control framework's UV spectrum trace side of a driver's config object (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ConfigInterfaces
{
    public interface IRCConfigIFUVSpectrumTrace
    {
        void GetUVSpectrumTraceInfo(int traceNumber, out IRCUVSpectrumTraceInfo traceConfig);
        int GetTotalNumberOfUVSpectrumTraces();
    }
}
