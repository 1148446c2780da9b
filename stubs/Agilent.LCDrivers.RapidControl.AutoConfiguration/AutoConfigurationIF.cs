// Stand-in for the LC driver's silent auto-configuration (outside code): a connected, idle LC whose modules are listed one a line
// (auto-config ID, then its serial number if any) in AutoConfigModules.txt beside this assembly (no file: no modules found). Each module's result
// is an AutoConfigResultType XML with the host name it answered at. It records the settings or connection it is told.
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.LCDrivers.RapidControl.AutoConfiguration
{
    public class AutoConfigurationIF : IRCAutoConfigControlIF, IRCSilentAutoConfig
    {
        private IRCConnectionInfo m_connectionInfo;

        public string AutoConfigInfo { get; private set; }

        public void SetAutoConfigInfo(string autoConfigInfo)
        {
            AutoConfigInfo = autoConfigInfo;
        }

        public void SetConnectionInfo(IRCConnectionInfo connectionInfo)
        {
            m_connectionInfo = connectionInfo;
        }

        public void GetDeviceInformation(out string[] autoConfigIDs, out string[] autoConfigSettings)
        {
            string list = Path.Combine(Path.GetDirectoryName(typeof(AutoConfigurationIF).Assembly.Location), "AutoConfigModules.txt");
            string[][] modules = File.Exists(list) ? File.ReadAllLines(list).Select(l => l.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries))
                .Where(l => l.Length > 0).ToArray() : new string[0][];
            autoConfigIDs = modules.Select(m => m[0]).ToArray();
            XElement told = AutoConfigInfo == null ? null : XElement.Parse(AutoConfigInfo);
            string address = told != null ? (string)told.Element("IPAddress") : m_connectionInfo != null ? m_connectionInfo.Address : null;
            autoConfigSettings = modules.Select(m => new XElement("AutoConfigResultType",
                new XElement("ConnectionInfo", new XElement("ConnectionType", "ConnectionType_Hostname"), new XElement("Hostname", address)),
                new XElement("MainModuleConfigResult", new XElement("ModuleType", m[0]), m.Length > 1 ? new XElement("SerialNumber", m[1]) : null)).ToString()).ToArray();
        }
    }
}
