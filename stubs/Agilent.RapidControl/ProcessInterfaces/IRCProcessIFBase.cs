// Stand-in for the device-control framework's process interface of a module driver (outside code).
namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFBase
    {
        void SetConfigSettings(string configSettings);
    }
}
