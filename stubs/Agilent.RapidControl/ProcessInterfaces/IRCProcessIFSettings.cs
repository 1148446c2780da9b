// Stand-in for the device-control framework's process interface of a module driver (outside code): the method and pretreatment settings
// the driver holds now. Kept apart from IRCProcessIFMethod/IRCProcessIFPretreat so that their earlier implementers still compile;
// RCProcessIFExtensions reaches it from those interfaces.
namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFSettings
    {
        void GetMethodSettings(out string methodSettings);

        void GetPretreatSettings(out string pretreatSettings);
    }
}
