// Stand-in for the device-control framework's description of one block of monitor trace data a driver hands out: where the block starts and how to read it (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCMonitorTraceDataInfo
    {
        int StartIndex { get; set; }

        bool ContainsStart { get; set; }

        bool ResetData { get; set; }

        string TraceName { get; set; }

        string YAxisTitle { get; set; }

        double YAxisMult { get; set; }
    }
}
