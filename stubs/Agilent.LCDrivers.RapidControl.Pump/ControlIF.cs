// Stand-in for the LC pump driver's control interface (outside code): a connected, idle, ready pump (see RCKeyValueControlIF) recording its
// traces (see PumpKeys) while it runs.
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Pump
{
    public class ControlIF : RCKeyValueControlIF
    {
        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return PumpKeys.Define(containerID, null);
        }

        protected override RCTraceDescription[] DefineTraces()
        {
            return PumpKeys.Traces();
        }
    }
}
