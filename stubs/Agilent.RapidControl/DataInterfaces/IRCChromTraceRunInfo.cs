// Stand-in for the device-control framework's run information of a chromatogram trace (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCChromTraceRunInfo
    {
        /// <summary>Whether the trace is acquired in the run.</summary>
        bool Acquire { get; }

        /// <summary>Samples a second.</summary>
        double SampleFreq { get; }
    }
}
