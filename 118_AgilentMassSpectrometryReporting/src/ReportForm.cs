using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Linq;
using qt = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe;

namespace Agilent.MassSpectrometry.Reporting
{
    /// <summary>
    /// Report form.
    /// </summary>
    internal sealed class ReportForm : Form
    {
        /// <summary>
        /// Source XML and attached XSD organized in a <see cref="Dictionary{TKey,TValue}"/>.
        /// The key is the source XML info and value is <see cref="KeyValuePair{TKey,TValue}"/>.
        /// </summary>
        private Dictionary<ISourceXmlInfo, KeyValuePair<DataSet, DataSet>> _xmlSchemaMap;

        /// <summary>
        /// The report options.
        /// </summary>
        private IReportOptions _reportOptions;

        /// <summary>
        /// True if data source could be loaded.
        /// </summary>
        private Boolean _isSourceLoaded;

        /// <summary>
        /// The error messgage, it's set to null if no error occurs.
        /// </summary>
        private String _errMessage;

        /// <summary>
        /// Index of the page currently being printed.
        /// </summary>
        private int m_currentPageIndex;

        /// <summary>
        /// Rendered page streams used for printing.
        /// </summary>
        private IList<Stream> _streams;

        private IContainer components;

        private ReportViewer rptViewer;

        /// <summary>
        /// Event to be raised after successfully rendering a report.
        /// </summary>
        public event EventHandler<ReportEventArgs> ReportGenerated;

        /// <summary>
        /// Event to be raised if any error occurs while generating or rendering the report.
        /// </summary>
        public event EventHandler<ReportEventArgs> Error;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportForm"/> class.
        /// </summary>
        public ReportForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportForm"/> class.
        /// </summary>
        public ReportForm(IReportOptions reportOptions)
            : this()
        {
            qt.Entry(Category.Report, $"{nameof(ReportForm)}..ctor");
            try
            {
                try
                {
                    // Check pre-conditions.
                    TaskExecutor.TraceExecute(Utility.ValidateReportOptions, reportOptions);

                    // The options are stored only after validation succeeds, so a rejected options
                    // object never reaches the fields the other methods read.
                    this._reportOptions = reportOptions;
                    // Note: By default they are set to false so DO NOT change this.
                    rptViewer.LocalReport.EnableExternalImages = true;
                    rptViewer.LocalReport.EnableHyperlinks = true;

                    // Both handlers are attached only in this constructor, so a form built with
                    // the parameterless constructor has no sub-report data wiring and no error
                    // tracing.
                    rptViewer.ReportError += rptViewer_ReportError;
                    rptViewer.LocalReport.SubreportProcessing += LocalReport_SubreportProcessing;

                    // GetReportTitle reads the associated report, so it runs after _reportOptions
                    // is assigned; the caption becomes, for example, "Tuning Report".
                    this.Text = TaskExecutor.TraceExecute(() => this.GetReportTitle()) + " Report";

                }
                catch (Exception ex)
                {
                    // The exception is traced and rethrown, so the caller still sees the
                    // construction failure.
                    qt.TraceException(Category.Report, $"{nameof(ReportForm)}..ctor", ex);
                    throw;
                }
            }
            finally
            {
                qt.Exit(Category.Report, $"{nameof(ReportForm)}..ctor");
            }
        }

        void rptViewer_ReportError(object sender, ReportErrorEventArgs e)
        {
            qt.Entry(Category.Report, $"{nameof(ReportForm)}.{nameof(rptViewer_ReportError)}");
            try
            {
                try
                {
                    // Trace this error as warning, one cannot really handle this.
                    qt.TraceWarning(Category.Report, $"{nameof(ReportForm)}.{nameof(rptViewer_ReportError)}", "Report '" + this._reportOptions.AssociatedReport.Name + "' rendering has exception #Exception: " + e.Exception.ToString());
                }
                catch (Exception exc)
                {
                    // A failure while tracing, such as a null associated report, is reduced to a
                    // print line so the viewer's error event never throws back into the viewer.
                    qt.TracePrint(Category.Report, $"{nameof(ReportForm)}.{nameof(rptViewer_ReportError)}", "Excption: " + exc.Message);
                }
            }
            finally
            {
                qt.Exit(Category.Report, $"{nameof(ReportForm)}.{nameof(rptViewer_ReportError)}");
            }
        }

        /// <summary>
        /// Handles the Load event of the ReportForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ReportForm_Load(Object sender, EventArgs e)
        {
            // The category string is built once and shared by the entry, exception and exit
            // traces.
            String category = Utility.GetClassNameAndMethodName(MethodInfo.GetCurrentMethod());
            qt.Entry(Category.Report, category);
            try
            {
                try
                {
                    // Order matters: data sources must be bound before the definition is loaded,
                    // and both before the viewer refreshes.
                    TaskExecutor.TraceExecute(this.LoadSourceXml);
                    TaskExecutor.TraceExecute(this.LoadReports);
                    TaskExecutor.TraceExecute(this.rptViewer.RefreshReport);

                    // Raise our event as all steps were successful.
                    TaskExecutor.TraceExecute(this.OnReportGenerated, new ReportEventArgs(_reportOptions));
                }
                catch (Exception exc)
                {
                    // Any failure in the steps above is raised as an Error event and the form
                    // closes itself; ReportGenerated is then never raised.
                    qt.TraceException(Category.Report, category, exc);
                    TaskExecutor.TraceExecute(this.OnError, new ReportEventArgs(_reportOptions, exc));
                    this.Close();
                }
            }
            finally
            {
                qt.Exit(Category.Report, category);
            }
        }

