// Stand-in for the device-control framework's method editor edit state (outside code): dirty flag, its event and read-only mode.
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.UI.MethodInterfaces
{
    public interface IRCUIMethodModifyState
    {
        event DirtyEventHandler DirtyEvent;
        bool IsDirty();
        void SetReadOnlyMode(bool readOnly);
    }
}
