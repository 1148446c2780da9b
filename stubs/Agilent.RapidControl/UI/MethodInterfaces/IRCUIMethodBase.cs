// Stand-in for the device-control framework's method editor interface of a module driver (outside code).
namespace Agilent.RapidControl.UI.MethodInterfaces
{
    public interface IRCUIMethodBase
    {
        void SetConfigSettings(string configSettings);
    }
}
