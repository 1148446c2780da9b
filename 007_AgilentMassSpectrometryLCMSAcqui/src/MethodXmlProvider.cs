/*
 * Builds the XML data sources for an acquisition-method report and, for a data file, also saves a
 * summary dataset next to it. Both public entry points set the report options and a temporary
 * folder, then call GetMethodXmlInfo. That method writes an AcqMethod document of method details
 * and device names, turns it into a report XML file, and merges the per-device files into two
 * outputs, one for RC devices and one for SCIC devices. The per-device files come from
 * GetDeviceXmls, which uses a driver-supplied formatter for RC devices and a method exporter plus
 * config transform for the others, leaving out any device that fails. The _generateDataFileReport
 * flag, set by whichever entry point runs, decides whether DataFileMethodReport rows are filled
 * along the way.
 */
using Agilent.MassSpectrometry.LCMSAcquisition;
using Agilent.MassSpectrometry.Reporting;
using Agilent.MassSpectrometry.Reporting.XmlTransform;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.RapidControl.ProcessInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Reflection;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Data;
using Agilent.MSAcquisition.MethodExporter;
using TallalorExportAcqMethod = Agilent.MSAcquisition.MethodExporter.AgtExportAcqMethod;
using Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin
{
    /// <summary>
    /// Helper class to implement IReportSourceXmlProvider and SaveMethodReportXml functionality
    /// </summary>
    public class MethodXmlProvider : IReportSourceXmlProvider,
        IDataFileMethodReportXmlCreator
    {
        /// <summary>
        /// Extension added to every temporary file name built here, e.g. "RCFinal_" plus a new Guid
        /// plus ".xml".
        /// </summary>
        private const string XmlFileExtn = ".xml";

        /// <summary>
        /// Combined Method xml (RC + SCIC device xmls)
        /// </summary>
        private XmlDocument _methodDoc;

        /// <summary>
        /// Object to keep the information about the report xml
        /// </summary>
        private XmlDocument _reportDoc;

        /// <summary>
        /// Path to the Savedpath of this folder 
        /// </summary>
        private string _tempFolderpath;

        /// <summary>
        /// List of report names supported by this XML provider.
        /// </summary>
        private List<string> _supportedReportNames;

        /// <summary>
        /// IReportOptions instance that will be passed to our OnValidating and OnValidated function
        /// </summary>
        private IReportOptions _reportOptions;

        /// <summary>
        /// A flag indicating whether the data-file report dataset should be generated or not.
        /// </summary>
        private bool _generateDataFileReport;

        /// <summary>
        /// DataSet containing detailed information about the method report generated
        /// </summary>
        private DataFileMethodReport _dataFileReport;

        /// <summary>
        /// Sets the trace module name and puts "DataFileAcquisitionMethod" at index 0 of the
        /// supported-name list; the not-supported error message in SetXmlSourceFilePath reads that
        /// first entry.
        /// </summary>
        public MethodXmlProvider()
        {
            TraceMe.TR_SET_MODULE("MethodReportPlugin");
            // Capacity 2 is only a starting size; the other constructor can append any number of
            // further names.
            _supportedReportNames = new List<string>(2) { "DataFileAcquisitionMethod" };
        }

        /// <summary>
        /// Runs the parameterless constructor first, so "DataFileAcquisitionMethod" stays at index
        /// 0 and the given names follow it; a null sequence makes AddRange throw
        /// ArgumentNullException.
        /// </summary>
        public MethodXmlProvider(IEnumerable<string> supportedReportNames)
            : this()
        {
            this._supportedReportNames.AddRange(supportedReportNames);
        }

        /// <summary>
        /// Sets Method report xml for the report identified by this routine.
        /// If this plug-in provides report xml for more than one report, then
        /// this function will be called everytime the report xml is needed. i.e Everytime when IReportExporter.WriteXml() method
        /// is called this routine will be called.
        /// </summary>
        /// <param name="reportOptions">The object that contains the information to provide report xml.</param>
        /// <param name="tempFolderpath">Current working folder path</param>        
        public void SetXmlSourceFilePath(IReportOptions reportOptions, string tempFolderpath)
        {
            // Reset first because SaveMethodReportXml leaves this flag true; while it is false,
            // PopulateMethodInfo and GetDeviceXmls add no DataFileMethodReport rows and never
            // create that dataset.
            _generateDataFileReport = false;   //Mark _generateDataFileReport state as false, to indicate that data-file report dataset need not be generated.

            if (reportOptions == null)
                throw new ArgumentNullException("reportOptions");

            if (reportOptions.AssociatedReport == null)
                throw new ArgumentException(Messages.MethodXmlProvider_ReportObjectIsNull, "reportOptions");

            // When CanProvideSourceXml rejects the name, the message is built from the report's
            // name and the first supported name.
            if (!CanProvideSourceXml(reportOptions.AssociatedReport.Name))
            {
                string format = Messages.MethodXmlProvider_ReportNotSupported;
                string message = string.Format(format, reportOptions.AssociatedReport.Name,
                    _supportedReportNames[0]);

                throw new MethodReportPluginException(message);
            }

            // A null or empty folder argument falls back to the folder RdlReportManager gives for
            // the report; every temporary and output file in this class is created under this
            // path.
            _tempFolderpath = string.IsNullOrEmpty(tempFolderpath) ?
                RdlReportManager.GetTemporaryFolderPath(reportOptions.AssociatedReport) : tempFolderpath;

            // Must be set before GetMethodXmlInfo, because it and the helpers it calls read the
            // associated report, its option control and the selected template from this field.
            this._reportOptions = reportOptions;
            // Yields two entries, the RC report file paired with DefaultTemplate.xsd and the SCIC
            // report file paired with RdlGenericTemplate.xsd.
            ISourceXmlInfo[] methodXmlInfo = GetMethodXmlInfo();

            ////If multisource report then pass report xml
            IMuiltiSourceXmlReportOptions reportOption = this._reportOptions as IMuiltiSourceXmlReportOptions;
            // Publishes the array through the IMuiltiSourceXmlReportOptions view of the same
            // options object.
            reportOption.SourceXmlInfo = methodXmlInfo;
        }

        /// <summary>
        /// This is an optional method. Check if this plug-in can provide report xml for the given report name.
        /// </summary>
        /// <param name="reportName">One of the report names returned by SupportedReportNames property</param>
        /// <returns>True if plug-in can provide report xml for the given report name</returns>
        public bool CanProvideSourceXml(string reportName)
        {
            ////At this time we will allow any report to use our plug-in, but MethodSouceXml report dataset should be included in the 
            ////merge dataset for CreateReport to work properly. This report DataSet should understand report datasources defined in src folder.
            ////CreateReport usually fails if this report DataSet could not process the report data in the Src folder of the report file.
            return true;
        }

        /// <summary>
        /// Returns the file-name part of methodPath, e.g. "C:\Methods\Gradient.m" gives
        /// "Gradient.m"; if Path.GetFileName throws ArgumentException, a warning is traced and an
        /// empty string is returned instead.
        /// </summary>
        private static string GetMethodName(string methodPath)
        {
            string methodName = string.Empty;

            try
            {
                methodName = System.IO.Path.GetFileName(methodPath);
            }
            catch (ArgumentException ex)
            {
                TraceMe.TraceWarning(3, "MethodXmlProvider.SetMethodXmlInfo", "Failed to get method name. #Exception: {0}", ex);
            }

            return methodName;
        }

       /// <summary>
        /// populate the method info node into the method xml.
        /// </summary>
        private XmlNode PopulateMethodInfo()
        {
            // Makes AcqMethod the document element of _methodDoc; GetMethodXmlInfo must have just
            // replaced _methodDoc, since an XmlDocument takes only one root and a second append
            // would throw.
            XmlNode node = _methodDoc.AppendChild(_methodDoc.CreateElement("AcqMethod"));
            // Version is written in both branches, so AcqMethod always has at least this child;
            // the same "5.0" goes into the data-file MethodReport row and the ReportInfo row.
            node.AppendChild(_methodDoc.CreateElement("Version")).InnerText = "5.0";

            // If the option control is not a MethodOptionsBase, or it has no MethodInfo, only
            // Version is written and a warning is traced.
            MethodOptionsBase methodOptions = this._reportOptions.AssociatedReport.GetReportOptionControl() as MethodOptionsBase;
            if( (methodOptions != null) && (methodOptions.MethodInfo != null) )
            {
                string methodPath = methodOptions.MethodInfo.MethodPath;
                string methodName = GetMethodName(methodPath);

                // These three leaf elements, together with Version, are what AddMethodRootElements
                // later copies into the MethodInfo section of the report document.
                node.AppendChild(_methodDoc.CreateElement("MethodName")).InnerText =
                    GetMethodName(methodPath);

                node.AppendChild(_methodDoc.CreateElement("MethodPath")).InnerText =
                    methodPath;

                node.AppendChild(_methodDoc.CreateElement("MethodDescription")).InnerText =
                    methodOptions.MethodInfo.MethodDescription;

                ////If Data file report dataset should be generated then populate the method report dataset
                if(_generateDataFileReport)
                {
                    // Reached only in the SaveMethodReportXml path; that method later reuses this
                    // row as table[0] and adds the RC and SCIC file text to it.
                    DataFileMethodReport.MethodReportRow methodReport = DataFileReport.MethodReport.NewMethodReportRow();
                    methodReport.MethodName = methodName;
                    methodReport.MethodPath = methodPath;
                    methodReport.Version = "5.0";

                    DataFileReport.MethodReport.AddMethodReportRow(methodReport);
                }
            }
            else
            {
                // With no method info, the XML gets only Version, while the data-file row, when
                // wanted, is still added with an empty name and path so SaveMethodReportXml has a
                // row to fill.
                TraceMe.TraceWarning(1, "", "Failed to populate Method information in the report");

                ////If Data file report dataset should be generated then populate the method report dataset
                if (_generateDataFileReport)
                {
                    DataFileMethodReport.MethodReportRow methodReport = DataFileReport.MethodReport.NewMethodReportRow();
                    methodReport.MethodName = string.Empty;
                    methodReport.MethodPath = string.Empty;
                    methodReport.Version = "5.0";

                    DataFileReport.MethodReport.AddMethodReportRow(methodReport);
                }                
            }

            // Returned so that GetMethodXmlInfo can append DeviceList children to the same
            // AcqMethod element.
            return node;
        }

        /// <summary>
        /// Builds the two report source files and returns them in a fixed order, RC first and SCIC
        /// second, which SaveMethodReportXml relies on when it reads index 0 and 1. Requires
        /// _reportOptions and _tempFolderpath to be set. Any exception is traced and rethrown, and
        /// the Exit trace runs either way.
        /// </summary>
        private ISourceXmlInfo[] GetMethodXmlInfo()
        {
            TraceMe.Entry(5, "MethodXmlProvider.GetMethodXmlInfo");

            try
            {
                // A new document on each call, so repeated calls never try to add a second
                // AcqMethod root.
                _methodDoc = new XmlDocument();

                XmlNode methodInfoNode = PopulateMethodInfo();

                // Read again here only to fill the ReportInfo footer further down.
                MethodOptionsBase methodOptions = this._reportOptions.AssociatedReport.GetReportOptionControl() as MethodOptionsBase;


                // Keys are only the devices whose generation produced a non-empty file path.
                // Devices that failed or returned nothing are absent, so they get no DeviceList
                // entry and contribute no data to either output.
                Dictionary<DeviceInfo, string> DeviceXmls= GetDeviceXmls();


        
                // Each generated device adds one DeviceList element carrying DeviceName, or
                // DeviceID when the name is null or empty; e.g. a device with no name and ID
                // "DEV1" yields <DeviceList>DEV1</DeviceList>.
                foreach (KeyValuePair<DeviceInfo, string> entry in DeviceXmls)
                {
                    if (String.IsNullOrEmpty(entry.Key.DeviceName) == false)
                    {
                        //Device Info from RC or SCIC device.
                        methodInfoNode.AppendChild(_methodDoc.CreateElement("DeviceList")).InnerText =
                            entry.Key.DeviceName;
                    }
                    else
                    {
                        //Device Info from RC or SCIC device.
                        methodInfoNode.AppendChild(_methodDoc.CreateElement("DeviceList")).InnerText =
                           entry.Key.DeviceID;
                    }
                }

                // _methodDoc is left as built; AddMethodRootElements copies its content into this
                // separate document and does not change it.
                _reportDoc = new XmlDocument();
                // Resulting shape: an AcqMethodReport root holding one MethodInfo element with the
                // method leaves, plus one Device/Name element for each DeviceList entry.
                AddMethodRootElements(); /*Holder node for methodinfo and (RC or SCIC) device xmls*/

                DataSet rcConfigDataSet = new DataSet();    //DataSet for RC  Device
                // The Guid keeps file names unique in the shared temp folder, so repeated reports
                // don't overwrite each other; this same path is later overwritten with the merged
                // RC data.
                string reportXmlFilePath = Path.Combine(_tempFolderpath,
                    String.Concat("RCFinal_", Guid.NewGuid(), XmlFileExtn));

                // The report document is written to disk and read back so that DataSet can infer
                // its tables and columns from the elements.
                _reportDoc.Save(reportXmlFilePath);
                rcConfigDataSet.ReadXml(reportXmlFilePath, XmlReadMode.InferSchema);


                //merge the device datasets
                DSRdlReport rdlRptDs = new DSRdlReport();
                //1. Add the Rc config
                rdlRptDs.Merge(rcConfigDataSet, false, MissingSchemaAction.Add);
                rcConfigDataSet = rdlRptDs;

                // DSRdlReport is a typed dataset with a ReportInfo table. When the merged data has
                // no row there, one is added with Version "5.0" and, if method info exists, the
                // method path as footer text.
                if (rdlRptDs.ReportInfo.Count < 1)
                {
                    var row = rdlRptDs.ReportInfo.NewReportInfoRow();
                    row.Version = "5.0";
                    if (methodOptions != null && methodOptions.MethodInfo != null)
                    {
                        row.FooterText = methodOptions.MethodInfo.MethodPath;
                    }
                    rdlRptDs.ReportInfo.AddReportInfoRow(row);
                }

            // Each RC device's file, whose path is the dictionary value, is read with an inferred
            // schema and merged into the typed dataset; MissingSchemaAction.Add adds any tables or
            // columns the typed schema lacks.
            foreach (KeyValuePair<DeviceInfo, string> entry in DeviceXmls.Where(kv => kv.Key.IsRCDevice && !String.IsNullOrEmpty(kv.Value)))
            {
                // using disposes each temporary dataset once its rows have been merged.
                using (DataSet tmpDs = new DataSet())
                {
                    tmpDs.ReadXml(entry.Value, XmlReadMode.InferSchema);
                    rdlRptDs.Merge(tmpDs, false, MissingSchemaAction.Add);
                }
            }
  
                // Overwrites the file saved earlier at reportXmlFilePath with the combined data,
                // written without an inline schema.
                rdlRptDs.WriteXml(reportXmlFilePath, XmlWriteMode.IgnoreSchema);

                string reportSCICXmlFilePath = Path.Combine(_tempFolderpath,
                    String.Concat("SCICFinal_", Guid.NewGuid(), XmlFileExtn));

                //Create SCIC report Dataset
                DataSet setpointConfigDataSet = new DataSet();
                // SCIC devices are merged into a plain untyped dataset, so its tables come only
                // from inference on each device file. With no SCIC devices, the file is still
                // written from the empty dataset.
                foreach (KeyValuePair<DeviceInfo, string> entry in DeviceXmls.Where(kv => !kv.Key.IsRCDevice && !String.IsNullOrEmpty(kv.Value)))
                {
                    using (DataSet tmpDs = new DataSet())
                    {
                        tmpDs.ReadXml(entry.Value, XmlReadMode.InferSchema);
                        setpointConfigDataSet.Merge(tmpDs, false, MissingSchemaAction.Add);
                    }
                }

                setpointConfigDataSet.WriteXml(reportSCICXmlFilePath, XmlWriteMode.IgnoreSchema);             

                // The XSD names are joined to the selected template's RDL folder; the RC file
                // pairs with DefaultTemplate.xsd and the SCIC file pairs with
                // RdlGenericTemplate.xsd.
                string defaultRCXsdFilePath = "DefaultTemplate.xsd";
                string rCXsdFilePath = "RdlGenericTemplate.xsd";

                defaultRCXsdFilePath = System.IO.Path.Combine(_reportOptions.SelectedReportTemplate.RdlFolderPath, defaultRCXsdFilePath);
                rCXsdFilePath = System.IO.Path.Combine(_reportOptions.SelectedReportTemplate.RdlFolderPath, rCXsdFilePath);

                // Order matters to callers: index 0 is the RC source and index 1 is the SCIC
                // source.
                return new ISourceXmlInfo[] { 
                    new SourceXmlInfo(defaultRCXsdFilePath, reportXmlFilePath),
                    new SourceXmlInfo(rCXsdFilePath, reportSCICXmlFilePath)
                };              
            }
            catch (Exception ex)
            {
                // Logs the exception type and text, then rethrows with a bare throw, which keeps
                // the original stack trace.
                TraceMe.TraceException(1, "MethodXmlProvider.GetMethodXmlInfo",
                    "Exception: {" + ex.GetType().FullName + "}: " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "MethodXmlProvider.GetMethodXmlInfo");
            }           
        }

        /// <summary>
        /// /We should not try to modify the existing _methodXml reference. Instead we have 
        /// to create a duplicate record and include the necessary information, since we 
        /// will pass the written xml to DataFile report and also copy it to Data folder.
        /// So we need to ensure that we do not corrupt the _methodXml information.
        /// </summary>
        private void AddMethodRootElements()
        {
            // Requires _methodDoc to hold the AcqMethod root built by PopulateMethodInfo and
            // _reportDoc to be empty, because the new element becomes its single root.
            XmlElement rootNode = _reportDoc.CreateElement("AcqMethodReport");
            _reportDoc.AppendChild(rootNode);

            XmlElement methodNode = _methodDoc.DocumentElement;

            //Device Element's will have No child Elements and have a value.
            XmlElement methodInfo = _reportDoc.CreateElement("MethodInfo");
            rootNode.AppendChild(methodInfo);

            // Copies each node that Utils.GetChilds yields for this predicate (elements not named
            // DeviceList and without child elements) by name and text into MethodInfo. For
            // example, <MethodName>A.m</MethodName> becomes MethodInfo/MethodName with text A.m.
            // The DeviceList name test ignores case.
            foreach (XmlNode n in Utils.GetChilds(methodNode, 
                    (n) => (n.NodeType == XmlNodeType.Element) && (!String.Equals(n.LocalName, "DeviceList", StringComparison.OrdinalIgnoreCase)) && (!Utils.HasChildElements(n))))
            {
                XmlElement node = _reportDoc.CreateElement(n.LocalName);
                node.InnerText = n.InnerText;
                methodInfo.AppendChild(node);
            }

            // Each DeviceList element becomes a Device element holding a Name element with the
            // same text, placed directly under the root and not inside MethodInfo.
            foreach (XmlNode n in Utils.GetChilds(methodNode,
                    (n) => (n.NodeType == XmlNodeType.Element) &&
                           (String.Equals(n.LocalName, "DeviceList", StringComparison.OrdinalIgnoreCase))))
            {
                XmlElement deviceNode = _reportDoc.CreateElement("Device");
                XmlElement innerNode = _reportDoc.CreateElement("Name");
                innerNode.InnerText = n.InnerText;

                deviceNode.AppendChild(innerNode);
                rootNode.AppendChild(deviceNode);
            }
        }

        /// <summary>
        /// Gets Information about the method report that was generated.
        /// </summary>
        private DataFileMethodReport DataFileReport
        {
            get
            {
                // Created lazily on first use. SaveMethodReportXml sets the field back to null in
                // its finally block, so each save starts with an empty dataset.
                if(_dataFileReport == null)
                {
                    _dataFileReport = new DataFileMethodReport();
                }

                return _dataFileReport;
            }
        }

        /// <summary>
        /// Produces a map from device to file path for the devices the option control selects for
        /// the report. Each device is handled on its own: an exception or empty result from its
        /// generator is traced, recorded on its data-file row when that dataset is wanted, and the
        /// device is left out, so one failing device doesn't stop the rest. Only failures outside
        /// the per-device handlers are rethrown.
        /// </summary>
        private Dictionary<DeviceInfo, string> GetDeviceXmls()
        {
            TraceMe.Entry(5, "MethodXmlProvider.GetDeviceXmls");

            Dictionary<DeviceInfo, string> dicReportXmls = new Dictionary<DeviceInfo, string>();

            try
            {
                MethodOptionsBase methodOptions = this._reportOptions.AssociatedReport.GetReportOptionControl() as MethodOptionsBase;
                
                IList<DeviceInfo> lstDevices;
                // Without a MethodOptionsBase the device list is empty, so the map comes back
                // empty and the outputs hold only method info.
                if (methodOptions !=null)
                {
                    lstDevices = methodOptions.GetDevicesForReport();
                }
                else
                {
                    TraceMe.TraceInfo(1, "MethodXmlProvider.GetInstrumentInfo", "No devices selected for report generation");
                    //Use an empty device list..
                    lstDevices = new List<DeviceInfo>(0);
                }

                // methodPath stays null when method info is missing; here it is only traced, and
                // it is passed on to CreateSCICDeviceXML, which turns null into an empty string
                // for the exporter.
                string methodPath = null;
                if (methodOptions != null && methodOptions.MethodInfo != null)
                {
                    methodPath = methodOptions.MethodInfo.MethodPath;
                }

                if (String.IsNullOrEmpty(methodPath))
                {
                    TraceMe.TraceInfo(1, "MethodXmlProvider.GetInstrumentInfo",
                        "Method path is null or empty");
                }

                foreach (DeviceInfo dev in lstDevices)
                {
                    // The Devices row is created and added before the XML is generated, so a later
                    // failure can still set ReportCreationError on a row already in the table.
                    // When the flag is false, device stays null and each use below is guarded by
                    // the same flag.
                    DataFileMethodReport.DevicesRow device = _generateDataFileReport ? DataFileReport.Devices.NewDevicesRow() : null;

                    if (_generateDataFileReport)
                    {
                        device.DeviceId = dev.DeviceID;
                        // A null Module gives an empty display name.
                        device.DisplayName = dev.Module != null ? dev.Module.DisplayName : string.Empty;
                        // IsRCDevice is stored as the text "True" or "False", formatted with the
                        // invariant culture.
                        device.IsRCDevice = dev.IsRCDevice.ToString(CultureInfo.InvariantCulture);

                        DataFileReport.Devices.AddDevicesRow(device);
                    }

                    // RC devices go through their driver's formatter; every other device takes the
                    // SCIC path through the method exporter.
                    if (dev.IsRCDevice)
                    {
                        string rcXml;

                        try
                        {
                            rcXml = CreateRCDevicesReportXml(dev);
                        }
                        catch (Exception ex)
                        {
                            TraceMe.TraceError(1, "MethodXmlProvider.GetInstrumentInfo",
                                "DeviceID# '{0}': Failed to generate reportable device XML. Continuing with method report XML generation. #Exception: {1}",
                                dev.DeviceID, ex);

                            ////If Datafile report dataset should be generated then log the error.
                            if(_generateDataFileReport)
                            {
                                device.ReportCreationError = ex.ToString();
                            }

                            // continue skips the map entry for this device, so the device is
                            // absent from every output.
                            continue;
                        }

                        // CreateRCDevicesReportXml returns null for missing inputs and an empty
                        // string when no dataset was produced; both cases are handled the same way
                        // here.
                        if (String.IsNullOrEmpty(rcXml))
                        {
                            TraceMe.TraceError(1, "MethodXmlProvider.GetInstrumentInfo",
                                "DeviceID# '{0}': Failed to generate reportable device XML. Continuing with method report XML generation.", dev.DeviceID);

                            ////If Datafile report dataset should be generated then log the error.
                            if (_generateDataFileReport)
                            {
                                device.ReportCreationError = "Null or empty report XML";
                            }
                        }
                        else
                            dicReportXmls[dev] = rcXml;
                    }
                    else
                    {
                        string scicXml;

                        try
                        {
                            //ifScic device.. formats this from the loaded method file.
                            scicXml = CreateSCICDeviceXML(methodPath, dev);
                        }
                        catch (Exception ex)
                        {
                            TraceMe.TraceError(1, "MethodXmlProvider.GetDeviceXmls",
                                "DeviceID# '{0}': Skipped method report xml generation, since it is not yet supported. #Exception: {1}",
                                dev.DeviceID, ex);

                            ////If Datafile report dataset should be generated then log the error.
                            if (_generateDataFileReport)
                            {
                                device.ReportCreationError = ex.ToString();
                            }

                            continue;
                        }

                        // CreateSCICDeviceXML returns an empty string at each early exit, such as
                        // a missing setpoint IMO, an unparsable type ID, a missing export, a
                        // missing config file or a missing transform output.
                        if (String.IsNullOrEmpty(scicXml))
                        {
                            TraceMe.TraceError(1, "MethodXmlProvider.GetDeviceXmls",
                                "DeviceID# '{0}': Skipped method report xml generation, since it is not yet supported.", dev.DeviceID);

                            ////If Datafile report dataset should be generated then log the error.
                            if (_generateDataFileReport)
                            {
                                device.ReportCreationError = "Null or empty report XML";
                            }
                        }
                        else
                            dicReportXmls[dev] = scicXml;
                    }
                }

                return dicReportXmls;
            }
            catch (Exception ex)
            {
                // Reached only by failures outside the per-device try blocks, such as from
                // GetDevicesForReport or while adding a Devices row; those are traced and rethrown
                // to GetMethodXmlInfo.
                TraceMe.TraceException(1, "MethodXmlProvider.GetInstrumentInfo", ex.ToString());
                TraceMe.TraceError(1, "MethodXmlProvider.GetInstrumentInfo",
                    "Unable to create report XML's as report xml creation failed because of an exception.");
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "MethodXmlProvider.GetDeviceXmls");
            }
        }

        /// <summary>
        /// Creates the RC device report xml from the appropriate device driver plug-in
        /// </summary>
        /// <param name="devInfo"></param>
        /// <returns></returns>
        private string CreateRCDevicesReportXml(DeviceInfo devInfo)
        {
            TraceMe.Entry(5, "MethodXmlProvider.CreateRCDevicesReportXml");
            // String.Empty is returned when neither the method step nor the pretreatment step
            // yields a dataset; the early exits below return null instead.
            string filepath = String.Empty;

            try
            {
                TraceMe.TraceInfo(5, "MethodXmlProvider.CreateRCDevicesReportXml",
                    "DeviceID- '" + devInfo.DeviceID + "' Attemting to generate report XML.");

                // The device's method settings XML is required; without it the device is skipped.
                string methodSettingsXml = devInfo.MethodXml;
                if (String.IsNullOrEmpty(methodSettingsXml))
                {
                    //Failed to read methodsettings from AE.
                    TraceMe.TraceWarning(2, "MethodXmlProvider.CreateRCDevicesReportXml",
                        "DeviceID- '" + devInfo.DeviceID + "' Acquisition Engine returned null or empty methodSettingsXml.");
                    return null;
                }

                // The module type must expose IVoyRCModuleType, which names the ProcessIF assembly
                // and object used to format the settings.
                IVoyRCModuleType rcInfo = devInfo.ModuleType as IVoyRCModuleType;

                if (rcInfo == null)
                {
                    TraceMe.TraceError(2, "MethodXmlProvider.CreateRCDevicesReportXml",
                        "Failed to get IVoyRCModuleType from ConfigHelper(InstrConfigRW) for DeviceID- '" + devInfo.DeviceID + "'.");
                    return null;
                }

                // The ProcessIF assembly is looked for in the folder of the entry assembly,
                // falling back to the calling and then the executing assembly when
                // GetEntryAssembly returns null; e.g. an entry at "C:\App\Host.exe" and
                // ProcessIFAsm "Dev.dll" give "C:\App\Dev.dll".
                string exeLocation = (Assembly.GetEntryAssembly() ??
                      Assembly.GetCallingAssembly() ??
                      Assembly.GetExecutingAssembly()).Location;
                string ProcessIFAsm = Path.GetDirectoryName(exeLocation);
                ProcessIFAsm = Path.Combine(ProcessIFAsm, rcInfo.ProcessIFAsm);
                string ProcessIFObj = rcInfo.ProcessIFObj;
                // CreateInstanceFrom loads the assembly from that file and creates the type named
                // by ProcessIFObj. A missing file or type throws, which the catch below traces and
                // rethrows, and GetDeviceXmls then skips the device. An object that lacks the
                // interface gives null.
                IRCProcessIFFormatMethodSettingsXML rcMethodXML = Activator.CreateInstanceFrom(ProcessIFAsm, ProcessIFObj).Unwrap() as IRCProcessIFFormatMethodSettingsXML;

                if (rcMethodXML == null)
                {
                    TraceMe.TraceWarning(2, "MethodXmlProvider.CreateRCDevicesReportXml",
                        "DeviceID- '" + devInfo.DeviceID + "' ProcessIF typecast failed for interface " +
                        "IRCProcessIFFormatMethodSettingsXML. Ignoring this device for report.");
                    return null;
                }

                // An empty configuration only draws a warning; it is still passed on to the
                // formatter.
                string configSettingsXML = devInfo.Module.ConfigXML;
                if (String.IsNullOrEmpty(configSettingsXML))
                {
                    TraceMe.TraceWarning(1, "MethodXmlProvider.CreateRCDevicesReportXml", 
                        "#Info: DeviceId:" + devInfo.DeviceID + "- Obtained Device configuration XML is null or empty.  Attemting to continue...");
                }

                // Config settings are set before method settings, and any pretreatment settings
                // come after both, all before FormatMethodSettingsXML is called.
                rcMethodXML.SetConfigSettings(configSettingsXML);
                rcMethodXML.SetMethodSettings(methodSettingsXml);

                IRCProcessIFPretreat rcPretreatSettings = null;

                // set the pretreatment info if a plugin exists
                if (Utils.HasPretreatment(rcInfo))
                {
                    // Pretreatment is used only when Utils.HasPretreatment reports it for the
                    // module type and the same ProcessIF object also implements
                    // IRCProcessIFPretreat. Otherwise rcPretreatSettings stays null and the
                    // pretreatment step below is skipped.
                    TraceMe.TraceInfo(1, "MethodXmlProvider.CreateRCDevicesReportXml", 
                            "Device: " + devInfo.DeviceID + ": Pretreatment supported, attempting to set pretreatment settings.");

                    rcPretreatSettings = rcMethodXML as IRCProcessIFPretreat;
                    if (rcPretreatSettings != null)
                    {
                        string pretreatmentXML = devInfo.PretreatXml;

                        if (String.IsNullOrEmpty(pretreatmentXML))
                        {
                            TraceMe.TraceError(1, "MethodXmlProvider.CreateRCDevicesReportXml",
                                "Device: " + devInfo.DeviceID + " null or empty pretreatment XML obtained. Ignoring & attemting to continue.");
                        }

                        // The pretreatment XML is passed on even when it is null or empty, after
                        // the error trace.
                        rcPretreatSettings.SetPretreatSettings(pretreatmentXML);
                    }
                    else
                    {

                        TraceMe.TraceError(1, "MethodXmlProvider.CreateRCDevicesReportXml",
                            "Device: " + devInfo.DeviceID + " has pretreatment UI defiend however IRCProcessIFFormatMethodSettingsXML instance cannot be typecasted to IRCProcessIFPretreat. Ignoring & attemting to continue.");
                    }    

                }
                        
                string xml = rcMethodXML.FormatMethodSettingsXML();

                List<DataSet> dataSets = new List<DataSet>(2);
                // One transformer, given the device info, turns both the method XML and the
                // pretreatment XML into datasets, so at most two are collected.
                RCDeviceXmlTransformer transformer = new RCDeviceXmlTransformer();
                transformer.DeviceInfo = devInfo;

                if (!string.IsNullOrEmpty(xml))
                {
                    // The raw formatter output is written to a uniquely named file in the temp
                    // folder before it is transformed.
                    string methodOriginalXmlFilepath = Path.Combine(_tempFolderpath,
                        devInfo.DeviceID + "Orig" + Guid.NewGuid().ToString() +
                        XmlFileExtn);

                    File.WriteAllText(methodOriginalXmlFilepath, xml);

                    // A null dataset only draws a warning and leaves the list without a method
                    // entry.
                    DataSet dataSet = transformer.ProcessAndCreateDataSet(xml);
                    if (dataSet != null)
                    {
                        dataSets.Add(dataSet);
                    }
                    else
                    {
                        TraceMe.TraceWarning(2, "MethodXmlProvider.CreateRCDevicesReportXml",
                            "DeviceID- '" + devInfo.DeviceID + "', RCDeviceXmlTransformer.ProcessAndCreateDataSet method returned null DataSet. " +
                            "Programming error.");
                    }
                }
                else
                {
                    TraceMe.TraceWarning(2, "MethodXmlProvider.CreateRCDevicesReportXml",
                        "DeviceID- '" + devInfo.DeviceID + "', IRCProcessIFFormatMethodSettingsXML.FormatMethodSettingsXML returned null or empty " +
                        "XML string. Attemptimg to continue.");
                }

                //handle pretreatment
                if (rcPretreatSettings != null)
                {
                    // Pretreatment report text requires a second interface on the same object,
                    // IRCProcessIFFormatPretreatSettingsXML.
                    IRCProcessIFFormatPretreatSettingsXML rcPretreatXMLProvider = rcPretreatSettings as IRCProcessIFFormatPretreatSettingsXML;

                    if (rcPretreatXMLProvider != null)
                    {
                        string pretreatmentOriginalXmlFilepath = Path.Combine(_tempFolderpath,
                        devInfo.DeviceID + "PretreatOrig" + Guid.NewGuid().ToString() +
                        XmlFileExtn);

                        // xml is reused for the pretreatment text, replacing the method text that
                        // was already transformed.
                        xml = rcPretreatXMLProvider.FormatPretreatSettingsXML();

                        if (!string.IsNullOrEmpty(xml))
                        {
                            File.WriteAllText(pretreatmentOriginalXmlFilepath, xml);
                            DataSet dataSet = transformer.ProcessAndCreateDataSet(xml);
                            if (dataSet != null)
                            {
                                dataSets.Add(dataSet);
                            }
                            else
                            {
                                TraceMe.TraceWarning(2, "MethodXmlProvider.CreateRCDevicesReportXml",
                                    "DeviceID '" + devInfo.DeviceID + "', RCDeviceXmlTransformer.ProcessAndCreateDataSet method returned null DataSet for pretreatment. " +
                                    "Programming error.");
                            }
                        }
                        else
                        {
                           TraceMe.TraceWarning(5, "MethodXmlProvider.CreateRCDevicesReportXml",
                           "DeviceID '" + devInfo.DeviceID + "': preatreament report XML returned by " +
                           "IRCProcessIFFormatPretreatSettingsXML.FormatPretreatSettingsXML method is null or empty. " +
                           "Pretreatment report cannot be generated.");                        
                        }                      
                    }
                    else
                    {
                        TraceMe.TraceError(5, "MethodXmlProvider.CreateRCDevicesReportXml",
                           "DeviceID '" + devInfo.DeviceID + "' ProcesIF class '" + rcInfo.ProcessIFObj + "' do not implement interface " +
                            "IRCProcessIFFormatPretreatSettingsXML. Pretreatment report cannot be generated.");                        
                    }
                }

                // Merges every collected dataset into the first. With both method and pretreatment
                // present, the pretreatment tables and rows are added to the method dataset, and
                // the result is written without schema to "<DeviceID>Rdl<guid>.xml"; that path is
                // returned for GetDeviceXmls to store.
                if (dataSets.Count > 0)
                {
                    DataSet dataSet = dataSets[0];
                    for (int i = 1; i < dataSets.Count; i++)
                    {
                        dataSet.Merge(dataSets[i], false, MissingSchemaAction.Add);
                    }

                    filepath = Path.Combine(_tempFolderpath, devInfo.DeviceID + "Rdl" + 
                        Guid.NewGuid().ToString() + XmlFileExtn);
                    dataSet.WriteXml(filepath, XmlWriteMode.IgnoreSchema);

                    TraceMe.TraceInfo(5, "MethodXmlProvider.CreateRCDevicesReportXml",
                        "DeviceID '" + devInfo.DeviceID + "' - Report XML generated successfully.");
                }
                else
                {
                    TraceMe.TraceError(5, "MethodXmlProvider.CreateRCDevicesReportXml",
                        "DeviceID '" + devInfo.DeviceID + "' - Failed to generate method report XML.");
                }

                return filepath;
            }
            catch (Exception ex)
            {
                TraceMe.TraceError(1, "MethodXmlProvider.CreateRCDevicesReportXml",
                    "DeviceID '" + devInfo.DeviceID + ", report XML generation failed.");

                TraceMe.TraceException(1, "MethodXmlProvider.CreateRCDevicesReportXml", ex);

                // Rethrown after tracing so that GetDeviceXmls can record the error on the device
                // row and move on to the next device.
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "MethodXmlProvider.CreateRCDevicesReportXml");
            }
        }

        /// <summary>
        /// Input: Device Info containing setpoint IMO, Method path
        /// Use IMO to export method and transform resulting method
        /// to report format and return the filepath. 
        /// </summary>
        /// <param name="methodPath"></param>
        /// <param name="devInfo"></param>
        /// <returns></returns>
        private string CreateSCICDeviceXML(string methodPath, DeviceInfo devInfo)
        {
            TallalorExportAcqMethod exportAcqMethod;

            // A missing setpoint IMO ends the SCIC path with an empty string, which GetDeviceXmls
            // treats as no report for the device.
            object setpointIMO = devInfo.SPIMO;
            if (setpointIMO == null)
            {
                TraceMe.TraceWarning(1, "MethodXmlProvider.CreateSCICDeviceXML",
                    " DeviceID# '" + devInfo.DeviceID +
                    "',  Failed to obtain Setpoint IMO from IUtility instance. " +
                    "Report will not be generated for this device.");
                return String.Empty;
            }

            // SetpointIMOTypeID is parsed with NumberStyles.Any in the invariant culture; e.g.
            // "42" gives 42, later used to find the config file "42.xml". Text that doesn't parse
            // returns an empty string.
            IVoySCICModuleType voySCICInfo = devInfo.ModuleType as IVoySCICModuleType;
            int setpointIMOTypeID;
            if (!Int32.TryParse(voySCICInfo.SetpointIMOTypeID, NumberStyles.Any, CultureInfo.InvariantCulture, out setpointIMOTypeID))
            {
                return String.Empty;
            }

            exportAcqMethod = new TallalorExportAcqMethod();

            // The exporter writes the method from the IMO to this uniquely named file; a null
            // methodPath is passed as an empty string.
            string exportedMethodPath = Path.Combine(_tempFolderpath, devInfo.DeviceID + "_Ex_" + Guid.NewGuid().ToString() + XmlFileExtn);
            exportAcqMethod.ExportAcqMethodFromIMOs(new object[] { setpointIMO }, methodPath ?? String.Empty,
                                        exportedMethodPath);

            // The COM reference to the IMO is released as soon as the export returns, before its
            // output is checked; if the export throws, this release is not reached.
            if (setpointIMO != null && Marshal.IsComObject(setpointIMO))
            {
                Marshal.ReleaseComObject(setpointIMO);
            }
                                                       
            // The export is judged only by whether its output file exists.
            if (File.Exists(exportedMethodPath) == false)
            {
                TraceMe.TraceError(1, "MethodXmlProvider.CreateSCICDeviceXML",
                    "#WARNING:  Device# '" + devInfo.DeviceID +
                    "',  Method Exporter failed to create report XML from Setpoint IMO " +
                    " for the method found at location - '" + methodPath + "'");
                return String.Empty;
            }

            // The device config comes from the report's config folder, named by the parsed type
            // ID; a device type with no such file is left out of the report.
            string deviceConfigPath = Path.Combine(
                _reportOptions.AssociatedReport.ConfigFolderPath,
                setpointIMOTypeID.ToString(CultureInfo.InvariantCulture) + XmlFileExtn);

            if (File.Exists(deviceConfigPath) == false)
            {
                TraceMe.TraceWarning(1, "MethodXmlProvider.CreateSCICDeviceXML",
                    "DeviceID: " + devInfo.DeviceID + " SCIC device config file '" + deviceConfigPath + "' does not exists. Skipped from report generation");
                return String.Empty;
            }

            // Final report-format file for this device; its path is returned only if the transform
            // has actually created it.
            string tmpMethodPath = Path.Combine(_tempFolderpath, devInfo.DeviceID + "_" + Guid.NewGuid().ToString() + XmlFileExtn);

            RdlConfigXmlTransformer configXmlTransformer = new RdlConfigXmlTransformer();
            // Reads the device config and the exported method and writes the report-format XML to
            // tmpMethodPath, with the temp folder also passed in.
            configXmlTransformer.TrasformXmlToRdlFormat(deviceConfigPath, exportedMethodPath, tmpMethodPath,
                _tempFolderpath);

            if(File.Exists(tmpMethodPath) == false)
            {
                return String.Empty;
            }

            return tmpMethodPath;
        }

        /// <summary>
        /// Generates XML that contains Information about method report that was created. 
        /// Typically this XML will be used to add a row to the DataFileMethodReport 
        /// </summary>
        /// <param name="options">ReportOptions instance that contains information about the details needed for the method report generation.</param>
        /// <param name="dataFilePath">Path to the data file for which this report was created.</param>
        public void SaveMethodReportXml(IReportOptions options, string dataFilePath)
        {
            // Validates the arguments, turns on data-file dataset filling, runs the same
            // generation as SetXmlSourceFilePath, then stores the RC and SCIC file text in the
            // MethodReport row and saves the whole dataset to a path derived from the data file.
            try
            {
                if (options == null)
                {
                    throw new ArgumentNullException("options");
                }

                if (options.AssociatedReport == null)
                {
                    throw new ArgumentException("AssociatedReport cannot be null on report options.", "options");
                }

                // ThrowHelper receives the condition and the argument name; an empty path is
                // rejected just like null.
                ThrowHelper.ThrowArgExceptionIf(String.IsNullOrEmpty(dataFilePath), "dataFilePath", "Data file path cannot be null or empty.");

                Path.IsPathRooted(dataFilePath);

                // Unlike SetXmlSourceFilePath, this path always takes the temp folder from
                // RdlReportManager.
                _tempFolderpath = RdlReportManager.GetTemporaryFolderPath(options.AssociatedReport);
                _reportOptions = options;

                // Set before generation so that PopulateMethodInfo adds the MethodReport row and
                // GetDeviceXmls adds a Devices row per device, including any creation error.
                _generateDataFileReport = true;

                ISourceXmlInfo[] methodXmlInfo = this.GetMethodXmlInfo();

                DataFileMethodReport report = this.DataFileReport;

                // A relative data file path is resolved against the current directory before the
                // output path is derived from it.
                string dataFilePathFull = Path.GetFullPath(dataFilePath);

                string outputXmlPath = Utils.GetDataFileMethodReportXmlFilePath(dataFilePathFull);

                // With no source info, the dataset filled so far is still accepted and saved, so
                // the data file still gets a report record.
                if (methodXmlInfo == null ||
                    methodXmlInfo.Length < 1)
                {
                    TraceMe.TraceError(1, "MethodXmlProvider.DataFileMethodReport",
                        "Datafile report dataset could not be generated properly.");

                    //in case if datafile xml creation failed.. save the file.. continue..
                    report.AcceptChanges();

                    Utils.Savefile(outputXmlPath, report);
                    return;
                }

                ISourceXmlInfo deviceXmlInfoRC = methodXmlInfo[0];
                // The second entry, when present, is the SCIC file; only the RC entry is required.
                ISourceXmlInfo deviceXmlInfoSCIC = (methodXmlInfo.Length > 1) ? methodXmlInfo[1] : null /*May have RC device info only!*/;

                DataFileMethodReport.MethodReportDataTable table = report.MethodReport;
                // Reuses the first MethodReport row, normally the one PopulateMethodInfo added. A
                // new row is created only if the table is empty, and it is added below because a
                // new row is still Detached.
                DataFileMethodReport.MethodReportRow row = report.MethodReport.Count > 0 ? table[0] : table.NewMethodReportRow();

                // The file contents, not the paths, are stored in the row, so the saved dataset
                // does not depend on the temp files.
                row.RCDevicesXml = File.ReadAllText(deviceXmlInfoRC.XmlSourceFilePath);
                if (deviceXmlInfoSCIC != null)
                {
                    row.SCICDevicesXml = File.ReadAllText(deviceXmlInfoSCIC.XmlSourceFilePath);
                }

                if (row.RowState == DataRowState.Detached)
                {
                    report.MethodReport.AddMethodReportRow(row);
                }

                // AcceptChanges marks every row Unchanged before the dataset is written.
                report.AcceptChanges();
                Utils.Savefile(outputXmlPath, report);
            }
            catch (Exception ex)
            {
                // Traced and rethrown; the finally block still clears the shared state.
                TraceMe.TraceException(1, "MethodXmlProvider.DataFileMethodReport", ex);
                throw;
            }
            finally
            {
                // Cleared whether or not the save succeeded, so the next call builds a new dataset
                // and method document; _generateDataFileReport stays true until
                // SetXmlSourceFilePath resets it.
                _dataFileReport = null;
                _reportOptions = null;
                _methodDoc = null;
            }
        }
    }
}
