using System;
using System.Collections.Generic;
using System.Xml;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    /// <summary>
    /// The sample information of a run (the engine's sample info XML: Field elements with Name, Value and
    /// FieldType), read field by field so that sample extension columns can be matched by name.
    /// </summary>
    internal class SampleInfo
    {
        public readonly List<FieldRow> Field = new List<FieldRow>();

        /// <summary>One field of the sample information.</summary>
        public class FieldRow
        {
            public string Name;
            public string Value;
            public string FieldType;

            public bool IsNameNull() { return Name == null; }
            public bool IsValueNull() { return Value == null; }
            public bool IsFieldTypeNull() { return FieldType == null; }
        }

        /// <summary>Reads the fields of the sample info XML; an empty string holds no fields.</summary>
        public void ReadInMemoryXml(string sampleInfoXml)
        {
            Field.Clear();
            if (string.IsNullOrEmpty(sampleInfoXml))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(sampleInfoXml);
            foreach (XmlElement field in doc.GetElementsByTagName("Field"))
            {
                Field.Add(new FieldRow { Name = Text(field, "Name"), Value = Text(field, "Value"), FieldType = Text(field, "FieldType") });
            }
        }

        private static string Text(XmlElement field, string name)
        {
            XmlNode node = field[name];
            if (node != null)
            {
                return node.InnerText;
            }
            return field.HasAttribute(name) ? field.GetAttribute(name) : null;
        }
    }
}
