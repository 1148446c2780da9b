using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;

namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    /// <summary>
    /// Event types of the engine's event XML (TallalorVoyEvents.EventType), under the names the core
    /// sends them; each is the shared event type its listeners compare.
    /// </summary>
    public enum TallalorVoyEventTypes
    {
        AGTVOY_EVENT_NOTIFICATION = eventTypes.eDeviceNotification,
        AGTVOY_EVENT_RUNINFO = eventTypes.eRunComplete,
        AGTVOY_EVENT_METHOD = eventTypes.eDeviceMethodUpdated,
        AGTVOY_EVENT_STATUS = eventTypes.eDeviceConnectionStates,
        AGTVOY_EVENT_ERROR = eventTypes.eDeviceErrorStates,
        AGTVOY_EVENT_READY = eventTypes.eDeviceReadyStates,
        AGTVOY_EVENT_RUN = eventTypes.eDeviceRunStates,
        AGTVOY_MASSION_NOTIFICATION = eventTypes.eRefMassListIonsFound
    }

    /// <summary>Event type of a device configuration change.</summary>
    public enum TallalorVoyEngEventType
    {
        DEVICE_CONFIG = eventTypes.eDeviceConfigUpdated
    }

    /// <summary>Event state of a device event that reports a new state (no progress stage).</summary>
    public enum TallalorVoyDeviceEventState
    {
        STATE = 0
    }

    /// <summary>Acquisition state of a data file (its AcqStatus): not started, acquiring, acquired.</summary>
    public enum SampleState
    {
        STATE_NONE = 0,
        STATE_ACQUIRING = 1,
        STATE_ACQUIRED = 2
    }
}
