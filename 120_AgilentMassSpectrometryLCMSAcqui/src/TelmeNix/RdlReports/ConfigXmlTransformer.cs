/*
 * Flattens one device's setpoint XML into rows of the SectionInfo table of a new AcqMethodReport,
 * driven by a mapping DataSet read from a file named after the module's setpoint IMO type ID. The
 * mapping holds Parameter, Section and TableInfo rows, each with an XPath, an optional display
 * name and a ShowAlways flag, and rows are linked to their parents through ParentId and
 * ParentTable columns. ProcessXmlCore loads the mapping and sets the module identity fields. It
 * then emits the root parameters, sections and tables, and drains a FIFO queue of child items so
 * that descendants follow breadth-first. Per-call state lives in fields that are set at the start
 * and nulled at the end. NodeInfo pairs a mapping row with its matched XML node and lazily derives
 * the report ID, display name and section type, where names and IDs may embed {xpath} macros
 * resolved against that node.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Agilent.Config;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin;
using XmlTransformationException = Agilent.MassSpectrometry.Reporting.XmlTransform.XmlTransformationException;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports
{
    /// <summary>
    /// Implementation of <see cref="DeviceXmlTransformer"/>, that takes care of reading in the device setpoint XML and transforming 
    /// into a format that the RDLReport infrastructure understands. In other words, turn it into a <see cref="DataSet"/> that has <see cref="AcqMethodReport"/> schema.
    /// </summary>
    internal class ConfigXmlTransformer : DeviceXmlTransformer
    {
        /// <summary>
        /// Column names read generically from any mapping DataRow; a table that lacks ParentId or
        /// ParentTable is skipped when searching for children.
        /// </summary>
        private const string c_ParentId = "ParentId";
        private const string c_ParentTable = "ParentTable";
        private const string c_RdlReportId = "RdlReportId";
        private const string c_XPath = "XPath";
        private const string c_DisplayName = "DisplayName";
        private const string c_ShowAlways = "ShowAlways";

        /// <summary>
        /// Section-type values compared case-insensitively with NodeInfo.SubSectionType in
        /// ProcessChildQueue; "Column" is also stamped as the SectionType of every table cell row.
        /// </summary>
        private const string c_Parameter = "Parameter";
        private const string c_Table = "Table";
        private const string c_Section = "Section";
        private const string c_Column = "Column";

        /// <summary>
        /// Per-call state: assigned in ProcessXmlCore before any processing step and set back to
        /// null once the DataSet is built.
        /// </summary>
        private ReportXmlMapping _config;
        private AcqMethodReport _report;
        private XmlDocument _doc;

        /// <summary>
        /// Module identity copied onto every SectionInfo row; SetDeviceInfo fills these before any
        /// row is created.
        /// </summary>
        private string _moduleDisplayName;
        private string _moduleType;
        private string _deviceType;
        /// <summary>
        /// Fallback for the device type when the mapping gives none; the parameterless constructor
        /// leaves it 0, so that fallback becomes "0".
        /// </summary>
        private int _spImoTypeId;


        /// <summary>
        /// FIFO queue of child items found while processing parents; dequeuing in order makes
        /// output breadth-first, so all root rows precede any child rows.
        /// </summary>
        private Queue<NodeInfo> _childQueue;

        public ConfigXmlTransformer()
        {
        }

        public ConfigXmlTransformer(int spImoTypeId)
        {
            _spImoTypeId = spImoTypeId;
        }
        /// <summary>
        /// Builds the report in fixed steps: validate the device, load the mapping, set identity,
        /// emit roots, then drain the child queue.
        /// </summary>
        protected override DataSet ProcessXmlCore(XmlDocument documentToProcess)
        {
            // Load the mapping definitions. In an SCIC environment, these reside in another XML, which are named after the Setpoint imo type.
            _config = new ReportXmlMapping();

            // The helper is initialized before DeviceInfo.DeviceID is queried through it.
            ConfigHelper ch = new ConfigHelper();
            ch.InitializeInstrumentConfig();

            // Devices for which IsRCConfigDevice is true are rejected before any mapping file is
            // touched.
            if (ch.IsRCConfigDevice(DeviceInfo.DeviceID))
            {
                throw new XmlTransformationException("ConfigXmlTransformer does not support RC device XML transformation.");
            }
            // The as-cast yields null when the returned module type does not implement the
            // expected interface; that case is traced and thrown.
            var moduleType = ch.GetModuleType(DeviceInfo.DeviceID) as IVoySCICModuleType;
            if (moduleType == null)
            {
                TraceMe.TracePrint(TraceMe.LVL_ERROR, "ProcessXmlCore", "ConfigXmlTransformer.ProcessXmlCore: #ERROR Failed to obtain SCIC device module type from ConfigHelper (InstrConfigRW).");
                throw new XmlTransformationException("Failed to obtain SCIC device module type from ConfigHelper (InstrConfigRW).");
            }

            // The mapping file name is the setpoint type ID plus ".xml", e.g. an ID of 42 gives
            // "42.xml".
            var configXmlFileName = moduleType.SetpointIMOTypeID + ".xml";

            //Get the config xml path
            string configXmlPath = ConfigurationSettings.AppSettings["RdlReportConfigXmlFolderPath"];
            // The folder from the app setting goes through PathResolver before it is combined with
            // the file name.
            configXmlPath = PathResolver.ResolvePath("MassHunterPathResolver", configXmlPath);

            var configFilePath = Path.Combine
                (
                    configXmlPath, configXmlFileName
                );
            
            // Fills the Parameter, Section, TableInfo, ColumnInfo, DeviceInfo and KeyInfo tables
            // used below.
            _config.ReadXml(configFilePath);

            //Create the DataSet here itself...
            AcqMethodReport dataSet = new AcqMethodReport();

            _doc = documentToProcess;
            _report = dataSet;
            _childQueue = new Queue<NodeInfo>();

            // Must run before any Add* method, since those copy _deviceType, _moduleType and
            // _moduleDisplayName into each row.
            SetDeviceInfo();

            //Let's start processing...
            ProcessRootParameterNodes();
            // Root passes run in this order, so root parameter rows precede root section rows,
            // which precede root table rows.
            ProcessParentSectionNodes();
            // Root tables are handled last among roots; their instances' children join the same
            // queue as those of parameters and sections.
            ProcessParentTableNodes();

            //Process child nodes, if any...
            ProcessChildQueue();

            // The result is held in the local dataSet, so clearing the fields does not affect what
            // is returned.
            _report = null;
            _doc = null;
            _config = null;
            _childQueue = null;

            return dataSet;
        }

        /// <summary>
        /// Only the first DeviceInfo row is used. With no row at all, the type ID fills all three
        /// fields, e.g. 1234 gives "1234" for device type, module type and display name.
        /// </summary>
        void SetDeviceInfo()
        {
            if (_config.DeviceInfo.Rows.Count < 1)
            {
                _deviceType = _spImoTypeId.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _moduleDisplayName = _deviceType;
                _moduleType = _deviceType;
                return;
            }

            ReportXmlMapping.DeviceInfoRow mapping = _config.DeviceInfo[0];

            XmlNode currentNode = null;
            // Device type comes from the text of the DeviceTypeXPath node, else from the type ID.
            if (mapping.IsDeviceTypeXPathNull() || string.IsNullOrEmpty(mapping.DeviceTypeXPath))
            {
                _deviceType = _spImoTypeId.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                currentNode = _doc.SelectSingleNode(mapping.DeviceTypeXPath);
                _deviceType = currentNode.InnerText;
            }

            // Display name precedence: literal DisplayName, then text of the DisplayNameXPath
            // node, then the device type.
            if (mapping.IsDisplayNameNull() || string.IsNullOrEmpty(mapping.DisplayName))
            {
                if (mapping.IsDisplayNameXPathNull() || string.IsNullOrEmpty(mapping.DisplayNameXPath))
                {
                    _moduleDisplayName = _deviceType;
                }
                else
                {
                    // The name is taken from the DisplayNameXPath node; "#ERROR" is shown when
                    // that XPath matches nothing.
                    currentNode = _doc.SelectSingleNode(mapping.DisplayNameXPath);
                    _moduleDisplayName = currentNode != null
                                             ? currentNode.InnerText
                                             : "#ERROR";
                }
            }
            else
            {
                _moduleDisplayName = mapping.DisplayName;
            }


            // Module type comes from the text of the ModuleTypeXPath node, else it equals the
            // device type.
            if (mapping.IsModuleTypeXPathNull() || string.IsNullOrEmpty(mapping.ModuleTypeXPath))
            {
                _moduleType = _deviceType;
                return;
            }

            currentNode = _doc.SelectSingleNode(mapping.ModuleTypeXPath);
            _moduleType = currentNode.InnerText;
        }

        /// <summary>
        /// Root parameters are looked up by XPath against the whole document. Children are queued
        /// even when AddParameterNode skipped the row; with a null node only ShowAlways children
        /// get queued, and they get null nodes.
        /// </summary>
        void ProcessRootParameterNodes()
        {
            /*
                * Find all rows in Parameter table whose ParentId column is DBNull
                * These will be the root parameter nodes. Process those...
                */
            foreach (ReportXmlMapping.ParameterRow parameterRow in _config.Parameter.Where(r => r.IsParentIdNull()))
            {
                XmlNode node = _doc.SelectSingleNode(parameterRow.XPath);

                NodeInfo nodeInfo = new NodeInfo(parameterRow, node);
                AddParameterNode(nodeInfo);
                //Now, let's see if this parameter has child nodes. If so -enqueue them for processing...
                AddChildsToProcessingQueue(nodeInfo);
            }
        }

        /// <summary>
        /// Adds one SectionInfo row for a parameter, with its Value set to the node's inner text. A
        /// missing node is emitted only when ShowAlways is true, and then its Value is empty.
        /// </summary>
        private void AddParameterNode(NodeInfo nodeDetail)
        {
            XmlNode node = nodeDetail.Node;
            ReportXmlMapping.ParameterRow rootParameterRow = nodeDetail.Row as ReportXmlMapping.ParameterRow;

            /*
                     * Supress this node output to report, given the user wants to
                     * ShowAlways, even if node is null.
                     */
            if (node == null)
            {
                if (rootParameterRow.IsShowAlwaysNull() || !rootParameterRow.ShowAlways)
                {
                    return;
                }
            }

            AcqMethodReport.SectionInfoRow row = _report.SectionInfo.NewSectionInfoRow();
            row.ModuleDisplayName = _moduleDisplayName;
            row.ModuleType = _moduleType;
            row.DeviceType = _deviceType;
            row.ID = nodeDetail.RdlReportId;

            // The raw DisplayName column is used here, so {xpath} macros are not resolved for
            // parameters; with no name, the report ID doubles as the name.
            if (rootParameterRow.IsDisplayNameNull() || string.IsNullOrEmpty(rootParameterRow.DisplayName))
            {
                row.Name = row.ID;
            }
            else
            {
                row.Name = rootParameterRow.DisplayName;
            }

            row.Value = node != null ? node.InnerText : string.Empty;
            // DeviceInfo.Ordinal, from the base class, orders this device's rows among others in
            // the report.
            row.Ordinal = DeviceInfo.Ordinal;
            row.SectionType = nodeDetail.SubSectionType;

            // Root parameters have no ParentInfo and keep empty parent columns; queued children
            // get their parent's ID, name and type.
            PopulateParentInfo(nodeDetail, row);

            _report.SectionInfo.AddSectionInfoRow(row);
        }

        /// <summary>
        /// Root tables select every matching instance. The first instance becomes the NodeInfo's
        /// node, so ID and name macros resolve against it, while the full list drives the cell
        /// rows.
        /// </summary>
        void ProcessParentTableNodes()
        {
            /*
             * Find all rows in TableInfo table whose ParentId column is DBNull
             * These will be the root parameter nodes. Process those...
             */
            foreach (ReportXmlMapping.TableInfoRow tableRow in _config.TableInfo.Where(r => r.IsParentIdNull()))
            {
                XmlNodeList eachTableInstance = _doc.SelectNodes(tableRow.XPath);
                XmlNode node = eachTableInstance != null && eachTableInstance.Count > 0
                                  ? eachTableInstance[0]
                                  : null;

                NodeInfo nodeInfo =
                    new NodeInfo(tableRow, node)
                    {
                        ChildNodes = eachTableInstance
                    };
                AddTable(nodeInfo);
                if (eachTableInstance != null && eachTableInstance.Count > 0)
                {
                    foreach (XmlNode tableNode in eachTableInstance)
                    {
                        // Each instance gets its own NodeInfo carrying the table's ID, so child
                        // mappings are searched relative to that instance while the children stay
                        // parented under the same table ID.
                        NodeInfo tableInstanceInfo = new NodeInfo(tableRow, tableNode, nodeInfo.RdlReportId);
                        AddChildsToProcessingQueue(tableInstanceInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Emits one header row for the table and then one "Column" row per shown cell of each
        /// instance. E.g. 2 instances and 3 columns, with one cell missing in the second instance
        /// and not ShowAlways, give 1 + 3 + 2 = 6 rows.
        /// </summary>
        private void AddTable(NodeInfo nodeDetail)
        {
            XmlNodeList eachTableInstance = nodeDetail.ChildNodes;
            ReportXmlMapping.TableInfoRow tableRow = nodeDetail.Row as ReportXmlMapping.TableInfoRow;

            // With no instances, nothing is emitted unless ShowAlways is true; then only the
            // header row is written, because of the early return below.
            if (eachTableInstance == null || eachTableInstance.Count < 1)
            {
                if (tableRow.IsShowAlwaysNull() || !tableRow.ShowAlways)
                {
                    return;
                }
            }

            // The ID and name are computed once from the first instance and become ParentID and
            // ParentName of every cell row.
            string tableSectorId = nodeDetail.RdlReportId;
            string parentTName = nodeDetail.DisplayName;
            // Starts at -1 so that the first instance's cells get RowIndex 0, the second's 1, and
            // so on.
            long rowIndex = -1;
            AcqMethodReport.SectionInfoRow parentTableRow = _report.SectionInfo.NewSectionInfoRow();
            parentTableRow.ModuleDisplayName = _moduleDisplayName;
            parentTableRow.ID = tableSectorId;
            parentTableRow.Name = nodeDetail.DisplayName;
            parentTableRow.Ordinal = DeviceInfo.Ordinal;
            parentTableRow.DeviceType = _deviceType;
            parentTableRow.ModuleType = _moduleType;
            parentTableRow.SectionType = nodeDetail.SubSectionType;

            PopulateParentInfo(nodeDetail, parentTableRow);

            _report.SectionInfo.AddSectionInfoRow(parentTableRow);

            if (eachTableInstance == null || eachTableInstance.Count < 1)
            {
                return;
            }

            foreach (XmlNode tableXmlNode in eachTableInstance)
            {
                ++rowIndex;
                // Columns are ordered by VisibleIndex with unset indices last (int.MaxValue);
                // OrderBy is stable, so ties keep mapping order.
                var columns = tableRow.GetColumnInfoRows().OrderBy(r => r.IsVisibleIndexNull() ? int.MaxValue : r.VisibleIndex);
                int visibleColumnCount = -1; //For tracing purposes..
                 /*
                     * Find all columns that need to be displayed for a table
                     */
                foreach (ReportXmlMapping.ColumnInfoRow columnInfoRow in columns)
                {
                    /*
                     * Check if data is missing (null value). If so, skip it...
                     */
                    XmlNode columnXmlNode = tableXmlNode.SelectSingleNode(columnInfoRow.ColumnXPath);
                    // A cell is dropped only when its node is missing and ShowAlways is not true;
                    // a shown missing cell gets an empty value.
                    bool show = !columnInfoRow.IsShowAlwaysNull() && columnInfoRow.ShowAlways;
                    if( columnXmlNode == null && !show)
                    {
                        continue;
                    }
                    ++visibleColumnCount;
                    AcqMethodReport.SectionInfoRow xmlSectorRow = _report.SectionInfo.NewSectionInfoRow();
                    xmlSectorRow.ModuleDisplayName = _moduleDisplayName;

                    // The cell ID is the matched element's local name, or the column XPath itself
                    // when nothing matched.
                    xmlSectorRow.ID = columnXmlNode != null ? columnXmlNode.LocalName : columnInfoRow.ColumnXPath;

                    var displayName = columnInfoRow.IsDisplayNameNull() ? null : columnInfoRow.DisplayName;
                    // Name precedence: DisplayName with macros resolved against the cell node,
                    // then the node's local name, then the column XPath.
                    displayName = string.IsNullOrEmpty(displayName) ? columnXmlNode != null ? columnXmlNode.LocalName : columnInfoRow.ColumnXPath : ResolveNodeText(displayName, columnXmlNode);
                    xmlSectorRow.Name = displayName;
                    // Only the first direct text child is taken, so text from nested elements is
                    // not appended; InnerText, which joins all descendant text, is used only when
                    // there is no such child.
                    XmlNode columnNodeChild = columnXmlNode != null ? columnXmlNode.OfType<XmlNode>().FirstOrDefault(c => c.NodeType == XmlNodeType.Text) : null;
                    string value;
                    if (columnNodeChild != null)
                    {
                        value = columnNodeChild.InnerText;
                    }
                    else
                    { 
                        value = columnXmlNode != null ? columnXmlNode.InnerText : string.Empty;
                    }
                    
                    // When HasValueKeyString is set, the raw value and the name of the column
                    // row's table are looked up in KeyInfo. A hit replaces the value with the
                    // mapped one, and a miss passes the raw value through.
                    if( !columnInfoRow.IsHasValueKeyStringNull())
                    {
                        ReportXmlMapping.KeyInfoRow firstOrDefault = null;
                        firstOrDefault = _config.KeyInfo.FindByKeyStringParentTable(value, columnInfoRow.Table.TableName);
                        if( firstOrDefault != null)
                        {
                            xmlSectorRow.Value = firstOrDefault.Value;
                        }
                        else
                        {
                            xmlSectorRow.Value = value;
                        }
                    }
                    else
                    {
                        xmlSectorRow.Value = value;
                    }
                    xmlSectorRow.Ordinal = DeviceInfo.Ordinal;
                    xmlSectorRow.DeviceType = _deviceType;
                    xmlSectorRow.ModuleType = _moduleType;

                    xmlSectorRow.ParentName = parentTName;
                    xmlSectorRow.ParentID = tableSectorId;
                    xmlSectorRow.ParentType = nodeDetail.SubSectionType;

                    xmlSectorRow.SectionType = c_Column;
                    xmlSectorRow.RowIndex = rowIndex;
                    
                    // Alignments are copied only when set; otherwise the row keeps whatever the
                    // report schema defaults to.
                    if( !string.IsNullOrEmpty(columnInfoRow.TitleAlignment))
                    {
                        xmlSectorRow.NameAlignment = columnInfoRow.TitleAlignment;
                    }

                    if (!string.IsNullOrEmpty(columnInfoRow.ValueAlignment))
                    {
                        xmlSectorRow.ValueAlignment = columnInfoRow.ValueAlignment;
                    }

                    _report.SectionInfo.AddSectionInfoRow(xmlSectorRow);
                }
            }
        }

        /// <summary>
        /// Root sections are resolved against the whole document; unlike parameters, their children
        /// are queued only if the section row was actually added.
        /// </summary>
        void ProcessParentSectionNodes()
        {
            /*
                * Find all rows in SectionInfo table whose ParentId column is DBNull
                * These will be the root Section nodes. Process those...
                */
            foreach (ReportXmlMapping.SectionRow sectionRow in _config.Section.Where(r => r.IsParentIdNull()))
            {
                XmlNode node = _doc.SelectSingleNode(sectionRow.XPath);

                NodeInfo nodeInfo = new NodeInfo(sectionRow, node);
                if (AddSectionNode(nodeInfo))
                {
                    //Now, let's see if this section has child nodes. If so -enqueue them for processing...
                    AddChildsToProcessingQueue(nodeInfo);
                }
            }
        }

        /// <summary>
        /// Returns whether a row was added, which callers use to decide whether to descend. Section
        /// rows carry a name but no Value, and the name comes from the macro-resolved
        /// NodeInfo.DisplayName.
        /// </summary>
        private bool AddSectionNode(NodeInfo nodeDetail)
        {
            XmlNode node = nodeDetail.Node;
            ReportXmlMapping.SectionRow sectionRow = nodeDetail.Row as ReportXmlMapping.SectionRow;

            /*
                    * Supress this node output to report, given the user wants to
                    * ShowAlways, even if node is null.
                    */
            if (node == null)
            {
                if (sectionRow.IsShowAlwaysNull() || !sectionRow.ShowAlways)
                {
                    return false;
                }
            }

            AcqMethodReport.SectionInfoRow row = _report.SectionInfo.NewSectionInfoRow();
            row.ModuleDisplayName = _moduleDisplayName;
            row.ModuleType = _moduleType;
            row.DeviceType = _deviceType;
            row.ID = nodeDetail.RdlReportId;

            /*
                     * If DisplayName is not supplied, then let's just use the XML node local name,
                     * other wise the XPath...
                     */
            string displayName = string.IsNullOrEmpty(nodeDetail.DisplayName)
                                   ? (node != null ? node.LocalName : sectionRow.XPath)
                                   : ResolveNodeText(nodeDetail.DisplayName, node);
            row.Name = displayName;
            row.Ordinal = DeviceInfo.Ordinal;

            PopulateParentInfo(nodeDetail, row);

            row.SectionType = nodeDetail.SubSectionType;

            _report.SectionInfo.AddSectionInfoRow(row);

            return true;
        }

        /// <summary>
        /// Parent columns are copied from the parent NodeInfo's cached ID, display name and section
        /// type; root items leave them unset.
        /// </summary>
        private void PopulateParentInfo(NodeInfo nodeDetail, AcqMethodReport.SectionInfoRow row)
        {
            NodeInfo parentInfo = nodeDetail.ParentInfo;
            if (parentInfo == null)
            {
                return;
            }

            row.ParentID = nodeDetail.ParentInfo.RdlReportId;
            row.ParentName = nodeDetail.ParentInfo.DisplayName;
            row.ParentType = nodeDetail.ParentInfo.SubSectionType;
        }

        /// <summary>
        /// Searches every mapping table that has ParentId and ParentTable columns for rows pointing
        /// at this parent. Each such row's XPath is evaluated relative to the parent node, and a
        /// match or a ShowAlways row is queued.
        /// </summary>
        void AddChildsToProcessingQueue(NodeInfo parentInfo)
        {
            DataRow parentRow = parentInfo.Row;
            XmlNode parentNode = parentInfo.Node;

            // Matched against the parent's "<TableName>Id" value. For table instances this is the
            // TableInfo row's ID, shared by every instance, so each instance finds the same child
            // rows but resolves them against its own node.
            int parentId = parentInfo.DataSetId;
            // ParentTable is compared case-insensitively with this name, e.g. "TableInfo" for
            // children of a table.
            string parentTableName = parentRow.Table.TableName;

            /*
                 * Scan through the DataTables, to figure out if there are any rows with the current DataRow as parent.
                 * If so, get the XmlNode and enqueue it...
                 */
            var children =
                _config.Tables.OfType<DataTable>().Where(
                    tbl => tbl.Columns[c_ParentId] != null && tbl.Columns[c_ParentTable] != null).SelectMany(
                        tbl => tbl.Rows.OfType<DataRow>(), (tbl, drChild) => new { tbl, drChild }).Select(
                        c => new { c.drChild, IsInvalid = c.drChild.IsNull(c_ParentId) || c.drChild.IsNull(c_ParentTable) })
                        .Where(c => !c.IsInvalid &&
                            parentId == (int)c.drChild[c_ParentId] && string.Equals(parentTableName, c.drChild[c_ParentTable] as string, StringComparison.OrdinalIgnoreCase)
                        );
            foreach (var child in children.Where(c=>!c.IsInvalid).Select(c => c.drChild))
            {
                string childXPath = child[c_XPath] as string;
                // Child mapping rows without an XPath are ignored entirely, even if ShowAlways is
                // set.
                if (string.IsNullOrEmpty(childXPath))
                {
                    continue;
                }
                // A null parent node (a parent shown only through ShowAlways) yields no matches,
                // so only ShowAlways children are queued.
                XmlNodeList childNodes = parentNode != null ? parentNode.SelectNodes(childXPath) : null;
                if ((childNodes != null) && (childNodes.Count > 0))
                {
                    // Every match is kept in ChildNodes: table children become one instance per
                    // match, while parameter and section children use only the first match.
                    NodeInfo childInfo = new NodeInfo(child, childNodes[0], parentInfo)
                                             {
                                                 ChildNodes = childNodes
                                             };
                    _childQueue.Enqueue(childInfo);
                }
                else
                {
                    /*
                     * Given the XML node does not exist in document, let's report None if the user has asked for
                     * top show it all the time.
                     */
                    if (!child.IsNull(c_ShowAlways) && (bool)child[c_ShowAlways])
                    {
                        NodeInfo childInfo = new NodeInfo(child, null, parentInfo)
                                                 {
                                                     ChildNodes = childNodes
                                                 };
                        _childQueue.Enqueue(childInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Processing an item can enqueue more, so the loop runs until the whole mapping hierarchy
        /// is exhausted. Items whose type is not Parameter, Table or Section are dequeued and
        /// produce nothing.
        /// </summary>
        void ProcessChildQueue()
        {
            while (_childQueue.Count > 0)
            {
                NodeInfo currentInfo = _childQueue.Dequeue();

                if (string.Equals(currentInfo.SubSectionType, c_Parameter, StringComparison.OrdinalIgnoreCase))
                {
                    AddParameterNode(currentInfo);
                }
                else if (string.Equals(currentInfo.SubSectionType, c_Table, StringComparison.OrdinalIgnoreCase))
                {
                    // As with root tables, each instance queues its own children under the table's
                    // ID after the header and cells are written.
                    AddTable(currentInfo);
                    XmlNodeList eachTableInstance = currentInfo.ChildNodes;
                    if (eachTableInstance != null && eachTableInstance.Count > 0)
                    {
                        foreach (XmlNode columnNode in eachTableInstance)
                        {
                            NodeInfo columnInfo = new NodeInfo(currentInfo.Row, columnNode, currentInfo.RdlReportId);
                            AddChildsToProcessingQueue(columnInfo);
                        }
                    }
                }
                else if (string.Equals(currentInfo.SubSectionType, c_Section, StringComparison.OrdinalIgnoreCase))
                {
                    // Descends only when the section row was added, which matches the root section
                    // pass.
                    if (AddSectionNode(currentInfo))
                    {
                        AddChildsToProcessingQueue(currentInfo);
                    }
                }
            }
        }

        private string GetTraceDeviceText()
        {
            return " Device# '" + DeviceInfo.DeviceID + "', ";
        }

        /// <summary>
        /// Replaces each {xpath} macro in the input with the inner text of the node it selects
        /// relative to node; unmatched XPaths, or a null node, give an empty string. E.g. "Pump
        /// {Name}", where the node's Name child reads "A", becomes "Pump A".
        /// </summary>
        static string ResolveNodeText(string input, XmlNode node)
        {
            string output = input;

            // A macro is a brace-enclosed run of word characters, dots, slashes, parentheses,
            // pipes, colons, asterisks, digits, equals signs, hyphens and square brackets.
            Regex macroRegex = new Regex(@"{([\w|\.|/|\(|\||:)]|\*|\d|=|-|\[|\])+}", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            Match match = macroRegex.Match(input);

            while (match != null && match.Success)
            {
                // Strips the braces, so "{Name}" gives the XPath "Name".
                var trimmed = match.Value.Substring(1, match.Value.Length - 2);

                string replacement;
                if (node != null)
                {
                    XmlNode selectedNode = node.SelectSingleNode(trimmed);
                    replacement = selectedNode != null ? selectedNode.InnerText : string.Empty;
                }
                else
                {
                    replacement = string.Empty;
                }

                output = Replace(output, replacement, match);
                // After each replacement the output is scanned again from its start, so each pass
                // replaces the leftmost remaining macro.
                match = macroRegex.Match(output);
            }

            return output;
        }

        /// <summary>
        /// Splices the replacement over the matched span. E.g. input "ab{x}cd" with match Index 2
        /// and Length 3 gives prev "ab" and after "cd", so a replacement "Z" yields "abZcd".
        /// </summary>
        static string Replace(string input, string replacement, Match match)
        {
            string prev = match.Index == 0 ? string.Empty : input.Substring(0, (match.Index));
            string after = input.Length == (match.Index + match.Length) ? string.Empty : input.Substring(match.Index + match.Length, input.Length - (match.Length + match.Index));

            string output = (string.IsNullOrEmpty(prev) ? string.Empty : prev)
                            + replacement
                            + (string.IsNullOrEmpty(after) ? string.Empty : after);

            return output;
        }

        #region Nested type: NodeInfo

        /// <summary>
        /// Pairs one mapping DataRow with its matched XML node and an optional parent. Properties
        /// derive values from the row on first use and cache them, but an empty result is not
        /// cached and is derived again on the next access.
        /// </summary>
        class NodeInfo
        {
            /// <summary>
            /// Holds every node matched by the item's XPath; table processing iterates it, and it
            /// stays null for root parameters and sections and for unmatched ShowAlways children.
            /// </summary>
            public XmlNodeList ChildNodes;
            private string _rdlReportId;
            private string _displayName;
            private DataRow _row;
            private XmlNode _node;

            private string _sectionType;
            private string _subSectionType;

            private NodeInfo _parentInfo;

            public NodeInfo(DataRow row, XmlNode node)
                : this(row, node, (NodeInfo)null)
            {
            }

            /// <summary>
            /// Used for table instances: the table's already-computed ID overrides derivation from
            /// the row, and no parent is recorded.
            /// </summary>
            public NodeInfo(DataRow row, XmlNode node, string rdlReportID)
                : this(row, node, (NodeInfo)null, rdlReportID)
            {
                _rdlReportId = rdlReportID;
            }

            public NodeInfo(DataRow row, XmlNode node, NodeInfo parentInfo)
                : this(row, node, parentInfo, (string)null)
            {
            }

            /// <summary>
            /// int.MinValue marks the ID as not yet read from the row.
            /// </summary>
            private int _dataSetId = int.MinValue;
            public NodeInfo(DataRow row, XmlNode node, NodeInfo parentInfo, string rdlReportId)
            {
                // The row is required because every derived property reads from it.
                if (row == null)
                {
                    throw new ArgumentNullException("row");
                }

                _row = row;
                _node = node;
                _parentInfo = parentInfo;
                _rdlReportId = rdlReportId;
            }

            public DataRow Row
            {
                get
                {
                    return _row;
                }
            }

            public XmlNode Node
            {
                get
                {
                    return _node;
                }
            }

            /// <summary>
            /// ID precedence: the explicit ID, then the RdlReportId column with macros resolved,
            /// then the node's local name, then the row's XPath.
            /// </summary>
            public string RdlReportId
            {
                get
                {
                    if (!string.IsNullOrEmpty(_rdlReportId))
                    {
                        return _rdlReportId;
                    }

                    // The as-cast turns DBNull into null, so an unset column falls through to the
                    // later options.
                    string rdlReportId = _row[c_RdlReportId] as string;

                    if (!string.IsNullOrEmpty(rdlReportId))
                    {
                        rdlReportId = ResolveNodeText(rdlReportId, Node);
                    }

                    if (string.IsNullOrEmpty(rdlReportId))
                    {
                        /*
                         * Still no luck, let's use XmlNode.LocalName or XmlMapping.XPath as last options
                         */
                        if (Node != null)
                        {
                            rdlReportId = Node.LocalName;
                        }
                        else
                        {
                            rdlReportId = _row[c_XPath] as string;
                        }
                    }

                    _rdlReportId = rdlReportId;

                    return _rdlReportId;
                }
            }

            /// <summary>
            /// Reads the column named after the row's table plus "Id"; e.g. a row of the "Section"
            /// table reads "SectionId".
            /// </summary>
            public int DataSetId
            {
                get{
                    if (_dataSetId != Int32.MinValue)
                    {
                        return _dataSetId;
                    }
                    if (_row != null)
                    {
                        var idColumn = _row.Table.TableName + "Id";

                        _dataSetId = (int)_row[idColumn];
                    }

                    return _dataSetId;
                }
            }

            public String TableName
            {
                get { return _row.Table.TableName;}
            }

            /// <summary>
            /// The DisplayName column with macros resolved against Node, or an empty string, which
            /// callers replace with a node local name, an XPath or the ID.
            /// </summary>
            public string DisplayName
            {
                get
                {
                    if (!string.IsNullOrEmpty(_displayName))
                    {
                        return _displayName;
                    }

                    _displayName = _row.IsNull(c_DisplayName) ? null : _row[c_DisplayName] as string;

                    /*
                     * If defined, let's replace any {xpaths} by actual value.
                     */
                    if (!string.IsNullOrEmpty(_displayName))
                    {
                        _displayName = ResolveNodeText(_displayName, Node);
                    }

                    //If still not found, let's set it to string empty. Caller will set appropriately based on the Node.
                    if (string.IsNullOrEmpty(_displayName))
                    {
                        _displayName = string.Empty;
                    }

                    return _displayName;
                }

            }

            public NodeInfo ParentInfo
            {
                get
                {
                    return _parentInfo;
                }
            }

            /// <summary>
            /// A row from the TableInfo table maps to "Table"; any other table's name is used as
            /// is, e.g. "Parameter" or "Section", which ProcessChildQueue dispatches on.
            /// </summary>
            public string SubSectionType
            {
                get
                {

                    if (!string.IsNullOrEmpty(_subSectionType))
                    {
                        return _subSectionType;
                    }

                    string tableName = TableName;

                    if (string.Equals("TableInfo", tableName, StringComparison.OrdinalIgnoreCase))
                    {
                        _subSectionType = c_Table;
                    }
                    else
                    {
                        _subSectionType = tableName;
                    }

                    return _subSectionType;
                }
            }

            /// <summary>
            /// E.g. "Parameter: {Flow}" for a parameter whose report ID is Flow.
            /// </summary>
            public override string ToString()
            {
                return SubSectionType + ": {" + RdlReportId + "}";
            }
        }

        #endregion
    }
}
