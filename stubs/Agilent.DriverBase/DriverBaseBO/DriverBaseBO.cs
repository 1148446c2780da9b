// Stand-in for the LC driver framework's business object container base (outside code): writes a
// business object to XML through the driver's serializer and reads it back.
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Xml;
using System.Xml.Serialization;

namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class DriverBaseBO<T> where T : BusinessObject
    {
        private XmlSerializer m_serializer;

        protected abstract XmlSerializer CreateXMLSerializer();

        protected XmlSerializer Serializer
        {
            get { return m_serializer ?? (m_serializer = CreateXMLSerializer()); }
        }

        protected virtual string GetXmlSchemaString()
        {
            return null;
        }

        protected virtual List<ResourceManager> GetXmlSchemaResources()
        {
            return new List<ResourceManager>();
        }

        protected virtual ResourceManager GetXmlResourceManager()
        {
            return null;
        }

        public string Serialize(T businessObject)
        {
            return DriverLibrary.Utils.XmlText.Write(Serializer, businessObject.CopyToSerializer());
        }

        public void Serialize(T businessObject, Stream stream)
        {
            Serializer.Serialize(stream, businessObject.CopyToSerializer());
        }

        public void Deserialize(T businessObject, string xml)
        {
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                businessObject.CopyFromSerializer(Serializer.Deserialize(reader));
            }
        }

        public void Deserialize(T businessObject, Stream stream)
        {
            businessObject.CopyFromSerializer(Serializer.Deserialize(stream));
        }

        /// <summary>Reads an XML text of the driver's XML resources into the business object; false when the resource is not there.</summary>
        protected bool DeserializeFromXmlResource(T businessObject, string resourceName)
        {
            var resources = GetXmlResourceManager();
            if (resources == null || string.IsNullOrEmpty(resourceName))
                return false;
            string xml;
            try
            {
                xml = resources.GetString(resourceName);
            }
            catch (MissingManifestResourceException)
            {
                return false;
            }
            if (string.IsNullOrEmpty(xml))
                return false;
            Deserialize(businessObject, xml);
            return true;
        }

        public virtual string GetResourceString(string resourceName)
        {
            return ResourceMapper != null ? ResourceMapper.GetString(resourceName) : resourceName;
        }

        protected virtual ResourceMapper ResourceMapper
        {
            get { return null; }
        }

        public virtual void GetReportPropertyAttributes(string propertyName, object value, string formatString,
            out string localizedName, out string localizedValue, out bool bExcludeFromReport)
        {
            localizedName = propertyName;
            localizedValue = value == null ? string.Empty : value.ToString();
            bExcludeFromReport = false;
        }

        public virtual void GetReportPropertyName(string propertyName, out string localizedName, out bool bExcludeFromReport)
        {
            localizedName = propertyName;
            bExcludeFromReport = false;
        }
    }
}
