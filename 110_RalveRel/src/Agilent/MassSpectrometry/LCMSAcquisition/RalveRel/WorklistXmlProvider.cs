/*
 * Builds the XML data source for the worklist report. SetXmlSourceFilePath checks the report name
 * against the supported names and records the all-columns choice. GetWorklistPath takes the
 * worklist data manager from the report's option control and saves the loaded worklist to a
 * temporary file. TransformXmlToRdlFormat then rewrites a copy of that file as a typed
 * WorklistReport dataset with one JobRow per visible column per sample, plus one per script line.
 * _options is assigned only for the length of SetXmlSourceFilePath, so the private methods work
 * only inside that call. _currentWorklistPath carries the worklist name from GetWorklistPath into
 * the transform.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.RalveRel.RdlReports;
using Agilent.MassSpectrometry.Reporting;
using AGTPICWORKLISTLib;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;

namespace Agilent.MassSpectrometry.LCMSAcquisition.RalveRel
{
    /// <summary>
    /// Xml source provider implementation for Worklist report.
    /// </summary>
    internal class WorklistXmlProvider : IReportSourceXmlProvider
    {
        /// <summary>
        /// Injection (job row) node name in worklist XML.
        /// </summary>
        private const string c_JobData = "JobData";

        /// <summary>
        /// Attribute id name in worklist XML.
        /// </summary>
        private const string c_AttributeID = "AttributeID";

        /// <summary>
        /// Job row list node name in worklist XML.
        /// </summary>
        private const string c_JobDataList = "JobDataList";

        #region Member Variables

        /// <summary>
        /// For some tests it is required to show all the columns regardless of user selection in GUI.
        /// Since an assumption is made here that every test is run in its own thread, a static thread local variable is used.
        /// Also, this variable is thread static to import data from task-orchestrator properly for threepeat tasks.
        /// </summary>
        [ThreadStatic]
        private static bool s_showAllColumns;

        /// <summary>
        /// Worklist path.
        /// </summary>
        private string _currentWorklistPath;

        /// <summary>
        /// List of supported reports.
        /// </summary>
        private List<string> _supportedReportNames;

        /// <summary>
        /// Report generation options.
        /// </summary>
        private IReportOptions _options;

        /// <summary>
        /// Allows detection of CE columns based on property name pattern matching.
        /// </summary>
        private Regex _CEColumnRegex = new Regex("CE_\\d{1,6}:", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public WorklistXmlProvider()
        {
            TraceMe.TR_SET_MODULE("WorklistPane");
            // Starts with "Worklist" as the only supported name; the constructor that takes names
            // appends its names after it, and lookups in CanProvideSourceXml ignore case.
            this._supportedReportNames = new List<string>(1) { "Worklist" };
        }

        /// <summary>
        /// Constructor with report names.
        /// </summary>
        /// <param name="supportedReportNames">List of supported reports provided by this provider instance.</param>
        internal WorklistXmlProvider(IEnumerable<string> supportedReportNames)
            : this()
        {
            //// Add additional supported report names to existing default names.
            this._supportedReportNames.AddRange(supportedReportNames);
        }

        #endregion

        #region IReportSourceXmlProvider Members
        /// <summary>
        /// Sets Worklist report's XML file path to the given reportOptions.
        /// </summary>
        /// <param name="reportOptions">Report Options. </param>
        /// <param name="tempFolderpath">Temporary folder path.</param>
        public void SetXmlSourceFilePath(IReportOptions reportOptions, string tempFolderpath)
        {
            TraceMe.Entry(5, "WorklistXmlProvider.SetXmlSourceFilePath");
            try
            {
                // Stored only for this call, because GetWorklistPath reads the option control and
                // template through it; the finally block clears it again.
                this._options = reportOptions;
                if (CanProvideSourceXml(reportOptions.AssociatedReport.Name))
                {
                    WorklistOptionControl optionControl = reportOptions.AssociatedReport.GetReportOptionControl() as WorklistOptionControl;
                    // Thread-static flag read later by the column query in
                    // TransformXmlToRdlFormat; it is false whenever the option control is not a
                    // WorklistOptionControl.
                    s_showAllColumns = (optionControl != null) && optionControl.IsAllColumnsSelected;
                    // The returned path points at the transformed "Rdl_" file, not at the raw
                    // worklist copy.
                    reportOptions.XmlSourceFilePath = GetWorklistPath(tempFolderpath);
                }
                else
                {
                    // Thrown inside the try, so an unsupported report name is also traced by the
                    // catch below before it reaches the caller.
                    throw new ReportException("The report [" + reportOptions.AssociatedReport.Name + "] report dose not belongs to WorklistXmlProvider.");
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMeLevel.Error, "WorklistXmlProvider.SetXmlSourceFilePath", "Exception: " + e.Message);
                TraceMe.TracePrint(TraceMeLevel.Error, "WorklistXmlProvider.SetXmlSourceFilePath", "#ERROR: Failed to generate Worklist report XML.");
                throw;
            }
            finally
            {
                // Runs on success and failure alike, so no options object stays referenced by the
                // provider after the call.
                this._options = null;
                TraceMe.Exit(5, "WorklistXmlProvider.SetXmlSourceFilePath");
            }
        }

        /// <summary>
        /// Checks whether the given report is supported with the reporting framework's provider. 
        /// </summary>
        /// <param name="reportName">report name in invariant culture.</param>
        /// <returns>True - provider can generate report XML; otherwise - false.</returns>
        public bool CanProvideSourceXml(string reportName)
        {
            // List.Find returns null when nothing matches, so a name such as "worklist" matches
            // "Worklist" and gives true, while an unknown name gives false.
            string match = this._supportedReportNames.Find(
                delegate(string s)
                {
                    return string.Equals(reportName, s, StringComparison.OrdinalIgnoreCase);
                });

            return !string.IsNullOrEmpty(match);
        }
        #endregion

        #region private methods

        /// <summary>
        /// Gets worklist xml path.
        /// </summary>
        /// <param name="tempFolderpath">Temp folder path.</param>
        /// <returns>Returns Worklist xml path</returns>
        private string GetWorklistPath(string tempFolderpath)
        {
            TraceMe.Entry(4, "WorklistXmlProvider.GetWorklistPath");

            try
            {
                AgtPicWklDataManager wklMgr = null;
                try
                {
                    // The inner try covers only getting the data manager; failures here are
                    // traced, the manager is released if it was obtained, and the exception is
                    // rethrown to the outer catch.
                    IReportOptionsControl optionsControl = this._options.AssociatedReport.GetReportOptionControl();
                    // A missing option control or one of the wrong type becomes a warning-type
                    // user message exception, formatted with the WorklistReportErrorMessage
                    // resource.
                    if (optionsControl == null)
                    {
                        TraceMe.TraceError(4, "WorklistXmlProvider.GetWorklistPath", "IReportOptionsControl is null");
                        string errorMessage = string.Format(Resources.WorklistReportErrorMessage, "Worklist", "IReportOptionsControl is null");
                        throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Warning, errorMessage));
                    }

                    WorklistOptionControl optionControl = optionsControl as WorklistOptionControl;
                    if (optionControl == null)
                    {
                        TraceMe.TraceError(4, "WorklistXmlProvider.GetWorklistPath", "Unable to typecaste IReportOptionsControl to WorklistOptionControl");
                        string errorMessage = string.Format(Resources.WorklistReportErrorMessage, "Worklist", "Unable to typecaste IReportOptionsControl to WorklistOptionControl");
                        throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Warning, errorMessage));
                    }

                    wklMgr = optionControl.WorklistDataMgr;
                }
                catch
                {
                    TraceMe.TraceError(1, "WorklistXmlProvider.GetWorklistPath", "Failed to get WDM from WorklistOptionControl.");
                    if (wklMgr != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(wklMgr);
                    }

                    throw;
                }

                #region  Save the Worklist in the temporary location.
                // A new GUID in each file name keeps repeated reports in the same temp folder from
                // overwriting each other; the "Orig_" file keeps the saved worklist unchanged.
                string worklistXmlPath = Path.Combine(tempFolderpath, "Orig_" + Guid.NewGuid() + ".xml");
                this._currentWorklistPath = wklMgr.GetWorklistNameLoaded();
                // An unsaved worklist has no loaded name, so the Worklist_NotSaved resource text
                // is used instead; after this the name is never empty, and the transform always
                // writes it into WorklistInfo.
                if (string.IsNullOrEmpty(this._currentWorklistPath))
                {
                    this._currentWorklistPath = Resources.Worklist_NotSaved;
                }

                // Passes the worklist name to the selected report template as the
                // paramWorklistName parameter.
                this._options.SelectedReportTemplate.Parameters.Add(new RdlReportParameter("paramWorklistName", this._currentWorklistPath));

                wklMgr.SaveWorklistCopyAt(worklistXmlPath);

                #endregion

                #region Transform XML into RDL understandable format

                string transformedXmlPath = Path.Combine(tempFolderpath, "Rdl_" + Guid.NewGuid() + ".xml");
                // The transform overwrites its input file, so it works on this copy and leaves the
                // "Orig_" file as saved.
                File.Copy(worklistXmlPath, transformedXmlPath);

                // The data manager is no longer needed once the worklist is saved, so it is
                // released before the file-only transform runs.
                ReleaseComObject(wklMgr);
                TransformXmlToRdlFormat(transformedXmlPath);

                return transformedXmlPath;
                #endregion
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceMeLevel.Error, "WorklistXmlProvider.GetWorklistPath", e.Message);
                TraceMe.TraceError(1, "WorklistXmlProvider.GetWorklistPath", "Failed to generate Worklist report XML.");
                throw;
            }
            finally
            {
                TraceMe.Exit(4, "WorklistXmlProvider.GetWorklistPath");
            }
        }

        /// <summary>
        /// Constructs attribute id vs column header name mapping.
        /// This method relies on all the attribute information being present in xml. 
        /// </summary>
        /// <param name="xmlDoc">Worklist xml root element.</param>
        /// <returns>A dictionary contains pairs of mapping between attribute id to column header names.</returns>
        private Dictionary<string, string> GetAttrIdColumnNodeMapping(XElement xmlDoc)
        {
            TraceMe.Entry(4, "WorklistXmlProvider.GetAttrIdColumnNodeMapping");

            try
            {
                // Ordinal keys; ids 0 to 27 are filled with fixed element names, and the XPath
                // query below adds custom columns only for ids not already present.
                var attrIdColumnNodeMapping = new Dictionary<string, string>(StringComparer.Ordinal);

                //// These ids are statically mapped to node names because for these ids datatypes and/or node names
                //// we have seen variation across worklist versions. The ids are from current version of worklists.
                attrIdColumnNodeMapping.Add("0", "Identifier");
                attrIdColumnNodeMapping.Add("1", "Name");
                attrIdColumnNodeMapping.Add("2", "RackCode");
                attrIdColumnNodeMapping.Add("3", "RackPosition");
                attrIdColumnNodeMapping.Add("4", "PlateCode");
                attrIdColumnNodeMapping.Add("5", "PlatePosition");
                attrIdColumnNodeMapping.Add("6", "SamplePosition");
                attrIdColumnNodeMapping.Add("7", "AcqMethod");
                attrIdColumnNodeMapping.Add("8", "DAMethod");
                attrIdColumnNodeMapping.Add("9", "DataFileName");
                attrIdColumnNodeMapping.Add("10", "SampleType");
                attrIdColumnNodeMapping.Add("11", "MethodExecutionType");
                attrIdColumnNodeMapping.Add("12", "BalanceType");
                attrIdColumnNodeMapping.Add("13", "InjectionVolume");
                attrIdColumnNodeMapping.Add("14", "EquilibrationTime");
                attrIdColumnNodeMapping.Add("15", "DilutionFactor");
                attrIdColumnNodeMapping.Add("16", "WeightPerVolume");
                attrIdColumnNodeMapping.Add("17", "Description");
                attrIdColumnNodeMapping.Add("18", "Barcode");
                attrIdColumnNodeMapping.Add("19", "Reserved1");
                attrIdColumnNodeMapping.Add("20", "Reserved2");
                attrIdColumnNodeMapping.Add("21", "Reserved3");
                attrIdColumnNodeMapping.Add("22", "Reserved4");
                attrIdColumnNodeMapping.Add("23", "Reserved5");
                attrIdColumnNodeMapping.Add("24", "Reserved6");
                attrIdColumnNodeMapping.Add("25", "CalibLevelName");
                attrIdColumnNodeMapping.Add("26", "SampleGroup");
                attrIdColumnNodeMapping.Add("27", "SampleInformation");

                // The XPath path and the AttributeType value are matched with case, unlike
                // GetXmlElement, and only attributes whose AttributeType is '2' (custom columns)
                // are selected.
                var attrsNodes = xmlDoc.XPathSelectElements(
                    @"./WorklistInfo/AttributeInformation/Attributes[AttributeType='2']");

                if (attrsNodes != null)
                {
                    // The query is lazy, so ContainsKey is checked after earlier iterations have
                    // added their ids; a repeated custom id keeps its first header and Add does
                    // not throw. Example: AttributeID "40" with HeaderName "Dose" adds "40" →
                    // "Dose", and without a HeaderName it adds "40" → "40".
                    foreach (var attr in 
                             (from c in attrsNodes
                              let idNode = GetXmlElement(c_AttributeID, c.Elements())
                              let headerNode = GetXmlElement("HeaderName", c.Elements())
                              where (idNode != null) && !attrIdColumnNodeMapping.ContainsKey(idNode.Value)
                              select new { Id = idNode.Value, 
                                           Header = (headerNode != null) ? headerNode.Value : idNode.Value }))
                    {
                        attrIdColumnNodeMapping.Add(attr.Id, attr.Header);
                    }
                }

                return attrIdColumnNodeMapping;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMeLevel.Error, "WorklistXmlProvider.GetAttrIdColumnNodeMapping", "#Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(4, "WorklistXmlProvider.GetAttrIdColumnNodeMapping");
            }
        }

        /// <summary>
        /// Transforms current worklist xml into an RDL format understandable xml.
        /// </summary>
        /// <param name="tempWorklistFilePath">worklist file path.</param>
        private void TransformXmlToRdlFormat(string tempWorklistFilePath)
        {
            TraceMe.Entry(4, "WorklistXmlProvider.TransformXmlToRdlFormat");
            // Created outside the try; it only receives the inferred worklist schema and data
            // before being merged into the typed report dataset.
            System.Data.DataSet worklistDataSource = new System.Data.DataSet();

            try
            {
                XElement doc;

                #region Load and schematize DataSet
                using (System.IO.FileStream fileStream = new FileStream(tempWorklistFilePath, FileMode.Open, FileAccess.Read))
                {
                    using (StreamReader sr = new StreamReader(fileStream))
                    {
                        // The same open file feeds both the XElement tree used for column and row
                        // logic and, after the position reset, the DataSet that supplies the table
                        // data.
                        doc = XElement.Load(sr);
                        fileStream.Position = 0;
                        worklistDataSource.ReadXml(sr, System.Data.XmlReadMode.InferSchema);
                    }
                }

                var worklistInfoTable = new WorklistReport();
                // MissingSchemaAction.Ignore keeps only tables and columns that WorklistReport
                // defines, so unknown worklist content is dropped rather than added to the typed
                // schema.
                worklistInfoTable.Merge(worklistDataSource, false, MissingSchemaAction.Ignore);

                // Populating the WorklistInfo table with the worklist path.
                if (!string.IsNullOrEmpty(this._currentWorklistPath))
                {
                    // An existing first WorklistInfo row gets the path; otherwise a row is added
                    // with the path.
                    if (worklistInfoTable.WorklistInfo.Count > 0)
                    {
                        worklistInfoTable.WorklistInfo[0].WorklistPath = this._currentWorklistPath;
                    }
                    else
                    {
                        worklistInfoTable.WorklistInfo.AddWorklistInfoRow(this._currentWorklistPath, "0");
                    }
                }

                #endregion

                #region Remove Unnecessary nodes.
                doc.AncestorsAndSelf();
                // Each missing structural node returns early, before WriteXml at the end, so the
                // output file then still holds the raw worklist copy instead of the report format.
                var worklist = GetXmlElement("WorklistInfo", doc.Elements());
                if (worklist == null)
                {
                    return;
                }

                var attributeInfo = GetXmlElement("AttributeInformation", worklist.Elements());
                if (attributeInfo == null)
                {
                    return;
                }

                var allAttrNodes = GetXmlElements("Attributes", attributeInfo.Elements());
                if (allAttrNodes == null)
                {
                    return;
                }

                // Excludes ids 19 to 24, which the static map names Reserved1 to Reserved6. The
                // dictionary below is used only for its keys: an attribute whose FieldType equals
                // one of them is a device column and is read from SampleDataArray.
                var idsToExclude = new List<string>(6) { "19", "20", "21", "22", "23", "24" };

                //// These ids are statically mapped to node names because for these ids datatypes and/or node names
                //// we have seen variation across worklist versions. The ids are from current version of worklists.
                //// Also in case of new attributes code will continue to work since we have a different generic logic to find
                //// out column header names for attributes not in this static map.
                var attrIdColumnNodeMapping = GetAttrIdColumnNodeMapping(doc);

                //// for combo box attributes we need to look into a different node to get the actual string
                //// value of the attribute - hence put those ids in this map to help identify them later.
                var deviceColumnFieldTypeMapping =
                    new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "34", null }, { "36", null } };

                int tmpId;
                // The query after these locals keeps an attribute only if it has an AttributeID,
                // is not excluded, and is shown. A missing ShowHideStatus counts as shown, "0"
                // hides it, and s_showAllColumns overrides it. Columns are sorted by ReorderID; a
                // missing or non-integer ReorderID gives 10000, so such columns come last. For
                // example, ReorderID values "3", "x" and "1" sort as 1, 3, 10000, and LINQ orderby
                // keeps document order for ties.
                string tmpName;

                //// Sorting columns based on their column order.
                var attrNodes =
                    (from attr in GetXmlElements("Attributes", attributeInfo.Elements())
                     let reorderId = GetXmlElement("ReorderID", attr.Elements())
                     let isCustomCol = string.Equals((GetXmlElement("AttributeType", attr.Elements()) ?? new XElement("AttributeType", string.Empty)).Value, "2", StringComparison.Ordinal)
                     let id = (GetXmlElement(c_AttributeID, attr.Elements()) ?? new XElement(c_AttributeID, string.Empty)).Value
                     let showColumn = s_showAllColumns || !string.Equals((GetXmlElement("ShowHideStatus", attr.Elements()) ?? new XElement("ShowHideStatus", "1")).Value, "0", StringComparison.Ordinal)
                     let order = ((reorderId != null) && int.TryParse(reorderId.Value, out tmpId)) ? tmpId : 10000
                     where showColumn && !string.IsNullOrEmpty(id) && !idsToExclude.Contains(id)
                     orderby order
                     select new
                     {
                         // The element name comes from the id map when present (for custom columns
                         // that is their header), otherwise from SystemName.
                         Id = id,
                         NodeLocalName = attrIdColumnNodeMapping.TryGetValue(id, out tmpName) ? tmpName : (GetXmlElement("SystemName", attr.Elements()) ?? new XElement("SystemName", string.Empty)).Value,
                         HeaderName = (GetXmlElement("HeaderName", attr.Elements()) ?? new XElement("HeaderName", string.Empty)).Value,
                         IsSelected = showColumn,
                         Order = order,
                         IsCustomColumn = isCustomCol,
                         IsDeviceColumn = deviceColumnFieldTypeMapping.ContainsKey((GetXmlElement("FieldType", attr.Elements()) ?? new XElement("FieldType", string.Empty)).Value)
                     }).ToArray();

                // Without a JobDataList node nothing is written, as with the earlier early
                // returns.
                var jobListNode = GetXmlElement(c_JobDataList, worklist.Elements());
                if (jobListNode == null)
                {
                    return;
                }

                // Set from the first column of the first sample row; script rows are later given
                // this header so they group under the first report column.
                string defaultHeaderName = null;
                var scriptJobRows = new List<WorklistReport.JobRowRow>();
                // Counts script rows seen so far. Example: Sample, Script, Sample gives GroupId
                // 1/ScriptGroupId 0, GroupId 2/ScriptGroupId 0, GroupId 3/ScriptGroupId 1.
                int scriptGroupIndex = 0;
                long jobRowRecordIndex = 0;
                // JobData nodes with neither SampleInfo nor ScriptInfo are filtered out here, so
                // they do not advance the record index. A node with both is handled as a script,
                // but its DisplayString is looked up in SampleInfo.
                var allRowNodes =
                    from jd in GetXmlElements(c_JobData, jobListNode.Elements())
                    let ScriptNode = GetXmlElement("ScriptInfo", jd.Elements())
                    let SampleNode = GetXmlElement("SampleInfo", jd.Elements())
                    where SampleNode != null || ScriptNode != null
                    select new
                    {
                        Node = (SampleNode != null) ? SampleNode : ScriptNode,
                        IsScript = ScriptNode != null
                    };

                foreach (var rows in allRowNodes)
                {
                    // One-based, and incremented before use, so the first kept JobData gets
                    // GroupId 1.
                    jobRowRecordIndex++;

                    if (rows.IsScript)
                    {
                        // A script line becomes a single JobRow with column id "Script", order 0
                        // and the DisplayString text as its value, or null if there is none.
                        var dataRow = worklistInfoTable.JobRow.NewJobRowRow();
                        dataRow.ColumnId = dataRow.Column = "Script";
                        dataRow.ColumnOrder = 0;
                        dataRow.GroupId = jobRowRecordIndex;       // actual row group id.
                        dataRow.ScriptGroupId = scriptGroupIndex;   // script group id. This helps link script removing columns to their columns.
                        XElement node = GetXmlElement("DisplayString", rows.Node.Elements());
                        dataRow.Value = node != null ? node.Value : null;
                        dataRow.IsScript = true;
                        worklistInfoTable.JobRow.AddJobRowRow(dataRow);
                        // Kept so that their Column can be replaced once the first column header
                        // is known after the loop.
                        scriptJobRows.Add(dataRow);

                        scriptGroupIndex++;
                    }
                    else
                    {
                        // Fallback text shown for device CE columns that have no stored value.
                        string deviceColValue = Resources.WorklistReport_DeviceColumn_DefaultValue;

                        // Writes one JobRow per visible column for this sample, so the report data
                        // is a long table keyed by GroupId and ColumnOrder.
                        foreach (var col in attrNodes)
                        {
                            string sourceCol;
                            // Standard columns use their fixed element name; unmapped columns use
                            // the header for custom ones and SystemName otherwise.
                            if (!attrIdColumnNodeMapping.TryGetValue(col.Id, out sourceCol))
                            {
                                sourceCol = col.IsCustomColumn ? col.HeaderName : col.NodeLocalName;
                            }

                            var valueRow = worklistInfoTable.JobRow.NewJobRowRow();
                            valueRow.ColumnId = col.Id;
                            valueRow.Column = col.HeaderName;
                            valueRow.ColumnOrder = col.Order;
                            valueRow.GroupId = jobRowRecordIndex;
                            valueRow.ScriptGroupId = scriptGroupIndex;

                            if (defaultHeaderName == null)
                            {
                                defaultHeaderName = col.HeaderName;
                            }

                            if (col.IsCustomColumn || col.IsDeviceColumn)
                            {
                                // Custom and device values sit in SampleDataArray entries keyed by
                                // AttributeID; the DataValue of the first matching entry is used,
                                // or null when no entry matches.
                                var valueNodes =
                                    (from x in GetXmlElements("SampleDataArray", rows.Node.Elements())
                                     let attrId = (GetXmlElement(c_AttributeID, x.Elements()) ?? new XElement(c_AttributeID, string.Empty)).Value
                                     where string.Equals(attrId, col.Id, StringComparison.Ordinal)
                                     select (GetXmlElement("DataValue", x.Elements()) ?? new XElement("DataValue", string.Empty)).Value)
                                    .FirstOrDefault();

                                // The regex matches "CE_", one to six digits and a colon anywhere
                                // in the name, ignoring case. An empty device value for such a
                                // column gets the default text, unless the name contains "USER" in
                                // invariant upper case, in which case Value stays unset.
                                if ((col.IsDeviceColumn && string.IsNullOrEmpty(valueNodes)) &&
                                    this._CEColumnRegex.IsMatch(col.NodeLocalName))
                                {
                                    if (!col.NodeLocalName.ToUpper(CultureInfo.InvariantCulture).Contains("USER"))
                                    {
                                        valueRow.Value = deviceColValue;
                                    }
                                }
                                else
                                {
                                    valueRow.Value = valueNodes;
                                }
                            }
                            else
                            {
                                // Standard columns read the child of SampleInfo whose local name
                                // matches sourceCol, ignoring case, and get a null value when it
                                // is missing.
                                var valueNode = GetXmlElement(sourceCol, rows.Node.Elements());
                                valueRow.Value = (valueNode != null) ? valueNode.Value : null;
                            }

                            worklistInfoTable.JobRow.AddJobRowRow(valueRow);
                        }
                    }
                }

                // Normal case: at least one sample cell was written, so every script row is
                // labelled with the first column's header.
                if (defaultHeaderName != null)
                {
                    foreach (var row in scriptJobRows)
                    {
                        row.Column = defaultHeaderName;
                    }
                }
                else
                {
                    // Reached when no sample cell was written. On the first script row the first
                    // column only sets defaultHeaderName and each later column adds a JobRow with
                    // no value; on later script rows every column, the first included, adds such a
                    // row.
                    foreach (var row in scriptJobRows)
                    {
                        foreach (var col in attrNodes)
                        {
                            string sourceCol;
                            if (!attrIdColumnNodeMapping.TryGetValue(col.Id, out sourceCol))
                            {
                                sourceCol = col.IsCustomColumn ? col.HeaderName : col.NodeLocalName;
                            }

                            var valueRow = worklistInfoTable.JobRow.NewJobRowRow();
                            valueRow.ColumnId = col.Id;
                            valueRow.Column = col.HeaderName;
                            valueRow.ColumnOrder = col.Order;
                            valueRow.GroupId = row.GroupId;
                            valueRow.ScriptGroupId = row.ScriptGroupId;
                            if (defaultHeaderName == null)
                            {
                                defaultHeaderName = col.HeaderName;
                            }
                            else
                            {
                                worklistInfoTable.JobRow.AddJobRowRow(valueRow);
                            }
                        }

                        // Falls back to "Script" when there are no visible columns at all.
                        row.Column = defaultHeaderName ?? "Script";
                    }
                }

                // The instrument name comes from the default instrument configuration file when it
                // exists and is empty otherwise; it is written to the first Params row.
                var defaultInstrConfigXml = ConfigHelper.GetDefaultInstrConfigXml();
                if (File.Exists(defaultInstrConfigXml))
                {
                    IFensaVanRW configReader = new FensaVanRW(defaultInstrConfigXml);
                    worklistInfoTable.Params[0].InstrumentName = configReader.GetInstr().InstrName;
                }
                else
                {
                    worklistInfoTable.Params[0].InstrumentName = string.Empty;
                }

                // Overwrites the "Rdl_" copy with the typed dataset's XML; this is the file that
                // SetXmlSourceFilePath hands to the report.
                worklistInfoTable.WriteXml(tempWorklistFilePath);
                #endregion
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMeLevel.Error, "WorklistXmlProvider.TransformXmlToRdlFormat", "#Exception: " + e.Message);
                TraceMe.TracePrint(TraceMeLevel.Error, "WorklistXmlProvider.TransformXmlToRdlFormat", "#Error: Failed to transform Worklist XML into RDL compatible form.");
                throw;
            }
            finally
            {
                TraceMe.Exit(4, "WorklistXmlProvider.TransformXmlToRdlFormat");
            }
        }
        /// <summary>
        /// Gets the first matching xml element node with the matching nodeLocalName in the given given list of elements.
        /// </summary>
        /// <param name="nodeLocalName">Property element name.</param>
        /// <param name="elementList">List of elements.</param>
        /// <returns>First matching xml element or null.</returns>
        private XElement GetXmlElement(string nodeLocalName, IEnumerable <XElement> elementList)
        {
            foreach (XElement element in elementList)
            {
                // Compares only local names and ignores case and namespace, returning the first
                // match or null when the list is empty or has no match.
                if (string.Equals(element.Name.LocalName, nodeLocalName, StringComparison.OrdinalIgnoreCase))
                {
                    return element;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the matching xml elements with the given nodeLocalName in the given given list of elements.
        /// </summary>
        /// <param name="nodeLocalName">Property element name.</param>
        /// <param name="elementList">List of elements.</param>
        /// <returns>matching xml element or empty result.</returns>
        private IEnumerable<XElement> GetXmlElements(string nodeLocalName, IEnumerable<XElement> elementList)
        {
            // Lazy iterator: it yields every match in order, gives an empty sequence when none
            // match, and never returns null.
            foreach (XElement element in elementList)
            {
                if (string.Equals(element.Name.LocalName, nodeLocalName, StringComparison.OrdinalIgnoreCase))
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// Gets XmlNode node from list of nodes.
        /// </summary>
        /// <param name="nodeLocalName">Node Name.</param>
        /// <param name="nodeList">List of Nodes.</param>
        /// <returns>First matched Xml node.</returns>
        private XmlNode GetXmlNode(string nodeLocalName, XmlNodeList nodeList)
        {
            XmlNode returnValue = null;

            foreach (XmlNode node in nodeList)
            {
                // Same case-insensitive local-name rule as GetXmlElement, but for XmlNode lists;
                // returns null when nothing matches.
                if (string.Equals(node.LocalName, nodeLocalName, StringComparison.OrdinalIgnoreCase))
                {
                    returnValue = node;
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Releases COM objects.
        /// </summary>
        /// <param name="comObj">COM object.</param>
        private static void ReleaseComObject(object comObj)
        {
            // Marshal.ReleaseComObject throws for objects that are not COM objects, so null and
            // managed objects are skipped.
            if (comObj != null && System.Runtime.InteropServices.Marshal.IsComObject(comObj))
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(comObj);
            }
        }
        #endregion
    }
}
