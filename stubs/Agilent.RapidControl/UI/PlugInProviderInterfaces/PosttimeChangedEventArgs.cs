// Stand-in for the device-control framework's post-run time report of a device (outside code).
namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    public class PosttimeChangedEventArgs : RuntimeChangedEventArgs
    {
        public PosttimeChangedEventArgs(string deviceName, RuntimeStateEnum runtimeState, double elapsedTime, double timeToComplete, TimeToCompleteModeEnum timeToCompleteMode)
            : base(deviceName, runtimeState, elapsedTime, timeToComplete, timeToCompleteMode)
        {
        }
    }
}
