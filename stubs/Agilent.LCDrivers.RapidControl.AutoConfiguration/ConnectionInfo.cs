// Stand-in for the LC driver's connection settings (outside code): the connection type and address a caller sets.
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.LCDrivers.RapidControl.AutoConfiguration
{
    public class ConnectionInfo : IRCConnectionInfo
    {
        public string Address { get; set; }
        public string Details { get; set; }
        public bool SharedPort { get; set; }
        public string SubAddress { get; set; }
        public string Type { get; set; }
    }
}
