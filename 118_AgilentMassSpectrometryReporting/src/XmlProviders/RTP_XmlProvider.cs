using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.Reporting.Properties;
using Agilent.MassSpectrometry.Reporting.RdlReports;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
namespace Agilent.MassSpectrometry.Reporting.XmlProviders
{
    /// <summary>
    /// Class RtpImageInfo creates a wrapper around the RealtimePlotter Main and Diagnostic views.
    /// </summary>
    public class RtpImageInfo : IRtpImageInfo
    {
        public string Title { get; set; }
        /// <summary>
        /// Gets or sets the Technique to display.
        /// </summary>
        /// <value>The Technique to display.</value>
        public string Technique { get; set; }
        /// <summary>
        /// Gets or sets the Details to display.
        /// </summary>
        /// <value>The Details to display.</value>
        public string Details { get; set; }
        /// <summary>
        /// Gets or sets the path to the image file.
        /// </summary>
        /// <value>The path to the image file.</value>
        public string ImagePath { get; set; }
        /// <summary>
        /// Gets or sets the (RealtimeView/Diagnostic) to which this object is associated.
        /// </summary>
        /// <value>The pane(view) type.</value>
        public RtpReportType PaneType { get; set; }
    }

    /// <summary>
    /// Class RtpXmlProvider creates an xml source file for RealtimePlot.
    /// </summary>
    public class RtpXmlProvider : IReportSourceXmlProvider
    {
        /// <summary>
        /// Holds the array the caller passed, not a copy, so later changes to its elements show up
        /// in the generated XML.
        /// </summary>
        private readonly IRtpImageInfo[] _rtpControls;

        /// <summary>
        /// Initializes a new instance of the <see cref="RtpXmlProvider"/> class.
        /// </summary>
        /// <param name="loadedRtpControls">The loaded RTPs.</param>
        /// <exception cref="System.ArgumentNullException">loadedRtpControls</exception>
        /// <exception cref="System.ArgumentException">loadedRtpControls</exception>
        public RtpXmlProvider(IRtpImageInfo[] loadedRtpControls)
        {
            // Null and empty arrays are both rejected; null elements are allowed and are skipped
            // when the XML is written.
            if (loadedRtpControls == null)
            {
                throw new System.ArgumentNullException("loadedRtpControls", Agilent.MassSpectrometry.Reporting.Properties.Resources.RDL_RTP_XmlProvider_RtpWrapperNullOrEmpty);
            }

            if (loadedRtpControls.Length < 1)
            {
                // If the length < 1 then the RTPs array is empty.
                throw new System.ArgumentException(Agilent.MassSpectrometry.Reporting.Properties.Resources.RDL_RTP_XmlProvider_RtpWrapperNullOrEmpty, "loadedRtpControls");
            }

            _rtpControls = loadedRtpControls;
        }

        /// <summary>
        /// Writes the report without method and data file names; these header fields are set to
        /// empty strings.
        /// </summary>
        public void SetXmlSourceFilePath(IReportOptions reportOptions, string tempFolderpath)
        {
            TraceMe.Entry(4, "RtpXmlProvider.SetXmlSourceFilePath");

            try {
                SetXmlSourceFilePath(reportOptions, tempFolderpath, string.Empty, string.Empty);
            }
            catch (System.Exception e) {
                // Logs and rethrows so the caller still sees the failure; Entry and Exit are
                // paired through finally.
                TraceMe.TraceException(1, "RtpXmlProvider.SetXmlSourceFilePath", "Exception: [" + e.GetType().Name + "]- " + e.Message);
                TraceMe.TraceError(1, "RtpXmlProvider.SetXmlSourceFilePath", "Failed to create RealtimePlot report XML, report cannot be generated.");
                throw;
            }
            finally {
                TraceMe.Exit(4, "RtpXmlProvider.SetXmlSourceFilePath");
            }
        }

