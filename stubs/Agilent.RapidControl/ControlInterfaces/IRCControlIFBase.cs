// Stand-in for the device-control framework's base control interface of a module driver (outside code).
namespace Agilent.RapidControl.ControlInterfaces
{
    public interface IRCControlIFBase
    {
        /// <summary>Hands the module its new configuration settings (XML).</summary>
        void DownloadConfigSettings(string configSettings);
    }
}
