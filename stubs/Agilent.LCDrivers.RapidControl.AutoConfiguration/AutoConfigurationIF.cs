// Stand-in for the LC driver's silent auto-configuration (outside code): a connected, idle LC whose modules are listed
// one auto-config ID a line in AutoConfigModules.txt beside this assembly (no file: no modules found). It records the settings or connection it is told.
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
            autoConfigIDs = File.Exists(list) ? File.ReadAllLines(list).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray() : new string[0];
            XElement told = AutoConfigInfo == null ? null : XElement.Parse(AutoConfigInfo);
            string address = told != null ? (string)told.Element("IPAddress") : m_connectionInfo != null ? m_connectionInfo.Address : null;
            autoConfigSettings = autoConfigIDs.Select(id => new XElement("AutoConfigSettings",
                new XElement("ModuleID", id), new XElement("IPAddress", address)).ToString()).ToArray();
        }
    }
}
