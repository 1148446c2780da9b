// Stand-in for the LC driver framework's configuration capability base (outside code): builds the
// default configuration of the module type (displayed as that type unless its default says otherwise), then user
// configurations that start from it.
using System;

namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class ConfigurationCapabilityBase : IConfigurationCapability
    {
        private readonly IServiceProvider m_serviceProvider;
        private readonly IBOService m_service;
        private readonly ITemporaryConfigBOAccess m_boAccess;
        private readonly string m_moduleType;
        private ConfigBaseType m_default;

        protected ConfigurationCapabilityBase(IServiceProvider serviceprovider, IBOService service, ITemporaryConfigBOAccess boAccess, string moduleType)
        {
            m_serviceProvider = serviceprovider;
            m_service = service;
            m_boAccess = boAccess;
            m_moduleType = moduleType;
        }

        public IServiceProvider ServiceProvider { get { return m_serviceProvider; } }
        public IBOService Service { get { return m_service; } }
        public string ModuleType { get { return m_moduleType; } }

        public DeviceCapabilityBaseType DeviceCapability
        {
            get { return m_service.Capabilities.GetDeviceCapability(m_moduleType); }
        }

        protected abstract ConfigBaseType CreateConfig(bool isInfrastructure, DeviceCapabilityBaseType deviceCapability, ConfigBaseType defaultData);

        public ConfigBaseType CreateConfiguration()
        {
            var deviceCapability = DeviceCapability;
            if (m_default == null)
            {
                m_default = CreateConfig(true, deviceCapability, null);
                if (m_boAccess != null)
                    m_boAccess.LoadConfigDefault(m_default);
                if (string.IsNullOrEmpty(m_default.ModuleDisplayType))
                    m_default.ModuleDisplayType = m_moduleType;
            }
            var config = CreateConfig(false, deviceCapability, m_default);
            config.CopyFrom(m_default);
            return config;
        }
    }
}
