namespace Agilent.MassSpectrometry.Reporting
{
    using System;
    using System.Drawing.Printing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
    using Agilent.MassSpectrometry.Reporting.Properties;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Factory class to create report options object.
    /// </summary>
    /// <exclude/>
    [Guid("A0C78037-B350-463c-8CFC-5BFFE514C3FF"), ComVisible(true)]
    public class ReportOptionsProvider : IReportOptionsProvider
    {
        private const string ReportingTraceModuleName = "Reporting";
        private const int ReportingTraceModule = 1;

        static ReportOptionsProvider()
        {
            // The static constructor runs before the first use of any member, so the trace module
            // name is registered before any Entry, TracePrint or Exit call in this class.
            TraceMe.TR_SET_MODULE(ReportingTraceModuleName);
        }

        #region IReportOptionsProvider Members

        /// <summary>
        /// Creates the report options object using the specified report name, template file, report output option and
        /// output destination.
        /// </summary>
        /// <param name="reportName">Name of the report. This name should match the value in the Reports.rdl.config file.</param>
        /// <param name="reportTemplateFilePath">The report template file path.</param>
        /// <param name="reportOutputOption">The report output option.</param>
        /// <param name="destination">The destination file path or printer name.</param>
        /// <param name="optionsControl">The user interface control associated with options.</param>
        /// <returns>Report options object</returns>
        /// <exclude/>
        public IReportOptions CreateOptions(string reportName, string reportTemplateFilePath, ReportOutput reportOutputOption, string destination, IReportOptionsControl optionsControl)
        {
            // A non-null control must also be a Windows Forms Control; null is accepted and leaves
            // the report without an options control.
            if (optionsControl != null && (optionsControl as System.Windows.Forms.Control) == null)
            {
                throw new ArgumentOutOfRangeException("optionsControl", Resources.RDL_OptionsProvider_InvalidWindowsControl);
            }

            // The template-based overload builds a one-row config, resolves the report and selects
            // its default template; only then are the output choice and destination checked, so a
            // bad output option fails after the template file has already been read.
            IReportOptions options = this.CreateOptions(reportName, reportTemplateFilePath);
            SetValues(options, reportOutputOption, destination);

            // The cast with "as" yields null if the associated report is not an RdlReport, and the
            // next line would then throw a NullReferenceException.
            var rdl = (options.AssociatedReport as RdlReport);
            rdl.ReportOptionControl = optionsControl;

            return options;
        }

