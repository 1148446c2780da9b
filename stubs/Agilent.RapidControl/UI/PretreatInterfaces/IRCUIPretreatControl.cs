// Stand-in for the device-control framework's pretreatment editor interface of a module driver (outside code).
namespace Agilent.RapidControl.UI.PretreatInterfaces
{
    public interface IRCUIPretreatControl
    {
        void SetConfigSettings(string configSettings);
    }
}
