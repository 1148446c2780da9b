/*
 * Reads and writes the mapping files that pair input columns with target columns and translate
 * imported data strings, and keeps what it loads in two lists. A caller sets the application mode,
 * file format, separator and skip count, then calls LoadMapFile. For Worklist that goes to the CSV
 * or XML parser by format, and for DDS and OptimizerAutomation it always goes to the XML parser.
 * The Get methods then hand out array copies of the lists. Saving builds a new XML document from
 * arrays the caller passes in, plus the stored skip count and comment character.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Xsl;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition;
using System.Globalization;
using Agilent.MSAcquisition.MapFileGenerator.Properties;
using TraceMe = Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe;

namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// This class is used to read the map file one of the
    /// 1) Worklist map file or
    /// 2) DDS map file 
    /// </summary>
    class TallalorMapFileRW : ITallalorMapFileRW
    {
        #region Private Variables
        /// <summary>
        /// Both values are shared by the reader and writer properties. A loaded Settings element or
        /// [Comment] section overwrites them, and SaveColumnMappings writes them out.
        /// </summary>
        string m_CommentChar;
        int m_SkipNLines;
        /// <summary>
        /// Read only by LoadStandardColumnMappings, so it picks CSV or XML parsing just for the
        /// Worklist mode.
        /// </summary>
        FileFormat m_FileFormat;
        MapApplication m_MapApplication;
        /// <summary>
        /// Used only to split CSV lines. If it is never set it stays '\0', and Split then leaves a
        /// normal line as one token.
        /// </summary>
        char m_Separator;
        /// <summary>
        /// Filled by the load methods and read by the Get methods. Loading appends without
        /// clearing, so a second load on the same instance adds to the entries already held.
        /// </summary>
        List<ITallalorColumnMapEntry> m_ColumnsMap = new List<ITallalorColumnMapEntry>();
        List<ITallalorDataValueMapEntry> m_DataValueMap = new List<ITallalorDataValueMapEntry>();        
        #endregion

        #region Constructor
        public TallalorMapFileRW()
        {
            TraceMe.Entry(1, "TallalorMapFileRW::TallalorMapFileRW()");

            TraceMe.Exit(1, "TallalorMapFileRW::TallalorMapFileRW()");
        }
        #endregion

        #region ITallalorMapFileReader
        string ITallalorMapFileReader.CommentCharacter
        {
            get
            {
                TraceMe.Entry(1, "TallalorMapFileRW::get_CommentCharacter()");
                TraceMe.Exit(1, "TallalorMapFileRW::get_CommentCharacter()");

                return m_CommentChar; 
            }
            set
            {
                TraceMe.Entry(1, "TallalorMapFileRW::set_CommentCharacter()");
                
                m_CommentChar = value;
                
                TraceMe.Exit(1, "TallalorMapFileRW::set_CommentCharacter()");
            }
        }

        int ITallalorMapFileReader.SkipNLines
        {
            get 
            {
                TraceMe.Entry(1, "TallalorMapFileRW::get_SkipNLines()");
                TraceMe.Exit(1, "TallalorMapFileRW::get_SkipNLines()");

                return m_SkipNLines; 
            }
            set
            {
                TraceMe.Entry(1, "TallalorMapFileRW::set_SkipNLines()");

                m_SkipNLines = value;

                TraceMe.Exit(1, "TallalorMapFileRW::set_SkipNLines()");
            }
        }

        /// <summary>
        /// Set-only, and read at load time, so it has to be set before LoadMapFile.
        /// </summary>
        FileFormat ITallalorMapFileReader.FileFormat
        {
            set
            {
                TraceMe.Entry(1, "TallalorMapFileRW::set_FileFormat()");
                m_FileFormat = value;
                TraceMe.Exit(1, "TallalorMapFileRW::set_FileFormat()");
            }
        }

        MapApplication ITallalorMapFileReader.MapFileGeneratorFormat
        {
            set
            {
                TraceMe.Entry(1, "TallalorMapFileRW::set_MapFileGeneratorFormat()");
                m_MapApplication = value;
                TraceMe.Exit(1, "TallalorMapFileRW::set_MapFileGeneratorFormat()");
            }
        }

        char ITallalorMapFileReader.Separator
        {
            set
            {
                TraceMe.Entry(1, "TallalorMapFileRW::set_Separator()");

                m_Separator = value;

                TraceMe.Exit(1, "TallalorMapFileRW::set_Separator()");
            }
        }

        /// <summary>
        /// This method will load the map file and will create the internal cache to get
        /// the data mapped.
        /// </summary>
        bool ITallalorMapFileReader.LoadMapFile(string filePath)
        {
            TraceMe.Entry(1, "TallalorMapFileRW::LoadMapFile()");

            try
            {
                bool bRetVal = false;
                // Example: Worklist with FileFormat.CSV reaches LoadMappingsFromCSV, while DDS
                // with FileFormat.CSV still reaches LoadMappingsFromXml, because
                // LoadADMEColumnMappings does not look at the format.
                switch (m_MapApplication)
                {
                    case MapApplication.Worklist:
                        bRetVal = LoadStandardColumnMappings(filePath);
                        break;
                    case MapApplication.DDS:
                    case MapApplication.OptimizerAutomation:
                        bRetVal = LoadADMEColumnMappings(filePath);
                        break;
                    default:
                        // Any mode other than the three listed ends here. The catch below traces
                        // the exception and rethrows it.
                        throw new Exception(Resources.IDS_INVALID_MAP_APP_MODE);
                }

                return bRetVal;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "LoadMapFile", ex.Message);
                // A bare throw keeps the original exception and stack trace, and the finally block
                // still writes the exit trace.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "TallalorMapFileRW::LoadMapFile()");
            }
        }

        void ITallalorMapFileReader.GetDataValueMappings(out ITallalorDataValueMapEntry[] dataValueMap)
        {
            TraceMe.Entry(1, "TallalorMapFileRW::GetDataValueMappings()");
            // Assigned before the try so the out parameter is set on every path. Callers get null,
            // not an empty array, when nothing is loaded.
            dataValueMap = null;
            try
            {
                if (m_DataValueMap.Count <= 0)
                {
                    return;
                }
                else
                {
                    // ToArray returns a new array, so callers cannot change the list itself, but
                    // the entries in it are the same objects the list holds.
                    dataValueMap = m_DataValueMap.ToArray();
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "GetDataValueMappings", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "TallalorMapFileRW::GetDataValueMappings()");
            }
        }

        void ITallalorMapFileReader.GetColumnMappings(out ITallalorColumnMapEntry[] columnMap)
        {
            TraceMe.Entry(1, "TallalorMapFileRW::GetColumnMappings()");
            try
            {
                // As in GetDataValueMappings, null rather than an empty array means no column
                // mappings are loaded.
                columnMap = null;
                if (m_ColumnsMap.Count <= 0)
                {
                    return;
                }
                else
                {
                    columnMap = m_ColumnsMap.ToArray();
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "GetColumnMappings", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "TallalorMapFileRW::GetColumnMappings()");
            }
        }
        #endregion

        #region ITallalorMapFileWriter


        /// <summary>
        /// The writer-side setters write the same fields as the reader-side ones.
        /// SaveColumnMappings reads m_CommentChar and m_SkipNLines when it writes Settings.
        /// </summary>
        string ITallalorMapFileWriter.CommentCharacter
        {
            set
            {
                TraceMe.Entry(1, "TallalorMapFileRW::set_CommentCharacter()");

                m_CommentChar = value;

                TraceMe.Exit(1, "TallalorMapFileRW::set_CommentCharacter()");
            }
        }

        int ITallalorMapFileWriter.SkipNLines
        {
            set
            {
                TraceMe.Entry(1, "TallalorMapFileRW::set_SkipNLines()");

                m_SkipNLines = value;

                TraceMe.Exit(1, "TallalorMapFileRW::set_SkipNLines()");
            }
        }

        FileFormat ITallalorMapFileWriter.FileFormat
        {
            set
            {
                TraceMe.Entry(1, "TallalorMapFileRW::set_FileFormat()");
                m_FileFormat = value;
                TraceMe.Exit(1, "TallalorMapFileRW::set_FileFormat()");
            }
        }

        /// <summary>
        /// Sets the same field as the reader's MapFileGeneratorFormat. SaveColumnMappings never
        /// reads it.
        /// </summary>
        MapApplication ITallalorMapFileWriter.MapFileGenerator
        {
            set
            {
                TraceMe.Entry(1, "TallalorMapFileRW::set_MapFileGenerator()");
                m_MapApplication = value;
                TraceMe.Exit(1, "TallalorMapFileRW::set_MapFileGenerator()");
            }
        }

        void ITallalorMapFileWriter.SaveColumnMappings(string filePath, ITallalorColumnMapEntry[] columnMap, ITallalorDataValueMapEntry[] dataValueMap)
        {
            TraceMe.Entry(1, "TallalorMapFileRW::SaveColumnMappings()");
            try
            {
                XmlDocument xDoc = new XmlDocument();
                // The skeleton sets the layout that LoadMappingsFromXml expects: a Settings
                // element, then SampleList and Compound sections, each with ColumnMappings and
                // DataValueMappings containers.
                xDoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + 
                    "<MapInfo>"+
                    "<Settings></Settings>" +
                    "<SampleList><ColumnMappings></ColumnMappings><DataValueMappings></DataValueMappings></SampleList>" +
                    "<Compound><ColumnMappings></ColumnMappings><DataValueMappings></DataValueMappings></Compound>" +
                    "</MapInfo>");

                XmlNode xSampleListColMaps = xDoc.SelectSingleNode("//MapInfo/SampleList/ColumnMappings");
                XmlNode xSampleListDataValueMaps = xDoc.SelectSingleNode("//MapInfo/SampleList/DataValueMappings");

                XmlNode xCompoundListColMaps = xDoc.SelectSingleNode("//MapInfo/Compound/ColumnMappings");
                XmlNode xCompoundListDataValueMaps = xDoc.SelectSingleNode("//MapInfo/Compound/DataValueMappings");

                XmlNode xSettings = xDoc.SelectSingleNode("//MapInfo/Settings");
                // Settings come from instance state, not from the arrays. The skip count is
                // written as text, so 2 becomes "2", followed by the comment character.
                XmlNode xSetting = xDoc.CreateNode(XmlNodeType.Element, "First_lines_as_comment", null);
                xSetting.InnerText = m_SkipNLines.ToString();
                xSettings.AppendChild(xSetting);

                xSetting = xDoc.CreateNode(XmlNodeType.Element, "Character_to_mark_as_comment", null);
                xSetting.InnerText = m_CommentChar;
                xSettings.AppendChild(xSetting);

                // Null arrays are allowed and leave the matching containers empty.
                if (columnMap != null)
                {
                    foreach (ITallalorColumnMapEntry cMap in columnMap)
                    {
                        XmlNode xcolMap = null;

                        // The category string picks the section: "SampleList" goes under
                        // SampleList and "CompoundList" under Compound. Any other value, empty or
                        // null included, falls to default.
                        switch (cMap.MapCategory)
                        {
                            case "SampleList":
                                xcolMap = GetColumnMappingNode(xDoc, cMap);
                                xSampleListColMaps.AppendChild(xcolMap);
                                break;

                            case "CompoundList":
                                xcolMap = GetColumnMappingNode(xDoc, cMap);
                                xCompoundListColMaps.AppendChild(xcolMap);
                                break;

                            default:
                                // This throw happens before Save, so no file is written when any
                                // entry has an unsupported category.
                                throw new InvalidDataException(Resources.IDS_MAP_CATEGORY_NOT_SUPPORTED);
                        }
                    }
                }

                if (dataValueMap != null)
                {
                    foreach (ITallalorDataValueMapEntry dMap in dataValueMap)
                    {
                        XmlNode xDataValueMap = null;

                        switch (dMap.MapCategory)
                        {
                            case "SampleList":
                                xDataValueMap = GetDataValueMappingNode(xDoc, dMap);
                                xSampleListDataValueMaps.AppendChild(xDataValueMap);
                                break;

                            case "CompoundList":
                                xDataValueMap = GetDataValueMappingNode(xDoc, dMap);
                                xCompoundListDataValueMaps.AppendChild(xDataValueMap);
                                break;

                            default:
                                throw new InvalidDataException(Resources.IDS_MAP_CATEGORY_NOT_SUPPORTED);
                        }
                    }
                }

                // Reached only after every entry has been placed. XmlDocument.Save overwrites any
                // existing file at filePath.
                xDoc.Save(filePath);            
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "SaveColumnMappings", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "TallalorMapFileRW::SaveColumnMappings()");
            }
        }

        #endregion

        #region Private functions
        private bool LoadADMEColumnMappings(string filePath)
        {
            TraceMe.Entry(3, "TallalorMapFileRW::LoadADMEColumnMappings()");
            try
            {
                // This wrapper adds its own trace level and hands the whole load to the XML
                // parser.
                return LoadMappingsFromXml(filePath);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "LoadADMEColumnMappings", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "TallalorMapFileRW::LoadADMEColumnMappings()");
            }
        }

        private bool LoadMappingsFromXml(string filePath)
        {
            TraceMe.Entry(5, "TallalorMapFileRW::LoadMappingsFromXml()");
            
            try
            {
                XmlDocument xDoc = new XmlDocument();
                // With a null resolver, the document fetches no external resources, such as a
                // referenced DTD, while loading.
                xDoc.XmlResolver = null;
                xDoc.Load(filePath);

                // The // form finds MapInfo at any depth. If it is absent, xMapInfo is null and
                // ChildNodes throws NullReferenceException, which the catch below reports as
                // invalid map data.
                XmlNode xMapInfo = xDoc.SelectSingleNode("//MapInfo");

                foreach (XmlNode xNode in xMapInfo.ChildNodes)
                {
                    // The category comes from the enclosing section, not from the MapCategory
                    // element that the save writes. So Compound yields "CompoundList", and any
                    // other child name leaves the category empty while its mappings are still
                    // read.
                    string strMapCategory = string.Empty;

                    if (xNode.LocalName.Equals("SampleList"))
                    {
                        strMapCategory = "SampleList";
                    }
                    if (xNode.LocalName.Equals("Compound"))
                    {
                        strMapCategory = "CompoundList";
                    }

                    if (xNode.LocalName.Equals("Settings"))
                    {
                        // TryParse sets m_SkipNLines to 0 when the text does not parse. A missing
                        // child element raises NullReferenceException instead.
                        int.TryParse(xNode.SelectSingleNode("First_lines_as_comment").InnerText, out m_SkipNLines);
                        m_CommentChar = xNode.SelectSingleNode("Character_to_mark_as_comment").InnerText;
                    }
                    else
                    {
                        // Every child element read below is required. One missing element makes
                        // SelectSingleNode return null and InnerText throw, which fails the whole
                        // load, and entries added before the failure stay in the lists.
                        XmlNodeList xColMappingNodeList = xNode.SelectNodes("ColumnMappings/ColumnMapping");
                        foreach (XmlNode xColMapNode in xColMappingNodeList)
                        {
                            ITallalorColumnMapEntry colMap = new ColumnMapEntry();

                            colMap.Worksheet = xColMapNode.SelectSingleNode("Worksheet").InnerText;
                            colMap.InputColumn = xColMapNode.SelectSingleNode("InputColumn").InnerText;
                            colMap.MapColumnName = xColMapNode.SelectSingleNode("MapColumnName").InnerText;
                            colMap.MapColumnDisplayName = xColMapNode.SelectSingleNode("MapColumnDisplayName").InnerText;
                            colMap.MapCategory = strMapCategory;
                            colMap.MapColumnDataType = xColMapNode.SelectSingleNode("MapColumnDataType").InnerText;
                            colMap.MapColumnUnits = xColMapNode.SelectSingleNode("MapColumnUnits").InnerText;
                            colMap.MapColumnFieldType = xColMapNode.SelectSingleNode("MapColumnFieldType").InnerText;
                            colMap.MapColumnDefaultValue = xColMapNode.SelectSingleNode("MapColumnDefaultValue").InnerText;
                            m_ColumnsMap.Add(colMap);
                        }

                        XmlNodeList xDataValueMapNodeList = xNode.SelectNodes("DataValueMappings/DataValueMapping");
                        foreach (XmlNode xDataMapNode in xDataValueMapNodeList)
                        {
                            ITallalorDataValueMapEntry dataMap = new DataValueMapEntry();
                            dataMap.MapCategory = strMapCategory;
                            dataMap.InputColumn = xDataMapNode.SelectSingleNode("InputColumn").InnerText;
                            dataMap.ImportDataString = xDataMapNode.SelectSingleNode("ImportDataString").InnerText;
                            dataMap.MapTo = xDataMapNode.SelectSingleNode("MapTo").InnerText;
                            m_DataValueMap.Add(dataMap);
                        }
                    }
                }
                return true;
            }
            catch (NullReferenceException e)
            {
                TraceMe.TracePrint(5, "LoadMappingsFromXml", e.Message);
                // Here a NullReferenceException means a required element or MapInfo was absent,
                // and it is reported as ApplicationException.
                throw new ApplicationException(Resources.IDS_STR_INVALID_MAP_DATA);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(5, "LoadMappingsFromXml", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "TallalorMapFileRW::LoadMappingsFromXml()");
            }
        }

        private bool LoadStandardColumnMappings(string filePath)
        {
            TraceMe.Entry(3, "TallalorMapFileRW::LoadStandardColumnMappings()");
            try
            {
                bool retValue = true;

                switch (m_FileFormat)
                {
                    case FileFormat.CSV:
                        retValue = LoadMappingsFromCSV(filePath);
                        break;

                    case FileFormat.XML:
                        retValue = LoadMappingsFromXml(filePath);
                        break;

                    // Format values other than CSV and XML load nothing and still return true.
                    default:
                        
                        break;
                }

                return retValue;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "LoadStandardColumnMappings", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "TallalorMapFileRW::LoadStandardColumnMappings()");
            }
        }

        private bool LoadMappingsFromCSV(string filePath)
        {
            TraceMe.Entry(5, "TallalorMapFileRW::LoadMappingsFromCSV()");
            try
            {
                StreamReader reader = null;
                string currentLine = null;
                string[] parameterArray = null;
                string strFirstToken = null;
                string currentMap = string.Empty;
                int lineNumber = 0;

                using (reader = new StreamReader(filePath))
                {
                    // Peek returns -1 only at end of stream, so the loop also reads a last line
                    // that has no trailing newline.
                    while (reader.Peek() != -1)
                    {
                        currentLine = reader.ReadLine();
                        lineNumber++;

                        if (lineNumber <= m_SkipNLines)
                        {
                            // Skip the line
                        }
                        else if (currentLine.StartsWith("//"))
                        {
                            // skip
                        }
                        else
                        {
                            // Lines starting with "//" were skipped above. Split never returns
                            // null and always gives at least one token, so an empty line yields
                            // one empty token, which is ignored below.
                            parameterArray = currentLine.Split(m_Separator);
                           
                            if (parameterArray != null && parameterArray.Length > 0)
                            {
                                strFirstToken = parameterArray[0];

                                if (!String.IsNullOrEmpty(strFirstToken))
                                {
                                    // A header has to be the first token; for example "[DataValue
                                    // Mapping],," switches the section. Headers match exactly and
                                    // are case-sensitive, and any other first token is taken as
                                    // data for the current section.
                                    switch (strFirstToken)
                                    {
                                        case "[Static Mapping]":
                                            currentMap = "[Static Mapping]";
                                            break;
                                        case "[Dynamic Mapping]":
                                            currentMap = "[Dynamic Mapping]";
                                            break;
                                        case "[DataValue Mapping]":
                                            currentMap = "[DataValue Mapping]";
                                            break;
                                        case "[Comment]":
                                            currentMap = "[Comment]";
                                            break;
                                        default:
                                            // Data that comes before any header arrives here with
                                            // an empty currentMap, which ParseCurrentMap rejects.
                                            ParseCurrentMap(ref parameterArray, strFirstToken, currentMap);
                                            break;
                                    }
                                }                           

                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(5, "LoadMappingsFromCSV", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "TallalorMapFileRW::LoadMappingsFromCSV()");
            }
        }

        private void ParseCurrentMap(ref string[] arrLineTokens, string strFirstToken, string currentMap)
        {                     
            TraceMe.Entry(7, "TallalorMapFileRW::ParseCurrentMap()");
            try
            {
                // Static and dynamic sections are parsed the same way. The array is passed by ref
                // but is never reassigned here.
                switch (currentMap)
                {
                    case "[Static Mapping]":
                        AddColumnMapEntryToList(arrLineTokens);
                        break;
                    case "[Dynamic Mapping]":
                        AddColumnMapEntryToList(arrLineTokens);
                        break;
                    case "[DataValue Mapping]":
                        // Needs at least two tokens: for "Yes,1", ImportDataString is "Yes" and
                        // MapTo is "1". The category and input column stay empty, so these CSV
                        // entries belong to no section.
                        ITallalorDataValueMapEntry dataMapEntry = new DataValueMapEntry();

                        dataMapEntry.MapCategory = string.Empty;
                        dataMapEntry.InputColumn = string.Empty;
                        dataMapEntry.ImportDataString = arrLineTokens[0];
                        dataMapEntry.MapTo = arrLineTokens[1];

                        m_DataValueMap.Add(dataMapEntry);
                        break;
                    case "[Comment]":
                        // Keys match ignoring case, and any other key in this section is ignored.
                        // Both keys need a second token, or indexing throws.
                        if (strFirstToken.Equals("First_lines_as_comment", StringComparison.OrdinalIgnoreCase))
                        {
                            // Parsed with the invariant culture and NumberStyles.Any. A value that
                            // does not parse sets m_SkipNLines to 0.
                            int.TryParse(arrLineTokens[1], NumberStyles.Any, CultureInfo.InvariantCulture, out m_SkipNLines);
                        }

                        if (strFirstToken.Equals("Character_to_mark_as_comment", StringComparison.OrdinalIgnoreCase))
                        {
                            m_CommentChar = arrLineTokens[1].Trim();
                        }
                        break;
                    default:
                        // Reached when data appears before any section header.
                        throw new InvalidDataException(Resources.IDS_STR_INVALID_MAP_DATA);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(7, "ParseCurrentMap", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, "TallalorMapFileRW::ParseCurrentMap()");
            }
        }

        private void AddColumnMapEntryToList(string[] arrLineTokens)
        {
            TraceMe.Entry(9, "TallalorMapFileRW::AddColumnMapEntryToList()");
            try
            {
                // Needs at least five tokens, in this order: input column, field type, default
                // value, data type, display name. Fewer tokens raise IndexOutOfRangeException,
                // which is traced and rethrown, and tokens past the fifth are ignored.
                ITallalorColumnMapEntry colMapEntry = new ColumnMapEntry();

                colMapEntry.Worksheet = "<CSV>";
                // Example: "Vial,SamplePos,,,Position" gives InputColumn "Vial",
                // MapColumnFieldType and MapColumnName both "SamplePos", a default value left
                // null, data type "8" and display name "Position".
                colMapEntry.InputColumn = arrLineTokens[0];
                colMapEntry.MapColumnFieldType = arrLineTokens[1];
                if (!string.IsNullOrEmpty(arrLineTokens[2]))
                {
                    colMapEntry.MapColumnDefaultValue = arrLineTokens[2];
                }

                if (!string.IsNullOrEmpty(arrLineTokens[4]))
                {
                    colMapEntry.MapColumnDisplayName = arrLineTokens[4];
                }

                colMapEntry.MapColumnUnits = string.Empty;

                // An empty data type token falls back to "8".
                if (string.IsNullOrEmpty(arrLineTokens[3]))
                {
                    colMapEntry.MapColumnDataType = "8";
                }
                else
                {
                    colMapEntry.MapColumnDataType = arrLineTokens[3];
                }

                colMapEntry.MapCategory = "SampleList"; // CSV files only affects Sample List.
                colMapEntry.MapColumnName = arrLineTokens[1];

                m_ColumnsMap.Add(colMapEntry);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(9, "AddColumnMapEntryToList", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(9, "TallalorMapFileRW::AddColumnMapEntryToList()");
            }
        }

        #region SAVE Functions

        private XmlNode GetDataValueMappingNode(XmlDocument xDoc, ITallalorDataValueMapEntry dataMapEntry)
        {
            TraceMe.Entry(3, "TallalorMapFileRW::GetDataValueMappingNode()");
            try
            {
                // The children go in a fixed order, but the loader finds them by name. It ignores
                // the MapCategory child and takes the category from the enclosing section.
                XmlNode node = xDoc.CreateNode(XmlNodeType.Element, "DataValueMapping", null);
                XmlNode tempNode = xDoc.CreateNode(XmlNodeType.Element, "MapCategory", null);
                tempNode.InnerText = dataMapEntry.MapCategory;
                node.AppendChild(tempNode);

                tempNode = xDoc.CreateNode(XmlNodeType.Element, "InputColumn", null);
                tempNode.InnerText = dataMapEntry.InputColumn;
                node.AppendChild(tempNode);

                tempNode = xDoc.CreateNode(XmlNodeType.Element, "ImportDataString", null);
                tempNode.InnerText = dataMapEntry.ImportDataString;
                node.AppendChild(tempNode);

                tempNode = xDoc.CreateNode(XmlNodeType.Element, "MapTo", null);
                tempNode.InnerText = dataMapEntry.MapTo;
                node.AppendChild(tempNode);

                return node;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "GetDataValueMappingNode", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "TallalorMapFileRW::GetDataValueMappingNode()");
            }
        }

        private XmlNode GetColumnMappingNode(XmlDocument xDoc, ITallalorColumnMapEntry colMapEntry)
        {
            TraceMe.Entry(3, "TallalorMapFileRW::GetColumnMappingNode()");
            try
            {
                // Each of these eight children is required when LoadMappingsFromXml reads the file
                // back. No MapCategory is written because the enclosing section already carries
                // it.
                XmlNode node = xDoc.CreateNode(XmlNodeType.Element, "ColumnMapping", null);

                XmlNode tempNode = xDoc.CreateNode(XmlNodeType.Element, "Worksheet", null);
                tempNode.InnerText = colMapEntry.Worksheet;
                node.AppendChild(tempNode);

                tempNode = xDoc.CreateNode(XmlNodeType.Element, "InputColumn", null);
                tempNode.InnerText = colMapEntry.InputColumn;
                node.AppendChild(tempNode);

                tempNode = xDoc.CreateNode(XmlNodeType.Element, "MapColumnName", null);
                tempNode.InnerText = colMapEntry.MapColumnName;
                node.AppendChild(tempNode);

                tempNode = xDoc.CreateNode(XmlNodeType.Element, "MapColumnDisplayName", null);
                tempNode.InnerText = colMapEntry.MapColumnDisplayName;
                node.AppendChild(tempNode);

                tempNode = xDoc.CreateNode(XmlNodeType.Element, "MapColumnDataType", null);
                tempNode.InnerText = colMapEntry.MapColumnDataType;
                node.AppendChild(tempNode);

                tempNode = xDoc.CreateNode(XmlNodeType.Element, "MapColumnUnits", null);
                tempNode.InnerText = colMapEntry.MapColumnUnits;
                node.AppendChild(tempNode);

                tempNode = xDoc.CreateNode(XmlNodeType.Element, "MapColumnFieldType", null);
                tempNode.InnerText = colMapEntry.MapColumnFieldType;
                node.AppendChild(tempNode);

                tempNode = xDoc.CreateNode(XmlNodeType.Element, "MapColumnDefaultValue", null);
                tempNode.InnerText = colMapEntry.MapColumnDefaultValue;
                node.AppendChild(tempNode);

                return node;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "GetColumnMappingNode", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "TallalorMapFileRW::GetColumnMappingNode()");
            }
        }

        #endregion SAVE Functions
        #endregion
    }
}