        /// <summary>
        /// Subreports are looked up by report name, data source names on the Microsoft report viewer instance will be loaded to satisfy the requirements.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LocalReport_SubreportProcessing(Object sender, SubreportProcessingEventArgs e)
        {
            // Join data sets and report names of our source. Where data set name match report name add the dataset to the event arg.
            var dsAndPaths = from ds in this.rptViewer.LocalReport.DataSources
                             let datasetNames = (e.DataSourceNames)
                             from rs in datasetNames
                             select new
                             {
                                 // Every data source of the local report is paired with every name
                                 // the sub-report asks for; with 3 sources and 2 requested names
                                 // that is 6 pairs.
                                 ds = ds, // Report Data Set instance.
                                 rs = rs  // Report Name
                             };

            // Names are matched ignoring case, so a sub-report asking for "run_peak" receives a
            // source named "Run_Peak".
            var matchedDataSet = from dsp in dsAndPaths
                                 where String.Equals(dsp.ds.Name, dsp.rs, StringComparison.OrdinalIgnoreCase)
                                 select dsp.ds;

            foreach (var ds in matchedDataSet)
            {
                // A new ReportDataSource wraps the same value, so the sub-report reads the data
                // already bound to the main report.
                e.DataSources.Add(new ReportDataSource(ds.Name, ds.Value));
            }
        }

