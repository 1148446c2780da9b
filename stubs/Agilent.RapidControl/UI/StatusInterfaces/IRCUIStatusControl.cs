// Stand-in for the device-control framework's status view interface of a module driver (outside code).
namespace Agilent.RapidControl.UI.StatusInterfaces
{
    public interface IRCUIStatusControl
    {
        void SetConfigSettings(string configSettings);
    }
}
