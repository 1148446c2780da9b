// Stand-in for the device-control framework's device activity state (the names its callers use for one state share a value) (outside code).
namespace Agilent.RapidControl.Types
{
    public enum ERCDeviceActivityState
    {
        DEVACTSTATE_InActive,
        eInActive = DEVACTSTATE_InActive,
        eRCStandby = DEVACTSTATE_InActive,
        DEVACTSTATE_Active,
        eActive = DEVACTSTATE_Active,
        eRCOn = DEVACTSTATE_Active,
        Online = DEVACTSTATE_Active
    }
}
