// Stand-in for the device-control framework's process interface of a sampler driver (outside code): vial and injection checks.
namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFAutosampler : IRCProcessIFBase
    {
        bool ValidateVial(string deviceId, string vial, out string errorString);

        bool ValidateInjectionVolume(string deviceId, double volume, string vial, out string errorString);
    }
}
