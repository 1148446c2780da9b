/*
 * Finds RDL reports through an ordered list of registered providers, lets the user choose options
 * in a dialog, and produces each report as an Excel or PDF file, a printout or an on-screen form.
 * Generation runs either on the calling thread or on a new foreground STA thread; both paths go
 * through the private GenerateReport, which builds source XML when asked, applies any XSLT and
 * then drives a ReportForm. Failures and completions are reported through the Error and
 * ReportGenerated events rather than thrown. Configure must run before generation so the built-in
 * provider has its config file. The first use of the type queues removal of temp files and folders
 * older than four days.
 */
using System;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Xml.Xsl;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Reflection;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.Reporting.Properties;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.Reporting
{
    [Guid("D98121E3-B0FE-4906-917B-FBDD2A24E686")]
    [ComVisible(true)]
    public sealed class RdlReportManager : IAdvancedRdlReportManager, IRdlReportManager, IDisposable
    {
        #region Event handlers

        /// <summary>
        /// Raised through OnError. In asynchronous mode it fires on the report thread, so a
        /// subscriber that touches UI on another thread must marshal the call itself.
        /// </summary>
        public event ErrorInfo Error;

        /// <summary>
        /// Raised through OnAfterReportGeneration when a ReportForm signals success; like Error, it
        /// may fire on the report thread.
        /// </summary>
        public event ReportGenerationInfo ReportGenerated;
        #endregion

        #region Member fields

        /// <summary>
        /// Ordered list; GetReport asks the providers in insertion order and uses the first that
        /// can provide the requested name. The constructor adds the built-in RdlReportProvider
        /// first. Set to null by Dispose.
        /// </summary>
        private List<IRdlReportProvider> _reportProviders;
        /// <summary>
        /// Set only by Configure; the same instance is handed to the built-in provider.
        /// </summary>
        private ConfigManager _configManager;

        #endregion

        #region Constructor

        /// <summary>
        /// Runs once per AppDomain, before the type is first used. The cleanup runs on the thread
        /// pool so type initialization does not wait for file deletion.
        /// </summary>
        static RdlReportManager()
        {
            TraceMe.Entry(TraceMe.TraceLevel.Minimal, "RdlReportManager..ctor");
            try
            {
                TaskExecutor.TraceExecute<WaitCallback, bool>(ThreadPool.QueueUserWorkItem, DeleteOldTempFiles);
            }
            catch (Exception ex)
            {
                // A failure to queue the cleanup is only traced, so that a type initializer
                // exception cannot make the class unusable.
                TraceMe.TracePrint(TraceMe.TraceLevel.Minimal, "RdlReportManager..ctor", ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.Minimal, "RdlReportManager..ctor");
            }
        }

        /// <summary>
        /// Initializes an instance of the RdlReportManager class
        /// This ctor requires a RDL ReportXml configuration file path for initialization, which must be set explicitly using the Configure Method, otherwise the Error event will be fired during report generation.
        /// </summary>
        public RdlReportManager()
        {
            // Capacity 2 fits the built-in provider plus one registered by the caller; the list
            // still grows if more are added.
            _reportProviders = new List<IRdlReportProvider>(2);
            // Registered first, so it has priority over any provider registered later for names
            // both can provide.
            RegisterReportProvider(new RdlReportProvider());
        }
        #endregion

        #region Methods

        /// <summary>
        /// Configures the RdlReportManager instance with RDL ReportXml config file.
        /// </summary>
        /// <param name="reportXmlConfigFilePath"></param>
        public void Configure(string reportXmlConfigFilePath)
        {
            TraceMe.Entry(TraceMe.TraceLevel.Minimal, "RdlReportManager.Configure");
            try
            {
                ThrowHelper.ThrowIfNullOrEmpty(reportXmlConfigFilePath, Resources.RDL_Config_ReportXmlConfigFilePathNullOrEmpty);
                // Checks the file can be read before ConfigManager is built from it, so a bad path
                // fails here rather than at generation time.
                TaskExecutor.TraceExecute(Utility.CheckFileAccess, reportXmlConfigFilePath, true);
                _configManager = new ConfigManager(reportXmlConfigFilePath);

                // Matches the exact type RdlReportProvider; a subclass registered through
                // RegisterReportProvider would not be found. Calling Configure again replaces the
                // config manager on the same provider.
                var provider = _reportProviders.Find(rp => rp != null && rp.GetType().Equals(typeof(RdlReportProvider))) as RdlReportProvider;

                if (provider == null)
                {
                    ThrowHelper.ThrowException<ReportException>("Failed to set reportXML config file on RdlReportProvider object. Its instance cannot be found.");
                }

                provider.RegisterConfigManager(_configManager);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Minimal, "RdlReportManager.Configure", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.Minimal, "RdlReportManager.Configure");
            }
        }

        /// <summary>
        /// Adds a provider after those already present; it is consulted only for names that no
        /// earlier provider claims.
        /// </summary>
        public void RegisterReportProvider(IRdlReportProvider reportProvider)
        {
            if (reportProvider == null)
            {
                throw new ArgumentNullException("reportProvider", "Reportprovider can not be null. Please provide valid IRdlReportProvider instance.");
            }

            _reportProviders.Add(reportProvider);
        }

        /// <summary>
        /// Returns the dialog's result. When the user confirms, reportOptions holds the selected
        /// options; otherwise it is null and nothing is generated.
        /// </summary>
        public bool ShowOptions(string reportName, out IReportOptions reportOptions)
        {
            TraceMe.Entry(TraceMe.TraceLevel.Minimal, "RdlReportManager.ShowOptions");
            try
            {
                IReportOptionsUI optionsUI = new ReportOptionsUI(GetReport(reportName));
                var response = TaskExecutor.TraceExecute(optionsUI.ShowOptionsDialog);

                reportOptions = response ? TaskExecutor.TraceExecute(optionsUI.GetSelectedReportOptions) : null;

                return response;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TraceLevel.Minimal, "RdlReportManager.ShowOptions", ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.Minimal, "RdlReportManager.ShowOptions");
            }
        }

        /// <summary>
        /// The caller supplies ready options, so the source XML flag is false and the options must
        /// already carry a source XML path. Only option validation and thread creation errors reach
        /// the catch here; failures during generation go to the Error event.
        /// </summary>
        public void GenerateReport(IReportOptions reportOptions, bool useAsycMode)
        {
            TraceMe.Entry(TraceMe.TraceLevel.Minimal, "RdlReportManager.GenerateReport");
            try
            {
                TaskExecutor.TraceExecute(Utility.ValidateReportOptions, reportOptions);

                object[] reportArguments;

                if (useAsycMode)
                {
                    // The array is { options, createSourceXml, startNewMessageLoop }. Here it is {
                    // options, false, true }: no source XML is built, and a Screen report gets its
                    // own message loop on the new thread.
                    reportArguments = new object[] { reportOptions, false, true };
                    Thread reportThread = TaskExecutor.TraceExecute<ParameterizedThreadStart, Thread>(CreateThread, GenerateReport);
                    reportThread.Start(reportArguments);
                }
                else
                {
                    // { options, false, false } on the caller's thread: a Screen report joins the
                    // caller's message loop if it has one, otherwise starts one and blocks until
                    // the form closes.
                    reportArguments = new object[] { reportOptions, false, false };
                    TaskExecutor.TraceExecute(GenerateReport, reportArguments);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Minimal, "RdlReportManager.GenerateReport", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.Minimal, "RdlReportManager.GenerateReport");
            }
        }

        public string GetTempFolderPath(IRdlReport report)
        {
            return Utility.GetTempFolderPath(report);
        }

        /// <summary>
        /// Static twin of GetTempFolderPath for callers without an instance; both use the same
        /// helper.
        /// </summary>
        public static string GetTemporaryFolderPath(IRdlReport report)
        {
            return Utility.GetTempFolderPath(report);
        }

        public string GetTempFilePath(IRdlReport report, string extension)
        {
            return Utility.GetTempFilePath(report, extension);
        }

        #region Helper methods
        /// <summary>
        /// Returns null when no provider claims the name; that case is traced together with the
        /// configured file path.
        /// </summary>
        private IRdlReport GetReport(string reportName)
        {
            TraceMe.Entry(TraceMe.TraceLevel.Minimal, "RdlReportManager.GetReport");
            try
            {
                IRdlReport report = null;

                foreach (IRdlReportProvider provider in _reportProviders)
                {
                    if (provider.CanProvideReport(reportName))
                    {
                        report = provider.GetReport(reportName);
                        break;
                    }
                }

                if (report == null)
                {
                    TraceMe.TracePrint(TraceMe.TraceLevel.Minimal, "RdlReportManager.GetReport", "Report '" + reportName + "' information not found in config file '" + _configManager.ReportXmlConfigFilePath + "'");
                }
                return report;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Minimal, "RdlReportManager.GetReport", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.Minimal, "RdlReportManager.GetReport");
            }
        }


        /// <summary>
        /// Applies XSLT opeartion on Xml data files generated using the external tools to generate the reports as per the application data.
        /// </summary>
        /// <param name="reportOptions"></param>
        private void ApplyXSLT(IReportOptions reportOptions)
        {
            // Rewrites reportOptions.XmlSourceFilePath to the transformed file, so ReportForm
            // later reads the XSLT output instead of the original data.
            Utility.ValidateReportOptions(reportOptions);

            // With no XslPath the source XML is used as is and the options are left unchanged.
            if (string.IsNullOrEmpty(reportOptions.SelectedReportTemplate.XslPath))
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Verbose, MethodBase.GetCurrentMethod().ToString(), "XSLT file does not exist. Transformation phase is skipped.");
                return;
            }

            string inputXmlFile = reportOptions.XmlSourceFilePath;
            // Each call gets a new temp file path for the output; the static cleanup removes it
            // once it is older than four days.
            string outputXmlFile = GetTempFilePath(reportOptions.AssociatedReport, "xml");

            if (string.IsNullOrEmpty(inputXmlFile))
            {
                throw new ArgumentException(Resources.RDL_RptMgr_SourceXmlPath_Invalid, "reportOptions");
            }

            XslCompiledTransform xslt = new XslCompiledTransform();
            xslt.Load(reportOptions.SelectedReportTemplate.XslPath);
            xslt.Transform(inputXmlFile, outputXmlFile);
            reportOptions.XmlSourceFilePath = outputXmlFile;

            return;
        }

        /// <summary>
        /// Common worker for the synchronous and threaded paths, taking the three-element array
        /// built by its callers. Every exception, including one raised by GenerateReportCore, is
        /// caught and sent to the Error event, because on a new thread an uncaught exception would
        /// end the process.
        /// </summary>
        private void GenerateReport(object reportArgs)
        {

            IReportOptions options = (reportArgs as object[])[0] as IReportOptions;
            bool createSourceXml = (bool)(reportArgs as object[])[1];
            bool startNewMessageLoop = (bool)(reportArgs as object[])[2];

            ReportForm reportForm = null;

            try
            {
                // Runs before the form is created because the form reads
                // options.XmlSourceFilePath, which this step may set or replace.
                TaskExecutor.TraceExecute(GenerateReportCore, options, createSourceXml);
                reportForm = new ReportForm(options);
                reportForm.TopMost = options.AssociatedReport.DisplayOnTop;
                // Both handlers are attached before Save, PrintReport or Show, so an outcome
                // raised during those calls is not missed.
                reportForm.ReportGenerated += new EventHandler<ReportEventArgs>(rf_ReportGenerated);
                reportForm.Error += new EventHandler<ReportEventArgs>(rf_Error);

                switch (options.ReportOutputOption)
                {
                    // File outputs and printing run without showing the form; the form's events
                    // report the outcome.
                    case ReportOutput.Excel:
                    case ReportOutput.Pdf:
                        TaskExecutor.TraceExecute(reportForm.Save);
                        break;

                    case ReportOutput.Printer:
                        TaskExecutor.TraceExecute(reportForm.PrintReport);
                        break;

                    case ReportOutput.Screen:
                        // Application.Run blocks until the form closes. It is used on a new report
                        // thread, or on a thread with no message loop where Show alone would give
                        // the form nothing to process its messages.
                        if (startNewMessageLoop || !Application.MessageLoop)
                        {
                            Application.Run(reportForm);
                        }
                        else
                        {
                            try
                            {
                                // A Show form lives in the existing loop and keeps this thread
                                // busy; making it a foreground thread stops the process from
                                // ending while the form is open.
                                if (Thread.CurrentThread.IsBackground)
                                {
                                    Thread.CurrentThread.IsBackground = false;
                                }
                            }
                            catch (ThreadStateException ex)
                            {
                                // The thread could not be made foreground. The form is still
                                // shown, and the trace records the thread's name.
                                TraceMe.TracePrint(TraceMe.TraceLevel.Minimal, "GenerateReport", ex.Message);
                                TraceMe.TracePrint(TraceMe.TraceLevel.Minimal, "GenerateReport", "Attempting to show the report options UI on the background thread [" + Thread.CurrentThread.Name + "]");
                            }

                            reportForm.Show();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                TaskExecutor.TraceExecute(OnError, options, ex);
            }
        }

        /// <summary>
        /// Removes both handlers before raising the event, so each form reports at most one outcome
        /// to this manager. A new delegate instance still removes the handler because delegate
        /// equality compares target and method.
        /// </summary>
        private void rf_Error(object sender, ReportEventArgs e)
        {
            ReportForm reportForm = (ReportForm)sender;
            reportForm.Error -= new EventHandler<ReportEventArgs>(rf_Error);
            reportForm.ReportGenerated -= new EventHandler<ReportEventArgs>(rf_ReportGenerated);
            TaskExecutor.TraceExecute(OnError, e.ReportOptions, e.ErrorException);
        }

        private void rf_ReportGenerated(object sender, ReportEventArgs e)
        {
            ReportForm reportForm = (ReportForm)sender;
            reportForm.Error -= new EventHandler<ReportEventArgs>(rf_Error);
            reportForm.ReportGenerated -= new EventHandler<ReportEventArgs>(rf_ReportGenerated);
            TaskExecutor.TraceExecute(OnAfterReportGeneration, e.ReportOptions);
        }

        /// <summary>
        /// Order matters: the source XML step sets XmlSourceFilePath, and ApplyXSLT then reads it
        /// as its input.
        /// </summary>
        private void GenerateReportCore(IReportOptions options, bool createSourceXml)
        {
            Utility.ValidateReportOptions(options);
            string reportName = options.AssociatedReport.Name;

            // Set true only by GetOptionsAndGenerateReport, whose options come from the dialog and
            // have no source file yet.
            if (createSourceXml)
            {
                // Create XML source
                IRdlXmlProviderReport advancedRdlReport = options.AssociatedReport as IRdlXmlProviderReport;

                if (advancedRdlReport == null)
                {
                    string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.RDL_RptMgr_IAdvancedRdlReport_NotFound, reportName, options.AssociatedReport.GetType().FullName);
                    throw new ReportException(message);
                }

                IReportSourceXmlProvider reportSourceProvider = advancedRdlReport.GetSourceXmlProvider();

                if (reportSourceProvider == null)
                {
                    string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.RDL_RptMgr_IReportSourceXmlProvider_NotFound, reportName, options.AssociatedReport.GetType().FullName);
                    throw new ReportException(message);
                }

                if (reportSourceProvider.CanProvideSourceXml(reportName))
                {
                    // The provider is expected to write the source XML into the report's temp
                    // folder and store its path in the options; an empty path afterwards is
                    // treated as failure.
                    reportSourceProvider.SetXmlSourceFilePath(options, GetTempFolderPath(options.AssociatedReport));

                    if (string.IsNullOrEmpty(options.XmlSourceFilePath))
                    {
                        string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.RDL_RptMgr_XmlProvider_FailedToSetSourceXml, reportName, reportSourceProvider.GetType().FullName);
                        throw new ReportException(message);
                    }
                }
                else
                {
                    // A provider that exists but refuses this report name is an error too, because
                    // there would be no XML to render.
                    string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.RDL_RptMgr_XmlProvider_Invalid, reportName, options.AssociatedReport.GetType().FullName);
                    throw new ReportException(message);
                }
            }

            // Apply XSLT
            this.ApplyXSLT(options);
        }

        /// <summary>
        /// Builds an unstarted thread for the asynchronous paths. The caller's culture is copied so
        /// numbers and dates format the same as on the calling thread, with en-US as the fallback.
        /// </summary>
        private Thread CreateThread(ParameterizedThreadStart threadStart)
        {
            Thread reportThread = new Thread(threadStart);

            if (Thread.CurrentThread.CurrentCulture != null)
            {
                reportThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            }
            else
            {
                reportThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            }

            if (reportThread.CurrentUICulture != null)
            {
                reportThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            }
            else
            {
                reportThread.CurrentUICulture = reportThread.CurrentCulture;
            }

            // Foreground, so the process keeps running until the report has finished or its form
            // has closed.
            reportThread.IsBackground = false;
            // Windows Forms windows and dialogs need a single-threaded apartment, and this must be
            // set before Start.
            reportThread.SetApartmentState(ApartmentState.STA);
            // The GUID gives every report thread a distinct name for traces.
            reportThread.Name = "ReportThread_" + System.Guid.NewGuid().ToString();

            return reportThread;
        }

        /// <summary>
        /// Copying the event to a local before the null check keeps a handler removed on another
        /// thread from causing a null call. Exceptions thrown by subscribers are traced and
        /// swallowed, so they do not reach the generation code.
        /// </summary>
        private void OnError(IReportOptions options, Exception ex)
        {
            ErrorInfo evt = this.Error;

            if (evt != null)
            {
                try
                {
                    evt.Invoke(options, ex);
                }
                catch (Exception userCodeExcption)
                {
                    TraceMe.TracePrint(TraceMe.TraceLevel.Normal, MethodBase.GetCurrentMethod().ToString(), userCodeExcption.ToString());
                }
            }
        }

        /// <summary>
        /// Same pattern as OnError: copy the event to a local, invoke it, and trace and discard any
        /// subscriber exception.
        /// </summary>
        private void OnAfterReportGeneration(IReportOptions options)
        {
            ReportGenerationInfo evt = this.ReportGenerated;

            if (evt != null)
            {
                try
                {
                    evt.Invoke(options);
                }
                catch (Exception userCodeExcption)
                {
                    TraceMe.TracePrint(TraceMe.TraceLevel.Normal, MethodBase.GetCurrentMethod().ToString(), userCodeExcption.ToString());
                }
            }
        }

        /// <summary>
        /// Delete old temp files and folders from the temp folder.
        /// </summary>
        /// <param name="nothing"></param>
        private static void DeleteOldTempFiles(object nothing)
        {
            try
            {
                string defaultTempPath = Utility.GetDefaultTempPath();
                // One reference time for the whole sweep, so every entry is measured against the
                // same moment.
                DateTime dtCurrent = DateTime.Now;

                try
                {
                    // Lists files at every depth, so old files inside newer folders are also
                    // removed.
                    string[] allFiles = Directory.GetFiles(defaultTempPath, "*", SearchOption.AllDirectories);
                    foreach (string aFile in allFiles)
                    {
                        TaskExecutor.TraceExecute(DeleteFileCore, aFile, dtCurrent);
                    }
                }
                catch (Exception)
                {
                    // Don't terminate the task if an exception happens - ignore and move on
                }

                // Only top-level folders are checked; an old folder is removed with all its
                // contents by the recursive delete.
                string[] allFolders = Directory.GetDirectories(defaultTempPath, "*", SearchOption.TopDirectoryOnly);

                foreach (string aFolder in allFolders)
                {
                    TaskExecutor.TraceExecute(DeleteFolderCore, aFolder, dtCurrent);
                }
            }
            catch
            {
                // Don't terminate the task if an exception happens - ignore and move on
            }
        }

        /// <summary>
        /// Age is measured from creation time. Days &gt; 4 means at least five whole days: a file
        /// created 4 days 23 hours ago has Days = 4 and is kept, while one created 5 days 1 hour
        /// ago has Days = 5 and is deleted.
        /// </summary>
        private static void DeleteFileCore(string filePath, DateTime currentDate)
        {
            try
            {
                FileInfo aFile = new FileInfo(filePath);

                TimeSpan fileAge = currentDate - aFile.CreationTime;

                // A file with a creation time later than currentDate gets a negative age and is
                // kept.
                if (fileAge.Days > 4)
                {
                    RemoveReadOnlyAttribute(aFile);
                    // Access, security and I/O failures are ignored so one locked file does not
                    // stop the sweep.
                    aFile.Delete();
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Don't terminate the task if an exception happens - ignore and move on
            }
            catch (System.Security.SecurityException)
            {
                // Don't terminate the task if an exception happens - ignore and move on
            }
            catch (IOException)
            {
                // Don't terminate the task if an exception happens - ignore and move on
            }
        }

        /// <summary>
        /// Same age rule as DeleteFileCore: more than four whole days since the folder was created.
        /// </summary>
        private static void DeleteFolderCore(string folderPath, DateTime currentDate)
        {
            try
            {
                DirectoryInfo aFolder = new DirectoryInfo(folderPath);
                TimeSpan folderAge = currentDate - aFolder.CreationTime;
                if (folderAge.Days > 4)
                {
                    // Clears attributes only on the folder itself, not on the files inside it;
                    // files inside a removable folder are usually already old enough for the
                    // earlier file pass.
                    RemoveReadOnlyAttribute(aFolder);
                    aFolder.Delete(/* recursive */ true);
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Don't terminate the task if an exception happens - ignore and move on
            }
            catch (System.Security.SecurityException)
            {
                // Don't terminate the task if an exception happens - ignore and move on
            }
            catch (IOException)
            {
                // Don't terminate the task if an exception happens - ignore and move on
            }
        }

        private static void RemoveReadOnlyAttribute(FileSystemInfo fsi)
        {
            // Setting Normal replaces every attribute, including read-only, so Delete does not
            // fail because of that flag.
            fsi.Attributes = FileAttributes.Normal;
        }

        #endregion

        #region IDisposable members

        /// <summary>
        /// Disposes every provider that implements IDisposable and then drops the list;
        /// RegisterReportProvider and Configure must not be called after this. Clearing both events
        /// stops any report thread still running from calling subscribers afterwards.
        /// </summary>
        public void Dispose()
        {
            if (_reportProviders != null)
            {
                foreach (IRdlReportProvider rdlReportProvider in _reportProviders)
                {
                    IDisposable disObject = rdlReportProvider as IDisposable;
                    if (disObject != null)
                    {
                        disObject.Dispose();
                    }
                }

                _reportProviders = null;
            }

            Error = null;
            ReportGenerated = null;
        }

        #endregion

        #endregion

        /// <summary>
        /// Shows the options dialog and then generates with createSourceXml set to true, because
        /// options from the dialog have no source XML yet. If the user cancels, it returns without
        /// generating and raises no event.
        /// </summary>
        public void GetOptionsAndGenerateReport(string reportName, bool useAsycMode)
        {
            IReportOptions reportOptions;

            var response = ShowOptions(reportName, out reportOptions);
            if (!response)
            {
                return;
            }

            object[] reportArguments;

            if (useAsycMode)
            {
                // { options, true, true }: build the source XML, and give a Screen report its own
                // message loop on the new STA thread.
                reportArguments = new object[] { reportOptions, true, true };
                Thread reportThread = TaskExecutor.TraceExecute<ParameterizedThreadStart, Thread>(CreateThread, GenerateReport);
                reportThread.Start(reportArguments);
                return;
            }

            // { options, true, false } on the caller's thread; any failure is reported through the
            // Error event.
            reportArguments = new object[] { reportOptions, true, false };
            TaskExecutor.TraceExecute(GenerateReport, reportArguments);
        }


        /// <summary>
        /// Gets or sets a flag indicating whether the persisted report options must be used during the report generation.
        /// </summary>
        public bool UsePersistedReportOptions { get; set; }

        /// <summary>
        /// Calls GenerateReport once per element in array order. In asynchronous mode each report
        /// gets its own thread, so they run at the same time; otherwise they run one after another.
        /// A validation exception stops the loop, and reports already started are not undone.
        /// </summary>
        public void GenerateMultipleReports(IReportOptions[] options, bool useAsyncMode)
        {
            TraceMe.Entry(TraceMe.TraceLevel.Minimal, "RdlReportManager.GenerateMultipleReports");
            try
            {
                // A null array is rejected before any report starts; an empty array does nothing.
                ThrowHelper.ThrowArgumentNullIfNull(options, "options", "Array of IReportOptions objects cannot be null");

                foreach (IReportOptions reportOptions in options)
                {
                    this.GenerateReport(reportOptions, useAsyncMode);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Minimal, "RdlReportManager.GenerateMultipleReports", "Exception [" + ex.GetType().Name + "]: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.Minimal, "RdlReportManager.GenerateMultipleReports");
            }
        }
    }
}
