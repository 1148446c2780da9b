// Stand-in for the device-control framework's pretreatment editor edit state (outside code): dirty flag, its event and read-only mode.
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.UI.PretreatInterfaces
{
    public interface IRCUIPretreatModifyState
    {
        event DirtyEventHandler DirtyEvent;
        bool IsDirty();
        void SetReadOnlyMode(bool readOnly);
    }
}
