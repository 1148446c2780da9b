// Stand-in for the LC driver framework's XML text helpers (outside code): writes an object through a serializer into an indented string.
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Agilent.DriverBase.DriverLibrary.Utils
{
    public static class XmlText
    {
        public static string Write(XmlSerializer serializer, object data)
        {
            var text = new StringBuilder();
            var settings = new XmlWriterSettings { Indent = true, Encoding = Encoding.UTF8 };
            using (var writer = XmlWriter.Create(new StringWriter(text), settings))
            {
                serializer.Serialize(writer, data);
            }
            return text.ToString();
        }
    }
}
