// Stand-in for the XML DOM type library (COM): a creatable document, kept in a System.Xml document that does the parsing and writing.
using System.Xml;

namespace MSXML2
{
    public class DOMDocument60Class : IXMLDOMDocument2
    {
        XmlDocument document = new XmlDocument();

        public string xml { get { return document.OuterXml; } }

        public bool loadXML(string bstrXML)
        {
            return Load(d => d.LoadXml(bstrXML));
        }

        public bool load(object xmlSource)
        {
            return Load(d => d.Load(System.Convert.ToString(xmlSource)));
        }

        public void save(object destination)
        {
            document.Save(System.Convert.ToString(destination));
        }

        /// <summary>Loads into a new document and keeps it only when the load succeeds, so a failed load leaves the old one.</summary>
        bool Load(System.Action<XmlDocument> read)
        {
            XmlDocument loaded = new XmlDocument();
            try
            {
                read(loaded);
            }
            catch (XmlException)
            {
                return false;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            document = loaded;
            return true;
        }
    }
}
