/*
 * A Windows Forms dialog that collects the options for one report: a template, a destination
 * (screen, printer, .xls file or .pdf file), and any settings from an options control that the
 * report supplies and that is hosted in the upper split panel. The Load handler runs setup in a
 * fixed order: host the options control, build the destination groups, fill the template and
 * printer lists, then restore settings saved under the report name, because each later step
 * selects items or checks buttons that the earlier steps created. While the dialog is open, the
 * event handlers write the chosen output kind and destination straight into the shared _options
 * object. OK validates the choices, asks before overwriting an existing file, copies the choices
 * into _options and the settings store, saves the settings and closes with DialogResult.OK. COM
 * callers use ShowOptionsDialog and then GetSelectedReportOptions.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using ITallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using Agilent.MassSpectrometry.Reporting.Properties;
namespace Agilent.MassSpectrometry.Reporting
{
    /// <summary>
    /// The UI that facilitates users to provide report options
    /// </summary>
    [Guid("D5445703-CD88-4a0a-91C6-8EDD70882806")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IReportOptionsUI))]
    public partial class ReportOptionsUI : Form, IReportOptionsUI
    {
        private const string c_filePrefix = "";

        /// <summary>
        /// A ToString-overriding wrapper which displays DisplayText when available,
        /// otherwise uses Report.FileName for the content of the combobox.
        /// </summary>
        private class RdlTemplateSource
        {
            /// <summary>
            /// Text shown in the template list; LoadRdlTemplates fills it with the template file
            /// name without its extension.
            /// </summary>
            public string DisplayText;

            public IRdlReportTemplate Report;

            /// <summary>
            /// Falls back in order: DisplayText, then Report.FileName, then a bracketed
            /// placeholder. For example, an empty DisplayText with a FileName of "a.rdl" shows
            /// "a.rdl".
            /// </summary>
            public override string ToString()
            {
                if (string.IsNullOrEmpty(DisplayText))
                {
                    if (Report == null)
                    {
                        return "[Invalid Template]";
                    }

                    if (string.IsNullOrEmpty(Report.FileName))
                    {
                        return "[Template file path not found]";
                    }

                    return Report.FileName;
                }

                return DisplayText;
            }

            /// <summary>
            /// Hashes by template file name so that it agrees with Equals. Every wrapper with no
            /// Report hashes to the same value.
            /// </summary>
            public override int GetHashCode()
            {
                if (Report == null)
                {
                    return Int32.MinValue;
                }
                return Report.FileName.GetHashCode();
            }

            /// <summary>
            /// Two wrappers are equal only when both carry a Report and their file names match
            /// exactly (string.Equals here is ordinal and case-sensitive). ApplyPersistedSettings
            /// matches names ignoring case instead.
            /// </summary>
            public override bool Equals(object obj)
            {
                RdlTemplateSource source = obj as RdlTemplateSource;
                return source != null && source.Report != null && this.Report != null &&
                    this.Report.FileName.Equals(source.Report.FileName);
            }
        }

        #region Private members

        /// <summary>
        /// Report whose options are edited. It supplies templates, titles, folders and the settings
        /// key, and btnBrowseTemplate_Click replaces it when the user loads templates from another
        /// folder.
        /// </summary>
        private IRdlReport _report;
        /// <summary>
        /// Maps each destination radio button to its ReportOutput value and to the controls that
        /// are enabled only while that button is checked. rdo_CheckedChanged, btnBrowse_Click and
        /// ApplyPersistedSettings all read it, so PrepareCheckBoxGroups must run before any of
        /// them.
        /// </summary>
        private Dictionary<RadioButton, KeyValuePair<ReportOutput, List<Control>>> _groupedControls;
        /// <summary>
        /// Settings restored from the settings store, or null until loading succeeds or the
        /// Settings property creates an empty instance.
        /// </summary>
        private ReportOptionSettings _settings;
        /// <summary>
        /// The object returned by GetSelectedReportOptions. Handlers update its output kind and
        /// destination as the user works, and it is replaced when templates are browsed or when OK
        /// selects the printer.
        /// </summary>
        private IReportOptions _options;
        /// <summary>
        /// Created on first use by the PrintDocument property and reused afterwards.
        /// </summary>
        private PrintDocument _printDocument;
        /// <summary>
        /// Control supplied by the report. It may be null, a Control that is hosted, or an object
        /// that is not a Control, and InitializeOptionsControl handles each of these three cases
        /// differently.
        /// </summary>
        private IReportOptionsControl _reportOptionControl;

        /// <summary>
        /// Written on a background thread by IntializeHelp and reset to null if that work fails.
        /// The help handler reads it and treats a null or missing file as help being unavailable.
        /// </summary>
        private string _helpFilePath;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds only the designer controls; the public constructors chain to this one. A failure
        /// is traced and rethrown.
        /// </summary>
        internal ReportOptionsUI()
        {
            TraceMe.Entry(1, "ReportOptionsUI..ctor");
            try
            {
                InitializeComponent();
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(1, "ReportOptionsUI..ctor", exception.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "ReportOptionsUI..ctor");
            }
        }

        /// <summary>
        /// Builds default options from the report through ReportOptionsProvider and passes them to
        /// the constructor below.
        /// </summary>
        public ReportOptionsUI(IRdlReport report)
            : this(new ReportOptionsProvider().CreateOptionsFromReport(report))
        {; }

        /// <summary>
        /// Initializes a new instance of ReportOptionsUI class.
        /// </summary>
        /// <param name="reportOptions">Report options for which options to be provided.</param>
        public ReportOptionsUI(IReportOptions reportOptions)
            : this()
        {
            // Checks the options before they are used; the report is then taken from the options
            // instead of being passed separately.
            Utility.ValidateReportOptions(reportOptions);
            this._options = reportOptions;
            this._report = _options.AssociatedReport;
            // The window caption starts with the report's DisplayTitle, or with its Name when the
            // title is empty. For example, an empty title and the name "Batch" give "Batch "
            // followed by the designer caption.
            Text = (string.IsNullOrEmpty(_report.DisplayTitle) ? _report.Name : _report.DisplayTitle) + " " + Text;
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// The order of these steps matters. The options control must exist before saved settings
        /// are applied to it, and the destination groups must exist before any radio button is
        /// checked. The template and printer lists must also be filled before saved selections are
        /// looked up in them. If an exception reaches this handler, OK is disabled and the error is
        /// shown.
        /// </summary>
        private void ReportOptions_Load(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "ReportOptionsUI.ReportOptions_Load");
            try
            {
                TaskExecutor.TraceExecute(InitializeOptionsControl);
                TaskExecutor.TraceExecute(PrepareCheckBoxGroups);
                TaskExecutor.TraceExecute(LoadRdlTemplates);
                TaskExecutor.TraceExecute(LoadPrinters);
                TaskExecutor.TraceExecute(ApplyPersistedSettings);

                // Initialize help asynchronously in background thread as CHM file 
                // loading takes significant amount of time.
                Action helpInitializationDelegate = IntializeHelp;
                // The delegate runs on a thread-pool thread, so the dialog stays usable while the
                // help path is resolved. Until that work finishes, a help request finds no path
                // and shows the initialization-failed message.
                helpInitializationDelegate.BeginInvoke(HelpInitializationCallBack, helpInitializationDelegate);

                this.HelpRequested += ReportOptionsUI_HelpRequested;
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(1, "ReportOptionsUI.ReportOptions_Load", exception.ToString());
                this.btnOk.Enabled = false;
                MessageBox.Show(string.Format(Properties.Resources.RDL_OptionsUI_DialogLoadFailed, exception.Message),
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "ReportOptionsUI.ReportOptions_Load");
            }
        }

        /// <summary>
        /// Runs on the thread-pool thread after IntializeHelp finishes. EndInvoke rethrows any
        /// exception raised there, and on failure the path is cleared so help reports that it is
        /// unavailable.
        /// </summary>
        private void HelpInitializationCallBack(IAsyncResult asyncResult)
        {
            TraceMe.Entry(1, "ReportOptionsUI.HelpInitializationCallBack");
            Action helpInitializationDelegate = asyncResult.AsyncState as Action;
            try
            {
                helpInitializationDelegate.EndInvoke(asyncResult);
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(1, "ReportOptionsUI.HelpInitializationCallBack", exception.ToString());
                this._helpFilePath = null;
            }
            finally
            {
                TraceMe.Exit(1, "ReportOptionsUI.HelpInitializationCallBack");
            }
        }

        /// <summary>
        /// The screen entry has an empty control list, so checking Screen disables every printer
        /// and file control. Each other entry lists the picker and button that belong to that
        /// destination.
        /// </summary>
        private void PrepareCheckBoxGroups()
        {
            const int numDesitination = 3;

            _groupedControls = new Dictionary<RadioButton, KeyValuePair<ReportOutput, List<Control>>>(numDesitination);
            _groupedControls.Add(rdoScreen, new KeyValuePair<ReportOutput, List<Control>>(ReportOutput.Screen, new List<Control>(0)));
            _groupedControls.Add(rdoPrinter, new KeyValuePair<ReportOutput, List<Control>>(ReportOutput.Printer, new List<Control> { cmbPrinterSetting, btnPrinterSettings }));
            _groupedControls.Add(rdoExcelFile, new KeyValuePair<ReportOutput, List<Control>>(ReportOutput.Excel, new List<Control> { txtExcelFile, btnBrowseExcel }));
            _groupedControls.Add(rdoPdfFile, new KeyValuePair<ReportOutput, List<Control>>(ReportOutput.Pdf, new List<Control> { txtPdfFile, btnBrowsePdf }));
        }

        /// <summary>
        /// Lists only templates that have a file name, an RDL folder path and an XSD path; other
        /// entries are dropped. The method runs again after a template folder is browsed, and
        /// setting DataSource replaces the whole list.
        /// </summary>
        private void LoadRdlTemplates()
        {
            var reports = this._report.GetReportTemplates();
            if (reports != null)
            {
                List<RdlTemplateSource> templates = new List<RdlTemplateSource>(reports.Length);
                for (int i = 0; i < reports.Length; ++i)
                {
                    if (reports[i] != null &&
                        !string.IsNullOrEmpty(reports[i].FileName) &&
                        !string.IsNullOrEmpty(reports[i].RdlFolderPath) &&
                        !string.IsNullOrEmpty(reports[i].RdlXsdPath))
                    {
                        RdlTemplateSource source = new RdlTemplateSource() { Report = reports[i] };
                        source.DisplayText = Path.GetFileNameWithoutExtension(reports[i].FileName);
                        templates.Add(source);
                    }
                }

                this.cmbReportTemplate.DisplayMember = "DisplayText";
                this.cmbReportTemplate.DataSource = templates;
            }

            // OK is enabled from the count of templates returned, taken before the filter above;
            // the selected item is checked again by ValidateUserSelection.
            this.btnOk.Enabled = (reports != null && reports.Length > 0);
        }

        /// <summary>
        /// A Win32Exception from enumerating the installed printers is traced and ignored. The list
        /// is then empty, so it gets a single "unavailable" entry and the printer destination is
        /// disabled.
        /// </summary>
        private void LoadPrinters()
        {
            try
            {
                this.cmbPrinterSetting.DataSource = PrinterSettings.InstalledPrinters.OfType<string>().ToArray();
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                TraceMe.TracePrint(3, MethodBase.GetCurrentMethod().ToString(), e.ToString());
            }
            if (this.cmbPrinterSetting.Items.Count < 1)
            {
                this.cmbPrinterSetting.DataSource = new string[] { Resources.RDL_OptionsDialog_PrinterUnavailable };
                this.rdoPrinter.Enabled = false;
            }
        }

        /// <summary>
        /// Loads settings keyed by the report name. A serialization error is traced and leaves
        /// _settings null, which falls through to the defaults.
        /// </summary>
        private void ApplyPersistedSettings()
        {
            try
            {
                _settings = TaskExecutor.TraceExecute(new SettingsManager().LoadSetting<ReportOptionSettings>, TaskExecutor.TraceExecute(GetSettingsFileName));
            }
            catch (System.Runtime.Serialization.SerializationException e)
            {
                TraceMe.TracePrint(3, "ApplyPersistedSettings", "Failed to load report options settings. Exception: " + e.Message);
            }

            if (_settings == null)
            {
                ApplyDefaultSettings();
                return;
            }

            string tmp;

            // Apply the settings to UI
            // set Template
            if (Settings.SerializedData.TryGetValue("SelectedTemplate", out tmp))
            {
                // Matches the saved file name case-insensitively. When no template matches,
                // FirstOrDefault yields null and nothing is selected, so validation later asks for
                // a template.
                this.cmbReportTemplate.SelectedItem = this.cmbReportTemplate.Items.OfType<RdlTemplateSource>().Where(item => string.Equals(item.Report.FileName, tmp, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
            }
            else
            {
                if (this.cmbReportTemplate.Items.Count > 0)
                {
                    this.cmbReportTemplate.SelectedIndex = 0;
                }
                else
                {
                    this.btnOk.Enabled = false;
                }
            }

            // set printer
            if (Settings.SerializedData.TryGetValue("Printer", out tmp))
            {
                this.cmbPrinterSetting.SelectedItem = tmp;
            }
            else
            {
                if (this.cmbPrinterSetting.Items.Count > 0)
                {
                    this.cmbPrinterSetting.SelectedIndex = 0;
                }
                else
                {
                    this.rdoPrinter.Enabled = false;
                    this.cmbPrinterSetting.Items.Add(Resources.RDL_OptionsDialog_PrinterUnavailable);
                    if (this.rdoPrinter.Checked)
                    {
                        this.rdoScreen.Checked = true;
                    }
                }
            }

            // set file paths
            string defaultOutputDir = GetDefaultReportOutputFolder();
            string reportName = GetSettingsFileName();
            if (Settings.SerializedData.TryGetValue("Excel", out tmp))
            {
                this.txtExcelFile.Text = tmp;
            }
            else
            {
                this.txtExcelFile.Text = Path.Combine(defaultOutputDir, reportName + "_Report.xls");
            }

            if (Settings.SerializedData.TryGetValue("Pdf", out tmp))
            {
                this.txtPdfFile.Text = tmp;
            }
            else
            {
                this.txtPdfFile.Text = Path.Combine(defaultOutputDir, reportName + "_Report.pdf");
            }

            // set persisted destination
            var checkBox = _groupedControls.Where(c => c.Key.Name == _settings.SelectedRadioButton).Select(c => c.Key).FirstOrDefault();
            if (checkBox != null)
            {
                checkBox.Checked = true;
            }
            else
            {
                rdoScreen.Checked = true;
            }

            //Apply report option control settings
            IReportOptionControlSetting reportOptionControlSetting = _reportOptionControl as IReportOptionControlSetting;
            // Only a control that also implements IReportOptionControlSetting takes part in
            // settings. It gets the saved string or, if none was saved, its own defaults.
            if (reportOptionControlSetting != null)
            {
                if (Settings.SerializedData.TryGetValue("ReportOptionControlSetting", out tmp))
                {
                    reportOptionControlSetting.SetSettings(tmp);
                }
                else
                {
                    reportOptionControlSetting.SetSettings(reportOptionControlSetting.GetDefaultSettings());
                }
            }

            //Initiate layout after setting the values in options control
            if (_reportOptionControl != null)
            {
                // LoadLayout is called after the values have been set, so the control lays out the
                // restored state.
                _reportOptionControl.LoadLayout();
            }
        }

        /// <summary>
        /// Used when no settings could be loaded: the screen destination, the first printer and
        /// template, and default file paths. Here LoadLayout is called only when the control
        /// implements the settings interface.
        /// </summary>
        private void ApplyDefaultSettings()
        {
            IReportOptionControlSetting reportOptionControlSetting = _reportOptionControl as IReportOptionControlSetting;
            if (reportOptionControlSetting != null)
            {
                reportOptionControlSetting.SetSettings(reportOptionControlSetting.GetDefaultSettings());
                //Initiate  the layout
                reportOptionControlSetting.LoadLayout();
            }

            rdoScreen.Checked = true;

            if (this.cmbPrinterSetting.Items.Count > 0)
            {
                this.cmbPrinterSetting.SelectedIndex = 0;
            }

            if (this.cmbReportTemplate.Items.Count > 0)
            {
                this.cmbReportTemplate.SelectedIndex = 0;
            }

            string defaultOutputDir = GetDefaultReportOutputFolder();
            string reportName = GetSettingsFileName();
            this.txtExcelFile.Text = Path.Combine(defaultOutputDir, reportName + "_Report.xls");
            this.txtPdfFile.Text = Path.Combine(defaultOutputDir, reportName + "_Report.pdf");
        }

        /// <summary>
        /// Uses the report's own output folder when it gives one, otherwise the user's personal
        /// documents folder.
        /// </summary>
        private string GetDefaultReportOutputFolder()
        {
            if (!string.IsNullOrEmpty(this._report.DefaultReportOutputFolder))
            {
                return this._report.DefaultReportOutputFolder;
            }

            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        /// <summary>
        /// Handles three cases: a hosted Control, an object that is not a Control, or no control at
        /// all.
        /// </summary>
        private void InitializeOptionsControl()
        {
            _reportOptionControl = _report.GetReportOptionControl();
            var controlToHost = _reportOptionControl as Control;
            if (controlToHost != null)
            {
                this.splitPanel.Panel1Collapsed = false;

                int computedHeight = controlToHost.PreferredSize.Height;
                // Clamps the panel height to the range 50 to 150 pixels. For example, a preferred
                // height of 220 gives 150, and 30 gives 50.
                if (computedHeight > 150)
                {
                    computedHeight = 150;
                }
                else if (computedHeight < 50)
                {
                    computedHeight = 50;
                }

                this.splitPanel.SplitterDistance = computedHeight;
                this.gbReportOptionControlHost.Text = !string.IsNullOrEmpty(_reportOptionControl.Title) ? _reportOptionControl.Title : string.Empty;
                this.gbReportOptionControlHost.BackColor = controlToHost.BackColor;
                this.pnlReportOptionControlHost.BackColor = controlToHost.BackColor;
                this.gbReportOptionControlHost.AutoSize = false;
                this.gbReportOptionControlHost.Height = computedHeight;
                this.pnlReportOptionControlHost.Dock = DockStyle.Fill;
                this.pnlReportOptionControlHost.AutoScroll = true;
                this.pnlReportOptionControlHost.Controls.Add(controlToHost);
                if (!string.IsNullOrEmpty(_reportOptionControl.Title))
                {
                    this.gbReportOptionControlHost.Text = _reportOptionControl.Title;
                }

                // Resizes the form to fit the three group boxes and the OK button, plus a
                // 100-pixel margin.
                this.Height = this.gbReportOptionControlHost.Height + this.gbReportDest.Height + this.gbReportTemplate.Height + this.btnOk.Height + 100;
            }
            else if (_reportOptionControl != null && controlToHost == null)
            {
                // A supplied object that is not a Control cannot be hosted. A red notice is shown
                // in its place, and OK is disabled so the dialog cannot be accepted.
                Label lbl = new Label();
                lbl.ForeColor = System.Drawing.Color.Red;
                lbl.AutoSize = true;
                lbl.Text = "Invalid report options control. Please provide valid report options user control.";
                pnlReportOptionControlHost.Controls.Add(lbl);
                this.splitPanel.Panel1Collapsed = false;
                this.splitPanel.Height = this.splitPanel.SplitterDistance + this.splitPanel.Panel2.PreferredSize.Height + 25;
                this.btnOk.Enabled = false;
                return;
            }
            else
            {
                // With no options control, the top panel is collapsed and the form shrinks by the
                // height of the host group.
                this.splitPanel.Panel1Collapsed = true;
                this.Height = this.Height - this.gbReportOptionControlHost.Height;

            }
        }

        /// <summary>
        /// Runs when any destination button's Checked state changes. It rebuilds the destination
        /// from scratch and enables only the controls of the sender's group. Within that group, a
        /// TextBox supplies the file path, and a ComboBox with a selection supplies its item as the
        /// destination.
        /// </summary>
        private void rdo_CheckedChanged(object sender, EventArgs e)
        {
            // erase previously provided and persisted destination; users might not select any destination
            // this will prevent us from inadvertently retaining file path.
            this._options.DestinationFilePath = null;

            bool isCurrentlyChecked;
            foreach (var controlGrouping in this._groupedControls)
            {
                isCurrentlyChecked = controlGrouping.Key.Equals(sender);
                if (isCurrentlyChecked)
                {
                    // keep a note on the destination change
                    Settings.SelectedRadioButton = ((RadioButton)sender).Name;
                    this._options.ReportOutputOption = controlGrouping.Value.Key;
                }

                foreach (Control control in controlGrouping.Value.Value)
                {
                    control.Enabled = isCurrentlyChecked;
                    var txt = control as TextBox;
                    if (isCurrentlyChecked && txt != null)
                    {
                        this._options.DestinationFilePath = txt.Text;
                    }
                    else
                    {
                        var cmb = control as ComboBox;
                        if (cmb != null && cmb.SelectedIndex > -1)
                        {
                            this._options.DestinationFilePath = cmb.SelectedItem as string;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The options control validates itself only when it is a hosted Control, and the dialog's
        /// own checks always run. Any failure shows one combined warning and keeps the dialog open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "ReportOptionsUI.btnOk_Click");
            try
            {
                var optionsControl = _reportOptionControl as Control;
                string errorMessage = string.Empty;

                if ((optionsControl != null && !_reportOptionControl.ValidateAndCreateOptions())
                    || !ValidateUserSelection(out errorMessage))
                {
                    MessageBox.Show(Resources.RDL_OptionsUI_ValidationFailedMessage + Environment.NewLine + errorMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (optionsControl != null)
                    {
                        optionsControl.Focus();
                    }
                    return;
                }

                string msg = null;
                // The save dialog does not prompt about overwriting, so the question is asked
                // here, and only for the file destination that is checked. Answering No keeps the
                // dialog open.
                if (rdoPdfFile.Checked && File.Exists(txtPdfFile.Text))
                {
                    msg = string.Format(Resources.RDL_OptionsDialog_FileOverwriteConfirmation, txtPdfFile.Text);
                }
                else if (rdoExcelFile.Checked && File.Exists(txtExcelFile.Text))
                {
                    msg = string.Format(Resources.RDL_OptionsDialog_FileOverwriteConfirmation, txtExcelFile.Text);
                }

                if (!string.IsNullOrEmpty(msg))
                {
                    var result = MessageBox.Show(
                                    msg,
                                    this.Text,
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button1);

                    if (result == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }
                }

                IReportOptionControlSetting reportOptionControlSetting = _reportOptionControl as IReportOptionControlSetting;
                if (reportOptionControlSetting != null)
                {
                    Settings.SerializedData["ReportOptionControlSetting"] = reportOptionControlSetting.GetSettings();
                }

                // Copies the chosen template into the options and records its file name and the
                // printer name under the keys that ApplyPersistedSettings reads.
                _options.SelectedReportTemplate = this.cmbReportTemplate.SelectedItem != null ?
                    ((RdlTemplateSource)this.cmbReportTemplate.SelectedItem).Report : null;
                Settings.SerializedData["SelectedTemplate"] = _options.SelectedReportTemplate != null ? _options.SelectedReportTemplate.FileName : null;
                Settings.SerializedData["Printer"] = this.cmbPrinterSetting.SelectedItem != null ? (string)this.cmbPrinterSetting.SelectedItem : null;

                if (rdoPrinter.Checked)
                {
                    // For the printer destination, the options are replaced by print options built
                    // around the shared PrintDocument, so any printer settings dialog changes go
                    // with them.
                    _options = ReportOptions.CreatePrintOptions(_options, PrintDocument);
                }

                // persist the settings
                SettingsManager manager = new SettingsManager();
                Settings.SerializedData["Excel"] = txtExcelFile.Text;
                Settings.SerializedData["Pdf"] = txtPdfFile.Text;
                // Saves under the report name, the same key used for loading, and then closes with
                // OK so that ShowOptionsDialog returns true.
                TaskExecutor.TraceExecute(manager.SaveSetting, Settings, TaskExecutor.TraceExecute(this.GetSettingsFileName));

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "ReportOptionsUI.btnOk_Click", "Exception: " + ex.Message);
                MessageBox.Show(ex.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "ReportOptionsUI.btnOk_Click");
            }
        }

        private void SetOptionsFromUI()
        {
            _options.SelectedReportTemplate = this.cmbReportTemplate.SelectedItem != null ?
                    ((RdlTemplateSource)this.cmbReportTemplate.SelectedItem).Report : null;
        }

        #endregion

        #region Public interface (Form derived)

        /// <summary>
        /// Creates an empty settings object when none was loaded, so that handlers can record
        /// values before anything has been saved.
        /// </summary>
        internal ReportOptionSettings Settings
        {
            get
            {
                if (_settings == null)
                {
                    return _settings = new ReportOptionSettings();
                }
                return _settings;
            }
        }

        #endregion

        private void splitPanel_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the form height matched to the split panel, plus the OK button and a 40-pixel
            // margin.
            this.Height = this.splitPanel.PreferredSize.Height + this.btnOk.Height + 40;
        }

        /// <summary>
        /// Collects one message per failed check into a single string. A destination's requirement
        /// applies only while its radio button is checked. For example, with no template and the
        /// printer checked but nothing selected, it returns false with the template text, a
        /// newline, and the printer text.
        /// </summary>
        private bool ValidateUserSelection(out string errorMessage)
        {
            errorMessage = null;
            bool isTemplateSelected = (this.cmbReportTemplate.SelectedItem != null);
            if (!isTemplateSelected)
            {
                errorMessage += Resources.RDL_OptionsDialog_SelectReportTemplate;
            }

            bool isPrinterSelected = (this.rdoPrinter.Checked && this.cmbPrinterSetting.SelectedItem != null) || !this.rdoPrinter.Checked;
            if (!isPrinterSelected)
            {
                errorMessage += Environment.NewLine + Resources.RDL_OptionsDialog_SelectPrinter;
            }

            bool isExcelSpeified = (!this.rdoExcelFile.Checked) || (this.rdoExcelFile.Checked && !string.IsNullOrEmpty(this.txtExcelFile.Text));

            if (!isExcelSpeified)
            {
                errorMessage += Environment.NewLine + Resources.RDL_OptionsDialog_SelectExcelFilePath;
            }

            bool isPdfSpeified = (!this.rdoPdfFile.Checked) || (this.rdoPdfFile.Checked && !string.IsNullOrEmpty(this.txtPdfFile.Text));

            if (!isPdfSpeified)
            {
                errorMessage += Environment.NewLine + Resources.RDL_OptionsDialog_SelectPdfFilePath;
            }

            return isTemplateSelected && isPrinterSelected && isExcelSpeified && isPdfSpeified;
        }

        /// <summary>
        /// Both read-only file boxes share this handler, so text set by the browse dialog or by
        /// restored settings becomes the destination path.
        /// </summary>
        private void txtFile_TextChanged(object sender, EventArgs e)
        {
            _options.DestinationFilePath = ((TextBox)sender).Text;
        }

        /// <summary>
        /// Works on whichever destination group is checked, not on which button was clicked; each
        /// browse button is enabled only while its own group is checked. Screen and printer have no
        /// TextBox, so nothing happens for them.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            var activeSelection = _groupedControls.Where(o => o.Key.Checked).FirstOrDefault();
            if (activeSelection.Key == null)
            { return; }

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.SupportMultiDottedExtensions = true;
            saveFileDialog.ValidateNames = true;
            saveFileDialog.AddExtension = true;
            saveFileDialog.CheckPathExists = true;
            saveFileDialog.CheckFileExists = false;
            // Overwriting is confirmed in btnOk_Click instead, so the dialog does not ask here.
            saveFileDialog.OverwritePrompt = false;

            var txt = activeSelection.Value.Value.Find(c => c is TextBox) as TextBox;
            if (txt == null)
            { return; }

            // Starts the dialog from the current entry. For example, "out\a.pdf" is resolved
            // against the current directory, and its folder and name seed the dialog. If the entry
            // is not a legal path, fullPath stays null, GetFileName returns null, and the report's
            // display title is used as the file name.
            if (!string.IsNullOrEmpty(txt.Text))
            {
                // Path.GetFullPath resolves a relative entry against the current directory.
                string fullPath = null;
                try
                {
                    fullPath = Path.GetFullPath(txt.Text);
                }
                catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException)
                {
                    // An entry that is no legal path opens the dialog in the personal folder.
                }
                saveFileDialog.InitialDirectory = !string.IsNullOrEmpty(fullPath) ?
                    Path.GetDirectoryName(fullPath) : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string fileName = Path.GetFileName(fullPath);
                saveFileDialog.FileName = !string.IsNullOrEmpty(fileName) ?
                    fileName :
                    this._report.DisplayTitle;
            }

            switch (activeSelection.Value.Key)
            {
                case ReportOutput.Excel:
                    saveFileDialog.DefaultExt = "xls";
                    saveFileDialog.Filter = "Excel files (*.xls)|*.xls";
                    break;
                case ReportOutput.Pdf:
                    saveFileDialog.DefaultExt = "pdf";
                    saveFileDialog.Filter = "PDF files (*.pdf)|*.pdf";
                    break;
            }

            DialogResult dlgResult = saveFileDialog.ShowDialog(this);
            if (dlgResult != DialogResult.OK)
            { return; }

            // Setting the text raises txtFile_TextChanged, which updates the destination in the
            // options.
            txt.Text = saveFileDialog.FileName;
        }

        /// <summary>
        /// Stores the printer name as the destination and applies it to the shared PrintDocument,
        /// which is created here if it does not exist yet.
        /// </summary>
        private void cmbPrinterSetting_SelectedIndexChanged(object sender, EventArgs e)
        {
            _options.DestinationFilePath = cmbPrinterSetting.SelectedItem as string;
            this.PrintDocument.PrinterSettings.PrinterName = _options.DestinationFilePath;
        }

        /// <summary>
        /// The report name is the key for both loading and saving settings.
        /// </summary>
        private string GetSettingsFileName()
        {
            return this._report.Name;
        }

        /// <summary>
        /// Reachable only through the button that Shift+T shows. The current options must already
        /// have a selected template, because its folder and file name are read below.
        /// </summary>
        private void btnBrowseTemplate_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "ReportOptionsUI.btnBrowseTemplate_Click");
            FolderBrowserDialog folderBrowserDialog = null;
            try
            {
                folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.Description = Resources.RDL_OptionsDialog_Template_FolderSelectionDialogDesc;
                folderBrowserDialog.ShowNewFolderButton = false;
                folderBrowserDialog.SelectedPath = this._options.SelectedReportTemplate.RdlFolderPath;
                if (folderBrowserDialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                // On Windows, a search pattern with a three-character extension also matches
                // longer extensions that start with it, so ".rdlc" files are returned too; the
                // fallback below accepts both.
                var templates = Directory.GetFiles(folderBrowserDialog.SelectedPath, "*.rdl", SearchOption.TopDirectoryOnly);

                string[] allTemplates = templates ?? new string[0];

                // in case of no templates - bail out
                if (allTemplates.Length < 1)
                {
                    MessageBox.Show(
                        string.Format(Resources.RDL_OptionsDialog_TemplateLoadingFailed, folderBrowserDialog.SelectedPath),
                        this.Text,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                // may be we need to pickup the selected (previously associated) template
                // if not available pickup the default template
                // if none picked choose first one from the given set
                string selectedTemplateFile = this._options.SelectedReportTemplate.FileName;
                string defaultTemplateFile = this._report.DefaultTemplateFile;
                string selectedTemplate = allTemplates.FirstOrDefault(p => string.Equals(Path.GetFileName(p), selectedTemplateFile, StringComparison.OrdinalIgnoreCase));
                if (string.IsNullOrEmpty(selectedTemplate) && !string.IsNullOrEmpty(defaultTemplateFile))
                {
                    selectedTemplate = allTemplates.FirstOrDefault(p => string.Equals(Path.GetFileName(p), defaultTemplateFile, StringComparison.OrdinalIgnoreCase));
                }

                if (string.IsNullOrEmpty(selectedTemplate))
                {
                    TraceMe.TracePrint(3, "ReportOptionsUI.btnBrowseTemplate_Click", "#INFO: No default or matching selected report template file found");
                    selectedTemplate = allTemplates.FirstOrDefault(p => string.Equals(Path.GetExtension(p), ".rdlc", StringComparison.OrdinalIgnoreCase) ||
                                                                        string.Equals(Path.GetExtension(p), ".rdl", StringComparison.OrdinalIgnoreCase));
                }

                // in case of no templates - bail out
                if (string.IsNullOrEmpty(selectedTemplate))
                {
                    MessageBox.Show(
                        string.Format(Resources.RDL_OptionsDialog_TemplateLoadingFailed, folderBrowserDialog.SelectedPath),
                        this.Text,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                TraceMe.TracePrint(3, "ReportOptionsUI.btnBrowseTemplate_Click", 
                    "#INFO: Using report template file '" + selectedTemplate + "'");

                // now create new options
                ReportOptionsProvider provider = new ReportOptionsProvider();
                // Builds new options from the chosen file and keeps the current output kind,
                // destination and options control.
                IReportOptions newOptions = provider.CreateOptions(
                    this._report.Name,
                    selectedTemplate,
                    this._options.ReportOutputOption,
                    this._options.DestinationFilePath,
                    this._options.AssociatedReport.GetReportOptionControl());
                this._options = newOptions;
                RdlReport report = newOptions.AssociatedReport as RdlReport;
                IRdlXmlProviderReport srcReport = this._report as IRdlXmlProviderReport;
                // When both reports have these concrete types, the new report takes over the
                // source XML provider and options control of the old one.
                if (report != null && srcReport != null)
                {
                    report.ReportSourceXmlProvider = srcReport.GetSourceXmlProvider();
                    report.ReportOptionControl = srcReport.GetReportOptionControl();
                }
                this._report = newOptions.AssociatedReport;

                // if we are here everything went fine - so reload (change selection may be) the templates ui
                TaskExecutor.TraceExecute(this.LoadRdlTemplates);
            }
            catch (ReportException ex)
            {
                TraceMe.TracePrint(1, "ReportOptionsUI.btnBrowseTemplate_Click", "Exception: " + ex.Message);
                string path = folderBrowserDialog != null ? folderBrowserDialog.SelectedPath : ex.Message;
                MessageBox.Show(string.Format(Resources.RDL_OptionsDialog_TemplateLoadingFailed, path),
                            this.Text,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "ReportOptionsUI.btnBrowseTemplate_Click", "Exception: " + ex.Message);
                string path = folderBrowserDialog != null ? folderBrowserDialog.SelectedPath : ex.Message;
                MessageBox.Show(string.Format(Resources.RDL_OptionsDialog_TemplateLoadingFailed, path),
                            this.Text,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "ReportOptionsUI.btnBrowseTemplate_Click");
            }
        }

        public IReportOptions GetSelectedReportOptions()
        {
            return this._options;
        }

        /// <summary>
        /// Returns true only when the dialog closed through the OK path, which sets
        /// DialogResult.OK.
        /// </summary>
        public Boolean ShowOptionsDialog()
        {
            return (this.ShowDialog() == DialogResult.OK);
        }

        /// <summary>
        /// Raised by F1 or the caption help button. Help opens only when the background lookup
        /// produced an existing file and the report gives a topic id; otherwise a warning explains
        /// what is missing.
        /// </summary>
        private void ReportOptionsUI_HelpRequested(object sender, HelpEventArgs e)
        {
            TraceMe.Entry(4, "ReportOptionsUI.ReportOptionsUI_HelpRequested");
            try
            {
                if (!string.IsNullOrEmpty(this._helpFilePath) && File.Exists(this._helpFilePath))
                {
                    string topicId = this._options.AssociatedReport.ReportOptionsUIHelpId;
                    if (string.IsNullOrEmpty(topicId))
                    {
                        MessageBox.Show(
                        this,
                        Resources.RDL_OptionsDialog_HelpUnavailable,
                        Resources.IDS_STR_TITLE,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);

                        return;
                    }

                    Help.ShowHelp(sender as Control, this._helpFilePath, HelpNavigator.TopicId, topicId);
                }
                else
                {
                    MessageBox.Show(
                        this,
                        Resources.RDL_OptionsUI_HelpInitializationFailed,
                        Resources.IDS_STR_TITLE,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }

                e.Handled = true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "ReportOptionsUI.ReportOptionsUI_HelpRequested", ex);
                MessageBox.Show(
                    string.Format(Resources.RDL_OptionsUI_ExceptionInHelpDisplay, ex.Message),
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(4, "ReportOptionsUI.ReportOptionsUI_HelpRequested");
            }
        }

        /// <summary>
        /// Get the Xml Element at the specified xPath
        /// </summary>
        /// <param name="HelpXMLPath">Help Xml file path or contents</param>
        /// <param name="xPath">XPath</param>
        /// <returns>Xml element saved at specified Xpath</returns>
        private XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            TraceMe.Entry(4, "ReportOptionsUI.GetXMLElement");
            try
            {
                XmlDocument xDocument = new XmlDocument();
                xDocument.XmlResolver = null;
                xDocument.LoadXml(HelpXMLPath);
                return xDocument.SelectSingleNode(xPath) as XmlElement;
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(1, "ReportOptionsUI.GetXMLElement", exception.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(4, "ReportOptionsUI.GetXMLElement");
            }
        }

        /// <summary>
        /// One PrintDocument, named after the report's display title, is shared by the printer
        /// list, the printer settings dialog and the print options built on OK.
        /// </summary>
        public PrintDocument PrintDocument
        {
            get
            {
                if (_printDocument != null)
                {
                    return _printDocument;
                }

                _printDocument = new PrintDocument();
                if (_printDocument.PrinterSettings == null)
                {
                    _printDocument.PrinterSettings = new PrinterSettings();
                }

                _printDocument.DocumentName = this._report.DisplayTitle;
                return _printDocument;
            }
        }

        /// <summary>
        /// Edits the shared PrintDocument in place. If the user picks another printer, the
        /// destination and list selection follow it, and changing the selection raises the list
        /// handler, which writes the same name again.
        /// </summary>
        private void btnPrinterSettings_Click(object sender, EventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            printDialog.Document = this.PrintDocument;
            printDialog.AllowSelection = true;
            printDialog.AllowSomePages = false;
            printDialog.AllowCurrentPage = false;

            var result = printDialog.ShowDialog(this);

            if (result == DialogResult.Cancel)
            {
                return;
            }

            if (!string.Equals(_options.DestinationFilePath, this.PrintDocument.PrinterSettings.PrinterName, StringComparison.Ordinal))
            {
                _options.DestinationFilePath = this.PrintDocument.PrinterSettings.PrinterName;
                this.cmbPrinterSetting.SelectedItem = this.PrintDocument.PrinterSettings.PrinterName;
            }
        }

        /// <summary>
        /// Runs on the thread-pool thread started in the Load handler. The exception is rethrown so
        /// that EndInvoke in the callback sees it.
        /// </summary>
        private void IntializeHelp()
        {
            TraceMe.Entry(1, "ReportOptionsUI.IntializeHelp");
            try
            {
                ITallalorVoySystemHelper helper = new TallalorVoySystemHelper();
                this._helpFilePath = helper.GetAcqHelpFile();
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(1, "ReportOptionsUI.IntializeHelp", exception);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "ReportOptionsUI.IntializeHelp");
            }
        }

        /// <summary>
        /// KeyPreview lets the form see keys before its child controls. Shift with 'T' toggles
        /// whether the template browse button is visible.
        /// </summary>
        private void ReportOptionsUI_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if ((ModifierKeys == Keys.Shift) && (e.KeyChar == 'T'))
                {
                    this.btnBrowseTemplate.Visible = !this.btnBrowseTemplate.Visible;
                }
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(1, "ReportOptionsUI.ReportOptionsUI_KeyPress", exception.ToString());
            }
        }
    }
}
