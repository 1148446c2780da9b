// Stand-in for the device-control framework's description of a monitor trace (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCMonitorTraceInfo : IRCTraceInfoBase
    {
    }
}
