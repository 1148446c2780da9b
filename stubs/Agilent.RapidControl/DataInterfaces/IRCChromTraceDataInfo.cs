// Stand-in for the device-control framework's description of one block of chromatogram data a driver hands out during a run (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCChromTraceDataInfo
    {
        bool EndOfData { get; set; }

        bool ContainsStart { get; set; }

        bool ResetData { get; set; }

        string TraceName { get; set; }

        string YAxisTitle { get; set; }

        double YAxisMult { get; set; }
    }
}
