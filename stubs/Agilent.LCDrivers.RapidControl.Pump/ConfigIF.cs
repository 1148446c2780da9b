// Stand-in for the LC pump driver's configuration interface (outside code): its "config" resources, sample keys and traces (see PumpKeys).
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.Pump
{
    public class ConfigIF : RCKeyValueConfigIF
    {
        public ConfigIF(string moduleType)
            : base(moduleType)
        {
        }

        /// <summary>As discovery creates it from the module catalog: the module type stays that of the configuration it is given.</summary>
        public ConfigIF()
            : this(null)
        {
        }

        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return PumpKeys.Define(containerID, ModuleType);
        }

        protected override RCTraceDescription[] DefineTraces()
        {
            return PumpKeys.Traces();
        }
    }
}
