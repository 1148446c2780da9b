// Stand-in for the LC driver framework's XML helper (outside code): builds a schema set from schema texts.
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Xml;
using System.Xml.Schema;

namespace Agilent.DriverBase.DriverLibrary
{
    public static class XmlUtil
    {
        /// <summary>The schema set of the given schema text; the other resources hold schemas it includes (none needed here).</summary>
        public static XmlSchemaSet GetSchemaSet(List<ResourceManager> includedSchemaResources, string schemaText)
        {
            var set = new XmlSchemaSet();
            if (!string.IsNullOrEmpty(schemaText))
            {
                using (var reader = XmlReader.Create(new StringReader(schemaText)))
                    set.Add(null, reader);
                set.Compile();
            }
            return set;
        }
    }
}
