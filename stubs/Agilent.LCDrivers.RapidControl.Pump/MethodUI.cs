// Stand-in for the LC pump driver's method editor (outside code): the pump's method keys (see PumpKeys), edited in a grid.
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Pump
{
    public class MethodUI : RCKeyValueMethodUI
    {
        public MethodUI()
            : base(new ProcessIF())
        {
        }
    }
}
