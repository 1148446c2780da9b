// Stand-in for the device-control framework's edit-state events of a configuration control (outside code): raised when the user changes a setting.
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.UI.ConfigInterfaces
{
    public interface IRCUIConfigModifyStateEvents
    {
        event DirtyEventHandler DirtyEvent;
    }
}
