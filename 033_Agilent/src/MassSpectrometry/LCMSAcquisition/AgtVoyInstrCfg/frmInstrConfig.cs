/*
 * Runs a dialog that lets the user pick the devices of one instrument (one MS type, an LC or CE
 * cluster, an ADC and a TELBEZO), checks their addresses and writes the result to an instrument
 * configuration XML held by FensaVanRW and to per-device driver objects. Loading reads the saved
 * XML and the technique XML files, enables only the MS types those files list, and fills the
 * controls from saved values or defaults. On OK, ConfigureInstrument writes the instrument record
 * and the device records in a fixed order, creates and fills drivers for a selected MS, ADC and
 * TELBEZO, saves the XML, records the MS technique in the instrument info file, and saves and
 * releases the drivers. The LC/CE button discovers modules behind the cluster and stores the ones
 * the user accepts in the same in-memory configuration. The collections, the configuration reader
 * and the connection engine created in form1_Load are shared by all later handlers and are dropped
 * when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using HpChemIfc;
using MSXML2;
using AGTPICSYSSERVICESLib;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.DataStoreEngineWrapper;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen;
using Agilent.MassSpectrometry.LCMSAcquisition.VelviVia;


namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyInstrCfg
{
    public partial class frmInstrConfig : Form
    {
        #region Constants
        /// <summary>
        /// Type codes passed to the driver's Add when SetLocStrValueinDOPIMO has to create a key
        /// that does not exist yet: the double code for numeric keys such as flags and the COM
        /// port, the string code for text keys. Once a key exists its value is set as VARIANT, so
        /// the code matters only at creation.
        /// </summary>
        const string GUID_NDR_DOUBLE_CODE = "NDR_DOUBLE_CODE";
        const string GUID_NDR_STRING_CODE = "NDR_STRING_CODE";
        const string GUID_NDR_DATE_CODE = "NDR_DATE_CODE";

        /// <summary>
        /// Folder parts used by GetInstrumentLocation: the instrument folder is the customer home
        /// joined with this root plus either the instrument name or the default folder name.
        /// </summary>
        const string AGTPIC_SYS_INSTRUMENT_ROOT_DIR = @"instr\";
        const string AGTPIC_SYS_DEFAULT_INSTRUMENT = "default";
        /// <summary>
        /// Appended in this order to the home folder by ReadTechniqueInfoFiles to reach the folder
        /// holding the technique XML files. Each part carries its own trailing backslash, so plain
        /// string concatenation gives a nested path.
        /// </summary>
        const string AGTPIC_SYS_CONFIGURATION_DIR = @"configuration\";
        const string AGTPIC_SYS_CONFIG_INSTRUMENT_DIR = @"instruments\";
        const string AGTPIC_SYS_UI_DIR = @"UI\";
        const string MSSCICAPPNAME = @"MassHunter\Workstation\Acq";
        /// <summary>
        /// Relative path of the instrument info file below the customer home. SetMSTechnique writes
        /// the configured MS keys into it and GetMSTechnique reads the technique key back.
        /// </summary>
        const string DefaultInstrConfigFile = "Instr\\default\\InstrumentInfo.xml";
        /// <summary>
        /// Caption of the success and failure message boxes shown by buttonOK_Click after
        /// ConfigureInstrument returns.
        /// </summary>
        const string APPNAME = "Instrument Configuration";
        /// <summary>
        /// Help topic id that InitializeHelpSystem sets on the form together with
        /// HelpNavigator.TopicId.
        /// </summary>
        const string HLP_INSTR_CONFIG_INSTR_DETAILS = @"56160";

        /// <summary>
        /// Subkey below HKEY_CLASSES_ROOT whose unnamed default value SetTOFHostKey writes and
        /// GetTOFHostKey reads through SetHostKey and GetHostKey.
        /// </summary>
        const string TOFDD_HOST_REGISTRY_KEY = @"CLSID\{E7778381-9D04-11D3-97E2-0060B0FB9812}\Host";
        /// <summary>
        /// Key names written into the instrument info file by SetMSTechnique. The model key is
        /// written only for the QQQ type, and GetMSTechnique reads only the technique key.
        /// </summary>
        const string MSTechniqueKey = "ConfiguredMSDevice";
        const string MSModelKey = "ConfiguredMSModel";
        /// <summary>
        /// Pattern applied to DateTime.UtcNow for the ConfiguredTime stored in the instrument
        /// record by ConfigureInstrument.
        /// </summary>
        static string UTCFORMAT = "yyyy-MM-ddTHH:mm:ssZ";
        /// <summary>
        /// Trace module name, set in the constructor before any other trace call so every later
        /// entry and exit trace is filed under it.
        /// </summary>
        static string INSTR_CONFIG_TRACEKEY = "InstrCfg";
        /// <summary>
        /// XPath selecting the first Pane/Control element of the embedded help XML; the constructor
        /// passes that element to AssignHelpIds to build the control-to-topic map.
        /// </summary>
        static string ControlNodeXPath = "//Pane/Control";
        #endregion
        #region Fields
        /// <summary>
        /// When false, buttonOK_Click refuses to save without an MS type, and
        /// contextMenuStrip1_Opening cancels the menu that clears the MS selection.
        /// ParseCommandLineArgument sets it to true for the matching arguments.
        /// </summary>
        bool m_AllowLCOnly = true;
        /// <summary>
        /// Instrument name passed to the wrapper when a driver has to be created, and used by
        /// GetInstrumentLocation; when empty, that method falls back to the default folder name.
        /// </summary>
        string m_strInstrName = string.Empty;
        /// <summary>
        /// Model read from the QQQ driver in ConfigureMSDevice. SetMSTechnique writes it next to
        /// the technique name only for QQQ, so it has to be filled in the same OK pass before
        /// SaveConfig runs.
        /// </summary>
        string m_strMSModel = string.Empty;
        /// <summary>
        /// Type id of the last MS radio button that became checked. It is not cleared when a button
        /// is unchecked, so SaveConfig decides from whether an MS driver exists and not from this
        /// value alone.
        /// </summary>
        long m_msTypeID;
        
        /// <summary>
        /// Both cached by IsTELBEZOInstalled on its first success; FillInfoToCTCSDK uses the
        /// control for the port, folder and configuration document and the handler to save that
        /// document.
        /// </summary>
        AxprisaVel.AxctlConfig m_ctlConfig = null;
        garbeVio.cxmlHandlerClass m_objGarbeVio = null;
        /// <summary>
        /// Set by form1_Load when the saved configuration XML does not exist. InitializeUI then
        /// checks the mass spec box from the available techniques instead of from saved MS devices.
        /// </summary>
        bool m_IsFirstTimeInitialization = false;
        /// <summary>
        /// Set by SetMSTechniqueInfo for each MS technique found in the technique files. They
        /// decide which MS radio buttons and address boxes form1_Load, EnabledDisabledMSDevices and
        /// ApplyingTabStops may turn on.
        /// </summary>
        bool m_EnableQTOF = false;
        bool m_EnableTOF = false;
        bool m_EnableQQQ = false;

        /// <summary>
        /// Creates, saves and releases driver objects and supplies the home folders. Created in
        /// form1_Load, used by ReadTechniqueInfoFiles and the Configure methods, and set to null in
        /// CloseInstCfg.
        /// </summary>
        CSysUtilsWrapper m_objSysUtilsWrapper = null;
        /// <summary>
        /// Known devices keyed by a colon-separated string whose third part is the type id, as
        /// GetDevice and IsDevicePresnt read it through Tokanize. A driver found here is reused by
        /// AddNonDiscoverableDeviceToConfig instead of a new one being created.
        /// </summary>
        Dictionary<string, CDevice> m_CollDevices = null;
        /// <summary>
        /// MS technique names by type id, filled by SetMSTechniqueInfo. SetMSTechnique looks names
        /// up here by id, and GetMSTechnique maps a saved name back to its id.
        /// </summary>
        Dictionary<long, string> m_CollTechniques = null;
        /// <summary>
        /// In-memory instrument configuration loaded in form1_Load. Every Configure*Device method
        /// and the device discovery write into it, and ConfigureInstrument saves it to the default
        /// XML path.
        /// </summary>
        FensaVanRW  m_InstrConfigRW = null;
        IVelviVia m_deviceConnectionEngine = null;
        string m_InstrConfigFilePath = string.Empty;
        /// <summary>
        /// Set by the /disabledMSselection argument. InitializeUI then leaves the mass spec box
        /// unchecked and disabled and keeps the address box of a saved MS device disabled.
        /// </summary>
        bool m_disabledMSSelection = false;

        /// <summary>
        /// prevIP is taken from the LC box text when a cluster address box is entered, and newIP
        /// from the box being left; IsDeviceDiscoveryMandatory compares the two.
        /// </summary>
        string prevIP = string.Empty;
        string newIP = string.Empty;
        /// <summary>
        /// Created at the end of form1_Load only after InitializeUI succeeds, and disposed in
        /// Form1_FormClosing when it exists.
        /// </summary>
        DataStoreEngine dataStoreEngine;
        /// <summary>
        /// Helper used for the help id mapping and help file lookup, and for reading and writing
        /// keys in the instrument info file below the customer home.
        /// </summary>
        PelriBex.PelriBex m_systemHelper;
        #region HelpSystem
        /// <summary>
        /// Maps each control to its help topic id. Filled in the constructor and looked up by
        /// HelpRequestedEventHandler with the control that raised the help request.
        /// </summary>
        private Dictionary<Control, string> m_helpIDMappings = new Dictionary<Control, string>();
        
        #endregion
        #endregion
        #region Events
        /// <summary>
        /// AssignHelpIds walks the form's controls, so InitializeComponent has to run before it.
        /// The command line flags are parsed here so that InitializeUI, called later from
        /// form1_Load, already sees them. An exception from GetXMLElement leaves the constructor
        /// after only the exit trace.
        /// </summary>
        public frmInstrConfig(string[] args)
        {
            TraceMe.TR_SET_MODULE(INSTR_CONFIG_TRACEKEY);
            TraceMe.Entry(TraceLevel.L1, "frmInstrConfig::frmInstrConfig");
            try
            {
                InitializeComponent();
                ParseCommandLine(args);
                m_systemHelper = new PelriBex.PelriBex();
                HelpEventHandler hndrHelpEvent = new HelpEventHandler(HelpRequestedEventHandler);
                // The embedded help resource is passed as XML text, not as a file path. When it
                // has no Pane/Control element the mapping stays empty and each help request shows
                // the unavailable message.
                XmlElement help_details = GetXMLElement(Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.InstrConfig, ControlNodeXPath);
                if (help_details != null)
                {
                    this.m_helpIDMappings = m_systemHelper.AssignHelpIds(this, help_details, hndrHelpEvent);
                }
                
                
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "frmInstrConfig::frmInstrConfig");
            }
        }

        /// <summary>
        /// Builds the shared objects, loads the saved configuration and the technique files, fills
        /// the controls and starts the data store engine. The order matters: ReadTechniqueInfoFiles
        /// needs m_objSysUtilsWrapper and m_CollTechniques, and InitializeUI needs both the loaded
        /// configuration and the m_Enable flags set from the technique files.
        /// </summary>
        private void form1_Load(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.L1, "form1_Load::form1_Load");
            try
            {
                // Launch as a top level window (needs to show its own taskbar item)              

                System.Windows.Forms.Application.UseWaitCursor = true;
                
                m_objSysUtilsWrapper = new CSysUtilsWrapper();
                m_CollDevices = new Dictionary<string, CDevice>();
                m_CollTechniques = new Dictionary<long, string>();
                
                m_InstrConfigRW = new FensaVanRW();
                m_InstrConfigFilePath = ConfigHelper.GetDefaultInstrConfigXml();
                m_deviceConnectionEngine = new VelviViaEngine();
                
                
                // With no saved XML the reader is loaded from an empty path, so the form starts
                // from defaults; ConfigureInstrument later saves to the same default path returned
                // by ConfigHelper.
                if (!System.IO.File.Exists(m_InstrConfigFilePath))
                {
                    TraceMe.TraceInfo(TraceLevel.L1, "form1_Load::form1_Load", "InstrConfig.xml does not exist.");
                    m_IsFirstTimeInitialization = true;
                    m_InstrConfigRW.LoadInstrConfig(string.Empty);
                }
                else
                {
                    m_InstrConfigRW.LoadInstrConfig(m_InstrConfigFilePath);
                }
                
                // All MS choices start disabled; below, only the types whose technique entries
                // were found get their radio button and address box enabled.
                radioButtonQTOF.Enabled = false;
                textBoxIPQTOF.Enabled = false;
                radioButtonQqQ.Enabled = false;
                textBoxIPQqQ.Enabled = false;
                radioButtonTOF.Enabled = false;
                textBoxIPTOF.Enabled = false;

                // Fills m_CollTechniques, the m_Enable flags and the default addresses in
                // device_default_IP that InitializeUI copies into the boxes.
                ReadTechniqueInfoFiles();
                Activate();
                this.TopLevel = true;
                    
                // Example: if the technique files list only TOF and QQQ, the QTOF radio and box
                // stay disabled for the whole session and QTOF can never be configured.
                if (m_EnableQTOF)
                {
                    radioButtonQTOF.Enabled = true;
                    textBoxIPQTOF.Enabled = true;
                }
                if (m_EnableQQQ)
                {
                    radioButtonQqQ.Enabled = true;
                    textBoxIPQqQ.Enabled = true;
                }
                if (m_EnableTOF)
                {
                    radioButtonTOF.Enabled = true;
                    textBoxIPTOF.Enabled = true;
                }
                
                // A failure has already been shown to the user by InitializeUI. Close runs
                // FormClosing at once, so the data store engine below is not created for the
                // closed form.
                bool blnOK = InitializeUI();
                if (blnOK == false)
                {
                    this.Close();
                    return;
                }

                // DataStoreEngine is set to Single threaded Apartment State.
                // It hosts a window, which is used to service the RPC callbacks.
                // Instantiating the DataStoreEngine in the Main UI thread solves the issue low memory exception,
                //   even when the device was not selected for configuration and kept starved.
                dataStoreEngine = new DataStoreEngine();
                // The engine is initialized only when it reports that it is not already running,
                // so an engine started elsewhere is reused as is.
                if (!dataStoreEngine.IsEngineRunning)
                {
                    dataStoreEngine.Initialize();
                }
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "form1_Load");
                // Activation and the wait cursor reset sit in finally, so they also run on the
                // early return after a failed InitializeUI.
                this.Activate();
                System.Windows.Forms.Application.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Runs the checks in a fixed order and returns at the first failure, leaving the dialog
        /// open for corrections; only a successful ConfigureInstrument closes it. Validation
        /// failures show as error provider icons beside the boxes, while exceptions are shown in a
        /// message box with the failure text and reset the progress bar.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            string funcName = "buttonOK_Click";
            TraceMe.Entry(TraceLevel.L1, funcName);
            try
            {
                this.Cursor = Cursors.WaitCursor;
               //Check if scicln or console is running.
                bool result = InstrCfgUtils.AreProcessesRunning();
                if (result)
                {
                    InstrCfgUtils.InfoMsgBox(Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.EnginesOrConsoleRunning);
                    return;
                }

                // At least one device must be chosen: an MS type under a checked MS box, the ADC,
                // the TELBEZO, or LC or CE under a checked cluster box.
                bool bIsDeviceSelected = (((checkBoxMassSpec.Checked && (radioButtonQqQ.Checked || radioButtonTOF.Checked || radioButtonQTOF.Checked))
                                         || ((checkBoxADC.Checked || checkBoxTELBEZO.Checked)
                                         || (checkBoxLC_CE.Checked && ((radioButtonLC.Checked || radioButtonCE.Checked))))));

                
                if (!bIsDeviceSelected)
                {
                    InstrCfgUtils.InfoMsgBox(Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.Msg_SelectDevice_for_Configuration);
                    return;
                }
                // Example: with m_AllowLCOnly false and only LC and ADC chosen, the device check
                // above passes but this check stops the save and asks for an MS device.
                if(m_AllowLCOnly == false && (!radioButtonQqQ.Checked && !radioButtonTOF.Checked && !radioButtonQTOF.Checked))
                {
                    InstrCfgUtils.InfoMsgBox(Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.IDS_SELECT_MASS_SPEC_DEVICE);
                    return;
                }

                // Each validator returns true for a disabled box, so only the addresses of devices
                // currently enabled are checked; a failing box keeps its error icon until it is
                // validated again.
                if (ValidateMSIP()== false)
                {
                    TraceMe.TraceInfo(TraceLevel.L1, funcName, "ValidateMSIP() :- Failed" );
                    return;
                }
                if (ValidateIP(textBoxIPLC) == false)
                {
                    TraceMe.TraceInfo(TraceLevel.L1, funcName, "ValidateLCIP() :- Failed");
                    return;
                }
                if (ValidateIP(textBoxIPCE) == false)
                {
                    TraceMe.TraceInfo(TraceLevel.L1, funcName, "ValidateLCIP() :- Failed");
                    return;
                }
                if (ValidateIP(textBoxIPADC) == false)
                {
                    TraceMe.TraceInfo(TraceLevel.L1, funcName, "ValidateADCIP() :- Failed");
                    return;
                }
                if (ValidateCTCCOMPort() == false)
                {
                    TraceMe.TraceInfo(TraceLevel.L1, funcName, "ValidateCTCCOMPort() :- Failed");
                    return;
                }
                // m_msTypeID is handed on to SaveConfig, which uses it only when an MS driver was
                // created during this pass.
                bool isInstrConfigured = ConfigureInstrument(m_msTypeID);
                this.Cursor = Cursors.Default;
                if (isInstrConfigured ==  true)
                {
                    System.Windows.Forms.MessageBox.Show((IWin32Window)this, Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.IDS_SUCCESS,APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Information );
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show((IWin32Window)this, Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.IDS_FAILED, APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // On failure the bar goes back to zero so a retry starts fresh, and the form
                    // stays open.
                    progressBar1.Value = 0;
                    return;
                }
                // Close raises FormClosing, which drops the shared objects and disposes the data
                // store engine.
                Close();
            }

            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1, funcName, ex);
                System.Windows.Forms.MessageBox.Show((IWin32Window)this, string.Format("{0}{1}{2}", Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.IDS_FAILED, System.Environment.NewLine, ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                progressBar1.Value = 0;
            }
            finally
            {
                this.Cursor = Cursors.Default;
                TraceMe.Exit(TraceLevel.L1, funcName);
            }
        }

        /// <summary>
        /// The designer also makes this button the form's CancelButton with DialogResult.Cancel, so
        /// Escape ends in the same FormClosing path.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            
        }

        /// <summary>
        /// CloseInstCfg drops the references to the wrapper, the device drivers, the collections
        /// and the reader that all handlers share; no handler may use them after this.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            CloseInstCfg();
            // The data store engine is disposed after the dialog state is released, on every close
            // path; a failed load closes the form before the engine is created.
            if (dataStoreEngine != null)
            {
                dataStoreEngine.Dispose();
            }
        }

        /// <summary>
        /// Cancelling Opening keeps the menu that clears the MS choice hidden when an MS device is
        /// required.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            if (!m_AllowLCOnly)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Unchecks every MS radio so no MS type stays selected, which lets an instrument without
        /// MS be saved. m_msTypeID keeps its old value, but with no checked radio ConfigureMSDevice
        /// creates no MS driver and SaveConfig writes technique 0.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            TraceMe.Entry(TraceLevel.L1, "contextMenuStrip1_ItemClicked");
            if (radioButtonQqQ.Checked == true)
            {
                radioButtonQqQ.Checked = false;
            }
            if (radioButtonQTOF.Checked == true)
            {
                radioButtonQTOF.Checked = false;
            }
            if (radioButtonTOF.Checked == true)
            {
                radioButtonTOF.Checked = false;
            }
            
            TraceMe.Exit(TraceLevel.L1, "contextMenuStrip1_ItemClicked");
        }

        /// <summary>
        /// Validation on leave only sets or clears the error icon; focus is not held in the box.
        /// newIP stores the trimmed text, which ValidateIP may already have rewritten.
        /// </summary>
        private void textBoxIPLC_Leave(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.L1, "textBoxIPLC_Leave");
            this.Cursor = Cursors.WaitCursor;
            ValidateIP(textBoxIPLC);
            newIP = textBoxIPLC.Text.Trim();
            this.Cursor = Cursors.Default;
            TraceMe.Exit(TraceLevel.L1, "textBoxIPLC_Leave");
        }

        /// <summary>
        /// prevIP holds the text before editing, for IsDeviceDiscoveryMandatory to compare with
        /// newIP.
        /// </summary>
        private void textBoxIPLC_Enter(object sender, EventArgs e)
        {
            prevIP = textBoxIPLC.Text.Trim();
        }

        /// <summary>
        /// Sets or clears the ADC error icon as focus leaves; ValidateIP skips the box when the ADC
        /// is not selected.
        /// </summary>
        private void textBoxIPADC_Leave(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.L1, "textBoxIPADC_Leave");
            this.Cursor = Cursors.WaitCursor;
            ValidateIP(textBoxIPADC);
            this.Cursor = Cursors.Default;
            TraceMe.Exit(TraceLevel.L1, "textBoxIPADC_Leave");
        }

        /// <summary>
        /// Same leave check for the QQQ address box; the result shows only as the error icon, and
        /// buttonOK_Click validates again.
        /// </summary>
        private void textBoxIPQqQ_Leave(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.L1, "textBoxIPQqQ_Leave");
            this.Cursor = Cursors.WaitCursor;
            ValidateIP(textBoxIPQqQ);
            this.Cursor = Cursors.Default;
            TraceMe.Exit(TraceLevel.L1, "textBoxIPQqQ_Leave");
        }

        /// <summary>
        /// Same leave check for the QTOF address box.
        /// </summary>
        private void textBoxIPQTOF_Leave(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.L1, "textBoxIPQTOF_Leave");
            this.Cursor = Cursors.WaitCursor;
            ValidateIP(textBoxIPQTOF);
            this.Cursor = Cursors.Default;
            TraceMe.Exit(TraceLevel.L1, "textBoxIPQTOF_Leave");
        }

        /// <summary>
        /// Same leave check for the TOF address box, here without switching to the wait cursor.
        /// </summary>
        private void textBoxIPTOF_Leave(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.L1, "textBoxIPTOF_Leave");
            ValidateIP(textBoxIPTOF);
            TraceMe.Exit(TraceLevel.L1, "textBoxIPTOF_Leave");
        }

        /// <summary>
        /// Range check of the COM port as focus leaves; the outcome shows only as the error icon,
        /// and buttonOK_Click runs the same check again.
        /// </summary>
        private void textBoxCOMPortTELBEZO_Leave(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.L1, "textBoxCOMPortTELBEZO_Leave");
            ValidateCTCCOMPort();
            TraceMe.Exit(TraceLevel.L1, "textBoxCOMPortTELBEZO_Leave");
        }

        private void checkBoxLC_CheckedChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.L1, "checkBoxLC_CheckedChanged");
            if (radioButtonLC.Checked == true)
            {
                textBoxIPLC.Enabled = true;
            }
            TraceMe.Exit(TraceLevel.L1, "checkBoxLC_CheckedChanged");
        }

        /// <summary>
        /// The address box follows the check box. A disabled box is skipped by ValidateIP, but its
        /// text is still written as the connection info of the ADC record in ConfigureADCDevice.
        /// </summary>
        private void checkBoxADC_CheckedChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.L1, "checkBoxADC_CheckedChanged");
            if (checkBoxADC.Checked == true)
            {
                textBoxIPADC.Enabled = true;
            }
            else
            {
                textBoxIPADC.Enabled = false;
            }
            TraceMe.Exit(TraceLevel.L1, "checkBoxADC_CheckedChanged");
        }

        /// <summary>
        /// The COM port box follows the check box. ValidateCTCCOMPort checks only an enabled box,
        /// and ConfigureTELBEZODevice stores the text in the record either way but parses it only
        /// when the TELBEZO is checked.
        /// </summary>
        private void checkBoxTELBEZO_CheckedChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.L1, "checkBoxTELBEZO_CheckedChanged");
            if (checkBoxTELBEZO.Checked == true)
            {
                textBoxCOMPortTELBEZO.Enabled = true;
            }
            else
            {
                textBoxCOMPortTELBEZO.Enabled = false;
            }
            TraceMe.Exit(TraceLevel.L1, "checkBoxTELBEZO_CheckedChanged");
        }

        /// <summary>
        /// The MS radios share one group box and exclude each other, so this runs both for the
        /// button losing the check and for the one gaining it; only the gaining one sets
        /// m_msTypeID.
        /// </summary>
        private void radioButtonQqQ_CheckedChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.L1, "radioButtonQqQ_CheckedChanged");
            if(radioButtonQqQ.Checked)
            {
                m_msTypeID = (long)AgtVoyTypeID.SCIC_QQQ_443;
                textBoxIPQqQ.Enabled = true;
            }
            else
            {
                textBoxIPQqQ.Enabled = false;
            }
            // Run after every change so each MS radio whose technique was found keeps its tab
            // stop.
            ApplyingTabStops();
            TraceMe.Exit(TraceLevel.L1, "radioButtonQqQ_CheckedChanged");
        }

        /// <summary>
        /// Same handling for QTOF as radioButtonQqQ_CheckedChanged: the address box follows the
        /// radio and only a newly checked radio sets m_msTypeID.
        /// </summary>
        private void radioButtonQTOF_CheckedChanged(object sender, EventArgs e)
        {   
            TraceMe.Entry(TraceLevel.L1,"radioButtonQTOF_CheckedChanged");
            if (radioButtonQTOF.Checked)
            {
                m_msTypeID = (long)AgtVoyTypeID.SCIC_QTOF_442;
                textBoxIPQTOF.Enabled = true;
            }
            else
            {
                textBoxIPQTOF.Enabled = false;
            }
            ApplyingTabStops();
            TraceMe.Exit(TraceLevel.L1, "radioButtonQTOF_CheckedChanged");
        }

        /// <summary>
        /// Same handling for TOF: the address box follows the radio and m_msTypeID is set only when
        /// the radio becomes checked.
        /// </summary>
        private void radioButtonTOF_CheckedChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.L1,"radioButtonTOF_CheckedChanged");
            if (radioButtonTOF.Checked)
            {
                textBoxIPTOF.Enabled = true;
                m_msTypeID = (long)AgtVoyTypeID.SCIC_TOF_427;
            }
            else
            {
                textBoxIPTOF.Enabled = false;
            }
            ApplyingTabStops();
            TraceMe.Exit(TraceLevel.L1, "radioButtonTOF_CheckedChanged");
        }

        /// <summary>
        /// Discovers the modules behind the enabled cluster box, lets the user edit those that
        /// report isRCDevice, and stores the accepted ones in m_InstrConfigRW. Any exception,
        /// including a wrapped discovery failure, is shown in a message box and the handler returns
        /// with the cursor restored.
        /// </summary>
        private void btnDeviceConfig_Click(object sender, EventArgs e)
        {
            string funcName = "frmInstrConfig.btnDeviceConfig_Click";
            TraceMe.Entry(TraceLevel.L1, funcName);

            List<IVoyModule> m_lstRCConfigModules = new List<IVoyModule>();
            List<IVoyModuleType> m_lstRCConfigModuleTypes = new List<IVoyModuleType>(); 

            try 
            {
                // The LC box wins when both are enabled; each box is enabled only while its radio
                // is checked, and the radios exclude each other.
                TextBox tb = (textBoxIPLC.Enabled == true) ? textBoxIPLC : (textBoxIPCE.Enabled == true) ? textBoxIPCE : null;
                if (tb == null)
                {
                    TraceMe.TraceWarning(TraceLevel.L1, funcName, "LC/CE is not configured. No device discovery possible. Returning...");
                }
                // An error icon left by an earlier ValidateIP on the chosen box stops discovery
                // before any device is contacted.
                string errMsg = errorProvider.GetError(tb);
                if (!string.IsNullOrEmpty(errMsg))
                {
                    TraceMe.TracePrint(TraceLevel.L1, "frmInstrConfig:btnDeviceConfig_Click", "Device configuration aborted. Error : " + "Invalid machine name or IP Address");
                    MessageBox.Show(Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.Valid_Device_Message, Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1); 
                    return;
                }
                
                this.Cursor = Cursors.WaitCursor;

                DialogResult dRes;
                // Returns the modules after discovery and reordering; see GetConfiguredModules.
                IVoyModule[] lstConfiguredTELBEZOModules = GetConfiguredModules(out dRes);
                if (dRes == DialogResult.Cancel)
                {
                    return;
                }
                
                // i advances with the foreach, so lstConfiguredTELBEZOModules[i] is always the
                // current VoyModule.
                int i = 0;                
                foreach (IVoyModule VoyModule in lstConfiguredTELBEZOModules)
                {
                    // Only modules flagged isRCDevice are offered, each paired with its RC module
                    // type from the configuration. A single module without a type aborts the
                    // handler with a warning naming its device id.
                    if(lstConfiguredTELBEZOModules[i].isRCDevice)
                    {
                        m_lstRCConfigModules.Add(VoyModule);

                        IVoyRCModuleType types = null;
                        m_InstrConfigRW.GetRCConfigModuleType(VoyModule.DevID, out types);

                        if (null == types)
                        {                            
                            TraceMe.TracePrint(TraceLevel.L1, "frmInstrConfig:btnDeviceConfig_Click", "Can't find ModuleType for Device # : " + VoyModule.DevID);
                            MessageBox.Show(Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.MODULETYPE_NOT_FOUND + lstConfiguredTELBEZOModules[i].DevID + ".", Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            return;
                        }
                        m_lstRCConfigModuleTypes.Add(types);                        
                    }
                    i++;
                }

                DeviceConfigUI deviceConfigUI = new DeviceConfigUI();

                // Both lists grow together, so either being empty means discovery returned no RC
                // module.
                if (m_lstRCConfigModules.ToArray().Length == 0 || m_lstRCConfigModuleTypes.ToArray().Length == 0)
                {
                    TraceMe.TracePrint(TraceLevel.L1, "frmInstrConfig:btnDeviceConfig_Click", "RC devices not configured.");
                    MessageBox.Show(Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.RC_DEVICES_NOT_CONFIGURED, Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                deviceConfigUI.Initialize(m_lstRCConfigModules.ToArray(), m_lstRCConfigModuleTypes.ToArray());

                {
                    IVoyModule[] RCConfigModule = null;                    
                    // Changes are applied only when ShowDeviceConfiguration returns true and the
                    // dialog closed with OK; otherwise the configuration keeps what discovery left
                    // there.
                    bool invalidConnInfo = deviceConfigUI.ShowDeviceConfiguration(out RCConfigModule);

                    if(invalidConnInfo == true && DialogResult.OK == deviceConfigUI.DialogResult)
                    {
                        if(RCConfigModule != null)
                        {
                            foreach (IVoyModule PrisaVelModule in RCConfigModule)
                            {                               
                                IVoyModule VoyConfigModule = PrisaVelModule;
                                try
                                {
                                    // Each module is refreshed from its config XML before being
                                    // stored. A refresh failure is only traced, and the module is
                                    // stored without the refresh.
                                    m_deviceConnectionEngine.UpdateConfigItemsFromConfigXML(ref VoyConfigModule);
                                }
                                catch (Exception ex)
                                {
                                    TraceMe.TraceException(TraceLevel.L1, "frmInstrConfig:btnDeviceConfig_Click", "#Info: Failed to update device name for DeviceID: " + PrisaVelModule.DevID + " " + ex.ToString());
                                }
                                // This stores the module in memory only; the handler does not call
                                // SaveInstrConfig, which runs in ConfigureInstrument when OK
                                // succeeds.
                                m_InstrConfigRW.SetConfiguredModule(VoyConfigModule);
                            }
                        }
                    }
                }
            }
            catch(Exception sex)
            {
                MessageBox.Show(sex.Message, Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.Title, MessageBoxButtons.OK,MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;    
            }
            finally
            {
                this.Cursor = Cursors.Default;
                TraceMe.Exit(TraceLevel.L1, "frmInstrConfig.btnDeviceConfig_Click");
            }
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// ParseCommandLine.
        /// Parse command arguments.
        /// </summary>
        /// <param name="args">To display what /args are passed t app</param>
        private void ParseCommandLine(string[] args)
        {
           // Only the first two arguments are examined; any further ones are ignored.
           TraceMe.Entry(TraceLevel.L1, "ParseCommandLine");
            try
            {
                if (args.Length >= 1)
                {
                    ParseCommandLineArgument(args[0]);
                }
                if (args.Length >= 2)
                {
                    ParseCommandLineArgument(args[1]);
                }     
            }
           
            catch (SystemException ex)
            {
                TraceMe.TraceException(TraceLevel.L1, "ParseCommandLine", ex.ToString());

            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "ParseCommandLine");
            }
        }

        /// <summary>
        /// ParseCommandLineArgument.
        /// Parsing of only valid Command arguments , for e.g : /AllowLCOnly,/foo etc.
        /// May return from here if invalid command line arguments are return back to Calling process
        /// It sets the Right Value to flags
        /// </summary>
        /// <param name="args"></param>
        private void ParseCommandLineArgument(string arg)
        {
            TraceMe.Entry(TraceLevel.L1, "ParseCommandLineArgument");
            // The comparisons are exact and case-sensitive against the lower-case forms, so
            // "/allowlconly" or "/allownoms" match while "/AllowLCOnly" as typed does not. An
            // argument matching nothing leaves every flag unchanged.
            if (arg == "/AllowLCOnly".ToLower()||arg == "/AllowNoMS".ToLower())
            {
                TraceMe.TracePrint(TraceLevel.L1, "ParseCommandLineArgument", "AllowLCOnly Selected");
                 //We are keeping backward compatiblity
                 m_AllowLCOnly = true;
            }
            // This argument must match exactly with its mixed case as written; it is checked
            // independently, so one argument could in principle set only one of the two flags.
            if (arg == "/disabledMSselection")
            {
                 TraceMe.TracePrint(TraceLevel.L1, "ParseCommandLineArgument", "Disable MS Selected");
                 m_disabledMSSelection = true;
            }
            TraceMe.Exit(TraceLevel.L1, "ParseCommandLineArgument");
        }

        /// <summary>
        /// ConfigureInstrument.
        /// Loop throug device collection and configure each device .
        /// Save instrument all device driver and release all device IMO
        /// </summary>
        /// <returns>False if it fails for any device.Else true</returns>
        private bool ConfigureInstrument(long msTypeId)
        {
            // Writes the instrument record, then each device, stopping at the first device that
            // fails. Only when every device succeeds are the XML, the MS technique and the drivers
            // saved. A false return lets buttonOK_Click report failure; an exception resets the
            // bar here and is rethrown to buttonOK_Click.
            TraceMe.Entry(TraceLevel.L1, "frmInstrConfig.ConfigureInstrument");
            try
            {
                // Each finished step adds 10 to the progress bar: one for the instrument record,
                // two placeholders, then MS, LC, CE, ADC and TELBEZO, giving 80. A full success jumps
                // straight to 100.
                progressBar1.Step = 10;
                progressBar1.PerformStep();
                // The instrument id is fixed; only the name comes from the user, taken from the
                // name box as typed.
                string instrumentID = "LCMS";               
                string instName = textBoxInstName.Text.ToString();                
                string utcConfigdTime = DateTime.UtcNow.ToString(UTCFORMAT);                
                IVoyInstrInfo instr = new VoyInstrInfo();
                instr.ConfiguredBy = String.Concat(Environment.UserDomainName, System.IO.Path.DirectorySeparatorChar, Environment.UserName);
                instr.ConfiguredTime = utcConfigdTime;
                instr.InstrID = instrumentID;
                instr.InstrName = instName;
                instr.isVirtual = false;
                m_InstrConfigRW.SetInstr(instr);

                progressBar1.PerformStep();

                progressBar1.PerformStep();
                // Drivers created for MS, ADC and TELBEZO come back through these and stay open
                // until SaveConfig saves and releases them, or ReleaseConfig releases them after a
                // failure.
                IChemDataAccess objMSDD = null;
                IChemDataAccess objADCDD = null;
                IChemDataAccess objCTCDD = null;
                bool bRet = ConfigureMSDevice(out objMSDD);                
                progressBar1.PerformStep();
                // Each step runs only if all earlier ones succeeded, so the order MS, LC, CE, ADC,
                // TELBEZO is also the order in which failures stop the rest. The devices set earlier
                // stay in m_InstrConfigRW in memory but are not saved.
                if (bRet)
                {
                    bRet = false;
                    bRet = ConfigureLCDevice();
                    progressBar1.PerformStep();
                }
                
                if (bRet)
                {
                    bRet = false;
                    bRet = ConfigureCEDevice();
                    progressBar1.PerformStep();
                }
                if (bRet)
                {
                    bRet = false;
                    bRet = ConfigureADCDevice(out objADCDD);
                    progressBar1.PerformStep();
                }
                if (bRet)
                {
                    bRet = false;
                    bRet= ConfigureTELBEZODevice(out objCTCDD);
                    progressBar1.PerformStep();
                }
                if (bRet)
                {
                    // The XML is saved before SaveConfig runs, so a false result from SaveConfig
                    // still leaves the new device records on disk.
                    m_InstrConfigRW.SaveInstrConfig(ConfigHelper.GetDefaultInstrConfigXml());
                    if (SaveConfig(objMSDD, objADCDD, objCTCDD, msTypeId) == false)
                    {
                        return false;
                    }
                    progressBar1.Value = 100;
                    return true;
                }
                else
                {
                    // Drivers that were never created are still null here and are passed to
                    // ReleaseIMO as they are.
                    ReleaseConfig(objMSDD, objADCDD, objCTCDD);
                    return false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1, "frmInstrConfig.ConfigureInstrument",ex);
                progressBar1.Value = 0;
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "frmInstrConfig.ConfigureInstrument");
            }
        }
        /// <summary>
        /// Drops references to the per-session objects so the COM objects they hold can be
        /// released. Driver references inside CDevice entries are cleared before the dictionary is
        /// emptied.
        /// </summary>
        private void CloseInstCfg()
        {
            TraceMe.Entry(TraceLevel.L1, "CloseInstCfg");
            m_objSysUtilsWrapper = null;

            //Release all device IMO
            if (m_CollDevices != null)
            {
                Dictionary<string, CDevice>.Enumerator enu1 = m_CollDevices.GetEnumerator();
                while (enu1.MoveNext())
                {
                    CDevice dev = enu1.Current.Value;
                    if (dev != null)
                    {
                        dev.DataAccess = null;
                    }
                } 
            }
            m_CollDevices.Clear();
            m_CollDevices = null;

            m_CollTechniques.Clear();
            m_CollTechniques = null;
            
            // The cached TELBEZO objects are dropped too, so any later IsTELBEZOInstalled call
            // would build them again.
            m_ctlConfig = null;
            m_objGarbeVio = null;

            if (m_InstrConfigRW != null)
            {
                m_InstrConfigRW = null;
            }
            if (m_deviceConnectionEngine != null)
            {
                m_deviceConnectionEngine = null;
            }
            TraceMe.Exit(TraceLevel.L1, "CloseInstCfg");
        }

        /// <summary>
        /// SetLicAndTechniqueInfoToDD.
        /// Set License (Dirty Flag) and Technique (Device type)upon completing the configuration.
        /// These values are used to do firmware update and license updates.
        /// <param name="ObjDD">Device Driver IMO instance</param>        
        /// </summary>
        private void SetLicAndTechniqueInfoToDD(IChemDataAccess ObjDD)
        {
            // Failures to set either key are only traced, because SetLocStrValueinDOPIMO catches
            // its own exceptions and returns false; the rethrow below covers anything else that
            // fails.
            string funcName = "SetLicAndTechniqueInfoToDD";
            TraceMe.Entry(TraceLevel.L1, funcName);
            try
            {
                string LocStr = string.Empty;

                //Setting to 1 to indicate firmware/license update is required.
                LocStr = "reg[configuration].obj[1].ndr[Dirty]";
                // Dirty is stored as the double 1.0 with the double type code, the same way the
                // other numeric flags on the driver are written.
                if (SetLocStrValueinDOPIMO(ObjDD, LocStr, 1.0, GUID_NDR_DOUBLE_CODE) == false)
                {
                    TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set Dirty flag on driver");
                }

                //Setting the Technique String to be used in firmware/license update.
                LocStr = "reg[configuration].obj[1].ndr[InstrumentTechnique]";
                // The technique string is the fixed text LCMS for every device, matching the
                // instrument id set in ConfigureInstrument.
                if (SetLocStrValueinDOPIMO(ObjDD, LocStr, "LCMS", GUID_NDR_STRING_CODE) == false)
                {
                    TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set Instrument Technique on driver");
                }   
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1, funcName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, funcName);
            }
        }
        /// <summary>
        /// Looks up the SCIC module type for the device id. TypeID is replaced only when that type
        /// exists and its DeviceDriverIMOTypeID parses as an Int32; e.g. "12" sets 12, while "" or
        /// "12a" leaves TypeID as it was.
        /// </summary>
        private void SetTypeIDAndModelNumber(IVoyInstrDevice device)
        {
            IVoySCICModuleType scictypes;
            m_InstrConfigRW.GetSCICConfigModuleType(device.DevID, out scictypes);
            if (scictypes != null)
            {
                Int32 typeIDValue;
                if (Int32.TryParse(scictypes.DeviceDriverIMOTypeID, out typeIDValue))
                {
                    device.TypeID = typeIDValue;
                }
            }
            IVoyModuleType types = m_InstrConfigRW.GetModuleType(device.DevID);

        }

        /// <summary>
        /// ConfigureTELBEZODevice.
        /// Configure TELBEZO DD
        /// </summary>
        /// <param name="objCTCDD">Send out created device driver IMO from here</param>
        /// <returns>True for success and false for failure</returns>
        private bool ConfigureTELBEZODevice(out IChemDataAccess objCTCDD)
        {            
            // Writes the TELBEZO record in every case, and when the TELBEZO is checked also writes
            // the configuration blob and fills a driver. Required steps (blob, COM port, location)
            // return false on failure; descriptive keys only trace. Any exception returns false,
            // which stops ConfigureInstrument before anything is saved.
            string funcName = "ConfigureTELBEZODevice";
            TraceMe.Entry(TraceLevel.L1, funcName);
            objCTCDD = null;
            try
            {
                //Add TELBEZO PAL Device in bit map
                IVoyInstrDevice device = new VoyInstrDevice();
                // The record keeps the COM port text even when the TELBEZO is not selected, so
                // InitializeUI can show it next time.
                device.ConnectionInfo = textBoxCOMPortTELBEZO.Text;
                device.ConnectionMode = "COMPORT";
                device.Configured = false;
                device.DevName = "CTCPAL";
                // DevID is the device name plus "_1", the same scheme used for every device record
                // written here.
                device.DevID = device.DevName + "_" + 1.ToString(); 
                device.isClusterController = false; 
                device.OrdinalNumber = 1;
                device.TypeID = (int)AgtVoyTypeID.SCIC_TELBEZO_446;
                // The first Configured = false above is overwritten here. The record is always
                // written so that an unselected TELBEZO still keeps its COM port.
                device.Configured = checkBoxTELBEZO.Checked;
                m_InstrConfigRW.SetInstrDevices(device);
                bool ret = true;
                if (checkBoxTELBEZO.Checked)
                {
                    IChemDataAccess objDD;
                    string ErrorGetDDMessage;
                    string LocStr;
                    // The folder is computed once so FillInfoToCTCSDK and the InstrumentLocation
                    // key use the same path.
                    string strInstrLocation = GetInstrumentLocation();
                    // A null driver is not checked at once; with no driver each
                    // SetLocStrValueinDOPIMO call returns false, and the COMPort step below then
                    // makes the method return false.
                    objDD = AddNonDiscoverableDeviceToConfig((long)AgtVoyTypeID.SCIC_TELBEZO_446, out ErrorGetDDMessage);
                    
                    
                    // Text such as "3" or " 3 " converts; non-numeric text throws and the catch
                    // below returns false. The port is held as a double because the COMPort key is
                    // written with the double type code.
                    double lPort = Convert.ToInt32(textBoxCOMPortTELBEZO.Text); ;

                    // The TELBEZO configuration blob is written into the instrument folder before any
                    // driver key is set. If the TELBEZO tools are missing, the device fails here.
                    bool bRetVal = FillInfoToCTCSDK(lPort, strInstrLocation);
                    if (bRetVal == false)
                    {
                        return false;
                    }
                    LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
                    // The TELBEZO uses a COM port, not a network link, so LinkAddress and BootpHost
                    // are cleared to empty strings.
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, string.Empty, GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set LinkAddress on TELBEZO driver");
                    }
                    LocStr = "reg[configuration].obj[1].ndr[BootpHost]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, string.Empty, GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set BootpHost on TELBEZO driver");
                    }
                    // COMPort and InstrumentLocation are required and fail the device; the model
                    // and type keys below only trace a failure.
                    LocStr = "reg[configuration].obj[1].ndr[COMPort]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, lPort, GUID_NDR_DOUBLE_CODE) == false)
                        {
                            TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set COMPort on TELBEZO driver");
                            return false;
                        }
                    LocStr = "reg[configuration].obj[1].ndr[InstrumentLocation]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, strInstrLocation, GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set InstrumentLocation on TELBEZO driver");
                        return false;
                    }                 
                    LocStr = "reg[Configuration].obj[1].ndr[ComponentModel]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, "CTCPAL", GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set ComponentModel on TELBEZO driver");
                    }

                    LocStr = "reg[configuration].obj[1].ndr[ComponentType]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, "TELBEZO PAL Autosampler", GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set ComponentType on TELBEZO driver");
                    }                    

                    // Marks the TELBEZO configured by type id in the configuration, alongside the
                    // Configured flag already on its record.
                    m_InstrConfigRW.SetDevConfigured((int)AgtVoyTypeID.SCIC_TELBEZO_446, true);                    

                    SetLicAndTechniqueInfoToDD(objDD);
                    // The driver is handed out only after every required key is set, for
                    // SaveConfig to save and release.
                    objCTCDD = objDD;

                    return ret;
                }
                else
                {
                    // An unselected TELBEZO is marked not configured and counts as success, so
                    // ConfigureInstrument continues to the save.
                    m_InstrConfigRW.SetDevConfigured((int)AgtVoyTypeID.SCIC_TELBEZO_446, false);
                    return true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1, funcName, ex.ToString());
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, funcName);
            }
        }

        /// <summary>
        /// ConfigureADCDevice.
        /// Configure ADC DD
        /// </summary>
        /// <param name="objADCDD">Send out created device driver IMO from here</param>
        /// <returns>True for success and false for failure</returns>
        private bool ConfigureADCDevice(out IChemDataAccess objADCDD)
        {
            // objADCDD stays null unless the ADC is selected and the required LinkAddress key was
            // set.
            objADCDD = null;

            string funcName = "ConfigureADCDevice";
            TraceMe.Entry(TraceLevel.L1, funcName);
            try
            {
                //Add 35900E ADC Device in bit map (Primary)
                IVoyInstrDevice device = new VoyInstrDevice();
                // The record with the current address text and checked state is written before any
                // driver work, so an unselected ADC still keeps its address for the next load.
                device.ConnectionInfo = textBoxIPADC.Text;
                device.ConnectionMode = "TCPIP";
                device.Configured = checkBoxADC.Checked;
                device.DevName = "ADC";
                device.DevID = device.DevName + "_" + 1.ToString(); 
                device.isClusterController = false; 
                device.OrdinalNumber = 1; 
                // The TypeID of the ADC record comes only from the module type lookup; no fixed
                // type id is set here.
                SetTypeIDAndModelNumber(device);
                m_InstrConfigRW.SetInstrDevices(device);
                IChemDataAccess objDD = null;
                if (checkBoxADC.Checked)
                {
                    string ErrorGetDDMessage;
                    string LocStr;
                    // With a null driver the LinkAddress step fails and the method returns false,
                    // which stops ConfigureInstrument before the TELBEZO step.
                    objDD = AddNonDiscoverableDeviceToConfig((long)AgtVoyTypeID.SCIC_ADC_402, out ErrorGetDDMessage);                    
                    LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, textBoxIPADC.Text, GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set LinkAddress on TELBEZO driver");
                        return false;
                    }
                    
                    // The address goes into both LinkAddress and BootpHost; only LinkAddress is
                    // required, so a BootpHost failure is only traced.
                    LocStr = "reg[configuration].obj[1].ndr[BootpHost]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, textBoxIPADC.Text, GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set BootpHost on TELBEZO driver");
                    }
                    LocStr = "reg[Configuration].obj[1].ndr[ComponentModel]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, "ADC35900E", GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set ComponentModel on TELBEZO driver");
                    }

                    LocStr = "reg[configuration].obj[1].ndr[ComponentType]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, "35900E Analog to Digital Converter", GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set ComponentType on TELBEZO driver");
                    }
                    
                    LocStr = "reg[configuration].obj[1].ndr[ChannelName]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, "Channel A", GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set ChannelName on TELBEZO driver");
                    }

                    LocStr = "reg[configuration].obj[1].ndr[ComponentOptions]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, "A-A", GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set ComponentOptions on TELBEZO driver");
                    }
                    
                    LocStr = "reg[Configuration].obj[1].ndr[ComponentSn]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, "0001", GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set ComponentSn on TELBEZO driver");
                    }
                    // Numeric flags use the double type code: PhysicalFlag 1.0 and isdualmode 0.0,
                    // with an empty DualDeviceID as text.
                    LocStr = "reg[Configuration].obj[1].ndr[PhysicalFlag]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, 1.0, GUID_NDR_DOUBLE_CODE) == false)
                    {
                        TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set PhysicalFlag on TELBEZO driver");
                    }
                    LocStr = "reg[configuration].obj[1].ndr[isdualmode]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, 0.0, GUID_NDR_DOUBLE_CODE) == false)
                    {
                        TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set isdualmode on TELBEZO driver");
                    }
                    LocStr = "reg[configuration].obj[1].ndr[DualDeviceID]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, string.Empty, GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TracePrint(TraceLevel.L1, funcName, "Failed to set DualDeviceID on TELBEZO driver");
                    }

                    SetLicAndTechniqueInfoToDD(objDD);
                    objADCDD =  objDD;
                }
                // Also reached for an unchecked ADC, which configures nothing beyond its record.
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1, funcName, ex.ToString());
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, funcName);
            }
        }

        /// <summary>
        /// ConfigureLCDevice.
        /// Configure LC DD
        /// </summary>        
        /// <returns>True for success and false for failure</returns>
        private bool ConfigureLCDevice()
        {
            // Writes only the cluster record; no driver is created for LC, so nothing is saved or
            // released for it later.
            TraceMe.Entry(TraceLevel.L1, "ConfigureLCDevice");
            try
            {
                IVoyInstrDevice device = new VoyInstrDevice();
                device.ConnectionInfo = textBoxIPLC.Text;
                device.ConnectionMode = "TCPIP";
                device.DevName = "LC";
                // DevID LC_1 is the machine name GetConfiguredModules uses to find the LC module
                // type.
                device.DevID = "LC_" + 1.ToString(); 
                device.isClusterController = true; 
                device.OrdinalNumber = 1; 
                // The fixed LC type id set next overrides whatever SetTypeIDAndModelNumber found,
                // so the order of these two steps decides the TypeID.
                SetTypeIDAndModelNumber(device);
                device.TypeID = (int)AgtVoyTypeID.SCIC_LC_407;
                // Configured only when LC is the chosen cluster type and the cluster box is
                // checked; e.g. LC chosen with the box unchecked gives false while the address is
                // still kept.
                device.Configured = radioButtonLC.Checked && checkBoxLC_CE.Checked;
                m_InstrConfigRW.SetInstrDevices(device);                
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1, "ConfigureLCDevice", ex.ToString());
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "ConfigureLCDevice");
            }
        }

        /// <summary>
        /// Same as ConfigureLCDevice for the CE cluster, with a fixed type id and no module type
        /// lookup. DevID CECluster_1 matches the name GetConfiguredModules uses, and Configured
        /// needs both the CE radio and the cluster box.
        /// </summary>
        private bool ConfigureCEDevice()
        {
            TraceMe.Entry(TraceLevel.L1, "ConfigureCEDevice");
            try
            {
                IVoyInstrDevice device = new VoyInstrDevice();
                device.ConnectionInfo = textBoxIPCE.Text;
                device.ConnectionMode = "TCPIP";
                device.DevName = "CECluster";
                device.DevID = "CECluster_" + 1.ToString();
                device.isClusterController = true;
                device.OrdinalNumber = 1;
                device.TypeID = (int)AgtVoyTypeID.SCIC_CECLUSTER_408;
                device.Configured = radioButtonCE.Checked && checkBoxLC_CE.Checked;
                m_InstrConfigRW.SetInstrDevices(device);
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1, "ConfigureCEDevice", ex.ToString());
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "ConfigureCEDevice");
            }
        }

        /// <summary>
        /// ConfigureMSDevice.
        /// Configure MS DD depending on which tech user selected
        /// </summary>
        /// <param name="objMSDD">Send out created device driver IMO from here</param>
        /// <returns>True for success and false for failure</returns>
        private bool ConfigureMSDevice(out IChemDataAccess objMSDD)
        {
            // Handles QQQ, TOF and QTOF in that order. A type whose radio is both checked and
            // enabled gets a driver and a configured record; each other type gets an unconfigured
            // record keeping its address text. The radios exclude each other, so at most one type
            // gets a driver and objMSDD holds it. A missing driver or failed LinkAddress returns
            // false; exceptions are rethrown.
            TraceMe.Entry(TraceLevel.L1, "ConfigureMSDevice");
            try
            {
                string funcName = "ConfigureMSDevice";
                objMSDD = null;

                // Cleared first so a model from an earlier OK pass cannot reach SetMSTechnique
                // when QQQ is no longer chosen.
                m_strMSModel = string.Empty;               
                IVoyInstrDevice device;
                
                //QQQ
                if (radioButtonQqQ.Checked && radioButtonQqQ.Enabled)
                {
                    IChemDataAccess objDD = null;
                    string LocStr = string.Empty;
                    string ErrorGetDDMessage = string.Empty;

                    objDD = AddNonDiscoverableDeviceToConfig((long)AgtVoyTypeID.SCIC_QQQ_443, out ErrorGetDDMessage);
                    if (objDD == null)
                    {
                        // The message names the chosen radio's text above the reason from
                        // AddNonDiscoverableDeviceToConfig.
                        ErrorGetDDMessage = radioButtonQqQ.Text+ "\n\n" + ErrorGetDDMessage;
                        InstrCfgUtils.ErrorMsgBox(ErrorGetDDMessage);
                        return false;
                    }
                    LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, textBoxIPQqQ.Text, GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TraceException(TraceLevel.L1, funcName, "Failed to set LinkAddress");
                        return false;
                    }
                    LocStr = "reg[configuration].obj[1].ndr[BootpHost]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, textBoxIPQqQ.Text, GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TraceException(TraceLevel.L1, funcName, "Failed to set BootpHost");
                    }
                    // The model comes from the driver's local component model key. An empty result
                    // aborts the QQQ setup, releases this driver and shows the failure message.
                    object value =  objDD.Get("[LocalComponentModel]", "VARIANT", 0);
                    m_strMSModel = value.ToString();
                    
                    if (m_strMSModel.Length > 0)
                    {
                        LocStr = "reg[Configuration].obj[1].ndr[ComponentModel]";
                        if (SetLocStrValueinDOPIMO(objDD, LocStr, m_strMSModel, GUID_NDR_STRING_CODE) == false)
                        {
                            TraceMe.TraceException(TraceLevel.L1, funcName, "Failed to set ComponentModel on QQQ driver");
                        }
                    }
                    else //Failed to get Component model Number.
                    {
                       ErrorGetDDMessage =  Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.IDS_FAILED_COMPONENT_MODEL ;
                        TraceMe.TraceException(TraceLevel.L1, funcName, "Failed to get component model number. strMSModel length is 0." );
                        InstrCfgUtils.ErrorMsgBox(ErrorGetDDMessage);
                        m_objSysUtilsWrapper.ReleaseIMO(objDD);
                        return false;
                    }

                  
                    LocStr = "reg[configuration].obj[1].ndr[ComponentType]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, "Agilent 6410 Triple Quadrupole", GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TraceException(TraceLevel.L1, funcName, "Failed to set ComponentType on QQQ driver");
                    }

                    // The QQQ driver also receives the instrument name from the name box; a
                    // failure is only traced.
                    LocStr = "reg[configuration].obj[1].ndr[InstrumentName]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, textBoxInstName.Text, GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TraceException(TraceLevel.L1, funcName, "Failed to set InstrumentName on QQQ driver");
                    }
                    
                    device = new VoyInstrDevice();
                    device.Configured = true;
                    device.ConnectionInfo = textBoxIPQqQ.Text;
                    device.DevName = "MSQQQ";
                    device.DevID = device.DevName + "_" + 1.ToString(); 
                    device.isClusterController = false; 
                    device.OrdinalNumber = 1; 
                    // SetTypeIDAndModelNumber fills the record's TypeID from the module type
                    // lookup before the record is stored.
                    SetTypeIDAndModelNumber(device);
                    m_InstrConfigRW.SetInstrDevices(device);
                    
                    SetLicAndTechniqueInfoToDD(objDD);
                    objMSDD = objDD;
                }
                else
                {
                    // An unselected QQQ still gets a record with Configured false, so its address
                    // text survives for the next load.
                    device = new VoyInstrDevice();
                    device.Configured = false;
                    device.ConnectionInfo = textBoxIPQqQ.Text;
                    device.DevName = "MSQQQ";
                    device.DevID = device.DevName + "_" + 1.ToString(); 
                    device.isClusterController = false; 
                    device.OrdinalNumber = 1;
                    SetTypeIDAndModelNumber(device);
                    m_InstrConfigRW.SetInstrDevices(device);                   
                }

                //TOF
                if (radioButtonTOF.Checked && radioButtonTOF.Enabled)
                {
                    IChemDataAccess objDD = null;
                    string LocStr = string.Empty;
                    string ErrorGetDDMessage = string.Empty;

                    objDD = AddNonDiscoverableDeviceToConfig((long)AgtVoyTypeID.SCIC_TOF_427, out ErrorGetDDMessage);
                    if (objDD == null)
                    {
                        ErrorGetDDMessage = radioButtonTOF.Text + "\n\n" + ErrorGetDDMessage;
                        InstrCfgUtils.ErrorMsgBox(ErrorGetDDMessage);
                        return false;
                    }
                    // ObjType is set to the TOF type id as text; its result is not checked, so a
                    // failure here does not stop the setup.
                    LocStr = "ObjType";
                    SetLocStrValueinDOPIMO(objDD, LocStr, ((int)(AgtVoyTypeID.SCIC_TOF_427)).ToString(), GUID_NDR_STRING_CODE);

                    LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, textBoxIPTOF.Text, GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TraceException(TraceLevel.L1, funcName, "Failed to set LinkAddress on TOF driver");
                        return false;
                    }
                    SetLicAndTechniqueInfoToDD(objDD);
                    objMSDD = objDD;
                    device = new VoyInstrDevice();
                    device.Configured = true;
                    device.ConnectionInfo = textBoxIPTOF.Text;
                    device.ConnectionMode = "TCPIP";
                    device.DevName = "MSTOF";
                    device.DevID = device.DevName + "_" + 1.ToString(); 
                    device.isClusterController = false; 
                    // The TOF record also gets the default instrument folder name as ModelNumber.
                    device.ModelNumber = AGTPIC_SYS_DEFAULT_INSTRUMENT; 
                    device.OrdinalNumber = 1;
                    SetTypeIDAndModelNumber(device);
                    m_InstrConfigRW.SetInstrDevices(device);
                    
                }
                else
                {
                    // An unselected TOF keeps its address in an unconfigured record, as for QQQ.
                    device = new VoyInstrDevice();
                    device.Configured = false;
                    device.ConnectionInfo = textBoxIPTOF.Text;
                    device.ConnectionMode = "TCPIP";
                    device.DevName = "MSTOF";
                    device.DevID = device.DevName + "_" + 1.ToString(); 
                    device.isClusterController = false; 
                    device.OrdinalNumber = 1;
                    SetTypeIDAndModelNumber(device);
                    m_InstrConfigRW.SetInstrDevices(device);                    
                }

                //QTOF
                if (radioButtonQTOF.Checked && radioButtonQTOF.Enabled)
                {
                    IChemDataAccess objDD = null;
                    string LocStr = string.Empty;
                    string ErrorGetDDMessage = string.Empty;
                    objDD = AddNonDiscoverableDeviceToConfig((long)AgtVoyTypeID.SCIC_QTOF_442 , out ErrorGetDDMessage);
                    if (objDD == null)
                    {
                        ErrorGetDDMessage = radioButtonQTOF.Text + "\n\n" + ErrorGetDDMessage;
                        InstrCfgUtils.ErrorMsgBox(ErrorGetDDMessage);
                        return false;
                    }

                    // As for TOF, ObjType receives the QTOF type id as text without checking the
                    // result.
                    LocStr = "ObjType";
                    SetLocStrValueinDOPIMO(objDD, LocStr, ((int)(AgtVoyTypeID.SCIC_QTOF_442)).ToString(), GUID_NDR_STRING_CODE);

                    LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
                    if (SetLocStrValueinDOPIMO(objDD, LocStr, textBoxIPQTOF.Text, GUID_NDR_STRING_CODE) == false)
                    {
                        TraceMe.TraceException(TraceLevel.L1, funcName, "Failed to set LinkAddress on QTOF driver");
                        return false;
                    }                    
                    SetLicAndTechniqueInfoToDD(objDD);

                    objMSDD = objDD;
                    device = new VoyInstrDevice();
                    device.Configured = true;
                    device.ConnectionInfo = textBoxIPQTOF.Text;
                    device.ConnectionMode = "TCPIP";
                    device.DevName = "MSQTOF";
                    device.DevID = device.DevName + "_" + 1.ToString(); 
                    device.isClusterController = false; 
                    device.OrdinalNumber = 1;
                    SetTypeIDAndModelNumber(device);
                    m_InstrConfigRW.SetInstrDevices(device);
                }
                else
                {
                    // An unselected QTOF keeps its address in an unconfigured record.
                    device = new VoyInstrDevice();
                    device.Configured = false;
                    device.ConnectionInfo = textBoxIPQTOF.Text;
                    device.ConnectionMode = "TCPIP";
                    device.DevName = "MSQTOF";
                    device.DevID = device.DevName + "_" + 1.ToString(); 
                    device.isClusterController = false; 
                    device.OrdinalNumber = 1;
                    SetTypeIDAndModelNumber(device);
                    m_InstrConfigRW.SetInstrDevices(device);

                }
                TraceMe.Exit(TraceLevel.L1, funcName);
                return true;
            }
            catch (Exception)
            {
                throw;
            }            
        }

        /// <summary>
        /// AddNonDiscoverableDeviceToConfig.
        /// Add nondiscoverable device from XML
        /// </summary>
        /// <param name="tid">Device type ID</param>
        /// <param name="ErrorGetDDMessage">Send out created device driver IMO on error from here</param>
        /// <returns>Device IMO if success or null for failure</returns>
        private IChemDataAccess AddNonDiscoverableDeviceToConfig(long tid, out string ErrorGetDDMessage)
        {
            // Reuses the driver of a known device with this type id from m_CollDevices, otherwise
            // asks the wrapper to create one for m_strInstrName. On a null result the message
            // starts with the type id, e.g. type 17 gives "Unable to instantiate device driver:
            // Type Id = 17" followed by the wrapper's own message.
            TraceMe.Entry(TraceLevel.L1, "AddNonDiscoverableDeviceToConfig");
            IChemDataAccess objDD = null;
            ErrorGetDDMessage = string.Empty;
            object ret;
            CDevice cdevice = GetDevice(tid);
            if (cdevice == null)
            {
                m_objSysUtilsWrapper.VoyGetDeviceDriverIMO(m_strInstrName, Convert.ToInt32(tid), string.Empty, 0, out ErrorGetDDMessage, out ret);
                objDD = ret as IChemDataAccess;
                if (objDD == null)
                {
                    ErrorGetDDMessage = "Unable to instantiate device driver: Type Id = " + tid.ToString() + "\n\n" + ErrorGetDDMessage;
                }
            }
            else
            {
                objDD = cdevice.DataAccess;
            }
            TraceMe.Exit(TraceLevel.L1, "AddNonDiscoverableDeviceToConfig");
            return objDD;
        }

        /// <summary>
        /// Splits a device key on colons into its first three parts; e.g. "dev:2:17" gives ID
        /// "dev", Rev "2" and tid "17", and extra parts are ignored. With fewer parts the
        /// assignments stop at the missing index, so "dev:2" sets ID and Rev and leaves tid as
        /// passed in.
        /// </summary>
        private void Tokanize(string key, ref string ID, ref string Rev, ref string tid)
        {
            TraceMe.Entry(TraceLevel.L1, "Tokanize");
            try
            {
                string[] strArray = key.Split(":".ToCharArray());
                ID = strArray[0];
                Rev = strArray[1];
                tid = strArray[2];
            }
            catch
            {
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "Tokanize");
            }
        }        

        /// <summary>
        /// SetLocStrValueinDOPIMO.
        /// Set value to device up on verifying if the key name exists 
        /// </summary>
        /// <param name="ObjDOPIMO">Device driver IMO instance</param>
        /// <param name="LocStr">Key name to set value</param>
        /// <param name="value">Value to be set</param>
        /// <param name="DOPCode">Data type code used when the key has to be added</param>
        /// <returns>True - If success; False - If failure</returns>
        private bool SetLocStrValueinDOPIMO(IChemDataAccess ObjDOPIMO, string LocStr, object value, string DOPCode)
        {
            // Sets a key on the driver, adding it first with the given type code when reading it
            // fails. The value is always set as VARIANT. Any exception, including a call on a null
            // driver, turns into false, so callers decide whether a failed key is fatal.
            string funcName = "SetLocStrValueinDOPIMO";
            TraceMe.Entry(TraceLevel.L3, funcName);
            bool bRetVal = true;
            try
            {
                if (GetLocStrValue(ObjDOPIMO, LocStr))
                {
                    ObjDOPIMO.Set(0, LocStr, "VARIANT", 0, ref value);
                }
                else
                {
                    TraceMe.TracePrint(TraceLevel.L3, funcName, "LocStr does NOT exists hence first add ");
                    ObjDOPIMO.Add(0, LocStr, DOPCode, 0);
                    ObjDOPIMO.Set(0, LocStr, "VARIANT", 0, ref value);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L3, funcName, ex.ToString());
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// GetLocStrValue.
        /// Validate if key exists in device driver IMO
        /// </summary>
        /// <param name="ObjDOPIMO">Device driver IMO instance</param>
        /// <param name="LocStr">Key name to set value</param>       
        /// <returns>True - If key exists; False - Key not exists</returns>
        private bool GetLocStrValue(IChemDataAccess ObjDOPIMO, string LocStr)
        {
            // A key counts as present when reading it does not throw; the value read is discarded.
            TraceMe.Entry(TraceLevel.L1, "GetLocStrValue");
            try
            {
                ObjDOPIMO.Get(LocStr, "VARIANT", 0);
            }
            catch
            {
                return false;
            }
            TraceMe.Exit(TraceLevel.L1, "GetLocStrValue");
            return true;
        }

        private void ReadTechniqueInfoFiles()
        {
            // Fills the technique map, the m_Enable flags and the default addresses from every XML
            // file in the UI folder below the home folder. A missing folder leaves everything at
            // its initial state, so no MS type can be enabled.
            TraceMe.Entry(TraceLevel.L1, "ReadTechniqueInfoFiles");
            XmlDocument delDoc = new XmlDocument();
            // With XmlResolver null, loading does not fetch external resources referenced by a
            // file.
            delDoc.XmlResolver = null;
            try
            {
                string picFolder = m_objSysUtilsWrapper.GetPicardHome();
                picFolder += AGTPIC_SYS_CONFIGURATION_DIR + AGTPIC_SYS_CONFIG_INSTRUMENT_DIR + AGTPIC_SYS_UI_DIR;
                if (System.IO.Directory.Exists(picFolder))
                {
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(picFolder);
                    if (di != null)
                    {
                        System.IO.FileInfo[] fileNames = di.GetFiles("*.xml");
                        foreach (System.IO.FileInfo fileName in fileNames)
                        {
                            // A file that fails to load, or a Technique missing any of its four
                            // child elements, stops that file at that point; techniques already
                            // read from it stay registered and the remaining files are still read.
                            try
                            {
                                delDoc.Load(fileName.FullName);
                                XmlNodeList techniqueList = delDoc.SelectNodes("//Technique");
                                foreach (XmlNode technique in techniqueList)
                                {
                                    XmlNode techName = technique.SelectSingleNode("Name");
                                    XmlNode typeID = technique.SelectSingleNode("TypeID");
                                    XmlNode isMsDevice = technique.SelectSingleNode("IsMSDevice");
                                    XmlNode connectionInfo = technique.SelectSingleNode("DefaultConnectionInfo");
                                    // IsMSDevice and TypeID must be integer text; e.g. "1" marks
                                    // an MS technique, while "0" routes the entry to
                                    // SetLCDeviceInfo.
                                    long isMSDev = Convert.ToInt64(isMsDevice.InnerText);
                                    string default_ip = connectionInfo.InnerText.Trim();
                                    long type_id = Convert.ToInt64(typeID.InnerText);
                                    string tech_name = techName.InnerText;
                                    // IsMSDevice 1 registers an MS technique and enables its radio
                                    // button. Any other value only sets a default address for ADC,
                                    // LC or TELBEZO.
                                    if (isMSDev == 1)
                                    {
                                        SetMSTechniqueInfo(type_id, tech_name, default_ip);
                                    }
                                    else
                                    {                                        
                                        SetLCDeviceInfo(type_id,default_ip);                                        
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1, "ReadTechniqueInfoFiles", ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "ReadTechniqueInfoFiles");
            }
        }

        /// <summary>
        /// Stores a non-MS default connection text in the shared device_default_IP fields that
        /// InitializeUI copies into the boxes.
        /// </summary>
        private void SetLCDeviceInfo(long lTypeID, string strDefaultConnectionInfo)
        {
            TraceMe.Entry(TraceLevel.L1, "SetLCDeviceInfo");
            // Only ADC, LC and TELBEZO defaults are kept. Other non-MS type ids are ignored, and CE
            // takes the LC default in InitializeUI.
            switch (lTypeID)
            {
                case (long)AgtVoyTypeID.SCIC_ADC_402:
                    device_default_IP.ADC_IP = strDefaultConnectionInfo;
                    break;
                case (long)AgtVoyTypeID.SCIC_LC_407:
                    device_default_IP.LC_IP = strDefaultConnectionInfo;
                    break;
                case (long)AgtVoyTypeID.SCIC_TELBEZO_446:
                    device_default_IP.TELBEZO_COMPORT = strDefaultConnectionInfo;
                    break;
            }
            TraceMe.Exit(TraceLevel.L1,"SetLCDeviceInfo");
        }

        /// <summary>
        /// Reports whether the cluster address changed between entering and leaving a box. Example:
        /// "hostA" then "hostA" gives false, "hostA" then "hostB" or "" then "hostA" gives true,
        /// and both empty gives false. The comparison is exact, so a change of case counts as a
        /// change.
        /// </summary>
        private bool IsDeviceDiscoveryMandatory()
        {
            if (string.IsNullOrEmpty(prevIP) && string.IsNullOrEmpty(newIP))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(prevIP) && !string.IsNullOrEmpty(newIP) && newIP == prevIP)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// GetConfiguredModules.
        /// Discover the devices behind the LC/CE cluster and return the configured modules.
        /// </summary>
        private IVoyModule[] GetConfiguredModules(out DialogResult dlgResult)
        {
            string funcName = "frmInstrConfig.GetConfiguredModules";
            TraceMe.Entry(TraceLevel.L2, funcName);
            try
            {
                 dlgResult = DialogResult.Yes;

                IVoyModule[] previouslyConfiguredModules = m_InstrConfigRW.GetConfiguredModule();

                // The address and module name come from whichever cluster box is enabled, LC
                // first; the names match the DevIDs written by ConfigureLCDevice and
                // ConfigureCEDevice.
                string ipAddress = textBoxIPLC.Enabled ? textBoxIPLC.Text : textBoxIPCE.Enabled ? textBoxIPCE.Text : string.Empty;
                string machineName = textBoxIPLC.Enabled ? "LC_1" : textBoxIPCE.Enabled ? "CECluster_1" : string.Empty;
                IVoyModuleType LCModuleType = m_InstrConfigRW.GetModuleType(machineName);

                IFensaVanRW instrConfigRW = m_InstrConfigRW;

                try
                {                    
                    //Update previously confiugred module to device connection engine.
                    if (previouslyConfiguredModules != null && previouslyConfiguredModules.Length > 0)
                    {
                        m_deviceConnectionEngine.SetPreviousConfiguredModules(ref previouslyConfiguredModules);                        
                    }
                                        
                    // instrConfigRW is passed by ref, so the reorder and the reread below use
                    // whatever reference the engine leaves in it.
                    m_deviceConnectionEngine.RCDiscoverDevice(ref instrConfigRW, LCModuleType, ipAddress);

                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(TraceLevel.L2, "frmInstrConfig.GetConfiguredModules", ex.ToString());
                    // A discovery failure is rethrown with the auto-configuration message, which
                    // btnDeviceConfig_Click shows to the user.
                    throw new Exception(Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.Auto_Config_Failed, ex);
                }
                // Reordering runs before the reread, so the returned array is in the reordered
                // sequence.
                instrConfigRW.ReOrderDevice(true);

                previouslyConfiguredModules = instrConfigRW.GetConfiguredModule();

                return previouslyConfiguredModules;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L2, funcName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L2, funcName);
            }
        }

        #region UIProcessing
        /// <summary>
        /// InitializeUI.
        /// Retrive data from TechDetails xml and Initialize UI
        /// </summary>
        /// <returns>True on success, false on failure</returns>
        private bool InitializeUI()
        {
            // Resets every control, copies the defaults from the technique files, then applies the
            // saved configuration device by device. Setting Checked on radios and boxes here fires
            // their handlers, which also change enabled states and m_msTypeID. Any exception is
            // reported and returns false.
            TraceMe.Entry(TraceLevel.L1, "InitializeUI");
            try
            {
                IVoyInstrInfo InstrInfo = m_InstrConfigRW.GetInstr();
                if (InstrInfo != null)
                {
                    textBoxInstName.Text = InstrInfo.InstrName;
                }
                // All choices are cleared before defaults and saved state are applied, so the
                // saved configuration alone decides what ends checked.
                radioButtonTOF.Checked = false;
                radioButtonQTOF.Checked = false;
                radioButtonQqQ.Checked = false;

                textBoxIPTOF.Enabled = false;
                textBoxIPQTOF.Enabled = false;
                textBoxIPQqQ.Enabled = false;

                radioButtonCE.Checked = false;
                radioButtonLC.Checked = false;
                textBoxIPLC.Enabled = false;
                textBoxIPCE.Enabled = false;
                btnDeviceConfig.Enabled = false;

                checkBoxADC.Checked = false;
                textBoxIPADC.Enabled = false;

                checkBoxTELBEZO.Checked = false;
                textBoxCOMPortTELBEZO.Enabled = false;

                textBoxIPTOF.Text = device_default_IP.TOF_IP;
                textBoxIPQTOF.Text = device_default_IP.QTOF_IP;
                textBoxIPQqQ.Text = device_default_IP.QQQ_IP;

                textBoxIPLC.Text = device_default_IP.LC_IP;
                // The CE box starts from the LC default; no separate CE default is read from the
                // technique files.
                textBoxIPCE.Text = device_default_IP.LC_IP;  

                textBoxIPADC.Text = device_default_IP.ADC_IP;

                textBoxCOMPortTELBEZO.Text = device_default_IP.TELBEZO_COMPORT;

                //Load MS Techniques and default TCPIP connection information.
                if (m_disabledMSSelection == false)
                {
                    // The radios exclude each other, so checking QQQ, then QTOF, then TOF leaves
                    // the last available one selected; with all three available, TOF is
                    // preselected. Each check also runs the radio's handler, which sets
                    // m_msTypeID.
                    if (m_EnableTOF || m_EnableQTOF || m_EnableQQQ)
                    {
                        checkBoxMassSpec.Checked = true;
                        if (m_EnableQQQ)
                        {
                            radioButtonQqQ.Checked = true;
                        }
                        if (m_EnableQTOF)
                        {
                            radioButtonQTOF.Checked = true;
                        }
                        if (m_EnableTOF)
                        {
                            radioButtonTOF.Checked = true;
                        }
                    }
                    else
                    {
                        checkBoxMassSpec.Checked = false;
                        checkBoxMassSpec.Enabled = false;
                    }
                }
                else
                {
                    checkBoxMassSpec.Checked = false;
                    checkBoxMassSpec.Enabled = false;
                }
                


                bool bIsDevConfigured = false;
                bool bIsMSDevConfigured = false; 
                string strConnectionInfo = string.Empty;

                //QQQ
                bIsDevConfigured = m_InstrConfigRW.IsDevConfigured((int)AgtVoyTypeID.SCIC_QQQ_443 );
                // Saved connection text replaces the default only when non-empty, even for a
                // device not marked configured.
                strConnectionInfo = m_InstrConfigRW.GetDevConnectionInfo((int)AgtVoyTypeID.SCIC_QQQ_443);
                if (string.IsNullOrEmpty(strConnectionInfo) == false)
                {
                    textBoxIPQqQ.Text = strConnectionInfo;
                }
                // Saved state overrides the preselection. If several MS types were saved as
                // configured, the last one checked here, TOF, stays selected.
                if (bIsDevConfigured)
                {
                    radioButtonQqQ.Checked = true;
                    // With MS selection disabled by the command line, a saved MS address is shown
                    // but cannot be edited.
                    if (m_disabledMSSelection == false)
                    {
                        textBoxIPQqQ.Enabled = true;    
                    }
                    else
                    {
                        textBoxIPQqQ.Enabled = false;
                    }
                    
                    bIsMSDevConfigured = true;
                }
                //QTOF
                bIsDevConfigured = m_InstrConfigRW.IsDevConfigured((int)AgtVoyTypeID.SCIC_QTOF_442);
                strConnectionInfo = m_InstrConfigRW.GetDevConnectionInfo((int)AgtVoyTypeID.SCIC_QTOF_442);
                if (string.IsNullOrEmpty(strConnectionInfo) == false)
                {
                    textBoxIPQTOF.Text = strConnectionInfo;                    
                }
                if (bIsDevConfigured)
                {
                    radioButtonQTOF.Checked = true;
                    if (m_disabledMSSelection == false)
                    {
                        textBoxIPQTOF.Enabled = true;    
                    }
                    else
                    {
                        textBoxIPQTOF.Enabled = false;
                    }
                    
                    bIsMSDevConfigured = true;
                }
                //TOF
                bIsDevConfigured = m_InstrConfigRW.IsDevConfigured((int)AgtVoyTypeID.SCIC_TOF_427);
                strConnectionInfo = m_InstrConfigRW.GetDevConnectionInfo((int)AgtVoyTypeID.SCIC_TOF_427);
                if (string.IsNullOrEmpty(strConnectionInfo) == false)
                {
                    textBoxIPTOF.Text = strConnectionInfo;
                }
                if (bIsDevConfigured)
                {
                    radioButtonTOF.Checked = true;
                    if (m_disabledMSSelection == false)
                    {
                        textBoxIPTOF.Enabled = true;    
                    }
                    else
                    {
                        textBoxIPTOF.Enabled = false;
                    }
                    bIsMSDevConfigured = true;
                }

                
                // On a first run the mass spec box follows the available techniques; otherwise it
                // follows whether any MS device was saved as configured.
                if (m_IsFirstTimeInitialization)
                {
                    if (m_disabledMSSelection == false)
                    {
                        if ( m_EnableQQQ || m_EnableQTOF || m_EnableTOF )
                        {
                            checkBoxMassSpec.Checked = true;
                        }
                    }
                    else
                    {
                        checkBoxMassSpec.Checked = false;
                    }
                }
                else
                {
                    if (bIsMSDevConfigured)
                    {
                        checkBoxMassSpec.Checked = true; //On Configuration
                    }
                    else
                    {
                        checkBoxMassSpec.Checked = false;
                    }
                }
                //LC
                bIsDevConfigured = m_InstrConfigRW.IsDevConfigured((int)AgtVoyTypeID.SCIC_LC_407);
                strConnectionInfo = m_InstrConfigRW.GetDevConnectionInfo((int)AgtVoyTypeID.SCIC_LC_407);
                if (string.IsNullOrEmpty(strConnectionInfo) == false)
                {
                    textBoxIPLC.Text = strConnectionInfo;
                }
                // Checking a cluster radio also runs its handler, which checks the cluster box and
                // enables the device button.
                if (bIsDevConfigured)
                {
                    radioButtonLC.Checked = true;
                    textBoxIPLC.Enabled= true;
                }
                else
                {
                    textBoxIPLC.Enabled = false;
                }
                //CE
                bIsDevConfigured = m_InstrConfigRW.IsDevConfigured((int)AgtVoyTypeID.SCIC_CECLUSTER_408);
                strConnectionInfo = m_InstrConfigRW.GetDevConnectionInfo((int)AgtVoyTypeID.SCIC_CECLUSTER_408);
                if (string.IsNullOrEmpty(strConnectionInfo) == false)
                {
                    textBoxIPCE.Text = strConnectionInfo;
                }
                if (bIsDevConfigured)
                {
                    radioButtonCE.Checked = true;
                    textBoxIPCE.Enabled = true;
                }
                else
                {
                    textBoxIPCE.Enabled = false;
                }

                // The cluster box and the device button end up following whether either cluster
                // radio is checked.
                if (radioButtonCE.Checked == true || radioButtonLC.Checked == true ) 
                {
                    checkBoxLC_CE.Checked = true;
                    btnDeviceConfig.Enabled = true;
                }
                else
                {
                    checkBoxLC_CE.Checked = false;
                    btnDeviceConfig.Enabled = false;
                }
                
                //ADC
                bIsDevConfigured = m_InstrConfigRW.IsDevConfigured((int)AgtVoyTypeID.SCIC_ADC_402);
                strConnectionInfo = m_InstrConfigRW.GetDevConnectionInfo((int)AgtVoyTypeID.SCIC_ADC_402);
                if (string.IsNullOrEmpty(strConnectionInfo) == false)
                {
                    textBoxIPADC.Text = strConnectionInfo;
                }
                // An ADC not saved as configured keeps the unchecked state set at the start, with
                // only its address text updated.
                if (bIsDevConfigured)
                {
                    checkBoxADC.Checked = true;
                    textBoxIPADC.Enabled = true;
                }

                //TELBEZO
                
                if (IsTELBEZOInstalled() == false)
                {
                    // Without the TELBEZO tools the box is disabled and shows the default port,
                    // whatever the saved configuration holds.
                    checkBoxTELBEZO.Enabled = false;
                    checkBoxTELBEZO.Checked = false;
                    textBoxCOMPortTELBEZO.Enabled = false;
                    textBoxCOMPortTELBEZO.Text = device_default_IP.TELBEZO_COMPORT;
                }
                else
                {                    
                    bIsDevConfigured = m_InstrConfigRW.IsDevConfigured((int)AgtVoyTypeID.SCIC_TELBEZO_446);
                    strConnectionInfo = m_InstrConfigRW.GetDevConnectionInfo((int)AgtVoyTypeID.SCIC_TELBEZO_446);
                    if (string.IsNullOrEmpty(strConnectionInfo) == false)
                    {
                        textBoxCOMPortTELBEZO.Text = strConnectionInfo;
                    }
                    if (bIsDevConfigured)
                    {
                        checkBoxTELBEZO.Checked = true;
                        textBoxCOMPortTELBEZO.Enabled = true;
                    }
                }                            
            }
            catch (Exception ex)
            {
                // The message carries only the exception text; form1_Load closes the form when
                // this returns false.
                TraceMe.TraceException(TraceLevel.L1, "InitializeUI", ex.ToString());
                InstrCfgUtils.ErrorMsgBox( "Unhandled Exception \n\n" + ex.Message);
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "InitializeUI");
            }

            return true;
        }

        /// <summary>
        /// InitializeCTCUI.
        /// Initializes TELBEZO UI data from CTCPAL DD
        /// </summary>
        private void InitializeCTCUI()
        {
            // Fills the TELBEZO controls from a driver found in m_CollDevices rather than from the
            // saved XML; the shown COM port is read from the driver's COMPort key.
            TraceMe.Entry(TraceLevel.L1, "InitializeCTCUI");
            //TELBEZO
            if(IsTELBEZOInstalled() == false )
            {
                checkBoxTELBEZO.Enabled = false;
                checkBoxTELBEZO.Checked = false;
                textBoxCOMPortTELBEZO.Enabled = false;
                textBoxCOMPortTELBEZO.Text = device_default_IP.TELBEZO_COMPORT;
                TraceMe.Exit(TraceLevel.L1, "InitializeCTCUI");
                return;                
            }
            
            if (IsDevicePresnt((long)AgtVoyTypeID.SCIC_TELBEZO_446))
            {
                checkBoxTELBEZO.Checked = true;
                textBoxCOMPortTELBEZO.Enabled = true;
                
                // GetDevice finds a match here because IsDevicePresnt just found the same type id
                // in the same dictionary.
                IChemDataAccess objDD = GetDevice((long)AgtVoyTypeID.SCIC_TELBEZO_446).DataAccess;
                string LocStr = "reg[configuration].obj[1].ndr[COMPort]";
                object value;
                value = objDD.Get(LocStr, "VARIANT", 0);
                textBoxCOMPortTELBEZO.Text = value.ToString();                
            }
            else
            {
                checkBoxTELBEZO.Checked = false;
                textBoxCOMPortTELBEZO.Enabled = false;
                textBoxCOMPortTELBEZO.Text = device_default_IP.TELBEZO_COMPORT;
            }
            TraceMe.Exit(TraceLevel.L1, "InitializeCTCUI");
        }

        /// <summary>
        /// InitializeADCUI.
        /// Initializes ADC UI data
        /// </summary>
        private void InitializeADCUI()
        {
            // Same pattern for the ADC: a found driver supplies the address from its LinkAddress
            // key; otherwise the default address is shown and the box disabled.
            TraceMe.Entry(TraceLevel.L1, "InitializeADCUI");
            
            if (IsDevicePresnt((long)AgtVoyTypeID.SCIC_ADC_402))
            {
                checkBoxADC.Checked = true;
                textBoxIPADC.Enabled = true;
                string LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
                IChemDataAccess objDD = GetDevice((long)AgtVoyTypeID.SCIC_ADC_402).DataAccess;
                object value;
                value = objDD.Get(LocStr, "VARIANT", 0);
                textBoxIPADC.Text = value.ToString();
            }
            else
            {
                checkBoxADC.Checked = false;
                textBoxIPADC.Enabled = false;
                textBoxIPADC.Text = device_default_IP.ADC_IP;

            }
            TraceMe.Exit(TraceLevel.L1, "InitializeADCUI");
        }

        /// <summary>
        /// InitializeClusterUI.
        /// Initializes Cluster UI data
        /// </summary>
        private void InitializeClusterUI()
        {
            // Only the LC radio is set from the device list. With no LC device the cluster box and
            // LC radio are unchecked and the LC box gets the default text.
            TraceMe.Entry(TraceLevel.L1, "InitializeClusterUI");
            //LC           
            if (IsDevicePresnt((long)AgtVoyTypeID.SCIC_LC_407))
            {
                checkBoxLC_CE.Checked = true;
                radioButtonLC.Checked = true;
                textBoxIPLC.Enabled = true;
                btnDeviceConfig.Enabled = true;
                string LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
                IChemDataAccess objDD = GetDevice((long)AgtVoyTypeID.SCIC_LC_407).DataAccess;
                object value;
                value = objDD.Get(LocStr, "VARIANT", 0);
                textBoxIPLC.Text = value.ToString();
                
            }
            else
            {
                checkBoxLC_CE.Checked = false;
                radioButtonLC.Checked = false;                
                textBoxIPLC.Text = device_default_IP.LC_IP;
            }                
            
            TraceMe.Exit(TraceLevel.L1, "InitializeClusterUI");
        }

        /// <summary>
        /// InitializeMSFrame.
        /// Initializes MS data
        /// </summary>
        private void InitializeMSFrame()
        {
            // Resets all MS choices to defaults, then selects the type found in m_CollDevices,
            // checking TOF, then QTOF, then QQQ, and reads its LinkAddress. The technique saved in
            // the instrument info file then wins for TOF or QTOF and fills that box with the
            // address read first; any other saved result keeps the first selection.
            TraceMe.Entry(TraceLevel.L1, "InitializeMSFrame");
            string LocStr = string.Empty;
            object value = null;
            radioButtonTOF.Checked = false;
            radioButtonQTOF.Checked = false;
            radioButtonQqQ.Checked = false;

            textBoxIPTOF.Enabled = false;
            textBoxIPQTOF.Enabled = false;
            textBoxIPQqQ.Enabled = false;

            textBoxIPTOF.Text = device_default_IP.TOF_IP;
            textBoxIPQTOF.Text = device_default_IP.QTOF_IP;
            textBoxIPQqQ.Text = device_default_IP.QQQ_IP;

            CDevice myDev = null;
            long ctype = 0;
            long type_id = 0;
            if (IsMSDevicePresent(out ctype))
            {
                switch (ctype)
                {
                    case (long)AgtVoyTypeID.SCIC_TOF_427:
                        radioButtonTOF.Checked = true;
                        radioButtonQTOF.Checked = false;
                        radioButtonQqQ.Checked = false;

                        textBoxIPTOF.Enabled = true;
                        textBoxIPQTOF.Enabled = false;
                        textBoxIPQqQ.Enabled = false;

                        LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
                        myDev = GetDevice((long)AgtVoyTypeID.SCIC_TOF_427);
                        if (myDev != null)
                        {
                            IChemDataAccess objDDTOF = myDev.DataAccess;
                            value = objDDTOF.Get(LocStr, "VARIANT", 0);
                        }
                        break;
                    case (long)AgtVoyTypeID.SCIC_QTOF_442:
                        radioButtonTOF.Checked = false;
                        radioButtonQTOF.Checked = true;
                        radioButtonQqQ.Checked = false;

                        textBoxIPTOF.Enabled = false;
                        textBoxIPQTOF.Enabled = true;
                        textBoxIPQqQ.Enabled = false;

                        LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
                        myDev = GetDevice((long)AgtVoyTypeID.SCIC_QTOF_442);
                        if (myDev != null)
                        {
                            IChemDataAccess objDDQTOF = myDev.DataAccess;
                            value = objDDQTOF.Get(LocStr, "VARIANT", 0);
                        }
                        break;
                    case (long)AgtVoyTypeID.SCIC_QQQ_443:
                        radioButtonTOF.Checked = false;
                        radioButtonQTOF.Checked = false;
                        radioButtonQqQ.Checked = true;

                        textBoxIPTOF.Enabled = false;
                        textBoxIPQTOF.Enabled = false;
                        textBoxIPQqQ.Enabled = true;

                        LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
                        myDev = GetDevice((long)AgtVoyTypeID.SCIC_QQQ_443);
                        if (myDev != null)
                        {
                            IChemDataAccess objDDQQQ = myDev.DataAccess;
                            value = objDDQQQ.Get(LocStr, "VARIANT", 0);
                            // Only the QQQ case writes the address here; TOF and QTOF addresses
                            // are written in the second switch.
                            textBoxIPQqQ.Text = value.ToString();
                        }
                        break;
                }
                // GetMSTechnique returns -1 when nothing usable is saved, which matches no case
                // below.
                type_id = GetMSTechnique();
                switch (type_id)
                {
                    case (long)AgtVoyTypeID.SCIC_TOF_427:
                        radioButtonTOF.Checked = true;
                        radioButtonQTOF.Checked = false;
                        radioButtonQqQ.Checked = false;

                        textBoxIPTOF.Enabled = true;
                        textBoxIPQTOF.Enabled = false;
                        textBoxIPQqQ.Enabled = false;
                        if (value != null)
                        {
                            textBoxIPTOF.Text = value.ToString();
                        }
                        break;
                    case (long)AgtVoyTypeID.SCIC_QTOF_442:
                        radioButtonTOF.Checked = false;
                        radioButtonQTOF.Checked = true;
                        radioButtonQqQ.Checked = false;

                        textBoxIPTOF.Enabled = false;
                        textBoxIPQTOF.Enabled = true;
                        textBoxIPQqQ.Enabled = false;
                        if (value != null)
                        {
                            textBoxIPQTOF.Text = value.ToString();
                        }
                        break;
                } 
            }
            
            TraceMe.Exit(TraceLevel.L1, "InitializeMSFrame");
        }

        #endregion

        /// <summary>
        /// ValidateMSIP.
        /// Validate IP on MS Frame of UI
        /// </summary>
        /// <returns>True on Success and False on Failure</returns>
        private bool ValidateMSIP()
        {
            // Validates the box of the checked MS radio; at most one can be checked, and with none
            // checked the result is true.
            TraceMe.Entry(TraceLevel.L1, "ValidateMSIP");
            if (radioButtonQqQ.Checked == true)
            {
                return ValidateIP(textBoxIPQqQ);
            }
            if (radioButtonQTOF.Checked == true)
            {
                return ValidateIP(textBoxIPQTOF);
            }
            if (radioButtonTOF.Checked == true)
            {
                return ValidateIP(textBoxIPTOF);
            }
            TraceMe.Exit(TraceLevel.L1, "ValidateMSIP");
            return true;
        }

        /// <summary>
        /// ValidateCTCCOMPort.
        /// Validate CTCCOM on TELBEZO Frame of UI
        /// </summary>
        /// <returns>True on Success and False on Failure</returns>
        private bool ValidateCTCCOMPort()
        {
            // Accepts whole numbers 1 to 16 inclusive after trimming: "1" and "16" pass, while
            // "0", "17", "" and "COM3" set the error icon and return false. A disabled box always
            // passes and its icon is left as it was.
            TraceMe.Entry(TraceLevel.L1, "ValidateCTCCOMPort");
            bool bRetVal = true;
            if (textBoxCOMPortTELBEZO.Enabled == true)
            {
                try
                {
                    long port = Convert.ToInt64(textBoxCOMPortTELBEZO.Text.Trim());
                    if (port >= 1 && port <= 16)
                    {
                        errorProvider.SetError(textBoxCOMPortTELBEZO, string.Empty);
                    }
                    else
                    {
                        errorProvider.SetError(textBoxCOMPortTELBEZO, Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.IDS_ERR_TELBEZO_PORTNUMBER);
                        bRetVal = false;
                    }
                }
                catch (Exception ex)
                {
                    errorProvider.SetError(textBoxCOMPortTELBEZO, Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.IDS_ERR_TELBEZO_PORTNUMBER);
                    TraceMe.TraceException(TraceLevel.L1, "ValidateCTCCOMPort", ex.ToString());
                    bRetVal = false;
                }
            }
            TraceMe.Exit(TraceLevel.L1, "ValidateCTCCOMPort");
            return bRetVal;
        }       

        /// <summary>
        /// ValidateIP.
        /// Validate if given IP address is valid or not
        /// </summary>
        /// <param name="txtIP">IP address</param>
        /// <returns>True - For success; False - For failure</returns>
        /// 
        private bool ValidateIP(TextBox txtIP)
        {
            // Runs InstrCfgUtils.ValidateIP on the trimmed text. On success the box receives the
            // text that call hands back, which may differ from what was typed, and the icon is
            // cleared. A disabled box returns true. Exceptions are traced and rethrown.
            string funcName = "ValidateIP";
            TraceMe.Entry(TraceLevel.L1, funcName);
            try
            {
                string errorMessage = string.Empty;
                if (txtIP.Enabled)
                {
                    string sIPAddress = txtIP.Text.Trim();

                    bool bret = InstrCfgUtils.ValidateIP(ref sIPAddress, out errorMessage);
                    if (!bret)
                    {
                        errorProvider.SetError(txtIP, errorMessage);
                    }
                    else
                    {
                        txtIP.Text = sIPAddress;
                        errorProvider.SetError(txtIP, string.Empty);
                    }
                    return bret;
                }
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1, funcName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, funcName);
            }
        }

        /// <summary>
        /// GetInstrumentLocation.
        /// Build the instrument folder below the customer home.
        /// </summary>
        /// <returns>Instrument folder path</returns>
        private string GetInstrumentLocation()
        {
            // Example: with an empty instrument name the result is the customer home joined with
            // instr\default; with name X it is the home joined with instr\X.
            TraceMe.Entry(TraceLevel.L1, "GetInstrumentLocation");

            string strInstrLocation = m_objSysUtilsWrapper.GetPicardCustomerHome();
            
            if (string.IsNullOrEmpty(m_strInstrName))
            {
                strInstrLocation = Path.Combine(strInstrLocation, AGTPIC_SYS_INSTRUMENT_ROOT_DIR + AGTPIC_SYS_DEFAULT_INSTRUMENT);
            }
            else
            {
                strInstrLocation = Path.Combine(strInstrLocation, AGTPIC_SYS_INSTRUMENT_ROOT_DIR + m_strInstrName);
            }

            TraceMe.Exit(TraceLevel.L1, "GetInstrumentLocation");
            return strInstrLocation;
        }
        /// <summary>
        /// Points the form's help provider at the help file from the wrapper and opens the topic id
        /// constant; the wrapper must already exist.
        /// </summary>
        public void InitializeHelpSystem()
        {
            TraceMe.Entry(TraceLevel.L1, "InitializeHelpSystem");
            this.helpProvider.HelpNamespace = m_objSysUtilsWrapper.GetPicardHelpFile();
            helpProvider.SetHelpKeyword(this, HLP_INSTR_CONFIG_INSTR_DETAILS);
            helpProvider.SetHelpNavigator(this, HelpNavigator.TopicId);
            TraceMe.Exit(TraceLevel.L1, "InitializeHelpSystem");
        }
        /// <summary>
        /// ReleaseConfig.
        /// Release all device driver IMO
        /// </summary>
        /// <param name="objMSDD">Should not be null</param>
        /// <param name="objADCDD">Could be null</param>
        /// <param name="objCTCDD">Could be null</param>
        private void ReleaseConfig(IChemDataAccess objMSDD, IChemDataAccess objADCDD, IChemDataAccess objCTCDD)
        {
            // Releases each of the three driver references passed in, whether it was created or is
            // still null.
            TraceMe.Entry(TraceLevel.L1,"ReleaseConfig");
            m_objSysUtilsWrapper.ReleaseIMO(objMSDD);
            objMSDD = null;
            m_objSysUtilsWrapper.ReleaseIMO(objADCDD);
            objADCDD = null;
            m_objSysUtilsWrapper.ReleaseIMO(objCTCDD);
            objCTCDD = null;
            TraceMe.Exit(TraceLevel.L1,"ReleaseConfig");
        }




        /// <summary>
        /// SaveConfig.
        /// Save device driver settings on valid device driver IMO
        /// </summary>
        /// <param name="objMSDD">Should not be null</param>
        /// <param name="objADCDD">Could be null</param>
        /// <param name="objCTCDD">Could be null</param>
        /// <param name="msTypeId">Type id of MS device to determine QQQ or TOF or QTOF</param>
        /// <returns>True - for success; False - for failure</returns>
        private bool SaveConfig(IChemDataAccess objMSDD, IChemDataAccess objADCDD, IChemDataAccess objCTCDD, long msTypeId)
        {
            TraceMe.Entry(TraceLevel.L1, "frmInstrConfig.SaveConfig");
            try
            {
                // With an MS driver the selected type is recorded; without one, type 0 is passed
                // and SetMSTechnique writes an empty technique name.
                if (objMSDD != null)
                {
                    if (SetMSTechnique(msTypeId)==false)
                    {
                        return false;
                    }
                }
                else
                {
                    if (SetMSTechnique(0) == false)
                    {
                        return false;
                    }
                }

                // All three drivers are saved and released in this order, even when the ADC or TELBEZO
                // driver is null because that device was not selected. SaveInstrConfig has already
                // run before this method, so a technique failure above leaves the XML saved but
                // the drivers unsaved and unreleased.
                m_objSysUtilsWrapper.VoySaveIMO(objMSDD);
                m_objSysUtilsWrapper.ReleaseIMO(objMSDD);
                objMSDD = null;
                m_objSysUtilsWrapper.VoySaveIMO(objADCDD);
                m_objSysUtilsWrapper.ReleaseIMO(objADCDD);
                objADCDD = null;
                m_objSysUtilsWrapper.VoySaveIMO(objCTCDD);
                m_objSysUtilsWrapper.ReleaseIMO(objCTCDD);
                objCTCDD = null;
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1, "frmInstrConfig.SaveConfig", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "frmInstrConfig.SaveConfig");
            }
        }

        /// <summary>
        /// GetDevice.
        /// Retrieve the perticular device from device list.
        /// </summary>
        /// <param name="typeid">Device instance type id</param>
        /// <returns>Device instance</returns>
        private CDevice GetDevice(long typeid)
        {
            // Scans m_CollDevices in order and returns the first entry whose key's third part
            // equals typeid as a number. A key whose third part is not a number throws, and the
            // catch returns null for the whole search.
            TraceMe.Entry(TraceLevel.L1, "GetDevice");
            CDevice device = null;
            try
            {
                Dictionary<string, CDevice>.Enumerator enu1 = m_CollDevices.GetEnumerator();
                while (enu1.MoveNext())
                {
                    string devID = string.Empty;
                    string devRev = string.Empty;
                    string devTypeID = string.Empty;
                    Tokanize(enu1.Current.Key, ref devID, ref devRev, ref devTypeID);
                    if (typeid == Convert.ToInt64(devTypeID))
                    {
                        device = enu1.Current.Value;
                        break;
                    }
                }
            }
            catch
            {
                TraceMe.TracePrint(TraceLevel.L1, "GetDevice", "Error:- device=null");
                device = null;
            }
            TraceMe.Exit(TraceLevel.L1, "GetDevice");
            return device;
        }

        /// <summary>
        /// IsDevicePresnt.
        /// Check whether given device type is present in device list or not
        /// </summary>
        /// <param name="typeid">Device instance type id</param>
        /// <returns>True if the device is present</returns>
        private bool IsDevicePresnt(long typeid)
        {
            // Same scan as GetDevice, returning only whether a match exists; a non-numeric key
            // part ends the scan with false.
            TraceMe.Entry(TraceLevel.L1, "IsDevicePresnt");
            bool bRetVal = false;
            try
            {
                Dictionary<string, CDevice>.Enumerator enu1 = m_CollDevices.GetEnumerator();
                while (enu1.MoveNext())
                {
                    string devID = string.Empty;
                    string devRev = string.Empty;
                    string devTypeID = string.Empty;
                    Tokanize(enu1.Current.Key, ref devID, ref devRev, ref devTypeID);
                    if (typeid == Convert.ToInt64(devTypeID))
                    {
                        bRetVal = true;
                        break;
                    }
                }
            }
            catch
            {
                TraceMe.TracePrint(TraceLevel.L1, "IsDevicePresnt", "Error:- bRetVal = false");
                bRetVal = false;
            }
            TraceMe.Exit(TraceLevel.L1, "IsDevicePresnt");
            return bRetVal;
        }

       /// <summary>
       /// IsMSDevicePresent.
       /// Determine whether a MS device is present in device list or not .
        /// </summary>
        /// <param name="typeid">Sends out the type id of MS device found to determine QQQ or TOF or QTOF</param>
        /// <returns>True - If MS device found; False - If Not found</returns>
       private bool IsMSDevicePresent(out long typeid)
        {
            // Order decides the result when several MS types are present: TOF first, then QTOF,
            // then QQQ. typeid is 0 when none is found.
            TraceMe.Entry(TraceLevel.L1,"IsMSDevicePresent");
            try
            {                
                bool TOF = IsDevicePresnt((long)AgtVoyTypeID.SCIC_TOF_427);
                bool QTOF = IsDevicePresnt((long)AgtVoyTypeID.SCIC_QTOF_442 );
                bool QQQ = IsDevicePresnt((long)AgtVoyTypeID.SCIC_QQQ_443);
                if (TOF == true)
                {
                    typeid=(long)AgtVoyTypeID.SCIC_TOF_427;
                    return true;
                }
                else if (QTOF == true)
                {
                    typeid=(long)AgtVoyTypeID.SCIC_QTOF_442;
                    return true;
                }
                else if (QQQ == true)
                {
                    typeid = (long)(AgtVoyTypeID.SCIC_QQQ_443);
                    return true;
                }
                else
                {
                    typeid=0;
                    return false;
                }
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "IsMSDevicePresent");
            }
        }

        /// <summary>
        /// SetMSTechniqueInfo.
        /// Collect all techniques and its connect information. This is the source of all available
        /// techniques.Devices could be configured only if the corresponding technique is loaded.
        /// </summary>
        /// <param name="type_id">Technique type id</param>
        /// <param name="techniqueName">Name of the technique</param>
        /// <param name="connectionInfo">Default IP or comport perticular to technique</param>        
        private void SetMSTechniqueInfo(long type_id, string techniqueName, string connectionInfo)
        {
            // Each known MS type enables its radio, sets its default address and registers its
            // name; other type ids are ignored. A second entry with the same id makes
            // Dictionary.Add throw after the flag and default were already set, and
            // ReadTechniqueInfoFiles catches that per file.
            TraceMe.Entry(TraceLevel.L1, "SetMSTechniqueInfo");
            switch (type_id)
            {
                case (long)AgtVoyTypeID.SCIC_TOF_427:
                    m_EnableTOF = true;
                    device_default_IP.TOF_IP = connectionInfo;                    
                    m_CollTechniques.Add(type_id, techniqueName);
                    break;
                case (long)AgtVoyTypeID.SCIC_QTOF_442:
                    m_EnableQTOF = true;
                    device_default_IP.QTOF_IP = connectionInfo;                    
                    m_CollTechniques.Add(type_id, techniqueName);
                    break;
                case (long)AgtVoyTypeID.SCIC_QQQ_443:
                    m_EnableQQQ = true;
                    device_default_IP.QQQ_IP = connectionInfo;                    
                    m_CollTechniques.Add(type_id, techniqueName);
                    break;
            }
            TraceMe.Exit(TraceLevel.L1, "SetMSTechniqueInfo");
        }

        /// <summary>
        /// SetMSTechnique.
        /// Open Instrument Details File and look for the Key :"ConfiguredMSDevice" and save value TOF or QTOF or QQQ 
        /// </summary>
        /// <param name="type_id">TOF or QTOF or QQQ</param>
        /// <returns>True - if success; False - If failure</returns>
        private bool SetMSTechnique(long type_id)
        {
            // Type 0 succeeds without a lookup; a known MS type succeeds only if its name was
            // registered from the technique files; any other id returns false without writing. On
            // success the name goes to the technique key, with m_strMSModel for QQQ; for type 0
            // the name written is empty.
            TraceMe.Entry(TraceLevel.L1,"SetMSTechnique");
            bool bRetVal = false;
            try
            {
                string techniqueName = string.Empty;

                switch (type_id)
                {
                    case 0:// type_id = 0 implies no ms technique
                        bRetVal = true ;                        
                        break;
                    case (long)AgtVoyTypeID.SCIC_TOF_427:
                        bRetVal = m_CollTechniques.TryGetValue(type_id, out techniqueName);
                        break;
                    case (long)AgtVoyTypeID.SCIC_QTOF_442:
                        bRetVal = m_CollTechniques.TryGetValue(type_id, out techniqueName);
                        break;
                    case (long)AgtVoyTypeID.SCIC_QQQ_443:
                        bRetVal = m_CollTechniques.TryGetValue(type_id, out techniqueName);
                        break;
                    default:
                        break;
                }
                if (bRetVal == true)
                {       
                    string strCustomerHome = m_systemHelper.GetCustomerHome();
                    string instrFilePath = Path.Combine(strCustomerHome, DefaultInstrConfigFile);
                    if (type_id == (long)AgtVoyTypeID.SCIC_QQQ_443)
                    {
                        m_systemHelper.WriteApplicationKeys(instrFilePath, new string[] { MSTechniqueKey, MSModelKey }, new string[] { techniqueName, m_strMSModel });
                    }
                    else
                    {
                        m_systemHelper.WriteApplicationKeys(instrFilePath, new string[] { MSTechniqueKey }, new string[] { techniqueName });
                    }
                }
                else
                {
                    bRetVal = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1, "SetMSTechnique", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1,"SetMSTechnique");
            }
            return bRetVal;
        }

        /// <summary>
        /// SetTOFHostKey.
        /// Writing the IP address to TOF IMO to perform a late bound call that instantiate TOF IMO hosted by this configurator process for any operation
        /// This IMO host is not exposed through registry and hence the late bound call that reads IP address from registry will be failed.
        /// Hence writing IP address to COM configuration registry for TOF that will exposes the IMO host for instantiation moniker.
        /// This is a direct prior of ms configuration registry with new host configuration value.        
        /// </summary>
        /// <param name="value">IP address of TOF Support services host/remote</param>
        /// <returns>return true - for success; false - for failure</returns>
        private bool SetTOFHostKey(string value)
        {
            // Writes the TOF host value through SetHostKey, creating the subkey when it does not
            // exist.
            return SetHostKey(TOFDD_HOST_REGISTRY_KEY, value);
        }

        /// <summary>
        /// GetTOFHostKey.
        /// Get TOF Host registry entry value from TOF IMO configuration.
        /// In-the case of No TOF device installed in the host or no registry inforamtion for
        /// TOF is found, the function will return default TOF ip address subnet.
        /// </summary>
        /// <returns>Configured registry value or the default TOF address</returns>
        private string GetTOFHostKey()
        {
            // Falls back to the TOF default address when the key is missing or its value is empty
            // or only whitespace.
            TraceMe.Entry(TraceLevel.L1,"GetTOFHostKey");
            string strHostKeyValue = GetHostKey(TOFDD_HOST_REGISTRY_KEY).Trim();
            if (string.IsNullOrEmpty(strHostKeyValue))
            {
                TraceMe.Exit(TraceLevel.L1, "GetTOFHostKey");
                return device_default_IP.TOF_IP;
            }
            TraceMe.Exit(TraceLevel.L1, "GetTOFHostKey");
            return strHostKeyValue;
        }


        /// <summary>
        /// SetHostKey.
        /// Set new value registry key specified.
        /// </summary>
        /// <param name="keyName">Registry key</param>
        /// <param name="value">Registry value</param>
        /// <returns>Return true - for success; false - for failure</returns>
        private bool SetHostKey(string keyName, string value)
        {
            // Opens the subkey for writing, creating it when absent, and sets its unnamed default
            // value as a string. Registry errors such as missing rights are traced and return
            // false.
            TraceMe.Entry(TraceLevel.L1,"SetHostKey");
            try
            {
                Microsoft.Win32.RegistryKey RegKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(keyName, true);
                if (RegKey != null)
                {
                    RegKey.SetValue(string.Empty, value, Microsoft.Win32.RegistryValueKind.String);
                    return true;
                }
                else
                {
                    RegKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(keyName);
                    if (RegKey != null)
                    {
                        RegKey.SetValue(string.Empty, value, Microsoft.Win32.RegistryValueKind.String);
                        return true;
                    }                    
                    return false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1,"SetHostKey",ex);
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1,"SetHostKey");
            }
        }

        /// <summary>
        /// GetHostKey.
        /// Get Host reigstry information for the key specified.
        /// </summary>
        /// <param name="keyName">Registry key</param>
        /// <returns>Configured value found for the key specified</returns>
        private string GetHostKey(string keyName)
        {
            // Returns the unnamed default value as text, or empty when the key is missing. A key
            // without a default value gives null from GetValue, so ToString throws and the catch
            // returns empty.
            TraceMe.Entry(TraceLevel.L1,"GetHostKey");
            try
            {
                Microsoft.Win32.RegistryKey objRegKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(keyName, true);
                if (objRegKey != null)
                {
                    return objRegKey.GetValue(string.Empty).ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1, "contextMenuStrip1_ItemClicked", ex.ToString());
                return string.Empty;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "contextMenuStrip1_ItemClicked");
            }
        }

        /// <summary>
        /// IsTELBEZOInstalled();
        /// Utility to determine if TELBEZO SDK tools are installed
        /// </summary>
        /// <returns>True if the TELBEZO configuration control could be created</returns>
        private bool IsTELBEZOInstalled()
        {
            TraceMe.Entry(TraceLevel.L1, "IsTELBEZOInstalled");

            try
            {
                // The TELBEZO control and blob handler are created once and cached. Later calls return
                // true without creating a new hidden form.
                if (m_ctlConfig != null && m_objGarbeVio != null)
                {
                    return true;
                }
                // The TELBEZO configuration control is hosted on a hidden form. If its ActiveX control
                // cannot be created, an exception is thrown and the TELBEZO tools count as not
                // installed.
                frmTELBEZODummy dummyFrm = new frmTELBEZODummy();
                if (dummyFrm != null && dummyFrm.axctlConfig1 != null)
                {
                    // The blob handler is created only after the hidden form's control exists;
                    // both fields are cached together, so either both are set or neither is.
                    garbeVio.cxmlHandlerClass cxmlHandlerClass = new garbeVio.cxmlHandlerClass();                     
                    if (cxmlHandlerClass != null)
                    {
                        m_ctlConfig = dummyFrm.axctlConfig1;
                        m_objGarbeVio = cxmlHandlerClass;
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1, "IsTELBEZOInstalled", ex.ToString());
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "IsTELBEZOInstalled");
            }
        }

        /// <summary>
        /// FillInfoToCTCSDK.
        /// Creating Xml Blob for TELBEZO tools and launch tool for updating PAL and serial com settings
        /// </summary>
        /// <param name="lPort">COM Port</param>
        /// <returns>true/false</returns>
        private bool FillInfoToCTCSDK(double lPort, string Path)
        {
            // Puts the port and destination folder on the cached control, takes its configuration
            // document and saves it as a config document into that folder. Convert.ToInt32 rounds
            // the double port, and callers pass whole numbers. When the tools are missing, or
            // anything throws, the result is false.
            TraceMe.Entry(TraceLevel.L1, "FillInfoToCTCSDK");
            try
            {
                if (IsTELBEZOInstalled())
                {
                    m_ctlConfig.ComPort = Convert.ToInt32(lPort);
                    m_ctlConfig.DestPathName = Path;
                    MSXML2.IXMLDOMDocument2 objDoc = m_ctlConfig.get_Config();
                    m_objGarbeVio.SaveXML(garbeVio.docType.docTypeConfig, Path, ref objDoc, string.Empty);
                    TraceMe.Exit(TraceLevel.L1, "FillInfoToCTCSDK --- True");
                    return true;
                }
                TraceMe.Exit(TraceLevel.L1, "FillInfoToCTCSDK --- False");
                return false;

            }
            catch
            {
                TraceMe.TracePrint(TraceLevel.L1, "FillInfoToCTCSDK", "FillInfoToCTCSDK --- False");
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "FillInfoToCTCSDK");
            }
        }

        /// <summary>
        /// GetMSTechnique.
        /// Open Instrument Details File and retrieve value of Key :"ConfiguredMSDevice" and return TOF or QQQ or QTOF 
        /// </summary>
        /// <returns>return type_id</returns>
        private long GetMSTechnique()
        {
            // Returns -1 when the instrument info file or its technique key is missing or the
            // saved name matches no registered technique. Otherwise it returns the type id whose
            // registered name equals the saved text exactly. Errors from reading the file are
            // rethrown.
            TraceMe.Entry(TraceLevel.L1, "frmInstrConfig.GetMSTechnique");
            long techID = -1;
            try
            {
                string availableTechnique = string.Empty;

                string instrFilePath = string.Empty;
                string strCusomerHome = m_systemHelper.GetCustomerHome();
                instrFilePath = Path.Combine(strCusomerHome, DefaultInstrConfigFile);
                if (!File.Exists(instrFilePath))
                {
                    return techID;
                }
               
                string[] values = m_systemHelper.ReadApplicationKeys(instrFilePath, new string[] { MSTechniqueKey });
                if (values == null || values.Length< 1)
                {
                    return techID;
                }
                availableTechnique = values[0];

                Dictionary<long, string>.KeyCollection techKeys = m_CollTechniques.Keys;
                Dictionary<long, string>.KeyCollection.Enumerator enu1 = techKeys.GetEnumerator();
                string techName;
                bool bRetVal; 
                while(enu1.MoveNext())
                {
                    techName = string.Empty;
                    bRetVal = m_CollTechniques.TryGetValue(enu1.Current, out techName);
                    if (bRetVal && availableTechnique == techName)
                    {
                        return enu1.Current;
                    }                    
                }
                return techID;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1,"frmInstrConfig.GetMSTechnique", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "frmInstrConfig.GetMSTechnique");
            }
        }

        /// <summary>
        /// chkBoxMassSpec_CheckedChanged.
        /// Hiding MS device and required usere to select one of the MS device sperately.
        /// </summary>        
        private void chkBoxMassSpec_CheckedChanged(object sender, EventArgs e)
        {
            // The MS choices follow the mass spec box through EnabledDisabledMSDevices.
            TraceMe.Entry(TraceLevel.L1, "chkBoxMassSpec_CheckedChanged");
            if (checkBoxMassSpec.Checked == true)
            {
                EnabledDisabledMSDevices(true);
            }
            else
            {
                EnabledDisabledMSDevices(false);
            }
            TraceMe.Exit(TraceLevel.L1, "chkBoxMassSpec_CheckedChanged");
                
        }

        /// <summary>
        /// EnabledDisabledMSDevices.
        /// Enable UI MS techniques detected in device list.
        /// </summary>        
        private void EnabledDisabledMSDevices(bool status)
        {
            // Enabling restores only the types found in the technique files, and each address box
            // follows its radio's checked state. Disabling turns off all six controls but keeps
            // the radios' checked state, which ConfigureMSDevice then ignores through its Enabled
            // test.
            TraceMe.Entry(TraceLevel.L1, "EnabledDisabledMSDevices");
            if (status == true)
            {
                if (m_EnableQQQ == true)
                {
                    radioButtonQqQ.Enabled = true;
                    textBoxIPQqQ.Enabled = radioButtonQqQ.Checked;
                }
                if (m_EnableQTOF == true)
                {
                    radioButtonQTOF.Enabled = true;
                    textBoxIPQTOF.Enabled = radioButtonQTOF.Checked;
                }
                if (m_EnableTOF == true)
                {
                    radioButtonTOF.Enabled = true;
                    textBoxIPTOF.Enabled = radioButtonTOF.Checked;
                }
                ApplyingTabStops();
            }
            else
            {
                radioButtonQqQ.Enabled = false;
                textBoxIPQqQ.Enabled = false;
                radioButtonQTOF.Enabled = false;
                textBoxIPQTOF.Enabled = false;
                radioButtonTOF.Enabled = false;
                textBoxIPTOF.Enabled = false;
            }  
            TraceMe.Exit(TraceLevel.L1, "EnabledDisabledMSDevices");
        }

        /// <summary>
        /// ApplyingTabStops.
        /// Applying Tab Stops to Different Controls.
        /// </summary>        
        private void ApplyingTabStops()
        {
            // Sets TabStop on each MS radio whose technique was found; radios for missing
            // techniques are left as they are.
            TraceMe.Entry(TraceLevel.L1, "frmInstrConfig.ApplyingTabStops");
            try
            {
                if (m_EnableQQQ == true)
                {
                    radioButtonQqQ.TabStop = true;
                }
                if (m_EnableQTOF == true)
                {
                    radioButtonQTOF.TabStop = true;
                }
                if (m_EnableTOF == true)
                {
                    radioButtonTOF.TabStop = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L1, "frmInstrConfig.ApplyingTabStops", ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L1, "frmInstrConfig.ApplyingTabStops");
            }
        }

        private void HelpRequestedEventHandler(object sender, HelpEventArgs e)
        {
            TraceMe.Entry(TraceLevel.L2, "frmInstrConfig.HelpRequestedEventHandler");
            try
            {
                string strHelpTopicForSelectedControl;
                // Shows the mapped topic for the control that raised the request when a mapping
                // exists, is not empty and the help file exists; otherwise the help unavailable
                // message is shown.
                if (this.m_helpIDMappings.TryGetValue(sender as Control, out strHelpTopicForSelectedControl) &&
                    (!string.IsNullOrEmpty(strHelpTopicForSelectedControl)) && File.Exists(m_systemHelper.GetAcqHelpFile()))
                {
                    Help.ShowHelp(sender as Control, m_systemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, strHelpTopicForSelectedControl);
                }
                else
                {
                    MessageBox.Show((IWin32Window)this, Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.HelpUnavailable, Agilent.MSAcquisition.AgtVoyInstrCfg.Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Handled is set so the request is not also passed on to the parent control.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L2, "Exception:frmInstrConfig.HelpRequestedEventHandler", ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L2, "Exit:frmInstrConfig.HelpRequestedEventHandler");
            }
        }
        /// <summary>
        /// The first argument is parsed as XML text by LoadXml, not opened as a file. The result is
        /// the first node matching the XPath when it is an element, and null when nothing matches;
        /// parse errors are rethrown.
        /// </summary>
        private XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            TraceMe.Entry(TraceLevel.L2, "frmInstrConfig.GetXMLElement");
            XmlElement helpNameSpaceElement = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(HelpXMLPath);
                helpNameSpaceElement = doc.SelectSingleNode(xPath) as XmlElement;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L2, "Exception:frmInstrConfig.GetXMLElement", ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L2, "Exit:frmInstrConfig.GetXMLElement");
            }
            return helpNameSpaceElement;
        }

        private void textBoxIPCE_Enter(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.L1, "textBoxIPCE_Enter");
            prevIP = textBoxIPLC.Text.Trim();
            TraceMe.Exit(TraceLevel.L1, "textBoxIPCE_Enter");
        }

        /// <summary>
        /// Validates the CE address and records it as newIP; an exception from validation is only
        /// traced and the cursor stays as it was when it occurred.
        /// </summary>
        private void textBoxIPCE_Leave(object sender, EventArgs e)
        {
            string funcName = "textBoxIPCE_Leave";
            TraceMe.Entry(TraceLevel.L7, funcName);
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ValidateIP(textBoxIPCE);
                newIP = textBoxIPCE.Text.Trim();
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L7, funcName, ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L7, funcName);
            }
        }

        /// <summary>
        /// Checking the box enables both cluster radios and picks LC when neither is chosen.
        /// Unchecking disables the radios and both address boxes but keeps the radio choice, so
        /// ConfigureLCDevice and ConfigureCEDevice then write the records as not configured.
        /// </summary>
        private void checkBoxLC_CE_CheckedChanged(object sender, EventArgs e)
        {
            string funcName = "checkBoxLC_CE_CheckedChanged";
            TraceMe.Entry(TraceLevel.L7, funcName);
            try
            {
                if (checkBoxLC_CE.Checked)
                {
                    radioButtonCE.Enabled = true;
                    radioButtonLC.Enabled = true;

                    
                    if (radioButtonCE.Checked)
                    {
                        textBoxIPCE.Enabled = true;
                    }
                    if (radioButtonLC.Checked)
                    {
                        textBoxIPLC.Enabled = true;
                    }

                   if ((!radioButtonCE.Checked) && (!radioButtonLC.Checked))
                   {
                       radioButtonLC.Checked = true;
                   }                    
                }
                else
                {
                    radioButtonCE.Enabled = false;
                    radioButtonLC.Enabled = false;

                    textBoxIPCE.Enabled = false;
                    textBoxIPLC.Enabled = false;
                }                
                // The device button needs a chosen cluster type and an enabled address box; e.g.
                // LC chosen with the box unchecked gives a disabled button.
                if (radioButtonCE.Checked == true || radioButtonLC.Checked == true)
                {
                    if (textBoxIPCE.Enabled == true || textBoxIPLC.Enabled == true)
                    {
                        btnDeviceConfig.Enabled = true;
                    }
                    else
                    {
                        btnDeviceConfig.Enabled = false;
                    }
                }
                else
                {
                    btnDeviceConfig.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L7, funcName, ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L7, funcName);
            }
        }

        /// <summary>
        /// Keeps the LC address box, the cluster box and the device button in step with the radios;
        /// setting the cluster box also runs checkBoxLC_CE_CheckedChanged when its value changes.
        /// </summary>
        private void radioButtonLC_CheckedChanged(object sender, EventArgs e)
        {
            string funcName = "radioButtonLC_CheckedChanged";
            TraceMe.Entry(TraceLevel.L7, funcName);
            try
            {
                if (radioButtonLC.Checked == true)
                {
                    textBoxIPLC.Enabled = true;
                }
                else
                {
                    textBoxIPLC.Enabled = false;
                }
                if (radioButtonLC.Checked == true || radioButtonCE.Checked == true )
                {
                    checkBoxLC_CE.Checked = true;
                    btnDeviceConfig.Enabled = true;
                }
                else
                {
                    checkBoxLC_CE.Checked = false;
                    btnDeviceConfig.Enabled = false;
                }                
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L7, funcName, ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L7, funcName);
            }            
        }

        /// <summary>
        /// Like radioButtonLC_CheckedChanged, but the device button is left to
        /// checkBoxLC_CE_CheckedChanged, which runs only when the cluster box value actually
        /// changes.
        /// </summary>
        private void radioButtonCE_CheckedChanged(object sender, EventArgs e)
        {
            string funcName = "radioButtonCE_CheckedChanged";
            TraceMe.Entry(TraceLevel.L1, funcName);
            try
            {
                if (radioButtonCE.Checked == true)
                {
                    textBoxIPCE.Enabled = true;
                }
                else
                {
                    textBoxIPCE.Enabled = false;
                }
                if (radioButtonLC.Checked == true || radioButtonCE.Checked == true )
                {
                    checkBoxLC_CE.Checked = true;
                }
                else
                {
                    checkBoxLC_CE.Checked = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.L7, funcName, ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.L7, funcName);
            }
        }
        #endregion

    }
}
