// Stand-in for the device-control framework's answer whether a module is ready for an injection (the names its callers use for one answer share a value) (outside code).
namespace Agilent.RapidControl.Types
{
    public enum EDeviceReadyForInjection
    {
        dfiYes,
        dfiNo,
        EDeviceReadyForInjection_EInjectionNotPossible = dfiNo,
        dfiNotNeeded,
        dfiImpossible,
        EDeviceReadyForInjection_EInjectionImpossible = dfiImpossible
    }
}
