//------------------------------------------------------------------------------
// File        : InstrumentConfigXmlProvider.cs
// Description : Reporting code stub which provides instrument config data.
//-------------------------------------------------------------------------
namespace Agilent.MassSpectrometry.LCMSAcquisition.WellaVel.RdlReports
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.Linq;

    using Agilent.MassSpectrometry.Reporting;
    using FensaVan;
    using TallalorVoyTrace;
    using IO = System.IO;

    /// <summary>
    /// Object to provide instrument config report data source xml.
    /// </summary>
    internal class InstrumentConfigXmlProvider : IReportSourceXmlProvider, IReportDataProvider
    {
        /// <summary>
        /// "InstrumentConfiguration" report.
        /// </summary>
        private const string c_InstrumentConfigReport = "InstrumentConfiguration";

        /// <summary>
        /// Temporary folder path to store data xml.
        /// </summary>
        private string _tempFolderPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentConfigXmlProvider"/> class.
        /// </summary>
        public InstrumentConfigXmlProvider()
        {
            TraceMe.TR_SET_MODULE("ISP"); // Instrument Status Pane
        }

        /// <summary>
        /// This method is used to prepare the report data source xml for report object.
        /// </summary>
        /// <param name="reportOptions">
        /// A <see cref="IReportOptions"/> instance, which provides report configuration options.
        /// </param>
        /// <param name="tempFolderpath">
        /// Temporary folder path to store data xml.
        /// </param>
        public void SetXmlSourceFilePath(IReportOptions reportOptions, string tempFolderpath)
        {
            // The Entry here and the Exit in the finally block bracket every call, so the exit is
            // traced even when validation or XML generation throws. This method can be reached
            // directly through the source-XML interface or from GetReportData.
            TraceMe.Entry(5, "InstrumentConfigXmlProvider.SetXmlSourceFilePath");
            try
            {
                // validate report name.
                if (!CanProvideSourceXml(reportOptions.AssociatedReport.Name))
                {
                    // The unsupported-report message is built from a resource template with the
                    // rejected name formatted under the invariant culture, so the output does not
                    // depend on the machine's locale.
                    string message = string.Format(
                                            CultureInfo.InvariantCulture,
                                            Properties.Resources.RDL_InstrConfigReport_ReportNotSupported,
                                            reportOptions.AssociatedReport.Name);
                    // The throw sits inside the try, so even this validation failure is logged by
                    // the catch below before it reaches the caller.
                    throw new ReportException(message);
                }

                // save temp folder path.
                this._tempFolderPath = tempFolderpath;

                // set path of report data xml source.
                reportOptions.XmlSourceFilePath = this.GetXmlPath(reportOptions);
            }
            catch (Exception exception)
            {
                // The full exception text is traced first, then a fixed summary error. The bare
                // throw rethrows the original exception with its stack trace intact.
                TraceMe.TraceException(1, "InstrumentConfigXmlProvider.SetXmlSourceFilePath", exception.ToString());
                TraceMe.TraceError(1, "InstrumentConfigXmlProvider.SetXmlSourceFilePath", "IReportSourceXmlProvider - Failed to generate instrument configuration report XML.");
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "InstrumentConfigXmlProvider.SetXmlSourceFilePath");
            }
        }

        /// <summary>
        /// Determines if current instance can provide data source for given report.
        /// </summary>
        /// <param name="reportName">Report name.</param>
        /// <returns>True, if this object can provide data source xml for given report.</returns>
        public bool CanProvideSourceXml(string reportName)
        {
            // The comparison is ordinal and ignores case, so "instrumentconfiguration" is
            // accepted. A null name compares unequal and returns false, with no exception.
            return string.Equals(c_InstrumentConfigReport, reportName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Sets path of xml source file for instrument config report.
        /// </summary>
        /// <param name="reportOptions">
        /// Report options to set source xml file path of new xml.
        /// </param>
        /// <returns>
        /// Path of report source xml file.
        /// </returns>
        private string GetXmlPath(IReportOptions reportOptions)
        {
            // Reads the default instrument configuration and fills a typed dataset with one
            // InstrumentInfo row and zero or more DeviceInfo rows. It writes that dataset to a new
            // temporary XML file and returns the file's path. It reads _tempFolderPath, so
            // SetXmlSourceFilePath must store the folder before calling it.
            const string callerName = "InstrumentConfigXmlProvider.GetXmlPath";
            TraceMe.Entry(1, callerName);
            try
            {
                // Get configuration
                string accessConfigXml = ConfigHelper.GetDefaultInstrConfigXml();
                // Every later query for instrument, device, module and connection data goes
                // through this one instCfgRw instance, and it is passed on to both populate
                // methods.
                var instCfgRw = new FensaVanRW(accessConfigXml);

                string[] orderedDeviceIds;
                instCfgRw.GetOrderedConfigDeviceIDs(out orderedDeviceIds);

                // instrument configuration base data table.
                var instrumentConfigData = new InstrumentConfigReport();

                // Populate instrument info to data tables
                InstrumentConfigReport.InstrumentInfoRow instInfoRow = instrumentConfigData.InstrumentInfo.NewInstrumentInfoRow();
                // The instrument row gets its ID, name and configurer straight from this object,
                // with no null substitution.
                IVoyInstrInfo voyInstrInfo = instCfgRw.GetInstr();
                instInfoRow.InstrumentId = voyInstrInfo.InstrID;
                instInfoRow.InstrumentName = voyInstrInfo.InstrName;
                try
                {
                    // DateTime.Parse uses the current culture. A string without zone information
                    // yields an Unspecified kind, which ToLocalTime treats as UTC. The output has
                    // month and day without leading zeros, a four-digit year, a zero-padded
                    // 12-hour clock and an AM/PM designator. Separators and designator come from
                    // the current culture.
                    DateTime configurationDateTime = DateTime.Parse(voyInstrInfo.ConfiguredTime);
                    instInfoRow.ConfigurationDate = configurationDateTime.ToLocalTime().ToString("M/d/yyyy hh:mm:ss tt");
                }
                catch (Exception exception)
                {
                    // A bad or missing date is only traced. ConfigurationDate stays unset and
                    // building the report continues.
                    TraceMe.TraceException(1, callerName, exception);
                }

                instInfoRow.ConfiguredBy = voyInstrInfo.ConfiguredBy;
                // The instrument row is added whether or not the date parsed, so the XML always
                // has exactly one InstrumentInfo row.
                instrumentConfigData.InstrumentInfo.AddInstrumentInfoRow(instInfoRow);

                // get device infos
                IVoyInstrDevice[] devices = instCfgRw.GetInstrDevices();
                IVoyModule[] configModules = instCfgRw.GetConfiguredModule();
                // Device rows are produced only when both the device list and the module list are
                // non-empty. Otherwise a warning is traced and the XML still gets written with
                // just the instrument row.
                if (devices != null && devices.Length > 0)
                {
                    if (configModules != null && configModules.Length > 0)
                    {
                        // Null entries and devices whose Configured flag is false are skipped. The
                        // filter is lazy and runs as the foreach enumerates.
                        var configuredInstr = devices.Where(instr => instr != null && instr.Configured);
                        foreach (IVoyInstrDevice instr in configuredInstr)
                        {
                            // A cluster controller gets its own row, followed by one row for each
                            // module whose ClusterParentID equals the controller's DevName. The
                            // match is ordinal and case-sensitive, and two nulls compare equal.
                            // Any other device is matched to a module by DevID.
                            if (instr.isClusterController)
                            {
                                IVoyModule[] clusterModules = configModules.Where(m =>
                                    (m != null) && string.Equals(m.ClusterParentID, instr.DevName, StringComparison.Ordinal))
                                    .ToArray();

                                // Only Name and HostNameOrIP are filled for the controller row,
                                // and every other column keeps its default. The controller's DevID
                                // is used as the name only when DevName is null.
                                InstrumentConfigReport.DeviceInfoRow deviceRow =
                                    instrumentConfigData.DeviceInfo.NewDeviceInfoRow();
                                deviceRow.Name = instr.DevName ?? instr.DevID;
                                deviceRow.HostNameOrIP = instr.ConnectionInfo;
                                instrumentConfigData.DeviceInfo.AddDeviceInfoRow(deviceRow);

                                // Rows appear in this order: the controller row, then its modules
                                // in the order GetConfiguredModule returned them.
                                foreach (IVoyModule device in clusterModules)
                                {
                                    // The module's isRCDevice flag picks the populate method. Both
                                    // methods receive the controller, so its DevID ends up in each
                                    // child row's CusterDeviceId.
                                    if (device.isRCDevice)
                                    {
                                        this.PopulateRCDeviceInfo(device, instCfgRw, instrumentConfigData, instr);
                                    }
                                    else
                                    {
                                        this.PopulateSCICCDeviceInfo(device, instCfgRw, instrumentConfigData, instr);
                                    }
                                }
                            }
                            else
                            {
                                // For a non-controller device only the first module with the same
                                // DevID is used, and later duplicates are ignored. A configured
                                // device with no matching module produces no row at all.
                                IVoyModule[] devs = configModules.Where(m =>
                                    (m != null) && string.Equals(m.DevID, instr.DevID, StringComparison.Ordinal))
                                                                    .ToArray();
                                if (devs.Length > 0)
                                {
                                    if (devs[0].isRCDevice)
                                    {
                                        this.PopulateRCDeviceInfo(devs[0], instCfgRw, instrumentConfigData, instr);
                                    }
                                    else
                                    {
                                        this.PopulateSCICCDeviceInfo(devs[0], instCfgRw, instrumentConfigData, instr);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        TraceMe.TraceWarning(
                            1,
                            callerName,
                            "Null or empty IVoyModule[] array returned by instCfgRw.GetConfiguredModule() API, this could be because of no instrument configuration.");
                    }
                }
                else
                {
                    TraceMe.TraceWarning(
                        1,
                        callerName,
                        "Null or empty IVoyInstrDevice[] array returned by instCfgRw.GetInstrDevices() API, this could be because of no instrument configuration.");
                }

                // Create xml file.
                string xmlPath;
                // An empty or null folder means the path comes from RdlReportManager instead of
                // being composed here. The dataset is then written to whichever path was chosen,
                // with IgnoreSchema so the file holds data only and no inline XSD.
                if (string.IsNullOrEmpty(this._tempFolderPath))
                {
                    TraceMe.TraceWarning(
                        2,
                        callerName,
                        "Null or empty tempFolderPath, using RdlReportManager to get the new temp file path.");
                    xmlPath = new RdlReportManager().GetTempFilePath(reportOptions.AssociatedReport, "xml");
                }
                else
                {
                    // The file name is the report name followed directly by a hyphenated GUID,
                    // with no separator, for example
                    // InstrumentConfiguration1b4e28ba-2fa1-11d2-883f-0016d3cca427.xml. A fresh
                    // GUID on each call keeps repeated reports from overwriting each other.
                    xmlPath = IO.Path.Combine(
                                    this._tempFolderPath,
                                    reportOptions.AssociatedReport.Name + Guid.NewGuid().ToString() + ".xml");
                }

                // Write configuration tables to xml file.
                instrumentConfigData.WriteXml(xmlPath, XmlWriteMode.IgnoreSchema);
                // The caller stores this path in reportOptions.XmlSourceFilePath.
                return xmlPath;
            }
            catch (Exception exception)
            {
                // Both populate methods rethrow, so a failure on any single device ends here. It
                // is traced and rethrown, which aborts the whole report and leaves no path
                // returned.
                TraceMe.TraceException(1, callerName, exception);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, callerName);
            }
        }

        /// <summary>
        /// Populates the SCIC device info.
        /// </summary>
        /// <param name="deviceInfo">Device instance.</param>
        /// <param name="instCfgRw">Instrument config interface.</param>
        /// <param name="data">Instrument configuration base data table.</param>
        /// <param name="instrumentInfo"> A <see cref="IVoyInstrDevice"/> instance. </param>
        private void PopulateSCICCDeviceInfo(IVoyModule deviceInfo, FensaVanRW instCfgRw, InstrumentConfigReport data, IVoyInstrDevice instrumentInfo)
        {
            TraceMe.Entry(5, "InstrumentConfigXmlProvider.PopulateSCICCDeviceInfo");
            try
            {
                // A null module is logged and skipped without adding a row, and the remaining
                // modules are still processed.
                if (deviceInfo == null)
                {
                    TraceMe.TraceError(1, "PopulateSCICCDeviceInfo", "FensaVanRW.GetSCICConfiguredModule returned null instace of IVoySCICModule for device. Ignoring it and attemting to continue further.");
                    return;
                }

                InstrumentConfigReport.DeviceInfoRow newRow = data.DeviceInfo.NewDeviceInfoRow();
                IVoySCICModuleType moduleType;
                // The module-type lookup is keyed by the module's DevID. A null result drives the
                // name fallback, the sampler flag and the connection lookup below.
                instCfgRw.GetSCICConfigModuleType(deviceInfo.DevID, out moduleType);

                if (moduleType != null)
                {
                    // Name takes the first non-null of DisplayName, DevName, DevID and then the
                    // type's DisplayName. ShortName copies Name, or is empty when all of them are
                    // null.
                    newRow.Name = deviceInfo.DisplayName ?? deviceInfo.DevName ?? deviceInfo.DevID ?? moduleType.DisplayName;
                    newRow.ShortName = newRow.Name ?? string.Empty;
                }
                else
                {
                    // Without a module type, Name and ShortName share the same fallback chain,
                    // which ends in an empty string instead of the type's name.
                    newRow.ShortName = newRow.Name = deviceInfo.DisplayName ?? deviceInfo.DevName ?? deviceInfo.DevID ?? string.Empty;
                }

                newRow.FirmwareVersion = deviceInfo.FirmwareVersion;
                newRow.Model = deviceInfo.ModelNumber;
                newRow.SerialNo = deviceInfo.SerialNumber;
                newRow.IsRCDevice = deviceInfo.isRCDevice;

                bool isSampler = false;
                // bool.TryParse accepts "true" or "false" in any case, with surrounding
                // whitespace. It yields false on failure, so IsSampler defaults to false. A
                // warning is traced only when a module type exists but its text will not parse.
                if (moduleType != null && !bool.TryParse(moduleType.isSampler, out isSampler))
                {
                    TraceMe.TraceWarning(1, "InstrumentConfigXmlProvider.PopulateSCICCDeviceInfo", "DeviceId:" + deviceInfo.DevID + "- IVoySCICModuleType.isSampler string cannot be converted to boolean value.");
                }

                newRow.IsSampler = isSampler;

                int deviceId = 0;
                // The numeric type ID comes from the module type and is what the connection lookup
                // is keyed on. Without it, no connection data is written.
                if (moduleType != null && this.TryGetSCICDeviceId(moduleType, out deviceId))
                {
                    string hostNameOrIp = instCfgRw.GetDevConnectionInfo(deviceId);
                    if (string.IsNullOrEmpty(hostNameOrIp))
                    {
                        TraceMe.TraceWarning(1, "InstrumentConfigXmlProvider.PopulateSCICCDeviceInfo", "DeviceId:" + deviceInfo.DevID + "- Not a valid ConnectionInfo provided for device. Defaulting to empty value.");
                        newRow.HostNameOrIP = string.Empty;
                    }
                    else
                    {
                        // Text containing a dot is taken as an IP address or qualified host name
                        // and stored as is. Otherwise it must parse as a whole number, so "3" sets
                        // ComPort to 3. A dotless host name fails that parse, is traced, and
                        // leaves both columns unset.
                        if (hostNameOrIp.Contains("."))
                        {
                            newRow.HostNameOrIP = hostNameOrIp;
                        }
                        else
                        {
                            long comPort;
                            if (long.TryParse(hostNameOrIp, out comPort))
                            {
                                newRow.ComPort = comPort;
                            }
                            else
                            {
                                TraceMe.TraceWarning(1, "InstrumentConfigXmlProvider.PopulateSCICCDeviceInfo", "DeviceId:" + deviceInfo.DevID + "- Not a valid ConnectionInfo (ComPort) provided for device. Defaulting to empty value.");
                            }
                        }
                    }
                }
                else
                {
                    TraceMe.TraceWarning(1, "InstrumentConfigXmlProvider.PopulateSCICCDeviceInfo", "DeviceId:" + deviceInfo.DevID + "- Failed to obtain DDIMO TypeID.");
                }

                // deviceId is 0 whenever the type id could not be obtained, because the initializer,
                // the early return and a failed int.TryParse all set it to 0. In that case TypeID is
                // written as "0".
                newRow.TypeID = deviceId.ToString(CultureInfo.InvariantCulture);
                // For modules under a cluster controller, the controller's DevID is recorded so
                // report rows can be grouped under it. Standalone devices leave this column at its
                // default.
                if (instrumentInfo.isClusterController)
                {
                    newRow.CusterDeviceId = instrumentInfo.DevID;
                }

                // Add new device info
                data.DeviceInfo.AddDeviceInfoRow(newRow);
            }
            catch (Exception exception)
            {
                // The exception type and message are traced before the rethrow. deviceInfo is
                // known to be non-null here because a null module returned earlier.
                TraceMe.TracePrint(1, "InstrumentConfigXmlProvider.PopulateSCICCDeviceInfo", "Exception: [" + exception.GetType().Name + "]: " + exception.Message);
                TraceMe.TracePrint(1, "InstrumentConfigXmlProvider.PopulateSCICCDeviceInfo", "#ERROR: DeviceID:" + deviceInfo.DevID + "Failed to get SCIC device information from FensaVanRW.");
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "InstrumentConfigXmlProvider.PopulateSCICCDeviceInfo");
            }
        }

        /// <summary>
        /// Populates the RC device info.
        /// </summary>
        /// <param name="deviceInfo">Device instance.</param>
        /// <param name="instCfgRw">Instrument config interface.</param>
        /// <param name="data">Instrument configuration base data table.</param>
        /// <param name="instrumentInfo"> A <see cref="IVoyInstrDevice"/> instance. </param>
        private void PopulateRCDeviceInfo(IVoyModule deviceInfo, FensaVanRW instCfgRw, InstrumentConfigReport data, IVoyInstrDevice instrumentInfo)
        {
            TraceMe.Entry(5, "InstrumentConfigXmlProvider.PopulateRCDeviceInfo");
            try
            {
                // null check
                if (deviceInfo == null)
                {
                    // A null module returns without a row and, unlike the SCIC path, without any
                    // trace.
                    return;
                }

                InstrumentConfigReport.DeviceInfoRow newRow = data.DeviceInfo.NewDeviceInfoRow();
                // A missing firmware version is only warned about. The column is written as an
                // empty string a few lines below.
                if (string.IsNullOrEmpty(deviceInfo.FirmwareVersion))
                {
                    TraceMe.TraceWarning(1, "InstrumentConfigXmlProvider.PopulateRCDeviceInfo", "IVoyRCModule instance for device id-" + deviceInfo.DevID + " returned null or empty string for firmware version.");
                }

                // The module type comes from GetModuleType cast to the RC type with `as`. It is
                // used only to read the sampler flag.
                var moduleType = instCfgRw.GetModuleType(deviceInfo.DevID) as IVoyRCModuleType;
                newRow.FirmwareVersion = deviceInfo.FirmwareVersion ?? string.Empty;
                newRow.IsRCDevice = true;
                bool isSampler;
                // The parse result is ignored, so unparsable text gives IsSampler false with no
                // warning.
                bool.TryParse(moduleType.isSampler, out isSampler);
                newRow.IsSampler = isSampler;
                if (string.IsNullOrEmpty(deviceInfo.ModelNumber))
                {
                    TraceMe.TraceWarning(1, "InstrumentConfigXmlProvider.PopulateRCDeviceInfo", "DeviceId:" + deviceInfo.DevID + "- IVoyModule.ModelNumber is null or empty.");
                }

                newRow.Model = deviceInfo.ModelNumber ?? string.Empty;
                // ShortName comes from DevName and falls back to DevID, then an empty string. It
                // is independent of Name, which prefers DisplayName.
                newRow.ShortName = deviceInfo.DevName ?? deviceInfo.DevID ?? string.Empty;
                // A non-empty DisplayName becomes Name. Otherwise Name falls back to DevID or an
                // empty string, and a warning is traced.
                if (deviceInfo != null && !string.IsNullOrEmpty(deviceInfo.DisplayName))
                {
                    newRow.Name = !string.IsNullOrEmpty(deviceInfo.DisplayName) ? deviceInfo.DisplayName : deviceInfo.DevID;
                }
                else
                {
                    newRow.Name = deviceInfo.DevID ?? string.Empty;
                    TraceMe.TraceWarning(1, "InstrumentConfigXmlProvider.PopulateRCDeviceInfo", "DeviceID:" + deviceInfo.DevID + "- IVoyModuleType.DisplayName is null or empty. Defaulting name to device ID.");
                }

                newRow.SerialNo = deviceInfo.SerialNumber;
                // Same as the SCIC path: rows for modules under a controller carry its DevID.
                if (instrumentInfo.isClusterController)
                {
                    newRow.CusterDeviceId = instrumentInfo.DevID;
                }

                data.DeviceInfo.AddDeviceInfoRow(newRow);
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(1, "InstrumentConfigXmlProvider.PopulateRCDeviceInfo", "Exception: [" + exception.GetType().Name + "]: " + exception.Message);
                TraceMe.TracePrint(1, "InstrumentConfigXmlProvider.PopulateRCDeviceInfo", "#ERROR: DeviceID: " + deviceInfo.DevID + "- Failed to get RC device information from FensaVanRW.");
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "InstrumentConfigXmlProvider.PopulateRCDeviceInfo");
            }
        }

        /// <summary>
        /// Gets the current numeric deviceId
        /// </summary>
        /// <param name="devId">SCIC device Id.</param>
        /// <param name="numericDevId">An <see langword="out"/> parameter which contains <see langword="int"/> deviceId on output.</param>
        /// <returns><see langword="true"/> if deviceId could be retireved, else <see langword="false"/>.</returns>
        private bool TryGetSCICDeviceId(IVoySCICModuleType devId, out int numericDevId)
        {
            // An empty or null type ID returns false with the out value set to 0, so the SCIC
            // caller writes TypeID "0".
            if (string.IsNullOrEmpty(devId.DeviceDriverIMOTypeID))
            {
                numericDevId = 0;
                TraceMe.TraceWarning(3, "InstrumentConfigXmlProvider.TryGetDeviceId", "Null or empty device Id passed.");
                return false;
            }

            // NumberStyles.Any with the invariant culture also accepts whitespace, thousands
            // separators and parentheses, so "1,024" gives 1024. On a failed parse TryParse sets
            // the value to 0 and returns false.
            return int.TryParse(devId.DeviceDriverIMOTypeID, NumberStyles.Any, CultureInfo.InvariantCulture, out numericDevId);
        }

        /// <summary>
        /// Parse Device ID and get Device name.
        /// </summary>
        /// <param name="deviceID"> Device ID.</param>
        /// <returns> Returns Device Name.</returns>
        private string GetDeviceName(string deviceID)
        {
            // The text from the last underscore onward is removed, so "Pump_2" gives "Pump" and
            // "A_B_C" gives "A_B". A string with no underscore is returned unchanged.
            if (deviceID.Contains("_"))
            {
                int lastIndexOfSeperator = deviceID.LastIndexOf('_');
                return deviceID.Substring(0, lastIndexOfSeperator);
            }

            return deviceID;
        }

        /// <summary>
        /// Gets instrument config report data for given options.
        /// </summary>
        /// <param name="reportName">Name of report with given report options.</param>
        /// <param name="reportOutputOption">Output destination of report.</param>
        /// <param name="destination">Destination path.</param>
        /// <param name="reportSpecificOptions">Report specific options.</param>
        /// <returns><see cref="IReportOptions"/> object for given parameters.</returns>
        public IReportOptions GetReportData(string reportName, ReportOutput reportOutputOption, string destination, string reportSpecificOptions)
        {
            // Validates the name, builds report options from configuration, then resolves a temp
            // folder and hands it to SetXmlSourceFilePath, which checks the name again and writes
            // the XML. The returned options already carry XmlSourceFilePath.
            TraceMe.Entry(5, "InstrumentConfigXmlProvider.GetReportData");
            try
            {
                // Validate input.
                if (!this.CanProvideSourceXml(reportName))
                {
                    string message = string.Format(
                                        CultureInfo.InvariantCulture,
                                        Properties.Resources.RDL_InstrConfigReport_ReportNotSupported,
                                        reportName);
                    throw new ReportException(message);
                }

                // create report option object.
                var reportOptionsProvider = new ReportOptionsProvider();
                // The options are created from stored configuration for this report name, output
                // kind and destination. reportSpecificOptions is not passed on.
                var reportOptions = reportOptionsProvider.CreateOptionsFromConfig(
                                                                            reportName,
                                                                            reportOutputOption,
                                                                            destination);

                // set xml source.
                this.SetXmlSourceFilePath(reportOptions, new RdlReportManager().GetTempFolderPath(reportOptions.AssociatedReport));

                // return report options.
                return reportOptions;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "InstrumentConfigXmlProvider.GetReportData", ex.ToString());
                TraceMe.TraceError(1, "InstrumentConfigXmlProvider.GetReportData", "IReportDataProvider - Failed to generate instrument configuration report XML.");
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "InstrumentConfigXmlProvider.GetReportData");
            }
        }

        /// <summary>
        /// Gets supported report names in alphabetical order.
        /// </summary>
        /// <returns>List of report names which this instrument config report provider supports.</returns>
        public string[] GetSupportedReportNames()
        {
            // A new one-element array is returned on each call, so a caller that changes it cannot
            // alter later results.
            return new[] { c_InstrumentConfigReport };
        }
    }
}
