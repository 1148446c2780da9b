/*
 * Runs a console pane that shows the status of the configured instrument devices on a dashboard of
 * plug-in providers, and sends the user's device actions to the acquisition engine. Init numbers
 * the configured modules 1, 2, ... in configuration order, maps each number to a device ID and a
 * provider, gives the providers their configuration and first status, hosts the dashboard and
 * starts a two-second poll. Each tick reads every device's status on a pool thread, compares it
 * with a cache and posts changes to the UI thread. Engine configuration notifications rewrite that
 * cache and the mapper under the same lock. Provider events route commands, requests and driver
 * data outward, and closing can put all devices into standby.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Timers;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using TallalorVoyAcqEng = AgtVoyAcgEngLib.AgtVoyAcqEng;
using ITallalorVoyEngLauncher = AgtVoyEngLauncherLib.IAgtVoyEngLauncher;
using TallalorVoyEngLauncherClass = AgtVoyEngLauncherLib.AgtVoyEngLauncherClass;
using TallalorVoyWklsEng = AgtVoyWklsEngLib.AgtVoyWklsEng;
using ITallalorVoyWklsEng = AgtVoyWklsEngLib.IAgtVoyWklsEng;
using Agilent.RapidControl.StatusDashboard;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using ITallalorPicLogbookWrite = AgtPicLogbookLib.IAgtPicLogbookWrite;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.TormeZa;
using Agilent.MassSpectrometry.Reporting;
using Agilent.MassSpectrometry.LCMSAcquisition.WellaVel.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;


using TallalorVoyTrace = Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.WellaVel
{
	public partial class InstrumentStatusControl : System.Windows.Forms.UserControl,
            ITallalorVoyConsolePane, ITallalorVoyConsolePaneEvents, IVoyCommand, ITallalorVoyContext
	{
        /// <summary>
        /// Poll period in milliseconds, given to the System.Timers.Timer in Init. Being readonly,
        /// it can only be assigned in the constructor, which sets it to 2000, so a visible pane
        /// polls about every two seconds.
        /// </summary>
        private readonly int TIMERINTERVAL;
     
        /// <summary>
        /// Our event handlers. Pane derived classes that have events
        /// must use these exact delegate definition to be recognized by
        /// console.
        /// </summary>
        ITallalorVoyContextInfo objContext;
        
        /// <summary>
        /// Backing delegate for the explicit CommandExecutionCompleted event below; its add and
        /// remove accessors combine handlers into this field and take them out of it.
        /// </summary>
        private event PaneCommandEventHandler m_CommandEvent;
        /// <summary>
        /// Backing delegate for the explicit NotifyPaneDataChanged event, managed by its accessors
        /// in the same way as m_CommandEvent.
        /// </summary>
        private event PaneToConsoleEventHandler m_NotifyConsoleEvent;

        /// <summary>
        /// Acquisition engine taken from the launcher in Init. It is null before Init succeeds and
        /// after ShutEng, and UpdateStatusInfo skips a poll round while it is null.
        /// </summary>
        private TallalorVoyAcqEng m_AcqEngine = null;
        /// <summary>
        /// Set only by HostDashboard, which first creates the control and then configures it. If
        /// HostDashboard throws, Init goes on, and the poll and the providers keep working without
        /// this view.
        /// </summary>
        private DashboardFormsControl m_DashboardControl;
        /// <summary>
        /// Reads the default instrument configuration. It supplies the module list and module types
        /// in Init, and the ordered device IDs when a configuration update arrives.
        /// </summary>
        private IFensaVanRW m_InstConfigRW = null;
        /// <summary>
        /// Configured modules in configuration order; the position of a module plus one is its
        /// device number. Init replaces a null result with an empty array, so loops over this field
        /// run zero times rather than throw.
        /// </summary>
        private IVoyModule[] m_modules = null;
        /// <summary>
        /// Two-way map between device IDs and 1-based device numbers, plus the plug-in provider of
        /// each number. A device number of 0 from GetDeviceNum is treated throughout as "not
        /// mapped".
        /// </summary>
        private DeviceIDAndDeviceNumMapper m_DeviceIDAndDeviceNumMapper;
        /// <summary>
        /// Status poll timer. It is null before Init and after ShutEng; the Elapsed handler and the
        /// VisibleChanged handler both check it for null before use.
        /// </summary>
        private System.Timers.Timer m_StatusTimer = null;
        /// <summary>
        /// Last status XML per device ID. Init seeds it, the poll compares against it and replaces
        /// entries on the timer thread, and the configuration handler overwrites entries on the UI
        /// thread.
        /// </summary>
        private Dictionary<string, string> m_DeviceIDToStatusXml;
        /// <summary>
        /// Guards the status cache and the mapper calls that the timer-thread poll and the
        /// UI-thread configuration handler both make.
        /// </summary>
        private readonly object m_StatusCacheLock = new object();
        /// <summary>
        /// Set to true by ApplyContext whenever a context is applied.
        /// </summary>
        private bool m_bGenerateReport = false;
        
        /// <summary>
        /// Public logbook writer, null unless a caller assigns it; the error paths in this class
        /// write to the logbook through LogMessageToLogBook instead.
        /// </summary>
        public ITallalorPicLogbookWrite ILogWrite = null;
        /// <summary>
        /// Path of the default instrument configuration file, taken from ConfigHelper in Init and
        /// used to build m_InstConfigRW.
        /// </summary>
        string m_InstrumentConfigFile;

        /// <summary>
        /// Builds the designer controls, which hook VisibleChanged, and sets the poll interval. No
        /// engine or device work happens here; that waits for Init from the console. Any exception
        /// is traced and rethrown to the creator.
        /// </summary>
        public InstrumentStatusControl()
        {
            TallalorVoyTrace.TraceMe.TR_SET_MODULE("ISP");
            const string METHOD_NAME = "InstrumentStatusControl::InstrumentStatusControl";
            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME);
            try
            {
                // This call is required by the Windows.Forms Designer.
                InitializeComponent();

                // A readonly field can only be set in a constructor, so the interval has to be
                // fixed here even though the timer itself is only created in Init.
                TIMERINTERVAL = 2000;               
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME, ex);
                // The bare rethrow keeps the original stack trace for the caller after the
                // exception has been traced.
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME);
            }
        }

        /// <summary>
        /// Console entry point for pane start-up. It stores the options in m_iniOptions first and
        /// then runs the parameterless Init, which does the actual work.
        /// </summary>
        void ITallalorVoyConsolePane.Init(ITallalorVoyInitOptions iniOptions)
        {
            m_iniOptions = iniOptions;
            Init();
        }

        /// <summary>
        /// Starts the pane: takes the acquisition engine from the engine launcher and listens to its events, reads the
        /// configured devices in their configured order (device numbers 1, 2, ...), maps each to its number and its
        /// dashboard plug-in provider, hands each provider its devices' configuration and first status, hosts the status
        /// dashboard with the providers, and starts the status poll.
        /// </summary>
        private void Init()
        {
            const string METHOD_NAME = "InstrumentStatusControl.Init";
            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME);
            // Declared outside the try so that the finally block can release the launcher's COM
            // object even when a later step throws.
            ITallalorVoyEngLauncher launcher = null;
            try
            {
                launcher = new TallalorVoyEngLauncherClass();
                if (launcher == null)
                    throw new Exception(Resources.IDS_FAILED_TO_CREATE_LAUNCHER);
                // The engines are started before GetEngine asks for the one named "AcqEng".
                launcher.StartupEngines();
                object engine = null;
                launcher.GetEngine("AcqEng", ref engine);
                // The as-cast yields null when the returned object is not of the engine type, and
                // the next check turns that case into an exception.
                m_AcqEngine = engine as TallalorVoyAcqEng;
                if (m_AcqEngine == null)
                    throw new Exception(Resources.IDS_FAILED_TO_CREATE_ACQ_ENGINE);
                // ShutEng removes this handler with a new delegate for the same method; that
                // removal works because delegate equality compares target and method.
                m_AcqEngine.NotifyMsgChanges += new AgtVoyAcgEngLib.IAgtVoyAcqEngEvents_NotifyMsgChangesEventHandler(m_AcqEngine_NotifyMsgChanges);

                m_InstrumentConfigFile = ConfigHelper.GetDefaultInstrConfigXml();
                m_InstConfigRW = new FensaVanRW(m_InstrumentConfigFile);
                // With no configured modules, every following loop runs zero times, and
                // PerformClosingOperations later returns true without asking the user anything.
                m_modules = m_InstConfigRW.GetConfiguredModule() ?? new IVoyModule[0];
                m_DeviceIDToStatusXml = new Dictionary<string, string>();
                m_DeviceIDAndDeviceNumMapper = new DeviceIDAndDeviceNumMapper(m_InstConfigRW);

                // A provider of RC devices is created once and serves all its devices; the mapper creates the
                // provider of each other device itself.
                Dictionary<string, IRCStatusDashboardPlugInProviderPlugInAccess> rcProviders = new Dictionary<string, IRCStatusDashboardPlugInProviderPlugInAccess>();
                // The number increases for every module, including one whose mapping fails, so
                // numbers stay equal to configuration positions. For example, modules A, B and C
                // with B failing give A = 1 and C = 3, and number 2 stays unmapped.
                int deviceNum = 1;
                foreach (IVoyModule module in m_modules)
                {
                    try
                    {
                        IRCStatusDashboardPlugInProviderPlugInAccess provider = null;
                        IVoyRCModuleType rcType = m_InstConfigRW.GetModuleType(module.DevID) as IVoyRCModuleType;
                        if (rcType != null && rcType.isRcDevice)
                        {
                            // The key joins the assembly and type names with '|'. Two RC devices
                            // naming the same assembly and type therefore share one provider
                            // instance, which is mapped to both of their numbers.
                            string key = rcType.DashboardPluginProviderAsm + "|" + rcType.DashboardPluginProviderObj;
                            if (!rcProviders.TryGetValue(key, out provider))
                            {
                                // The assembly is looked up in the directory of the entry
                                // assembly. When there is no entry assembly, the directory of the
                                // executing assembly is used instead.
                                string asmPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(
                                    (System.Reflection.Assembly.GetEntryAssembly() ?? System.Reflection.Assembly.GetExecutingAssembly()).Location), rcType.DashboardPluginProviderAsm);
                                // Unwrap returns the created object. The as-cast gives null when
                                // it lacks the provider interface, and that null is still stored
                                // under the key, so later devices with the same key also get a
                                // null provider.
                                provider = Activator.CreateInstanceFrom(asmPath, rcType.DashboardPluginProviderObj).Unwrap() as IRCStatusDashboardPlugInProviderPlugInAccess;
                                rcProviders[key] = provider;
                            }
                        }
                        // Non-RC devices reach this call with a null provider. If Add or the
                        // provider creation throws, the catch traces it and the device stays
                        // without a number.
                        m_DeviceIDAndDeviceNumMapper.Add(module.DevID, deviceNum, provider);
                    }
                    catch (Exception ex)
                    {
                        TallalorVoyTrace.TraceMe.TraceError(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME,
                            "DeviceID '{0}': no dashboard plug-in provider. #Exception: {1}", module.DevID, ex.ToString());
                    }
                    // The increment sits outside the try so that a failed device does not shift
                    // the numbers of the devices after it.
                    deviceNum++;
                }

                // The providers send their devices' commands and driver data through this pane.
                foreach (IRCStatusDashboardPlugInProviderBase provider in m_DeviceIDAndDeviceNumMapper.GetPluginProviders())
                {
                    // Each of the two event interfaces is checked separately. A provider may
                    // implement one, both or neither, and only the interfaces it implements get
                    // their handlers.
                    Agilent.RapidControl.UI.PlugInProviderInterfaces.IRCStatusDashboardPlugInProviderEvents controlEvents = provider as Agilent.RapidControl.UI.PlugInProviderInterfaces.IRCStatusDashboardPlugInProviderEvents;
                    if (controlEvents != null)
                    {
                        // A provider shared by several devices is subscribed only once, since
                        // GetPluginProviders is iterated here and not the devices; the device
                        // number in each event tells the handlers which device it concerns.
                        controlEvents.UnifiedDirectControl += m_DashboardControl_UnifiedDirectControl;
                        controlEvents.UnifiedRequestResponse += m_DashboardControl_UnifiedRequestResponse;
                    }
                    Agilent.RapidControl.DriverStorageInterfaces.IRCDriverDataEventsIF dataEvents = provider as Agilent.RapidControl.DriverStorageInterfaces.IRCDriverDataEventsIF;
                    if (dataEvents != null)
                    {
                        // Each driver data handler below creates its own RCDataStore per call, so
                        // no data store object is kept in this pane.
                        dataEvents.RequestDriverData += m_DashboardControl_RequestDriverData;
                        dataEvents.StoreDriverData += m_DashboardControl_StoreDriverData;
                        dataEvents.UnlockDriverData += m_DashboardControl_UnlockDriverData;
                    }
                }

                // Each mapped device gets its configuration, then (the configuration ended) its current status; the
                // status seeds the cache the poll compares against.
                m_DeviceIDAndDeviceNumMapper.BeginConfiguration();
                // Only numbered devices get configuration; the configuration text a module holds
                // in the configuration file is passed unchanged.
                foreach (IVoyModule module in m_modules)
                {
                    // A number of 0 means the device's mapping failed in the first loop, so it is
                    // skipped; a failure for one device is traced and does not stop the others.
                    int number = m_DeviceIDAndDeviceNumMapper.GetDeviceNum(module.DevID);
                    try
                    {
                        // A null ConfigXML is passed as an empty string.
                        if (number != 0)
                            m_DeviceIDAndDeviceNumMapper.SetConfigSettings(number, module.ConfigXML ?? String.Empty);
                    }
                    catch (Exception ex)
                    {
                        TallalorVoyTrace.TraceMe.TraceError(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME,
                            "DeviceID '{0}': failed to set its configuration. #Exception: {1}", module.DevID, ex.ToString());
                    }
                }
                m_DeviceIDAndDeviceNumMapper.EndConfiguration();
                foreach (IVoyModule module in m_modules)
                {
                    int number = m_DeviceIDAndDeviceNumMapper.GetDeviceNum(module.DevID);
                    if (number == 0)
                        continue;
                    try
                    {
                        string statusXml = String.Empty;
                        // The engine fills statusXml through the ref argument.
                        m_AcqEngine.GetDeviceStatus(module.DevID, ref statusXml);
                        // The cache stores even an empty status. The poll only pushes when the
                        // cached value is non-empty, so a device that starts with an empty status
                        // is not pushed by polling until a configuration event overwrites its
                        // entry.
                        m_DeviceIDToStatusXml[module.DevID] = statusXml;
                        // An empty status is cached but not handed to the provider.
                        if (!String.IsNullOrEmpty(statusXml))
                            m_DeviceIDAndDeviceNumMapper.SetDeviceStatus(number, statusXml);
                    }
                    catch (Exception ex)
                    {
                        TallalorVoyTrace.TraceMe.TraceError(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME,
                            "DeviceID '{0}': failed to set its status. #Exception: {1}", module.DevID, ex.ToString());
                    }
                }

                try
                {
                    // Hosting comes after the providers are mapped and configured, because
                    // HostDashboard passes the mapper's providers to the dashboard.
                    HostDashboard();
                }
                catch (Exception ex)
                {
                    // The devices are still polled and their providers kept up to date without the dashboard view.
                    TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME, ex);
                    // The logbook entry records the current Windows user name and the failure text
                    // prefixed with the resource message.
                    LogEnumObj logParams = new LogEnumObj();
                    logParams.eventUser = System.Environment.UserName;
                    logParams.Msg = Resources.IDS_FAILED_TO_INIT_ISP + " " + ex.Message;
                    logParams.logType = LogEnumObj.LogType.EVT_ERROR;
                    logParams.helpID = 0;
                    logParams.logCateg = LogEnumObj.LogCategory.CAT_EMPTY;
                    logParams.logSource = LogEnumObj.LogSource.SRC_INSTRMGR;
                    LogMessageToLogBook.LogMessage(logParams);
                }

                // The timer is created last, so its first Elapsed call sees the engine, modules,
                // mapper and cache already set.
                m_StatusTimer = new System.Timers.Timer(TIMERINTERVAL);
                m_StatusTimer.Elapsed += new ElapsedEventHandler(m_StatusTimer_Elapsed);
                // The timer runs only if the pane is already visible;
                // InstrumentStatusControl_VisibleChanged starts or stops it later. A
                // System.Timers.Timer raises Elapsed on a thread-pool thread, not on the UI
                // thread.
                m_StatusTimer.Enabled = Visible;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME, ex);
                throw;
            }
            finally
            {
                // Only the launcher is released here, whether Init succeeded or not. The engine
                // reference taken from it stays in m_AcqEngine until ShutEng releases it.
                if (launcher != null && Marshal.IsComObject(launcher))
                    Marshal.ReleaseComObject(launcher);
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME);
            }
        }

        /// <summary>
        /// Hosts the status dashboard (a WPF view inside its WinForms control) with the device plug-in providers, each
        /// device at its number's position.
        /// </summary>
        private void HostDashboard()
        {
            // The control is filled into panel1 and added to it before the configuration calls.
            m_DashboardControl = new DashboardFormsControl();
            m_DashboardControl.Dock = DockStyle.Fill;
            panel1.Controls.Add(m_DashboardControl);
            // Providers and positions are set between BeginConfiguration and EndConfiguration, so
            // the dashboard gets all of them as one configuration step.
            m_DashboardControl.BeginConfiguration();
            m_DashboardControl.SetPlugInProviders(m_DeviceIDAndDeviceNumMapper.GetPluginProviders());
            // This receives the same m_modules array, so the positions match the device numbers
            // given in Init.
            setDeviceUIPosition(m_modules);
            m_DashboardControl.EndConfiguration();
        }

        /// <summary>
        /// Does nothing; the pane behaves the same whether or not read-only mode is set.
        /// </summary>
        void ITallalorVoyConsolePane.SetReadonlyMode(bool readonlyMode)
        { 
 
        }

        private string m_paneID = null;
        /// <summary>
        /// Plain stored identifier with no checks; the pane itself does not read it.
        /// </summary>
        public string PaneID
        {
            get
            {
                return m_paneID;
            }
            set
            {
                m_paneID = value;
            }
        }

        /// <summary>
        /// Does nothing; all start-up work happens in Init.
        /// </summary>
        void ITallalorVoyConsolePane.PerformLoadingOperations(ILoadOptions loadOptions)
        {
        }

        /// <summary>
        /// Explicit event added as required by ITallalorVoyConsolePaneEvents
        /// </summary>
        event PaneCommandEventHandler ITallalorVoyConsolePaneEvents.CommandExecutionCompleted
        {
            // The first handler creates the delegate. Later handlers are combined into the field
            // while the current delegate instance is locked.
            add
            {
                if (m_CommandEvent == null)
                {
                    m_CommandEvent = new PaneCommandEventHandler(value);
                }
                else
                {
                    lock (m_CommandEvent)
                    {
                        m_CommandEvent += value;
                    }
                }
            }
            // Removal is done only while the field is not null. Removing the last handler leaves
            // the field null, so the next add goes through the creation branch again.
            remove
            {
                if (m_CommandEvent != null)
                {
                    lock (m_CommandEvent)
                    {
                        m_CommandEvent -= value;
                    }
                }
            }
        }
        /// <summary>
        /// Explicit event added as required by ITallalorVoyConsolePaneEvents
        /// </summary>

        event PaneToConsoleEventHandler ITallalorVoyConsolePaneEvents.NotifyPaneDataChanged
        {
            // Same scheme as CommandExecutionCompleted: the first handler creates the delegate,
            // and later ones are combined under a lock on the current instance.
            add
            {
                if (m_NotifyConsoleEvent == null)
                {
                    m_NotifyConsoleEvent = new PaneToConsoleEventHandler(value);
                }
                else
                {
                    lock (m_NotifyConsoleEvent)
                    {
                        m_NotifyConsoleEvent += value;
                    }
                }
            }
            // Removal happens only while handlers exist; removing the last one sets the field back
            // to null.
            remove
            {
                if (m_NotifyConsoleEvent != null)
                {
                    lock (m_NotifyConsoleEvent)
                    {
                        m_NotifyConsoleEvent -= value;
                    }
                }
            }
        }

		#region ITallalorVoyConsolePane Members

		/// <summary>
		/// Always reports ready, with an empty reason, and returns true, so a context switch away
		/// from this pane is never held up.
		/// </summary>
		public bool ReadyToSwitch(ITallalorVoyContextInfo pNextContextInfo, out bool Ready, out string Reason)
		{
            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.ReadyToSwitch");
            Ready = true;
            Reason = String.Empty;
            TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.ReadyToSwitch");
            return true;
		}

		#endregion

		#region ITallalorVoyContext Members

		/// <summary>
		/// Stores the context and applies it. Exceptions are traced and swallowed, so the caller
		/// never sees a failure from here.
		/// </summary>
		public void SetContext(ITallalorVoyContextInfo ContextInfo)
		{
			try
			{
                TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.SetContext");
                // GenerateReport later asks this object whether the report action may run. If
                // SetContext has never been called, that call throws, and the exception is traced
                // and rethrown.
                objContext = ContextInfo;
                ApplyContext(objContext);
			}
			catch (Exception ex)
			{
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.SetContext", ex);
				// Message is not displayed at this point since the SystemContext as well as the MessageDisplay object is not completely constructed yet.
			}
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.SetContext");
            }
		}
		#endregion

        /// <summary>
        /// Gives each configured device a dashboard position by calling SetPlugInPosition with its
        /// number as the first and third argument and 0 as the second. For example, three modules
        /// produce the calls (1,0,1), (2,0,2) and (3,0,3).
        /// </summary>
        void setDeviceUIPosition (IVoyModule[] modules)
		{
            const string METHOD_NAME = "InstrumentStatusControl.setDeviceUIPosition";
            const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID = TallalorVoyTrace.TraceSectionEnum.TR_EVENT;
            TallalorVoyTrace.TraceMe.Entry(TRACE_SECTION_ID, METHOD_NAME);

            try
            {
                // One position is given per module in configuration order, including modules whose
                // mapping failed, so positions line up with Init's numbers.
                int devNum = 1;
				foreach (IVoyModule p in m_modules)
				{
                    m_DashboardControl.SetPlugInPosition(devNum, 0, devNum);
                    devNum++;
				}
			}
			catch (System.Exception ex)
			{
                // A failure is traced and not rethrown, so HostDashboard still reaches
                // EndConfiguration.
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME, ex.ToString());
			}
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME);
            }
	
		}

        /// <summary>
        /// This function updates dashboard status information based on device status
        /// </summary>
        private void UpdateStatusInfo()
        {
            const string METHOD_NAME = "InstrumentStatusControl.UpdateStatusInfo";
            const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID = TallalorVoyTrace.TraceSectionEnum.TR_POLLTIMER;
            TallalorVoyTrace.TraceMe.Entry(TRACE_SECTION_ID, METHOD_NAME);

            try
            {
                // A round is skipped when the engine or timer is gone (before Init or after
                // ShutEng), when the pane is hidden, or when it has been disposed. After a hidden
                // round the Elapsed handler does not re-enable the timer.
                if (m_AcqEngine == null || m_StatusTimer == null ||
                    this.Visible == false || this.IsDisposed == true)
                    return;

                // Nothing is polled when there are no modules.
                if (this.m_modules == null || this.m_modules.Length < 1)
                    return;

                // Empty argument array for BeginInvoke, because MarshalEventDelegate takes no
                // parameters.
                object[] list = new object[0];

                // Each device is handled inside its own try, so an engine failure for one device
                // is traced and the loop moves on to the next device.
                foreach (IVoyModule m in this.m_modules)
                {
                    try
                    {
                        string statusXml = String.Empty;
                        string prevStatusXml = String.Empty;
                        // The engine call happens before the lock is taken, so a slow status read
                        // does not block the configuration handler on the UI thread.
                        m_AcqEngine.GetDeviceStatus(m.DevID, ref statusXml);
                        lock (m_StatusCacheLock)
                        {
                        // TryGetValue sets prevStatusXml to null when the device has no entry, and
                        // the emptiness check below treats that the same as an empty string.
                        m_DeviceIDToStatusXml.TryGetValue(m.DevID, out prevStatusXml);
                        string devId = m.DevID;
                        // A status is pushed only when both the new and the cached XML are
                        // non-empty and differ. A device with no cached entry is never pushed
                        // here, so the cache must be seeded elsewhere, for example by the
                        // eDeviceConfigUpdated handler, before polling can update that device.
                        if (!String.IsNullOrEmpty(statusXml) && 
                            !String.IsNullOrEmpty(prevStatusXml) && 
							(String.Compare(prevStatusXml, statusXml) != 0))
                        {
                            // Example: a cached status "A" and a new status "B" pass the check,
                            // the change is posted and the cache becomes "B". If the next poll
                            // reads "B" again, only a warning is traced.
                            MarshalEventDelegate synchdelegate = null;
                            {
                                // The number is looked up under the lock, so it cannot change in
                                // the middle of a configuration update from the UI thread.
                                int deviceNumber = m_DeviceIDAndDeviceNumMapper.GetDeviceNum(devId);
                                if (deviceNumber != 0)
                                {
                                    if (synchdelegate == null)
                                    {
                                        // The delegate captures deviceNumber, statusXml and devId.
                                        // These are declared inside the loop body, so every posted
                                        // delegate keeps its own device's values after the loop
                                        // moves on.
                                        synchdelegate = delegate
                                        {
                                            const string DASHBOARD_INVOKE = "InstrumentStatusControl.DashboardUpdateCall";
                                            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceSectionEnum.TR_DIRECTAPICALL, DASHBOARD_INVOKE);
                                            try
                                            {
                                              
                                                // This runs later on the UI thread, outside
                                                // UpdateStatusInfo's try blocks, so the delegate
                                                // needs its own catch to trace a failure.
                                                m_DeviceIDAndDeviceNumMapper.SetDeviceStatus(deviceNumber, statusXml);
                                                
                                            }
                                            catch (System.Exception ex)
                                            {
                                                string msg = String.Format("DeviceID '{0}': Failed to update device status on dashboard. #Exception: {1}",
                                                    devId, ex.ToString());
                                                TallalorVoyTrace.TraceMe.TraceError(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, DASHBOARD_INVOKE, msg);
                                            }
                                            finally
                                            {
                                                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceSectionEnum.TR_DIRECTAPICALL, DASHBOARD_INVOKE);
                                            }

                                        };
                                    }

                                    // This statement needs to be in begin/end invoke since this is an asyn call on GUI thread and the 
                                    // update should happen irrespective of any UI thread action. Also, this operation should not block
                                    // polling.
                                    this.BeginInvoke(synchdelegate, list);

                                    // The cache is replaced when the update is posted, not when
                                    // the UI applies it, so the next poll compares against the
                                    // posted value. Remove followed by Add replaces an entry that
                                    // already exists.
                                    m_DeviceIDToStatusXml.Remove(m.DevID);
                                    m_DeviceIDToStatusXml.Add(m.DevID, statusXml);
                                }
								else
								{
                                    // An unmapped device is traced and its cache entry dropped.
                                    // With no entry, later polls see an empty previous value and
                                    // never push, until a configuration event for that device
                                    // writes a new entry.
                                    TallalorVoyTrace.TraceMe.TraceError(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME, "DeviceID '{0}': device number '{1}' is not valid. Status XML is not set on dashboard.", devId, deviceNumber);
                                    m_DeviceIDToStatusXml.Remove(m.DevID);
								}
                            }
                        }
						else
						{
							// The same warning covers an empty new status, a missing or empty
							// cached status and an unchanged status; the value in the message only
							// says whether the new status is empty.
							TallalorVoyTrace.TraceMe.TraceWarning(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME, "DeviceID '{0}': Either null/empty(={1}) device status XML or previous status xml is same as current. It is not set on dashboard.", devId, String.IsNullOrEmpty(statusXml).ToString());
						}
                        }
                    }
                    catch (System.Exception e_)
                    {
                        // Per-device failures, including engine errors, are traced and ignored so
                        // that the rest of the devices still get polled.
                        TallalorVoyTrace.TraceMe.TraceError(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME, "DeviceID:{0}, failed to update deviceUI. Ignoring #Exception: {1}",
                                                                               m.DevID, e_.ToString() );
                    }

                   
                }
            }
            catch (System.Exception ex)
            {
                // Only failures outside the per-device loop reach this catch; they are traced and
                // the round ends.
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME, ex);
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceSectionEnum.TR_POLLTIMER, METHOD_NAME);
            }
        }

        /// <summary>
        /// Tears down polling and the engine link; ClosePane calls it. After it runs,
        /// UpdateStatusInfo returns early because the engine and the timer are null. Failures are
        /// traced and rethrown.
        /// </summary>
        private void ShutEng()
        {
            const string METHOD_NAME = "InstrumentStatusControl.ShutEng";
            const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID = TallalorVoyTrace.TraceSectionEnum.TR_EVENT;
            TallalorVoyTrace.TraceMe.Entry(TRACE_SECTION_ID, METHOD_NAME);
            try
            {
                if (m_AcqEngine != null)
                {
                    // The handler is detached before the COM object is released, so no further
                    // engine notifications reach this pane.
                    m_AcqEngine.NotifyMsgChanges -= new AgtVoyAcgEngLib.IAgtVoyAcqEngEvents_NotifyMsgChangesEventHandler(m_AcqEngine_NotifyMsgChanges);
                    // ReleaseComObject is called only when the engine is a COM wrapper.
                    if (Marshal.IsComObject(m_AcqEngine))
                        Marshal.ReleaseComObject(m_AcqEngine);
                    m_AcqEngine = null;
                }

                if (m_StatusTimer != null)
                {
                    // The timer is stopped, its handler detached and the field set to null. An
                    // Elapsed call already running on a pool thread then finds the field null in
                    // its finally block and does not re-enable the timer.
                    m_StatusTimer.Stop();
                    m_StatusTimer.Enabled = false;
                    m_StatusTimer.Elapsed -= new ElapsedEventHandler(m_StatusTimer_Elapsed);
                    m_StatusTimer = null;
                }
            }
            catch (System.Exception e)
            {
                TallalorVoyTrace.TraceMe.TraceException(TRACE_SECTION_ID, METHOD_NAME, e);
                // Rethrown to the caller of ClosePane after being traced.
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TRACE_SECTION_ID, METHOD_NAME);
            }
        }

        
        /// <summary>
        /// Runs the report through the Execute path, but only when the context allows the action
        /// "InstrStatusPane.GenerateReport". Report errors raised by the report manager are shown
        /// through rm_Error.
        /// </summary>
        void GenerateReport()
        {
            const string METHOD_NAME = "InstrumentStatusControl.GenerateReport";
            const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID = TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC;
            TallalorVoyTrace.TraceMe.Entry(TRACE_SECTION_ID, METHOD_NAME);
            try
            {
                string reason = string.Empty;
                // objContext must have been set by SetContext before this check can run.
                if ((objContext.CanExecuteAction("InstrStatusPane.GenerateReport", out reason)))
                {
                    RdlReportManager rm = new RdlReportManager();
                    rm.Error += new ErrorInfo(rm_Error);
                    rm.GetOptionsAndGenerateReport("InstrumentConfiguration", true);
                }
                else
                {
                    TallalorVoyTrace.TraceMe.TraceInfo(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME, Resources.Unable_To_Execute);
                    // The user sees this fixed text, while the trace line uses the resource text.
                    MessageBox.Show("Unable to execute actionInstrStatusPane.GenerateReport");
                }
            }
            catch (Exception e)
            {
                TallalorVoyTrace.TraceMe.TraceException(TRACE_SECTION_ID, METHOD_NAME, e.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TRACE_SECTION_ID, METHOD_NAME);
            }
        }


        /// <summary>
        /// Notification event from Status Dashboard to Isp driver that device control action has been requested from user.
        /// </summary>
        /// <param name="nDeviceNum">Device Index</param>
        /// <param name="xmlData">Control string that contains control information</param>
        /// <code>
        /// Eg.:
        /// <?xml version="1.0"?>
        /// <DirectControlString xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema">
        ///     <PaneCommand>DIRECT_CONTROL_STATE_COMMAND</PaneCommand>
        ///         <LocKID>"1">
        ///             <DeviceID>0025</DeviceID>
        ///             <StateControlAction>
        ///                 <ActionID name="CoolingPowerAutoOrManual">Manual</ActionID>
        ///             </StateControlAction>
        ///         </LocKID>
        /// </DirectControlString>
        /// 
        /// <?xml version="1.0"?>
        /// <DirectControlString xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema">
        ///     <PaneCommand>DIRECT_CONTROL_USER_COMMAND</PaneCommand>
        ///         <LocKID>"1">
        ///             <DeviceID>0025</DeviceID>
        ///             <UserCommandAction>
        ///                 <CommandID>TurnOnCooling</CommandID>
        ///             </UserCommandAction>
        ///         </LocKID>
        /// </DirectControlString>
        /// </code>
        private void m_DashboardControl_UnifiedDirectControl(int nDeviceNum, string xmlData)
        {
            // Declared before the try so the failure message can name the device; it is still
            // empty if the number lookup itself throws.
            string deviceID = String.Empty;
            try
            {
                const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID = TallalorVoyTrace.TraceSectionEnum.TR_EVENT;
                TallalorVoyTrace.TraceMe.Entry(TRACE_SECTION_ID, "InstrumentStatusControl.m_DashboardControl_UnifiedDirectControl");
                // The dashboard speaks in device numbers and the engine speaks in device IDs; the
                // mapper converts the 1-based number back to the configured ID.
                deviceID = m_DeviceIDAndDeviceNumMapper.GetDeviceID(nDeviceNum);
                // The control XML from the dashboard goes to the engine unchanged.
                m_AcqEngine.DoDirectCommand(deviceID, xmlData);
            }
            catch (System.Exception e)
            {
                const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID = TallalorVoyTrace.TraceSectionEnum.TR_EVENT;
                TallalorVoyTrace.TraceMe.TraceException(TRACE_SECTION_ID, "InstrumentStatusControl.m_DashboardControl_UnifiedDirectControl", e);

                // inform director that the message send failed
                string s = Resources.IDS_FAILED_TO_SEND_COMMAND_TO_DEVICE + " " + deviceID;
                ITallalorVoyUserMessage userMessage = new TallalorVoyUserMessage(UserMessageType.Information, s);
                userMessage.Details = e.StackTrace;
                // The failure is recorded in the logbook with the exception message and is not
                // rethrown, so the provider that raised the event sees no exception.
                LogEnumObj logParams = new LogEnumObj();
                logParams.eventUser = System.Environment.UserName;
                logParams.Msg = e.Message;
                logParams.logType = LogEnumObj.LogType.EVT_ERROR;
                logParams.helpID = 0;
                logParams.logCateg = LogEnumObj.LogCategory.CAT_EMPTY;
                logParams.logSource = LogEnumObj.LogSource.SRC_INSTRMGR;
                LogMessageToLogBook.LogMessage(logParams);


            }
            finally
            {
                // The constant is declared again in each block because each block has its own
                // scope.
                const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID = TallalorVoyTrace.TraceSectionEnum.TR_EVENT;
                TallalorVoyTrace.TraceMe.Exit(TRACE_SECTION_ID, "InstrumentStatusControl.m_DashboardControl_UnifiedDirectControl");
            }
        }

        /// <summary>
        /// External requests from dashboards have this method as their target.
        /// </summary>
        /// <param name="nDeviceNum">Index number of device that sent the request</param>
        /// <param name="xmlData">XML-formatted request string.</param>
        /// 		<code>
        /// Eg.:
        /// 1. For Dashboard Generic Driver requests, bypassing third-party software
        /// <?xml version="1.0"?>
        /// <DirectControlString xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema">
        ///     <PaneCommand>DIRECT_GENERIC_REQUEST</PaneCommand>
        ///         <LocKID>"1">
        ///             <DeviceID>0025</DeviceID>
        ///             <DashcomRequest>
        ///                 <CommandID>GetCurrentTemperature</CommandID>
        ///             </DashcomRequest>
        ///             <Parameters></Parameters>
        ///         </LocKID>
        /// </DirectControlString>
        /// 
        /// 2. For Dashboard Specific Instrument Control
        /// <?xml version="1.0"?>
        /// <DirectControlString xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema">
        ///     <PaneCommand>DIRECT_SPECIFIC_REQUEST</PaneCommand>
        ///         <LocKID>"1">
        ///             <DeviceID>0025</DeviceID>
        ///             <DashcomRequest>
        ///                 <CommandID>SetControl</CommandID>
        ///             </DashcomRequest>
        ///             <Parameters>
        ///                 <Parameter name="LNTCoolingTemperature">64</Parameter>
        ///             </Parameters>
        ///         </LocKID>
        /// </DirectControlString>
        /// </code>
        private void m_DashboardControl_UnifiedRequestResponse(int nDeviceNum, string xmlData)
        {
            // Both strings are declared before the try so that the catch can name the device and
            // the engine can fill the response through ref.
            string deviceID = String.Empty;
            string resXmlData = String.Empty;
            try
            {
                const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID = TallalorVoyTrace.TraceSectionEnum.TR_EVENT;
                TallalorVoyTrace.TraceMe.Entry(TRACE_SECTION_ID, "InstrumentStatusControl.m_DashboardControl_UnifiedRequestResponse");
                deviceID = m_DeviceIDAndDeviceNumMapper.GetDeviceID(nDeviceNum);
                // return value is not relevant since it is an out parameter 'resXmlData'
                m_AcqEngine.DoRequestResponse(deviceID, xmlData, ref resXmlData);
                // An empty response produces nothing for the provider.
                if (!String.IsNullOrEmpty(resXmlData))
                {
                    // The reply goes to the provider mapped to the same number. A provider shared
                    // by several RC devices uses the number to tell which device the reply belongs
                    // to.
                    Agilent.RapidControl.UI.PlugInProviderInterfaces.IRCStatusDashboardPlugInProviderControl plugInProvider 
                        = m_DeviceIDAndDeviceNumMapper.GetPluginProvider(nDeviceNum) as Agilent.RapidControl.UI.PlugInProviderInterfaces.IRCStatusDashboardPlugInProviderControl;

                    // A provider without the control interface does not receive the reply.
                    if(plugInProvider != null)
                        plugInProvider.ReturnedRequestResponse(nDeviceNum, resXmlData);
                }
            }
            catch (System.Exception e)
            {
                const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID = TallalorVoyTrace.TraceSectionEnum.TR_EVENT;
                TallalorVoyTrace.TraceMe.TraceException(TRACE_SECTION_ID, "InstrumentStatusControl.m_DashboardControl_UnifiedRequestResponse", e);
                ITallalorVoyUserMessage userMessage = new TallalorVoyUserMessage(UserMessageType.Information,
                    Resources.IDS_FAILED_TO_GET_RESPONSE_FROM_DEVICE + " " + deviceID);
                userMessage.Details = e.StackTrace;
                // As with direct control, the failure is only written to the logbook and not
                // rethrown to the provider.
                LogEnumObj logParams = new LogEnumObj();
                logParams.eventUser = System.Environment.UserName;
                logParams.Msg = e.Message;
                logParams.logType = LogEnumObj.LogType.EVT_ERROR;
                logParams.helpID = 0;
                logParams.logCateg = LogEnumObj.LogCategory.CAT_EMPTY;
                logParams.logSource = LogEnumObj.LogSource.SRC_INSTRMGR;
                LogMessageToLogBook.LogMessage(logParams);


            }
            finally
            {
                const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID = TallalorVoyTrace.TraceSectionEnum.TR_EVENT;
                TallalorVoyTrace.TraceMe.Exit(TRACE_SECTION_ID, "InstrumentStatusControl.m_DashboardControl_UnifiedRequestResponse");
            }
        }

        /// <summary>
        /// Forwards the unlock to a new RCDataStore. A failure is traced twice, as an error naming
        /// the ID and as the exception, and is not rethrown to the provider.
        /// </summary>
        private void m_DashboardControl_UnlockDriverData(string ID, IRCDriverDataOptions options, int cookie)
        {
            const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID = TallalorVoyTrace.TraceSectionEnum.TR_DATASTORE;
            TallalorVoyTrace.TraceMe.Entry(TRACE_SECTION_ID, "InstrumentStatusControl.m_DashboardControl_UnlockDriverData");

            RCDataStore objDataStore = new RCDataStore();

            try
            {
                objDataStore.UnlockDriverData(ID, options, cookie);
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceError (TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.m_DashboardControl_UnlockDriverData", " Failed to unlock data item for " + ID);
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.m_DashboardControl_UnlockDriverData", ex);
            }
            finally
            {
                const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID1 = TallalorVoyTrace.TraceSectionEnum.TR_DATASTORE;
                TallalorVoyTrace.TraceMe.Exit(TRACE_SECTION_ID1, "InstrumentStatusControl.m_DashboardControl_UnlockDriverData");
                objDataStore = null;
            }

        }

        /// <summary>
        /// Forwards the store request to a new RCDataStore; failures are traced and swallowed in
        /// the same way as for unlocking.
        /// </summary>
        private void m_DashboardControl_StoreDriverData(string ID, IRCDriverDataOptions options, IRCDriverData data, int cookie)
        {

            const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID = TallalorVoyTrace.TraceSectionEnum.TR_DATASTORE;
            TallalorVoyTrace.TraceMe.Entry(TRACE_SECTION_ID, "InstrumentStatusControl.m_DashboardControl_StoreDriverData");

            RCDataStore objDataStore = new RCDataStore();

            try
            {
                objDataStore.StoreDriverData(ID, options, data, cookie);
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceError(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.m_DashboardControl_StoreDriverData", " Failed to store data item for " + ID);
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.m_DashboardControl_StoreDriverData", ex);
            }
            finally
            {
                const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID1 = TallalorVoyTrace.TraceSectionEnum.TR_DATASTORE;
                TallalorVoyTrace.TraceMe.Exit(TRACE_SECTION_ID1, "InstrumentStatusControl.m_DashboardControl_StoreDriverData");
                objDataStore = null;
            }
        }


        /// <summary>
        /// Forwards the request to a new RCDataStore, which fills data and cookie through ref.
        /// Failures are traced and swallowed, so the provider gets no exception.
        /// </summary>
        private void m_DashboardControl_RequestDriverData(string ID, IRCDriverDataOptions options, ref IRCDriverData data, ref int cookie)
        {
            const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID = TallalorVoyTrace.TraceSectionEnum.TR_DATASTORE;
            TallalorVoyTrace.TraceMe.Entry(TRACE_SECTION_ID, "InstrumentStatusControl.m_DashboardControl_RequestDriverData");

            RCDataStore objDataStore = new RCDataStore();

            try
            {
                objDataStore.RequestDriverData(ID, options, ref data, ref cookie);
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceError(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.m_DashboardControl_RequestDriverData", "Failed to Request data for " + ID);
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.m_DashboardControl_RequestDriverData", ex);
            }
            finally
            {
                const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID1 = TallalorVoyTrace.TraceSectionEnum.TR_DATASTORE;
                TallalorVoyTrace.TraceMe.Exit(TRACE_SECTION_ID1, "InstrumentStatusControl.m_DashboardControl_RequestDriverData");
                objDataStore = null;
            }
        }


        /// <summary>
        /// Handles engine notifications. Only the source "Config" with the event type
        /// eDeviceConfigUpdated changes anything: the device's cache entry and its configuration in
        /// the mapper. Every exception is traced and swallowed.
        /// </summary>
        private void m_AcqEngine_NotifyMsgChanges(string sSourceID, string sMsgXML)
        {
            const TallalorVoyTrace.TraceSectionEnum TRACE_SECTION_ID = TallalorVoyTrace.TraceSectionEnum.TR_DEMONACQ;
            TallalorVoyTrace.TraceMe.Entry(TRACE_SECTION_ID, "InstrumentStatusControl.m_AcqEngine_NotifyMsgChanges");
            try
            {
                // The engine may raise this event off the UI thread. The call is then posted back
                // to this same method on the UI thread. The status poll also uses the cache and the
                // mapper on the timer thread, so both sides take m_StatusCacheLock.
                if (this.InvokeRequired)
                {
                    OnNotifyMsgChanges_CallBack cb = new OnNotifyMsgChanges_CallBack(m_AcqEngine_NotifyMsgChanges);
                    // BeginInvoke does not wait, so the engine's thread returns at once. The
                    // reposted call then takes the else branch on the UI thread, which means entry
                    // and exit are traced twice.
                    this.BeginInvoke(cb, new object[] { sSourceID, sMsgXML });
                }
                else
                {
                    // String.Equals here is an exact, case-sensitive comparison with "Config".
                    if (String.Equals(sSourceID, ("Config")))
                    {
                        XmlDocument eventDoc = new XmlDocument();
                        // LoadXml throws on malformed XML, and the outer catch traces it.
                        eventDoc.LoadXml(sMsgXML);

                        // The "//" paths find the first matching element anywhere in the document.
                        // A missing element gives null, and the InnerText access on it throws,
                        // which the outer catch traces.
                        XmlNode eventMsgNode = eventDoc.SelectSingleNode("//EventType");
                        XmlNode eventParamNode = eventDoc.SelectSingleNode("//EventMsg");
                        XmlNode eventSourceIDNode = eventDoc.SelectSingleNode("//EventSourceID");

                        int eventTypeNode = -1;
                        // On failure TryParse sets eventTypeNode to 0, not the initial -1, and
                        // processing continues with that value.
                        bool parseSuccess = int.TryParse(eventMsgNode.InnerText, out eventTypeNode);
                        if (!parseSuccess)
                        {
                            TallalorVoyTrace.TraceMe.TraceInfo(TallalorVoyTrace.TraceSectionEnum.TR_DEMONACQ, "InstrumentStatusControl.m_AcqEngine_NotifyMsgChanges", "#Warning: Invalid event type in event xml");
                        }

                        string eventParamValue = eventParamNode.InnerText;

                        // An empty message ends handling before the switch; the finally block
                        // still traces the exit.
                        if (String.IsNullOrEmpty(eventParamValue))
                        {
                            TallalorVoyTrace.TraceMe.TraceWarning(TallalorVoyTrace.TraceSectionEnum.TR_DEMONACQ, "InstrumentStatusControl.m_AcqEngine_NotifyMsgChanges", "Event message is null or empty");
                            return;
                        }

                        // Casting any integer to the enum succeeds even when it is not a defined
                        // member; such values fall through to the default case.
                        eventTypes evtType = (eventTypes)eventTypeNode;
                        
                        switch (evtType)
						{
                            case eventTypes.eDeviceConfigUpdated:
                                {
                                    TallalorVoyTrace.TraceMe.TraceInfo(TallalorVoyTrace.TraceSectionEnum.TR_DEMONACQ,
                                        "InstrumentStatusControl.m_AcqEngine_NotifyMsgChanges", "Updating config setting in ISP started...");

                                    // Surrounding whitespace is trimmed so that the ID matches the
                                    // configured device IDs.
                                    string targetDevID = eventSourceIDNode.InnerText.Trim();
                                    try
                                    {
                                        // The indexer adds or replaces the entry, so it seeds
                                        // devices the poll had dropped. The cache now holds the
                                        // configuration text; the next poll reads a status that
                                        // differs from it and pushes that status.
                                        lock (m_StatusCacheLock)
                                            m_DeviceIDToStatusXml[targetDevID] = eventParamValue;
                                    }
                                    catch (KeyNotFoundException keyEx)
                                    {
                                        TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_DEMONACQ,
                                            "InstrumentStatusControl.m_AcqEngine_NotifyMsgChanges", "Exception: " + targetDevID + " (Device Id) not found in device to status xml," + keyEx.Message);
                                    }

                                    string[] devIDs = null;
                                    // Positions in this ordered list plus one are device numbers,
                                    // matching Init's numbering as long as the configuration order
                                    // is unchanged.
                                    m_InstConfigRW.GetOrderedConfigDeviceIDs(out devIDs);

                                    // Example: for devIDs [X, Y, Z] with target Y, the loop calls
                                    // UpdateConfigSettings(2, ...). If an ID appears more than
                                    // once, every matching position is updated.
                                    int instNum = 1;
                                    // The lock keeps the poll from calling the mapper in the
                                    // middle of this configuration step.
                                    lock (m_StatusCacheLock)
                                    {
                                    m_DeviceIDAndDeviceNumMapper.BeginConfiguration();
                                    for (int i = 0; i < devIDs.Length; i++)
                                    {
                                        if (devIDs[i] == targetDevID)
                                        {
                                            // We found a set of configurations for our target device.
                                            m_DeviceIDAndDeviceNumMapper.UpdateConfigSettings(instNum, eventParamValue);
                                            TallalorVoyTrace.TraceMe.TraceInfo(TallalorVoyTrace.TraceSectionEnum.TR_DEMONACQ,
                                                "InstrumentStatusControl.m_AcqEngine_NotifyMsgChanges", "Device Id = '" + targetDevID + "' and ConfigSeting = " + eventParamValue);
                                        }
                                        instNum++;
                                    }
                                    m_DeviceIDAndDeviceNumMapper.EndConfiguration();
                                    }

                                    TallalorVoyTrace.TraceMe.TraceInfo(TallalorVoyTrace.TraceSectionEnum.TR_DEMONACQ,
                                        "InstrumentStatusControl.m_AcqEngine_NotifyMsgChanges", "Updating config setting in ISP finished...");
                                }
                                break;

                            // Any other event type is ignored.
                            default:
                                {
                                }
                                break;
						}
                    }
                }

            }
            catch (Exception e)
            {
                // Exceptions are traced and not rethrown, so the engine's event source never sees
                // a failure from this handler.
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_DEMONACQ, 
                    "InstrumentStatusControl.m_AcqEngine_NotifyMsgChanges", e.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TRACE_SECTION_ID, "InstrumentStatusControl.m_AcqEngine_NotifyMsgChanges");
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Disabling the timer first keeps a slow poll from
        /// overlapping the next tick, so each poll starts about 2000 ms after the previous one
        /// ends.
        /// </summary>
        private void m_StatusTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceSectionEnum.TR_DEMONACQ, "InstrumentStatusControl.m_StatusTimer_Elapsed");
            try
            {
                // Below is required to stop the timer from generating timeout events
                if (m_StatusTimer != null)
                    m_StatusTimer.Enabled = false;

                // Exceptions from the poll are caught below, so the finally block can still decide
                // whether to re-enable the timer.
                this.UpdateStatusInfo();
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_DEMONACQ, "InstrumentStatusControl.m_StatusTimer_Elapsed", ex);
            }
            finally 
            {
                // Below is required to STOP the timer from generating timeout events when it is not needed
                if (Visible == true && m_StatusTimer != null)
                    m_StatusTimer.Enabled = true;

                // Together with VisibleChanged, this keeps the timer running only while the pane
                // is visible.
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceSectionEnum.TR_DEMONACQ, "InstrumentStatusControl.m_StatusTimer_Elapsed");
            }
        }

        #region IVoyCommand Members
        /// <summary>
        /// Recognises only "InstrStatusPane.GenerateReport" and, unlike Execute, runs the report
        /// without asking the context first. Unknown commands do nothing and still return true,
        /// with result and errMsg null.
        /// </summary>
        public bool ExecuteCommand(string command, object[] parameters, out object result, out string errMsg)
        {
            parameters = null;
            errMsg = null;
            result = null;

            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceSectionEnum.TR_EVENT, "InstrumentStatusControl.ExecuteCommand");
            try
            {
                switch (command)
                {
                    case "InstrStatusPane.GenerateReport":
                        {
                            RdlReportManager rm = new RdlReportManager();
                            rm.Error += new ErrorInfo(rm_Error);
                            rm.GetOptionsAndGenerateReport("InstrumentConfiguration", true);
                        }
                        break;
                }
                return true;
            }
            catch (Exception e)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_EVENT, "InstrumentStatusControl.ExecuteCommand", e.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceSectionEnum.TR_EVENT, "InstrumentStatusControl.ExecuteCommand");
            }
        }

        /// <summary>
        /// Does nothing and returns true with a null error message.
        /// </summary>
        public bool ExecuteCommandAsynchronously(string command, object[] parameters, out string errMsg)
        {
            parameters = null;
            errMsg = null;
            return true;
        }
        #endregion

        #region ITallalorVoyCommandPane Members

        /// <summary>
        /// The pane provides no menu items.
        /// </summary>
        public void GetCurrentMenu(out IMenuInfo[] MenuItems)
        {
            MenuItems = null;
        }

        /// <summary>
        /// The pane provides no dynamic menu name.
        /// </summary>
        public void GetDynamicMenuName(out string mainMenu)
        {
            mainMenu = null;
        }

        /// <summary>
        /// Returns true when the pane may close. That is the case with no modules, while a worklist
        /// is running, or when the user answers Yes (which sends standby) or No; Cancel returns
        /// false. Exceptions are traced and rethrown.
        /// </summary>
        public bool PerformClosingOperations()
        {
            const string METHOD_NAME = "InstrumentStatusControl.PerformClosingOperations";
            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME);
            try
            {
                const int MINIMUM_MODULES = 0;
                // With zero modules there is nothing to put into standby, so the pane closes
                // without asking.
                if (this.m_modules == null || this.m_modules.Length <= MINIMUM_MODULES)
                    return true;

                ITallalorVoyEngLauncher objLauncher = null;
                object objWorklist = null;
                try
                {
                    // A new launcher is created here, separate from the one Init released.
                    objLauncher = new TallalorVoyEngLauncherClass();

                    if (objLauncher == null)
                    {
                        throw new Exception(Resources.IDS_FAILED_TO_CREATE_LAUNCHER);
                    }

                    objLauncher.StartupEngines();
                    objLauncher.GetEngine("WklsEng", ref objWorklist);

                    TallalorVoyWklsEng objWklistEng = objWorklist as TallalorVoyWklsEng;

                    if (objWklistEng != null)
                    {
                        // While a worklist runs, the pane closes without a prompt and without
                        // standby; the finally block still releases both COM objects before the
                        // return takes effect.
                        if (((ITallalorVoyWklsEng)objWklistEng).IsRunning())
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // If the worklist engine cannot be obtained, this is traced and the user
                        // is still asked.
                        TallalorVoyTrace.TraceMe.TraceError(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.PerformClosingOperations",
                            "Worklist engine object cannot be obtained from launcher.");
                    }

                }
                finally
                {
                    if (objLauncher != null && Marshal.IsComObject(objLauncher))
                        Marshal.ReleaseComObject(objLauncher);

                    if (objWorklist != null && Marshal.IsComObject(objWorklist))
                        Marshal.ReleaseComObject(objWorklist);
                }

                objLauncher = null;
                objWorklist = null;

                // Three-way prompt owned by this control; closing the dialog without a button
                // counts as Cancel.
                DialogResult result = MessageBox.Show(this, Resources.StandByMessage, Resources.IDS_TITLE, MessageBoxButtons.YesNoCancel);

                if (result == DialogResult.Yes)
                {

                    // Issue control action request with "Standby" state for each 

                    SortedList devModesList = new SortedList();
                    TallalorVoySystemHelper.DeviceCommandXMLParser devCmdXmlParser = new DeviceCommandXMLParser();
       
                    // A single entry with the key and value "Standby" makes up the list from which
                    // the control action XML is built.
                    devModesList.Add("Standby", "Standby");

                    string controlActionStr;
                    controlActionStr = devCmdXmlParser.BuildControlActionString(devModesList);

                 

                    // Do direct command always requires empty string as device ID so that it will pass the action XML to
                    // all the modules in the system.
                    m_AcqEngine.DoDirectCommand("", controlActionStr);
                    TallalorVoyTrace.TraceMe.TraceInfo(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME, "Putting Instruments in standby mode");
                    // Closing proceeds right after the standby command is sent, without waiting
                    // for the devices.
                    return true;
                }
                else if (result == DialogResult.No)
                {
                    return true;
                }
                else
                {
                    // Cancel keeps the pane open.
                    return false;
                }

            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, METHOD_NAME);
            }

        }

        /// <summary>
        /// Only the engine link and the timer are torn down; the dashboard control and the
        /// providers are left as they are.
        /// </summary>
        public void ClosePane()
        {
            ShutEng();
        }

        /// <summary>
        /// Hooked in InitializeComponent. It starts the timer when the pane becomes visible and
        /// stops it when hidden; before Init creates the timer it does nothing.
        /// </summary>
        private void InstrumentStatusControl_VisibleChanged(object sender, EventArgs e)
        {
            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.InstrumentStatusControl_VisibleChanged");
            try
            {
                if (m_StatusTimer != null)
                {
                    if (Visible == true)
                        m_StatusTimer.Start();
                    else
                        m_StatusTimer.Stop();
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.InstrumentStatusControl_VisibleChanged",
                    ex.ToString());
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.InstrumentStatusControl_VisibleChanged");
            }
        }
        #endregion
        #region IVoyCommand Members

        /// <summary>
        /// Every command is reported executable, with an empty reason.
        /// </summary>
        public bool CanExecute(IVoyCommandInfo commandInfo, out string reason)
        {
            reason = string.Empty;
            return true;
        }

        /// <summary>
        /// Runs synchronously whatever executeAsynchronously says. "InstrStatusPane.GenerateReport"
        /// goes to GenerateReport, and any other ID sets reason to the InvalidCommand resource. A
        /// null commandInfo does nothing and leaves reason empty.
        /// </summary>
        public void Execute(IVoyCommandInfo commandInfo, bool executeAsynchronously, out string reason)
        {
            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.Execute");
            reason = string.Empty;
            try
            {
                if (commandInfo != null)
                {
                    // Remembers the last command passed to Execute.
                    m_commandInfo = commandInfo;

                    switch (commandInfo.CommandID)
                    {
                        case "InstrStatusPane.GenerateReport":
                            GenerateReport();
                            break;
                        default:
                            reason = Resources.InvalidCommand;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.Execute", e.ToString());
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TraceSectionEnum.TR_PUBLIC, "InstrumentStatusControl.Execute");
            }
        }


        #endregion

        #region IVoyCommand Members (Events)

        /// <summary>
        /// Last non-null command given to Execute.
        /// </summary>
        private IVoyCommandInfo m_commandInfo;

        /// <summary>
        /// Initialization options passed by the console to Init.
        /// </summary>
        private ITallalorVoyInitOptions m_iniOptions;

        public event ExecutionStateHandler ExecutionStateChanged;

        /// <summary>
        /// Does nothing with the state it receives.
        /// </summary>
        public void NotifyExecutionState(IVoyCommandInfo commandInfo, IVoyCommandState commandState)
        {
        }

        public event CommandRequestHandler QueryCanExecute;

        public event CommandRequestHandler RequestExecution;

        #endregion   
        /// <summary>
        /// Shows each report error as a message box titled with the pane's resource title.
        /// </summary>
        void rm_Error(IReportOptions reportOptions, Exception error)
        {
            MessageBox.Show(error.Message, Resources.IDS_TITLE);
        }

     

        /// <summary>
        /// Only sets m_bGenerateReport; the context argument is not read.
        /// </summary>
        private void ApplyContext(ITallalorVoyContextInfo ControlContext)
        {
            m_bGenerateReport = true;
        }

        /// <summary>
        /// Parameterless delegate used to post a status update to the UI thread with BeginInvoke.
        /// </summary>
        private delegate void MarshalEventDelegate();

        /// <summary>
        /// Has the same signature as m_AcqEngine_NotifyMsgChanges, so that handler can post itself
        /// to the UI thread.
        /// </summary>
        private delegate void OnNotifyMsgChanges_CallBack(string sourceID, string msgXml);
	}
}
