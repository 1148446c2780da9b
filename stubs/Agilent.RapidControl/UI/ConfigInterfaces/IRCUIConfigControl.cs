// Stand-in for the device-control framework's configuration control (outside code): the configuration UI a host places on its own form.
namespace Agilent.RapidControl.UI.ConfigInterfaces
{
    public interface IRCUIConfigControl : IRCUIConfigBase
    {
    }
}
