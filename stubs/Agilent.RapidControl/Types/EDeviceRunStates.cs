// Stand-in for the device-control framework's device run state (the names its callers use for one state share a value) (outside code).
namespace Agilent.RapidControl.Types
{
    public enum EDeviceRunStates
    {
        DEVICE_RUN_STATE_UNDEFINED,
        DoesNotExist = DEVICE_RUN_STATE_UNDEFINED,
        Initializing = DEVICE_RUN_STATE_UNDEFINED,
        DEVICE_RUN_STATE_IDLE,
        Idle = DEVICE_RUN_STATE_IDLE,
        DEVICE_RUN_STATE_STANDBY,
        Stop = DEVICE_RUN_STATE_STANDBY,
        Standby = DEVICE_RUN_STATE_STANDBY,
        DEVICE_RUN_STATE_PRERUN,
        Ready = DEVICE_RUN_STATE_PRERUN,
        DEVICE_RUN_STATE_INJECTING,
        DEVICE_RUN_STATE_RUNNING,
        Run = DEVICE_RUN_STATE_RUNNING,
        Running = DEVICE_RUN_STATE_RUNNING,
        RUN = DEVICE_RUN_STATE_RUNNING,
        INPROGRESS = DEVICE_RUN_STATE_RUNNING,
        DEVICE_RUN_STATE_POSTRUN,
        InFinalize = DEVICE_RUN_STATE_POSTRUN,
        Error
    }
}
