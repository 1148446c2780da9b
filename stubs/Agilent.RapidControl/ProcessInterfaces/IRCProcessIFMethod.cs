// Stand-in for the device-control framework's method interface of a module driver (outside code): the module's default method settings.
namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFMethod
    {
        void GetDefaultMethodSettings(out string methodSettings);
    }
}
