// Stand-in for the device-control framework's monitoring UV spectra a driver hands out (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCMonitoringUVSpectra : IRCMonitoringSpectra
    {
        double SpectrumWavelengthStart { get; }

        double SpectrumWavelengthStep { get; }

        double[] DataStream { get; }
    }
}
