/*
 * Holds two sets of chip type definitions: defaults read from embedded XML, and a current set that
 * starts as a copy of those defaults. The current set can be reloaded from an XML string,
 * serialized back, or restored with SetDefaults. Import, ImportXml and Export work on separate
 * definition objects and never touch the current set.
 */
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Xml.Serialization;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.ChipCube.Serializer;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Business object for chip type definitions
    /// </summary>
    internal class ChipTypeDefinitionsBO : DriverBaseBO<ChipTypeDefinitions>
    {
        /// <summary>
        /// This is the working set that DeserializeCurrentChipTypes, SerializeCurrentChipTypes and
        /// SetDefaults act on.
        /// </summary>
        public ChipTypeDefinitions ChipTypes
        {
            get { return m_chipTypeDefinitions; }
        }

        /// <summary>
        /// These are the definitions read from the embedded resource when the object is
        /// constructed. They serve as the source for SetDefaults.
        /// </summary>
        public ChipTypeDefinitions Defaults
        {
            get { return m_defaults; }
        }



        private readonly ChipTypeDefinitions m_chipTypeDefinitions;
        private readonly ChipTypeDefinitions m_defaults;

        public ChipTypeDefinitionsBO()
        {
            // The defaults must be deserialized before the copy below. The current set is a
            // separate object filled through CopyFrom rather than a second reference to the
            // defaults.
            m_defaults = new ChipTypeDefinitions();
            base.Deserialize(m_defaults, XmlResources.ChipTypeDefintions_XML);
            m_chipTypeDefinitions = new ChipTypeDefinitions();
            m_chipTypeDefinitions.CopyFrom(m_defaults);
        }


        protected override XmlSerializer CreateXMLSerializer()
        {
            return GeneratedSerializers.ChipTypeDefinitionsSerializer.Create();
        }

        #region IXmlSchemaString implementation

        protected override string GetXmlSchemaString()
        {
            return CurrentXmlSchemaResources.CHIPTYPEDEFINITIONS_XSD;
        }
        protected override List<ResourceManager> GetXmlSchemaResources()
        {
            List<ResourceManager> resources = ResourceHierarchy.GetXmlSchemaResources();
            // Like the configuration business object, this appends this assembly's schema resource
            // manager to the shared hierarchy list.
            resources.Add(CurrentXmlSchemaResources.ResourceManager);
            return resources;
        }

        #endregion

        public void DeserializeCurrentChipTypes(string xml)
        {
            // Deserializes into the existing current object, so holders of the ChipTypes reference
            // see the new content.
            base.Deserialize(m_chipTypeDefinitions, xml);
        }
        public string SerializeCurrentChipTypes()
        {
            return base.Serialize(m_chipTypeDefinitions);
        }

        public ChipTypeDefinitions Import(string fileName)
        {
            // FileMode.Open throws if the file does not exist. The using block closes the stream
            // even when deserialization throws.
            var file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            using (file)
            {
                var result = new ChipTypeDefinitions();
                base.Deserialize(result, file);
                return result;
            }
        }

        /// <summary>
        /// Returns a new definitions object built from the string and leaves both stored sets
        /// unchanged.
        /// </summary>
        public ChipTypeDefinitions ImportXml(string xml)
        {
            var result = new ChipTypeDefinitions();
            base.Deserialize(result, xml);
            return result;

        }

        public void Export(ChipTypeDefinitions Chips, string fileName)
        {
            // FileMode.Create overwrites an existing file or creates a new one, and the stream is
            // closed after serialization.
            var file = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            using (file)
            {
                base.Serialize(Chips, file);
            }
        }

        public void SetDefaults()
        {
            // Restores the current set from the defaults loaded at construction. The embedded XML
            // is not read again.
            m_chipTypeDefinitions.CopyFrom(m_defaults);
        }

    }
}
