/*
 * Loads the map configuration XML under the install root into two in-memory lists. One holds study
 * types, each with its supported mappings and per-column required and read-only flags; the other
 * holds available mappings, each with its supported columns. Init must run before the public lists
 * are read: it resolves the path, loads the document once and fills both lists. Because the lists
 * are only appended to, a second Init call adds duplicate entries. The small classes at the end
 * are field holders that the loader fills.
 */
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Agilent.MSAcquisition.MapFileGenerator.Properties;

namespace Agilent.MSAcquisition.MapFileGenerator
{
    class MapConfigRW
    {
        public List<StudyType> StudyTypes = new List<StudyType>();
        public List<Mapping> AvailableMappings = new List<Mapping>();
        /// <summary>
        /// Nothing is caught here, so a missing install-root value, a missing file or malformed XML
        /// propagates to the caller as an exception.
        /// </summary>
        public void Init()
        {
            string customerHome = DataProvider.GetValueFromRegistry(Globals.CUSTOMERHOMEKEY, Globals.CUSTOMERHOME);
            string filepath = Path.Combine(customerHome, Globals.MAP_CONFIG_XML);
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(filepath);
            LoadStudyTypes(xmlDoc);
            LoadAvailableMappings(xmlDoc);
        }
        /// <summary>
        /// Each child of the AvailableMappings node becomes one Mapping, whose Name is the child's
        /// local tag name. The displayName and supportSections attributes must be present, because
        /// the attribute indexer yields null for an absent attribute.
        /// </summary>
        private void LoadAvailableMappings(XmlDocument xDoc)
        {
            XmlNode mappings = xDoc.SelectSingleNode(Globals.AVAILABLEMAPPINGS);
            foreach (XmlNode n in mappings.ChildNodes)
            {
                Mapping m = new Mapping();
                m.Name = n.LocalName;
                m.DisplayName = n.Attributes[Globals.DISPLAYNAME_ATTRIB].Value;
                // TryParse accepts "true" or "false" in any letter case and sets the flag to false
                // for any other text, so a malformed value turns sections off without an error.
                bool.TryParse(n.Attributes[Globals.SUPPORT_SECTIONS].Value, out m.SupportSections);
                XmlNodeList columns = n.SelectNodes(Globals.COLUMN_XPATH);
                foreach (XmlNode n3 in columns)
                {
                    Column col = new Column();
                    col.Name = n3.Attributes[Globals.NAME].Value;
                    col.DisplayName = n3.Attributes[Globals.DISPLAYNAME_ATTRIB].Value;
                    // colType is the only optional attribute read here; when it is absent,
                    // ColumnType stays null.
                    if (n3.Attributes[Globals.COLTYPE] != null)
                    {
                        col.ColumnType = n3.Attributes[Globals.COLTYPE].Value;
                    }
                    m.SupportedColumns.Add(col);
                }
                AvailableMappings.Add(m);
            }
        }

        /// <summary>
        /// Builds one StudyType for each StudyType element under SupportedStudyTypes, one
        /// SupportedMapping for each supported mapping entry, and one ColumnProcessInfo for each
        /// column listed under ColumnProcessInfo.
        /// </summary>
        private void LoadStudyTypes(XmlDocument xDoc)
        {
            XmlNodeList studyTypes = xDoc.SelectNodes(Globals.STUDYTYPE_XPATH);
            foreach (XmlNode studyTypeNode in studyTypes)
            {
                StudyType studyType = new StudyType();
                studyType.Name = studyTypeNode.Attributes[Globals.NAME].Value;
                studyType.DisplayName = studyTypeNode.Attributes[Globals.DISPLAYNAME_ATTRIB].Value;
                XmlNodeList mappingNodeList = studyTypeNode.SelectNodes(Globals.SUPPORTED_MAPPINGS);
                foreach (XmlNode mappingNode in mappingNodeList)
                {
                    // The mapping name comes from the text of a Name child element, unlike the
                    // study type's name, which is an attribute; that element must exist.
                    XmlNode nameNode = mappingNode.SelectSingleNode(Globals.NAME_NODE);
                    SupportedMapping supportedMapping = new SupportedMapping();
                    supportedMapping.MappingName = nameNode.InnerText;
                    XmlNodeList colNodeList = mappingNode.SelectNodes(Globals.COLUMN_PROCESS_INFO_COL);
                    foreach (XmlNode colNode in colNodeList)
                    {
                        ColumnProcessInfo colProcessInfo = new ColumnProcessInfo();
                        colProcessInfo.ColumnName = colNode.Attributes[Globals.NAME].Value;
                        // Both flags follow the same TryParse rule as supportSections and become
                        // false for unparsable text, but the attributes themselves must be
                        // present.
                        bool.TryParse(colNode.Attributes[Globals.REQUIRED].Value, out colProcessInfo.Required);
                        bool.TryParse(colNode.Attributes[Globals.READONLY].Value, out colProcessInfo.ReadOnly);
                        supportedMapping.ColProcessInfo.Add(colProcessInfo);
                    }
                    studyType.SupportedMappings.Add(supportedMapping);
                }
                StudyTypes.Add(studyType);
            }
        }
    }

    /// <summary>
    /// Name and DisplayName come from required attributes. ColumnType comes from the optional
    /// colType attribute.
    /// </summary>
    class Column
    {
        public string Name;
        public string DisplayName;
        public string ColumnType;
    }

    /// <summary>
    /// Name holds the configuration element's tag name, not an attribute value.
    /// </summary>
    class Mapping
    {
        public string Name;
        public string DisplayName;
        public bool SupportSections;
        public List<Column> SupportedColumns = new List<Column>();
    }

    class ColumnProcessInfo
    {
        public string ColumnName;
        public bool Required;
        public bool ReadOnly;
    }
    /// <summary>
    /// MappingName holds the text of the Name child of a SupportedMapping node.
    /// </summary>
    class SupportedMapping
    {
        public string MappingName;
        public List<ColumnProcessInfo> ColProcessInfo = new List<ColumnProcessInfo>();
    }

    class StudyType
    {
        public string Name;
        public string DisplayName;
        public List<SupportedMapping> SupportedMappings = new List<SupportedMapping>();
    }
}
