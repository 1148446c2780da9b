// Stand-in for the device-control framework's run information of a UV spectrum trace (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCUVSpectrumTraceRunInfo
    {
        /// <summary>Whether the spectra are acquired in the run.</summary>
        bool Acquire { get; }
    }
}
