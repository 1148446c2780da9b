// Stand-in for the LC driver's auto-configuration dialog (outside code): there is no dialog here, so no connection settings are chosen and the caller's defaults apply.
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.UI.AutoConfigInterfaces;

namespace Agilent.LCDrivers.RapidControl.AutoConfiguration
{
    public class AutoConfigurationUI : IRCUIAutoConfig
    {
        public void GetAutoConfigInfo(out string autoConfigInfo)
        {
            autoConfigInfo = null;
        }

        /// <summary>A new connection for the caller to fill in (type and address).</summary>
        public void GetConnectionInfo(out IRCConnectionInfo connectionInfo)
        {
            connectionInfo = new ConnectionInfo();
        }
    }
}
