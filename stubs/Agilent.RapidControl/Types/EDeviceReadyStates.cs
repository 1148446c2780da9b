// Stand-in for the device-control framework's device readiness state (the names its callers use for one state share a value) (outside code).
namespace Agilent.RapidControl.Types
{
    public enum EDeviceReadyStates
    {
        DEVICE_READY_STATE_READY,
        Ready = DEVICE_READY_STATE_READY,
        ReadyForAction = DEVICE_READY_STATE_READY,
        DEVICE_READY_STATE_NOT_READY,
        NotReady = DEVICE_READY_STATE_NOT_READY,
        Locked,
        eReady = DEVICE_READY_STATE_READY,
        eNotReady = DEVICE_READY_STATE_NOT_READY,
        Standby = 110,
        DeviceReady = DEVICE_READY_STATE_READY,
        DeviceNotReady = DEVICE_READY_STATE_NOT_READY,
        DeviceInError = 111
    }
}
