/*
 * Provides the base device-capabilities class with what it needs for the chip cube: the embedded
 * capabilities XML, its schema text and resource hierarchy, a generated serializer, and a factory
 * for the ChipCubeDeviceCapabilities object.
 */
using System.Collections.Generic;
using System.Resources;
using System.Xml.Serialization;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.ChipCube.Serializer;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Business object for device capabilities
    /// </summary>
    internal class ChipCubeDeviceCapabilitiesBO : LCDeviceCapabilitiesBO<ChipCubeDeviceCapabilities>
    {


        #region Construction
        /// <summary>
        /// Within this document, the only instance is built by the service class in Services, which
        /// passes itself as the service.
        /// </summary>
        internal ChipCubeDeviceCapabilitiesBO(IBOService service)
            : base(service)
        {
        }

        /// <summary>
        /// Creates the capabilities object that receives the data. It gets the same service this
        /// business object was constructed with.
        /// </summary>
        protected override ChipCubeDeviceCapabilities CreateCapabilities(IBOService service)
        {
            return new ChipCubeDeviceCapabilities(service);
        }

        #endregion

        #region IXmlSchemaString implementation
        protected override string GetXmlSchemaString()
        {
            return CurrentXmlSchemaResources.CHIPCUBEDEVICECAPABILITIES_XSD;
        }
        protected override List<ResourceManager> GetXmlSchemaResources()
        {
            return ResourceHierarchy.GetXmlSchemaResources();
        }
        #endregion

        protected override string GetDeviceCapabilitiesXmlString()
        {
            // The capabilities come from a fixed XML string embedded in the assembly's resources,
            // not from a file.
            return XmlResources.ChipCubeDeviceCapabilities_XML;
        }

        protected override XmlSerializer CreateXMLSerializer()
        {
            return GeneratedSerializers.ChipCubeDeviceCapabilitiesSerializer.Create();
        }
    }
}
