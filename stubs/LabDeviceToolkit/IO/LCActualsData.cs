// Stand-in for the lab device toolkit's LC actuals (outside code): the monitored values one module sends, one "NAME value" string each.
using System.Collections.Generic;

namespace LabDeviceToolkit.IO
{
    public class LCActualsData
    {
        public LCActualsData(string moduleSerial, IEnumerable<string> data)
        {
            ModuleSerial = moduleSerial;
            Data = new List<string>(data);
        }

        public string ModuleSerial { get; private set; }
        public IList<string> Data { get; private set; }
    }
}
