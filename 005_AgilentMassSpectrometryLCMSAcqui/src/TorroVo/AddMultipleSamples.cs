/*
 * Collects the settings for adding several samples in one step: sample and data-file name prefixes
 * with optional numeric counters, acquisition and data-analysis method folders and names,
 * injection volume, and sample positions picked on a plate or tray drawing. The caller constructs
 * the form, calls Init with an info object that InitControls copies into the controls, may call
 * EnableSpecificControls to leave one group editable, then shows the form; Load then builds the
 * tray tree. Validation runs as values change: handlers set or clear icons on the shared error
 * provider, and the OK handler reads those icons back tab by tab before writing every control
 * value into the same info object. Selected positions and the plate prefix come from the plate
 * control's selection event and from the tree selection. Engine COM objects obtained in Init are
 * released when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using AgtVoyAcgEngLib;
using Agilent.MassSpectrometry.LCMSAcquisition.TorroVo.Properties;
using AgtVoyEngLauncherLib;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.RapidControl.ProcessInterfaces;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinEditors;
using INSTIFACETYPELIBLib;
using System.Security.Permissions;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win;
using IAgtVoyMultipleSamplesInfo = Agilent.MassSpectrometry.LCMSAcquisition.TorroVo.ITallalorVoyMultipleSamplesInfo;
using AgtVoyErrorProvider = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.SyvaTiaErrorProvider;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TorroVo
{
    /// <summary>
    /// Modal dialog whose only output is the info object passed to Init, plus the
    /// SelectedSamplePositions and PlatePrefix properties; the info object is written only when OK
    /// passes every check, so Cancel leaves it untouched.
    /// </summary>
    internal class AddMultipleSamples : Form
    {
        /// <summary>
        /// The node collection of the control node
        /// </summary>
        private const string ControlNodeXPath = @"//Pane/Control";

        /// <summary>
        /// Created in the constructor at run time rather than in InitializeComponent, and added
        /// straight to the form's own Controls, not to a tab page, which is why the tab-change
        /// handler has to show and hide it by hand.
        /// </summary>
        private AxTITERPLATELib.AxTiterPlateControl axTiterPlateControl1;
        /// <summary>
        /// Supplied by Init; InitControls reads it and btnOk_Click writes it back, so Init must run
        /// before the form is shown.
        /// </summary>
        private IAgtVoyMultipleSamplesInfo m_multipleSampleInfo;
        /// <summary>
        /// The icons it holds are the validation state of the whole dialog: field handlers set or
        /// clear them, and btnOk_Click and the two tab checks only look at whether error text is
        /// present.
        /// </summary>
        private AgtVoyErrorProvider m_errorProvider;
        private PelriBex.PelriBex m_sysHelper;
        /// <summary>
        /// Supplies the method folder extension and decides whether a folder is a valid method of a
        /// given type, for both combo filling and validation.
        /// </summary>
        private IDravoViaRW m_methodInfoRW;
        /// <summary>
        /// Either the current hardware groups or all known groups, depending on chkCurrentConfig;
        /// replaced on every toggle of that box and read once by UpdateSamplePositionTab.
        /// </summary>
        private IAgtVoySampleContainerGroup[] m_containerGroups;
        private IAgtSampleContainerInfo m_sampleContainerInfo;
        /// <summary>
        /// Stays null until the plate control reports a non-empty selection; an empty selection
        /// later does not clear it.
        /// </summary>
        private string[] m_selectedSamplePositions;
        /// <summary>
        /// Recomputed from the tree node on every tree selection by GetPlatePrefix.
        /// </summary>
        private string m_platePrefix;
        /// <summary>
        /// Created in Init only for the two modes that include acquisition; Load and
        /// ValidateInjectionVolume read it, and both avoid it in the data-analysis-only mode.
        /// </summary>
        private IFensaVanRW m_instrConfigRW;
        /// <summary>
        /// Taken from the engine launcher in Init for acquisition modes and released in
        /// AddMultipleSamples_FormClosing.
        /// </summary>
        private AgtVoyAcqEng m_acqEng;
        private string m_custHome;
        /// <summary>
        /// Selects the lighter per-field checks in the method combo handlers and relaxes the sample
        /// count rule in btnOk_Click.
        /// </summary>
        private bool m_editSamples;
        /// <summary>
        /// Recorded by EnableSpecificControls; btnOk_Click compares it with
        /// ControlSet.SamplePosition when editing.
        /// </summary>
        private ControlSet m_controlSet;
        /// <summary>
        /// Also used in Load as the plate control's row-number offset, with a floor of 1.
        /// </summary>
        private int m_sampleRowNumber;
        /// <summary>
        /// Compared against three literal texts; Init, Load and the handlers compare ignoring case,
        /// while the switch statements in ValidateMethodComboForMethodPart and
        /// HandleMethodPathTextChanged match the text exactly.
        /// </summary>
        private string m_partOfMethodToRun;
        /// <summary>
        /// Filled only when all container groups are listed; the key is tray name, location and
        /// plate name joined by colons, and the first container seen for a key is kept.
        /// </summary>
        private Dictionary<string, IAgtVoySampleContainer> m_locationContainerMap;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button btnCancel;
        private Button btnOk;
        private UltraTabControl SampleInfoTabControl;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl SampleInfoTabPage;
        private Infragistics.Win.Misc.UltraGroupBox InjectionGroupBox;
        private Panel panel5;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboInjVol;
        private Label label13;
        private Label label15;
        private Infragistics.Win.Misc.UltraGroupBox DAMethodGroupBox;
        private Panel panel4;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboDAMethodName;
        private Button btnBrowseDAMethod;
        private TextBox txtDAMethodPath;
        private Label label11;
        private Label label12;
        private Infragistics.Win.Misc.UltraGroupBox MethodGroupBox;
        private Panel panel3;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboMethodName;
        private Button btnBrowseMethod;
        private TextBox txtMethodPath;
        private Label label10;
        private Label label14;
        private Infragistics.Win.Misc.UltraGroupBox DataFileGroupBox;
        private Panel panel2;
        private Button btnBrowseDataFile;
        private TextBox txtDataFilePath;
        private Label label9;
        private Infragistics.Win.Misc.UltraGroupBox dataFileSuffixGroupBox;
        private TextBox txtDataFileStep;
        private Label label5;
        private TextBox txtDataFileStartValue;
        private Label label6;
        private TextBox txtDataFileNumOfDigits;
        private Label label7;
        private CheckBox chkDataFileAppendCounter;
        private TextBox txtDataFileName;
        private Label label8;
        private Infragistics.Win.Misc.UltraGroupBox SampleGroupBox;
        private Panel panel1;
        private Infragistics.Win.Misc.UltraGroupBox sampleSuffixGroupBox;
        private TextBox txtSampleStep;
        private Label label4;
        private TextBox txtSampleStartValue;
        private Label label3;
        private TextBox txtSampleNumOfDigits;
        private Label label2;
        private CheckBox chkSampleAppendCounter;
        private TextBox txtSampleName;
        private Label label1;
        private UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Panel panel6;
        /// <summary>
        /// Its single root node has the key "SelectTray", set in InitializeComponent;
        /// UpdateSamplePositionTab rebuilds only that node's children.
        /// </summary>
        private UltraTree trayPlateTree;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboPlateTrayType;
        private Label lblPlateTrayType;
        private Label lblSelectTrayPlate;
        private Infragistics.Win.Misc.UltraGroupBox grbBlockIncrement;
        private RadioButton rdoSerpentine;
        private RadioButton rdoColumnMajor;
        private RadioButton rdoRowMajor;
        private Infragistics.Win.Misc.UltraGroupBox grbSelectionOrigin;
        private RadioButton rdoBottomright;
        private RadioButton rdoBottomLeft;
        private RadioButton rdoTopright;
        private RadioButton rdoTopleft;
        /// <summary>
        /// Has no TextChanged handler; the plate selection event and tree selection fill it, and
        /// btnOk_Click parses it.
        /// </summary>
        private TextBox txtNumberofSamples;
        private Label label17;
        private Label label16;
        private TextBox txtNumberofReplicates;
        private Infragistics.Win.Misc.UltraGroupBox grbNumberofSamples;
        /// <summary>
        /// Its direct children are what CheckifSamplePositionTabValid asks the error provider
        /// about.
        /// </summary>
        private Panel samplePositionPanel;
        private CheckBox chkCurrentConfig;
        /// <summary>
        /// Its direct children, the five group boxes, are what CheckifSampleInformationTabValid
        /// asks the error provider about.
        /// </summary>
        private Panel sampleInfoPanel;
        /// <summary>
        /// Turned red when no position is selected or tray selection is disabled, and back to the
        /// control text colour when a selection arrives.
        /// </summary>
        private Label lblWellplateTray;
        /// <summary>
        /// Shown in place of the plate drawing by HandleNoPlateCondition when the container lacks a
        /// name, rows or columns.
        /// </summary>
        private Label lblNoPlateConfigured;

        /// <summary>
        /// Gets or sets the sample row number.
        /// </summary>
        /// <value>The sample row number.</value>
        public int SampleRowNumber
        {
            // Only stores and returns the value; the setter below also pushes it into the text
            // boxes.
            get { return m_sampleRowNumber; }
            set
            {
                // Setting this after Init overrides the start values InitControls copied from the
                // info object; setting it before Init lets InitControls overwrite them again.
                m_sampleRowNumber = value;
                // Both start-value boxes get the same number, e.g. 7 gives "7" in each, and any
                // attached TextChanged handler then checks the 0 to 99999 range.
                txtSampleStartValue.Text = m_sampleRowNumber.ToString();
                txtDataFileStartValue.Text = m_sampleRowNumber.ToString();
            }
        }

        /// <summary>
        /// The help IDs set for the controls which belong to Add multiple samples wizard 
        /// </summary>
        private Dictionary<Control, string> _helpIDMappings = new Dictionary<Control, string>();

        /// <summary>
        /// Builds the controls, the plate control, the helper objects and the help-topic mapping;
        /// nothing here reads the info object, which arrives later through Init.
        /// </summary>
        public AddMultipleSamples()
        {
            const string TraceId = "AddMultipleSamples::AddMultipleSamples";
            // Every method in this class traces entry, exception and exit with its TraceId; the
            // first argument is the trace level.
            TraceMe.Entry(1, TraceId);
            try
            {
                // Needed for windows user control designer support.
                InitializeComponent();

                // if not in the designer
                if (!DesignMode)
                {
                    #region Create AxTiterPlateControl on the runtime
                    // Skipped in design mode so the designer never has to host the ActiveX
                    // control; in that case axTiterPlateControl1 stays null.
                    axTiterPlateControl1 = new AxTITERPLATELib.AxTiterPlateControl();
                    ((System.ComponentModel.ISupportInitialize)(this.axTiterPlateControl1)).BeginInit();
                    axTiterPlateControl1.Name = "axTiterPlateControl1";
                    // The resources come from the Properties.Resources type, not from the form's
                    // own resource file that InitializeComponent uses.
                    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Properties.Resources));
                    resources.ApplyResources(axTiterPlateControl1, "axTiterPlateControl1");
                    axTiterPlateControl1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axTiterPlateControl1.OcxState")));
                    // The selection-stop event is the only path that fills SelectedSamplePositions
                    // and the sample count box.
                    axTiterPlateControl1.OnSelectionStopVoid += new System.EventHandler(this.axTiterPlateControl1_OnSelectionStopVoid);
                    this.Controls.Add(axTiterPlateControl1);
                    ((System.ComponentModel.ISupportInitialize)(this.axTiterPlateControl1)).EndInit();
                    #endregion
                }
                // Defaulting to Cancel means closing the window by any route other than a
                // successful OK reports Cancel to the caller.
                DialogResult = DialogResult.Cancel;
                m_errorProvider = new AgtVoyErrorProvider();
                // Icon scheme: errors are shown as icons next to controls, matching the
                // NotificationType.Icon used in every SetErrorIcon and GetError call.
                m_errorProvider.ErrorScheme = ErrorSchemeType.Icon;
                m_sysHelper = new PelriBex.PelriBex();
                // The customer home folder is the base for the default data and method folders
                // built in InitControls.
                m_custHome = m_sysHelper.GetCustomerHome();
                m_methodInfoRW = new DravoViaRW();
                m_sampleContainerInfo = new SampleContainerInfoMgr();
                // Empty until UpdateSamplePositionTab runs with the current configuration box
                // unchecked.
                m_locationContainerMap = new Dictionary<string, IAgtVoySampleContainer>();

                m_sysHelper = new PelriBex.PelriBex();
                // Assign HTML help to all controls which belongs to the wizard
                HelpEventHandler helpEventHandler = HelpRequestedEventHandler;
                // The help XML is an embedded resource string, parsed in memory by GetXMLElement,
                // not read from disk.
                XmlElement xmlElement = GetXMLElement(Properties.Resources.AddMultipleSamples, ControlNodeXPath);
                // With no matching element the mapping stays empty and every help request falls
                // through to the not-installed message.
                if (xmlElement != null)
                {
                    _helpIDMappings = m_sysHelper.AssignHelpIds(this, xmlElement, helpEventHandler);
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(1, TraceId, e);
                // Rethrown so a construction failure reaches whoever created the dialog.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, TraceId);
            }
        }

        /// <summary>
        /// Must be called after construction and before the form is shown; the handler detach step,
        /// the field assignments and InitControls run in that order so filling the controls does
        /// not trigger validation when editing.
        /// </summary>
        public void Init(bool batchContext, IAgtVoyMultipleSamplesInfo sampleInfo, bool editSamples, string partOfMethodToRun)
        {
            const string TraceId = "AddMultipleSamples::Init";
            IAgtVoyEngLauncher eng = null;
            TraceMe.Entry(1, TraceId);
            try
            {
                // When editing, the TextChanged validators are detached before InitControls fills
                // the boxes; EnableSpecificControls later reattaches only the ones for the group
                // it enables, so the other groups stay unvalidated.
                if (editSamples)
                {
                    //remove all events
                    txtSampleStep.TextChanged -= txtNumericTextBox_TextChanged;
                    txtSampleStartValue.TextChanged -= txtNumericTextBox_TextChanged;
                    txtSampleNumOfDigits.TextChanged -= txtNumericTextBox_TextChanged;
                    txtSampleName.TextChanged -= txtSampleName_TextChanged;

                    txtDataFilePath.TextChanged -= txtDataFilePath_TextChanged;
                    txtDataFileStep.TextChanged -= txtNumericTextBox_TextChanged;
                    txtDataFileStartValue.TextChanged -= txtNumericTextBox_TextChanged;
                    txtDataFileNumOfDigits.TextChanged -= txtNumericTextBox_TextChanged;
                    txtDataFileName.TextChanged -= txtDataFileName_TextChanged;

                    cboDAMethodName.TextChanged -= cboDAMethodName_TextChanged;
                    txtDAMethodPath.TextChanged -= txtDAMethodPath_TextChanged;

                    cboMethodName.TextChanged -= cboMethodName_TextChanged;
                    txtMethodPath.TextChanged -= txtMethodPath_TextChanged;

                    // The replicate count box shares the numeric handler, which picks its 1 to 999
                    // range from the control name.
                    txtNumberofReplicates.TextChanged -= txtNumericTextBox_TextChanged;
                }

                m_multipleSampleInfo = sampleInfo;
                m_editSamples = editSamples;
                m_partOfMethodToRun = partOfMethodToRun;
                // In the non-editing case the designer-attached handlers stay active, so setting
                // the method path text here fires txtMethodPath_TextChanged and fills the method
                // combo.
                InitControls();

                // Only modes that include acquisition need the instrument configuration and the
                // acquisition engine; data-analysis-only mode leaves both fields null.
                if (string.Equals(m_partOfMethodToRun, "Acquisition Only", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(m_partOfMethodToRun, "Both Acquisition and DA", StringComparison.OrdinalIgnoreCase))
                {
                    string instrXmlPath = ConfigHelper.GetDefaultInstrConfigXml();
                    // A missing configuration file stops Init with FileNotFoundException, which
                    // the catch traces and rethrows to the caller.
                    if (File.Exists(instrXmlPath))
                    {
                        m_instrConfigRW = new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml());
                    }
                    else
                    {
                        throw new FileNotFoundException(Resources.InstrConfigError);
                    }

                    // The launcher starts the engines and then hands out the acquisition engine by
                    // name through a by-ref object.
                    eng = new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass();
                    eng.StartupEngines();

                    object obj = null;
                    eng.GetEngine("AcqEng", ref obj);
                    // The cast with as leaves m_acqEng null if the returned object is not that
                    // type.
                    m_acqEng = obj as AgtVoyAcqEng;
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(1, TraceId, e);
                throw;
            }
            finally
            {
                // Only the launcher is released here; the acquisition engine reference is kept
                // until the form closes.
                if (eng != null && Marshal.IsComObject(eng))
                {
                    Marshal.ReleaseComObject(eng);
                }
                TraceMe.Exit(1, TraceId);
            }
        }

        public string[] SelectedSamplePositions
        {
            get { return m_selectedSamplePositions; }
        }

        public string PlatePrefix
        {
            get { return m_platePrefix; }
        }

        /// <summary>
        /// Restricts the dialog to one group of controls: everything is disabled, then the case for
        /// controlSet re-enables one group and its tab, selects that tab and reports a code through
        /// specificControl, from 1 for sample name to 6 for injection volume, or -1 when no case
        /// matches.
        /// </summary>
        public void EnableSpecificControls(ControlSet controlSet, out int specificControl)
        {
            const string TraceId = "AddMultipleSamples::EnableSpecificControls";
            TraceMe.Entry(1, TraceId);
            try
            {
                m_controlSet = controlSet;
                // Assigned before any work so the out parameter has a value even when no case
                // matches.
                specificControl = -1;
                SampleGroupBox.Enabled = false;
                DataFileGroupBox.Enabled = false;
                MethodGroupBox.Enabled = false;
                DAMethodGroupBox.Enabled = false;
                InjectionGroupBox.Enabled = false;
                // Tabs are disabled by index: 0 is the sample information tab and 1 the sample
                // position tab, in the order InitializeComponent adds them.
                SampleInfoTabControl.Tabs[0].Enabled = false;
                SampleInfoTabControl.Tabs[1].Enabled = false;

                switch (controlSet)
                {
                    case ControlSet.SampleName:
                        SampleGroupBox.Enabled = true;
                        SampleInfoTabControl.Tabs[0].Enabled = true;
                        specificControl = 1;

                        SampleInfoTabControl.Tabs[0].Selected = true;

                        // Removing before adding keeps exactly one subscription whether the
                        // handler was detached by Init or still attached from the designer;
                        // removing a handler that is not attached does nothing.
                        txtSampleStep.TextChanged -= txtNumericTextBox_TextChanged;
                        txtSampleStartValue.TextChanged -= txtNumericTextBox_TextChanged;
                        txtSampleNumOfDigits.TextChanged -= txtNumericTextBox_TextChanged;
                        txtSampleName.TextChanged -= txtSampleName_TextChanged;

                        txtSampleStep.TextChanged += txtNumericTextBox_TextChanged;
                        txtSampleStartValue.TextChanged += txtNumericTextBox_TextChanged;
                        txtSampleNumOfDigits.TextChanged += txtNumericTextBox_TextChanged;
                        txtSampleName.TextChanged += txtSampleName_TextChanged;
                        break;

                    case ControlSet.SamplePosition:
                        SampleInfoTabControl.Tabs[1].Enabled = true;
                        specificControl = 2;

                        SampleInfoTabControl.Tabs[1].Selected = true;

                        // The sample position case only revalidates the replicate count; positions
                        // themselves are checked through the plate selection and btnOk_Click.
                        txtNumberofReplicates.TextChanged -= txtNumericTextBox_TextChanged;
                        txtNumberofReplicates.TextChanged += txtNumericTextBox_TextChanged;
                        break;

                    case ControlSet.DataFile:
                        DataFileGroupBox.Enabled = true;
                        SampleInfoTabControl.Tabs[0].Enabled = true;
                        specificControl = 3;

                        SampleInfoTabControl.Tabs[0].Selected = true;

                        txtDataFilePath.TextChanged -= txtDataFilePath_TextChanged;
                        txtDataFileStep.TextChanged -= txtNumericTextBox_TextChanged;
                        txtDataFileStartValue.TextChanged -= txtNumericTextBox_TextChanged;
                        txtDataFileNumOfDigits.TextChanged -= txtNumericTextBox_TextChanged;
                        txtDataFileName.TextChanged -= txtDataFileName_TextChanged;

                        txtDataFilePath.TextChanged += txtDataFilePath_TextChanged;
                        txtDataFileStep.TextChanged += txtNumericTextBox_TextChanged;
                        txtDataFileStartValue.TextChanged += txtNumericTextBox_TextChanged;
                        txtDataFileNumOfDigits.TextChanged += txtNumericTextBox_TextChanged;
                        txtDataFileName.TextChanged += txtDataFileName_TextChanged;
                        break;

                    case ControlSet.AcqMethod:
                        MethodGroupBox.Enabled = true;
                        SampleInfoTabControl.Tabs[0].Enabled = true;
                        specificControl = 4;

                        SampleInfoTabControl.Tabs[0].Selected = true;
                        // The method combo is filled before its TextChanged handler is reattached,
                        // so choosing the first item does not run validation yet.
                        HandleMethodPathTextChanged();

                        cboMethodName.TextChanged -= cboMethodName_TextChanged;
                        txtMethodPath.TextChanged -= txtMethodPath_TextChanged;

                        cboMethodName.TextChanged += cboMethodName_TextChanged;
                        txtMethodPath.TextChanged += txtMethodPath_TextChanged;
                        break;

                    case ControlSet.DAMethod:
                        DAMethodGroupBox.Enabled = true;
                        SampleInfoTabControl.Tabs[0].Enabled = true;
                        specificControl = 5;

                        SampleInfoTabControl.Tabs[0].Selected = true;
                        // Same order as the acquisition case: the data-analysis combo is filled
                        // with "None" first and then the valid methods before its handlers are
                        // attached.
                        HandleDAMethodPathTextChanged();

                        cboDAMethodName.TextChanged -= cboDAMethodName_TextChanged;
                        txtDAMethodPath.TextChanged -= txtDAMethodPath_TextChanged;

                        cboDAMethodName.TextChanged += cboDAMethodName_TextChanged;
                        txtDAMethodPath.TextChanged += txtDAMethodPath_TextChanged;
                        break;

                    // No handler work is needed here because cboInjVol's ValueChanged handler is
                    // never detached.
                    case ControlSet.InjectionVolume:
                        InjectionGroupBox.Enabled = true;
                        SampleInfoTabControl.Tabs[0].Enabled = true;
                        specificControl = 6;

                        SampleInfoTabControl.Tabs[0].Selected = true;
                        break;
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(1, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, TraceId);
            }
        }

        /// <summary>
        /// Returns the chosen folder, or an empty string when the user cancels; callers treat empty
        /// as no change.
        /// </summary>
        private string ShowFolderBrowser(string initPath, string description)
        {
            const string TraceId = "AddMultipleSamples::ShowFolderBrowser";
            TraceMe.Entry(3, TraceId);
            try
            {
                FolderBrowserDialog folderDlg = new FolderBrowserDialog();
                // The new-folder button is offered only for the data file location, compared by
                // the exact resource text passed in as description.
                if (description == Properties.Resources.Select_Data_File_Location)
                {
                    folderDlg.ShowNewFolderButton = true;
                }
                else
                {
                    folderDlg.ShowNewFolderButton = false;
                }

                // Starting at the current text box value lets the dialog open at the folder
                // already entered.
                folderDlg.SelectedPath = initPath;
                folderDlg.Description = description;

                if (folderDlg.ShowDialog() == DialogResult.OK)
                {
                    return folderDlg.SelectedPath;
                }

                return string.Empty;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(3, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, TraceId);
            }
        }

        /// <summary>
        /// Copies every value from the info object into the controls and fills in default folders
        /// for empty paths; it runs from Init after the info object and mode are stored.
        /// </summary>
        private void InitControls()
        {
            const string TraceId = "AddMultipleSamples::InitControls";
            TraceMe.Entry(3, TraceId);
            try
            {
                txtSampleName.Text = m_multipleSampleInfo.SampleNamePrefix;
                chkSampleAppendCounter.Checked = m_multipleSampleInfo.SampleAppendCounter;
                txtSampleNumOfDigits.Text = m_multipleSampleInfo.SampleNameNoofDigits.ToString();
                txtSampleStartValue.Text = m_multipleSampleInfo.SampleNameStartValue.ToString();
                txtSampleStep.Text = m_multipleSampleInfo.SampleNameStep.ToString();
                // The counter options are usable only while the append box is checked, for both
                // the sample and data file groups.
                sampleSuffixGroupBox.Enabled = chkSampleAppendCounter.Checked;

                txtDataFileName.Text = m_multipleSampleInfo.DataFilePrefix;
                chkDataFileAppendCounter.Checked = m_multipleSampleInfo.DataFileAppendCounter;
                txtDataFileNumOfDigits.Text = m_multipleSampleInfo.DataFileNoOfDigits.ToString();
                txtDataFileStartValue.Text = m_multipleSampleInfo.DataFileStartValue.ToString();
                txtDataFileStep.Text = m_multipleSampleInfo.DataFileStep.ToString();
                txtDataFilePath.Text = m_multipleSampleInfo.DataFilePath;

                // An empty data path falls back to the customer home's data folder: LastIndexOf
                // finds the backslash at index 4 of "data\", Remove cuts it off to leave "data",
                // and Path.Combine joins that to m_custHome.
                if (string.IsNullOrEmpty(txtDataFilePath.Text))
                {
                    const string subFolder = @"data\";
                    var browsePath = subFolder.Remove(subFolder.LastIndexOf(@"\", System.StringComparison.Ordinal));
                    var path = Path.Combine(m_custHome, browsePath);
                    txtDataFilePath.Text = path;
                }

                dataFileSuffixGroupBox.Enabled = chkDataFileAppendCounter.Checked;

                txtMethodPath.Text = m_multipleSampleInfo.AcqMethodPath;
                if (string.IsNullOrEmpty(txtMethodPath.Text))
                {
                    const string subFolder = @"methods\";
                    // Same trim for "methods\": the backslash is at index 7, leaving "methods" to
                    // combine with the customer home.
                    var browsePath = subFolder.Remove(subFolder.LastIndexOf(@"\", System.StringComparison.Ordinal));
                    var path = Path.Combine(m_custHome, browsePath);
                    txtMethodPath.Text = path;
                    txtDAMethodPath.Text = path;
                }

                // The data-analysis path is taken from the info object whatever the branch above
                // did, and gets its own default folder below when empty.
                txtDAMethodPath.Text = m_multipleSampleInfo.DaMethodPath;
                if (string.IsNullOrEmpty(txtDAMethodPath.Text))
                {
                    const string subFolder = @"methods\";
                    var browsePath = subFolder.Remove(subFolder.LastIndexOf(@"\", System.StringComparison.Ordinal));
                    var path = Path.Combine(m_custHome, browsePath);
                    txtDAMethodPath.Text = path;
                }

                // -1 is the stored form of "As Method"; index 0 of the combo is the designer's "As
                // Method" item, and btnOk_Click maps that text back to -1.
                if (m_multipleSampleInfo.InjectionVolume == -1)
                {
                    cboInjVol.SelectedIndex = 0;
                }
                else
                {
                    cboInjVol.Text = m_multipleSampleInfo.InjectionVolume.ToString();
                }

                txtNumberofSamples.Text = m_multipleSampleInfo.NumberofSamples.ToString();
                txtNumberofReplicates.Text = m_multipleSampleInfo.NumberofReplicates.ToString();
            }
            catch (Exception e)
            {
                TraceMe.TraceException(3, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, TraceId);
            }
        }

        /// <summary>
        /// Adds to comboBox each subdirectory of filePath whose name ends with the method extension
        /// and that passes the validity check for methodType, then selects the first item; it does
        /// not clear the list, so callers clear it and may add "None" first.
        /// </summary>
        private void FillCombobox(UltraComboEditor comboBox, string filePath, EnumMethodType methodType)
        {
            const string TraceId = "AddMultipleSamples::FillCombobox";
            TraceMe.Entry(3, TraceId);

            try
            {
                DirectoryInfo di = new DirectoryInfo(filePath);
                // GetDirectories with a pattern such as "*" plus the extension lists only direct
                // subfolders; a missing folder throws, which the catch traces and rethrows.
                var dir = di.GetDirectories("*" + m_methodInfoRW.GetMethodExt());
                foreach (var directoryInfo in dir)
                {
                    if (m_methodInfoRW.IsMethodValid(directoryInfo.FullName, methodType))
                    {
                        // The full path is stored as the item's data value and the folder name as
                        // its display text; validation later rebuilds the path from the path box
                        // and the combo text.
                        comboBox.Items.Add(directoryInfo.FullName, directoryInfo.Name);
                    }
                }

                // Selecting index 0 picks "None" when the caller added it first, otherwise the
                // first valid method found.
                comboBox.SelectedIndex = 0;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(3, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, TraceId);
            }
        }

        private bool CheckifSamplePositionTabValid()
        {
            const string TraceId = "AddMultipleSamples::CheckifSamplePositionTabValid";
            TraceMe.Entry(3, TraceId);

            try
            {
                // Returns false at the first direct child that has any error text, and true when
                // no child has one or the panel is empty.
                bool valid = true;
                // Only direct children of the panel are checked, so an error icon on a nested
                // control is only seen if the error provider reports it for the child.
                // The children are read first: asking the error provider about a control adds its icon window next to
                // the control (Mono does), which a walk of the live list would then visit, without end.
                foreach (Control panelControl in samplePositionPanel.Controls.Cast<Control>().ToArray())
                {
                    // GetError returns text; a non-empty string is taken to mean an icon is set on
                    // that control.
                    if (m_errorProvider.GetError(NotificationType.Icon, panelControl).Length > 0)
                    {
                        valid = false;
                        break;
                    }
                }

                return valid;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(3, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, TraceId);
            }
        }

        private bool CheckifSampleInformationTabValid()
        {
            const string TraceId = "AddMultipleSamples::CheckifSampleInformationTabValid";
            TraceMe.Entry(3, TraceId);

            try
            {
                // Same rule as the sample position check, applied to the five group boxes of the
                // information tab.
                bool valid = true;
                // The children are read first: asking the error provider about a control adds its icon window next to
                // the control (Mono does), which a walk of the live list would then visit, without end.
                foreach (Control panelControl in sampleInfoPanel.Controls.Cast<Control>().ToArray())
                {
                    if (m_errorProvider.GetError(NotificationType.Icon, panelControl).Length > 0)
                    {
                        valid = false;
                        break;
                    }
                }

                return valid;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(3, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, TraceId);
            }
        }

        /// <summary>
        /// Chooses the current or all container groups from the check box, rebuilds the tree from
        /// them, and lets the plate type combo be changed only when all groups are listed, since
        /// only then is it filled from m_locationContainerMap.
        /// </summary>
        private void OnCurrentConfigCheckChanged()
        {
            const string TraceId = "AddMultipleSamples::OnCurrentConfigCheckChanged";
            TraceMe.Entry(3, TraceId);
            try
            {
                if (chkCurrentConfig.Checked)
                {
                    m_containerGroups = m_sampleContainerInfo.GetCurrentContainerGroup();
                }
                else
                {
                    m_containerGroups = m_sampleContainerInfo.GetAllContainerGroups();
                }

                UpdateSamplePositionTab(chkCurrentConfig.Checked);
                cboPlateTrayType.Enabled = !chkCurrentConfig.Checked;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(3, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, TraceId);
            }
        }

        /// <summary>
        /// Sets or clears the sample name icon: an empty name is allowed only while a counter is
        /// appended, and a non-empty name must not contain characters invalid in file names.
        /// </summary>
        private void ValidateSampleName()
        {
            const string TraceId = "AddMultipleSamples::ValidateSampleName";
            TraceMe.Entry(3, TraceId);
            try
            {
                // Example: "" with the append box checked clears the icon, "" without it sets the
                // empty-name error, and a name such as "a?b" gets the invalid-characters error
                // only if ValidationUtility reports that character.
                if (string.IsNullOrEmpty(txtSampleName.Text))
                {
                    if (!chkSampleAppendCounter.Checked)
                    {
                        m_errorProvider.SetErrorIcon(NotificationType.Icon,
                                                     txtSampleName, Resources.IDS_EMPTY_SAMPLE_NAME_NOT_ALLOWED);
                    }
                    else
                    {
                        m_errorProvider.ClearIcons(txtSampleName);
                    }
                }
                else if (ValidationUtility.HasInvalidFileNameCharacters(txtSampleName.Text))
                {
                    m_errorProvider.SetErrorIcon(NotificationType.Icon, txtSampleName, Resources.IDS_INVALID_CHARS_IN_SAMPLE_NAME);
                }
                else
                {
                    m_errorProvider.ClearIcons(txtSampleName);
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(3, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, TraceId);
            }
        }

        /// <summary>
        /// Same rules as ValidateSampleName, applied to the data file name and its append box.
        /// </summary>
        private void ValidateDataFileName()
        {
            const string TraceId = "AddMultipleSamples::ValidateDataFileName";
            TraceMe.Entry(3, TraceId);
            try
            {
                if (string.IsNullOrEmpty(txtDataFileName.Text))
                {
                    if (!chkDataFileAppendCounter.Checked)
                    {
                        m_errorProvider.SetErrorIcon(NotificationType.Icon, txtDataFileName, Resources.IDS_EMPTY_DATAFILE_NAME_NOT_ALLOWED);
                    }
                    else
                    {
                        m_errorProvider.ClearIcons(txtDataFileName);
                    }
                }
                else if (ValidationUtility.HasInvalidFileNameCharacters(txtDataFileName.Text))
                {
                    m_errorProvider.SetErrorIcon(NotificationType.Icon, txtDataFileName, Resources.IDS_INVALID_CHARS_IN_DATAFILE_NAME);
                }
                else
                {
                    m_errorProvider.ClearIcons(txtDataFileName);
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(3, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, TraceId);
            }
        }

        /// <summary>
        /// Draws a border just outside the plate control on the form's surface; the form's Paint
        /// handler calls it on every repaint.
        /// </summary>
        private void DrawFrameAroundPlate(Graphics g)
        {
            const string TraceId = "AddMultipleSamples::DrawFrameAroundPlate";
            TraceMe.Entry(3, TraceId);
            try
            {
                using (Pen pen = new Pen(SystemColors.ActiveBorder))
                {
                    // For a control at (10, 20) sized 100 by 50, the rectangle starts at (9, 19)
                    // with width 101 and height 51; DrawRectangle covers width plus one pixel, so
                    // the right edge lands at x = 110, one pixel past the control's last column at
                    // 109.
                    g.DrawRectangle(pen, axTiterPlateControl1.Location.X - 1, axTiterPlateControl1.Location.Y - 1, axTiterPlateControl1.Size.Width + 1, axTiterPlateControl1.Size.Height + 1);
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(3, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, TraceId);
            }
        }

        /// <summary>
        /// Rebuilds the tree under the "SelectTray" root from m_containerGroups and selects the
        /// first usable node, which raises trayPlateTree_AfterSelect; with the current
        /// configuration each plate becomes a node that carries its container in Tag, otherwise
        /// nodes are unique locations and the containers go into m_locationContainerMap.
        /// </summary>
        private void UpdateSamplePositionTab(bool isCurrentConfig)
        {
            const string TraceId = "AddMultipleSamples::UpdateSamplePositionTab";
            TraceMe.Entry(5, TraceId);
            try
            {
                trayPlateTree.Nodes["SelectTray"].Nodes.Clear();

                // The map is used only when all groups are listed, so it is reset only in that
                // mode.
                if (!isCurrentConfig)
                {
                    m_locationContainerMap.Clear();
                }

                // No groups: the root itself is selected so AfterSelect still runs, and the method
                // returns before any child node is touched.
                if (m_containerGroups == null || (m_containerGroups.Count() <= 0))
                {
                    // none of the trays are configured and 'Use Current Hardware Configuration' is unchecked
                    // we are showing "Select Tray" node but we can't show any tray plate inside it
                    // so disabling sample position panel ...
                    if (trayPlateTree.Nodes["SelectTray"] != null)
                    {
                        trayPlateTree.Nodes["SelectTray"].Selected = true;
                    }
                    else
                    {
                        samplePositionPanel.Enabled = false;
                        axTiterPlateControl1.setReadOnlyMode(1);
                        TraceMe.TraceWarning(1, TraceId, "No Select Tray node added in tray treeview. Disabling Sample position tab.");
                    }

                    return;
                }

                foreach (IAgtVoySampleContainerGroup container in m_containerGroups)
                {
                    UltraTreeNode trayNode = trayPlateTree.Nodes["SelectTray"].Nodes.Add();
                    // A null group name is shown as the error resource text instead of failing.
                    trayNode.Text = (container.ContainerGroupName != null) ? container.ContainerGroupName.Value : Resources.IDS_ERROR;
                    trayNode.Tag = container;
                    IAgtVoySampleContainer[] sampleContainer = container.SampleContainers;
                    foreach (IAgtVoySampleContainer sContainer in sampleContainer)
                    {
                        string plateName = (sContainer.ContainerName != null) ? sContainer.ContainerName.Value : Resources.IDS_ERROR;
                        string location = (sContainer.Location != null) ? sContainer.Location.Value : Resources.IDS_ERROR;

                        if (isCurrentConfig)
                        {
                            var plateNode = trayNode.Nodes.Add();
                            // Label choice: an empty location shows the plate name alone, an empty
                            // plate name shows the location alone, and otherwise both are combined
                            // through the location format resource.
                            plateName = string.IsNullOrEmpty(location) ? plateName : string.IsNullOrEmpty(plateName) ? location : string.Format(Resources.IDS_LOCATION_FORMAT_STRING, location, plateName);
                            plateNode.Text = plateName;
                            plateNode.Tag = sContainer;
                        }
                        else
                        {
                            // A container without a location is grouped under its plate name
                            // instead.
                            location = string.IsNullOrEmpty(location) ? plateName : location;
                            // The node key joins tray and location, so two containers with
                            // location "P1" on tray "T" share one node keyed "T:P1".
                            string key = trayNode.Text + ":" + location;
                            if (!IsNodeAlreadyAdded(trayNode, key))
                            {
                                var locationNode = trayNode.Nodes.Add(key);
                                locationNode.Text = location;
                            }

                            // Continuing that example, plates "A" and "B" at "P1" on "T" are
                            // stored under "T:P1:A" and "T:P1:B"; cboPlateTrayType_ValueChanged
                            // rebuilds this same key from parent node, node text and combo text.
                            string mapKey = trayNode.Text + ":" + location + ":" + plateName;
                            if (!m_locationContainerMap.ContainsKey(mapKey))
                            {
                                m_locationContainerMap.Add(mapKey, sContainer);
                            }
                        }
                    }
                }

                // Prefers the first plate or location of the first tray, then the first tray, then
                // the root; the selection fires trayPlateTree_AfterSelect, which sets up the plate
                // drawing.
                trayPlateTree.Nodes["SelectTray"].ExpandAll();
                if (trayPlateTree.Nodes["SelectTray"].Nodes[0] != null)
                {
                    if (trayPlateTree.Nodes["SelectTray"].Nodes[0].Nodes[0] != null)
                    {
                        trayPlateTree.Nodes["SelectTray"].Nodes[0].Nodes[0].Selected = true;
                    }
                    else
                    {
                        trayPlateTree.Nodes["SelectTray"].Nodes[0].Selected = true;
                    }
                }
                else
                {
                    trayPlateTree.Nodes["SelectTray"].Selected = true;
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(5, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, TraceId);
            }
        }

        /// <summary>
        /// Checks by node key, not by text; the caller passes the joined tray and location key.
        /// </summary>
        private bool IsNodeAlreadyAdded(UltraTreeNode trayNode, string location)
        {
            const string TraceId = "AddMultipleSamples::IsNodeAlreadyAdded";
            TraceMe.Entry(5, TraceId);
            try
            {
                return (trayNode.Nodes.Exists(location));
            }
            catch (Exception e)
            {
                TraceMe.TraceException(5, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, TraceId);
            }
        }

        /// <summary>
        /// Gets the plate prefix for the selected tray or plate node
        /// </summary>
        /// <param name="selectedNode">TreeView selected node</param>
        /// <returns></returns>
        private string GetPlatePrefix(UltraTreeNode selectedNode)
        {
            const string TraceId = "AddMultipleSamples::GetPlatePrefix";
            TraceMe.Entry(5, TraceId);
            try
            {
                // A null node or empty text throws ArgumentNullException with the resource message
                // as its parameter name; the calling handler catches and displays it.
                if ((selectedNode == null) || (string.IsNullOrEmpty(selectedNode.Text)))
                {
                    throw new ArgumentNullException(Resources.IDS_SELECTED_TREE_NODE_IS_NULL);
                }

                string platePrefix;
                string selectedNodeText = selectedNode.Text;
                // Plate nodes get a prefix ending in the plate separator: with the current
                // configuration it is the container's location, otherwise the plate prefix
                // resource plus the node's 1-based position among its siblings.
                if (selectedNodeText.StartsWith(Resources.IDS_PLATE_STARTSWITH))
                {
                    if (chkCurrentConfig.Checked)
                    {
                        IAgtVoySampleContainer sampleContainer = selectedNode.Tag as IAgtVoySampleContainer;
                        if (sampleContainer == null)
                        {
                            throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Information, Resources.IDS_ERR_NULLSMPCONTAINERINFO));
                        }
                        platePrefix = sampleContainer.Location.Value + Resources.IDS_STR_PLATE_SEPARATOR;
                    }
                    else
                    {
                        platePrefix = Resources.IDS_STR_PLATE_PREFIX;
                        // Example: the third child has index 2, which becomes 3, giving the plate
                        // prefix resource, then "3", then the separator.
                        int index = selectedNode.Parent.Nodes.IndexOf(selectedNode);
                        index = index + 1;
                        platePrefix = platePrefix + index + Resources.IDS_STR_PLATE_SEPARATOR;
                    }
                }
                else if (selectedNodeText.StartsWith(Resources.IDS_TRAYA))
                {
                    platePrefix = Resources.IDS_STR_TRAYA_PREFIX;
                }
                else if (selectedNodeText.StartsWith(Resources.IDS_TRAYB))
                {
                    platePrefix = Resources.IDS_STR_TRAYB_PREFIX;
                }
                else if (selectedNodeText.StartsWith(Resources.IDS_VIALS10x2ML))
                {
                    platePrefix = Resources.IDS_STR_TRAYA_PREFIX;
                }
                else if (selectedNodeText.StartsWith(Resources.IDS_TRAYCE))
                {
                    // This tray type gets no prefix at all, which differs from the fallback below.
                    platePrefix = string.Empty;
                }
                else
                {
                    // Any other node text, including the root, gets the "none" resource text.
                    platePrefix = Resources.IDS_STR_NONE;
                }

                return platePrefix;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(5, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, TraceId);
            }
        }

        /// <summary>
        /// Turns the plate-selection controls on or off together; the redraw flag is set to 0 first
        /// and back to 1 at the end so the plate control repaints once after all changes.
        /// </summary>
        private void EnableTraySelectionControls(bool enable)
        {
            const string TraceId = "AddMultipleSamples::EnableTraySelectionControls";
            TraceMe.Entry(5, TraceId);
            try
            {
                axTiterPlateControl1.setRedrawFlag(0);
                lblPlateTrayType.Enabled = enable;
                grbSelectionOrigin.Enabled = enable;
                grbBlockIncrement.Enabled = enable;
                grbNumberofSamples.Enabled = enable;
                if (enable)
                {
                    axTiterPlateControl1.setReadOnlyMode(0);
                }
                else
                {
                    // Disabling also makes the plate read-only, drops any current selection and
                    // reddens the plate label; enabling does not reset the colour, which waits for
                    // a real selection in axTiterPlateControl1_OnSelectionStopVoid.
                    axTiterPlateControl1.setReadOnlyMode(1);
                    axTiterPlateControl1.clearSelection();
                    lblWellplateTray.ForeColor = Color.Red;
                }

                axTiterPlateControl1.setRedrawFlag(1);
            }
            catch (Exception e)
            {
                TraceMe.TraceException(5, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, TraceId);
            }
        }

        /// <summary>
        /// Configures the plate drawing for one container: trays and vial racks get different
        /// colour, labelling, aspect and default traversal, then the row and column counts are
        /// applied, all with redraw suspended.
        /// </summary>
        private void SetPlateOrTrayType(IAgtVoySampleContainer sampleContainer)
        {
            const string TraceId = "AddMultipleSamples::SetPlateOrTrayType";
            TraceMe.Entry(5, TraceId);
            try
            {
                // A container is treated as a tray when it has no vial flag or the flag converts
                // to false; only a flag that converts to true selects the vial layout.
                var isTray = sampleContainer.IVial != null ? (!Convert.ToBoolean(sampleContainer.IVial.Value)) : true;

                axTiterPlateControl1.setRedrawFlag(0);

                if (isTray)
                {
                    axTiterPlateControl1.PlateColor = Color.FromArgb(0, 255, 200);
                    axTiterPlateControl1.LabelOrigin = 0;
                    axTiterPlateControl1.LabelingScheme = 0;
                    axTiterPlateControl1.YAxisPresent = 1;
                    axTiterPlateControl1.RowLabelVisiblity = 1;
                    axTiterPlateControl1.XLabelIncrement = 1;
                    axTiterPlateControl1.InterLeavePercentage = 0;
                    axTiterPlateControl1.RowRatio = 2;
                    axTiterPlateControl1.ColumnRatio = 3;
                    // Setting Checked from code raises CheckedChanged, not Click, so the Click
                    // handlers do not run; the matching direction and return policy are applied to
                    // the control on the next lines.
                    rdoTopleft.Checked = true;
                    // (-1, -1) is the same pair rdoTopleft_Click sends, keeping the radio button
                    // and the control in step.
                    axTiterPlateControl1.setSelectionXYDirection(-1, -1);
                    rdoRowMajor.Checked = true;
                    axTiterPlateControl1.SelectionReturnPolicy = Convert.ToInt16(SelectionPolicy.RowMajor);
                }
                else
                {
                    short interleavepercentage = 50;
                    // Vial racks are drawn with 50 percent interleave except the container named
                    // "50 vials", compared ignoring case, which gets none.
                    if (string.Equals(sampleContainer.ContainerName.Value, "50 vials", StringComparison.OrdinalIgnoreCase))
                    {
                        interleavepercentage = 0;
                    }

                    axTiterPlateControl1.PlateColor = axTiterPlateControl1.DefaultSurfaceColor;
                    axTiterPlateControl1.InterLeavePercentage = interleavepercentage;
                    axTiterPlateControl1.LabelOrigin = 2;
                    axTiterPlateControl1.LabelingScheme = 3;
                    axTiterPlateControl1.YAxisPresent = 0;
                    // The X label increment equals the rack's row count, e.g. 5 rows gives an
                    // increment of 5.
                    axTiterPlateControl1.XLabelIncrement = Convert.ToInt16(sampleContainer.Rows.Value);
                    axTiterPlateControl1.RowRatio = 1;
                    axTiterPlateControl1.ColumnRatio = 1;
                    rdoBottomLeft.Checked = true;
                    // (-1, 0) is the pair rdoBottomLeft_Click sends, matching the radio button
                    // checked above.
                    axTiterPlateControl1.setSelectionXYDirection(-1, 0);
                    rdoColumnMajor.Checked = true;
                    axTiterPlateControl1.SelectionReturnPolicy = Convert.ToInt16(SelectionPolicy.ColumnMajor);
                }

                axTiterPlateControl1.XAxisPresent = 1;
                axTiterPlateControl1.YLabelIncrement = 1;
                axTiterPlateControl1.InterLeaveDirection = 0;

                // Decides between the drawing and the no-plate label before the dimensions are
                // applied.
                HandleNoPlateCondition(sampleContainer);

                // Rows and columns are applied only when present and non-empty; otherwise the
                // control keeps its previous dimension.
                if ((sampleContainer.Rows != null) && (sampleContainer.Columns != null))
                {
                    if (!string.IsNullOrEmpty(sampleContainer.Rows.Value))
                    {
                        axTiterPlateControl1.NumberOfRows = Convert.ToInt16(sampleContainer.Rows.Value);
                    }

                    if (!string.IsNullOrEmpty(sampleContainer.Columns.Value))
                    {
                        axTiterPlateControl1.NumberOfColumns = Convert.ToInt16(sampleContainer.Columns.Value);
                    }
                }

                axTiterPlateControl1.setRedrawFlag(1);
            }
            catch (Exception e)
            {
                TraceMe.TraceException(5, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, TraceId);
            }
        }

        /// <summary>
        /// Checks the method combos against the rules of the current mode and returns false if any
        /// rule fails, setting icons on the combos involved; both icons are cleared first so
        /// earlier errors do not linger.
        /// </summary>
        private bool ValidateMethodComboForMethodPart()
        {
            const string TraceId = "AddMultipleSamples::ValidateMethodComboForMethodPart";
            TraceMe.Entry(7, TraceId);
            try
            {
                bool isValid = true;
                m_errorProvider.ClearIcons(cboMethodName);
                m_errorProvider.ClearIcons(cboDAMethodName);

                // This switch matches the mode text exactly; a mode text that matches none of the
                // cases returns true with both icons cleared.
                switch (m_partOfMethodToRun)
                {
                    case "Acquisition Only":
                        // acq method validation
                        if (string.Equals(cboMethodName.Text, Resources.IDS_NONE))
                        {
                            m_errorProvider.SetErrorIcon(NotificationType.Icon, cboMethodName, Resources.IDS_INVALID_ACQ_METHOD);
                            isValid = false;
                        }

                        if (!ValidateMethod(Path.Combine(txtMethodPath.Text, cboMethodName.Text), EnumMethodType.AcqMethod))
                        {
                            m_errorProvider.SetErrorIcon(NotificationType.Icon, cboMethodName, Resources.IDS_INVALID_ACQ_METHOD);
                            isValid = false;
                        }

                        //validate DA method
                        if ((!string.Equals(cboDAMethodName.Text, Resources.IDS_NONE))
                            && (!ValidateMethod(Path.Combine(txtDAMethodPath.Text, cboDAMethodName.Text), EnumMethodType.DAMethod)))
                        {
                            m_errorProvider.SetErrorIcon(NotificationType.Icon, cboDAMethodName, Resources.IDS_INVALID_DA_METHOD);
                            isValid = false;
                        }

                        break;

                    case "Both Acquisition and DA":
                        // acq method validation
                        if (string.Equals(cboMethodName.Text, Resources.IDS_NONE))
                        {
                            m_errorProvider.SetErrorIcon(NotificationType.Icon, cboMethodName, Resources.IDS_INVALID_ACQ_METHOD);
                            isValid = false;
                            break;
                        }

                        //validate DA method
                        if (string.Equals(cboDAMethodName.Text, Resources.IDS_NONE))
                        {
                            //if DA method selection is None the acq method has to be an acq and DA method
                            if (!ValidateMethod(Path.Combine(txtMethodPath.Text, cboMethodName.Text), EnumMethodType.AcqAndDAMethod))
                            {
                                m_errorProvider.SetErrorIcon(NotificationType.Icon, cboMethodName, Resources.IDS_INVALID_ACQ_METHOD);
                                isValid = false;
                            }
                        }
                        else
                        {
                            if (!ValidateMethod(Path.Combine(txtDAMethodPath.Text, cboDAMethodName.Text), EnumMethodType.DAMethod))
                            {
                                m_errorProvider.SetErrorIcon(NotificationType.Icon, cboDAMethodName, Resources.IDS_INVALID_DA_METHOD);
                                isValid = false;
                            }

                            //with a DA method selected the acq method has to be an acq method
                            if (!ValidateMethod(Path.Combine(txtMethodPath.Text, cboMethodName.Text), EnumMethodType.AcqMethod))
                            {
                                m_errorProvider.SetErrorIcon(NotificationType.Icon, cboMethodName, Resources.IDS_INVALID_ACQ_METHOD);
                                isValid = false;
                            }
                        }

                        break;

                    case "DA Only":
                        // Data analysis only: the first combo is filled with data-analysis methods
                        // in this mode, so a chosen entry is checked as one, and the second combo
                        // is then not inspected.
                        if (!string.Equals(cboMethodName.Text, Resources.IDS_NONE))
                        {
                            if (!ValidateMethod(Path.Combine(txtMethodPath.Text, cboMethodName.Text), EnumMethodType.DAMethod))
                            {
                                m_errorProvider.SetErrorIcon(NotificationType.Icon, cboMethodName, Resources.IDS_INVALID_ACQ_METHOD);
                                isValid = false;
                            }
                        }
                        // da method should be present
                        else if (string.Equals(cboDAMethodName.Text, Resources.IDS_NONE))
                        {
                            m_errorProvider.SetErrorIcon(NotificationType.Icon, cboDAMethodName, Resources.IDS_INVALID_DA_METHOD);
                            isValid = false;
                        }
                        //validate DA method
                        else if (!ValidateMethod(Path.Combine(txtDAMethodPath.Text, cboDAMethodName.Text), EnumMethodType.DAMethod))
                        {
                            m_errorProvider.SetErrorIcon(NotificationType.Icon, cboDAMethodName, Resources.IDS_INVALID_DA_METHOD);
                            isValid = false;
                        }
                        break;

                    default:
                        break;
                }

                return isValid;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(7, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        /// <summary>
        /// Passes the full method folder and type to the method reader and returns its answer
        /// unchanged.
        /// </summary>
        private bool ValidateMethod(string methodPath, EnumMethodType methodType)
        {
            const string TraceId = "AddMultipleSamples::ValidateMethod";
            TraceMe.Entry(9, TraceId);
            try
            {
                var isValid = false;
                if (m_methodInfoRW.IsMethodValid(methodPath, methodType))
                {
                    isValid = true;
                }

                return isValid;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(9, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(9, TraceId);
            }
        }

        /// <summary>
        /// Sets or clears the injection volume icon: "As Method" always passes, other text must
        /// parse as a double, and the first sampler device then judges the number through either
        /// its process interface or the acquisition engine.
        /// </summary>
        private void ValidateInjectionVolume()
        {
            const string TraceId = "AddMultipleSamples::ValidateInjectionVolume";
            TraceMe.Entry(7, TraceId);
            try
            {
                if (string.Equals(cboInjVol.Text, Resources.IDS_AS_METHOD, StringComparison.OrdinalIgnoreCase))
                {
                    m_errorProvider.ClearIcons(cboInjVol);
                }
                else
                {
                    //check if input is double
                    double res;
                    var isDouble = Double.TryParse(cboInjVol.Text, out res);
                    if (!isDouble)
                    {
                        m_errorProvider.SetErrorIcon(NotificationType.Icon, cboInjVol, "Invalid Injection Volume.");
                        return;
                    }

                    string[] SamplerDevices = null;
                    m_instrConfigRW.GetSamplerDeviceIDs(out SamplerDevices);

                    // With no sampler device, or on any of the early returns below, the icon is
                    // left as it was.
                    if (SamplerDevices == null || SamplerDevices.Length <= 0)
                    {
                        return;
                    }

                    // Only the first sampler device is consulted.
                    var strSamplerDevice = Convert.ToString(SamplerDevices.GetValue(0));

                    if (m_instrConfigRW.IsRCConfigDevice(strSamplerDevice))
                    {
                        var strConfigXml = string.Empty;
                        // For these devices the configuration XML and module type come from the
                        // instrument configuration, and both are needed before the process
                        // interface can be built.
                        m_instrConfigRW.GetRCConfigXML(strSamplerDevice, out strConfigXml);

                        if (string.IsNullOrEmpty(strConfigXml))
                        {
                            TraceMe.TraceError(7, TraceId, string.Format("Null or Empty ConfigXml for '{0}'", strSamplerDevice));
                            return;
                        }

                        IVoyRCModuleType voyRCModuleType;
                        m_instrConfigRW.GetRCConfigModuleType(strSamplerDevice, out voyRCModuleType);

                        if (voyRCModuleType == null)
                        {
                            TraceMe.TraceError(7, TraceId, string.Format("Null module type for '{0}'", strSamplerDevice));
                            return;
                        }

                        // The module type names an assembly path and a type; CreateInstanceFrom
                        // loads that assembly, creates the object in a handle, and Unwrap returns
                        // the object itself.
                        var processIFAutoSampler = Activator.CreateInstanceFrom
                            (voyRCModuleType.ProcessIFAsm, voyRCModuleType.ProcessIFObj).Unwrap();

                        var iFIMpl = processIFAutoSampler as IRCProcessIFAutosampler;
                        if (iFIMpl != null)
                        {
                            // The interface gets the device's configuration before it is asked to
                            // judge the volume.
                            iFIMpl.SetConfigSettings(strConfigXml);

                            string strErrDescription;
                            // The parsed number is checked for this device, and the description it
                            // returns becomes the icon text when the volume is rejected.
                            bool IsValidVolume = iFIMpl.ValidateInjectionVolume(strSamplerDevice, res, string.Empty, out strErrDescription);
                            if (!IsValidVolume)
                            {
                                m_errorProvider.SetErrorIcon(NotificationType.Icon, cboInjVol, strErrDescription);
                                return;
                            }
                        }

                        else
                        {
                            TraceMe.TraceError(7, TraceId, "processIFAutoSampler is null");
                            return;
                        }
                    }
                    else
                    {
                        object SeatInjVolMin = null;
                        object SeatInjVolMax = null;
                        object SeatInjVol = null;
                        object SeatInjNum = null;

                        SeatInjVolMin = 1002;
                        // The parsed volume goes into the second by-reference slot of the check
                        // operation below.
                        SeatInjVolMax = res;
                        SeatInjVol = string.Empty;

                        // Other devices are checked through a COM object the acquisition engine
                        // returns for the device.
                        var scicdd = m_acqEng.GetSCICDDIMO(strSamplerDevice);
                        try
                        {
                            // QI: Hpchemifc.IChemDataAccess from scicdd
                            var HpChemIface = scicdd as HpChemIfc.IChemDataAccess;
                            if (HpChemIface != null)
                            {

                                //QI: instiface.IChemInstrumentComponent from Hpchemifc

                                IChemInstrumentComponent chemInstrument = HpChemIface as IChemInstrumentComponent;

                                // Any result other than the no-error code sets the generic
                                // invalid-volume icon.
                                if (chemInstrument.DoOperation(string.Empty,
                                        ACQ_OpCodes.ACQ_INSTR_ACQUISITION_CHECKPARAM_INJNUM,
                                        ref SeatInjVolMin,
                                        ref SeatInjVolMax,
                                        ref SeatInjVol,
                                        ref SeatInjNum) != (int)ACQ_Errors.ACQ_OPERATION_NOERROR)
                                {
                                    m_errorProvider.SetErrorIcon(NotificationType.Icon, cboInjVol, "Invalid Injection Volume.");
                                    return;
                                }
                            }
                        }
                        finally
                        {
                            // release the com object
                            if (scicdd != null && Marshal.IsComObject(scicdd))
                            {
                                Marshal.ReleaseComObject(scicdd);
                                scicdd = null;
                            }
                        }
                    }

                    // Reached when every check passed, and also when the engine object does not
                    // expose the expected interface, in which case the volume is accepted without
                    // a device check.
                    m_errorProvider.ClearIcons(cboInjVol);
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(7, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        /// <summary>
        /// Opens the dialog's own topic in the acquisition help file, or shows the not-installed
        /// message when the file is absent; ProcessCmdKey calls it on F1.
        /// </summary>
        private void ShowHelp()
        {
            TraceMe.Entry(3, "AddMultipleSamples::ShowHelp()");
            try
            {
                string HTMLHelpTopicKey = string.Empty;
                string helpFilePath = m_sysHelper.GetAcqHelpFile();

                TraceMe.TracePrint(3, "ShowHelp", "Help file: " + helpFilePath);

                if (!File.Exists(helpFilePath))
                {
                    ExceptionHandler.DisplayErrorMessage(Properties.Resources.IDS_HELP_FILE_NOT_INSTALLED);
                    return;
                }
                // A fixed topic id for this dialog, passed to Help.ShowHelp with
                // HelpNavigator.TopicId.
                HTMLHelpTopicKey = "56146";
                // Show the help topic of the dialog
                Help.ShowHelp(this, helpFilePath, HelpNavigator.TopicId, HTMLHelpTopicKey);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, "AddMultipleSamples", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "AddMultipleSamples::ShowHelp()");
            }
        }

        /// <summary>
        /// Swaps the plate drawing for the no-plate label when the container lacks a name, rows or
        /// columns, and back when all three are present; a null container changes nothing.
        /// </summary>
        private void HandleNoPlateCondition(IAgtVoySampleContainer container)
        {
            const string TraceId = "AddMultipleSamples::HandleNoPlateCondition";
            TraceMe.Entry(7, TraceId);
            try
            {
                if (container != null)
                {
                    if ((container.ContainerName == null) || (container.Rows == null) || (container.Columns == null)
                        || (string.IsNullOrEmpty(container.Rows.Value)) || (string.IsNullOrEmpty(container.Columns.Value)) ||
                        (string.IsNullOrEmpty(container.ContainerName.Value)))
                    {
                        axTiterPlateControl1.Visible = false;
                        lblNoPlateConfigured.Visible = true;
                    }
                    else
                    {
                        axTiterPlateControl1.Visible = true;
                        lblNoPlateConfigured.Visible = false;
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(7, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        /// <summary>
        /// Validates the method path, then rebuilds the first method combo from that folder for the
        /// current mode; an invalid path sets the icon and returns with the old list still in
        /// place.
        /// </summary>
        private void HandleMethodPathTextChanged()
        {
            const string TraceId = "AddMultipleSamples.HandleMethodPathTextChanged";
            TraceMe.Entry(7, TraceId);
            try
            {
                string methodPath = txtMethodPath.Text;
                string errorMsgForMethodPath;
                if (!ValidationUtility.ValidatePath(methodPath, out errorMsgForMethodPath))
                {
                    m_errorProvider.SetErrorIcon(NotificationType.Icon, txtMethodPath, errorMsgForMethodPath);
                    return;
                }

                m_errorProvider.ClearIcons(txtMethodPath);
                cboMethodName.Items.Clear();
                // Data analysis only puts "None" ahead of the data-analysis methods; both
                // acquisition modes list acquisition methods with no "None"; an unmatched mode
                // leaves the list empty.
                switch (m_partOfMethodToRun)
                {
                    case "DA Only":
                        cboMethodName.Items.Add(Resources.IDS_NONE);
                        FillCombobox(cboMethodName, methodPath, EnumMethodType.DAMethod);
                        break;
                    case "Acquisition Only":
                        FillCombobox(cboMethodName, methodPath, EnumMethodType.AcqMethod);
                        break;
                    case "Both Acquisition and DA":
                        FillCombobox(cboMethodName, methodPath, EnumMethodType.AcqMethod);
                        break;
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(7, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        /// <summary>
        /// Same flow for the data-analysis combo, which in every mode starts with "None" so that
        /// FillCombobox's selection of index 0 defaults it to "None".
        /// </summary>
        private void HandleDAMethodPathTextChanged()
        {
            const string TraceId = "AddMultipleSamples.HandleDAMethodPath";
            TraceMe.Entry(7, TraceId);
            try
            {
                string DAMethodPath = txtDAMethodPath.Text;
                string errorMsgForDAMethodPath;
                if (!ValidationUtility.ValidatePath(DAMethodPath, out errorMsgForDAMethodPath))
                {
                    m_errorProvider.SetErrorIcon(NotificationType.Icon, txtDAMethodPath, errorMsgForDAMethodPath);
                    return;
                }

                m_errorProvider.ClearIcons(txtDAMethodPath);
                cboDAMethodName.Items.Clear();
                cboDAMethodName.Items.Add(Resources.IDS_NONE, Resources.IDS_NONE);
                FillCombobox(cboDAMethodName, DAMethodPath, EnumMethodType.DAMethod);
            }
            catch (Exception e)
            {
                TraceMe.TraceException(7, TraceId, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void btnBrowseDataFile_Click(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::btnBrowseDataFile_Click";
            TraceMe.Entry(7, TraceId);
            try
            {
                // Only a non-empty result replaces the text, and that change fires
                // txtDataFilePath_TextChanged when it is attached.
                string filePath = ShowFolderBrowser(txtDataFilePath.Text, Resources.Select_Data_File_Location);
                if (!string.IsNullOrEmpty(filePath))
                {
                    txtDataFilePath.Text = filePath;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void btnBrowseMethod_Click(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::btnBrowseMethod_Click";
            TraceMe.Entry(7, TraceId);
            try
            {
                string filePath = ShowFolderBrowser(txtMethodPath.Text, Resources.Select_Acq_Methods_File_Location);
                if (!string.IsNullOrEmpty(filePath))
                {
                    // Changing the path text fires txtMethodPath_TextChanged when attached, which
                    // reloads the method combo from the new folder.
                    txtMethodPath.Text = filePath;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void btnBrowseDAMethod_Click(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::btnBrowseDAMethod_Click";
            TraceMe.Entry(7, TraceId);
            try
            {
                string filePath = ShowFolderBrowser(txtDAMethodPath.Text, Resources.Select_DA_Method_File_Location);
                if (!string.IsNullOrEmpty(filePath))
                {
                    // Changing the path text fires txtDAMethodPath_TextChanged when attached,
                    // which reloads the data-analysis combo.
                    txtDAMethodPath.Text = filePath;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        /// <summary>
        /// Exceptions here are only traced, with no message box, so a failure while typing a path
        /// does not interrupt the user.
        /// </summary>
        private void txtMethodPath_TextChanged(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::txtMethodPath_TextChanged";
            TraceMe.Entry(7, TraceId);
            try
            {
                HandleMethodPathTextChanged();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void txtDAMethodPath_TextChanged(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::txtDAMethodPath_TextChanged";
            TraceMe.Entry(7, TraceId);
            try
            {
                HandleDAMethodPathTextChanged();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        /// <summary>
        /// An invalid data path only sets the icon here; btnOk_Click later reads that icon and
        /// offers to create the folder.
        /// </summary>
        private void txtDataFilePath_TextChanged(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::txtDataFilePath_TextChanged";
            TraceMe.Entry(7, TraceId);

            try
            {
                string dataFilePath = txtDataFilePath.Text;
                string errorMsgForDataFilePath;
                if (!ValidationUtility.ValidatePath(dataFilePath, out errorMsgForDataFilePath))
                {
                    m_errorProvider.SetErrorIcon(NotificationType.Icon, txtDataFilePath, errorMsgForDataFilePath);
                }
                else
                {
                    m_errorProvider.ClearIcons(txtDataFilePath);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        /// <summary>
        /// Final gate of the dialog: normalises the sample count, offers to create a missing data
        /// folder, checks both tabs and the sample count, and only then copies every control into
        /// the info object and closes with OK; each failed check selects the tab that needs
        /// attention and returns.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::btnOk_Click";
            TraceMe.Entry(7, TraceId);

            try
            {
                Int32 numofsamples;
                // A sample count that is not an integer is replaced by 0 and written back to the
                // box, so the count checks below treat it as no samples.
                var isnumber = int.TryParse(txtNumberofSamples.Text, out numofsamples);
                if (!isnumber)
                {
                    //Set the default nunber of samples 
                    numofsamples = 0;
                    txtNumberofSamples.Text = numofsamples.ToString();
                }

                // An icon on the data path means the path failed validation; it is then checked
                // for whether it could be created, and a path that cannot be created gets that
                // message instead and stops the OK.
                string errorMsgForDataFilePath = m_errorProvider.GetError(NotificationType.Icon, txtDataFilePath);
                if (!string.IsNullOrEmpty(errorMsgForDataFilePath))
                {
                    string errorMsg = string.Empty;
                    if (!ValidationUtility.ValidateToCreateDirectory(txtDataFilePath.Text, out errorMsg))
                    {
                        m_errorProvider.SetErrorIcon(NotificationType.Icon, txtDataFilePath, errorMsg);
                        return;
                    }

                    // switch to the Sample Information tab that has the error so user can see the error.
                    SampleInfoTabControl.SelectedTab = SampleInfoTabControl.Tabs[0];

                    //Ask permission from the user to create the directory.
                    if (MessageBox.Show(Resources.IDS_CREATE_DIR + txtDataFilePath.Text, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (Directory.CreateDirectory(txtDataFilePath.Text) == null)
                        {
                            errorMsg = Resources.IDS_UNABLE_TO_CREATE_DIR;
                            m_errorProvider.SetErrorIcon(NotificationType.Icon, txtDataFilePath, errorMsg);
                            return;
                        }
                        else
                        {
                            m_errorProvider.ClearIcons(txtDataFilePath);
                        }
                    }
                }

                // validate source and sample information tab and set focus accordingly
                if (CheckifSampleInformationTabValid())
                {
                    if (!CheckifSamplePositionTabValid())
                    {
                        SampleInfoTabControl.SelectedTab = SampleInfoTabControl.Tabs[1];
                        return;
                    }
                    else
                    {
                        if (!m_editSamples)
                        {
                            //if user editing a complete batch, the sample positions can not be changed
                            if (numofsamples <= 0)
                            {
                                SampleInfoTabControl.SelectedTab = SampleInfoTabControl.Tabs[1];
                                return;
                            }
                        }
                        else
                        {
                            //user editing a single sample, but need to change the sample position
                            if (ControlSet.SamplePosition == m_controlSet &&
                              numofsamples <= 0)
                            {
                                SampleInfoTabControl.SelectedTab = SampleInfoTabControl.Tabs[1];
                                return;
                            }
                        }
                    }
                }
                else
                {
                    //if sampleInfo is not valid, set the focus on that tab
                    SampleInfoTabControl.SelectedTab = SampleInfoTabControl.Tabs[0];
                    return;
                }

                // update the input param
                m_multipleSampleInfo.SampleNamePrefix = txtSampleName.Text;
                m_multipleSampleInfo.SampleAppendCounter = chkSampleAppendCounter.Checked;
                // Convert.ToInt32 throws on text that is not a number; the catch shows the message
                // and the dialog stays open, with the fields assigned before the failing one
                // already updated.
                m_multipleSampleInfo.SampleNameNoofDigits = Convert.ToInt32(txtSampleNumOfDigits.Text);
                m_multipleSampleInfo.SampleNameStartValue = Convert.ToInt32(txtSampleStartValue.Text);
                m_multipleSampleInfo.SampleNameStep = Convert.ToInt32(txtSampleStep.Text);

                m_multipleSampleInfo.DataFilePrefix = txtDataFileName.Text;
                m_multipleSampleInfo.DataFileAppendCounter = chkDataFileAppendCounter.Checked;
                m_multipleSampleInfo.DataFileNoOfDigits = Convert.ToInt32(txtDataFileNumOfDigits.Text);
                m_multipleSampleInfo.DataFileStartValue = Convert.ToInt32(txtDataFileStartValue.Text);
                m_multipleSampleInfo.DataFileStep = Convert.ToInt32(txtDataFileStep.Text);
                m_multipleSampleInfo.DataFilePath = txtDataFilePath.Text;

                // "None" in either method combo, compared ignoring case, is stored as an empty
                // string.
                m_multipleSampleInfo.AcqMethod = cboMethodName.Text.Equals(Resources.IDS_NONE, StringComparison.OrdinalIgnoreCase)
                    ? string.Empty : cboMethodName.Text;
                m_multipleSampleInfo.AcqMethodPath = txtMethodPath.Text;
                m_multipleSampleInfo.DaMethod = cboDAMethodName.Text.Equals(Resources.IDS_NONE, StringComparison.OrdinalIgnoreCase)
                    ? string.Empty : cboDAMethodName.Text;
                m_multipleSampleInfo.DaMethodPath = txtDAMethodPath.Text;

                // "As Method" is stored as -1, the value InitControls maps back to combo index 0.
                m_multipleSampleInfo.InjectionVolume = cboInjVol.Text.Equals(Resources.IDS_AS_METHOD, StringComparison.OrdinalIgnoreCase)
                    ? -1 : Convert.ToDouble(cboInjVol.Text);

                m_multipleSampleInfo.NumberofSamples = Convert.ToInt32(txtNumberofSamples.Text);
                m_multipleSampleInfo.NumberofReplicates = Convert.ToInt32(txtNumberofReplicates.Text);

                // DialogResult is set before Close so the caller sees OK.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::btnCancel_Click";
            TraceMe.Entry(7, TraceId);
            try
            {
                // Explicitly Cancel, the same value the constructor set as default.
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void chkCurrentConfig_CheckedChanged(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::chkCurrentConfig_CheckedChanged";
            TraceMe.Entry(7, TraceId);
            try
            {
                OnCurrentConfigCheckChanged();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                // On failure the tray selection controls are disabled so no positions can be
                // picked from a half-built tree.
                EnableTraySelectionControls(false);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void chkSampleAppendCounter_CheckedChanged(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::chkSampleAppendCounter_CheckedChanged";
            TraceMe.Entry(7, TraceId);
            try
            {
                // The name is revalidated because whether an empty name is allowed depends on this
                // check box.
                sampleSuffixGroupBox.Enabled = chkSampleAppendCounter.Checked;
                ValidateSampleName();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void chkDataFileAppendCounter_CheckedChanged(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::chkDataFileAppendCounter_CheckedChanged";
            TraceMe.Entry(7, TraceId);
            try
            {
                // The data file name is revalidated because the empty-name rule depends on this
                // check box.
                dataFileSuffixGroupBox.Enabled = chkDataFileAppendCounter.Checked;
                ValidateDataFileName();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        /// <summary>
        /// Decides whether the current hardware configuration can be used and builds the tray tree
        /// once, then sets the plate row-number offset.
        /// </summary>
        private void AddMultipleSamples_Load(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::AddMultipleSamples_Load";
            TraceMe.Entry(7, TraceId);
            try
            {
                // The state before the change is remembered so the tree is built exactly once
                // below.
                var currentConfigState = chkCurrentConfig.Checked;

                //if acq is included by default check current configured value
                string[] SamplerDevices = null;

                //acq part is included
                if (string.Equals(m_partOfMethodToRun, "Acquisition Only", StringComparison.OrdinalIgnoreCase)
                   || string.Equals(m_partOfMethodToRun, "Both Acquisition and DA", StringComparison.OrdinalIgnoreCase))
                {
                    // Only the acquisition modes read sampler devices; in data-analysis-only mode
                    // the array stays null, so the box ends up unchecked and disabled.
                    m_instrConfigRW.GetSamplerDeviceIDs(out SamplerDevices);
                }

                if (SamplerDevices == null || SamplerDevices.Length <= 0)
                {
                    chkCurrentConfig.Checked = false;
                    chkCurrentConfig.Enabled = false;
                }
                else
                {
                    chkCurrentConfig.Checked = true;
                    chkCurrentConfig.Enabled = true;
                }

                // Setting Checked raises CheckedChanged only when the value changes, and that
                // handler builds the tree; when the value did not change it is built here instead.
                // Example: false before with a sampler present becomes true and the handler runs;
                // false before with no sampler stays false and this call runs.
                if (currentConfigState == chkCurrentConfig.Checked)
                {
                    OnCurrentConfigCheckChanged();
                }

                // The offset is at least 1: a row number of 0 or less gives 1, and 12 gives 12.
                if (m_sampleRowNumber <= 0)
                {
                    axTiterPlateControl1.SampleRowNumberOffset = 1;
                }
                else
                {
                    axTiterPlateControl1.SampleRowNumberOffset = (short)m_sampleRowNumber;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                EnableTraySelectionControls(false);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        /// <summary>
        /// Validates the first method combo whenever its text changes; when adding it applies the
        /// full mode rules, when editing only the single combo's type.
        /// </summary>
        private void cboMethodName_TextChanged(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::cboMethodName_TextChanged";
            TraceMe.Entry(7, TraceId);
            try
            {
                // When adding, an empty or "None" selection is an error at once; when editing it
                // falls through to the branch below, which clears the icon.
                if (string.IsNullOrEmpty(cboMethodName.Text)
                    || cboMethodName.Text.Equals(Resources.IDS_NONE, StringComparison.OrdinalIgnoreCase))
                {
                    if (!m_editSamples)
                    {
                        m_errorProvider.SetErrorIcon(NotificationType.Icon, cboMethodName, Resources.IDS_INVALID_ACQ_METHOD);
                        return;
                    }
                }

                if (m_editSamples)
                {
                    m_errorProvider.ClearIcons(cboMethodName);
                    if (string.Equals(cboMethodName.Text, Resources.IDS_NONE))
                    {
                        m_errorProvider.ClearIcons(cboMethodName);
                        return;
                    }

                    // When editing, the method is checked as a data-analysis method in
                    // data-analysis-only mode and as an acquisition method in every other mode.
                    if (!ValidateMethod(Path.Combine(txtMethodPath.Text, cboMethodName.Text),
                        string.Equals(m_partOfMethodToRun, "DA Only", StringComparison.OrdinalIgnoreCase) ? EnumMethodType.DAMethod : EnumMethodType.AcqMethod))
                    {
                        m_errorProvider.SetErrorIcon(NotificationType.Icon, cboMethodName, Resources.IDS_INVALID_ACQ_METHOD);
                    }
                }
                else
                {
                    ValidateMethodComboForMethodPart();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                // Any exception is shown as the combo's icon text instead of a message box.
                m_errorProvider.SetErrorIcon(NotificationType.Icon, cboMethodName, ex.Message);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void cboDAMethodName_TextChanged(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::cboDAMethodName_TextChanged";
            TraceMe.Entry(7, TraceId);
            try
            {
                // An empty or "None" data-analysis selection always clears the icon and returns,
                // in both adding and editing.
                if (string.IsNullOrEmpty(cboDAMethodName.Text)
                    || cboDAMethodName.Text.Equals(Resources.IDS_NONE, StringComparison.OrdinalIgnoreCase))
                {
                    m_errorProvider.ClearIcons(cboDAMethodName);
                    return;
                }

                if (m_editSamples)
                {
                    m_errorProvider.ClearIcons(cboDAMethodName);
                    if (!ValidateMethod(Path.Combine(txtDAMethodPath.Text, cboDAMethodName.Text), EnumMethodType.DAMethod))
                    {
                        m_errorProvider.SetErrorIcon(NotificationType.Icon, cboDAMethodName, Resources.IDS_INVALID_DA_METHOD);
                    }
                }
                else
                {

                    // When adding, a chosen data-analysis method triggers the full mode check,
                    // which also re-evaluates the first combo.
                    ValidateMethodComboForMethodPart();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                m_errorProvider.SetErrorIcon(NotificationType.Icon, cboDAMethodName, ex.Message);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        /// <summary>
        /// Shared handler for the integer boxes: the text must parse as an int, and the control's
        /// Name selects its range; renaming a box in the designer would drop it to the default
        /// case, which checks only that the text is an integer.
        /// </summary>
        private void txtNumericTextBox_TextChanged(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples.txtNumericTextBox_TextChanged";
            TraceMe.Entry(7, TraceId);
            try
            {
                TextBox txtSender = sender as TextBox;
                if (txtSender == null)
                {
                    return;
                }

                int val;
                var isnumeric = int.TryParse(txtSender.Text, out val);
                if (!isnumeric)
                {
                    m_errorProvider.SetErrorIcon(NotificationType.Icon, txtSender, Resources.IDS_NON_INT_VALUE_NOT_ALLOWED);
                    return;
                }

                bool hasError = false;
                switch (txtSender.Name)
                {
                    case "txtSampleNumOfDigits":
                        // Digit counts must be 1 to 5, e.g. "6" or "0" sets the error.
                        if (val <= 0 || val > 5)
                        {
                            m_errorProvider.SetErrorIcon(NotificationType.Icon, txtSender, Resources.IDS_INVALID_NUMBER_OF_DIGIT_1TO5);
                            hasError = true;
                        }

                        break;

                    case "txtSampleStartValue":
                        // Start values and steps accept 0 to 99999, so a step of "0" is accepted.
                        if (val < 0 || val > 99999)
                        {
                            m_errorProvider.SetErrorIcon(NotificationType.Icon, txtSender, Resources.IDS_INVALID_SAMPLE_NAME_COUNTER);
                            hasError = true;
                        }

                        break;

                    case "txtSampleStep":
                        if (val < 0 || val > 99999)
                        {
                            m_errorProvider.SetErrorIcon(NotificationType.Icon, txtSender, Resources.IDS_INVALID_SAMPLE_NAME_STEP_VALUE);
                            hasError = true;
                        }

                        break;

                    case "txtDataFileNumOfDigits":
                        if (val <= 0 || val > 5)
                        {
                            m_errorProvider.SetErrorIcon(NotificationType.Icon, txtSender, Resources.IDS_INVALID_NUMBER_OF_DIGITS_FOR_DATA_FILE_NAME);
                            hasError = true;
                        }

                        break;

                    case "txtDataFileStartValue":
                        if (val < 0 || val > 99999)
                        {
                            m_errorProvider.SetErrorIcon(NotificationType.Icon, txtSender, Resources.IDS_INVALID_START_VALUE_FOR_DATA_FILE_NAME);
                            hasError = true;
                        }

                        break;

                    case "txtDataFileStep":
                        if (val < 0 || val > 99999)
                        {
                            m_errorProvider.SetErrorIcon(NotificationType.Icon, txtSender, Resources.IDS_INVALID_DATA_FILE_NAME_STEP_VALUE);
                            hasError = true;
                        }

                        break;

                    case "txtNumberofReplicates":
                        // Replicates must be 1 to 999.
                        if (val <= 0 || val > 999)
                        {
                            m_errorProvider.SetErrorIcon(NotificationType.Icon, txtSender, Resources.IDS_INVALID_NUMBER_OF_REPLICATES);
                            hasError = true;
                        }

                        break;

                    default:
                        break;
                }

                if (hasError)
                {
                    return;
                }

                // Reached only when the value parsed and its range check passed.
                m_errorProvider.ClearIcons(txtSender);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void txtSampleName_TextChanged(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::txtSampleName_TextChanged";
            TraceMe.Entry(7, TraceId);
            try
            {
                ValidateSampleName();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void txtDataFileName_TextChanged(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::txtDataFileName_TextChanged";
            TraceMe.Entry(7, TraceId);
            try
            {
                ValidateDataFileName();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        /// <summary>
        /// Receives the plate control's selection as an array of position strings and copies it
        /// into m_selectedSamplePositions, with the count written to the sample count box.
        /// </summary>
        private void axTiterPlateControl1_OnSelectionStopVoid(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::axTiterPlateControl1_OnSelectionStopVoid";
            TraceMe.Entry(7, TraceId);
            try
            {
                object selection = null;
                // The control fills the by-ref object; a null result leaves everything unchanged.
                axTiterPlateControl1.getSelectionByStrings(ref selection);
                if (selection != null)
                {
                    Array temp = selection as Array;
                    if (temp == null)
                    {
                        // A result that is not an array throws; the catch below only traces it.
                        throw new ArgumentNullException(Resources.IDS_SELECTED_SAMPLE_POS_EMPTY);
                    }

                    int length = temp.GetLength(0);
                    // Example: three wells selected gives "3" in the count box and three strings
                    // in the array; an empty array only turns the label red and keeps the previous
                    // positions.
                    if (length > 0)
                    {
                        txtNumberofSamples.Text = (((Array)selection).GetLength(0)).ToString();
                        lblWellplateTray.ForeColor = SystemColors.ControlText;
                        m_selectedSamplePositions = new string[length];
                        for (int i = 0; i < length; i++)
                        {
                            m_selectedSamplePositions[i] = temp.GetValue(i).ToString();
                        }
                    }
                    else
                    {
                        lblWellplateTray.ForeColor = Color.Red;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        /// <summary>
        /// The plate drawing and its labels belong to the form rather than a tab page, so switching
        /// tabs resizes the tab control and shows or hides them by hand.
        /// </summary>
        private void SampleInfoTabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            const string TraceId = "AddMultipleSamples::SampleInfoTabControl_SelectedTabChanged";
            TraceMe.Entry(7, TraceId);
            try
            {
                switch (e.Tab.Key)
                {
                    case "SampleInformation":
                        // The information tab uses the full height and hides everything
                        // plate-related.
                        SampleInfoTabControl.Height = 667;
                        axTiterPlateControl1.Visible = false;
                        lblWellplateTray.Visible = false;
                        lblNoPlateConfigured.Visible = false;
                        break;


                    case "SamplePosition":
                        // The position tab is shorter to leave room for the plate drawing; the
                        // selected node's container, if any, decides between the drawing and the
                        // no-plate label.
                        SampleInfoTabControl.Height = 259;
                        if ((trayPlateTree.SelectedNodes != null)
                            && (trayPlateTree.SelectedNodes.Count > 0)
                            && (trayPlateTree.SelectedNodes[0] != null))
                        {
                            IAgtVoySampleContainer sampleCont = trayPlateTree.SelectedNodes[0].Tag as IAgtVoySampleContainer;
                            if (sampleCont != null)
                            {
                                HandleNoPlateCondition(sampleCont);
                            }
                            else
                            {
                                axTiterPlateControl1.Visible = true;
                            }
                        }
                        else
                        {
                            axTiterPlateControl1.Visible = true;
                        }

                        lblWellplateTray.Visible = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        /// <summary>
        /// Reacts to a tree selection: computes the plate prefix, resets the sample count, and
        /// either configures the plate drawing from the node's container or fills the plate type
        /// combo from m_locationContainerMap, depending on the current configuration box.
        /// </summary>
        private void trayPlateTree_AfterSelect(object sender, SelectEventArgs e)
        {
            const string TraceId = "AddMultipleSamples::trayPlateTree_AfterSelect";
            TraceMe.Entry(7, TraceId);
            try
            {
                // if nothing is selected, just return
                if ((e.NewSelections == null) || (e.NewSelections.Count <= 0))
                {
                    return;
                }

                UltraTreeNode treeNode = e.NewSelections.GetItem(0) as UltraTreeNode;
                if (treeNode == null)
                {
                    TraceMe.TracePrint(7, TraceId, "#Error: Selected node is null. Attempting to continue with next node.");
                    return;
                }

                // GetPlatePrefix throws for a node with empty text; the catch shows the message.
                m_platePrefix = GetPlatePrefix(treeNode);

                // A new node starts with a count of 0 until the plate control reports a selection.
                txtNumberofSamples.Text = "0";
                if (chkCurrentConfig.Checked)
                {
                    IAgtVoySampleContainer sampleCont = treeNode.Tag as IAgtVoySampleContainer;
                    // With the current configuration the combo only displays the container name,
                    // so it is switched to an editable style to take free text.
                    cboPlateTrayType.DropDownStyle = DropDownStyle.DropDown;
                    if (sampleCont == null)
                    {
                        // Tray nodes carry a group rather than a container in Tag, so selecting
                        // one disables plate selection.
                        EnableTraySelectionControls(false);
                        cboPlateTrayType.Text = string.Empty;
                        return;
                    }

                    EnableTraySelectionControls(true);
                    cboPlateTrayType.Text = (sampleCont.ContainerName != null) ? sampleCont.ContainerName.Value : Resources.IDS_ERROR;

                    SetPlateOrTrayType(sampleCont);
                }
                else
                {
                    // With all groups listed the combo becomes a fixed list of plate types for the
                    // selected location.
                    cboPlateTrayType.DropDownStyle = DropDownStyle.DropDownList;
                    string location = treeNode.Text;
                    // The tray types offered are the distinct container names whose location (or
                    // name, when the location is empty) matches the selected node text, ignoring
                    // case, across every tray in the map.
                    string[] trayType = m_locationContainerMap.Values.Where(t => (string.IsNullOrEmpty(t.Location.Value) ? t.ContainerName.Value : t.Location.Value).Equals(location, StringComparison.OrdinalIgnoreCase)).Select(t => t.ContainerName.Value).Distinct().ToArray();
                    cboPlateTrayType.Items.Clear();
                    if ((trayType == null) || (trayType.Length <= 0)) // pass null value in the combo
                    {
                        EnableTraySelectionControls(false);
                    }
                    else
                    {
                        EnableTraySelectionControls(true);
                    }

                    foreach (string name in trayType)
                    {
                        cboPlateTrayType.Items.Add(name);
                    }

                    // Selecting index 0 raises ValueChanged, which looks up and draws the
                    // container. With no types the list is empty and nothing is selected.
                    if (cboPlateTrayType.Items.Count > 0)
                    {
                        cboPlateTrayType.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void rdoTopleft_Click(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::rdoTopleft_Click";
            TraceMe.Entry(7, TraceId);
            try
            {
                axTiterPlateControl1.setSelectionXYDirection(-1, -1);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void rdoTopright_Click(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::rdoTopright_Click";
            TraceMe.Entry(7, TraceId);
            try
            {
                axTiterPlateControl1.setSelectionXYDirection(0, -1);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void rdoBottomLeft_Click(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::rdoBottomLeft_Click";
            TraceMe.Entry(7, TraceId);
            try
            {
                axTiterPlateControl1.setSelectionXYDirection(-1, 0);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void rdoBottomright_Click(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::rdoBottomright_Click";
            TraceMe.Entry(7, TraceId);
            try
            {
                axTiterPlateControl1.setSelectionXYDirection(0, 0);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void rdoRowMajor_Click(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::rdoRowMajor_Click";
            TraceMe.Entry(7, TraceId);
            try
            {
                axTiterPlateControl1.SelectionReturnPolicy = Convert.ToInt16(SelectionPolicy.RowMajor);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void rdoColumnMajor_Click(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::rdoRowMajor_Click";
            TraceMe.Entry(7, TraceId);
            try
            {
                axTiterPlateControl1.SelectionReturnPolicy = Convert.ToInt16(SelectionPolicy.ColumnMajor);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void rdoSerpentine_Click(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::rdoRowMajor_Click";
            TraceMe.Entry(7, TraceId);
            try
            {
                axTiterPlateControl1.SelectionReturnPolicy = Convert.ToInt16(SelectionPolicy.Serpentine);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        /// <summary>
        /// Looks up the container for the chosen plate type and configures the plate drawing with
        /// it; with the current configuration it does nothing, because AfterSelect configures the
        /// drawing directly.
        /// </summary>
        private void cboPlateTrayType_ValueChanged(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::rdoRowMajor_Click";
            TraceMe.Entry(7, TraceId);
            try
            {
                if (chkCurrentConfig.Checked)
                {
                    return;
                }

                // An empty type text disables plate selection, any other text enables it, before
                // the lookup.
                if (string.IsNullOrEmpty(cboPlateTrayType.Text))
                {
                    EnableTraySelectionControls(false);
                }
                else
                {
                    EnableTraySelectionControls(true);
                }

                // The selected node's text is the location and its parent's text the tray name; a
                // missing node or parent is replaced by the error resource text.
                string selectedNode = trayPlateTree.SelectedNodes != null
                                        && trayPlateTree.SelectedNodes.Count > 0
                                        && trayPlateTree.SelectedNodes[0] != null
                                        ? trayPlateTree.SelectedNodes[0].Text
                                        : Resources.IDS_ERROR;

                string parentNode = trayPlateTree.SelectedNodes != null
                                    && trayPlateTree.SelectedNodes.Count > 0
                                    && trayPlateTree.SelectedNodes[0] != null
                                    && trayPlateTree.SelectedNodes[0].Parent != null
                                    ? trayPlateTree.SelectedNodes[0].Parent.Text
                                    : Resources.IDS_ERROR;

                // Same key as UpdateSamplePositionTab builds, e.g. "T:P1:A"; the dictionary
                // indexer throws KeyNotFoundException when no entry has that key, and the catch
                // shows it.
                var key = parentNode + ":" + selectedNode + ":" + cboPlateTrayType.Text;
                IAgtVoySampleContainer sampleContainer = m_locationContainerMap[key];

                if (sampleContainer == null)
                {
                    throw new ArgumentNullException(Resources.IDS_SAMPLE_CONTAINER_INFO_ABSENT);
                }

                SetPlateOrTrayType(sampleContainer);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
                ExceptionHandler.DisplayErrorMessage(ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void AddMultipleSamples_Paint(object sender, PaintEventArgs e)
        {
            const string TraceId = "AddMultipleSamples::rdoRowMajor_Click";
            TraceMe.Entry(7, TraceId);
            try
            {
                // Exceptions while painting are only traced, so a paint failure shows no message
                // box.
                DrawFrameAroundPlate(e.Graphics);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void cboInjVol_ValueChanged(object sender, EventArgs e)
        {
            const string TraceId = "AddMultipleSamples::cboInjVol_ValueChanged";
            TraceMe.Entry(7, TraceId);
            try
            {
                // Data-analysis-only mode skips the check because Init loads the instrument
                // configuration and engine only in the acquisition modes.
                if (string.Equals(m_partOfMethodToRun, "DA Only", StringComparison.OrdinalIgnoreCase))
                {
                    TraceMe.TraceInfo(7, TraceId, "DA only method part... Injection vol. validation skipped...");
                    return;
                }

                ValidateInjectionVolume();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        private void AddMultipleSamples_FormClosing(object sender, FormClosingEventArgs e)
        {
            const string TraceId = "AddMultipleSamples::AddMultipleSamples_FormClosing";
            TraceMe.Entry(1, TraceId);
            try
            {
                // Releases the acquisition engine reference taken in Init; in data-analysis-only
                // mode the field is null and nothing is released.
                if ((m_acqEng != null) && (Marshal.IsComObject(m_acqEng)))
                {
                    Marshal.ReleaseComObject(m_acqEng);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, TraceId, ex);
            }
            finally
            {
                TraceMe.Exit(7, TraceId);
            }
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            TraceMe.Entry(1, "AddMultipleSamples::ProcessCmdKey()");
            try
            {
                // F1 opens this dialog's help topic and returns true so the key goes no further;
                // every other key, and F1 after an exception in ShowHelp, goes to the base
                // handler.
                if (keyData == Keys.F1)
                {
                    ShowHelp();
                    return true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "AddMultipleSamples::ProcessCmdKey()", ex);
            }
            finally
            {
                TraceMe.Exit(1, "AddMultipleSamples::ProcessCmdKey()");
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region Event Handlers

        /// <summary>
        /// Event Hanlder for Help Requested Event
        /// </summary>
        /// <param name="sender">Control From which event occured</param>
        /// <param name="e">Help Event Args</param>
        private void HelpRequestedEventHandler(object sender, HelpEventArgs e)
        {
            TraceMe.Entry(2,"AddMultipleSamples.HelpRequestedEventHandler");
            try
            {
                string topicID;
                // Get the help ID
                if (_helpIDMappings.TryGetValue(sender as Control, out topicID) && !string.IsNullOrEmpty(topicID)
                    && File.Exists(m_sysHelper.GetAcqHelpFile()))
                {
                    // Show the help
                    Help.ShowHelp(sender as Control, m_sysHelper.GetAcqHelpFile(), HelpNavigator.TopicId, topicID);
                }
                else
                {
                    // get the help file which is not found
                    MessageBox.Show(this,Properties.Resources.IDS_HELP_FILE_NOT_INSTALLED, Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Marking the event handled stops the help request from moving on to parent
                // controls.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, "Exception:AddMultipleSamples.HelpRequestedEventHandler", ex);
            }
            finally
            {
                TraceMe.Exit(2, "Exit:AddMultipleSamples.HelpRequestedEventHandler");
            }
        }

        /// <summary>
        /// Gets the XML element of control nodes from the XML
        /// </summary>
        /// <param name="HelpXMLPath">the file whose content has to be searched</param>
        /// <param name="xPath">Path of the node to be searched</param>
        /// <returns>XmlElement</returns>
        private XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            TraceMe.Entry(2, "AddMultipleSamples.GetXMLElement");
            XmlElement returnElement = null;
            try
            {
                // The argument is XML text rather than a file path, so LoadXml parses it directly.
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(HelpXMLPath);
                // SelectSingleNode returns the first match or null, and the cast gives null for a
                // node that is not an element; the constructor skips help mapping on null.
                returnElement = doc.SelectSingleNode(xPath) as XmlElement;

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, "Exception:AddMultipleSamples.GetXMLElement", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, "Exit:AddMultipleSamples.GetXMLElement");
            }
            return returnElement;
        }
        #endregion


        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; child controls, including the run-time
            // plate control added to Controls, are disposed through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Don't change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddMultipleSamples));
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode1 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
            Infragistics.Win.UltraWinTabControl.UltraTab SampleInformation = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab SamplePosition = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.SampleInfoTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.sampleInfoPanel = new System.Windows.Forms.Panel();
            this.InjectionGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.cboInjVol = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.label13 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.SampleGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.sampleSuffixGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtSampleStep = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSampleStartValue = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtSampleNumOfDigits = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chkSampleAppendCounter = new System.Windows.Forms.CheckBox();
            this.txtSampleName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.DataFileGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnBrowseDataFile = new System.Windows.Forms.Button();
            this.txtDataFilePath = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.dataFileSuffixGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtDataFileStep = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtDataFileStartValue = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtDataFileNumOfDigits = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.chkDataFileAppendCounter = new System.Windows.Forms.CheckBox();
            this.txtDataFileName = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.DAMethodGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.cboDAMethodName = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.btnBrowseDAMethod = new System.Windows.Forms.Button();
            this.txtDAMethodPath = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.MethodGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cboMethodName = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.btnBrowseMethod = new System.Windows.Forms.Button();
            this.txtMethodPath = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.samplePositionPanel = new System.Windows.Forms.Panel();
            this.chkCurrentConfig = new System.Windows.Forms.CheckBox();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.grbNumberofSamples = new Infragistics.Win.Misc.UltraGroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtNumberofReplicates = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtNumberofSamples = new System.Windows.Forms.TextBox();
            this.grbBlockIncrement = new Infragistics.Win.Misc.UltraGroupBox();
            this.rdoSerpentine = new System.Windows.Forms.RadioButton();
            this.rdoColumnMajor = new System.Windows.Forms.RadioButton();
            this.rdoRowMajor = new System.Windows.Forms.RadioButton();
            this.grbSelectionOrigin = new Infragistics.Win.Misc.UltraGroupBox();
            this.rdoBottomright = new System.Windows.Forms.RadioButton();
            this.rdoBottomLeft = new System.Windows.Forms.RadioButton();
            this.rdoTopright = new System.Windows.Forms.RadioButton();
            this.rdoTopleft = new System.Windows.Forms.RadioButton();
            this.cboPlateTrayType = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblPlateTrayType = new System.Windows.Forms.Label();
            this.lblSelectTrayPlate = new System.Windows.Forms.Label();
            this.trayPlateTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.SampleInfoTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.lblWellplateTray = new System.Windows.Forms.Label();
            this.lblNoPlateConfigured = new System.Windows.Forms.Label();
            this.SampleInfoTabPage.SuspendLayout();
            this.sampleInfoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InjectionGroupBox)).BeginInit();
            this.InjectionGroupBox.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboInjVol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SampleGroupBox)).BeginInit();
            this.SampleGroupBox.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sampleSuffixGroupBox)).BeginInit();
            this.sampleSuffixGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataFileGroupBox)).BeginInit();
            this.DataFileGroupBox.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataFileSuffixGroupBox)).BeginInit();
            this.dataFileSuffixGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DAMethodGroupBox)).BeginInit();
            this.DAMethodGroupBox.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboDAMethodName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MethodGroupBox)).BeginInit();
            this.MethodGroupBox.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboMethodName)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.samplePositionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grbNumberofSamples)).BeginInit();
            this.grbNumberofSamples.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grbBlockIncrement)).BeginInit();
            this.grbBlockIncrement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grbSelectionOrigin)).BeginInit();
            this.grbSelectionOrigin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboPlateTrayType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trayPlateTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SampleInfoTabControl)).BeginInit();
            this.SampleInfoTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // SampleInfoTabPage
            // 
            this.SampleInfoTabPage.Controls.Add(this.sampleInfoPanel);
            resources.ApplyResources(this.SampleInfoTabPage, "SampleInfoTabPage");
            this.SampleInfoTabPage.Name = "SampleInfoTabPage";
            // 
            // sampleInfoPanel
            // 
            this.sampleInfoPanel.Controls.Add(this.InjectionGroupBox);
            this.sampleInfoPanel.Controls.Add(this.SampleGroupBox);
            this.sampleInfoPanel.Controls.Add(this.DataFileGroupBox);
            this.sampleInfoPanel.Controls.Add(this.DAMethodGroupBox);
            this.sampleInfoPanel.Controls.Add(this.MethodGroupBox);
            resources.ApplyResources(this.sampleInfoPanel, "sampleInfoPanel");
            this.sampleInfoPanel.Name = "sampleInfoPanel";
            // 
            // InjectionGroupBox
            // 
            this.InjectionGroupBox.Controls.Add(this.panel5);
            resources.ApplyResources(this.InjectionGroupBox, "InjectionGroupBox");
            this.InjectionGroupBox.Name = "InjectionGroupBox";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.cboInjVol);
            this.panel5.Controls.Add(this.label13);
            this.panel5.Controls.Add(this.label15);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // cboInjVol
            // 
            this.cboInjVol.AutoComplete = true;
            valueListItem1.DataValue = "As Method";
            this.cboInjVol.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1});
            resources.ApplyResources(this.cboInjVol, "cboInjVol");
            this.cboInjVol.Name = "cboInjVol";
            this.cboInjVol.ValueChanged += new System.EventHandler(this.cboInjVol_ValueChanged);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // SampleGroupBox
            // 
            this.SampleGroupBox.Controls.Add(this.panel1);
            resources.ApplyResources(this.SampleGroupBox, "SampleGroupBox");
            this.SampleGroupBox.Name = "SampleGroupBox";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.sampleSuffixGroupBox);
            this.panel1.Controls.Add(this.chkSampleAppendCounter);
            this.panel1.Controls.Add(this.txtSampleName);
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // sampleSuffixGroupBox
            // 
            this.sampleSuffixGroupBox.Controls.Add(this.txtSampleStep);
            this.sampleSuffixGroupBox.Controls.Add(this.label4);
            this.sampleSuffixGroupBox.Controls.Add(this.txtSampleStartValue);
            this.sampleSuffixGroupBox.Controls.Add(this.label3);
            this.sampleSuffixGroupBox.Controls.Add(this.txtSampleNumOfDigits);
            this.sampleSuffixGroupBox.Controls.Add(this.label2);
            resources.ApplyResources(this.sampleSuffixGroupBox, "sampleSuffixGroupBox");
            this.sampleSuffixGroupBox.Name = "sampleSuffixGroupBox";
            // 
            // txtSampleStep
            // 
            resources.ApplyResources(this.txtSampleStep, "txtSampleStep");
            this.txtSampleStep.Name = "txtSampleStep";
            this.txtSampleStep.TextChanged += new System.EventHandler(this.txtNumericTextBox_TextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtSampleStartValue
            // 
            resources.ApplyResources(this.txtSampleStartValue, "txtSampleStartValue");
            this.txtSampleStartValue.Name = "txtSampleStartValue";
            this.txtSampleStartValue.TextChanged += new System.EventHandler(this.txtNumericTextBox_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtSampleNumOfDigits
            // 
            resources.ApplyResources(this.txtSampleNumOfDigits, "txtSampleNumOfDigits");
            this.txtSampleNumOfDigits.Name = "txtSampleNumOfDigits";
            this.txtSampleNumOfDigits.TextChanged += new System.EventHandler(this.txtNumericTextBox_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // chkSampleAppendCounter
            // 
            resources.ApplyResources(this.chkSampleAppendCounter, "chkSampleAppendCounter");
            this.chkSampleAppendCounter.Name = "chkSampleAppendCounter";
            this.chkSampleAppendCounter.UseVisualStyleBackColor = true;
            this.chkSampleAppendCounter.CheckedChanged += new System.EventHandler(this.chkSampleAppendCounter_CheckedChanged);
            // 
            // txtSampleName
            // 
            resources.ApplyResources(this.txtSampleName, "txtSampleName");
            this.txtSampleName.Name = "txtSampleName";
            this.txtSampleName.TextChanged += new System.EventHandler(this.txtSampleName_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // DataFileGroupBox
            // 
            this.DataFileGroupBox.Controls.Add(this.panel2);
            resources.ApplyResources(this.DataFileGroupBox, "DataFileGroupBox");
            this.DataFileGroupBox.Name = "DataFileGroupBox";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnBrowseDataFile);
            this.panel2.Controls.Add(this.txtDataFilePath);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.dataFileSuffixGroupBox);
            this.panel2.Controls.Add(this.chkDataFileAppendCounter);
            this.panel2.Controls.Add(this.txtDataFileName);
            this.panel2.Controls.Add(this.label8);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btnBrowseDataFile
            // 
            resources.ApplyResources(this.btnBrowseDataFile, "btnBrowseDataFile");
            this.btnBrowseDataFile.Name = "btnBrowseDataFile";
            this.btnBrowseDataFile.UseVisualStyleBackColor = true;
            this.btnBrowseDataFile.Click += new System.EventHandler(this.btnBrowseDataFile_Click);
            // 
            // txtDataFilePath
            // 
            resources.ApplyResources(this.txtDataFilePath, "txtDataFilePath");
            this.txtDataFilePath.Name = "txtDataFilePath";
            this.txtDataFilePath.TextChanged += new System.EventHandler(this.txtDataFilePath_TextChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // dataFileSuffixGroupBox
            // 
            this.dataFileSuffixGroupBox.Controls.Add(this.txtDataFileStep);
            this.dataFileSuffixGroupBox.Controls.Add(this.label5);
            this.dataFileSuffixGroupBox.Controls.Add(this.txtDataFileStartValue);
            this.dataFileSuffixGroupBox.Controls.Add(this.label6);
            this.dataFileSuffixGroupBox.Controls.Add(this.txtDataFileNumOfDigits);
            this.dataFileSuffixGroupBox.Controls.Add(this.label7);
            resources.ApplyResources(this.dataFileSuffixGroupBox, "dataFileSuffixGroupBox");
            this.dataFileSuffixGroupBox.Name = "dataFileSuffixGroupBox";
            // 
            // txtDataFileStep
            // 
            resources.ApplyResources(this.txtDataFileStep, "txtDataFileStep");
            this.txtDataFileStep.Name = "txtDataFileStep";
            this.txtDataFileStep.TextChanged += new System.EventHandler(this.txtNumericTextBox_TextChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtDataFileStartValue
            // 
            resources.ApplyResources(this.txtDataFileStartValue, "txtDataFileStartValue");
            this.txtDataFileStartValue.Name = "txtDataFileStartValue";
            this.txtDataFileStartValue.TextChanged += new System.EventHandler(this.txtNumericTextBox_TextChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtDataFileNumOfDigits
            // 
            resources.ApplyResources(this.txtDataFileNumOfDigits, "txtDataFileNumOfDigits");
            this.txtDataFileNumOfDigits.Name = "txtDataFileNumOfDigits";
            this.txtDataFileNumOfDigits.TextChanged += new System.EventHandler(this.txtNumericTextBox_TextChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // chkDataFileAppendCounter
            // 
            resources.ApplyResources(this.chkDataFileAppendCounter, "chkDataFileAppendCounter");
            this.chkDataFileAppendCounter.Name = "chkDataFileAppendCounter";
            this.chkDataFileAppendCounter.UseVisualStyleBackColor = true;
            this.chkDataFileAppendCounter.CheckedChanged += new System.EventHandler(this.chkDataFileAppendCounter_CheckedChanged);
            // 
            // txtDataFileName
            // 
            resources.ApplyResources(this.txtDataFileName, "txtDataFileName");
            this.txtDataFileName.Name = "txtDataFileName";
            this.txtDataFileName.TextChanged += new System.EventHandler(this.txtDataFileName_TextChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // DAMethodGroupBox
            // 
            this.DAMethodGroupBox.Controls.Add(this.panel4);
            resources.ApplyResources(this.DAMethodGroupBox, "DAMethodGroupBox");
            this.DAMethodGroupBox.Name = "DAMethodGroupBox";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.cboDAMethodName);
            this.panel4.Controls.Add(this.btnBrowseDAMethod);
            this.panel4.Controls.Add(this.txtDAMethodPath);
            this.panel4.Controls.Add(this.label11);
            this.panel4.Controls.Add(this.label12);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // cboDAMethodName
            // 
            this.cboDAMethodName.AutoComplete = true;
            this.cboDAMethodName.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem2.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem2, "valueListItem2");
            this.cboDAMethodName.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem2});
            resources.ApplyResources(this.cboDAMethodName, "cboDAMethodName");
            this.cboDAMethodName.Name = "cboDAMethodName";
            this.cboDAMethodName.TextChanged += new System.EventHandler(this.cboDAMethodName_TextChanged);
            // 
            // btnBrowseDAMethod
            // 
            resources.ApplyResources(this.btnBrowseDAMethod, "btnBrowseDAMethod");
            this.btnBrowseDAMethod.Name = "btnBrowseDAMethod";
            this.btnBrowseDAMethod.UseVisualStyleBackColor = true;
            this.btnBrowseDAMethod.Click += new System.EventHandler(this.btnBrowseDAMethod_Click);
            // 
            // txtDAMethodPath
            // 
            resources.ApplyResources(this.txtDAMethodPath, "txtDAMethodPath");
            this.txtDAMethodPath.Name = "txtDAMethodPath";
            this.txtDAMethodPath.TextChanged += new System.EventHandler(this.txtDAMethodPath_TextChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // MethodGroupBox
            // 
            this.MethodGroupBox.Controls.Add(this.panel3);
            resources.ApplyResources(this.MethodGroupBox, "MethodGroupBox");
            this.MethodGroupBox.Name = "MethodGroupBox";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cboMethodName);
            this.panel3.Controls.Add(this.btnBrowseMethod);
            this.panel3.Controls.Add(this.txtMethodPath);
            this.panel3.Controls.Add(this.label10);
            this.panel3.Controls.Add(this.label14);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // cboMethodName
            // 
            this.cboMethodName.AutoComplete = true;
            this.cboMethodName.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            resources.ApplyResources(this.cboMethodName, "cboMethodName");
            this.cboMethodName.Name = "cboMethodName";
            this.cboMethodName.TextChanged += new System.EventHandler(this.cboMethodName_TextChanged);
            // 
            // btnBrowseMethod
            // 
            resources.ApplyResources(this.btnBrowseMethod, "btnBrowseMethod");
            this.btnBrowseMethod.Name = "btnBrowseMethod";
            this.btnBrowseMethod.UseVisualStyleBackColor = true;
            this.btnBrowseMethod.Click += new System.EventHandler(this.btnBrowseMethod_Click);
            // 
            // txtMethodPath
            // 
            resources.ApplyResources(this.txtMethodPath, "txtMethodPath");
            this.txtMethodPath.Name = "txtMethodPath";
            this.txtMethodPath.TextChanged += new System.EventHandler(this.txtMethodPath_TextChanged);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.samplePositionPanel);
            resources.ApplyResources(this.ultraTabPageControl2, "ultraTabPageControl2");
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            // 
            // samplePositionPanel
            // 
            this.samplePositionPanel.Controls.Add(this.chkCurrentConfig);
            this.samplePositionPanel.Controls.Add(this.ultraGroupBox1);
            resources.ApplyResources(this.samplePositionPanel, "samplePositionPanel");
            this.samplePositionPanel.Name = "samplePositionPanel";
            // 
            // chkCurrentConfig
            // 
            resources.ApplyResources(this.chkCurrentConfig, "chkCurrentConfig");
            this.chkCurrentConfig.Name = "chkCurrentConfig";
            this.chkCurrentConfig.UseVisualStyleBackColor = true;
            this.chkCurrentConfig.CheckedChanged += new System.EventHandler(this.chkCurrentConfig_CheckedChanged);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.panel6);
            resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.grbNumberofSamples);
            this.panel6.Controls.Add(this.grbBlockIncrement);
            this.panel6.Controls.Add(this.grbSelectionOrigin);
            this.panel6.Controls.Add(this.cboPlateTrayType);
            this.panel6.Controls.Add(this.lblPlateTrayType);
            this.panel6.Controls.Add(this.lblSelectTrayPlate);
            this.panel6.Controls.Add(this.trayPlateTree);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // grbNumberofSamples
            // 
            this.grbNumberofSamples.Controls.Add(this.label17);
            this.grbNumberofSamples.Controls.Add(this.txtNumberofReplicates);
            this.grbNumberofSamples.Controls.Add(this.label16);
            this.grbNumberofSamples.Controls.Add(this.txtNumberofSamples);
            resources.ApplyResources(this.grbNumberofSamples, "grbNumberofSamples");
            this.grbNumberofSamples.Name = "grbNumberofSamples";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // txtNumberofReplicates
            // 
            resources.ApplyResources(this.txtNumberofReplicates, "txtNumberofReplicates");
            this.txtNumberofReplicates.Name = "txtNumberofReplicates";
            this.txtNumberofReplicates.TextChanged += new System.EventHandler(this.txtNumericTextBox_TextChanged);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // txtNumberofSamples
            // 
            resources.ApplyResources(this.txtNumberofSamples, "txtNumberofSamples");
            this.txtNumberofSamples.Name = "txtNumberofSamples";
            // 
            // grbBlockIncrement
            // 
            this.grbBlockIncrement.Controls.Add(this.rdoSerpentine);
            this.grbBlockIncrement.Controls.Add(this.rdoColumnMajor);
            this.grbBlockIncrement.Controls.Add(this.rdoRowMajor);
            resources.ApplyResources(this.grbBlockIncrement, "grbBlockIncrement");
            this.grbBlockIncrement.Name = "grbBlockIncrement";
            // 
            // rdoSerpentine
            // 
            resources.ApplyResources(this.rdoSerpentine, "rdoSerpentine");
            this.rdoSerpentine.Name = "rdoSerpentine";
            this.rdoSerpentine.TabStop = true;
            this.rdoSerpentine.UseVisualStyleBackColor = true;
            this.rdoSerpentine.Click += new System.EventHandler(this.rdoSerpentine_Click);
            // 
            // rdoColumnMajor
            // 
            resources.ApplyResources(this.rdoColumnMajor, "rdoColumnMajor");
            this.rdoColumnMajor.Name = "rdoColumnMajor";
            this.rdoColumnMajor.TabStop = true;
            this.rdoColumnMajor.UseVisualStyleBackColor = true;
            this.rdoColumnMajor.Click += new System.EventHandler(this.rdoColumnMajor_Click);
            // 
            // rdoRowMajor
            // 
            resources.ApplyResources(this.rdoRowMajor, "rdoRowMajor");
            this.rdoRowMajor.Name = "rdoRowMajor";
            this.rdoRowMajor.TabStop = true;
            this.rdoRowMajor.UseVisualStyleBackColor = true;
            this.rdoRowMajor.Click += new System.EventHandler(this.rdoRowMajor_Click);
            // 
            // grbSelectionOrigin
            // 
            this.grbSelectionOrigin.Controls.Add(this.rdoBottomright);
            this.grbSelectionOrigin.Controls.Add(this.rdoBottomLeft);
            this.grbSelectionOrigin.Controls.Add(this.rdoTopright);
            this.grbSelectionOrigin.Controls.Add(this.rdoTopleft);
            resources.ApplyResources(this.grbSelectionOrigin, "grbSelectionOrigin");
            this.grbSelectionOrigin.Name = "grbSelectionOrigin";
            // 
            // rdoBottomright
            // 
            resources.ApplyResources(this.rdoBottomright, "rdoBottomright");
            this.rdoBottomright.Name = "rdoBottomright";
            this.rdoBottomright.TabStop = true;
            this.rdoBottomright.UseVisualStyleBackColor = true;
            this.rdoBottomright.Click += new System.EventHandler(this.rdoBottomright_Click);
            // 
            // rdoBottomLeft
            // 
            resources.ApplyResources(this.rdoBottomLeft, "rdoBottomLeft");
            this.rdoBottomLeft.Name = "rdoBottomLeft";
            this.rdoBottomLeft.TabStop = true;
            this.rdoBottomLeft.UseVisualStyleBackColor = true;
            this.rdoBottomLeft.Click += new System.EventHandler(this.rdoBottomLeft_Click);
            // 
            // rdoTopright
            // 
            resources.ApplyResources(this.rdoTopright, "rdoTopright");
            this.rdoTopright.Name = "rdoTopright";
            this.rdoTopright.TabStop = true;
            this.rdoTopright.UseVisualStyleBackColor = true;
            this.rdoTopright.Click += new System.EventHandler(this.rdoTopright_Click);
            // 
            // rdoTopleft
            // 
            resources.ApplyResources(this.rdoTopleft, "rdoTopleft");
            this.rdoTopleft.Name = "rdoTopleft";
            this.rdoTopleft.TabStop = true;
            this.rdoTopleft.UseVisualStyleBackColor = true;
            this.rdoTopleft.Click += new System.EventHandler(this.rdoTopleft_Click);
            // 
            // cboPlateTrayType
            // 
            this.cboPlateTrayType.AutoComplete = true;
            this.cboPlateTrayType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            resources.ApplyResources(this.cboPlateTrayType, "cboPlateTrayType");
            this.cboPlateTrayType.Name = "cboPlateTrayType";
            this.cboPlateTrayType.ValueChanged += new System.EventHandler(this.cboPlateTrayType_ValueChanged);
            // 
            // lblPlateTrayType
            // 
            resources.ApplyResources(this.lblPlateTrayType, "lblPlateTrayType");
            this.lblPlateTrayType.Name = "lblPlateTrayType";
            // 
            // lblSelectTrayPlate
            // 
            resources.ApplyResources(this.lblSelectTrayPlate, "lblSelectTrayPlate");
            this.lblSelectTrayPlate.Name = "lblSelectTrayPlate";
            // 
            // trayPlateTree
            // 
            this.trayPlateTree.HideSelection = false;
            this.trayPlateTree.ImageTransparentColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.trayPlateTree, "trayPlateTree");
            this.trayPlateTree.Name = "trayPlateTree";
            this.trayPlateTree.NodeConnectorColor = System.Drawing.SystemColors.ControlDark;
            ultraTreeNode1.Key = "SelectTray";
            resources.ApplyResources(ultraTreeNode1, "ultraTreeNode1");
            this.trayPlateTree.Nodes.AddRange(new Infragistics.Win.UltraWinTree.UltraTreeNode[] {
            ultraTreeNode1});
            this.trayPlateTree.ShowRootLines = false;
            this.trayPlateTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.trayPlateTree_AfterSelect);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // SampleInfoTabControl
            // 
            this.SampleInfoTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.SampleInfoTabControl.Controls.Add(this.SampleInfoTabPage);
            this.SampleInfoTabControl.Controls.Add(this.ultraTabPageControl2);
            resources.ApplyResources(this.SampleInfoTabControl, "SampleInfoTabControl");
            this.SampleInfoTabControl.Name = "SampleInfoTabControl";
            this.SampleInfoTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            SampleInformation.Key = "SampleInformation";
            SampleInformation.TabPage = this.SampleInfoTabPage;
            resources.ApplyResources(SampleInformation, "ultraTab1");
            SamplePosition.Key = "SamplePosition";
            SamplePosition.TabPage = this.ultraTabPageControl2;
            resources.ApplyResources(SamplePosition, "ultraTab2");
            this.SampleInfoTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            SampleInformation,
            SamplePosition});
            this.SampleInfoTabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.SampleInfoTabControl_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            // 
            // lblWellplateTray
            // 
            resources.ApplyResources(this.lblWellplateTray, "lblWellplateTray");
            this.lblWellplateTray.ForeColor = System.Drawing.Color.Red;
            this.lblWellplateTray.Name = "lblWellplateTray";
            // 
            // lblNoPlateConfigured
            // 
            resources.ApplyResources(this.lblNoPlateConfigured, "lblNoPlateConfigured");
            this.lblNoPlateConfigured.Name = "lblNoPlateConfigured";
            // 
            // AddMultipleSamples
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.SampleInfoTabControl);
            this.Controls.Add(this.lblWellplateTray);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblNoPlateConfigured);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddMultipleSamples";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.AddMultipleSamples_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AddMultipleSamples_Paint);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddMultipleSamples_FormClosing);
            this.SampleInfoTabPage.ResumeLayout(false);
            this.sampleInfoPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InjectionGroupBox)).EndInit();
            this.InjectionGroupBox.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboInjVol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SampleGroupBox)).EndInit();
            this.SampleGroupBox.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sampleSuffixGroupBox)).EndInit();
            this.sampleSuffixGroupBox.ResumeLayout(false);
            this.sampleSuffixGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataFileGroupBox)).EndInit();
            this.DataFileGroupBox.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataFileSuffixGroupBox)).EndInit();
            this.dataFileSuffixGroupBox.ResumeLayout(false);
            this.dataFileSuffixGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DAMethodGroupBox)).EndInit();
            this.DAMethodGroupBox.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboDAMethodName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MethodGroupBox)).EndInit();
            this.MethodGroupBox.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboMethodName)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.samplePositionPanel.ResumeLayout(false);
            this.samplePositionPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grbNumberofSamples)).EndInit();
            this.grbNumberofSamples.ResumeLayout(false);
            this.grbNumberofSamples.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grbBlockIncrement)).EndInit();
            this.grbBlockIncrement.ResumeLayout(false);
            this.grbBlockIncrement.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grbSelectionOrigin)).EndInit();
            this.grbSelectionOrigin.ResumeLayout(false);
            this.grbSelectionOrigin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboPlateTrayType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trayPlateTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SampleInfoTabControl)).EndInit();
            this.SampleInfoTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

}
