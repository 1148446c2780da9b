// Stand-in for the LC base business objects' configuration business object (outside code): creates the
// module's configuration through its capability and writes it to and reads it from XML.
using System;
using System.Collections.Generic;
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCConfigBaseBO<TConfig> : DriverBaseBO<TConfig>, IGenericLCConfigBO, ITemporaryConfigBOAccess
        where TConfig : LCConfigBaseType
    {
        private readonly IBOService m_service;
        private readonly IConfigurationCapability m_configurationCapability;
        private readonly TConfig m_config;

        protected LCConfigBaseBO(IServiceProvider serviceprovider, IBOService service, string moduleType)
        {
            m_service = service;
            m_configurationCapability = CreateConfigurationCapability(serviceprovider, service, moduleType);
            m_config = (TConfig)m_configurationCapability.CreateConfiguration();
        }

        protected abstract IConfigurationCapability CreateConfigurationCapability(IServiceProvider serviceprovider, IBOService service, string moduleType);

        public IBOService Service
        {
            get { return m_service; }
        }

        public TConfig Config
        {
            get { return m_config; }
        }

        IConfiguration IGenericConfigBO.Config
        {
            get { return m_config; }
        }

        ILCConfiguration IGenericLCConfigBO.Config
        {
            get { return m_config; }
        }

        public string Serialize()
        {
            return Serialize(m_config);
        }

        public void Deserialize(string xml)
        {
            Deserialize(m_config, xml);
        }

        public List<BOValidationError> CheckConsistency()
        {
            return m_config.CheckConfigConsistency(null);
        }

        void ITemporaryConfigBOAccess.LoadConfigDefault(ConfigBaseType defaultConfig)
        {
            var capability = defaultConfig.DeviceCapability;
            if (capability != null && capability.XMLResources != null)
                DeserializeFromXmlResource((TConfig)defaultConfig, capability.XMLResources.ConfigDefault);
        }
    }
}
