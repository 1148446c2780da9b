/*
 * Builds a flat report DataSet of section rows from an XML document, driven by a configuration
 * DataSet read from an XML file whose rows give XPaths for parameters, repeaters, sections, tables
 * and table columns. ProcessXmlCore first emits rows for the top-level configuration entries, each
 * matched against the document. It then drains a breadth-first queue: AddChildsToProcessingQueue
 * enqueues child entries found under each emitted node, and ProcessChildQueue dispatches them by
 * kind. Configuration text may hold brace tokens, which NodeInfo.ResolveNodeText replaces with
 * node text, XPath results or key lookups. The configuration, document, report and queue live in
 * instance fields for one run and are cleared at its end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.Reporting.Properties;
using System.Text.RegularExpressions;

namespace Agilent.MassSpectrometry.Reporting.XmlTransform
{
    /// <summary>
    /// Used to transform device or Acq XML to rdl format.
    /// </summary>
    [ComVisible(true),
    ComSourceInterfaces(typeof (IRdlXmlTransformer)),
    ClassInterface(ClassInterfaceType.None),
    Guid("063F9C31-F257-410f-89F4-34086CDD8494")]
    public class RdlConfigXmlTransformer : IRdlXmlTransformer
    {
        /// <summary>
        /// Column names read from configuration rows by name, plus the section type strings that
        /// ProcessChildQueue compares against SubSectionType.
        /// </summary>
        private const string c_ParentId="ParentId";
        private const string c_ParentTable = "ParentTable"; 
        private const string c_RdlReportId="RdlReportId";
        private const string c_XPath="XPath";
        private const string c_DisplayName="DisplayName";
        private const string c_ShowAlways = "ShowAlways";
        private const string c_Repeater = "Repeater";
        private const string c_Parameter = "Parameter";
        private const string c_Table = "Table"; 
        private const string c_Section = "Section";
        private const string c_Column = "Column"; 
        /// <summary>
        /// Prefixes inside a token, written as {EXP} or {KEY}, that make ResolveNodeText evaluate
        /// an XPath expression or look up a key instead of selecting a node.
        /// </summary>
        private const string c_Exp = "EXP";
        private const string c_Key = "KEY";
        /// <summary>
        /// Matches one token: an opening brace, an optional {EXP} or {KEY} prefix, then one or more
        /// characters from the listed set, then a closing brace. The set holds word characters,
        /// dots, slashes, parentheses, pipes, colons, spaces, quotes, backslashes, commas, plus,
        /// asterisk, digits, equals, minus and square brackets. A braced text holding any other
        /// character, such as @, is not matched.
        /// </summary>
        private Regex _rxExpressionSearcher =
            new Regex(@"(?i-msnx)\{((\{EXP\})|(\{KEY\})){0,1}([\w|\.|/|\(|\|:| |'|'|\\|""|,|+)]|\*|\d|=|-|\[|\])+\}",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Configuration for the current run, built in ProcessXmlCore from the typed schema merged
        /// with the file's rows; null between runs.
        /// </summary>
        private ReportXmlConfig _config;
        /// <summary>
        /// Report being filled by the Add methods during a run; ProcessXmlCore returns it and then
        /// drops this reference.
        /// </summary>
        private DSRdlReport _report;
        /// <summary>
        /// Source document for the current run; top-level XPaths are evaluated against it, while
        /// child XPaths are evaluated against their parent's node.
        /// </summary>
        private XmlDocument _doc;
        /// <summary>
        /// Created on first use by the XsltContext property and kept for the instance's lifetime,
        /// unlike the per-run fields.
        /// </summary>
        private XsltContext _xsltContext;

        /// <summary>
        /// Set by PopulateFilePaths or ProcessAndCreateDataSet; ProcessXmlCore opens the
        /// configuration file from _configXmlPath, so that path must be set before it runs.
        /// </summary>
        private string _tempFolderPath;
        private string _outputXmlPath;
        private string _configXmlPath;

        /// <summary>
        /// Breadth-first work list of child entries, filled by AddChildsToProcessingQueue and
        /// drained by ProcessChildQueue, which can add more entries while draining.
        /// </summary>
        private Queue<NodeInfo> _childQueue;
        /// <summary>
        /// Scratch list reused by PopulateRepeaterInfo; it is cleared on every call, so its
        /// contents only hold during that call.
        /// </summary>
        List<NodeInfo> _currentRepeaterNodesCache;
        /// <summary>
        /// Normalises cell text for columns that name a DataType.
        /// </summary>
        private TypeConverter _valueConverter = new TypeConverter();
        public RdlConfigXmlTransformer()
        {
        }

        /// <summary>
        /// Merges the configuration file into a freshly initialised typed schema.
        /// MissingSchemaAction.Ignore drops any table or column that the schema does not define.
        /// The top-level entries are then emitted in a fixed order (parameters, repeaters,
        /// sections, tables), so their rows come before every queued child row. The per-run fields
        /// are set first because every Add method reads them, and they are cleared once the queue
        /// is empty.
        /// </summary>
        protected virtual DataSet ProcessXmlCore(XmlDocument documentToProcess)
        {
            _config = new ReportXmlConfig();
            _config.Init();

            DataSet configDS = new DataSet();
             // The file is opened read-only with shared read access; InferSchema builds tables
             // from element names so that Merge can match them to the typed tables by name.
             using (FileStream fileStream = new FileStream(_configXmlPath,FileMode.Open, FileAccess.Read, FileShare.Read))
             {
                 configDS.ReadXml(fileStream, XmlReadMode.InferSchema);
             }

            _config.Merge(configDS, false, MissingSchemaAction.Ignore);

            DSRdlReport retVal = new DSRdlReport();
            {
                _doc = documentToProcess;
                _report = retVal;
                _childQueue = new Queue<NodeInfo>();

                // Top-level entries are those with a null ParentId; these calls also queue the
                // children of the nodes they matched, which ProcessChildQueue then handles.
                ProcessRootParameterNodes();
                ProcessRootRepeaterNodes();
                ProcessParentSectionNodes();
                ProcessParentTableNodes();

                ProcessChildQueue();

                // _currentRepeaterNodesCache and _xsltContext are not reset here and carry over to
                // the next run on this instance.
                _report = null;
                _doc = null;
                _config = null;
                _childQueue = null;

                return retVal;
            }
        }

        /// <summary>
        /// A top-level repeater's XPath may match several nodes, and each match becomes its own
        /// section row and its own parent for queued children, so child content repeats once per
        /// match. A repeater whose XPath matches nothing adds no row here, even with ShowAlways
        /// set, because the loop body never runs.
        /// </summary>
        private void ProcessRootRepeaterNodes()
        {
            foreach (ReportXmlConfig.RepeaterRow rm in _config.Repeater.Where(r => r.IsParentIdNull()))
            {
                XmlNodeList nodes = _doc.SelectNodes(rm.XPath);
                foreach (XmlNode node in nodes)
                {
                    NodeInfo info = new RepeaterNodeInfo(this, rm, node);
                    AddRepeaterNode(info);
                    AddChildsToProcessingQueue(info);
                }
            }
        }  

        /// <summary>
        /// Emits one header row for a repeater match and returns whether it did; ProcessChildQueue
        /// queues the repeater's children only on true. A missing node is skipped unless ShowAlways
        /// is true. Unlike parameter rows, no value or unit is set, and NameAlignment is copied
        /// even when empty.
        /// </summary>
        private bool AddRepeaterNode(NodeInfo nodeDetail)
        {
            XmlNode node = nodeDetail.Node;
            ReportXmlConfig.RepeaterRow row = nodeDetail.Row as ReportXmlConfig.RepeaterRow;
            NodeInfo parentInfo = nodeDetail.ParentInfo;
            if (node == null)
            {
                if (row.IsShowAlwaysNull() || (row.ShowAlways== false))
                {
                    return false;
                }
            }
            DSRdlReport.SectionInfoRow rdlRow = _report.SectionInfo.NewSectionInfoRow();
            PopulateRepeaterInfo(nodeDetail, rdlRow);

            rdlRow.ID = nodeDetail.RdlReportId;
            rdlRow.Name = nodeDetail.DisplayName;
            rdlRow.SectionType = nodeDetail.SubSectionType;
            rdlRow.NameAlignment = row.TitleAlignment;
            // VisibleOrder is left unset when the configuration has none, so the report column
            // keeps its default.
            if (!row.IsVisibleOrderNull())
            {
                rdlRow.VisibleOrder = row.VisibleOrder;
            }
            PopulateParentInfo(nodeDetail, rdlRow);

            _report.SectionInfo.AddSectionInfoRow(rdlRow);
            return true;
        }  

       /// <summary>
       /// Walks the ParentInfo chain upward from the given entry, keeping only entries whose row is
       /// a repeater row (the entry itself included) and inserting each at the front, so the list
       /// ends outermost first. Example: root repeater R1, section S under it, repeater R2 under S,
       /// parameter P under R2; for P the list is R1, R2, so RepeaterId1 gets R1's report ID and
       /// RepeaterId2 gets R2's.
       /// </summary>
       private void PopulateRepeaterInfo(NodeInfo nodeDetail, DSRdlReport.SectionInfoRow sectionRow)
       {
           //Populate repeater info
           NodeInfo tempNodeInfo = nodeDetail;
           if (tempNodeInfo == null)
           {
               return;
           }

           // Created lazily on the first call and kept for reuse across calls and runs.
           if (this._currentRepeaterNodesCache == null)
           {
               this._currentRepeaterNodesCache = new List<NodeInfo>();
           }
           this._currentRepeaterNodesCache.Clear();

           while (tempNodeInfo != null)
           {
               if ((tempNodeInfo.Row as ReportXmlConfig.RepeaterRow) == null)
               {
                   tempNodeInfo = tempNodeInfo.ParentInfo;
                   continue;
               }
               this._currentRepeaterNodesCache.Insert(0, tempNodeInfo);
               tempNodeInfo = tempNodeInfo.ParentInfo;
           }
           Int32 nIndex = 1;
           // Position in the list decides the target column: the outermost repeater always goes to
           // RepeaterId1.
           foreach (NodeInfo currNode in this._currentRepeaterNodesCache)
           {
               ReportXmlConfig.RepeaterRow repRow = currNode.Row as ReportXmlConfig.RepeaterRow;
               switch(nIndex)
               {
                   case 1:
                       sectionRow.RepeaterId1 = currNode.RdlReportId;
                       break;
                   case 2:
                       sectionRow.RepeaterId2 = currNode.RdlReportId;
                       break;
                   case 3:
                       sectionRow.RepeaterId3 = currNode.RdlReportId;
                       break;
                   case 4:
                       sectionRow.RepeaterId4 = currNode.RdlReportId;
                       break;
                   // Levels beyond four add string columns named with invariant digits, e.g.
                   // RepeaterId5, to the report's SectionInfo table itself, so the column persists
                   // for later rows of the same report.
                   default:
                       string columnId = "RepeaterId" + nIndex.ToString(CultureInfo.InvariantCulture);
                       if (!sectionRow.Table.Columns.Contains(columnId))
                       {
                           sectionRow.Table.Columns.Add(columnId, typeof (String));
                       }
                       sectionRow[columnId] = currNode.RdlReportId;
                       break;
               }// switch - case
               nIndex++;
           }// foreach
       }  

        
        /// <summary>
        /// Each top-level parameter uses only the first node its XPath matches. Its children are
        /// queued even when AddParameterNode skips the row because the node is missing; in that
        /// case AddChildsToProcessingQueue has no parent node to search and queues only ShowAlways
        /// children.
        /// </summary>
        private void ProcessRootParameterNodes()
        {
            foreach (ReportXmlConfig.ParameterRow pRow in _config.Parameter.Where(r => r.IsParentIdNull()))
            {
                XmlNode node = _doc.SelectSingleNode(pRow.XPath);
                NodeInfo currInfo = new ParameterNodeInfo(this, pRow, node);
                AddParameterNode(currInfo);
                AddChildsToProcessingQueue(currInfo);
            }
        }  

        /// <summary>
        /// Emits one name/value row. The value is StaticValue when present; otherwise it is the
        /// node's inner text with tokens resolved, and a missing node with ShowAlways gives empty
        /// text. When HasValueKeyString is true, the value is mapped through KeyInfo, first by the
        /// exact key (value, table name, parameter ID), then by (value, null, null); if neither row
        /// exists, the value is kept. Example: text "1" with a KeyInfo row keyed ("1", "Parameter",
        /// 7) whose Value is "On" gives "On" for parameter 7.
        /// </summary>
        private void AddParameterNode(NodeInfo nodeDetail)
        {
            XmlNode node = nodeDetail.Node;
            ReportXmlConfig.ParameterRow row = nodeDetail.Row as ReportXmlConfig.ParameterRow;
            NodeInfo parentInfo = nodeDetail.ParentInfo;
            if (node == null)
            {
                if (row.IsShowAlwaysNull() || !row.ShowAlways)
                {
                    return;
                }
            }
            DSRdlReport.SectionInfoRow sectionRow = _report.SectionInfo.NewSectionInfoRow();
            PopulateRepeaterInfo(nodeDetail, sectionRow);

            sectionRow.ID = nodeDetail.RdlReportId;
            sectionRow.Name = row.DisplayName;
            if (!row.IsColumnIndexNull())
            {
                sectionRow.ColumnIndex = row.ColumnIndex;
            }
            if (!row.IsRowIndexNull())
            {
                sectionRow.RowIndex = row.RowIndex;
            }

            string paramValue;
            if (row.StaticValue != null)
            {
                paramValue = row.StaticValue;
            }
            else
            {
                // Because the parent's entry resolves the tokens, {KEY} tokens in a child
                // parameter's text are looked up with the parent's table name and ID.
                paramValue = node != null ? node.InnerText : String.Empty;
                // Tokens in the text are resolved against the node, using the parent's NodeInfo,
                // or the parameter's own for a root parameter, which has no parent.
                paramValue = (parentInfo ?? nodeDetail).ResolveNodeText(paramValue, node);
            }

            // Key mapping runs after token resolution, so it sees the final text.
            if (!row.IsHasValueKeyStringNull() && row.HasValueKeyString)
            {
                Object[] keys = new Object[3] { paramValue, row.Table.TableName, row.ParameterId };
                ReportXmlConfig.KeyInfoRow keyInfoRow = _config.KeyInfo.Rows.Find(keys) as ReportXmlConfig.KeyInfoRow;
                if (keyInfoRow != null)
                {
                    paramValue = keyInfoRow.Value;
                }
                else
                {
                    // With the table name and ID set to null, the lookup finds a general mapping
                    // that is not tied to one configuration entry.
                    keys[1] = keys[2] = null;
                    keyInfoRow = _config.KeyInfo.Rows.Find(keys) as ReportXmlConfig.KeyInfoRow;
                    if (keyInfoRow != null)
                    {
                        paramValue = keyInfoRow.Value;
                    }
                }
            }

            sectionRow.Value = paramValue;

            sectionRow.Unit = row.Unit;
            sectionRow.SectionType = nodeDetail.SubSectionType;
            if (!row.IsVisibleOrderNull())
            {
                sectionRow.VisibleOrder = row.VisibleOrder;
            }
            // Parent columns are filled only for entries that have a ParentInfo; top-level
            // parameters leave them unset.
            PopulateParentInfo(nodeDetail, sectionRow);
            // Alignments are copied only when non-empty, so the report's defaults stay otherwise.
            if (!String.IsNullOrEmpty(row.TitleAlignment))
                sectionRow.NameAlignment = row.TitleAlignment;
            if (!String.IsNullOrEmpty(row.ValueAlignment))
                sectionRow.ValueAlignment = row.ValueAlignment;
            _report.SectionInfo.AddSectionInfoRow(sectionRow);
        }  

        /// <summary>
        /// Every node that the top-level table XPath matches becomes one data row of a single
        /// table. The first match anchors the table entry, and the whole list rides in ChildNodes
        /// for AddTable. Each matched node then gets its own entry that carries the table's report
        /// ID but no ParentInfo, so children found under any row name the table as their parent.
        /// </summary>
        private void ProcessParentTableNodes()
        {
            foreach (ReportXmlConfig.TableInfoRow tableInfoRow in _config.TableInfo.Where(r => r.IsParentIdNull()))
            {
                XmlNodeList nodes = _doc.SelectNodes(tableInfoRow.XPath);
                // An empty match list leaves the table entry without a node; AddTable then emits
                // only a ShowAlways header or nothing.
                XmlNode parentNode = nodes != null && nodes.Count > 0 ? nodes[0] : null;
                NodeInfo currInfo = new TableNodeInfo(this, tableInfoRow, parentNode) { ChildNodes = nodes };
                AddTable(currInfo);

                if (nodes != null && nodes.Count > 0)
                {
                    foreach (XmlNode node in nodes)
                    {
                        NodeInfo childInfo = new TableNodeInfo(this, tableInfoRow, node, currInfo.RdlReportId);
                        AddChildsToProcessingQueue(childInfo);
                    }
                }
            }
        }   

        /// <summary>
        /// Emits a section row for the table, then one Column row per cell. With matched nodes,
        /// each node is one row, and every configured column is evaluated against it in
        /// VisibleIndex order, with unindexed columns last. With no nodes and ShowAlways set, only
        /// the ShowAlways columns are emitted, as one empty row at RowIndex 0 whose IDs are the
        /// column XPaths. With no nodes and no ShowAlways, nothing is emitted.
        /// </summary>
        private void AddTable(NodeInfo nodeDetail)
        {
            XmlNodeList nodes = nodeDetail.ChildNodes;
            ReportXmlConfig.TableInfoRow row = nodeDetail.Row as ReportXmlConfig.TableInfoRow;

            if (nodes == null || nodes.Count < 1)
            {
                if (row.IsShowAlwaysNull() || !row.ShowAlways)
                {
                    return;
                }
            }
            String tableRdlId = nodeDetail.RdlReportId;
            String tableName = nodeDetail.DisplayName;
            // Starts at -1 so that the first data row increments it to 0.
            Int64 rowCounter = -1;

            DSRdlReport.SectionInfoRow sectionRow = _report.SectionInfo.NewSectionInfoRow();
            PopulateRepeaterInfo(nodeDetail, sectionRow);
            sectionRow.ID = tableRdlId;
            sectionRow.Name = nodeDetail.DisplayName;
            sectionRow.SectionType = nodeDetail.SubSectionType;
            PopulateParentInfo(nodeDetail, sectionRow);
            if (!row.IsVisibleOrderNull())
            {
                sectionRow.VisibleOrder = row.VisibleOrder;
            }
            _report.SectionInfo.AddSectionInfoRow(sectionRow);

            if (nodes == null || nodes.Count < 1)
            {
                // The index is incremented before use, so the first header column gets index 0.
                Int32 columnIndex = -1;
                IOrderedEnumerable<ReportXmlConfig.ColumnInfoRow> columnRows =
                    row.GetColumnInfoRows().
                        Where(r => (!r.IsShowAlwaysNull() && r.ShowAlways)).
                        OrderBy(r => (r.IsVisibleIndexNull() ? Int32.MaxValue : r.VisibleIndex));
                foreach (ReportXmlConfig.ColumnInfoRow columnRow in columnRows)
                {
                    columnIndex++;
                    rowCounter = 0;
                    sectionRow = _report.SectionInfo.NewSectionInfoRow();
                    PopulateRepeaterInfo(nodeDetail, sectionRow);
                    // The column's XPath doubles as the cell ID here, because there is no node to
                    // derive one from.
                    string columnRdlId = sectionRow.ID = columnRow.ColumnXPath;
                    string displayName = columnRow.IsDisplayNameNull() ? null : columnRow.DisplayName;
                    // An empty or missing display name falls back to the column XPath.
                    displayName = String.IsNullOrEmpty(displayName) ? columnRow.ColumnXPath : columnRow.DisplayName;
                    string colName = sectionRow.Name = displayName;
                    sectionRow.Value = string.Empty;
                    sectionRow.ParentName = tableName;
                    sectionRow.ParentID = tableRdlId;
                    sectionRow.ParentType = nodeDetail.SubSectionType;
                    sectionRow.SectionType = c_Column;
                    sectionRow.RowIndex = rowCounter;
                    sectionRow.ColumnIndex = columnIndex;
                    if (!String.IsNullOrEmpty(columnRow.TitleAlignment))
                        sectionRow.NameAlignment = columnRow.TitleAlignment;
                    if (!String.IsNullOrEmpty(columnRow.ValueAlignment))
                        sectionRow.ValueAlignment = columnRow.ValueAlignment;
                    _report.SectionInfo.AddSectionInfoRow(sectionRow);
                }
            }
            else
            {
                foreach (XmlNode childNode in nodes)
                {
                    // Nodes 0 to n-1 give RowIndex 0 to n-1.
                    rowCounter++;
                    IOrderedEnumerable<ReportXmlConfig.ColumnInfoRow> columnRows =
                        row.GetColumnInfoRows().OrderBy(r => (r.IsVisibleIndexNull() ? Int32.MaxValue : r.VisibleIndex));
                    // columnIndex advances before the skip checks below, so a skipped cell leaves
                    // a gap. With columns A, B, C in order and B skipped, A gets 0 and C gets 2,
                    // which keeps column positions the same across rows.
                    Int32 columnIndex = -1;
                    foreach (ReportXmlConfig.ColumnInfoRow columnRow in columnRows)
                    {
                        columnIndex++;
                        // It is an expression , e.g. {EXP}[10.0 div columns]
                        XmlNode columnNode = null;
                        // If ColumnXPath contains any token, the whole value is a template
                        // resolved against the row node; otherwise it is a plain XPath relative to
                        // that node.
                        Match expMatch = _rxExpressionSearcher.Match(columnRow.ColumnXPath);
                        bool canShowAlways = !columnRow.IsShowAlwaysNull() && columnRow.ShowAlways;
                        NodeInfo info2;
                        String rtResult2;
                        if (expMatch != null && expMatch.Success)
                        {
                            info2 = new ColumnNodeInfo(this, columnRow, childNode);
                            bool isException = false;
                            // An evaluation error puts the resource error text in the cell instead
                            // of aborting the report, and that cell is kept even when the column
                            // is not ShowAlways.
                            try
                            {
                                rtResult2 = info2.ResolveNodeText(columnRow.ColumnXPath, childNode);
                            }
                            catch (ArgumentException)
                            {
                                rtResult2 = Resources.RDL_ReportXmlTrasform_XPathEvaluationError;
                                isException = true;
                            }
                            catch (XPathException ex)
                            {
                                rtResult2 = Resources.RDL_ReportXmlTrasform_XPathEvaluationError;
                                // Only XPath failures are traced at level 1; argument errors just
                                // show the error text.
                                TraceMe.TracePrint(1, "RdlConfigXmlTransformer.AddTable", "#Exception: " + ex.Message);
                                isException = true;
                            }
                            // An empty result drops the cell unless the column is ShowAlways.
                            if (!isException && String.IsNullOrEmpty(rtResult2) && !canShowAlways)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            columnNode = childNode.SelectSingleNode(columnRow.ColumnXPath);
                            if (columnNode == null && !canShowAlways)
                            {
                                continue;
                            }

                            info2 = new ColumnNodeInfo(this, columnRow, columnNode);
                            // Only the first direct text child is used, so for <V>12<U>mg</U></V>
                            // the cell is "12" rather than the full inner text "12mg". When there
                            // is no direct text child, the full InnerText is used instead.
                            XmlNode textNode = columnNode != null
                                ? columnNode.OfType<XmlNode>().FirstOrDefault(c => c.NodeType == XmlNodeType.Text)
                                : null;
                            if (textNode != null)
                            {
                                rtResult2 = textNode.InnerText;
                            }
                            else
                            {
                                rtResult2 = columnNode != null ? columnNode.InnerText : String.Empty;
                            }
                        }

                        sectionRow = _report.SectionInfo.NewSectionInfoRow();
                        PopulateRepeaterInfo(nodeDetail, sectionRow);
                        sectionRow.ID = info2.RdlReportId;
                        String displayName = info2.DisplayName;
                        sectionRow.Name = displayName;
                        Boolean hasDataTypeInfo = !String.IsNullOrEmpty(columnRow.DataType);
                        // Key mapping applies only when no DataType is set, so a column gets
                        // either a key mapping or a numeric conversion, never both.
                        if (!hasDataTypeInfo && (!columnRow.IsHasValueKeyStringNull()) && columnRow.HasValueKeyString)
                        {
                            Object[] keys = new Object[3] { rtResult2, columnRow.Table.TableName, columnRow.ColumnInfoId };
                            ReportXmlConfig.KeyInfoRow keyInfoRow = _config.KeyInfo.Rows.Find(keys) as ReportXmlConfig.KeyInfoRow;
                            if (keyInfoRow != null)
                            {
                                rtResult2 = keyInfoRow.Value;
                            }
                            else
                            {
                                keys[1] = keys[2] = null;
                                keyInfoRow = _config.KeyInfo.Rows.Find(keys) as ReportXmlConfig.KeyInfoRow;
                                if (keyInfoRow != null)
                                {
                                    rtResult2 = keyInfoRow.Value;
                                }
                            }
                            sectionRow.Value = rtResult2;
                        }
                        else if (hasDataTypeInfo)
                        {
                            // A value that fails to parse, or a DataType missing from the
                            // converter's map, keeps the raw text.
                            bool converted = this._valueConverter.TryConvert(columnRow.DataType, rtResult2, out string convertedStr);
                            if (converted)
                            {
                                sectionRow.Value = convertedStr;
                            }
                            else
                            {
                                sectionRow.Value = rtResult2;
                            }
                        }
                        else
                        {
                            sectionRow.Value = rtResult2;
                        }

                        sectionRow.ParentName = tableName;
                        sectionRow.ParentID = tableRdlId;
                        sectionRow.ParentType = nodeDetail.SubSectionType;
                        sectionRow.SectionType = c_Column;
                        sectionRow.RowIndex = rowCounter;
                        sectionRow.ColumnIndex = columnIndex;
                        if (!String.IsNullOrEmpty(columnRow.TitleAlignment))
                            sectionRow.NameAlignment = columnRow.TitleAlignment;
                        if (!String.IsNullOrEmpty(columnRow.ValueAlignment))
                            sectionRow.ValueAlignment = columnRow.ValueAlignment;
                        _report.SectionInfo.AddSectionInfoRow(sectionRow);
                    }
                }
            }
        }  

        /// <summary>
        /// Each top-level section uses the first match of its XPath. Its children are queued only
        /// if the section row was emitted, so a skipped section hides its whole subtree.
        /// </summary>
        private void ProcessParentSectionNodes()
        {
            foreach (ReportXmlConfig.SectionRow updateRow in _config.Section.Where(r => r.IsParentIdNull()))
            {
                XmlNode node = _doc.SelectSingleNode(updateRow.XPath);
                NodeInfo currInfo = new SectionNodeInfo(this, updateRow, node);
                bool hadAnyColumn = AddSectionNode(currInfo);
                if (hadAnyColumn)
                {
                    AddChildsToProcessingQueue(currInfo);
                }
            }
        }   

        /// <summary>
        /// Emits a header row with ID, name, parent, order and type but no value. It returns false
        /// when the node is missing and ShowAlways is not true, and callers then skip the section's
        /// children.
        /// </summary>
        private bool AddSectionNode(NodeInfo nodeDetail)
        {
            XmlNode node = nodeDetail.Node;
            ReportXmlConfig.SectionRow row = nodeDetail.Row as ReportXmlConfig.SectionRow;
            NodeInfo parentInfo = nodeDetail.ParentInfo;
            
            if (node == null)
            {
                if (row.IsShowAlwaysNull() || !row.ShowAlways)
                {
                    return false;
                }
            }
            DSRdlReport.SectionInfoRow sectionRow = _report.SectionInfo.NewSectionInfoRow();
            PopulateRepeaterInfo(nodeDetail, sectionRow);

            sectionRow.ID = nodeDetail.RdlReportId;
            sectionRow.Name = nodeDetail.DisplayName;
            PopulateParentInfo(nodeDetail, sectionRow);
            if (!row.IsVisibleOrderNull())
            {
                sectionRow.VisibleOrder = row.VisibleOrder;
            }
            sectionRow.SectionType = nodeDetail.SubSectionType;
            _report.SectionInfo.AddSectionInfoRow(sectionRow);
            return true;
        } 

        /// <summary>
        /// Copies the parent entry's report ID, display name and type. These come from the parent's
        /// cached properties, so they match what the parent's own row shows.
        /// </summary>
        private void PopulateParentInfo(NodeInfo nodeDetail, DSRdlReport.SectionInfoRow row)
        {
            NodeInfo info = nodeDetail.ParentInfo;
            if (info == null)
            {
                return;
            }
            row.ParentID = nodeDetail.ParentInfo.RdlReportId;
            row.ParentName = nodeDetail.ParentInfo.DisplayName;
            row.ParentType = nodeDetail.ParentInfo.SubSectionType;
        }
        /// <summary>
        /// Looks in every configuration table that has ParentId, ParentTable and XPath columns for
        /// rows whose ParentId equals the parent's DataSetId and whose ParentTable names the
        /// parent's table, ignoring case. Example: a Parameter row with ParentId 5 and ParentTable
        /// "Section" is a child of the Section row whose SectionId is 5. Each child XPath is
        /// evaluated relative to the parent's node.
        /// </summary>
        private void AddChildsToProcessingQueue(NodeInfo parentInfo)
        {
            DataRow ParentRow = parentInfo.Row;
            XmlNode ParentNode = parentInfo.Node;
            // DataSetId reads the parent row's own key column, e.g. SectionId for a Section row,
            // which child rows reference through ParentId.
            Int32 parentId = parentInfo.DataSetId;
            String parentTableName = ParentRow.Table.TableName;
            var allchildRows =
                from tbl in _config.Tables.OfType<DataTable>()
                where
                    tbl.Columns[c_ParentId] != null &&
                    tbl.Columns[c_ParentTable] != null &&
                    tbl.Columns[c_XPath] != null
                from drChild in tbl.Rows.OfType<DataRow>()
                // check whether it is a valid parent row
                let child = new { Row = drChild, IsInvalid = drChild.IsNull(c_ParentId) || drChild.IsNull(c_ParentTable) }
                where !child.IsInvalid &&
                      //take it if it belongs to the same parent row.
                      parentId == (Int32) drChild[c_ParentId] &&
                      String.Equals(parentTableName, drChild[c_ParentTable] as string, StringComparison.OrdinalIgnoreCase)
                select child;

            foreach (var childInfo in allchildRows)
            {
                if (childInfo.IsInvalid)
                    continue;
                string xpath = childInfo.Row[c_XPath] as string;
                if (String.IsNullOrEmpty(xpath))
                {
                    continue;
                }
                // A null parent node, as for a skipped top-level parameter, yields no matches, so
                // only the ShowAlways branch below can queue anything.
                XmlNodeList childNodes = ParentNode?.SelectNodes(xpath);
                if (childNodes != null && childNodes.Count > 0)
                {
                    ReportXmlConfig.RepeaterRow repeaterRow = childInfo.Row as ReportXmlConfig.RepeaterRow;
                    if (repeaterRow != null)
                    {
                        foreach (XmlNode node in childNodes)
                        {
                            // A repeater child yields one queue entry per matched node, each with
                            // null ChildNodes so that it stands for its own node only.
                            NodeInfo childNodeInfo = new RepeaterNodeInfo(this, repeaterRow, node, parentInfo)
                            {
                                ChildNodes = null
                            };
                            this._childQueue.Enqueue(childNodeInfo);
                        }
                        continue;
                    }
                    if (childInfo.Row is ReportXmlConfig.TableInfoRow)
                    {
                        // Other kinds yield a single entry anchored on the first match, with all
                        // matches in ChildNodes for table handling.
                        NodeInfo childNodeInfo = new TableNodeInfo(this, (ReportXmlConfig.TableInfoRow)childInfo.Row, childNodes[0], parentInfo)
                        {
                            ChildNodes = childNodes
                        };
                        this._childQueue.Enqueue(childNodeInfo);
                    }
                    else if (childInfo.Row is ReportXmlConfig.ParameterRow)
                    {
                        NodeInfo childNodeInfo =
                            new ParameterNodeInfo(this, (ReportXmlConfig.ParameterRow)childInfo.Row, childNodes[0], parentInfo)
                            {
                                ChildNodes = childNodes
                            };
                        this._childQueue.Enqueue(childNodeInfo);
                    }
                    else if (childInfo.Row is ReportXmlConfig.SectionRow)
                    {
                        NodeInfo childNodeInfo = new SectionNodeInfo(this, (ReportXmlConfig.SectionRow)childInfo.Row, childNodes[0], parentInfo)
                        {
                            ChildNodes = childNodes
                        };
                        this._childQueue.Enqueue(childNodeInfo);
                    }
                    else
                    {
                        // Rows from other tables become plain NodeInfo entries whose
                        // SubSectionType is the table name; ProcessChildQueue takes no action for
                        // a type it does not recognise.
                        NodeInfo childNodeInfo = new NodeInfo(this, childInfo.Row, childNodes[0], parentInfo){ChildNodes = childNodes};
                        this._childQueue.Enqueue(childNodeInfo);
                    }
                }
                else if (!childInfo.Row.IsNull(c_ShowAlways) && (bool)childInfo.Row[c_ShowAlways])
                {
                    // With no match, a ShowAlways child is still queued, as a plain NodeInfo
                    // entry, so its row can appear without content.
                    NodeInfo childNodeInfo = new NodeInfo(this, childInfo.Row, childNodes != null ? childNodes[0] : null, parentInfo){ChildNodes = childNodes};
                    this._childQueue.Enqueue(childNodeInfo);
                }
            }
        }

        /// <summary>
        /// Handles queued entries in the order they were queued, and each handler may add more
        /// entries to the end. A queued parameter only emits its row; its children are not looked
        /// up. Sections and repeaters queue their children only when their row was emitted.
        /// </summary>
        private void ProcessChildQueue()
        {
            while (_childQueue.Count > 0)
            {
                NodeInfo info = _childQueue.Dequeue();
                if (String.Equals(info.SubSectionType, c_Parameter, StringComparison.OrdinalIgnoreCase))
                {
                    AddParameterNode(info);
                } 
                else if (String.Equals(info.SubSectionType,  c_Table, StringComparison.OrdinalIgnoreCase))
                {
                    AddTable(info);
                    // After the table's rows, each node of the table gets an entry that carries
                    // the table's report ID and no ParentInfo. Children under any table row
                    // therefore name the table as their parent, and PopulateRepeaterInfo sees no
                    // repeaters above the table for them.
                    XmlNodeList nodes = info.ChildNodes;
                    if (nodes != null && nodes.Count > 0)
                    {
                        foreach (XmlNode tableNode in nodes)
                        {
                            NodeInfo childInfo = new NodeInfo(this, info.Row, tableNode, info.RdlReportId);
                            AddChildsToProcessingQueue(childInfo);
                        }
                    }
                }
                else if (String.Equals(info.SubSectionType,  c_Section, StringComparison.OrdinalIgnoreCase))
                {
                    if (AddSectionNode(info))
                    {
                        AddChildsToProcessingQueue(info);
                    }
                }
                else if (String.Equals(info.SubSectionType, c_Repeater, StringComparison.OrdinalIgnoreCase))
                {
                    if (AddRepeaterNode(info))
                    {
                        AddChildsToProcessingQueue(info);
                    }
                }
            }
        }
        /// <summary>
        /// Splices the replacement in place of the match's span. For "Run {Id}!" with the match at
        /// index 4, length 4, and the replacement "7", the result is "Run 7!". Only the match's
        /// index and length are used, so input must be the string the match was made on.
        /// </summary>
        private static string Replace(string input, string replacement, Match match)
        {
            string leadIn = match.Index == 0 ? String.Empty : input.Substring(0, match.Index);
            string leadEnd = input.Length == (match.Index + match.Length) ? String.Empty :
                input.Substring(match.Index + match.Length, input.Length - (match.Length + match.Index));

            string ret = (String.IsNullOrEmpty(leadIn) ? String.Empty : leadIn) + replacement +
                (String.IsNullOrEmpty(leadEnd) ? String.Empty : leadEnd);
           return ret;
        }

        /// <summary>
        /// Stores the paths for the run; ProcessXmlCore needs the configuration path.
        /// </summary>
        private void PopulateFilePaths(string configXmlPath, string outputXmlPath, string tempFolderPath)
        {
            _configXmlPath = configXmlPath;
            _outputXmlPath = outputXmlPath;
            _tempFolderPath = tempFolderPath;
        }


        /// <summary>
        /// Created on first use and reused. Expressions in {EXP} and {KEY} tokens are compiled
        /// against it, so names they use are resolved by the context that CustomXPathContext
        /// builds.
        /// </summary>
        internal XsltContext XsltContext
        {
            get
            {
                if (_xsltContext != null)
                {
                    return _xsltContext;
                }
                _xsltContext = CustomXPathContext.CreateCustomXsltContext();
                return _xsltContext;
            }
        }

        #region IRdlXmlTransformer Members

        /// <summary>
        /// Loads the input document from the given path and then follows the same path as the
        /// string overload: process, then write to outputXmlPath.
        /// </summary>
        public void TrasformXmlToRdlFormat(string configXmlPath,
            string inputXmlPath, string outputXmlPath, string tempFolderPath)
        {
            XmlDocument aqXmlDoc = new XmlDocument();
            aqXmlDoc.Load(inputXmlPath);

            ProcessAndSaveXml(configXmlPath, aqXmlDoc, outputXmlPath, tempFolderPath);
        }

        /// <summary>
        /// Throws ReportException for null or empty text before parsing; malformed XML throws from
        /// LoadXml.
        /// </summary>
        public void ProcessAndSaveXml(string configXmlPath, string xmlString, string outputXmlPath, string tempFolderPath)
        {
            PopulateFilePaths(configXmlPath, outputXmlPath, tempFolderPath);
            string backnow;
            backnow = xmlString;

            if(String.IsNullOrEmpty(backnow))
                throw new ReportException("Failed to create report XML.");

            XmlDocument aqXmlDoc = new XmlDocument();
            aqXmlDoc.LoadXml(backnow);

            ProcessAndSaveXml(configXmlPath, aqXmlDoc, outputXmlPath, tempFolderPath);
        }

        /// <summary>
        /// Writes the report without its schema, so whatever reads the file must supply or infer
        /// the schema.
        /// </summary>
        [ComVisible(false)]
        public void ProcessAndSaveXml(string configXmlPath, System.Xml.XmlDocument deviceOrignalXml, string outputXmlPath, string tempFolderPath)
        {
            PopulateFilePaths(configXmlPath, outputXmlPath, tempFolderPath);
            DataSet rdlXmlDataSet = ProcessXmlCore(deviceOrignalXml);
            rdlXmlDataSet.WriteXml(outputXmlPath, XmlWriteMode.IgnoreSchema);
        }

        /// <summary>
        /// Returns the report instead of writing it; no output path is stored.
        /// </summary>
        [ComVisible(false)]
        public DataSet ProcessAndCreateDataSet(string configXmlPath, string xmlString, string tempFolderPath)
        {
            _configXmlPath = configXmlPath;
            _tempFolderPath = tempFolderPath;
            XmlDocument aqXmlDoc = new XmlDocument();
            aqXmlDoc.LoadXml(xmlString);
            return ProcessXmlCore(aqXmlDoc);
        }
        #endregion // IRdlXmlTransformer Members
        #region Nested NodeInfo Class

        /// <summary>
        /// Pairs one configuration row with the document node it matched and with its parent entry,
        /// and lazily derives the report ID, display name, section type and row key from them. The
        /// string properties cache their first non-empty result. ResolveNodeText turns the
        /// templates in those fields into text, and subclasses override ResolveKey to look up keys
        /// with their own row's ID.
        /// </summary>
        private class NodeInfo
        {
            private RdlConfigXmlTransformer _context;
            readonly DataRow _row;
            readonly XmlNode _node;
            private String _rdlReportId;
            private String _displayName;
            private String _subSectionType;
            /// <summary>
            /// Int32.MinValue marks the key as not yet read.
            /// </summary>
            private int _dataSetId = Int32.MinValue;

            NodeInfo _parentInfo;

            /// <summary>
            /// AddTable and the table branch of ProcessChildQueue read this as the nodes that
            /// become table rows; other kinds may carry it, but only table handling reads it.
            /// </summary>
            public XmlNodeList ChildNodes;

            public NodeInfo(RdlConfigXmlTransformer context, DataRow row, XmlNode node) : this(context, row, node, (NodeInfo)null)
            {
            }
            /// <summary>
            /// A fixed report ID overrides the row's RdlReportId template, so every entry for a
            /// table's rows shares the table's ID.
            /// </summary>
            public NodeInfo(RdlConfigXmlTransformer context, DataRow row, XmlNode node, string rdlReportID)
                : this(context, row, node, (NodeInfo)null, rdlReportID)
            {
                _rdlReportId = rdlReportID;
            }

            public NodeInfo(RdlConfigXmlTransformer context, DataRow row, XmlNode node, NodeInfo parentInfo)
                : this(context, row, node, parentInfo, null)
            {
            }
            /// <summary>
            /// row must not be null, since every property reads it; node may be null for ShowAlways
            /// entries.
            /// </summary>
            public NodeInfo(RdlConfigXmlTransformer context, DataRow row, XmlNode node, NodeInfo parentInfo, string rdlReportId)
            {
                if (context == null) throw new ArgumentNullException("context");
                if (row == null) throw new ArgumentNullException("row");
                _row = row;
                _node = node;
                _parentInfo = parentInfo;
                _rdlReportId = rdlReportId;
                _context = context;
            }

            public DataRow Row
            {
                get { return _row; }
            }
            public XmlNode Node
            {
                get { return _node; }
            }

            /// <summary>
            /// Resolves the row's RdlReportId template against the node. If that is empty, it uses
            /// the node's local name, or the row's XPath text when there is no node. Example:
            /// template "Run_{Name}" on a node whose Name child holds "A" gives "Run_A". The result
            /// is cached, so later changes to the node are not reflected.
            /// </summary>
            public String RdlReportId
            {
                get
                {
                    if (!String.IsNullOrEmpty(_rdlReportId))
                    {
                        return _rdlReportId;
                    }
                    string rdlReportId = _row[c_RdlReportId] as string;
                    if (!String.IsNullOrEmpty(rdlReportId))
                    {
                        rdlReportId = ResolveNodeText(rdlReportId, Node);
                    }
                    if (String.IsNullOrEmpty(rdlReportId))
                    {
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
            /// Reads the row's key column, named after its table plus "Id", e.g. RepeaterId for a
            /// Repeater row; the cast requires the value to be an Int32.
            /// </summary>
            public Int32 DataSetId
            {
                get
                {
                    if (_dataSetId != Int32.MinValue)
                    {
                        return _dataSetId;
                    }
                    if (_row != null)
                    {
                        string colmMame = _row.Table.TableName + "Id";
                        _dataSetId = (Int32)_row[colmMame];
                    }
                    return _dataSetId;
                }
            }

            public string TableName { get { return _row.Table.TableName; } }

            /// <summary>
            /// Resolves the DisplayName template against the node. An empty result is stored as
            /// empty, and because the cache test treats empty as unset, it is recomputed on each
            /// read.
            /// </summary>
            public String DisplayName
            {
                get
                {
                    if (!String.IsNullOrEmpty(_displayName))
                    {
                        return _displayName;
                    }
                    _displayName = _row.IsNull(c_DisplayName) ? null : _row[c_DisplayName] as string;
                    if (!String.IsNullOrEmpty(_displayName))
                    {
                        _displayName = ResolveNodeText(_displayName, Node);
                    }
                    if (String.IsNullOrEmpty(_displayName))
                    {
                        _displayName = String.Empty;
                    }
                    return _displayName;
                }
            }

            public NodeInfo ParentInfo
            {
                get { return _parentInfo; }
            }

            /// <summary>
            /// TableInfo rows become "Table"; other rows use their table name, e.g. "Section",
            /// which ProcessChildQueue compares ignoring case.
            /// </summary>
            public String SubSectionType
            {
                get
                {
                    if (!String.IsNullOrEmpty(_subSectionType))
                    {
                        return _subSectionType;
                    }
                    string tableName = TableName;
                    if (String.Equals("TableInfo", tableName, StringComparison.OrdinalIgnoreCase))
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

            public RdlConfigXmlTransformer Context
            {
                get { return _context; }
            }
            /// <summary>
            /// Replaces each token in input with text from node. {{EXP}expr} evaluates an XPath
            /// expression, {{KEY}expr} evaluates one and maps the result through ResolveKey, and
            /// {path} takes the InnerText of the first node that path selects. With a null node,
            /// every token becomes empty. After each replacement the search restarts from the
            /// start, so replaced text is scanned again. Evaluation errors propagate to the caller.
            /// </summary>
            public string ResolveNodeText(string input, XmlNode node)
            {
                if (String.IsNullOrEmpty(input))
                {
                    return String.Empty;
                }

                String valueStr = input;
                Regex regex = Context._rxExpressionSearcher;
                Match match = regex.Match(input);
                while (match != null && match.Success)
                {
                    // Strips the outer braces, so "{{EXP}count(Item)}" becomes "{EXP}count(Item)".
                    string xpath = match.Value.Substring(1, match.Value.Length - 2);
                    String retVal;
                    
                    if (node != null)
                    {
                        if (xpath.StartsWith("{" + c_Exp + "}", StringComparison.OrdinalIgnoreCase))
                        {
                            // Removes the five-character prefix, leaving "count(Item)"; a numeric
                            // result such as 3 then becomes "3".
                            xpath = xpath.Remove(0, c_Exp.Length + 2);
                            XPathNavigator navigator = node.CreateNavigator();
                            XPathExpression compiledExpression = navigator.Compile(xpath);
                            compiledExpression.SetContext(Context.XsltContext);
                            object xpathResult = navigator.Evaluate(compiledExpression);
                            retVal = GetStringFromXPathEvaluatedValue(xpathResult);
                        }
                        else if (xpath.StartsWith("{" + c_Key + "}", StringComparison.OrdinalIgnoreCase))
                        {
                            xpath = xpath.Remove(0, c_Key.Length + 2);
                            XPathNavigator navigator = node.CreateNavigator();
                            XPathExpression compiledExpression = navigator.Compile(xpath);
                            compiledExpression.SetContext(Context.XsltContext);
                            object xpathResult = navigator.Evaluate(compiledExpression);
                            string keyStr = xpathResult == null ? String.Empty : GetStringFromXPathEvaluatedValue(xpathResult);
                            // An empty lookup result falls back to the raw key text, or to the
                            // not-available text when the key is empty too.
                            retVal = ResolveKey(keyStr);
                            if (String.IsNullOrEmpty(retVal))
                            {
                                retVal = String.IsNullOrEmpty(keyStr) ? Resources.RDL_ReportXmlTrasform_NotAvailable : keyStr;
                            }
                        }
                        else
                        {
                            // A plain token is an XPath relative to the node; when nothing
                            // matches, the token becomes empty text.
                            XmlNode nd = node.SelectSingleNode(xpath);
                            retVal = nd != null ? nd.InnerText : string.Empty;
                        }
                    }
                    else
                    {
                        retVal = string.Empty;
                    }
                    valueStr = Replace(valueStr, retVal, match);
                    match = regex.Match(valueStr);
                }
                return valueStr;
            }
            public override string ToString()
            {
                return SubSectionType + ": {" + RdlReportId + "}";
            }
            /// <summary>
            /// A base entry has no key table to search, so every key resolves to the not-available
            /// text; the subclasses override this.
            /// </summary>
            public virtual string ResolveKey(string keyString)
            {
                return Resources.RDL_ReportXmlTrasform_NotAvailable;
            }

            protected T GetRow<T>() where T : DataRow
            {
                return _row as T;
            }

            /// <summary>
            /// Converts an XPath result to text: strings stay as they are, other non-node results
            /// give empty text, and node sets give the first text found. For each node in the set,
            /// a text node returns its own text; otherwise its descendants are searched
            /// breadth-first, and the first text child wins. Example: for
            /// &lt;A&gt;&lt;B/&gt;&lt;C&gt;x&lt;/C&gt;&lt;/A&gt; the result is "x". Nodes without
            /// text are passed over, and an empty set gives empty text.
            /// </summary>
            private static string GetStringFromXPathEvaluatedValue(object value)
            {
                if (value == null)
                {
                    return String.Empty;
                }
                Type type = value.GetType();

                // Numbers and booleans from XPath are formatted invariantly, as the document's own
                // text is, so a double prints with a point in every locale.
                if (type.IsValueType)
                {
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                if (type.Equals(typeof(String)))
                {
                    return (String)value;
                }
                XPathNodeIterator nodeIterator = value as XPathNodeIterator;
                if (nodeIterator == null)
                {
                    return String.Empty;
                }
                foreach (object item in nodeIterator)
                {
                    XPathNavigator navigator = item as XPathNavigator;
                    if (navigator == null)
                    {
                        continue;
                    }
                    XmlNode node = navigator.UnderlyingObject as XmlNode;
                    if (node == null)
                    {
                        continue;
                    }
                    if (node.NodeType == XmlNodeType.Text)
                    {
                        return node.InnerText;
                    }
                    Queue<XmlNode> nodeQueue = new Queue<XmlNode>();
                    nodeQueue.Enqueue(node);
                    while (nodeQueue.Count > 0)
                    {
                        XmlNode currentNode = nodeQueue.Dequeue();
                        foreach (XmlNode childNode in currentNode.ChildNodes)
                        {
                            if (childNode.NodeType == XmlNodeType.Text)
                            {
                                return childNode.InnerText;
                            }
                            nodeQueue.Enqueue(childNode);
                        }
                    }
                }
                return String.Empty;
            }

            #endregion // NodeInfo
        }
        /// <summary>
        /// Entry for a repeater row. Keys resolve through KeyInfo with the repeater's own ID, then
        /// fall back to the general mapping with null table name and ID; if neither exists, the
        /// result is empty.
        /// </summary>
        private class RepeaterNodeInfo : NodeInfo
        {
            public RepeaterNodeInfo(RdlConfigXmlTransformer context, ReportXmlConfig.RepeaterRow row, XmlNode node)
                : base(context, row, node)
            {
            }

            public RepeaterNodeInfo(RdlConfigXmlTransformer context, ReportXmlConfig.RepeaterRow row, XmlNode node, NodeInfo parentInfo)
                : base(context, row, node, parentInfo)
            {
            }

            public override string ResolveKey(string keyString)
            {
                ReportXmlConfig.RepeaterRow row = GetRow<ReportXmlConfig.RepeaterRow>();
                Object[] keys = new Object[3] { keyString, row.Table.TableName, row.RepeaterId };
                ReportXmlConfig.KeyInfoRow keyInfoRow = Context._config.KeyInfo.Rows.Find(keys) as ReportXmlConfig.KeyInfoRow;
                if (keyInfoRow == null)
                {
                    keys[1] = keys[2] = null;
                    keyInfoRow = Context._config.KeyInfo.Rows.Find(keys) as ReportXmlConfig.KeyInfoRow;
                }
                if (keyInfoRow == null)
                {
                    return string.Empty;
                }
                return keyInfoRow.Value;
            }
        }
        /// <summary>
        /// Entry for a table. Keys resolve with the TableInfo ID, then with the general mapping.
        /// The string-ID constructor lets every row entry of one table share the table's report ID.
        /// </summary>
        private class TableNodeInfo : NodeInfo
        {
            public TableNodeInfo(RdlConfigXmlTransformer context, ReportXmlConfig.TableInfoRow row, XmlNode node)
                : base(context, row, node)
            {
            }

            public TableNodeInfo(RdlConfigXmlTransformer context, ReportXmlConfig.TableInfoRow row, XmlNode node, NodeInfo parentInfo)
                : base(context, row, node, parentInfo)
            {
            }
            public TableNodeInfo(RdlConfigXmlTransformer context, ReportXmlConfig.TableInfoRow row, XmlNode node, String rdlReportId)
                : base(context, row, node, rdlReportId)
            {
            }
            public override string ResolveKey(string keyString)
            {
                ReportXmlConfig.TableInfoRow row = GetRow<ReportXmlConfig.TableInfoRow>();
                Object[] keys = new Object[3] { keyString, row.Table.TableName, row.TableInfoId };
                ReportXmlConfig.KeyInfoRow keyInfoRow = Context._config.KeyInfo.Rows.Find(keys) as ReportXmlConfig.KeyInfoRow;
                if (keyInfoRow == null)
                {
                    keys[1] = keys[2] = null;
                    keyInfoRow = Context._config.KeyInfo.Rows.Find(keys) as ReportXmlConfig.KeyInfoRow;
                }
                if (keyInfoRow == null)
                {
                    return string.Empty;
                }
                return keyInfoRow.Value;
            }
        }
        /// <summary>
        /// Entry for one table cell, built by AddTable per cell, which takes its report ID and
        /// display name. Keys resolve with the ColumnInfo ID, then with the general mapping.
        /// </summary>
        private class ColumnNodeInfo : NodeInfo
        {
            public ColumnNodeInfo(RdlConfigXmlTransformer context, ReportXmlConfig.ColumnInfoRow row, XmlNode node)
                : base(context, row, node)
            {
            }
            public ColumnNodeInfo(RdlConfigXmlTransformer context, ReportXmlConfig.ColumnInfoRow row, XmlNode node, NodeInfo parentInfo)
                : base(context, row, node, parentInfo)
            {
            }
            public ColumnNodeInfo(RdlConfigXmlTransformer context, ReportXmlConfig.ColumnInfoRow row, XmlNode node, String rdlReportId)
                : base(context, row, node, rdlReportId)
            {
            }

            public override string ResolveKey(string keyString)
            {
                ReportXmlConfig.ColumnInfoRow row = GetRow<ReportXmlConfig.ColumnInfoRow>();
                Object[] keys = new Object[3] { keyString, row.Table.TableName, row.ColumnInfoId };
                ReportXmlConfig.KeyInfoRow keyInfoRow = Context._config.KeyInfo.Rows.Find(keys) as ReportXmlConfig.KeyInfoRow;
                if (keyInfoRow == null)
                {
                    keys[1] = keys[2] = null;
                    keyInfoRow = Context._config.KeyInfo.Rows.Find(keys) as ReportXmlConfig.KeyInfoRow;
                }
                if (keyInfoRow == null)
                {
                    return string.Empty;
                }
                return keyInfoRow.Value;
            }
        }
        /// <summary>
        /// Entry for a parameter. Keys resolve with the parameter's ID, then with the general
        /// mapping; if neither exists, the result is empty.
        /// </summary>
        private class ParameterNodeInfo : NodeInfo
        {
            public ParameterNodeInfo(RdlConfigXmlTransformer context, ReportXmlConfig.ParameterRow row, XmlNode node)
                : base(context, row, node)
            {
            }
            public ParameterNodeInfo(RdlConfigXmlTransformer context, ReportXmlConfig.ParameterRow row, XmlNode node, NodeInfo parentInfo)
                : base(context, row, node, parentInfo)
            {
            }

            public override string ResolveKey(string keyString)
            {
                ReportXmlConfig.ParameterRow row = GetRow<ReportXmlConfig.ParameterRow>();
                Object[] keys = new Object[3] { keyString, row.Table.TableName, row.ParameterId };
                ReportXmlConfig.KeyInfoRow keyInfoRow = Context._config.KeyInfo.Rows.Find(keys) as ReportXmlConfig.KeyInfoRow;
                if (keyInfoRow == null)
                {
                    keys[1] = keys[2] = null;
                    keyInfoRow = Context._config.KeyInfo.Rows.Find(keys) as ReportXmlConfig.KeyInfoRow;
                }
                if (keyInfoRow == null)
                {
                    return string.Empty;
                }
                return keyInfoRow.Value;
            }
        }
        /// <summary>
        /// Entry for a section. Keys resolve with the section's ID, then with the general mapping;
        /// a failed lookup is written to the trace at level 2 before an empty result is returned.
        /// </summary>
        private class SectionNodeInfo : NodeInfo
        {
            public SectionNodeInfo(RdlConfigXmlTransformer context, ReportXmlConfig.SectionRow row, XmlNode node)
                : base(context, row, node)
            {
            }
            public SectionNodeInfo(RdlConfigXmlTransformer context, ReportXmlConfig.SectionRow row, XmlNode node, NodeInfo parentInfo)
                : base(context, row, node, parentInfo)
            {
            }
            public override string ResolveKey(string keyString)
            {
                ReportXmlConfig.SectionRow row = GetRow<ReportXmlConfig.SectionRow>();
                Object[] keys = new Object[3] { keyString, row.Table.TableName, row.SectionId };
                ReportXmlConfig.KeyInfoRow keyInfoRow = Context._config.KeyInfo.Rows.Find(keys) as ReportXmlConfig.KeyInfoRow;
                if (keyInfoRow == null)
                {
                    keys[1] = keys[2] = null;
                    keyInfoRow = Context._config.KeyInfo.Rows.Find(keys) as ReportXmlConfig.KeyInfoRow;
                }
                if (keyInfoRow == null)
                {
                    TraceMe.TracePrint(2, "", "#Warning: SectionId:" + row.SectionId.ToString() + ", Key '" + keyString + "' resolution failed.");
                    return string.Empty;
                }
                return keyInfoRow.Value;
            }
        }
        /// <summary>
        /// Normalises numeric text by parsing it with the invariant culture and any number style,
        /// then formatting it back invariantly. DataType values that Type.GetType resolves to
        /// decimal, Int64, Int32, Int16 or double are supported, and any other type reports
        /// failure. Example: "1,234.50" with System.Decimal gives "1234.50".
        /// </summary>
        private class TypeConverter 
        {
            /// <summary>
            /// Each converter returns whether parsing succeeded and passes out the normalised text,
            /// or null on failure.
            /// </summary>
            private delegate bool FuncConverter(string valueStr, out string convertedStr);

            /// <summary>
            /// Keyed by the resolved Type, so the DataType name must resolve to exactly one of the
            /// registered types.
            /// </summary>
            private Dictionary<Type, FuncConverter> _typeMethodMap;

            public TypeConverter()
            {
                _typeMethodMap = new Dictionary<Type, FuncConverter>();
                _typeMethodMap.Add(typeof(decimal), ConvertOrExpandDecimalString);
                _typeMethodMap.Add(typeof(Int64), ConvertOrExpandInt64String);
                _typeMethodMap.Add(typeof(Int32), ConvertOrExpandInt32String);
                _typeMethodMap.Add(typeof(Int16), ConvertOrExpandInt16String);
                _typeMethodMap.Add(typeof(double), ConvertOrExpandDoubleString);
            }

            /// <summary>
            /// Decimal keeps its scale, so trailing zeros survive: "2.50" stays "2.50".
            /// </summary>
            private bool ConvertOrExpandDecimalString(string valueString, out string convertedStr)
            {
                decimal tmpValue;
                bool convertFlag = Decimal.TryParse(valueString, NumberStyles.Any,
                    CultureInfo.InvariantCulture, out tmpValue);
                if (convertFlag)
                {
                    convertedStr = tmpValue.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    convertedStr = null;
                }
                return convertFlag;
            }

            /// <summary>
            /// A value outside the Int64 range fails to parse and yields null, and the caller keeps
            /// the raw text.
            /// </summary>
            private bool ConvertOrExpandInt64String(string valueString, out string convertedStr)
            {
                Int64 tmpValue;
                bool convertFlag = Int64.TryParse(valueString, NumberStyles.Any,
                    CultureInfo.InvariantCulture, out tmpValue);
                if (convertFlag)
                {
                    convertedStr = tmpValue.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    convertedStr = null;
                }
                return convertFlag;
            }

            private bool ConvertOrExpandInt32String(string valueString, out string convertedStr)
            {
                Int32 tmpValue;
                bool convertFlag = Int32.TryParse(valueString, NumberStyles.Any,
                    CultureInfo.InvariantCulture, out tmpValue);
                if (convertFlag)
                {
                    convertedStr = tmpValue.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    convertedStr = null;
                }
                return convertFlag;
            }

            /// <summary>
            /// Int16 accepts -32768 to 32767, so "40000" fails and the caller keeps the raw text.
            /// </summary>
            private bool ConvertOrExpandInt16String(string valueString, out string convertedStr)
            {
                Int16 tmpValue;
                bool convertFlag = Int16.TryParse(valueString, NumberStyles.Any,
                    CultureInfo.InvariantCulture, out tmpValue);
                if (convertFlag)
                {
                    convertedStr = tmpValue.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    convertedStr = null;
                }
                return convertFlag;
            }
            /// <summary>
            /// NumberStyles.Any accepts exponents and thousands separators, so "1,000.5" gives
            /// "1000.5" and "1.5E3" gives "1500".
            /// </summary>
            private bool ConvertOrExpandDoubleString(string valueString,
                out string convertedStr)
            {
                double tmpValue;
                bool convertFlag = Double.TryParse(valueString, NumberStyles.Any,
                    CultureInfo.InvariantCulture, out tmpValue);
                if (convertFlag)
                {
                    convertedStr = tmpValue.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    convertedStr = null;
                }
                return convertFlag;
            }
            /// <summary>
            /// dataType must be a name that Type.GetType can resolve, such as "System.Int32"; it is
            /// matched case-sensitively and without throwing. An unknown name or an unmapped type
            /// returns false with a null value.
            /// </summary>
            internal bool TryConvert(string dataType, string valueString, out string convertedValue)
            {
                Type tmpType = Type.GetType(dataType, false, false);
                FuncConverter tmpFuncConverter;
                Boolean convertResult = false;

                if (tmpType != null && _typeMethodMap.TryGetValue(tmpType, out tmpFuncConverter))
                {
                    convertResult = tmpFuncConverter(valueString, out convertedValue);
                }
                else
                {
                    convertedValue = null;
                }
                return convertResult;
            }
        }
    }// class end...
}// namespace...
