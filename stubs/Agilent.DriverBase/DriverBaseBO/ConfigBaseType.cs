// Stand-in for the LC driver framework's configuration base (outside code): module identity, the
// module type's device capability, the consistency check and the XML copy of those fields.
using System;
using System.Collections.Generic;

namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class ConfigBaseType : ConfigPart, IConfiguration
    {
        private readonly IConfigurationCapability m_configCapability;
        private DeviceCapabilityBaseType m_deviceCapability;
        private string m_serialNumber;
        private string m_displayName;
        private string m_moduleDisplayType;

        protected ConfigBaseType(IConfigurationCapability configCapability, bool isInfrastructure, DeviceCapabilityBaseType deviceCapability, ConfigBaseType defaultData)
            : base(isInfrastructure, null, defaultData)
        {
            m_configCapability = configCapability;
            m_deviceCapability = deviceCapability;
        }

        public IConfigurationCapability ConfigurationCapability
        {
            get { return m_configCapability; }
        }

        public IServiceProvider ServiceProvider
        {
            get { return m_configCapability == null ? null : m_configCapability.ServiceProvider; }
        }

        public string ModuleType
        {
            get { return m_configCapability == null ? null : m_configCapability.ModuleType; }
        }

        public string SerialNumber
        {
            get { return m_serialNumber; }
            set
            {
                if (m_serialNumber != value)
                {
                    m_serialNumber = value;
                    OnPropertyChanged("SerialNumber");
                }
            }
        }

        public string DisplayName
        {
            get { return m_displayName; }
            set
            {
                if (m_displayName != value)
                {
                    m_displayName = value;
                    OnPropertyChanged("DisplayName");
                }
            }
        }

        public string ModuleDisplayType
        {
            get { return m_moduleDisplayType; }
            set
            {
                if (m_moduleDisplayType != value)
                {
                    m_moduleDisplayType = value;
                    OnPropertyChanged("ModuleDisplayType");
                }
            }
        }

        public DeviceCapabilityBaseType DeviceCapability
        {
            get { return m_deviceCapability; }
        }

        public List<Serializer.ExpectedTracesProperties> ExpectedTraces
        {
            get { return m_deviceCapability == null ? new List<Serializer.ExpectedTracesProperties>() : m_deviceCapability.ExpectedTraces; }
        }

        /// <summary>Takes the module type's capability again from the service and tells listeners.</summary>
        public virtual void UpdateConfigCapabilities()
        {
            if (m_configCapability != null && m_configCapability.Service != null)
            {
                var capability = m_configCapability.Service.Capabilities.GetDeviceCapability(ModuleType);
                if (capability != null)
                    m_deviceCapability = capability;
            }
            OnPropertyChanged("DeviceCapability");
        }

        public List<BOValidationError> CheckConfigConsistency(IValidationContext context)
        {
            var errors = new List<BOValidationError>();
            OnCheckConfigConsistency(context, errors);
            return errors;
        }

        protected virtual void OnCheckConfigConsistency(IValidationContext context, List<BOValidationError> errors)
        {
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            var source = (ConfigBaseType)src;
            SerialNumber = source.SerialNumber;
            DisplayName = source.DisplayName;
            ModuleDisplayType = source.ModuleDisplayType;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var ser = (Serializer.ConfigBaseType)serObj;
            SerialNumber = ser.SerialNumber;
            DisplayName = ser.DisplayName;
            ModuleDisplayType = ser.ModuleDisplayType;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            var ser = (Serializer.ConfigBaseType)serObj;
            ser.schemaVersion = "1.0";
            ser.ModuleType = ModuleType;
            ser.SerialNumber = SerialNumber;
            ser.DisplayName = DisplayName;
            ser.ModuleDisplayType = ModuleDisplayType;
        }
    }
}
