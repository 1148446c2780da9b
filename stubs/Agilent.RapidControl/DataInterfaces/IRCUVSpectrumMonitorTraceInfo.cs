// Stand-in for the device-control framework's description of a monitoring UV spectrum trace (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCUVSpectrumMonitorTraceInfo
    {
        string XAxisTitle { get; }

        string YAxisTitle { get; }
    }
}
