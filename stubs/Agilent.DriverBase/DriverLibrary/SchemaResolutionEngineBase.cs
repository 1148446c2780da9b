// Stand-in for the LC driver framework's schema migration engine (outside code): applies the driver's
// steps from the document's schema version on, then checks the result against the current schema.
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.DriverBase.DriverLibrary
{
    public abstract class SchemaResolutionEngineBase : ISchemaResolutionEngine
    {
        private readonly XmlSchemaSet m_currentSchema;

        protected SchemaResolutionEngineBase(XmlSchemaSet currentSchema)
        {
            m_currentSchema = currentSchema;
        }

        public XmlSchemaSet CurrentSchema
        {
            get { return m_currentSchema; }
        }

        /// <summary>The step that migrates documents of the given version; null when that version is current.</summary>
        protected abstract SchemaResolutionStepBase GetStep(string version);

        public string Resolve(string xml)
        {
            var document = XDocument.Parse(xml);
            var versionAttribute = document.Root.Attribute("schemaVersion");
            string version = versionAttribute == null ? string.Empty : versionAttribute.Value;
            SchemaResolutionStepBase step;
            while ((step = GetStep(version)) != null)
            {
                step.Apply(document);
                version = step.TargetVersion;
                document.Root.SetAttributeValue("schemaVersion", version);
            }
            if (m_currentSchema != null && m_currentSchema.Count > 0)
                document.Validate(m_currentSchema, null);
            return document.ToString();
        }
    }
}
