// Stand-in for the device-control framework's one UV spectrum of a run: its time, wavelength range and step, and its values (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCUVSpectra
    {
        double MillisecondsSinceStartOfRun { get; set; }

        double SpectrumWavelengthStart { get; set; }

        double SpectrumWavelengthTo { get; set; }

        double SpectrumWavelengthStep { get; set; }

        double[] DataStream { get; set; }
    }
}
