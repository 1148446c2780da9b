// Stand-in for the LC pump driver's configuration editor (outside code): the pump's configuration keys (see PumpKeys), edited in a grid.
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Pump
{
    public class ConfigUI : RCKeyValueConfigUI
    {
        public ConfigUI()
            : base(new ConfigIF())
        {
        }
    }
}
