// Stand-in for the device-control framework's device connection state (outside code). Its callers name one state
// several ways, and those names share a value: the dashboard plug-ins' base (082) reports a device whose connection
// has no fault as NoConnection (and Disconnected on a communication error), the dashboard (023) compares with
// DEVICE_CONNECTION_STATE_CONNECTED and Available.
namespace Agilent.RapidControl.Types
{
    public enum EDeviceConnectionStates
    {
        DEVICE_CONNECTION_STATE_CONNECTED,
        Online = DEVICE_CONNECTION_STATE_CONNECTED,
        Available = DEVICE_CONNECTION_STATE_CONNECTED,
        NoConnection = DEVICE_CONNECTION_STATE_CONNECTED,
        DEVICE_CONNECTION_STATE_DISCONNECTED,
        Disconnected = DEVICE_CONNECTION_STATE_DISCONNECTED,
        Error,
        eOnline = DEVICE_CONNECTION_STATE_CONNECTED,
        eError = Error,
        Unknown = DEVICE_CONNECTION_STATE_DISCONNECTED,
        Offline = DEVICE_CONNECTION_STATE_DISCONNECTED,
        DeviceConnectionIsDisconnected = DEVICE_CONNECTION_STATE_DISCONNECTED,
        Connecting = 110,
        DeviceConnectionIsConnecting = 110,
        Connected = DEVICE_CONNECTION_STATE_CONNECTED,
        DeviceConnectionIsConnected = DEVICE_CONNECTION_STATE_CONNECTED,
        DeviceCommunicationFailure = Error
    }
}