        /// <summary>
        /// Creates the report options object for printing report using the specified report name and template file.
        /// </summary>
        /// <param name="reportName">Name of the report. This name should match the value in the Reports.rdl.config file.</param>
        /// <param name="reportTemplateFilePath">The report template file path.</param>
        /// <param name="printerSettings">The printer settings.</param>
        /// <param name="optionsControl">The user interface control associated with options.</param>
        /// <returns>Report print options object</returns>
        [ComVisible(false)]
        public IReportPrintOptions CreatePrintOptions(string reportName, string reportTemplateFilePath, PrinterSettings printerSettings, IReportOptionsControl optionsControl)
        {
            TraceMe.Entry(ReportingTraceModule, "ReportOptionsProvider.CreatePrintOptions");
            try
            {
                // A null argument is replaced by a new PrinterSettings, which names the system
                // default printer, so the check below only fails when no usable printer is
                // installed.
                if (printerSettings == null)
                {
                    printerSettings = new PrinterSettings();
                }
                // An empty printer name or settings that are not valid are rejected; the printer
                // name is passed to the message format so the error shows which printer failed.
                ThrowHelper.ThrowArgumentExceptionIf((printerSettings != null && (string.IsNullOrEmpty(printerSettings.PrinterName) || (!printerSettings.IsValid))), "printerSettings", Resources.RDL_OptionsProvider_InvalidPrinterSettings, printerSettings.PrinterName);
                ThrowHelper.ThrowArgumentExceptionIf((optionsControl != null && (optionsControl as Control) == null),
                                                        "optionsControl", Resources.RDL_OptionsProvider_InvalidWindowsControl);

                IRdlReport iRdlReport;
                // The config dataset and the provider are both disposed once the report is
                // resolved, so the returned report must not depend on either of them staying open.
                using (ReportsConfig reportsConfig = CreateReportConfigDataSet(reportName, reportTemplateFilePath))
                {
                    using (RdlReportProvider reportProvider = new RdlReportProvider(reportsConfig))
                    {
                        iRdlReport = GetRdlReport(reportName, reportProvider);
                    }
                }

                ReportPrintOptions options = new ReportPrintOptions(iRdlReport);
                // The default template has to be selected before the printer values are set;
                // PrepareOptions throws a ReportException when the report has no templates.
                PrepareOptions(options);

                // Print options always go to the printer, whatever the report's own setting is.
                options.ReportOutputOption = ReportOutput.Printer;

                options.PrintDocument = new PrintDocument();
                options.PrintDocument.PrinterSettings = printerSettings;

                // For printer output the destination holds the printer name rather than a file
                // path.
                options.DestinationFilePath = printerSettings.PrinterName;

                var rdl = (options.AssociatedReport as RdlReport);
                rdl.ReportOptionControl = optionsControl;
                return options;
            }
            catch (Exception ex)
            {
                // Only the exception type and message are traced; the bare throw keeps the
                // original stack trace for the caller.
                TraceMe.TracePrint(ReportingTraceModule, "ReportOptionsProvider.CreatePrintOptions",
                        "Exception [" + ex.GetType().Name + "]: " + ex.Message);
                // to let outer layer throw again
                throw;
            }
            finally
            {
                // Exit is traced on success and on failure, so Entry and Exit always come in
                // pairs.
                TraceMe.Exit(ReportingTraceModule, "ReportOptionsProvider.CreatePrintOptions");
            }
        }

        /// <summary>
        /// Creates the report options object from an existing report object using the specified report output option and
        /// output destination.
        /// </summary>
        /// <param name="report">The report associated with the options object.</param>
        /// <param name="reportOutputOption">The report output option.</param>
        /// <param name="destination">The destination file path or printer name.</param>
        /// <returns>
        /// Report options object
        /// </returns>
        /// <exclude/>
        public IReportOptions CreateOptionsFromReport(IRdlReport report, ReportOutput reportOutputOption, string destination)
        {
            IReportOptions options = this.CreateOptionsFromReport(report);
            SetValues(options, reportOutputOption, destination);
            return options;
        }

