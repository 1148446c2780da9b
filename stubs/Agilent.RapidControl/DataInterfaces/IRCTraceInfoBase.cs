// Stand-in for the device-control framework's description of a signal trace (outside code): name and unit of a trace a driver reports, its detector, Y axis title and the factor its values are multiplied by.
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCTraceInfoBase
    {
        string TraceName { get; }
        string Unit { get; }
        string DetectorName { get; }
        string YAxisTitle { get; }
        double YAxisMult { get; }
    }
}
