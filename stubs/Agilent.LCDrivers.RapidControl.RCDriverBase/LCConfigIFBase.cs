// Stand-in for the RC driver framework's configuration interface of an LC driver (outside code): the configuration business object, its XML,
// options, licence key slots, auto-configuration and trace descriptions; its "config" resources are the configuration's names (DisplayName,
// SerialNumber, ModuleType, ModuleDisplayType) as string keys.
using System.IO;
using System.Xml.Serialization;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class LCConfigIFBase<TConfigBO> : DriverIFBase, IRCConfigIFBase, IRCConfigIFAutoCFGBase, IRCResourcesProvider, IRCResources, System.IDisposable
        where TConfigBO : class, IGenericLCConfigBO
    {
        private TConfigBO m_configBO;
        private ConfigIFTraceImpl m_traceImpl;

        protected LCConfigIFBase(string moduleType)
            : base(moduleType)
        {
        }

        /// <summary>The configuration business object, made for the module type on first use.</summary>
        public TConfigBO ConfigBO
        {
            get
            {
                if (m_configBO == null)
                    m_configBO = CreateConfigBO<TConfigBO>(BOService, ServiceProvider, ModuleType);
                return m_configBO;
            }
        }

        protected ConfigIFTraceImpl ConfigIFTraceImpl
        {
            get { return m_traceImpl ?? (m_traceImpl = new ConfigIFTraceImpl((ConfigBaseType)ConfigBO.Config)); }
        }

        public void SetConfigSettings(string configSettings)
        {
            ConfigBO.Deserialize(configSettings);
        }

        public void GetConfigSettings(out string configSettings)
        {
            configSettings = ConfigBO.Serialize();
        }

        public void GetResourceInterface(string resourceID, out IRCResources resources)
        {
            resources = resourceID == "config" ? this : null;
        }

        public IRCResourceResult GetResourceProperty(string propertyID, out IRCKeyValue value)
        {
            var property = typeof(ConfigBaseType).GetProperty(propertyID);
            value = property != null && property.PropertyType == typeof(string) ? new RCKeyValueString(propertyID, (string)property.GetValue(ConfigBO.Config, null)) : null;
            return new RCResourceResult(value != null, value != null ? string.Empty : "No key " + propertyID);
        }

        public IRCResourceResult SetResourceProperty(IRCKeyValue value)
        {
            var property = typeof(ConfigBaseType).GetProperty(value.ID);
            bool set = property != null && property.CanWrite && value is IRCKeyValueString;
            if (set)
                property.SetValue(ConfigBO.Config, ((IRCKeyValueString)value).Value, null);
            return new RCResourceResult(set, set ? string.Empty : "Not a key of this container: " + value.ID);
        }

        /// <summary>The settings of a new configuration of the module type.</summary>
        public void GetDefaultConfigSettings(out string configSettings)
        {
            configSettings = CreateConfigBO<TConfigBO>(BOService, ServiceProvider, ModuleType).Serialize();
        }

        public void GetConfigOptions(out IRCConfigOptions configOptions)
        {
            // The module's identity (a host finds a saved module again by it); the driver adds its own options.
            var options = new ConfigOptions { SerialNumber = ConfigBO.Config.SerialNumber, ModuleID = ConfigBO.Config.ModuleType };
            GetConfigOptions(options);
            configOptions = options;
        }

        protected virtual void GetConfigOptions(IRCConfigOptions options)
        {
        }

        /// <summary>The licence key slots the host checks for this module (null: none).</summary>
        public void GetKeySlots(out int[] keySlots)
        {
            keySlots = GetKeySlots();
        }

        protected virtual int[] GetKeySlots()
        {
            return null;
        }

        /// <summary>Lets go of the configuration the interface holds (a host disposes the interfaces it made).</summary>
        public void Dispose()
        {
            m_configBO = null;
            m_traceImpl = null;
        }

        protected virtual IAutoConfigResolver GetAutoConfigResolver()
        {
            return null;
        }

        /// <summary>The auto-configuration result (AutoConfigResultType XML) of the detected module, resolved into the configuration.</summary>
        public void SetAutoConfigSettings(string autoConfigSettings)
        {
            AutoConfigResultType result;
            using (var reader = new StringReader(autoConfigSettings))
                result = (AutoConfigResultType)new XmlSerializer(typeof(AutoConfigResultType)).Deserialize(reader);
            var resolver = GetAutoConfigResolver();
            if (resolver != null)
                resolver.Resolve(result, ConfigBO.Config);
        }
    }
}
