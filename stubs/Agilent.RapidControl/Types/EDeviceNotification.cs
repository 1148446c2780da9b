// Stand-in for the device-control framework's device notifications (the names its callers use for one notification share a value) (outside code).
namespace Agilent.RapidControl.Types
{
    public enum EDeviceNotification
    {
        EDeviceNotification_ConfigSettingsChanged,
        dnConfigChanged = EDeviceNotification_ConfigSettingsChanged,
        EDeviceNotification_ActiveMethodChanged,
        dnMethodChanged = EDeviceNotification_ActiveMethodChanged,
        EDeviceNotification_ActivePretreatmentChanged,
        dnPretreatmentChanged = EDeviceNotification_ActivePretreatmentChanged
    }
}
