// Stand-in for the device-control framework's whether a device's time to complete is known (outside code).
namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    public enum TimeToCompleteModeEnum
    {
        TimeToCompleteValueValid,
        TimeToCompleteInfinite,
        Absolute,
        CountUpIndicatesProgress,
        UntilDeviceIsAboutToBeDone
    }
}
