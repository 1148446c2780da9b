/*
 * This is the status business object for the chip cube. It supplies status factories, the
 * generated serializer, the schema text and resources, and the XML resource manager to the generic
 * base class, which is bound to a chip cube configuration business object.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using Agilent.LCDrivers.ChipCube.Serializer;
using Agilent.LCDrivers.LCBaseBO;
using System.Xml.Serialization;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Business object for Status
    /// </summary>
    public class ChipCubeStatusBO : LCStatusBaseBO<ChipCubeStatus, ChipCubeConfigBO, ChipCubeConfig>
    {
        public ChipCubeStatusBO(ChipCubeConfigBO chipCubeConfigBO)
            : base(chipCubeConfigBO)
        {
        }

        /// <summary>
        /// Creates status data from the configuration alone.
        /// </summary>
        protected override ChipCubeStatus CreateStatus(ChipCubeConfig configuration)
        {
            return new ChipCubeStatus(configuration);
        }

        /// <summary>
        /// This overload also takes existing default data, which the ChipCubeStatus constructor
        /// receives as its starting values.
        /// </summary>
        protected override ChipCubeStatus CreateStatus(ChipCubeConfig configuration, ChipCubeStatus defaultData)
        {
            return new ChipCubeStatus(configuration, defaultData);
        }


        #region IXmlSchemaString implementation
        protected override string GetXmlSchemaString()
        {
            return CurrentXmlSchemaResources.CHIPCUBESTATUS_XSD;
        }

        protected override List<ResourceManager> GetXmlSchemaResources()
        {
            return ResourceHierarchy.GetXmlSchemaResources();
        }
        #endregion

        protected override ResourceManager GetXmlResourceManager()
        {
            return XmlResources.ResourceManager;
        }

        protected override XmlSerializer CreateXMLSerializer()
        {
            return GeneratedSerializers.ChipCubeStatusSerializer.Create();
        }

        /// <summary>
        /// Every resource name resolves to an empty string here, because status keeps no resource
        /// mapper, unlike the configuration and method business objects.
        /// </summary>
        public override string GetResourceString(string resourceName)
        {
            return String.Empty;
        }
    }
}
