// Stand-in for the RC driver framework's configuration interface of a module driver (outside code): its settings are the "config" container.
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class RCKeyValueConfigIF : RCKeyValueDriverIF, IRCConfigIFBase, IRCConfigIFAutoCFGBase
    {
        protected RCKeyValueConfigIF(string moduleType)
        {
            ModuleType = moduleType;
        }

        public string ModuleType { get; private set; }

        public void SetConfigSettings(string configSettings)
        {
            Container(ConfigContainer).Load(configSettings);
        }

        public void GetConfigSettings(out string configSettings)
        {
            configSettings = Container(ConfigContainer).Save();
        }

        public void GetDefaultConfigSettings(out string configSettings)
        {
            configSettings = NewContainer(ConfigContainer).Save();
        }

        public void GetConfigOptions(out IRCConfigOptions configOptions)
        {
            configOptions = new ConfigOptions();
        }

        /// <summary>A detected module's settings are taken as the configuration.</summary>
        public void SetAutoConfigSettings(string autoConfigSettings)
        {
            SetConfigSettings(autoConfigSettings);
        }
    }
}
