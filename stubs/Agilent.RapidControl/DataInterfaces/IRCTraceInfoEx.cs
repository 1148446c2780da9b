// Stand-in for the device-control framework's extended description of a trace: the signal id a driver gives it (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCTraceInfoEx
    {
        string SignalID { get; }
    }
}
