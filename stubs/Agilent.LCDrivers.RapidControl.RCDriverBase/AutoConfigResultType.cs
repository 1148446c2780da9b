// Stand-in for the RC driver framework's auto-configuration result (outside code): what the detection found of the main module, and where it answered.
using System.Collections.Generic;
using Agilent.LCDrivers.LCBaseBO.Serializer;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class AutoConfigResultType
    {
        public ConnectionInfoType ConnectionInfo { get; set; }
        public ModuleConfigResultType MainModuleConfigResult { get; set; }
    }
}
