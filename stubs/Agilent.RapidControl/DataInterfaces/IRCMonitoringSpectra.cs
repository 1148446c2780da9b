// Stand-in for the device-control framework's monitoring spectra a driver hands out (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCMonitoringSpectra
    {
    }
}
