// Stand-in for the device-control framework's pretreatment (injector program) editor of a module driver (outside code).
namespace Agilent.RapidControl.UI.PretreatInterfaces
{
    public interface IRCUIPretreatBase
    {
        void SetConfigSettings(string configSettings);
        void SetPretreatSettings(string pretreatSettings);
        void GetPretreatSettings(out string pretreatSettings);
        bool ValidatePretreatSettings();
        void ShowHelp();
    }
}
