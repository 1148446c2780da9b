// Stand-in for the RC driver framework's configuration UI base (outside code): the configuration business object, made for the module type when the
// control is made, and the settings the host hands in and takes back.
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class ConfigUIBase : DriverUIBase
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

        internal abstract void OnConfigSet();
    }
}
