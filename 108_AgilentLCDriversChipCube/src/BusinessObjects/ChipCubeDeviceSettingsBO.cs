/*
 * This is the device-settings business object for the chip cube. It is built from a configuration
 * business object and supplies the settings factory, generated serializer and schema resources to
 * the generic base class.
 */
using System.Collections.Generic;
using System.Resources;
using System.Xml.Serialization;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.Serializer;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Business object for Device Settings
    /// </summary>
    public class ChipCubeDeviceSettingsBO : DriverDeviceSettingsBO<ChipCubeDeviceSettings, ChipCubeConfigBO, ChipCubeConfig>
    {
        /// <summary>
        /// The configuration business object ties these settings to one configured module.
        /// </summary>
        public ChipCubeDeviceSettingsBO(ChipCubeConfigBO configBO)
            : base(configBO)
        {
        }

        #region IXmlSchemaString implementation
        protected override List<ResourceManager> GetXmlSchemaResources()
        {
            return ResourceHierarchy.GetXmlSchemaResources();
        }

        protected override string GetXmlSchemaString()
        {
            return CurrentXmlSchemaResources.CHIPCUBEDEVICESETTINGS_XSD;
        }
        #endregion

        protected override XmlSerializer CreateXMLSerializer()
        {
            return GeneratedSerializers.ChipCubeDeviceSettingsSerializer.Create();
        }

        /// <summary>
        /// A fresh settings object is built for the configuration the base class passes in.
        /// </summary>
        protected override ChipCubeDeviceSettings CreateDeviceSettings(ChipCubeConfig configuration)
        {
            return new ChipCubeDeviceSettings(configuration);
        }
    }
}
