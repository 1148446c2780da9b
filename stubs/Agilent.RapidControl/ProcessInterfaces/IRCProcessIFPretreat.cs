// Stand-in for the device-control framework's pretreatment interface of a module driver (outside code): the module's default pretreatment settings, and the settings it is handed.
namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFPretreat : IRCProcessIFBase
    {
        void GetDefaultPretreatSettings(out string pretreatSettings);

        void SetPretreatSettings(string pretreatSettings);
    }
}
