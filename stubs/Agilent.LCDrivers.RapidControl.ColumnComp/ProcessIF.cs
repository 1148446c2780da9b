// Stand-in for the LC column compartment driver's process interface (outside code): its configuration and method resources (see ColumnCompKeys).
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.ColumnComp
{
    public class ProcessIF : RCKeyValueProcessIF
    {
        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return ColumnCompKeys.Define(containerID, null);
        }
    }
}
