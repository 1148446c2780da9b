// Stand-in for the device-control framework's method editor interface of a module driver (outside code).
namespace Agilent.RapidControl.UI.MethodInterfaces
{
    public interface IRCUIMethodBase
    {
        void SetConfigSettings(string configSettings);

        // The method editing the method pane (120) does through it: settings in and out, their check, the editor's help and log entries.
        void SetMethodSettings(string methodSettings);

        void GetMethodSettings(out string methodSettings);

        bool ValidateMethodSettings();

        void ShowHelp();

        event Agilent.RapidControl.Types.LogEntryEventHandler LogEntry;
    }
}
