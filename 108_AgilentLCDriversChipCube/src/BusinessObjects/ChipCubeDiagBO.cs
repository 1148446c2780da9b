/*
 * This is the diagnostics business object for the chip cube. It supplies the base class with
 * diagnostic-data factories, the generated serializer, the schema text and resources, and the XML
 * resource manager, all tied to a chip cube configuration business object.
 */
using System.Collections.Generic;
using System.Resources;
using System.Xml.Serialization;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using Agilent.LCDrivers.ChipCube.Serializer;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Business object for Diagnostics
    /// </summary>
    public class ChipCubeDiagBO : LCDiagBaseBO<ChipCubeDiag, ChipCubeConfigBO, ChipCubeConfig>
    {
        public ChipCubeDiagBO(ChipCubeConfigBO chipCubeConfigBO)
            : base(chipCubeConfigBO)
        {
        }

        /// <summary>
        /// Creates diagnostic data using only the configuration.
        /// </summary>
        protected override ChipCubeDiag CreateDiag(ChipCubeConfig configuration)
        {
            return new ChipCubeDiag(configuration);
        }

        /// <summary>
        /// This overload also receives existing default data, which the ChipCubeDiag constructor
        /// takes as its starting values.
        /// </summary>
        protected override ChipCubeDiag CreateDiag(ChipCubeConfig configuration, ChipCubeDiag defaultData)
        {
            return new ChipCubeDiag(configuration, defaultData);
        }

        #region IXmlSchemaString implementation
        protected override string GetXmlSchemaString()
        {
            return CurrentXmlSchemaResources.CHIPCUBEDIAG_XSD;
        }

        protected override List<ResourceManager> GetXmlSchemaResources()
        {
            return ResourceHierarchy.GetXmlSchemaResources();
        }
        #endregion

        protected override ResourceManager GetXmlResourceManager()
        {
            // This is the same XML resource manager that the service class in Services exposes.
            return XmlResources.ResourceManager;
        }

        protected override XmlSerializer CreateXMLSerializer()
        {
            return GeneratedSerializers.ChipCubeDiagSerializer.Create();
        }
    }
}
