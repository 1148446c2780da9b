// Stand-in for the RC driver framework's configuration editor of an LC module driver (outside code): the grid of the module's configuration
// keys (RCKeyValueGridUI), whose values the user edits; the settings are kept by the driver's configuration interface.
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.UI.ConfigInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class RCKeyValueConfigUI : RCKeyValueGridUI, IRCUIConfigControl, IRCUIConfigModifyState
    {
        private readonly RCKeyValueConfigIF m_config;

        protected RCKeyValueConfigUI(RCKeyValueConfigIF config)
        {
            m_config = config;
        }

        protected override IRCResources Keys
        {
            get
            {
                IRCResources config;
                m_config.GetResourceInterface(RCKeyValueDriverIF.ConfigContainer, out config);
                return config;
            }
        }

        /// <summary>Takes the module's configuration (its defaults where the settings name no value) and shows its keys; not dirty.</summary>
        public void SetConfigSettings(string configSettings)
        {
            m_config.SetConfigSettings(configSettings);
            ShowKeys();
        }

        public void GetConfigSettings(out string configSettings)
        {
            m_config.GetConfigSettings(out configSettings);
        }

        public bool ValidateConfigSettings()
        {
            return AllTaken();
        }

        public void ShowHelp()
        {
            ShowKeyList("Configuration settings");
        }
    }
}
