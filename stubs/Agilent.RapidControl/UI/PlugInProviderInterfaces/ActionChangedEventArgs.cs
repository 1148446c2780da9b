// Stand-in for the device-control framework's report of a device's running action (outside code).
namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    /// <summary>
    /// Extends the base run-time report with the action's text and description.
    /// </summary>
    public class ActionChangedEventArgs : RuntimeChangedEventArgs
    {
        public ActionChangedEventArgs(string deviceName, string text, string description, RuntimeStateEnum runtimeState, double elapsedTime, double timeToComplete, TimeToCompleteModeEnum timeToCompleteMode)
            : base(deviceName, runtimeState, elapsedTime, timeToComplete, timeToCompleteMode)
        {
            Text = text;
            Description = description;
        }

        public string Text { get; private set; }

        public string Description { get; private set; }
    }
}
