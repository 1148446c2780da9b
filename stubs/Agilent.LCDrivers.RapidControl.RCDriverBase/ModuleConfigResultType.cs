// Stand-in for the RC driver framework's auto-configuration result of one module (outside code): its type, serial number, installed options and
// the replies to the driver's configuration queries.
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class ModuleConfigResultType
    {
        public string ModuleType { get; set; }
        public string SerialNumber { get; set; }

        [XmlArrayItem("Option")]
        public List<string> Options { get; set; }

        [XmlArrayItem("QueryResult")]
        public List<string> QueryResults { get; set; }
    }
}
