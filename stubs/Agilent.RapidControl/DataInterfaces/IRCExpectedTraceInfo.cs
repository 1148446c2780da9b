// Stand-in for the device-control framework's description of a expected trace (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCExpectedTraceInfo : IRCTraceInfoBase
    {
    }
}
