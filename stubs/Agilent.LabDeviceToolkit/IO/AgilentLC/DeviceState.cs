// Stand-in for the LC device toolkit's device state (outside code): connection and run state of a module.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LabDeviceToolkit.IO.AgilentLC
{
    public class DeviceState
    {
        public DeviceState(DeviceConnectionStates connectionState, DeviceRunStates runState)
        {
            ConnectionState = connectionState;
            RunState = runState;
        }

        public DeviceConnectionStates ConnectionState { get; private set; }

        public DeviceRunStates RunState { get; private set; }
    }
}
