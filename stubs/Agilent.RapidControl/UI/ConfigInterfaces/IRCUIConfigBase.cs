// Stand-in for the device-control framework's configuration UI interface (outside code): a driver's configuration control takes a module's configuration XML, hands back the edited one, validates it and shows its help.
namespace Agilent.RapidControl.UI.ConfigInterfaces
{
    public interface IRCUIConfigBase
    {
        void SetConfigSettings(string configSettings);
        void GetConfigSettings(out string configSettings);
        bool ValidateConfigSettings();
        void ShowHelp();
    }
}