        /// <summary>
        /// Sets the XML source file path.
        /// </summary>
        /// <param name="reportOptions">The report options.</param>
        /// <param name="tempFolderpath">The temporary folderpath.</param>
        /// <param name="methodName">name of the acquisition method</param>
        /// <param name="dataFileName">name of the acquisition data file</param>
        public void SetXmlSourceFilePath(IReportOptions reportOptions, string tempFolderpath, string methodName, string dataFileName)
        {
            TraceMe.Entry(4, "RtpXmlProvider.SetXmlSourceFilePath");

            try
            {
                // Create a data sets to store the XML data.
                RTP rdlDataSet = new RTP();
                
                // Create the entries for the header information.
                RTP.HeaderInfoRow headerInfoRow = rdlDataSet.HeaderInfo.NewHeaderInfoRow();
                headerInfoRow.MethodName = methodName;
                headerInfoRow.DataFileName = dataFileName;
                
                // Get Instrument name
                string instrConfigXml = ConfigHelper.GetDefaultInstrConfigXml();
                // The instrument name comes from the default configuration; a null instrument
                // gives an empty name instead of an exception.
                FensaVanRW instructConfigRW = new FensaVanRW(instrConfigXml);
                IVoyInstrInfo instrInfo = instructConfigRW.GetInstr();

                // Add the instrument
                headerInfoRow.InstrumentName = instrInfo != null ? instrInfo.InstrName : string.Empty;
                  
                // Exactly one header row is written per report.
                rdlDataSet.HeaderInfo.AddHeaderInfoRow(headerInfoRow);
                
                // Write the resulting xml to a file.
                IRdlReport associatedReport = reportOptions.AssociatedReport;
                string rtpNameDelimiter = string.Empty;
                int rtpId = 0;

                // Images without a path are skipped, so pane ids count only images that are
                // written: if the second of three has no path, the others get "1" and "2".
                foreach (IRtpImageInfo image in _rtpControls.Where(c => c != null && !string.IsNullOrEmpty(c.ImagePath)))
                {
                    string sourceImagePath = "file://" + image.ImagePath.Replace('\\', '/');
                    RTP.ReportInfoRow imageInfoRow = rdlDataSet.ReportInfo.NewReportInfoRow();

                    RTP.RtpPaneRow rtpPaneRow = rdlDataSet.RtpPane.NewRtpPaneRow();
                    // Ids are numbered from 1 with the invariant culture, so they do not change
                    // with regional settings.
                    rtpPaneRow.PaneId = rtpNameDelimiter + (++rtpId).ToString(CultureInfo.InvariantCulture);
                    rtpPaneRow.PaneType = image.PaneType.ToString();
                    rtpPaneRow.ImagePath = sourceImagePath;
                    
                    switch (image.PaneType)
                    {
                        case RtpReportType.Spectrum:
                            imageInfoRow.Title = ResourceXmlProvider.RDL_SpectrumReport_Title;
                            // Only spectrum panes carry title, technique and details; other pane
                            // types leave those columns unset.
                            rtpPaneRow.Details = image.Details;
                            rtpPaneRow.Technique = image.Technique;
                            rtpPaneRow.Title = image.Title;
                            break;
                        case RtpReportType.Chromatogram:
                            imageInfoRow.Title = ResourceXmlProvider.RDL_ChromatogramReport_Title;
                            break;
                        default:
                            imageInfoRow.Title = ResourceXmlProvider.RDL_RTPReport_Title;
                        break;
                    }

                    imageInfoRow.Version = 1.0m;
                    // Each image adds one ReportInfo row and one RtpPane row, so both tables keep
                    // the same row count.
                    rdlDataSet.ReportInfo.AddReportInfoRow(imageInfoRow);
                    rdlDataSet.RtpPane.AddRtpPaneRow(rtpPaneRow);
                }

                {
                    // The temp path depends on the associated report, so reportOptions must have
                    // AssociatedReport set.
                    string outputXmlFilePath = TaskExecutor.TraceExecute<IRdlReport, string, string>(Utility.GetTempFilePath, associatedReport, "xml");

                    rdlDataSet.WriteXml(outputXmlFilePath);
                    // The path is published only after WriteXml succeeds; on failure
                    // XmlSourceFilePath keeps its previous value.
                    reportOptions.XmlSourceFilePath = outputXmlFilePath;
                }
            }
            catch (System.Exception e) {
                TraceMe.TraceException(1, "RtpXmlProvider.SetXmlSourceFilePath", "Exception: [" + e.GetType().Name + "]- " + e.Message);
                TraceMe.TraceError(1, "RtpXmlProvider.SetXmlSourceFilePath", "Failed to create RealtimePlot report XML, report cannot be generated.");
                throw;
            }
            finally {
                TraceMe.Exit(4, "RtpXmlProvider.SetXmlSourceFilePath");
            }
        }

        /// <summary>
        /// Releases the COM object.
        /// </summary>
        /// <param name="obj">The object.</param>
        private static void ReleaseComObject(object obj)
        {
            if (obj == null)
            {
                // Do not attempt to release if the caller passed a null object.
                return;
            }

            if (System.Runtime.InteropServices.Marshal.IsComObject(obj))
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
            }
        }

