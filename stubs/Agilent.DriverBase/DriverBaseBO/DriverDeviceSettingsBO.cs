// Stand-in for the LC driver framework's device settings business object (outside code): the settings of a configured module.
namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class DriverDeviceSettingsBO<TSettings, TConfigBO, TConfig> : DriverBaseBO<TSettings>, IGenericDeviceSettingsBO
        where TSettings : BusinessObject
        where TConfigBO : IGenericConfigBO
        where TConfig : ConfigBaseType
    {
        private readonly TConfigBO m_configBO;
        private readonly TSettings m_deviceSettings;

        protected DriverDeviceSettingsBO(TConfigBO configBO)
        {
            m_configBO = configBO;
            m_deviceSettings = CreateDeviceSettings((TConfig)configBO.Config);
        }

        protected abstract TSettings CreateDeviceSettings(TConfig configuration);

        public TConfigBO ConfigBO
        {
            get { return m_configBO; }
        }

        public TSettings DeviceSettings
        {
            get { return m_deviceSettings; }
        }

        IBusinessObject IGenericDeviceSettingsBO.DeviceSettings
        {
            get { return m_deviceSettings; }
        }

        public string Serialize()
        {
            return Serialize(m_deviceSettings);
        }

        public void Deserialize(string xml)
        {
            Deserialize(m_deviceSettings, xml);
        }
    }
}
