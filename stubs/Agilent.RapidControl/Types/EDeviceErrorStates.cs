// Stand-in for the device-control framework's device error state (the names its callers use for one state share a value) (outside code).
namespace Agilent.RapidControl.Types
{
    public enum EDeviceErrorStates
    {
        DEVICE_ERROR_STATE_NO_ERROR,
        NoError = DEVICE_ERROR_STATE_NO_ERROR,
        DEVICE_ERROR_STATE_ERROR,
        Error = DEVICE_ERROR_STATE_ERROR,
        DriverError = DEVICE_ERROR_STATE_ERROR,
        eOK = DEVICE_ERROR_STATE_NO_ERROR,
        eError = DEVICE_ERROR_STATE_ERROR,
        NonRecoverableError = DEVICE_ERROR_STATE_ERROR,
        RecoverableError = 110,
        DeviceNoError = DEVICE_ERROR_STATE_NO_ERROR,
        DeviceInError = DEVICE_ERROR_STATE_ERROR,
        DeviceAnyError = 111
    }
}
