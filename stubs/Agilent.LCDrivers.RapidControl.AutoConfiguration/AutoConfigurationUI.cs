// Stand-in for the LC driver's auto-configuration dialog (outside code): there is no dialog here, so no connection settings are chosen and the caller's defaults apply.
using Agilent.RapidControl.UI.AutoConfigInterfaces;

namespace Agilent.LCDrivers.RapidControl.AutoConfiguration
{
    public class AutoConfigurationUI : IRCUIAutoConfig
    {
        public void GetAutoConfigInfo(out string autoConfigInfo)
        {
            autoConfigInfo = null;
        }
    }
}
