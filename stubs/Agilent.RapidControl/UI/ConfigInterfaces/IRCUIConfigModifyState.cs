// Stand-in for the device-control framework's edit state of a configuration control (outside code): read-only mode and whether the user changed it.
namespace Agilent.RapidControl.UI.ConfigInterfaces
{
    public interface IRCUIConfigModifyState
    {
        void SetReadOnlyMode(bool readOnly);
        bool IsDirty();
    }
}
