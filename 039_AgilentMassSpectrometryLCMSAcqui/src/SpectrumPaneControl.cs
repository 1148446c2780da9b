/*
 * Hosts one or more real-time spectrum plot ActiveX controls in a console pane and connects them
 * to the acquisition engine's signal buffer. On the first Load it picks a configuration file by MS
 * technique and reads its plot definitions. A single plot is docked to fill the pane; several
 * plots become dock-managed panes whose saved arrangement is restored from a customer file.
 * ControlsList is the shared registry that the signal buffer connection, the TOF peak zoom relay,
 * report image generation and ClosePane all walk. The console drives the pane through Init,
 * SetContext, ExecuteCommand and PerformClosingOperations, and the last of these writes the dock
 * layout back for the next Load.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.Reporting;
using Agilent.MassSpectrometry.Reporting.XmlProviders;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

using AxevvaNia;
using AgtVoyEngLauncherLib;
using AgtVoyAcgEngLib;
using AgtVoyWklsEngLib;

using SIGNALBUFFERSERVICELib;
using SpectrumControl;
using RTCSpecificationsLib;
using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;
using IAgtVoyConsolePaneEvents = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePaneEvents;
using IAgtVoyContext = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContext;
using IAgtVoyContextInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContextInfo;
using IAgtVoyInitOptions = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyInitOptions;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane
{
    /// <summary>
    /// Console pane that also receives context changes. Configuration and plot creation happen in
    /// the Load handler rather than the constructor, so most fields below stay null or empty until
    /// the control first loads.
    /// </summary>
    public sealed class SpectrumPaneControl : UserControl, IAgtVoyConsolePane, IAgtVoyConsolePaneEvents, IAgtVoyContext
    {
        #region fields
        /// <summary>
        /// Module name registered with TraceMe in the constructor, so that later trace entries from
        /// this pane are tagged with it.
        /// </summary>
        private const string TRACEKEY = "SpectrumPane";

        /// <summary>
        /// Signal buffer service obtained from the acquisition engine by InitSignalBuffer;
        /// ClosePane releases it and sets it back to null.
        /// </summary>
        private SignalBuffer m_SignalBuffer;
        private IAgtVoyContextInfo m_contextInfo;
        /// <summary>
        /// Helper that supplies the MS technique, the acquisition, customer and help file
        /// locations, and the help ID assignment.
        /// </summary>
        private PelriBex.PelriBex m_SystemHelper;
        /// <summary>
        /// Container interface of the most recently created plot. Each Add method sets it just
        /// before calling InitializeSpectrumControl, which reads this field instead of taking the
        /// plot as a parameter.
        /// </summary>
        private IChemSpectrumPlotContainer m_SpectrumPlot;
        /// <summary>
        /// Created only when the configuration lists more than one plot and null otherwise.
        /// AddSpectrumPlotToPane, layout restoring in Load and layout saving in
        /// PerformClosingOperations therefore all depend on that count.
        /// </summary>
        private LayoutManager m_PaneLayout;
        /// <summary>
        /// Install-home configuration document from which the plot definition nodes are selected.
        /// </summary>
        private XmlDocument xmlConfigDoc;
        private XmlNode xmlMSTechnique;
        /// <summary>
        /// Layout node from the customer-home file; its trimmed text is the serialized dock layout
        /// restored in Load.
        /// </summary>
        private XmlNode xmlLayout;
        /// <summary>
        /// Plot definition nodes; each node yields one plot.
        /// </summary>
        private XmlNodeList xmlSpectrumCtrlList;
        private bool m_bGenerateReport;
        /// <summary>
        /// Guards the configuration and plot build in Load, so hiding and showing the pane does not
        /// create the plots a second time.
        /// </summary>
        private bool m_isLoadedOnce;
        private IAgtVoyInitOptions m_initOptions;
        /// <summary>
        /// One-entry menu built by Init; tsbGenerateReport_EnabledChanged keeps its Enabled flag in
        /// step with the toolbar button.
        /// </summary>
        private IMenuInfo[] m_spectrumMenu;
        private string m_PaneID;
        /// <summary>
        /// Static, so one counter is shared by every instance in the process. Only the multi-plot
        /// path increments it, once per plot. Two multi-plot panes of two plots each would use keys
        /// 1 and 2, then 3 and 4.
        /// </summary>
        private static int m_PlotIndex = 1;

        /// <summary>
        /// Control-to-help-topic-ID map. The constructor fills it from the help XML; it stays empty
        /// if that XML has no control node.
        /// </summary>
        private Dictionary<Control, string> m_helpIDMappings = new Dictionary<Control, string>();
        /// <summary>
        /// Plots keyed by the m_PlotIndex value at their creation. The same number is stored in
        /// CustomSpectrumPlot.ControlIndex, so the peak handler can tell the sender apart from the
        /// other plots.
        /// </summary>
        private Dictionary<int, IChemSpectrumPlotContainer> ControlsList = new Dictionary<int, IChemSpectrumPlotContainer>();

        /// <summary>
        /// Path of the configuration file the plots are read from. It is always the install-home
        /// path; an empty value counts as missing at the availability check.
        /// </summary>
        string SpectrumPlotConfigPath = String.Empty;
        /// <summary>
        /// Customer-home file: read for the dock layout in Load, and overwritten with the current
        /// layout in PerformClosingOperations.
        /// </summary>
        string SpectrumConfigCustomerHomePath = String.Empty;
        /// <summary>
        /// Install-home configuration path, built from the technique-specific folder format.
        /// </summary>
        string SpectConfigInstallHomePath = String.Empty;
        string CoreSpectConfigInstallHomePath = String.Empty;
        /// <summary>
        /// Technique reported by the helper, or the core folder name when it is not one of the
        /// three recognized techniques. PerformClosingOperations compares against the core name to
        /// skip layout saving.
        /// </summary>
        String ConfiguredMSDevice = String.Empty;
        /// <summary>
        /// Starts true and is cleared when falling back to the core configuration. The
        /// technique-node check in Load only runs while it is true.
        /// </summary>
        private bool ISMSConfigured = true;

        #endregion

        #region .ctor
        /// <summary>
        /// The LinkDemand requires immediate callers to hold unrestricted environment permission.
        /// The constructor only builds the designer controls, hooks Load and VisibleChanged and
        /// assigns help IDs; configuration is deferred to Load. Any exception is traced and
        /// rethrown, so a failure in the help mapping aborts construction.
        /// </summary>
        [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
        public SpectrumPaneControl()
        {

            // Registers the module before the first Entry call, so that the constructor's own
            // trace lines already carry the pane's key.
            TraceMe.TR_SET_MODULE(TRACEKEY);
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.ctor..");

            try
            {
                InitializeComponent();
                // All configuration reading and plot creation happen in this handler, which runs
                // when the control first loads.
                this.Load += new EventHandler(SpectrumPaneControl_Load);
                this.VisibleChanged += new EventHandler(this.SpectrumPaneControl_VisibleChanged);

                m_SystemHelper = new PelriBex.PelriBex();

                //For Help functionality
                HelpEventHandler _helpHandler = new HelpEventHandler(this.HelpRequestedEventHandler);
                // The help resource is XML text, parsed by GetXMLElement; the element found under
                // the control node drives the help ID assignment.
                XmlElement xmlEle = GetXMLElement(Properties.Resources.SpecrumPane, Properties.Resources.RES_STR_CONTROL_NODE);
                // When the control node is absent, the mappings keep the empty dictionary from the
                // field initializer, so every F1 request shows the help-unavailable message.
                if (xmlEle != null)
                {
                    // Replaces the empty dictionary with the helper's control-to-ID map;
                    // HelpRequestedEventHandler is passed along with it.
                    m_helpIDMappings = m_SystemHelper.AssignHelpIds(this, xmlEle, _helpHandler);
                }
            }
            catch (COMException ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.ctor..", "Exception :- " + ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.ctor..", "Exception :- " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.ctor..");
            }
        }
        #endregion

        #region UI Event Handlers

        //This method is called when the Pane Controel that
        //is autohide is visible & hide both.
        void SpectrumPaneControl_Load(object sender, EventArgs e)
        {
            // Every exception in this handler is caught at the end, traced and shown in a message
            // box, so Load never propagates a failure to the host. This includes the
            // missing-configuration InvalidOperationException and enum or number parse errors.
            // Because m_isLoadedOnce is already set by then, a failed build is not retried on a
            // later Load.
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.SpectrumPaneControl_Load");

            // Default precision of 4 for plot nodes without a precision node. It is declared
            // outside the loop, so a value read from one node carries over. For example, nodes
            // with precision 2 and then none both get 2.
            int iSPECTRUM_DESCIMAL_PRECISION = 4;
            try
            {
                //to restrict the following code to execute only once even if hide and again unhiding the pane.
                if (m_isLoadedOnce == false)
                {
                    // Set before any work, so a build that fails midway still marks the pane as
                    // loaded.
                    m_isLoadedOnce = true;

                    // Stays false unless the chosen file exists and, outside the core case, its
                    // technique node matches ConfiguredMSDevice.
                    bool ISSpectrumPlotConfigFileAvailable = false;

                    //get the generation from AgtVoySystemHelper Dll
                    ConfiguredMSDevice = m_SystemHelper.GetMSTechnique();
                    // Case-insensitive comparisons against the three technique resources. Any
                    // other value switches to the core configuration; a null technique also does,
                    // since String.Compare of null and a non-null string is never zero.
                    if ((String.Compare(ConfiguredMSDevice, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane.Properties.Resources.RES_STR_MSTechnique_QQQ, StringComparison.OrdinalIgnoreCase) != 0 &&
                        String.Compare(ConfiguredMSDevice, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane.Properties.Resources.RES_STR_MSTechnique_QTOF, StringComparison.OrdinalIgnoreCase) != 0 &&
                        String.Compare(ConfiguredMSDevice, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane.Properties.Resources.RES_STR_MSTechnique_TOF, StringComparison.OrdinalIgnoreCase) != 0) )
                    {
                        //apply the Core spectrum config
                        ConfiguredMSDevice = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane.Properties.Resources.RES_STR_CoreFolder;
                        ISMSConfigured = false;
                    }

                    // The install-home resource is used as a composite format with the technique
                    // inserted as {0}, then joined to the acquisition home folder.
                    String strconfigInstallHome = String.Format(Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane.Properties.Resources.RES_STR_SpectrumConfigPath_InstallHome, ConfiguredMSDevice);
                    SpectConfigInstallHomePath = Path.Combine(m_SystemHelper.GetAcqHome(), strconfigInstallHome);
                    SpectrumConfigCustomerHomePath = Path.Combine(m_SystemHelper.GetCustomerHome(), Properties.Resources.RES_STR_SpectrumConfigPath_CustomerHome);

                    // Layout is suspended while plots are added and resumed by ResumeLayout and
                    // PerformLayout at the end of the build.
                    SuspendLayout();
                    xmlConfigDoc = new XmlDocument();

                    // Core configuration: the install-home file only has to exist; no technique
                    // node is checked.
                    if (String.Compare(ConfiguredMSDevice, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane.Properties.Resources.RES_STR_CoreFolder, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        SpectrumPlotConfigPath = SpectConfigInstallHomePath;

                        //We should consider spectrumconfig.xml available 
                        //& apply 1x1 core config when SpectrumConfigInstallHome &
                        //SpectrumConfigCustomerHome doesnot have proper configuration for oru generation
                        if (File.Exists(SpectrumPlotConfigPath))
                        {
                            ISSpectrumPlotConfigFileAvailable = true;
                            ISMSConfigured = false;
                        }
                    }
                    else
                    {
                        //get the spectrumconfig.xml available in the installHome Folder (i.e. application folder)
                        SpectrumPlotConfigPath = SpectConfigInstallHomePath;

                        // Non-core: the file must exist, and its technique node text, trimmed,
                        // must equal ConfiguredMSDevice with a case-sensitive comparison. Node
                        // text "X " matches technique "X", but "x" does not.
                        if (File.Exists(SpectrumPlotConfigPath))
                        {
                            //load spectrumconfig xmlDoc
                            xmlConfigDoc.Load(SpectrumPlotConfigPath);

                            if (xmlConfigDoc != null && ISMSConfigured == true)
                            {
                                ISSpectrumPlotConfigFileAvailable = false;

                                xmlMSTechnique = xmlConfigDoc.SelectSingleNode("//" + Properties.Resources.RES_STR_MSTechnique_Node);
                                if (xmlMSTechnique != null)
                                {
                                    if (ConfiguredMSDevice == xmlMSTechnique.InnerText.Trim())
                                    {
                                        ISSpectrumPlotConfigFileAvailable = true;
                                    }
                                }
                            }
                        }

                        // The customer file is optional and contributes only the saved dock
                        // layout, never plot definitions.
                        if (File.Exists(SpectrumConfigCustomerHomePath))
                        {
                            XmlDocument xmlConfigCustomerDoc = new XmlDocument();
                            xmlConfigCustomerDoc.Load(SpectrumConfigCustomerHomePath);

                            //load the spectrum layout information
                            if (xmlConfigCustomerDoc != null)
                            {
                                // Looks the layout node up with the same resource name that
                                // PerformClosingOperations uses when it creates the element.
                                xmlLayout = xmlConfigCustomerDoc.SelectSingleNode(Properties.Resources.RES_STR_LayoutNode);
                                // A missing or blank layout is only traced; the restore step
                                // further down is then skipped.
                                if (xmlLayout == null || String.IsNullOrEmpty(xmlLayout.InnerText.Trim()))
                                {
                                    TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl()", Properties.Resources.RES_ERR_MissingLayout);
                                }
                            }
                        }
                    }

                    //try load for Install Home location
                    xmlConfigDoc.Load(SpectrumPlotConfigPath);

                    // Reached with an unavailable file, this throws into the catch below, so the
                    // pane ends up with no plots and InitSignalBuffer is not called.
                    if ((String.IsNullOrEmpty(SpectrumPlotConfigPath) == true) || (ISSpectrumPlotConfigFileAvailable == false))
                    {
                        TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl()", Properties.Resources.RES_ERR_MissingConfigFile);
                        throw new InvalidOperationException(Properties.Resources.RES_ERR_MissingConfigFile);
                    }

                    // Each matching node describes one plot: its spectrum type, stream type and
                    // decimal precision.
                    xmlSpectrumCtrlList = xmlConfigDoc.SelectNodes(Properties.Resources.RES_STR_SpectrumPlot_Node);

                    //By Default there will be only one control.
                    //So the single control layout will be applied.                   
                    ERTC_XAXIS_MODE eXAxisMode = ERTC_XAXIS_MODE.SCA_X_DISPLAY_MASS;

                    if (xmlSpectrumCtrlList != null)
                    {
                        object objResult = null;
                        // Minus one marks that no type has been read yet. Like the precision,
                        // these are declared outside the loop, so a node without a type node
                        // reuses the previous node's value, and a first such node passes -1.
                        ERTC_SPECTRUM_TYPE eSPECTRUM_TYPE = (ERTC_SPECTRUM_TYPE)(-1);
                        ERTC_STREAM_DATA_TYPE eSTREAM_TYPE = (ERTC_STREAM_DATA_TYPE)(-1);

                        //
                        //Load the Pane Layout.
                        //There is no need to include the spectrum control in this layout because we dont need that in dockable manner.
                        //We have to use this layout only when number of spectrum control is greater than 1.
                        //
                        if (xmlSpectrumCtrlList.Count > 1)
                        {
                            m_PaneLayout = new LayoutManager(ultraDockManager1);
                            m_PaneLayout.ShowCloseButton = false;
                        }
                        System.Collections.IEnumerator ienum = xmlSpectrumCtrlList.GetEnumerator();
                        ienum.Reset();

                        // Visits the plot nodes in document order; m_PlotIndex increments in the
                        // same order in the multi-plot path.
                        while (ienum.MoveNext())
                        {
                            XmlNode xnSpectrumCtrl = ienum.Current as XmlNode;
                            if (xnSpectrumCtrl != null)
                            {
                                XmlNode xnSPECTRUM_TYPE = xnSpectrumCtrl.SelectSingleNode(Properties.Resources.RES_STR_SpectrumType_Node);

                                if (xnSPECTRUM_TYPE != null)
                                {
                                    // Enum.Parse accepts enumerator names (case-sensitive) or
                                    // numeric strings; any other text throws ArgumentException,
                                    // which ends the build through the Load catch.
                                    objResult = Enum.Parse(typeof(ERTC_SPECTRUM_TYPE), xnSPECTRUM_TYPE.InnerText.Trim());
                                    eSPECTRUM_TYPE = (ERTC_SPECTRUM_TYPE)objResult;
                                }

                                XmlNode xnSPECTRUM_STREAM_TYPE = xnSpectrumCtrl.SelectSingleNode(Properties.Resources.RES_STR_SpectrumStreamType_Node);

                                if (xnSPECTRUM_STREAM_TYPE != null)
                                {
                                    objResult = Enum.Parse(typeof(ERTC_STREAM_DATA_TYPE), xnSPECTRUM_STREAM_TYPE.InnerText.Trim());
                                    eSTREAM_TYPE = (ERTC_STREAM_DATA_TYPE)objResult;
                                }

                                XmlNode xnSPECTRUM_DESCIMAL_PRECISION = xnSpectrumCtrl.SelectSingleNode(Properties.Resources.RES_STR_DecimalPrecision_Node);
                                if (xnSPECTRUM_DESCIMAL_PRECISION != null)
                                    iSPECTRUM_DESCIMAL_PRECISION = Convert.ToInt32(xnSPECTRUM_DESCIMAL_PRECISION.InnerText.Trim());

                                // A single configured plot goes straight into this control, docked
                                // to fill it. With more than one, each plot becomes its own dock
                                // pane.
                                if (xmlSpectrumCtrlList.Count <= 1)
                                    AddSingleSpectrumPlotToPane(eSPECTRUM_TYPE, eSTREAM_TYPE, iSPECTRUM_DESCIMAL_PRECISION, eXAxisMode);
                                else
                                    AddSpectrumPlotToPane(eSPECTRUM_TYPE, eSTREAM_TYPE, iSPECTRUM_DESCIMAL_PRECISION, eXAxisMode);
                            }// xnSpectrumCtrl != null
                        }//ienum

                        //
                        //Load the Layout from customer location
                        //
                        if (xmlLayout != null && String.IsNullOrEmpty(xmlLayout.InnerText.Trim()) == false && xmlSpectrumCtrlList.Count > 1)
                        {
                            // Encoding.Default is reached through ASCIIEncoding, so the text is
                            // encoded with the system's default code page before being handed to
                            // the layout manager as a stream.
                            byte[] byArray = (ASCIIEncoding.Default).GetBytes(xmlLayout.InnerText.Trim());
                            Stream stream1 = new MemoryStream(byArray);
                            stream1.Position = 0;
                            m_PaneLayout.LoadLayout(stream1);
                        }
                    }

                    // Fallback to a single basic spectrum plot with precision 1 when no node list
                    // was obtained.
                    if (xmlSpectrumCtrlList == null)
                    {
                        TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl()", Properties.Resources.RES_ERR_ApplyDefaultConfig);
                        AddSingleSpectrumPlotToPane(ERTC_SPECTRUM_TYPE.SPT_SPECTRUM, ERTC_STREAM_DATA_TYPE.ERTC_STREAM_BASIC, 1, eXAxisMode);
                    }

                    // ResumeLayout(false) defers the layout pass; PerformLayout then runs it once
                    // for all added plots.
                    ResumeLayout(false);
                    PerformLayout();
                } //m_isLoadedOnce

                // Outside the once-only guard, so every Load reconnects all registered plots to
                // the signal buffer; it is skipped only when the build threw.
                InitSignalBuffer(true);
            }
            catch (AgtVoyException ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.SpectrumPaneControl_Load", "Exception: " + ex.GetType().FullName + ", " + ex.ToString());
                MessageBox.Show(ex.Message, Properties.Resources.RES_STR_MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.SpectrumPaneControl_Load", "Exception: " + ex.GetType().FullName + ", " + ex.ToString());
                MessageBox.Show(ex.Message, Properties.Resources.RES_STR_MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.SpectrumPaneControl_Load");
            }
        }

        /// <summary>
        /// Only traces entry and exit; visibility changes have no other effect on the plots.
        /// </summary>
        void SpectrumPaneControl_VisibleChanged(object sender, EventArgs e)
        {
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.SpectrumPaneControl_VisibleChanged");

            try
            {
            }
            finally
            { TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.SpectrumPaneControl_VisibleChanged"); }
        }
        #endregion

        #region Init Signal Buffer Func
        /// <summary>
        /// Obtains the acquisition engine from the engine launcher, fetches its signal buffer
        /// service and connects every plot already in ControlsList. It returns with only a trace,
        /// leaving plots disabled, when the launcher reports no engines, the engine is Closed, its
        /// state is not an EngineState, or it lacks IAgtVoyAcqEng. COM failures are traced and
        /// rethrown to the caller. The finally block releases whichever launcher or engine
        /// reference is still held.
        /// </summary>
        private void InitSignalBuffer(bool connectSignalBuffer)
        {
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.InitSignalBuffer");
            object AcqEngObj = null;
            IAgtVoyEngLauncher launcher = null;


            try
            {
                // With false the launcher is never contacted; the Load handler passes true.
                if (!connectSignalBuffer)
                    return;

                launcher = new AgtVoyEngLauncherClass();
                Array engineNames;
                Array engineStates;
                // Returns parallel arrays: the state at a given index belongs to the engine name
                // at the same index.
                launcher.GetEngineStates(out engineNames, out engineStates);

                // Null or empty arrays mean no engine information, so the plots are left
                // unconnected.
                if (engineNames == null || engineStates == null || engineStates.Length < 1 || engineNames.Length < 1)
                {
                    TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.InitSignalBuffer",
                        "#Warning: Eng names & states returned by Launcher are invalid.");
                    return;
                }

                //Geting the index of acquisition Engine name
                var indexId = engineNames.OfType<string>().Select((name, index) => new { name, index }).Where(item => string.Equals(item.name, "AcqEng", StringComparison.OrdinalIgnoreCase)).Select(item => item.index).FirstOrDefault();

                // Guards against a state array shorter than the matched name index.
                if (indexId >= engineStates.Length)
                    return;
                object objAcqEngState = engineStates.GetValue(indexId);
                if (objAcqEngState is EngineState)
                {
                    // Only Closed stops the connection. Other states than Loaded (which Running
                    // and Ready share) are traced as warnings but still proceed to GetEngine.
                    switch ((EngineState)objAcqEngState)
                    {
                        case EngineState.Loaded:
                            break;

                        case EngineState.Closed:
                            return;

                        default:
                            TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.InitSignalBuffer",
                                "#Warning: Invalid AcqEngState: " + objAcqEngState.ToString());
                            break;
                    }//switch
                }
                else
                {
                    TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.InitSignalBuffer",
                        "#Warning: Invalid AcqEngState: " + ((objAcqEngState != null) ? objAcqEngState.ToString() : "<No state returned>"));
                    return;
                }

                // Fills AcqEngObj by ref with the engine's COM object.
                launcher.GetEngine("AcqEng", ref AcqEngObj);

                // The launcher is released as soon as the engine is obtained and nulled so the
                // finally block does not release it again.
                ReleaseComObject(launcher);
                launcher = null;

                IAgtVoyAcqEng iAcqEng = AcqEngObj as IAgtVoyAcqEng;
                if (iAcqEng == null)
                {
                    TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.InitSignalBuffer",
                        "#Error: IAgtVoyAcqEng typecast failed for the object returned by Launcher.");
                    return;
                }

                object objService = null;
                // Fetches the service before the engine reference is released below; the service
                // is held as its own reference.
                iAcqEng.GetSignalBufferService(ref objService);

                if (Marshal.IsComObject(AcqEngObj))
                {
                    Marshal.ReleaseComObject(AcqEngObj);
                    AcqEngObj = null;
                }

                if (objService != null)
                {
                    // The as-cast yields null if the service object does not support SignalBuffer.
                    m_SignalBuffer = objService as SignalBuffer;

                    if (m_SignalBuffer != null)
                    {
                        foreach (IChemSpectrumPlotContainer spectrumControl in ControlsList.Values)
                        {
                            // Connect first, then enable, reversing the EnablePlot = false set in
                            // InitializeSpectrumControl.
                            spectrumControl.ConnectToSignalBuffer(m_SignalBuffer);
                            spectrumControl.EnablePlot = true;
                        }
                    }
                    else
                    {
                        string strMsg = "Failed to cast to SignalBuffer interface.";
                        TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.InitSignalBuffer", "#Warning:" + strMsg);

                        // Release the COM objects
                        ReleaseComObject(objService);
                    }
                }
                else
                {
                    string information = "Failed to get the Signal buffer service from Acquisiton engine";
                    TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "", "Exception :- " + information);
                }
            }


            catch (COMException ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.InitSignalBuffer", "Exception :- " + ex.Message);
                throw;
            }
            finally
            {
                ReleaseComObject(launcher);
                ReleaseComObject(AcqEngObj);
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.InitSignalBuffer");
            }
        }
        #endregion

        /// <summary>
        /// Creates one plot ActiveX host docked to fill this control, for configurations with at
        /// most one plot. Its name and ControlsList key use the current m_PlotIndex, which this
        /// path does not increment. If the ActiveX object lacks IChemSpectrumPlotContainer, the
        /// host is still added but never initialized or registered, so it never receives the signal
        /// buffer.
        /// </summary>
        void AddSingleSpectrumPlotToPane(ERTC_SPECTRUM_TYPE enumSpectrumType, ERTC_STREAM_DATA_TYPE enumstreamType, int SPECTRUM_DESCIMAL_PRECISION, ERTC_XAXIS_MODE xAxisMode)
        {
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.AddSingleSpectrumPlotToPane");
            try
            {
                //
                //Safe to use component resource manager in a multi-threaded application.
                //Resource must be specific to only one instance of your class. 
                //
                ComponentResourceManager resources = new ComponentResourceManager(typeof(SpectrumPaneControl));
                // The plot host is created directly, with no wrapping user control, since no dock
                // pane is needed.
                CustomSpectrumPlot customSRP = new CustomSpectrumPlot();
                ((System.ComponentModel.ISupportInitialize)(customSRP)).BeginInit();
                SuspendLayout();

                //customSRP
                resources.ApplyResources(customSRP, "axSRP");
                // Name is the control-name resource followed by the current index, for example the
                // resource text plus "1".
                customSRP.Name = Properties.Resources.RES_STR_ControlName + m_PlotIndex.ToString();
                customSRP.Anchor = AnchorStyles.None;
                customSRP.Dock = DockStyle.Fill;
                // Restores the ActiveX state stored in this control's resources under the axSRP
                // key.
                customSRP.OcxState = ((AxHost.State)(resources.GetObject("axSRP.OcxState")));
                // Creates the ActiveX instance now, so that GetOcx has an object to return.
                customSRP.CreateControl();

                object objSpectrumCtrl = customSRP.GetOcx();
                // This field is what InitializeSpectrumControl configures and registers.
                m_SpectrumPlot = objSpectrumCtrl as IChemSpectrumPlotContainer;

                Controls.Add(customSRP);

                if (m_SpectrumPlot != null)
                {
                    m_SpectrumPlot.DefaultXAxisMode = xAxisMode;
                    // Registration in ControlsList happens inside this call, so only plots that
                    // pass the cast above take part in signal buffer connection and reporting.
                    InitializeSpectrumControl(enumSpectrumType, enumstreamType, SPECTRUM_DESCIMAL_PRECISION, customSRP);
                }
                ((System.ComponentModel.ISupportInitialize)(customSRP)).EndInit();

                ResumeLayout(false);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.AddSingleSpectrumPlotToPane", "Exception :- " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.AddSingleSpectrumPlotToPane");
            }
        }

        /// <summary>
        /// Creates one plot wrapped in a user control and registers it as a docked pane through
        /// m_PaneLayout, which Load creates only for multi-plot configurations. Only this path
        /// subscribes to the TOF peak event and increments m_PlotIndex. With m_PlotIndex at 2, the
        /// plot is named with suffix "2", registered under key 2, and the counter moves to 3.
        /// </summary>
        void AddSpectrumPlotToPane(ERTC_SPECTRUM_TYPE enumSpectrumType, ERTC_STREAM_DATA_TYPE enumstreamType, int SPECTRUM_DESCIMAL_PRECISION, ERTC_XAXIS_MODE xAxisMode)
        {    //
            //Safe to use component resource manager in a multi-threaded application.
            //Resource must be specific to only one instance of your class. 
            //
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.AddSpectrumPlotToPane");
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SpectrumPaneControl));
            try
            {
                CustomSpectrumPlotUserControl spectrumPlotUserControl = new CustomSpectrumPlotUserControl();
                // The wrapper exposes its embedded plot host, which receives the ActiveX state and
                // initialization.
                CustomSpectrumPlot customSRP = spectrumPlotUserControl.mCustomSpectrumPlot;
                ((System.ComponentModel.ISupportInitialize)(customSRP)).BeginInit();
                spectrumPlotUserControl.SuspendLayout();

                //customSRP
                resources.ApplyResources(spectrumPlotUserControl, "axSRP");
                // The name uses the same resource-plus-index pattern as the pane's index, caption
                // and tooltip below.
                spectrumPlotUserControl.Name = Properties.Resources.RES_STR_ControlName + m_PlotIndex.ToString();
                spectrumPlotUserControl.Anchor = AnchorStyles.None;
                spectrumPlotUserControl.Dock = DockStyle.Fill;
                // The ActiveX state goes on the embedded host, while the resource layout is
                // applied to the wrapper.
                customSRP.OcxState = ((AxHost.State)(resources.GetObject("axSRP.OcxState")));
                customSRP.CreateControl();

                object objSpectrumCtrl = customSRP.GetOcx();
                m_SpectrumPlot = objSpectrumCtrl as IChemSpectrumPlotContainer;

                if (m_SpectrumPlot != null)
                {
                    m_SpectrumPlot.DefaultXAxisMode = xAxisMode;
                    // Peak selection in this plot is relayed to every other plot by
                    // axSRP_OnSelectTOFLinePeak.
                    customSRP.OnSelectTOFLinePeak += new __SpectrumPlot_OnSelectTOFLinePeakEventHandler(axSRP_OnSelectTOFLinePeak);

                    LayoutInfo li = new LayoutInfo();
                    // Index, caption and tooltip all use the same string, for example the resource
                    // text followed by "2".
                    li.ControlIndex = Properties.Resources.RES_STR_ControlName + m_PlotIndex.ToString();
                    li.ControlCaption = Properties.Resources.RES_STR_ControlName + m_PlotIndex.ToString();

                    li.SpecControl = spectrumPlotUserControl;
                    // New panes dock on the right; a restored layout can rearrange them
                    // afterwards.
                    li.PlotDockedLocation = Infragistics.Win.UltraWinDock.DockedLocation.DockedRight;
                    li.ToolTip = Properties.Resources.RES_STR_ControlName + m_PlotIndex.ToString();
                    m_PaneLayout.AddPane(li);
                    // Registers under the current index before the increment, so the ControlsList
                    // key, ControlIndex and name suffix all agree.
                    InitializeSpectrumControl(enumSpectrumType, enumstreamType, SPECTRUM_DESCIMAL_PRECISION, customSRP);
                    m_PlotIndex++;
                }
                ((System.ComponentModel.ISupportInitialize)(customSRP)).EndInit();
                spectrumPlotUserControl.ResumeLayout(false);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.AddSpectrumPlotToPane", "Exception :- " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.AddSpectrumPlotToPane");
            }
        }
        /// <summary>
        /// Configures the plot in m_SpectrumPlot and registers it under the current m_PlotIndex.
        /// The caller must set m_SpectrumPlot to the plot being added first. Default types,
        /// disabled state and precision are set only when the same ActiveX object also implements
        /// IChemSpectrumPlotConfig; the registration runs either way.
        /// </summary>
        private void InitializeSpectrumControl(ERTC_SPECTRUM_TYPE enumSpectrumType, ERTC_STREAM_DATA_TYPE enumstreamType, int SPECTRUM_DESCIMAL_PRECISION, CustomSpectrumPlot mCustomSRP)
        {
            try
            {
                TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.InitializeSpectrumControl");

                //
                // Set the acquisition norlarix type
                //
                object objSpectrumCtrl = mCustomSRP.GetOcx();
                // Obtains a second interface of the same ActiveX object, used for the precision
                // setting.
                IChemSpectrumPlotConfig spectrumConfig = objSpectrumCtrl as IChemSpectrumPlotConfig;

                if (spectrumConfig != null)
                {
                    // Uses the field set by the caller, not mCustomSRP, for the default spectrum
                    // and stream types.
                    m_SpectrumPlot.SetDefaultSpectrumType(enumSpectrumType, enumstreamType);

                    //Disable this control for the moment.Until we recieve the DevOpen Event
                    m_SpectrumPlot.EnablePlot = false;

                    //set the spectrum decimal precision from xmlConfigdoc
                    spectrumConfig.DecimalPrecision = SPECTRUM_DESCIMAL_PRECISION;


                }

                // Stored on the host so the peak event handler can compare the sender against
                // ControlsList keys.
                mCustomSRP.ControlIndex = m_PlotIndex;
                // Dictionary.Add throws ArgumentException if the key is already present, and that
                // exception is rethrown to the caller.
                ControlsList.Add(m_PlotIndex, m_SpectrumPlot);
            }


            catch (Exception ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.InitializeSpectrumControl", "#Exception :- " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.InitializeSpectrumControl");
            }
        }

        /// <summary>
        /// Subscribed by only TOF plots
        /// Perform ZoomPeak() for other TOF Plots.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void axSRP_OnSelectTOFLinePeak(object sender, __SpectrumPlot_OnSelectTOFLinePeakEvent e)
        {
            // The sender is the plot host whose peak was selected; its ControlIndex identifies its
            // own entry in ControlsList.
            CustomSpectrumPlot senderCtrl = sender as CustomSpectrumPlot;

            IChemSpectrumPlotContainer spectrumControl = null;
            foreach (int key in ControlsList.Keys)
            {
                // Skips the sender's own entry so that only the other plots zoom.
                if (key != senderCtrl.ControlIndex)
                {
                    if (ControlsList.TryGetValue(key, out spectrumControl))
                    {
                        // A fresh local copy each time, because ZoomPeak takes the mode by ref and
                        // must not affect the next plot's call.
                        ERTC_XAXIS_MODE _eXAxisMode = (ERTC_XAXIS_MODE)e.eAxisMode;
                        spectrumControl.ZoomPeak(e.lDeviceId, e.sStreamId, e.dblXVal, ref _eXAxisMode, -1, -1);
                    }
                }
            }
        }

        #region Helper

        /// <summary>
        /// Releases one runtime-callable-wrapper reference. Nulls and managed objects are ignored,
        /// so callers can pass fields without checking them first.
        /// </summary>
        private void ReleaseComObject(object comObject)
        {
            // if it's not a com object just leave, for we don't mean to release it
            if (comObject == null || !Marshal.IsComObject(comObject))
                return;

            // Decrements the wrapper's reference count once per call; callers null their fields
            // afterwards to avoid releasing again.
            Marshal.ReleaseComObject(comObject);
        }
        #endregion




        #region IAgtVoyConsolePane Members

        /// <summary>
        /// Disconnects every plot from the signal buffer, empties ControlsList and releases the
        /// buffer. Per-plot InvalidComObjectException and COMException are traced so the remaining
        /// plots still disconnect; anything else is traced and rethrown. Dispose also calls this.
        /// </summary>
        void IAgtVoyConsolePane.ClosePane()
        {
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.ClosePane");

            try
            {
                //
                // Now disconnect from signal buffer service
                //
                if (ControlsList != null)
                {
                    foreach (IChemSpectrumPlotContainer spectrumControl in ControlsList.Values)
                    {
                        try
                        {
                            // Disconnect is called on each plot before the shared buffer is
                            // released below.
                            spectrumControl.Disconnect();
                        }
                        catch (InvalidComObjectException ex)
                        {
                            TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.ClosePane",
                                "#Warning: Failed to disconnect signalbuffer service from spectrumplot. Exception: " + ex.Message);
                        }
                        catch (COMException ex)
                        {
                            TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.ClosePane",
                                "#Warning: Failed to disconnect signalbuffer service from spectrumplot. Exception: " + ex.Message);
                        }
                    }

                    // After clearing, report generation and the peak relay see no plots, and a
                    // repeated ClosePane has nothing left to disconnect.
                    ControlsList.Clear();
                }

                // The helper ignores null, so a pane that never connected to the buffer passes
                // here without effect.
                ReleaseComObject(m_SignalBuffer);
                m_SignalBuffer = null;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "", "Exception :- " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.ClosePane");
            }
        }

        /// <summary>
        /// Handles "GenerateReport", and "GetReportXmlPath", which builds report source XML for the
        /// caller's report manager. Unrecognized commands return true with nothing done. Any
        /// exception, such as a wrong parameter type, returns false with errMsg still null; the
        /// cause is only traced.
        /// </summary>
        bool IAgtVoyConsolePane.ExecuteCommand(string command, object[] parameters, out object result, out string errMsg)
        {
            errMsg = null;
            result = null;

            try
            {
                TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl::ExecuteCommand()");

                switch (command)
                {
                    case "GenerateReport":
                        GenerateReport();
                        break;

                    case "GetReportXmlPath":
                        // parameters[0] must be an RdlReportManager and parameters[1] an
                        // IReportOptions; other contents throw and yield false.
                        RdlReportManager reportManager = (RdlReportManager)parameters[0];
                        IReportOptions reportOptions = (IReportOptions)parameters[1];
                        GenerateReportSourceXml(reportManager, reportOptions);
                        break;
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "", "Exception :- " + ex.Message);
                return false;
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl::ExecuteCommand()");
            }
        }

        /// <summary>
        /// Reports every asynchronous command as not handled, with an empty error message.
        /// </summary>
        bool IAgtVoyConsolePane.ExecuteCommandAsynchronously(string command, object[] parameters, out string errMsg)
        {
            errMsg = "";
            try
            {
                TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_ENG_RX_MSG, "SpectrumPaneControl::ExecuteCommandAsynchronously()");

                return false;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_ENG_RX_MSG, "", "Exception :- " + ex.Message);
                return false;
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_ENG_RX_MSG, "SpectrumPaneControl::ExecuteCommandAsynchronously()");
            }
        }

        void IAgtVoyConsolePane.GetCurrentMenu(out IMenuInfo[] MenuItems)
        {
            MenuItems = null;
        }

        void IAgtVoyConsolePane.GetDynamicMenuName(out String mainMenu)
        {
            mainMenu = null;
        }

        /// <summary>
        /// Saves the dock layout into the customer-home file when the technique is not the core
        /// configuration. With a single plot m_PaneLayout is null, the layout text stays empty and
        /// the file is left untouched. Exceptions are traced and rethrown to the console.
        /// </summary>
        bool IAgtVoyConsolePane.PerformClosingOperations()
        {
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.PerformClosingOperations");
            try
            {
                Stream strm = null;
                string strLayout = string.Empty;

                // A new empty local document, separate from the xmlConfigDoc field, which becomes
                // the entire saved file.
                XmlDocument xmlConfigDoc = new XmlDocument();

                if (m_PaneLayout != null)
                {
                    strm = new MemoryStream();
                    // Serializes the current pane arrangement into memory.
                    m_PaneLayout.SaveLayout(strm);
                }

                if (strm != null)
                {
                    // Rewinds the stream so the reader sees the layout from its start.
                    strm.Position = 0;
                    StreamReader _Reader = new StreamReader(strm);
                    // Takes the whole serialized layout as one string to store as element text.
                    strLayout = _Reader.ReadToEnd();

                }

                // Layout is not persisted for the core configuration.
                if (String.Compare(ConfiguredMSDevice, Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane.Properties.Resources.RES_STR_CoreFolder, StringComparison.OrdinalIgnoreCase) != 0)
                {

                    if (xmlConfigDoc != null)
                    {

                        if (String.IsNullOrEmpty(strLayout) == false)
                        {
                            // The root element uses the same resource name that Load selects, so
                            // the next Load finds it.
                            XmlNode xmlNode = xmlConfigDoc.CreateElement(Properties.Resources.RES_STR_LayoutNode);
                            xmlConfigDoc.AppendChild(xmlNode);
                            xmlNode.InnerText = strLayout.Trim();

                            //Save the configuration into XML file
                            xmlConfigDoc.Save(SpectrumConfigCustomerHomePath);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_ENG_RX_MSG, "", "Exception :- " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.PerformClosingOperations");
            }
        }

        /// <summary>
        /// Keeps the options and builds the one-entry menu with a Generate Report item, initially
        /// enabled and unchecked.
        /// </summary>
        void IAgtVoyConsolePane.Init(IAgtVoyInitOptions initOptions)
        {
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.Init");
            m_initOptions = initOptions;

            m_spectrumMenu = new MenuInfo[1];

            IMenuInfo miReport = new MenuInfo();
            miReport.Name = "GenerateReport";
            miReport.DisplayName = Properties.Resources.RES_STR_SPEC_GenerateReport;
            miReport.Checked = false;
            miReport.Enabled = true;
            miReport.Separator = false;
            m_spectrumMenu[0] = miReport;
            TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.Init");
        }

        void IAgtVoyConsolePane.SetReadonlyMode(bool readonlyMode)
        {
        }

        public string PaneID
        {
            get
            {
                return m_PaneID;
            }
            set
            {
                m_PaneID = value;
            }
        }

        void IAgtVoyConsolePane.PerformLoadingOperations(ILoadOptions loadOptions)
        {
        }

        #region IAgtVoyConsolePaneEvents Members

        /// <summary>
        /// The add and remove accessors are lock-free. Each reads the current delegate, builds the
        /// combined or reduced delegate, and swaps it in with CompareExchange only if the field is
        /// unchanged. If another thread changed it meanwhile, the loop retries with the new value.
        /// </summary>
        event PaneCommandEventHandler IAgtVoyConsolePaneEvents.CommandExecutionCompleted
        {
            add
            {
                PaneCommandEventHandler eventHandler = m_PaneEvtHandler;
                PaneCommandEventHandler comparand;
                do
                {
                    comparand = eventHandler;
                    // CompareExchange returns the value it found; equal to comparand means the
                    // swap happened and the loop ends.
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_PaneEvtHandler, comparand + value, comparand);
                } while (eventHandler != comparand);
            }
            remove
            {
                PaneCommandEventHandler eventHandler = m_PaneEvtHandler;
                PaneCommandEventHandler comparand;
                do
                {
                    comparand = eventHandler;
                    // Same retry loop, removing the handler instead of adding it.
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_PaneEvtHandler, comparand - value, comparand);
                } while (eventHandler != comparand);
            }
        }

        /// <summary>
        /// Same lock-free pattern as CommandExecutionCompleted, over m_NotifyConsoleEvent.
        /// </summary>
        event PaneToConsoleEventHandler IAgtVoyConsolePaneEvents.NotifyPaneDataChanged
        {
            add
            {
                PaneToConsoleEventHandler eventHandler = m_NotifyConsoleEvent;
                PaneToConsoleEventHandler comparand;
                do
                {
                    comparand = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_NotifyConsoleEvent, comparand + value, comparand);
                } while (eventHandler != comparand);
            }
            remove
            {
                PaneToConsoleEventHandler eventHandler = m_NotifyConsoleEvent;
                PaneToConsoleEventHandler comparand;
                do
                {
                    comparand = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_NotifyConsoleEvent, comparand - value, comparand);
                } while (eventHandler != comparand);
            }
        }

        #endregion
        #endregion

        #region IAgtVoyContext members

        /// <summary>
        /// Backing delegate for the explicit CommandExecutionCompleted accessors above.
        /// </summary>
        private event PaneCommandEventHandler m_PaneEvtHandler;

        /// <summary>
        /// Backing delegate for the explicit NotifyPaneDataChanged accessors.
        /// </summary>
        private event PaneToConsoleEventHandler m_NotifyConsoleEvent;

        /// <summary>
        /// To Check whether the spectrum pane is ready to switch context or not.
        /// </summary>
        /// <param name="pNextContextInfo"></param>
        /// <param name="Ready"></param>
        /// <param name="Reason"></param>
        /// <returns></returns>
        public bool ReadyToSwitch(IAgtVoyContextInfo pNextContextInfo, out bool Ready, out string Reason)
        {
            // Reports ready to switch for any next context; the catch could only be reached by a
            // failing trace call.
            Ready = true;
            Reason = "";

            try
            {
                TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl::ReadyToSwitch()");
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "", "Exception :- " + ex.Message);
                Reason = ex.Message;
                return false;
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl::ReadyToSwitch()");
            }
        }

        /// <summary>
        /// To change the context of the spectrum pane.
        /// This function applies context rules & enables/disables the pane.
        /// </summary>
        /// <param name="ContextInfo"></param>
        public void SetContext(IAgtVoyContextInfo ContextInfo)
        {
            try
            {
                TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl::SetContext()");
                // Stored before applying, so GenerateReport checks its permission against this
                // context even if ApplyContext throws.
                m_contextInfo = ContextInfo;

                ApplyContext(m_contextInfo); //Apply context rules when context switches
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "", "Exception :- " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl::SetContext()");
            }
        }

        /// <summary>
        /// Apply context rules to the spectrum pane.
        /// </summary>
        /// <param name="context"></param>
        private void ApplyContext(IAgtVoyContextInfo context)
        {
            try
            {
                TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl::ApplyContext()");

                // A null context throws a user-message exception with a fixed error code, which
                // SetContext rethrows.
                if (context == null)
                {
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error, Properties.Resources.IDS_CONTEXT_OBJECT_NULL), -2147217503);
                }

                // The whole pane, including its plots, is enabled only while the context allows
                // this action.
                if (context.IsAllowedAction("SpectrumPane.EnablePane"))
                {
                    this.Enabled = true;
                }
                else
                {
                    this.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "", "Exception :- " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl::ApplyContext()");
            }
        }
        #endregion

        #region report-generating

        /// <summary>
        /// Handle click on the "Generate Report" button
        /// </summary>
        private void tsbGenerateReport_Click(object sender, EventArgs e)
        {
            // GenerateReport already catches its own errors, so this catch handles failures
            // outside it.
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.tsbGenerateReport_Click");
            try
            {
                GenerateReport();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.tsbGenerateReport_Click",
                    "#Error: Failed to generate spectrum report. #Exception: " + ex.ToString());
                MessageBox.Show(ex.Message, Properties.Resources.RES_STR_MessageBoxTitle);
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.tsbGenerateReport_Click");
            }
        }

        /// <summary>
        /// Callback to display Report viewer errors
        /// </summary>
        private void rm_Error(IReportOptions reportOptions, Exception error)
        {
            // Attached to the report manager in GenerateReport, so generation errors reach the
            // user as an error box.
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.rm_Error");
            try
            {
                MessageBox.Show(error.Message, Properties.Resources.RES_STR_MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.rm_Error", "#Exception: " + ex.ToString());
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.rm_Error");
            }
        }

        /// <summary>
        /// Called to generate report manually
        /// </summary>
        private void GenerateReport()
        {
            // Runs only when the current context allows the report action and the options dialog
            // returns true. It builds the source XML and images, then generates the report.
            // m_contextInfo must have been set by SetContext; otherwise the resulting exception is
            // caught and shown like any other error.
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_ENG_RX_MSG, "SpectrumPaneControl.GenerateReport");
            try
            {
                string errMsg = string.Empty;
                // A denied action returns silently; the reason in errMsg is not shown.
                if (m_contextInfo.CanExecuteAction("SpectrumPane.GenerateReport", out errMsg))
                {
                    RdlReportManager reportManager = new RdlReportManager();
                    IReportOptions reportOptions;
                    // The out options carry the chosen report, used below for the temporary file
                    // and folder paths.
                    if (reportManager.ShowOptions("Spectrum", out reportOptions))
                    {
                        // Images and source XML must exist before GenerateReport is called.
                        GenerateReportSourceXml(reportManager, reportOptions);
                        // Attached before generating, so errors raised during generation are shown
                        // by rm_Error.
                        reportManager.Error += new ErrorInfo(rm_Error);
                        reportManager.GenerateReport(reportOptions, true);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_ENG_RX_MSG, "SpectrumPaneControl.GenerateReport", "#Error: " + ex.Message);
                MessageBox.Show(ex.Message, Properties.Resources.RES_STR_MessageBoxTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_ENG_RX_MSG, "SpectrumPaneControl.GenerateReport");
            }
        }

        /// <summary>
        /// Generates SourceXml & the corresponding images for RTD report
        /// </summary>
        /// <param name="reportManager"></param>
        /// <param name="reportOptions"></param>
        private void GenerateReportSourceXml(RdlReportManager reportManager, IReportOptions reportOptions)
        {
            // Produces one image record per registered plot and hands them to an RtpXmlProvider
            // together with the method and data file names. Each plot renders to a temporary wmf
            // file, which is converted to png. A plot whose rendering throws COMException and
            // leaves no wmf file is skipped; other exceptions are traced and rethrown.
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.GenerateReportSourceXml");
            try
            {
                List<IRtpImageInfo> imageinfos = new List<IRtpImageInfo>();

                foreach (var spectrumControl in ControlsList.Values)
                {
                    RtpImageInfo addRecord = new RtpImageInfo();

                    //Must call GetTempFilePath() for "wmf" format - to allow garbage collector to clean up temp files!
                    string sImageFilePath = reportManager.GetTempFilePath(reportOptions.AssociatedReport, "wmf");
                    // A second temporary path with its own extension, passed to the plot as an
                    // additional output file.
                    string sImageFilePath1 = reportManager.GetTempFilePath(reportOptions.AssociatedReport, "wmf1");

                    object param1 = null;
                    object param2 = null;

                    try
                    {
                        // param1 comes back with title text read below; param2 is not used.
                        spectrumControl.GetReportInfo(0,
                            sImageFilePath, sImageFilePath1, ref param1, ref param2, 640, 480);
                    }
                    catch (COMException ex)
                    {
                        TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.GenerateReportSourceXml", "#Warning: Error while generating image for spectrum plot. #Exception: " + ex.Message);
                        // After a COMException the plot is still used when the wmf file was
                        // written; it is skipped only when the file is missing.
                        if (!File.Exists(sImageFilePath))
                        {
                            TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.GenerateReportSourceXml", "#Warning: Spectrum plot image not generated. Ignoring this spectrum plot & attempting to continue.");
                            continue;
                        }
                    }

                    // Loads the wmf so it can be converted; the image is disposed in the finally
                    // block so the file handle is freed.
                    Image img = Image.FromFile(sImageFilePath);
                    try
                    {
                        // The record points at the png copy, not the wmf file.
                        sImageFilePath = reportManager.GetTempFilePath(reportOptions.AssociatedReport, "png");
                        img.Save(sImageFilePath, ImageFormat.Png);
                    }
                    finally
                    {
                        if (img != null)
                            img.Dispose();
                    }

                    addRecord.ImagePath = sImageFilePath;
                    addRecord.PaneType = RtpReportType.Spectrum;

                    // Needs at least three entries: title, technique and details in that order;
                    // otherwise these fields stay unset.
                    string[] aTitle = param1 as string[];
                    if (aTitle != null && aTitle.Length > 2)
                    {
                        addRecord.Title = aTitle[0];
                        addRecord.Technique = aTitle[1];
                        addRecord.Details = aTitle[2];
                    }

                    imageinfos.Add(addRecord); 
                }

                RtpXmlProvider xmlProvider = new RtpXmlProvider(imageinfos.ToArray());
                string tempFolderPath = reportManager.GetTempFolderPath(reportOptions.AssociatedReport);

                string methodName, dataFileName;
                // The boolean result is ignored; empty strings simply reach the provider.
                TryGetInfo(out methodName, out dataFileName);

                // Writes the source XML into the report's temporary folder, where the png files
                // also live.
                xmlProvider.SetXmlSourceFilePath(reportOptions, tempFolderPath, methodName, dataFileName);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.GenerateReportSourceXml", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.GenerateReportSourceXml");
            }
        }

        /// <summary>
        /// Gets Method Name & DataFile Name to attach with report.
        ///  ReportMsg_DataFileNotAcquiring means Data files are not acquiring
        ///  String.Empty denotes Some serious issue (Exception while trying to obtain),
        /// Callers must check for null/String.Empty/NotString.Empty.
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="dataFileName"></param>
        /// <returns></returns>
        private bool TryGetInfo(out string methodName, out string dataFileName)
        {
            // Fills methodName from the acquisition engine and dataFileName from the worklist
            // engine. The data file name is the not-acquiring resource when the worklist is not
            // running, parsed from sample info when it is, and empty when that engine is
            // unavailable. Returns true when either value is non-empty; exceptions are traced and
            // yield false with whatever values were already set.
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_ENG_RX_FUNC, "SpectrumPaneControl.TryGetInfo");

            AgtVoyAcqEng acqEng = null;
            AgtVoyEngLauncherClass launcher = null;
            AgtVoyWklsEng wklsEng = null;

            // Both start empty, so any engine that cannot be reached leaves its value empty.
            methodName = dataFileName = String.Empty;

            try
            {
                launcher = new AgtVoyEngLauncherClass();

                //To obtain method name
                object outObj = null;
                // outObj is reused for the second GetEngine call below.
                launcher.GetEngine("AcqEng", ref outObj);
                acqEng = outObj as AgtVoyAcqEng;
                if (acqEng != null)
                {
                    try
                    {
                        // A COMException here only leaves methodName empty; the data file lookup
                        // still runs.
                        acqEng.GetMethodNameLoaded(ref methodName);
                    }
                    catch (COMException ex)
                    {
                        TraceMe.TraceWarning((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.TryGetInfo",
                            "Failed to get method name from AcqEng. #Exception: [" + ex.GetType().Name + "]- " + ex.ToString());
                    }
                    finally
                    {
                        // The acquisition engine is released right after use and nulled so the
                        // outer finally skips it.
                        ReleaseComObject(acqEng);
                        acqEng = null;
                    }
                }

                //To obtain data file name
                launcher.GetEngine("WklsEng", ref outObj);
                // The launcher is not needed after the second engine is obtained.
                ReleaseComObject(launcher);
                launcher = null;
                wklsEng = outObj as AgtVoyWklsEng;

                if (wklsEng != null)
                {
                    // Only a running worklist has a current acquisition; otherwise the
                    // not-acquiring message becomes the data file name.
                    if (wklsEng.IsRunning())
                    {
                        object sampleInfoXml = null;
                        try
                        {
                            // The second out value is treated as sample-info XML text and parsed
                            // into the actual name by GetDataFileName below.
                            wklsEng.GetCurrentAcquisitionSampleInfo2(out sampleInfoXml, out dataFileName);
                        }
                        catch (COMException ex)
                        {
                            TraceMe.TraceWarning((int)EAgtVoyTrace.TR_LVL_ENG_RX_FUNC, "SpectrumPaneControl.TryGetInfo",
                                "Failed to get SampleInfo XML from worklist engine. Data file name cannot be obtained. #Exception: " + ex.ToString());
                            dataFileName = String.Empty;
                        }
                        finally
                        {
                            ReleaseComObject(wklsEng);
                            wklsEng = null;
                        }

                        // The first out object is not used; it is only released.
                        ReleaseComObject(sampleInfoXml);
                        dataFileName = GetDataFileName(dataFileName);
                    }
                    else
                    {
                        dataFileName = Properties.Resources.ReportMsg_DataFileNotAcquiring;
                    }
                }

                // An empty method name with a not-acquiring message still returns true, since one
                // value is non-empty.
                return !String.IsNullOrEmpty(methodName) || !String.IsNullOrEmpty(dataFileName);

            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.TryGetInfo",
                            "[" + ex.GetType().Name + "]- " + ex.ToString());
                TraceMe.TraceError((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.TryGetInfo", "Failed to obtain data file name & method name.");
                return false;
            }
            finally
            {
                ReleaseComObject(launcher);
                ReleaseComObject(acqEng);
                ReleaseComObject(wklsEng);

                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_ENG_RX_FUNC, "SpectrumPaneControl.TryGetInfo");
            }
        }

        /// <summary>
        /// Gets the DataFile Name from the sampleInfo Xml.
        /// </summary>
        /// <param name="sampleInfoXml"></param>
        /// <returns></returns>
        private string GetDataFileName(string sampleInfoXml)
        {
            // Parses sample-info XML into a DataSet and returns the Value of the first "Field" row
            // whose Name is "Data File", ignoring case. Empty input returns String.Empty without
            // parsing. Malformed XML, no tables, or no "Field" table each trace a warning and
            // return String.Empty.
            if (String.IsNullOrEmpty(sampleInfoXml))
                return String.Empty;

            DataSet ds = new DataSet();
            StringReader rdr = new StringReader(sampleInfoXml);
            
            try
            {
                // DataSet.ReadXml infers the tables from the XML structure, so the repeated Field
                // elements become the "Field" table.
                ds.ReadXml(rdr);
            }
            catch (System.Xml.XmlException ex)
            {
                TraceMe.TraceWarning((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.GetDataFileName",
                                    "Invalid sampleInfo xml. Unable to get data file name for RealtimePlot report(s). #Exception: " + ex.ToString());
                return String.Empty;
            }
           
            // Input that yields no tables at all is treated like invalid XML.
            if (ds.Tables.Count < 1)
            {
                TraceMe.TraceWarning((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.GetDataFileName",
                                    "Failed to create dataset from sampleInfoXml. Unable to get data file name for RealtimePlot report(s).");
                return String.Empty;
            }

            DataTable table = ds.Tables["Field"];
            if (table == null)
            {
                TraceMe.TraceWarning((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.GetDataFileName",
                                    "Failed to get table 'Field' from dataset of sampleInfoXml. Unable to get data file name for RealtimePlot report(s).");
                return String.Empty;
            }

            // A row with Name "data file" and Value "run1" gives "run1". The first matching row
            // wins; a non-string Value gives null.
            var obj = table.Rows.OfType<DataRow>().Where(row => String.Equals(row["Name"] as string, "Data File", StringComparison.OrdinalIgnoreCase)).Select(row => row["Value"] as string).FirstOrDefault();
            if (String.IsNullOrEmpty(obj))
            {
                TraceMe.TraceWarning((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.GetDataFileName",
                                    "Failed to obtain data file name from dataset of sampleInfoXml for RealtimePlot report(s).");
            }

            // With no matching row, the result here is null rather than String.Empty.
            return obj;
        }

        #endregion

        #region Handle Help

        /// <summary>
        /// This method handles the help for all controls by just calling show Help with the
        /// appropriate help chm and Topic id.All Ids have to be maintaned at one place for 
        /// which we have the ConfigFile (XML file tat is currently maintained).Another reason
        /// for having a file is that at the time of design we are unaware of teh final Product name
        /// so we need to have a file where the path and the id can be updates depending on different 
        /// different product environments.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HelpRequestedEventHandler(object sender, HelpEventArgs e)
        {
            // Shows the help topic mapped to the sender, or an information box when there is no
            // mapping, the ID is empty or the help file is missing. Marking the event handled
            // stops it from being processed further.
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.HelpRequestedEventHandler");

            try
            {
                string Id = string.Empty;
                //The sender which sent this event shouldnot be null
                if (m_helpIDMappings.TryGetValue(sender as Control, out Id) && !String.IsNullOrEmpty(Id) && File.Exists(m_SystemHelper.GetAcqHelpFile()))
                {
                    // The help file path is looked up again here rather than reused from the check
                    // above.
                    Help.ShowHelp(sender as Control, m_SystemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, Id);
                }
                else
                {
                    MessageBox.Show(this, Properties.Resources.RES_STR_HELP_UNAVAILABLE, Properties.Resources.RES_STR_MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Set in both branches, so help requests never reach another handler.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.HelpRequestedEventHandler", ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.HelpRequestedEventHandler");
            }
        }

        private XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            // The first argument is parsed as XML text with LoadXml, not opened as a file; the
            // constructor passes the help resource string. Returns null when xPath matches nothing
            // or matches a node that is not an element. Parse errors are traced and rethrown.
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.GetXMLElement");
            
            XmlDocument xmldoc = null;
            XmlElement xmlEle = null;

            try
            {
                xmldoc = new XmlDocument();
                xmldoc.LoadXml(HelpXMLPath);
                if (xmldoc != null)
                {
                    // The as-cast yields null for non-element matches such as attributes.
                    xmlEle = xmldoc.SelectSingleNode(xPath) as XmlElement;
                }
                return xmlEle;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, "SpectrumPaneControl.GetXMLElement", ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_CLIENT_ANALYZE, "SpectrumPaneControl.GetXMLElement");
            }
        }

        #endregion

        /// <summary>
        /// Handle EnableChanged event for the TooltStrip item (Button) - to make sure that the Menu Item
        /// only becomes enabled when the button is enabled.  Trying to set the Menu Item does not work
        /// since the Menu Item is not visible at the time.
        /// </summary>
        private void tsbGenerateReport_EnabledChanged(object sender, EventArgs e)
        {
            // Copies the button's Enabled state onto the menu entry named GenerateReport, compared
            // without case. Init must have built m_spectrumMenu first; otherwise the loop fails
            // and the exception is only traced.
            string methodName = "SpectrumPaneControl::tsbGenerateReport_EnabledChanged";
            TraceMe.Entry((int)EAgtVoyTrace.TR_LVL_CLIENT_USER, methodName);
            try
            {
                foreach (IMenuInfo menuInfo in m_spectrumMenu)
                {
                    // The sender must be a ToolStripItem; another sender type throws and the
                    // exception is only traced.
                    if (menuInfo.Name.Equals("GenerateReport", StringComparison.OrdinalIgnoreCase))
                        menuInfo.Enabled = ((ToolStripItem)sender).Enabled;
                }
            }
            catch (Exception err)
            {
                TraceMe.TracePrint((int)EAgtVoyTrace.TR_LVL_ENG_RX_DATA, methodName, "Exception:- " + err.ToString());
            }
            finally
            {
                TraceMe.Exit((int)EAgtVoyTrace.TR_LVL_ENG_RX_DATA, methodName);
            }
        }

        /// <summary>
        /// On disposal the pane first runs ClosePane, so plots disconnect and the signal buffer is
        /// released even without an explicit close; any exception from it is ignored so disposal
        /// continues.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ((IAgtVoyConsolePane)this).ClosePane();
                }
                catch
                {
                }
            }
            // Disposes the container that owns the dock manager created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Container owning the dock manager, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Dock manager hosted by this control; LayoutManager wraps it when several plots are shown
        /// as panes.
        /// </summary>
        private Infragistics.Win.UltraWinDock.UltraDockManager ultraDockManager1;
        private Infragistics.Win.UltraWinDock.AutoHideControl _SpectrumPaneControlAutoHideControl;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _SpectrumPaneControlUnpinnedTabAreaTop;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _SpectrumPaneControlUnpinnedTabAreaBottom;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _SpectrumPaneControlUnpinnedTabAreaLeft;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _SpectrumPaneControlUnpinnedTabAreaRight;

        /// <summary>
        /// Creates the dock manager hosted by this control, with close buttons hidden. It also adds
        /// four unpinned tab areas and an auto-hide control, all owned by that manager and sized
        /// from the control's resources. Plot controls are added later, in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpectrumPaneControl));
            this.ultraDockManager1 = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._SpectrumPaneControlUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._SpectrumPaneControlUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._SpectrumPaneControlUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._SpectrumPaneControlUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._SpectrumPaneControlAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraDockManager1
            // 
            this.ultraDockManager1.HostControl = this;
            this.ultraDockManager1.ShowCloseButton = false;
            // 
            // _SpectrumPaneControlUnpinnedTabAreaLeft
            // 
            resources.ApplyResources(this._SpectrumPaneControlUnpinnedTabAreaLeft, "_SpectrumPaneControlUnpinnedTabAreaLeft");
            this._SpectrumPaneControlUnpinnedTabAreaLeft.Name = "_SpectrumPaneControlUnpinnedTabAreaLeft";
            this._SpectrumPaneControlUnpinnedTabAreaLeft.Owner = this.ultraDockManager1;
            // 
            // _SpectrumPaneControlUnpinnedTabAreaRight
            // 
            resources.ApplyResources(this._SpectrumPaneControlUnpinnedTabAreaRight, "_SpectrumPaneControlUnpinnedTabAreaRight");
            this._SpectrumPaneControlUnpinnedTabAreaRight.Name = "_SpectrumPaneControlUnpinnedTabAreaRight";
            this._SpectrumPaneControlUnpinnedTabAreaRight.Owner = this.ultraDockManager1;
            // 
            // _SpectrumPaneControlUnpinnedTabAreaTop
            // 
            resources.ApplyResources(this._SpectrumPaneControlUnpinnedTabAreaTop, "_SpectrumPaneControlUnpinnedTabAreaTop");
            this._SpectrumPaneControlUnpinnedTabAreaTop.Name = "_SpectrumPaneControlUnpinnedTabAreaTop";
            this._SpectrumPaneControlUnpinnedTabAreaTop.Owner = this.ultraDockManager1;
            // 
            // _SpectrumPaneControlUnpinnedTabAreaBottom
            // 
            resources.ApplyResources(this._SpectrumPaneControlUnpinnedTabAreaBottom, "_SpectrumPaneControlUnpinnedTabAreaBottom");
            this._SpectrumPaneControlUnpinnedTabAreaBottom.Name = "_SpectrumPaneControlUnpinnedTabAreaBottom";
            this._SpectrumPaneControlUnpinnedTabAreaBottom.Owner = this.ultraDockManager1;
            // 
            // _SpectrumPaneControlAutoHideControl
            // 
            resources.ApplyResources(this._SpectrumPaneControlAutoHideControl, "_SpectrumPaneControlAutoHideControl");
            this._SpectrumPaneControlAutoHideControl.Name = "_SpectrumPaneControlAutoHideControl";
            this._SpectrumPaneControlAutoHideControl.Owner = this.ultraDockManager1;
            // 
            // SpectrumPaneControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SpectrumPaneControlAutoHideControl);
            this.Controls.Add(this._SpectrumPaneControlUnpinnedTabAreaTop);
            this.Controls.Add(this._SpectrumPaneControlUnpinnedTabAreaBottom);
            this.Controls.Add(this._SpectrumPaneControlUnpinnedTabAreaLeft);
            this.Controls.Add(this._SpectrumPaneControlUnpinnedTabAreaRight);
            this.Name = "SpectrumPaneControl";
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
