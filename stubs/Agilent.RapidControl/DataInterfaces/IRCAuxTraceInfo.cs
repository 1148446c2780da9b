// Stand-in for the device-control framework's description of a aux trace (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCAuxTraceInfo : IRCTraceInfoBase
    {
    }
}