        /// <summary>
        /// Determines whether this provider can provide source xml for a specific report specification
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can provide source XML] the specified report name the specified report name; otherwise, <c>false</c>.
        ///   <value>Returns <c>true</c> if reportName is "Spectrum", "Chromatogram", or "RTP"; otherwise, <c>false</c>.</value>
        /// </returns>
        public bool CanProvideSourceXml(string reportName)
        {
            // Report names are compared ignoring case; a null name returns false.
            return string.Equals(reportName, "RTP", System.StringComparison.OrdinalIgnoreCase) ||
                string.Equals(reportName, "Chromatogram", System.StringComparison.OrdinalIgnoreCase) ||
                string.Equals(reportName, "Spectrum", System.StringComparison.OrdinalIgnoreCase); 
        }

        /// <summary>
        /// Gets the name of the data file.
        /// </summary>
        /// <param name="sampleInfoXml">The sample info XML.</param>
        /// <returns>string value containing the acquired data file name</returns>
        private string GetDataFileName(string sampleInfoXml)
        {
            if (string.IsNullOrEmpty(sampleInfoXml))
            {
                return string.Empty;
            }

            // Acquisition loads the sampleInfoXml into a string. 
            // We need to create a DataSet from this string. 
            DataSet sampleInfoDataSet = new DataSet();
            TextReader stringReader = new StringReader(sampleInfoXml);
            // DTDs are prohibited and no resolver is set, so the sample XML cannot pull in outside
            // entities.
            System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null };

            try
            {
                using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(stringReader, readerSettings))
                {
                    sampleInfoDataSet.ReadXml(xmlReader);
                }
            }
            catch (System.Xml.XmlException e)
            {
                TraceMe.TraceWarning(1, "RtpXmlProvider.GetDataFileName", "Invalid sampleInfo xml. Unable to get data file name for RealtimePlot report(s). #Exception: " + e.ToString());
                return string.Empty;
            }

            if (sampleInfoDataSet.Tables.Count < 1)
            {
                TraceMe.TraceWarning(1, "RtpXmlProvider.GetDataFileName", "Failed to create dataset from sampleInfoXml. Unable to get data file name for RealtimePlot report(s).");
                return string.Empty;
            }

            // sampleInfoDataSet.Tables shall contain the sample info loaded
            // from the XML. XML has a tag Field. This translates into a Table in
            // the DataSet with the same name.
            // Each row of this table is a sample parameter - either header 
            // parameters or sample sets parameters qualifier - pos 1, pos 2, inj vol etc.Each row
            // is a parameter; and each parameter has a name column and a value column.
            // We need the "Value" for the "Parameter" corresponding to the "Data File"
            // Now iterate through the "Field" table and get the row for the "Data File" parameter.
            DataTable sampleInfoFieldTable = sampleInfoDataSet.Tables["Field"];

            if (sampleInfoFieldTable == null)
            {
                TraceMe.TraceWarning(1, "RtpXmlProvider.GetDataFileName", "Failed to get table 'Field' from dataset of sampleInfoXml. Unable to get data file name for RealtimePlot report(s).");
                return string.Empty;
            }

            // Takes the first row whose Name is "Data File", ignoring case; if none matches the
            // result is null, not empty.
            string dataFileName = sampleInfoFieldTable.Rows
                .OfType<DataRow>()
                .Where(row => string.Equals(row["Name"] as string, "Data File", System.StringComparison.OrdinalIgnoreCase))
                .Select(row => row["Value"] as string)
                .FirstOrDefault();

            if (string.IsNullOrEmpty(dataFileName))
            {
                TraceMe.TraceWarning(1, "RtpXmlProvider.GetDataFileName", "Failed to obtain data file name from dataset of sampleInfoXml for RealtimePlot report(s).");
            }

            return dataFileName;
        }

        /// <summary>
        /// Merges two report XML files into one; the header comes only from the first file.
        /// </summary>
        public static void SetMergeXmlPath(IReportOptions reportOptions, string sourceXmlPath1, string sourceXmlPath2)
        {
            RTP sourceDataSet1 = new RTP();
            sourceDataSet1.ReadXml(sourceXmlPath1, System.Data.XmlReadMode.InferSchema);

            RTP sourceDataSet2 = new RTP();
            sourceDataSet2.ReadXml(sourceXmlPath2, System.Data.XmlReadMode.InferSchema);

            // Header Info should be gettting loaded only the Realtime data xml,
            // clearing the rows of header info from diagonsitc pane xml.
            if (sourceDataSet2.HeaderInfo.Rows.Count > 0)
            {
                // Clearing the second file's header rows stops the merged report from showing two
                // headers.
                sourceDataSet2.HeaderInfo.Rows.Clear();
            }

            // preserveChanges is true, and the missing tables or columns of the second file are
            // added to the schema.
            sourceDataSet1.Merge(sourceDataSet2, true, MissingSchemaAction.Add);

            string outputXmlFilePath = Utility.GetTempFilePath(reportOptions.AssociatedReport, "xml");

            // Adding a new row resets the title.
            sourceDataSet1.ReportInfo.Clear();

            RTP.ReportInfoRow imageInfoRow = sourceDataSet1.ReportInfo.NewReportInfoRow();
            imageInfoRow.Title = ResourceXmlProvider.RDL_RTPReport_Title;
            imageInfoRow.Version = 1.0m;

            sourceDataSet1.ReportInfo.AddReportInfoRow(imageInfoRow);
            
            // Write the resulting xml to a file.
            sourceDataSet1.ReportInfo.NewReportInfoRow();

            sourceDataSet1.WriteXml(outputXmlFilePath);

            reportOptions.XmlSourceFilePath = outputXmlFilePath;
        }
    }
}