        /// <summary>
        /// Loads source xml and xsd based on report template defined in report options. This method is supposed to be called when the form's Load event is raised.
        /// </summary>
        private void LoadSourceXml()
        {
            // Based on selected XSD & Report Template load all source data and bind to reportview control.
            var xsdFilePaths = (from t in this.GetReportTemplates()
                                select t.RdlXsdPath)
                                .Distinct(StringComparer.OrdinalIgnoreCase)
                                .ToDictionary(t => t, t => t, StringComparer.OrdinalIgnoreCase);

            // Duplicate source entries are removed with the custom comparer so the same XML is not
            // bound twice.
            var comparer = new SourceXmlInfoComparer();
            var xmlInfo = this.GetSourceXmlInfo().Distinct(comparer).ToList();

            // split/partition with respect to XSD. This will help identify the ones with no source data.
            var noSourceXmlInfo = (from xsd in xsdFilePaths.Except(xmlInfo.Select(s => new KeyValuePair<string, string>(s.XsdFilePath, s.XsdFilePath)))
                                   select xsd.Key).ToArray();

            // Clear any data sources already exists. This step is needed as reports can have sub reports.
            rptViewer.LocalReport.DataSources.Clear();

            var xsdUsedForSourceXml = from s in xmlInfo
                                      from xsd in xsdFilePaths
                                      where String.Equals(s.XsdFilePath, xsd.Key, StringComparison.OrdinalIgnoreCase)
                                      select s;

            // ToArray takes a snapshot because the loop removes items from xmlInfo, which the
            // query enumerates.
            foreach (var xsdMap in xsdUsedForSourceXml.ToArray())
            {
                // Removing the entry leaves xmlInfo holding only sources whose XSD no template
                // declares; those are handled below.
                xmlInfo.Remove(xsdMap);

                // The first failure for a declared XSD stops the method, leaving _isSourceLoaded
                // false and _errMessage set so LoadReports shows the error report.
                if (!this.PopulateDataSourceOfLocalReport(xsdMap.XsdFilePath, xsdMap.XmlSourceFilePath, true))
                {
                    qt.TraceError(Category.Report, $"{nameof(ReportForm)}.{nameof(LoadSourceXml)}", "Source XML loading failed for {0}.", xsdMap.XmlSourceFilePath);
                    return;
                }
            }

            // Sources whose XSD is not used by any template are still loaded so sub-reports can
            // find their data sources.
            if (xmlInfo.Count > 0)
            {
                qt.TraceWarning(Category.Report, $"{nameof(ReportForm)}.{nameof(LoadSourceXml)}", "Extra source XML's detected which are not defined vai config file or any other mechanism. Attemting to load these XML's.");

                foreach (var xsdMap in xmlInfo)
                {
                    // Make sure these source XML are loaded and available for sub-report.
                    qt.TracePrint(Category.Report, $"{nameof(ReportForm)}.{nameof(LoadSourceXml)}", "#Info: Loading source XML: " + xsdMap.XmlSourceFilePath + ", XSD: " + xsdMap.XsdFilePath);
                    if (!this.PopulateDataSourceOfLocalReport(xsdMap.XsdFilePath, xsdMap.XmlSourceFilePath, true))
                    {
                        qt.TracePrint(Category.Report, $"{nameof(ReportForm)}.{nameof(LoadSourceXml)}", "#Warning: Source XML loading failed {" + xsdMap.XmlSourceFilePath + "}. Attemting to continue with defaults.");
                        // A failure here is not treated as fatal: the error is cleared and the
                        // source marked loaded so the report still renders.
                        _errMessage = null;
                        _isSourceLoaded = true;
                    }
                }
            }

            // XSDs declared by templates but with no source XML are bound with schema only, so
            // their tables exist empty and the report renders blank instead of failing.
            if (noSourceXmlInfo.Length > 0)
            {
                qt.TraceWarning(Category.Report, $"{nameof(ReportForm)}.{nameof(LoadSourceXml)}", "Extra XSD's detected which are defined on inner report templates however do not have corresponding source XML's. Loading schema without data.");

                foreach (string xsdPath in noSourceXmlInfo)
                {
                    // try populating data sources with only schema and see if we can run the report. Sometimes some reports like XIC on 8000 do not have XIC AscInst/Data.xml file.
                    // becase data.xml files are missing, so we want report to use XSD for and schema and render them blank wihtout any data.
                    if (!this.PopulateDataSourceOfLocalReport(xsdPath, null, false))
                    {
                        qt.TraceWarning(Category.Report, $"{nameof(ReportForm)}.{nameof(LoadSourceXml)}", "XSD only load failed {" + xsdPath + "}. Attemting to continue...");
                        // As above, a schema-only failure is cleared so rendering continues.
                        _errMessage = null;
                        _isSourceLoaded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Populates the data source of rpt viewer.
        /// </summary>
        /// <param name="xsdPath">The XSD path.</param>
        /// <param name="sourceXmlPath">The source XML path.</param>
        /// <param name="loadSourceXml">If set to <c>true</c> load source XML, otherwise skip.</param>
        /// <returns>True if successful else false.</returns>
        private Boolean PopulateDataSourceOfLocalReport(String xsdPath, String sourceXmlPath, Boolean loadSourceXml)
        {
            // A missing or unreadable XSD fails before any data source is added for it.
            if (!Utility.CheckFileAccess(xsdPath))
            {
                _errMessage = String.Format(ReportFormResources.RDL_ReportForm_ReportXSDNotLoaded, this.GetReportTitle(), _reportOptions.SelectedReportTemplate.RdlXsdPath);
                _isSourceLoaded = false;

                qt.TracePrint(Category.Report, MethodInfo.GetCurrentMethod().ToString(), _errMessage);
                return false;
            }

            // Initialize data source.
            DataSet dataSource = new DataSet(); // DataTables do not forget to sync with data source later

            // Load XSD / Schema
            try
            {
                // The schema is read first so dataSource holds the declared tables, columns and
                // data set name.
                using (FileStream fsXsd = new FileStream(xsdPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    dataSource.ReadXmlSchema(fsXsd);
                }
            }
            catch (Exception ex)
            {
                qt.TraceException(Category.Report, $"{nameof(ReportForm)}.{nameof(PopulateDataSourceOfLocalReport)}", ex);
                _errMessage = String.Format(ReportFormResources.RDL_ReportForm_ReportXSDNotLoaded, this.GetReportTitle(), xsdPath);
                _errMessage = _errMessage + Environment.NewLine + ex.Message;
                _isSourceLoaded = false;
                return false;
            }

            // Data goes into a separate set so its inferred tables can be merged with the schema
            // below.
            DataSet ds2 = new DataSet();
            // The schema's data set name is copied because data source names are built from it.
            ds2.DataSetName = dataSource.DataSetName; // Copy the name of the data set to which we just added the schema elements.

            // When loadSourceXml is false, ds2 stays empty and only schema tables are copied into
            // it.
            if (loadSourceXml)
            {
                if (!Utility.CheckFileAccess(sourceXmlPath))
                {
                    _errMessage = String.Format(ReportFormResources.RDL_ReportForm_ReportSourceXmlNotLoaded, this.GetReportTitle(), _reportOptions.SelectedReportTemplate.RdlXsdPath);
                    _isSourceLoaded = false;

                    qt.TraceError(Category.Report, MethodInfo.GetCurrentMethod().ToString(), "Failed to load source XML '{0}' for report '{1}'.", new Object[]{
                                                               _reportOptions.SelectedReportTemplate.RdlXsdPath, this.GetReportTitle() });
                    return false;
                }

                try
                {
                    using (FileStream fsSourceXml = new FileStream(sourceXmlPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // InferSchema builds tables from the XML itself, so columns the XSD
                        // declares but the XML lacks are absent and are added below.
                        ds2.ReadXml(fsSourceXml, XmlReadMode.InferSchema);
                    }
                }
                catch (Exception ex)
                {
                    qt.TraceException(Category.Report, $"{nameof(ReportForm)}.{nameof(PopulateDataSourceOfLocalReport)}", ex);
                    _errMessage = String.Format(ReportFormResources.RDL_ReportForm_ReportSourceXmlNotLoaded, this.GetReportTitle(), _reportOptions.SelectedReportTemplate.RdlXsdPath);
                    _isSourceLoaded = false;
                    _errMessage = _errMessage + Environment.NewLine + ex.Message;
                    _isSourceLoaded = false;
                    return false;
                }
            }

            // Primary keys will be created by the ReadXml method and we create a new data set
            // and then add the primary key data table to it in a manner that emulated the cardinality of the tables.
            // Thus we lose this primary key metadata and we need to explicitly add the
            // primary columns. This process is still better as it copies all tables from the source dataset inferred from the XML file.
            var dataColumnMappings = from t in dataSource.Tables.OfType<DataTable>()
                                     from t2 in ds2.Tables.OfType<DataTable>()
                                     where String.Equals(t.TableName, t2.TableName, StringComparison.OrdinalIgnoreCase)
                                     from c in t.Columns.OfType<DataColumn>()
                                     where t2.Columns[c.ColumnName] == null
                                        && !String.Equals(c.ColumnName, t2.TableName, StringComparison.OrdinalIgnoreCase)
                                     select c;

            // Loop through all primary key columns and assign.
            foreach (var row in dataColumnMappings)
            {
                // Only schema columns missing from a same-named inferred table are added, with
                // type, expression, mapping, default and date mode copied; a column named like its
                // own table is skipped.
                DataColumn col = new DataColumn(row.ColumnName, row.DataType, row.Expression, row.ColumnMapping);
                col.DefaultValue = row.DefaultValue;
                col.DateTimeMode = row.DateTimeMode;
                ds2.Tables[row.Table.TableName].Columns.Add(col);
            }

            // Copy schema from schema from data source.
            foreach (DataTable dt in dataSource.Tables.OfType<DataTable>().Where(t => ds2.Tables[t.TableName] == null))
            {
                // Schema tables with no counterpart in the data are copied in empty so the report
                // still finds them.
                ds2.Tables.Add(dt.Copy());
            }

            // Data exists somewhere in 'ds2', draw Data set name from 'dataSource' as it has schema associated.
            _isSourceLoaded = true;

            foreach (DataTable dt in ds2.Tables)
            {
                // Each table becomes a source named DataSetName_TableName; for data set "Tune" and
                // table "Peak" the name is "Tune_Peak".
                ReportDataSource reportDataSource = new ReportDataSource(dataSource.DataSetName + "_" + dt.TableName, dt);
                rptViewer.LocalReport.DataSources.Add(reportDataSource);
            }

            return true;
        }
        /// <summary>
        /// Loads report definition file. This method is supposed to be called when the form's Load event is raised.
        /// </summary>
        private void LoadReports()
        {
            if (!_isSourceLoaded)
            {
                // Without loaded data the embedded error report is shown, with the last error
                // message as its only parameter.
                rptViewer.LocalReport.ReportEmbeddedResource = "Agilent.MassSpectrometry.Reporting.RdlReports.ErrorReport.rdlc";
                var param = new ReportParameter("paramErrorMessage", _errMessage);
                rptViewer.LocalReport.SetParameters(new ReportParameter[] { param });

                return;
            }

            String reportPath = Path.Combine(_reportOptions.SelectedReportTemplate.RdlFolderPath, _reportOptions.SelectedReportTemplate.FileName);

            if (!Utility.CheckFileAccess(reportPath))
            {
                // A missing template file also falls back to the error report, naming the path.
                rptViewer.LocalReport.ReportEmbeddedResource = "Agilent.MassSpectrometry.Reporting.RdlReports.ErrorReport.rdlc";
                var param = new ReportParameter("paramErrorMessage", "Failed to load report file -\n" + reportPath);
                rptViewer.LocalReport.SetParameters(new ReportParameter[] { param });

                return;
            }

            XmlDocument docReport = new XmlDocument();
            // No resolver is set, so external entities and DTDs referenced by the RDL are not
            // fetched.
            docReport.XmlResolver = null;

            // Load the selected RDL report definition
            using (var fsRdl = File.Open(reportPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (Stream rdl = fsRdl)
            {
                // The same stream feeds the viewer and the XmlDocument; the position is reset
                // between them.
                rptViewer.LocalReport.LoadReportDefinition(rdl);
                rdl.Position = 0; // LoadReportDefinition() changes position above.
                docReport.Load(rdl);
            }

            // Parameters are set after the definition is loaded because they must match parameters
            // it declares.
            TaskExecutor.TraceExecute(this.SetReportParameters, docReport);

            // Set all sub Reports, if any.
            Dictionary<String, String> invalidSubreportPaths;
            Dictionary<String, String> subReportPaths = this.GetSubReportPaths(out invalidSubreportPaths);

            foreach (var reportPathPair in subReportPaths)
            {
                reportPath = reportPathPair.Value;

                using (var fsSubRpt = File.Open(reportPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (Stream subRpt = fsSubRpt)
                {
                    // Each sub-report is registered under the name the main report uses to
                    // reference it.
                    rptViewer.LocalReport.LoadSubreportDefinition(reportPathPair.Key, subRpt);
                }
            }
        }

        /// <summary>
        /// Sets the report parameters if any defined in RDL, and parameters set on IRdlReportTemplate instance.
        /// </summary>
        /// <param name="rdlTemplateDoc"></param>
        private void SetReportParameters(XmlDocument rdlTemplateDoc)
        {
            var template = this._reportOptions.SelectedReportTemplate;

            // Templates without parameters skip RDL parsing entirely.
            if (!Utility.HasParameters(template))
            {
                return;
            }

            // Parameter elements are found by tag name anywhere in the RDL document.
            XmlNodeList xmlParams = rdlTemplateDoc.DocumentElement.GetElementsByTagName("ReportParameter");

            if (xmlParams.Count < 1)
            {
                qt.TraceWarning(Category.Report, $"{nameof(ReportForm)}.{nameof(SetReportParameters)}", "No parameters are defined in RDL file " + template.FileName + ". However parameters are set on IRdlReportTemplate, ignoring and attempting to continue.");
                return;
            }

            // Set the arguments that we can create, we are not going to set ParameterCollection yet, collect all parameters in the collection and then set.
            var paramsToAdd = (from n in xmlParams.OfType<XmlNode>()               
                               let name = (from a in n.Attributes.OfType<XmlAttribute>()
                                           where (string.Equals(a.LocalName, "Name", StringComparison.OrdinalIgnoreCase)) select a).FirstOrDefault()
                               where name != null
                               from p in template.Parameters
                               where p != null && (string.Equals(p.Name, name.InnerText, StringComparison.OrdinalIgnoreCase))
                               group p by p.Name into paramGroup // use p.Name as grouping factor
                               select (ReportParameter)paramGroup.FirstOrDefault()).ToArray();

            // Counts differ when either side has parameters the other lacks; a warning lists both
            // sides but the matched ones are still set.
            if (xmlParams.Count != paramsToAdd.Length)
            { // if less parameters were selected.
                var paramsRDL = xmlParams.OfType<XmlNode>().Select(n => new { n = n, name = (from a in n.Attributes.OfType<XmlAttribute>() where string.Equals(a.LocalName, "Name", StringComparison.OrdinalIgnoreCase) select a).FirstOrDefault() });
                var rdlParamsNotSet = paramsRDL.Where(a => a.name != null && (paramsToAdd.Where(p => string.Equals(p.Name, a.name.InnerText, StringComparison.OrdinalIgnoreCase)).FirstOrDefault() == null)).Select(a => a.name.InnerText).ToArray();
                var iRdlNotDefined = template.Parameters.Where(n => n != null && (paramsToAdd.Where(p => (String.Equals(p.Name, n.Name, StringComparison.OrdinalIgnoreCase)))).FirstOrDefault() == null).Select(n => n.Name).ToArray();

                StringBuilder message = new StringBuilder(100);

                if (rdlParamsNotSet.Length > 0)
                {
                    message.Append("Parameters not set on IRdlReportTemplate instance: ");
                    foreach (var item in rdlParamsNotSet)
                    {
                        message.Append(item).Append(",");
                    }

                    // Removes the trailing comma after the last name.
                    message.Length -= 1;
                }

                if (iRdlNotDefined.Length > 0)
                {
                    message.Append(" Parameters undefined in RDL report template {").Append(template.FileName).Append("}: ");
                    foreach (var item in iRdlNotDefined)
                    {
                        message.Append(item).Append(",");
                    }

                    message.Length -= 1;
                }

                qt.TraceWarning(Category.Report, $"{nameof(ReportForm)}.{nameof(SetReportParameters)}", "Parameters defined in RDL file " + template.FileName + " and parameters set on IRdlReportTemplate do not match. " + message.ToString());
            }

            // SetParameters is called only with a non-empty array of matched parameters.
            if (paramsToAdd.Length > 0)
            {
                rptViewer.LocalReport.SetParameters(paramsToAdd);
            }
            else
            {
                qt.TraceWarning(Category.Report, $"{nameof(ReportForm)}.{nameof(SetReportParameters)}", "Parameters defined in RDL file " + template.FileName + " and parameters set on IRdlReportTemplate do not match at all. Cannot set parameters on LocalReport. Attempting to continue.");
            }
        }

        /// <summary>
        /// Gets the sub report paths by parsing the assoicated report definition.
        /// </summary>
        /// <param name="invalidSubreportPaths">The invalid subreport paths.</param>
        /// <returns>Sub-report paths, empty dictionary otherwise.</returns>
        private Dictionary<String, String> GetSubReportPaths(out Dictionary<String, String> invalidSubreportPaths)
        {
            // Sub-reports whose file is missing are collected here instead of failing the load.
            invalidSubreportPaths = new Dictionary<string, string>(2);
            Dictionary<String, String> subReportPaths = new Dictionary<string, string>();

            var testPaths = _reportOptions.SelectedReportTemplate.GetSubReportTemplates();

            if (testPaths == null || testPaths.Length < 1)
            {
                return subReportPaths;
            }

            string[] validFileExtensions = new string[] { ".rdlc", ".rdl" };
            Queue<XmlNode> subReportCollection = new Queue<XmlNode>();

            // Templates are walked breadth first; nested templates are appended as they are found.
            Queue<IRdlReportTemplate> subReportTemplates = new Queue<IRdlReportTemplate>(testPaths);
            var destPath = _reportOptions.SelectedReportTemplate.RdlFolderPath;

            while (subReportTemplates.Count > 0)
            {
                var subReportTemplate = subReportTemplates.Dequeue();

                if ((subReportTemplate != null) && !string.IsNullOrEmpty(subReportTemplate.FileName)
                                                && !string.IsNullOrEmpty(subReportTemplate.RdlFolderPath))
                {
                    //  Break out of sub-reports of sub-reports
                    testPaths = subReportTemplate.GetSubReportTemplates();
                    if (testPaths != null && testPaths.Length > 0)
                    {
                        foreach (var t in testPaths)
                        {
                            // Only templates with both a file name and folder are queued, so each
                            // dequeued one can be resolved to a path.
                            if ((t != null) && !string.IsNullOrEmpty(t.FileName) && !string.IsNullOrEmpty(t.RdlFolderPath))
                            {
                                subReportTemplates.Enqueue(t);
                            }
                        }
                    }

                    // get full path to the rdl/rdlc.
                    string reportFilePath = Path.Combine(subReportTemplate.RdlFolderPath,
                                                            subReportTemplate.FileName);

                    // The sub-report key is the file name without extension, the name RDL uses in
                    // ReportName.
                    string subreportName = Path.GetFileNameWithoutExtension(subReportTemplate.FileName);


                    if (!Utility.CheckFileAccess(reportFilePath))
                    {
                        if (!invalidSubreportPaths.ContainsKey(subreportName))
                        {
                            invalidSubreportPaths.Add(subreportName, reportFilePath);
                        }
                        continue;
                    }
                    else if (!subReportPaths.ContainsKey(subreportName))
                    {
                        // add the first entry of the report file info.
                        subReportPaths.Add(subreportName, reportFilePath);

                        // analyze subreports.
                        XmlDocument docReport = new XmlDocument();
                        docReport.XmlResolver = null;
                        docReport.Load(reportFilePath);

                        foreach (XmlNode node in docReport.GetElementsByTagName("Subreport"))
                        {
                            subReportCollection.Enqueue(node);
                        }

                        docReport = null;

                        while (subReportCollection.Count > 0)
                        {
                            // check each sub report.
                            XmlNode att = subReportCollection.Dequeue();

                            // ReportName is the element name, not element value.
                            var reportName = (from a in att.ChildNodes.OfType<XmlNode>() where string.Equals(a.Name, "ReportName", StringComparison.OrdinalIgnoreCase) select a).FirstOrDefault();

                            // Subreport elements without a ReportName child are ignored.
                            if (reportName != null)
                            {
                                bool validPath = false;

                                // with correct file extensions.
                                foreach (String fileExtension in validFileExtensions)
                                {
                                    // Nested sub-reports are looked up in the folder of the
                                    // template being processed, trying .rdlc then .rdl.
                                    string filePath = subReportTemplate.RdlFolderPath;
                                    string path = Path.Combine(filePath, reportName.InnerText + fileExtension);

                                    // A name already registered is not added again, which also
                                    // stops sub-reports that refer to each other from looping.
                                    if (Utility.CheckFileAccess(path) && (!subReportPaths.ContainsKey(reportName.InnerText)))
                                    {
                                        subReportPaths.Add(reportName.InnerText, path);
                                        validPath = true;

                                        // analyze nested sub reports.
                                        docReport = new XmlDocument();
                                        docReport.XmlResolver = null;

                                        // Load Sub Report
                                        docReport.Load(path);

                                        // Check inner sub reports
                                        foreach (XmlNode node in docReport.GetElementsByTagName("Subreport"))
                                        {
                                            subReportCollection.Enqueue(node);
                                        }
                                        docReport = null;
                                        break;
                                    }
                                }
                                if (!validPath && !invalidSubreportPaths.ContainsKey(subreportName))
                                {
                                    // Record paths with exceptions.
                                    invalidSubreportPaths.Add(reportName.InnerText, reportFilePath);
                                }
                            }
                            // else => the reports are not dynamically created or modified from the original RDL file.
                        }
                    }
                }
            }

            return subReportPaths;
        }

        /// <summary>
        /// Uses the Yield based lazy computation model to enumerate the source XML info of the report.
        /// </summary>
        /// <returns>Report's source XML info interface.</returns>
        private IEnumerable<ISourceXmlInfo> GetSourceXmlInfo()
        {
            // Options not of the multi-source type yield one source built from the single XML path
            // and the selected template's XSD.
            var xmlOpts = this._reportOptions as IMuiltiSourceXmlReportOptions;
            if (xmlOpts == null)
            {
                yield return new SourceXmlInfo()
                {
                    XmlSourceFilePath = this._reportOptions.XmlSourceFilePath,
                    XsdFilePath = this._reportOptions.SelectedReportTemplate.RdlXsdPath
                };
            }
            else
            {
                foreach (ISourceXmlInfo xmlInfo in xmlOpts.SourceXmlInfo)
                {
                    yield return xmlInfo;
                }
            }
        }

        /// <summary>
        /// Uses the Yield based lazy computation model to discover RDL reports to determine wheter the report has subreports.
        /// </summary>
        /// <returns>Enumerable RDL report template.</returns>
        private IEnumerable<IRdlReportTemplate> GetReportTemplates()
        {
            // Breadth-first walk starting at the selected template; null entries are skipped and
            // each template's sub-templates are queued after it.
            var reportQueue = new Queue<IRdlReportTemplate>(new IRdlReportTemplate[] { this._reportOptions.SelectedReportTemplate });

            // Get base report
            IRdlReportTemplate rdlTestRpt;

            while (reportQueue.Count > 0)
            {
                rdlTestRpt = reportQueue.Dequeue();

                if (rdlTestRpt == null)
                {
                    continue;
                }

                yield return rdlTestRpt;

                // Get sub-reports
                var testPaths = rdlTestRpt.GetSubReportTemplates();

                if (testPaths != null && testPaths.Length >= 1)
                {
                    foreach (var subRdlReport in testPaths)
                    {
                        reportQueue.Enqueue(subRdlReport);
                    }
                }
            }
        }

        /// <summary>
        /// Saves report contents to file. Performs format conversion when filesafe report format is not RDL.
        /// </summary>
        public void Save()
        {
            // Data binding.
            TaskExecutor.TraceExecute(this.LoadSourceXml);
            // Data and definition are loaded here as well because saving can happen without the
            // form being shown.
            TaskExecutor.TraceExecute(this.LoadReports);

            // Failure raises the stored error message as a ReportException instead of writing the
            // error report to disk.
            if (!_isSourceLoaded)
            {
                throw new ReportException(this._errMessage);
            }

            Warning[] warnings;
            String[] streamIds;
            String mimeType, encoding, extension;

            // Render the report.
            byte[] reportContents = this.rptViewer.LocalReport.Render(this._reportOptions.ReportOutputOption.ToString(), null, out mimeType,
                out encoding,
                out extension,
                out streamIds,
                out warnings);

            // The output format name comes from the report options' output option as text.
            string folder = Path.GetDirectoryName(_reportOptions.DestinationFilePath);

            // Create folder if not exist.
            try
            {
                Utility.CheckFileAccess(folder, true);
            }
            catch (Exception missing) when (missing is DirectoryNotFoundException || missing is FileNotFoundException)
            {
                // A missing folder is created; any other access failure aborts the save.
                Directory.CreateDirectory(folder);
            }
            catch (Exception exc)
            {
                String errMessage = String.Format(ReportFormResources.RDL_ReportForm_ReportPathCouldNotBeCreated, this._reportOptions.AssociatedReport.Name, _reportOptions.DestinationFilePath);
                throw new ReportException(errMessage, exc);
            }

            try
            {

                // Save it to the specified path
                using (FileStream file = new FileStream(_reportOptions.DestinationFilePath, FileMode.Create))
                {
                    file.Write(reportContents, 0, reportContents.Length);
                }

                TaskExecutor.TraceExecute(this.OnReportGenerated, new ReportEventArgs(_reportOptions));
            }
            catch (Exception ex)
            {
                qt.TraceException(Category.Report, $"{nameof(ReportForm)}.{nameof(Save)}", ex);
                _errMessage = String.Format(ReportFormResources.RDL_ReportForm_CanNotCreateFile, this._reportOptions.DestinationFilePath, GetReportTitle());
                throw new ReportException(_errMessage, ex);
            }
        }

        /// <summary>
        /// Gets the report title if defined otherwise name as a default.
        /// </summary>
        /// <returns>Title.</returns>
        private String GetReportTitle()
        {
            return String.IsNullOrEmpty(this._reportOptions.AssociatedReport.DisplayTitle) ? this._reportOptions.AssociatedReport.Name : this._reportOptions.AssociatedReport.DisplayTitle;
        }

        /// <summary>
        /// Prints the report to printer based on output path set in report options.
        /// </summary>
        public void PrintReport()
        {
            try
            {
                // Data binding.
                TaskExecutor.TraceExecute(this.LoadSourceXml);
                TaskExecutor.TraceExecute(this.LoadReports);

                // Pages are rendered to temporary EMF streams, printed one per page, then closed.
                if (_isSourceLoaded)
                {
                    // Export report
                    this.Export();

                    // Do NOT dispose page stream instances here;

                    m_currentPageIndex = 0;

                    // Print page
                    this.Print();

                    // clean up stream objects.
                    this.CleanUp();

                    TaskExecutor.TraceExecute(this.OnReportGenerated, new ReportEventArgs(_reportOptions));
                }
                else
                {
                    // The ReportException is rethrown unchanged; other failures are wrapped with a
                    // printing message.
                    throw new ReportException(_errMessage);
                }
            }
            catch (ReportException)
            {
                throw;
            }
            catch (Exception exc)
            {
                qt.TraceException(Category.Report, $"{nameof(ReportForm)}.{nameof(PrintReport)}", exc);
                _errMessage = String.Format(ReportFormResources.RDL_ReportForm_PrintingError, this.GetReportTitle(), _reportOptions.DestinationFilePath, exc.Message);
                throw new ReportException(_errMessage, exc);
            }
        }

        /// <summary>
        /// Create a stream object to destination internal directory with report definition extension.. Render the report using given RdlRenderingExtension
        /// </summary>
        /// <param name="name"></param>
        /// <param name="fileNameExtension"></param>
        /// <param name="encoding"></param>
        /// <param name="mimeType"></param>
        /// <param name="willSeek"></param>
        /// <returns></returns>
        private Stream CreateStream(string name, string fileNameExtension, Encoding encoding,
         string mimeType, Boolean willSeek)
        {
            // Each rendered page goes to a new temp file stream, kept in _streams for printing and
            // cleanup.
            Stream stream = new FileStream(Utility.GetTempFilePath(this._reportOptions.AssociatedReport, fileNameExtension), FileMode.Create);
            _streams.Add(stream);
            return stream;
        }

        /// <summary>
        /// Render report to images
        /// </summary>
        private void Export()
        {
            // EMF output gives one metafile stream per page that PrintPage draws.
            string deviceInfo = "<DeviceInfo>" +
            "  <OutputFormat>EMF</OutputFormat>" +
            "</DeviceInfo>";

            _streams = new List<Stream>();
            Warning[] warnings;
            rptViewer.LocalReport.Render("Image", deviceInfo, CreateStream, out warnings);

            // Streams are rewound because rendering leaves them at their end.
            foreach (Stream stream in _streams)
                stream.Position = 0;
        }

        /// <summary>
        /// Print page to the printer.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ev"></param>
        private void PrintPage(object sender, PrintPageEventArgs ev)
        {
            // Pages are drawn in order using m_currentPageIndex, which PrintReport resets to zero
            // before printing.
            Metafile pageImage = new Metafile(_streams[m_currentPageIndex]);
            ev.Graphics.DrawImage(pageImage, ev.PageBounds);
            m_currentPageIndex++;
            // Printing continues until every rendered stream is drawn; 3 streams give 3 pages.
            ev.HasMorePages = (m_currentPageIndex < _streams.Count);
        }

        /// <summary>
        /// Print all the pages in our stream
        /// </summary>
        private void Print()
        {
            // For printing, the destination path holds the printer name.
            string printerName = _reportOptions.DestinationFilePath;

            if ((_streams == null) || (_streams.Count == 0))
            {
                return;
            }

            PrintDocument printDoc;
            IReportPrintOptions printOptions = _reportOptions as IReportPrintOptions;
            if (printOptions != null)
            {
                printDoc = printOptions.PrintDocument;
            }
            else
            {
                printDoc = new PrintDocument();
            }

            using (printDoc)
            {
                printDoc.PrinterSettings.PrinterName = printerName;
                // An invalid printer is reported through the Error event instead of an exception.
                if (!printDoc.PrinterSettings.IsValid)
                {
                    String message = String.Format(ReportFormResources.RDL_ReportForm_PrinterSettingsInvalid, printerName);
                    ReportException ex = new ReportException(message);
                    this.OnError(new ReportEventArgs(_reportOptions, ex, ReportNotification.Error));
                    return;
                }

                printDoc.PrintPage += this.PrintPage;
                printDoc.Print();
            }
        }

        /// <summary>
        /// Closes and releases the rendered page streams.
        /// </summary>
        private void CleanUp()
        {
            if (_streams != null)
            {
                foreach (Stream stream in _streams)
                    stream.Close();
                // Clearing the list and index lets a later print start fresh.
                _streams = null;
            }
            m_currentPageIndex = 0;
        }

        private void OnReportGenerated(ReportEventArgs e)
        {
            EventHandler<ReportEventArgs> handler = ReportGenerated;

            handler?.Invoke(this, e);
        }

        private void OnError(ReportEventArgs e)
        {
            EventHandler<ReportEventArgs> handler = Error;

            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportForm));
            this.rptViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this.SuspendLayout();
            // 
            // rptViewer
            // 
            resources.ApplyResources(this.rptViewer, "rptViewer");
            this.rptViewer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rptViewer.Name = "rptViewer";
            // 
            // ReportForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.rptViewer);
            this.Name = "ReportForm";
            this.Load += new System.EventHandler(this.ReportForm_Load);
            this.ResumeLayout(false);

        }
    }
}