        /// <summary>
        /// Creates the report options object from report definition configuration file using the specified report output option and
        /// output destination.
        /// </summary>
        /// <param name="reportName">Name of the report. This name should match the value in the Reports.rdl.config file.</param>
        /// <param name="reportOutputOption">The report output option.</param>
        /// <param name="destination">The destination file path or printer name.</param>
        /// <returns>
        /// Report options object
        /// </returns>
        /// <exclude/>
        public IReportOptions CreateOptionsFromConfig(string reportName, ReportOutput reportOutputOption, string destination)
        {
            IRdlReport rdlReport;
            using (RdlReportProvider reportProvider = new RdlReportProvider())
            {
                rdlReport = GetRdlReport(reportName, reportProvider);
            }

            return CreateOptionsFromReport(rdlReport, reportOutputOption, destination);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Sets the values of report options object using report output option and output destination values.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <param name="reportOutputOption">The report output option.</param>
        /// <param name="destination">The destination file path or printer name.</param>
        private static void SetValues(IReportOptions options, ReportOutput reportOutputOption, string destination)
        {
            // This checks against the values defined in ReportOutput, because a cast integer (for
            // example from a COM caller) can hold a value outside the enum.
            ReportOutput[] outputOptions = (ReportOutput[])Enum.GetValues(typeof(ReportOutput));
            if (!outputOptions.Contains(reportOutputOption))
            {
                throw new ArgumentOutOfRangeException("reportOutputOption", Resources.RDL_OptionsProvider_InvalidReportOutputDestination);
            }
            // Screen output is the only choice that may have a null or empty destination; file and
            // printer output need a path or a printer name.
            if (string.IsNullOrEmpty(destination) && reportOutputOption != ReportOutput.Screen)
            {
                throw new ArgumentException(Resources.RDL_OptionsProvider_DestinationNullOrEmpty, "destination");
            }

            options.ReportOutputOption = reportOutputOption;
            options.DestinationFilePath = destination;
        }

        /// <summary>
        /// Gets the RDL report object.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="reportProvider">The report provider.</param>
        /// <returns>RDL report object</returns>
        /// <exception cref="Agilent.MassSpectrometry.Reporting.ReportException"></exception>
        private static IRdlReport GetRdlReport(string reportName, IRdlReportProvider reportProvider)
        {
            // Checking first means an unknown name raises a ReportException with the report name
            // in its message, instead of whatever GetReport would do.
            if (!reportProvider.CanProvideReport(reportName))
            {
                string errMsg = string.Format(Resources.RDL_OptionsProvider_ReportNotSupported, reportName);
                // Report not supported
                throw new ReportException(errMsg);
            }

            return reportProvider.GetReport(reportName);
        }

        /// <summary>
        /// Selects the default template for the report options.
        /// </summary>
        /// <param name="options">The report options object.</param>
        /// <exception cref="Agilent.MassSpectrometry.Reporting.ReportException"></exception>
        private static void PrepareOptions(IReportOptions options)
        {
            // Set report template
            IRdlReport report = options.AssociatedReport;
            IRdlReportTemplate[] reportTemplates = report.GetReportTemplates();

            IRdlReportTemplate defaultTemplate = null;
            // A report with a null or empty template list cannot be rendered, so this is an error
            // and not a fallback case.
            if (reportTemplates == null || reportTemplates.Length < 1)
            {
                throw new ReportException("Failed to get ReportTemplates. No template found for report - " + report.Name);
            }
            else if (!string.IsNullOrEmpty(report.DefaultTemplateFile))
            {
                // The file name is compared ignoring case, and null entries in the template array
                // are skipped.
                defaultTemplate =
                    reportTemplates.FirstOrDefault(
                        t => t != null && string.Equals(t.FileName, report.DefaultTemplateFile, StringComparison.OrdinalIgnoreCase));
                // A configured default that is not among the templates is only traced as a
                // warning; the first template is used instead.
                if (defaultTemplate == null)
                {
                    TraceMe.TracePrint(ReportingTraceModule, "PrepareOptions", "#Warning: DefaultTemplateFile: " + report.DefaultTemplateFile + " not found for report '" + options.AssociatedReport.Name + "'.");
                }
            }

            if (defaultTemplate != null)
            {
                options.SelectedReportTemplate = defaultTemplate;
            }
            else
            {
                // The length check above guarantees that index 0 exists, although that entry
                // itself may be null.
                options.SelectedReportTemplate = reportTemplates[0];
            }
        }

        /// <summary>
        /// Creates the report configuration data set using the specified report name and template file.
        /// </summary>
        /// <param name="reportName">Name of the report. This name should match the value in the Reports.rdl.config file.</param>
        /// <param name="reportTemplateFilePath">The report template file path.</param>
        /// <returns>Report configuration dataset.</returns>
        private static ReportsConfig CreateReportConfigDataSet(string reportName, string reportTemplateFilePath)
        {
            // The message resource here concerns the config file path even though it is reportName
            // that is being checked.
            ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(reportName),
                "reportName", Resources.RDL_Config_ReportXmlConfigFilePathNullOrEmpty);

            ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(reportTemplateFilePath),
                "reportTemplateFilePath", Resources.RDL_OptionsProvider_TemplatePathNullOrEmpty);

            // The path is made absolute first, so a relative path depends on the current directory
            // at call time and the folder stored below is always absolute.
            string templateFilePath = Path.GetFullPath(reportTemplateFilePath);
            Utility.CheckFileAccess(templateFilePath, true);
            string reportTemplateFileName = Path.GetFileName(templateFilePath);

