// Stand-in for the RC driver framework's configuration UI base (outside code): the configuration business object, made for the module type when the
// control is made, and the settings the host hands in, checks and takes back (the host's configuration control), with the driver's help.
using System.Windows.Forms;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.RapidControl.UI.ConfigInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class ConfigUIBase : DriverUIBase, IRCUIConfigControl
    {
        private IGenericLCConfigBO m_configBO;

        protected ConfigUIBase(string moduleType)
            : base(moduleType)
        {
        }

        protected IGenericLCConfigBO ConfigBO
        {
            get
            {
                if (m_configBO == null)
                    m_configBO = (IGenericLCConfigBO)((IConfigBOService)BOService).Create(ServiceProvider, ModuleType);
                return m_configBO;
            }
        }

        public void SetConfigSettings(string configSettings)
        {
            ConfigBO.Deserialize(configSettings);
            OnConfigSet();
        }

        public void GetConfigSettings(out string configSettings)
        {
            ValidateChildren();
            configSettings = ConfigBO.Serialize();
        }

        /// <summary>The controls' own checks of what the user typed.</summary>
        public bool ValidateConfigSettings()
        {
            return ValidateChildren();
        }

        /// <summary>The topic of the driver's help file that the control named.</summary>
        public void ShowHelp()
        {
            Help.ShowHelp(this, HelpFile, HelpNavigator.Topic, HelpTopic);
        }

        internal abstract void OnConfigSet();
    }
}
