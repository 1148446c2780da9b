// Stand-in for the device-control framework's run time report of a device (outside code).
using System;

namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    public class RuntimeChangedEventArgs : EventArgs
    {
        public RuntimeChangedEventArgs(string deviceName, RuntimeStateEnum runtimeState, double elapsedTime, double timeToComplete, TimeToCompleteModeEnum timeToCompleteMode)
        {
            DeviceName = deviceName;
            RuntimeState = runtimeState;
            ElapsedTime = elapsedTime;
            TimeToComplete = timeToComplete;
            TimeToCompleteMode = timeToCompleteMode;
        }

        /// <summary>The same report in the order the device plug-in providers give it: the total time first, then the elapsed time.</summary>
        public RuntimeChangedEventArgs(RuntimeStateEnum runtimeState, TimeToCompleteModeEnum timeToCompleteMode, double timeToComplete, double elapsedTime, string deviceName)
            : this(deviceName, runtimeState, elapsedTime, timeToComplete, timeToCompleteMode)
        {
        }

        public string DeviceName { get; private set; }

        public RuntimeStateEnum RuntimeState { get; private set; }

        public double ElapsedTime { get; private set; }

        public double TimeToComplete { get; private set; }

        public TimeToCompleteModeEnum TimeToCompleteMode { get; private set; }
    }
}
