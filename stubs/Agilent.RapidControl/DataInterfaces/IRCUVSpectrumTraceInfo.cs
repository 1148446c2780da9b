// Stand-in for the device-control framework's description of a uvspectrum trace (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCUVSpectrumTraceInfo : IRCTraceInfoBase
    {
    }
}
