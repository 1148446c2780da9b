// Stand-in for the RC driver framework's auto-configuration result (outside code): what the detection found of the main module.
using System.Collections.Generic;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class AutoConfigResultType
    {
        public ModuleConfigResultType MainModuleConfigResult { get; set; }
    }
}