            // GetFileName returns empty when the path ends in a directory separator, for example
            // "C:\reports\", so such a path is rejected.
            ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(reportTemplateFileName),
                "reportTemplateFilePath",
                "RDL report template file path {0} is not a valid file path.", reportTemplateFilePath);

            ReportsConfig reportsConfigDataSet = new ReportsConfig();
            // This builds an in-memory config with a single report row; the template file name
            // becomes the default template and its folder becomes the RDL search folder.
            ReportsConfig.RdlReportRow reportRow = reportsConfigDataSet.RdlReport.NewRdlReportRow();
            reportRow.Name = reportName;
            // The display title is the same as the report name, because no separate title is
            // supplied.
            reportRow.DisplayTitle = reportName;
            reportRow.DefaultTemplateName = reportTemplateFileName;
            reportRow.RdlFolderPath = Path.GetDirectoryName(templateFilePath);

            reportsConfigDataSet.RdlReport.AddRdlReportRow(reportRow);

            return reportsConfigDataSet;
        }

        #endregion

        #region Not for COM use

        /// <summary>
        /// Creates the report options object using the specified report name, template file, report output option and
        /// output destination.
        /// </summary>
        /// <param name="reportName">Name of the report. This name should match the value in the ReportConfig.xml file.</param>
        /// <param name="reportTemplateFilePath">The report template file path.</param>
        /// <param name="reportOutputOption">The report output option.</param>
        /// <param name="destination">The destination file path or printer name.</param>
        /// <returns>Report options object</returns>
        [ComVisible(false)]
        public IReportOptions CreateOptions(string reportName, string reportTemplateFilePath, ReportOutput reportOutputOption, string destination)
        {
            TraceMe.Entry(ReportingTraceModule, "ReportOptionsProvider.CreateOptions");
            try
            {
                IReportOptions options = this.CreateOptions(reportName, reportTemplateFilePath);
                SetValues(options, reportOutputOption, destination);
                return options;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(ReportingTraceModule, "ReportOptionsProvider.CreateOptions",
                        "Exception [" + ex.GetType().Name + "]: " + ex.Message);
                // to let outer layer throw again
                throw;
            }
            finally
            {
                TraceMe.Exit(ReportingTraceModule, "ReportOptionsProvider.CreateOptions");
            }
        }

        /// <summary>
        /// Creates the report options object using the specified report name and template file.
        /// </summary>
        /// <param name="reportName">Name of the report. This name should match the value in the ReportConfig.xml file.</param>
        /// <param name="reportTemplateFilePath">The report template file path.</param>
        /// <returns>Report options object</returns>
        [ComVisible(false)]
        public IReportOptions CreateOptions(string reportName, string reportTemplateFilePath)
        {
            // The dataset is not disposed here, unlike in CreatePrintOptions.
            ReportsConfig reportsConfigDataSet = CreateReportConfigDataSet(reportName, reportTemplateFilePath);

            IRdlReport report;
            using (RdlReportProvider reportProvider = new RdlReportProvider(reportsConfigDataSet))
            {
                report = GetRdlReport(reportName, reportProvider);
            }
            IReportOptions options = CreateOptionsFromReport(report);

            return options;
        }

        /// <summary>
        /// Creates the report options object from an existing report object.
        /// </summary>
        /// <param name="report">The report associated with the options object.</param>
        /// <returns>Report options object</returns>
        [ComVisible(false)]
        public IReportOptions CreateOptionsFromReport(IRdlReport report)
        {
            // The report is validated before any options are built, so a bad report fails before
            // PrepareOptions reads its templates.
            Utility.ValidateReportObject(report);

            IReportOptions options = new ReportOptions(report);
            PrepareOptions(options);

            return options;
        }

        /// <summary>
        /// Create the report options object from report definition configuration file.
        /// </summary>
        /// <param name="reportName">Name of the report. This name should match the value in the Reports.rdl.config file.</param>
        /// <returns>
        /// Report options object
        /// </returns>
        /// <exception cref="Agilent.MassSpectrometry.Reporting.ReportException"></exception>
        [ComVisible(false)]
        public IReportOptions CreateOptionsFromConfig(string reportName)
        {
            if (string.IsNullOrEmpty(reportName))
            {
                throw new ArgumentException(Resources.RDL_ReportNameNullOrEmpty, "reportName");
            }

            IRdlReport rdlReport;
            using (RdlReportProvider reportProvider = new RdlReportProvider())
            {
                rdlReport = GetRdlReport(reportName, reportProvider);
            }

            return CreateOptionsFromReport(rdlReport);
        }

        /// <summary>
        /// Creates the report options object from report definition configuration file.
        /// </summary>
        /// <param name="reportName">Name of the report. This name should match the value in the Reports.rdl.config file.</param>
        /// <param name="reportConfigXmlPath">The report definitionconfiguration file path.</param>
        /// <exception cref="Agilent.MassSpectrometry.Reporting.ReportException"></exception>
        [ComVisible(false)]
        public IReportOptions CreateOptionsFromConfig(string reportName, string reportConfigXmlPath)
        {
            TraceMe.Entry(ReportingTraceModule, "ReportOptionsProvider.CreateOptionsFromConfig");
            try
            {
                if (string.IsNullOrEmpty(reportName))
                {
                    throw new ArgumentException(Resources.RDL_ReportNameNullOrEmpty, "reportName");
                }
                // The config file must be readable before a ConfigManager is created for it.
                TaskExecutor.TraceExecute<string, bool, bool>(Utility.CheckFileAccess,
                            reportConfigXmlPath, true);

                IRdlReport rdlReport;
                using (RdlReportProvider reportProvider = new RdlReportProvider())
                {
                    // The given config file is registered with a fresh provider, so the report
                    // name is looked up in that file.
                    reportProvider.RegisterConfigManager(new ConfigManager(reportConfigXmlPath));
                    rdlReport = GetRdlReport(reportName, reportProvider);
                }

                return CreateOptionsFromReport(rdlReport);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(ReportingTraceModule, "ReportOptionsProvider.CreateOptionsFromConfig", "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(ReportingTraceModule, "ReportOptionsProvider.CreateOptionsFromConfig");
            }
        }

        /// <summary>
        /// Creates the report options object using report configuration XML file, report XML source file, output format and report destination.
        /// </summary>
        /// <param name="reportName">Name of the report. This name should match the value in the Reports.rdl.config file.</param>
        /// <param name="reportConfigXmlPath">The report configuration file path.</param>
        /// <param name="sourceXmlFilePath">The XML source file path.</param>
        /// <param name="reportOutputFormat">The report output format.</param>
        /// <param name="destination">The destination file path or printer name.</param>
        /// <returns>
        /// Report options object.
        /// </returns>
        /// <exception cref="System.ArgumentException"></exception>
        [ComVisible(false)]
        public IReportOptions CreateOptionsFromConfig(string reportName, string reportConfigXmlPath, string sourceXmlFilePath, ReportOutput reportOutputFormat, string destination)
        {
            ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(reportName),
                "reportName", Resources.RDL_Config_ReportXmlConfigFilePathNullOrEmpty);

            ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(reportConfigXmlPath),
                "configXmlFilePath", Resources.RDL_Config_ReportXmlConfigFilePathNullOrEmpty);

            string xmlFilePath;
            string xmlFileName;
            // The source XML is optional; when given, it must be an accessible file, and the value
            // stored on the options is the caller's original string, not the full path.
            if (!string.IsNullOrEmpty(sourceXmlFilePath))
            {
                xmlFilePath = Path.GetFullPath(sourceXmlFilePath);
                Utility.CheckFileAccess(xmlFilePath, true);
                xmlFileName = Path.GetFileName(xmlFilePath);

                ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(xmlFileName),
                    "sourceXmlFilePath",
                    "Source XML path '{0}' is not a valid file path.",  sourceXmlFilePath);
            }

            // The output option and the destination are validated before the config file is
            // opened, so argument errors show up without any file access.
            Utility.ValidateReportOutputOption(reportOutputFormat);
            ThrowHelper.ThrowArgumentExceptionIf(
                reportOutputFormat != ReportOutput.Screen && string.IsNullOrEmpty(destination),
                "destination", Resources.RDL_OptionsProvider_DestinationNullOrEmpty);

            // The config path is checked as given, without being made absolute first.
            Utility.CheckFileAccess(reportConfigXmlPath, true);

            IRdlReport rdlReport;
            ConfigManager reportConfigManager = new ConfigManager(reportConfigXmlPath);
            using (RdlReportProvider reportProvider = new RdlReportProvider())
            {
                reportProvider.RegisterConfigManager(reportConfigManager);
                rdlReport = GetRdlReport(reportName, reportProvider);
            }

            IReportOptions options = CreateOptionsFromReport(rdlReport);

            // The values are set directly here rather than through SetValues, since the checks
            // were already done above.
            options.ReportOutputOption = reportOutputFormat;
            options.XmlSourceFilePath = sourceXmlFilePath;
            options.DestinationFilePath = destination;

            return options;
        }

        /// <summary>
        /// Creates the report options object for printing report using the specified report config XML file, report XML source file, printer settings.
        /// Input: report name (REPORT_NAME in rdl.config file), RDL config, xml data file, printer settings - print to a printer queue
        /// Output: report print options object
        /// </summary>
        /// <param name="reportName">Name of the report. This name should match the value in the Reports.rdl.config file.</param>
        /// <param name="reportConfigXmlPath">The report configuration file path.</param>
        /// <param name="sourceXmlFilePath">The XML source file path.</param>
        /// <param name="printerSettings">The printer settings.</param>
        /// <returns>
        /// Report print options object.
        /// </returns>
        [ComVisible(false)]
        public IReportPrintOptions CreatePrintOptionsFromConfig(string reportName, string reportConfigXmlPath, string sourceXmlFilePath, PrinterSettings printerSettings)
        {
            ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(reportName),
                "reportName", Resources.RDL_Config_ReportXmlConfigFilePathNullOrEmpty);

            ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(reportConfigXmlPath),
                "reportConfigFilePath", Resources.RDL_Config_ReportXmlConfigFilePathNullOrEmpty);

            string xmlFilePath;
            string xmlFileName;
            if (!string.IsNullOrEmpty(sourceXmlFilePath))
            {
                xmlFilePath = Path.GetFullPath(sourceXmlFilePath);
                Utility.CheckFileAccess(xmlFilePath, true);
                xmlFileName = Path.GetFileName(xmlFilePath);

                ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(xmlFileName),
                    "sourceXmlFilePath",
                    "Source XML path '{0}' is not a valid file path.",  sourceXmlFilePath);
            }
            // A null value means the default printer, the same as in CreatePrintOptions.
            if (printerSettings == null)
            {
                printerSettings = new PrinterSettings();
            }
            ThrowHelper.ThrowArgumentExceptionIf((printerSettings != null && (string.IsNullOrEmpty(printerSettings.PrinterName) || (!printerSettings.IsValid))), "printerSettings", Resources.RDL_OptionsProvider_InvalidPrinterSettings, printerSettings.PrinterName);

            Utility.CheckFileAccess(reportConfigXmlPath, true);

            ConfigManager reportConfigManager = new ConfigManager(reportConfigXmlPath);

            IRdlReport rdlReport;
            using (RdlReportProvider reportProvider = new RdlReportProvider())
            {
                reportProvider.RegisterConfigManager(reportConfigManager);
                rdlReport = GetRdlReport(reportName, reportProvider);
            }
            // No options control is attached here, unlike the template-based CreatePrintOptions.
            ReportPrintOptions options = new ReportPrintOptions(rdlReport);
            PrepareOptions(options);

            options.ReportOutputOption = ReportOutput.Printer;
            options.XmlSourceFilePath = sourceXmlFilePath;

            options.PrintDocument = new PrintDocument();
            options.PrintDocument.PrinterSettings = printerSettings;

            // The destination holds the printer name for printer output.
            options.DestinationFilePath = printerSettings.PrinterName;

            return options;
        }
        #endregion
    }
}
