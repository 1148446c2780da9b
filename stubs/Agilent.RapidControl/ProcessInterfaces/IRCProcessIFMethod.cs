// Stand-in for the device-control framework's method interface of a module driver (outside code): the module's default method settings, and the settings it is handed.
namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFMethod : IRCProcessIFBase
    {
        void GetDefaultMethodSettings(out string methodSettings);

        void SetMethodSettings(string methodSettings);
    }
}
