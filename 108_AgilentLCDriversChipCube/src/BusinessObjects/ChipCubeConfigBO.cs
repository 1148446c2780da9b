/*
 * This is the configuration business object for the chip cube. It creates the configuration
 * capability, the XML serializer and the schema, and it resolves localized names and values for
 * reports through one ResourceMapper built over the configuration resources. The one-argument
 * constructor falls back to the module type "G4240A". Both constructors register with the shared
 * Services.Service. GetExpectedTraceUnit looks up the Y-axis unit of an expected trace by its
 * 1-based number.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Xml.Serialization;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.DriverBase.DriverLibrary;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using Agilent.LCDrivers.ChipCube.Serializer;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Business object for Configurations
    /// </summary>
    public sealed class ChipCubeConfigBO : LCConfigBaseBO<ChipCubeConfig>
    {
        /// <summary>
        /// Delegates to the static factory on ChipCubeConfig and passes this business object along
        /// with the module type.
        /// </summary>
        protected override IConfigurationCapability CreateConfigurationCapability(System.IServiceProvider  serviceprovider, IBOService service, string moduleType)
        {
            return ChipCubeConfig.CreateConfigurationCapability(serviceprovider, service, this, moduleType);
        }

        /// <summary>
        /// Internal constructor using the default module type
        /// </summary>
        internal ChipCubeConfigBO(System.IServiceProvider serviceprovider)
            : this(serviceprovider, "G4240A")
        {
        }


        /// <summary>
        /// Instance field initializers run before the base constructor, so the mapper already
        /// exists if the base constructor reaches ResourceMapper or GetResourceString.
        /// </summary>
        private readonly ResourceMapper m_resourceMapper = new ResourceMapper(ChipCubeConfigResources.ResourceManager);

        /// <summary>
        /// Every configuration business object is bound to the single service instance held by
        /// Services.
        /// </summary>
        internal ChipCubeConfigBO(System.IServiceProvider serviceprovider, string moduleType)
            : base(serviceprovider, Services.Service, moduleType)
        {
        }

        #region IXmlSchemaString implementation
        protected override string GetXmlSchemaString()
        {
            return CurrentXmlSchemaResources.CHIPCUBECONFIG_XSD;
        }
        protected override List<ResourceManager> GetXmlSchemaResources()
        {
            List<ResourceManager> resources = ResourceHierarchy.GetXmlSchemaResources();
            // Unlike most sibling business objects, this one adds this assembly's schema resource
            // manager to the hierarchy list before returning it.
            resources.Add(CurrentXmlSchemaResources.ResourceManager);
            return resources;
        }
        #endregion

        protected override ResourceManager GetXmlResourceManager()
        {
            return XmlResources.ResourceManager;
        }

        protected override XmlSerializer CreateXMLSerializer()
        {
            return GeneratedSerializers.ChipCubeConfigSerializer.Create();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public override string GetResourceString(string resourceName)
        {
            return m_resourceMapper.GetString(resourceName);
        }

        protected override ResourceMapper ResourceMapper
        {
            get { return m_resourceMapper; }
        }

        public override void GetReportPropertyAttributes(string propertyName, object value, string formatString,
            out string localizedName, out string localizedValue, out bool bExcludeFromReport)
        {
            // Every property is reported. The mapper supplies both the localized name and the
            // formatted value.
            m_resourceMapper.GetPropertyStrings(propertyName, value, -1, formatString, out localizedName, out localizedValue);
            bExcludeFromReport = false;
        }

        public override void GetReportPropertyName(string propertyName, out string localizedName, out bool bExcludeFromReport)
        {
            // No configuration property is ever excluded from reports.
            localizedName = m_resourceMapper.GetPropertyName(propertyName);
            bExcludeFromReport = false;
        }

        /// <summary>
        /// The trace number is 1-based. For example, with two expected traces, number 2 reads index
        /// 1, and number 3 fails the count check and throws RCDriverException naming the module
        /// type.
        /// </summary>
        public string GetExpectedTraceUnit(int nTraceNumber)
        {
            if (this.Config.ExpectedTraces.Count >= nTraceNumber)
            {
                return UnitHelper.GetUnitString(this.Config.ExpectedTraces[nTraceNumber - 1].YAxisUnit);
            }
            throw new RCDriverException(string.Format("No expected trace declared for {0}, TraceNumber: {1}", this.Config.ModuleType, nTraceNumber));
        }

    }
}
