// Stand-in for the device-control framework's description of a signal trace (outside code): name and unit of a trace a driver reports.
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCTraceInfoBase
    {
        string TraceName { get; }
        string Unit { get; }
    }
}
