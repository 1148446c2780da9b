/*
 * Provides a dashboard device image made of a WPF control, CTCGUI, that offers context-menu
 * actions, and a plugin, TELBEZODashboardPlugin, that sends requests and direct-control strings
 * through base-class notify methods. The control picks up the plugin from its DataContext, listens
 * to the plugin's NotifyGUI event, and turns clicks into plugin calls. The reset, plate-assignment
 * update and cycle-edit clicks first store a command name in CurrentContextMenuCmd and then send a
 * RunState request. When ProcessReturnedRequestResponse later receives the RunState reply,
 * ProcessContextMenuCommand reads that stored name and acts only if the run state allows it. The
 * view-plate-assignment request is answered with rows that become a DataSource, which is raised
 * through NotifyGUI so the control can show a modal dialog. UpdateActual copies status values into
 * bindable properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using ITallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.SCICDeviceImageConfig;
using Agilent.Voyager.DashboardPluginSupport;
using System.Diagnostics;

// Namespace
namespace Agilent.MassSpectrometry.LCMSAcquisition.TELBEZODevImg
{
    public partial class CTCGUI : UserControl, INotifyPropertyChanged
    {
        #region Private Members
        /// <summary>
        /// Set only through DataContextChanged; stays null until the DataContext is a
        /// TELBEZODashboardPlugin, and every handler below does nothing while it is null.
        /// </summary>
        TELBEZODashboardPlugin _plugin;
        #endregion

        #region Constructor

        /// <summary>
        /// Only wires DataContextChanged here; no plugin is known until the host sets the
        /// DataContext, so every click handler is inert until then.
        /// </summary>
        public CTCGUI()
        {
            string methodName = "CTCGUI.CTCGUI";
            int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                InitializeComponent();

                //DataContext is set to a result bound context when this control is embedded in the plugin GUI 
                this.DataContextChanged += new DependencyPropertyChangedEventHandler(CTCGUI_DataContextChanged);
            }
            catch (Exception e)
            {
                TraceMe.TraceException(traceLevel, methodName, e.ToString());
                // A bare throw rethrows with the original stack trace after tracing, and the
                // finally block still records the exit.
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// Information Controller status: GUI Controls Refresh.
        /// </summary>
        public void UpdateGUIControlsStatus()
        {
            // Chooses the enabled state from the plugin's device states, checking RunState first:
            // Standby enables all three items even if an error is also set, DriverError outside
            // Standby enables only ResetInjector, and anything else disables all three.
            string methodName = "CTCGUI.UpdateGUIControlsStatus";
            int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                // Without a plugin the controls keep whatever enabled state they already had.
                // Because this sets IsEnabled on WPF controls directly, it must run on the thread
                // that owns them.
                if (_plugin != null)
                {
                    if (_plugin.SetStatusBarInformation.DeviceStates.RunState == Agilent.RapidControl.Types.EDeviceRunStates.Standby)
                    {
                        ResetInjector.IsEnabled = true;
                        EditCycle.IsEnabled = true;
                        UpdatePlateAssignment.IsEnabled = true;
                    }
                    else 
                        if (_plugin.SetStatusBarInformation.DeviceStates.ErrorState == Agilent.RapidControl.Types.EDeviceErrorStates.DriverError)
                        {
                            ResetInjector.IsEnabled = true;
                            EditCycle.IsEnabled = false;
                            UpdatePlateAssignment.IsEnabled = false;
                        }
                        else
                        {
                            ResetInjector.IsEnabled = false;
                            EditCycle.IsEnabled = false;
                            UpdatePlateAssignment.IsEnabled = false;
                        }
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(traceLevel, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }


        #endregion

        #region Binding Methods

        private void CTCGUI_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            string methodName = "CTCGUI.CTCGUI_DataContextChanged";
            int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                // Returning early keeps the same plugin from being unsubscribed and subscribed
                // again.
                if (e.NewValue == e.OldValue)
                {
                    return;
                }

                if (_plugin != null)    // Unsubscribe from old plug-in events
                {
                    // Removing a newly built delegate works because delegate removal matches by
                    // target and method, so the earlier subscription is the one dropped.
                    _plugin.NotifyGUI -= new EventHandler<NotifyGUIEventArgs>(Plugin_NotifyGUI);
                }

                if (e.NewValue == null) // Must be in form designer editor mode
                {
                    return;
                }
                else
                {
                    // The as cast yields null for any DataContext that is not this plugin type,
                    // which clears _plugin and leaves the handlers idle.
                    _plugin = e.NewValue as TELBEZODashboardPlugin;
                    if (_plugin == null)
                    {
                        return;
                    }
                    else
                    {
                        _plugin.NotifyGUI += new EventHandler<NotifyGUIEventArgs>(Plugin_NotifyGUI);    // Subscribe to new plug-in events
                    }
                }
            }
            catch (Exception e1)
            {
                TraceMe.TraceException(traceLevel, methodName, e1.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        private void Plugin_NotifyGUI(object sender, NotifyGUIEventArgs e)
        {
            string methodName = "CTCGUI.Plugin_NotifyGUI";
            int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                // The two checks are independent ifs, and each command string must match exactly
                // the name the plugin passes to NotifyGUIEventArgs.
                if (e.CommandName == "UpdateGUIControlsStatus")
                {
                    // The simple text version of the command can be obtained from the CommandData
                    string command = (string)e.CommandData;
                    UpdateGUIControlsStatus();
                }

                if (e.CommandName == "ViewPlatAssignmentControl")
                {
                    // The data source may be null if CommandData is another type. The
                    // TELBEZOPlateAssignment instance is discarded, so whatever its constructor does
                    // with the data must happen before the dialog is shown.
                    DataSource dataSourceObj = e.CommandData as DataSource;
                    new TELBEZOPlateAssignment(dataSourceObj);
                    ViewPlateAssignment viewPlatAssignObj = new ViewPlateAssignment();
                    // ShowDialog blocks until the dialog closes, and the plugin raises this event
                    // synchronously, so the plugin call that raised it does not return until the
                    // user closes the dialog.
                    viewPlatAssignObj.ShowDialog();
                }
            }
            catch (Exception e1)
            {
                TraceMe.TraceException(traceLevel, methodName, e1.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        #endregion

        #region Cmd Methods

        private void UpdatePlateAssignment_Clicked(object sender, EventArgs e)
        {
            string methodName = "CTCGUI.UpdatePlateAssignment_Clicked";
            int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                if (_plugin != null)
                {
                    // This must be set before the query, because the RunState reply is handled
                    // later by ProcessContextMenuCommand, which reads the stored name. There is
                    // one slot, so a second click before the reply arrives replaces the first
                    // command.
                    _plugin.CurrentContextMenuCmd = "UpdatePlateAssignment";
                    // An exception thrown by the query on the pool thread is traced there and
                    // not rethrown.
                    TELBEZODashboardPlugin plugin = _plugin;
                    // The query runs on a pool thread, so the click handler returns at once. The
                    // null state becomes QueryAcqEngine's argument, and the captured local keeps
                    // the plugin from the time of the click.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(delegate(object state)
                    {
                        try
                        {
                            plugin.QueryAcqEngine(state);
                        }
                        catch (Exception e2)
                        {
                            TraceMe.TraceException(traceLevel, methodName, e2.ToString());
                        }
                    }), null);
                }
            }
            catch (Exception e1)
            {
                TraceMe.TraceException(traceLevel, methodName, e1.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        private void ResetInjector_Clicked(object sender, EventArgs e)
        {
            string methodName = "CTCGUI.ResetInjector_Clicked";
            int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                if (_plugin != null)
                {
                    // TurnOn stores "ResetInjector" and queries synchronously on this thread,
                    // unlike the pool-thread query used for the plate-assignment update.
                    _plugin.TurnOn();
                }
            }
            catch (Exception e1)
            {
                TraceMe.TraceException(traceLevel, methodName, e1.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        private void ViewPlateAssignment_Clicked(object sender, EventArgs e)
        {
            if (_plugin != null)
            {
                // Sends the ViewPlateAssignment request. The dialog appears only when the reply
                // reaches ProcessViewPlateAssignment(XmlNode) and comes back through NotifyGUI.
                _plugin.ProcessViewPlateAssignment();
            }
        }

        #endregion

        private void telbezoPlate_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Handles the EditCycle menu item click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditCycle_Clicked(object sender, EventArgs e)
        {
            string methodName = "CTCGUI.EditCycle_Clicked";
            int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                if (_plugin != null)
                {
                    // The editor is not started here. ProcessEditCycle runs only after the
                    // RunState reply arrives and passes the state check in
                    // ProcessContextMenuCommand.
                    _plugin.CurrentContextMenuCmd = "EditCycle";
                    _plugin.QueryAcqEngine(null);
                }
            }
            catch (Exception e1)
            {
                TraceMe.TraceException(traceLevel, methodName, e1.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Property changed event for binding.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Property changed method for GUI binding.
        /// </summary>
        /// <param name="propName"></param>
        protected void OnPropertyChanged(string propName)
        {
            // When no one has bound to the control, no event is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        #endregion
    }

    /// <summary>
    /// This class represents the dashboard device
    /// </summary>
    public class TELBEZODashboardPlugin : DashboardPluginBase, INotifyGUI, IRCStatusDashboardPlugInHelp
    {
        #region Private Members
        // Current context menu command
        private string _currContextMenuCmd;
        /// <summary>
        /// Built once in the constructor from the acquisition home folder and passed to the config
        /// parser.
        /// </summary>
        private string _configFilePath;
        private PelriBex.PelriBex _systemHelper;

        // Bindings
        private bool _bInjecting;
        /// <summary>
        /// Backing fields for the bound properties below; each setter raises a notification on
        /// every assignment, even when the value is unchanged.
        /// </summary>
        private string _injectionVolume;
        private string _tray;
        private string _plate;
        private bool _manualControl;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public TELBEZODashboardPlugin()
        {
            string methodName = "TELBEZODashboardPlugin.QTOFDashboardPlugin";
            int traceLevel = 2;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                // DeviceId must be assigned before SetDeviceInformation and the parser are
                // created, because both receive it. If GetAcqHome returns a folder X, the parser
                // reads X\Configuration\system\SCICDeviceImageConfig.xml.
                DeviceResourceDictionary = new TELBEZOResources();
                IsControlAllowed = true;
                TraceMe.TR_SET_MODULE("TELBEZODeviceImage");
                this.DeviceId = "CTCPAL_1";
                base.SetDeviceInformation(this.DeviceId);
                base.SetDeviceHeaderInformation.DeviceIcon = new TELBEZODeviceIcon();
                _systemHelper = new PelriBex.PelriBex();
                _configFilePath = System.IO.Path.Combine(_systemHelper.GetAcqHome(), @"Configuration\system\SCICDeviceImageConfig.xml");
                base.DeviceImageConfigXMLParser = new DeviceImageConfigXMLParser(_configFilePath, this.DeviceId);
            }
            catch (Exception e)
            {
                TraceMe.TraceException(traceLevel, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }
        #endregion

        #region Binding

        /// <summary>
        /// Bindable property
        /// </summary>
        public bool Injecting
        {
            get
            {
                return _bInjecting;
            }
            // Setting the property always notifies, so each UpdateActual refreshes the bound views
            // even when the values are unchanged.
            set
            {
                _bInjecting = value;
                OnPropertyChanged("Injecting");
            }
        }

        public string TELBEZOInjectionVolume
        {
            get
            {
                return _injectionVolume;
            }
            set
            {
                _injectionVolume = value;
                OnPropertyChanged("TELBEZOInjectionVolume");
            }
        }

        /// <summary>
        /// Tray Method
        /// </summary>
        public string TELBEZOTray
        {
            get
            {
                return _tray;
            }
            set
            {
                _tray = value;
                OnPropertyChanged("TELBEZOTray");
            }
        }

        /// <summary>
        /// Plate method
        /// </summary>
        public string TELBEZOPlate
        {
            get
            {
                return _plate;
            }
            set
            {
                _plate = value;
                OnPropertyChanged("TELBEZOPlate");
            }
        }

        /// <summary>
        /// ManualControlAllowed 
        /// </summary>
        public bool IsManualControlAllowed
        {
            get
            {
                return _manualControl;
            }
            set
            {
                _manualControl = value;
                OnPropertyChanged("IsManualControlAllowed");
            }
        }

        /// <summary>
        /// The current context menu command
        /// </summary>
        public string CurrentContextMenuCmd
        {
            get
            {
                return _currContextMenuCmd;
            }
            // Plain slot with no notification; it is read only when a RunState reply is processed,
            // and TurnOn writes the field directly.
            set
            {
                _currContextMenuCmd = value;
            }
        }

        #endregion

        #region Device Command

        /// <summary>
        /// Turning on goes through the same deferred path as the menu commands.
        /// ProcessContextMenuCommand lets ResetInjector through in any run state.
        /// </summary>
        public override void TurnOn()
        {
            string methodName = "TELBEZODashboardPlugin.TurnOn";
            int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                this._currContextMenuCmd = "ResetInjector";
                QueryAcqEngine(null);
            }
            catch (Exception e)
            {
                TraceMe.TraceException(traceLevel, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }
         
        #endregion

        #region Private Methods
        internal void ProcessViewPlateAssignment()
        {
            string methodName = "TELBEZODashboardPlugin.ProcessViewPlateAssignment";
            int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                // Sends the request with no run-state check; the reply is dispatched by its root
                // element name in ProcessReturnedRequestResponse.
                OnNotifyProvider_UnifiedRequestResponse(DeviceNumber, SCICDriverAdapter.RequestCommandTable.TELBEZO_VIEW_PLATE_ASSIGNEMTN);
            }
            catch (Exception e)
            {
                TraceMe.TraceException(traceLevel, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        internal void ProcessEditCycle()
        {
            string methodName = "TELBEZODashboardPlugin.ProcessEditCycle";
            int traceLevel = 3;
            string keyName1 = @"HKEY_LOCAL_MACHINE\SOFTWARE\TELBEZO Analytics AG\Instrument Control Suite";
            string keyName2 = @"HKEY_LOCAL_MACHINE\SOFTWARE\TELBEZO Analytics AG\Instrument Control Suite\";
            string keyName3 = @"\Install Data";
            object installPathValue = null;
            string path = null;
            object versionValue = null;
            string version = null;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                // Registry.GetValue returns null when the key or the value is absent. Then version
                // stays null and formats as empty, so the second key becomes the suite key
                // followed by two backslashes and "Install Data".
                versionValue = Microsoft.Win32.Registry.GetValue(keyName1, "version", null);
                if (versionValue != null)
                {
                    version = versionValue.ToString();
                }

                // For example, a version value of 2.1 gives the key ending in Instrument Control
                // Suite\2.1\Install Data, from which the latest install path is read.
                keyName2 = string.Format("{0}{1}{2}", keyName2, version, keyName3);

                installPathValue = Microsoft.Win32.Registry.GetValue(keyName2, "Latest Install Path", null);
                if (installPathValue != null)
                {
                    path = installPathValue.ToString();
                    path = string.Format(@"{0}\CycleEditor.exe", path);
                    TraceMe.TraceInfo(traceLevel, methodName, path);
                }

                // File.Exists returns false for a null path, so a missing registry value leads to
                // the message box rather than an exception.
                if (!File.Exists(path))
                {
                    string s = "Cycle Editor application is either not installed, OR, if installed, is not in the same location as the TELBEZO " +
                        "Instrument Control Components Software.";
                    TraceMe.TraceInfo(traceLevel, methodName, s);
                    MessageBox.Show(s);
                    return;
                }

                ProcessStartInfo processInfo = null;
                processInfo = new ProcessStartInfo(path);

                Process process = new Process();
                process.StartInfo = processInfo;
                // The editor is started without waiting for it, so this method returns while the
                // editor keeps running.
                process.Start();
            }
            catch (Exception e)
            {
                TraceMe.TraceException(traceLevel, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// Query ACQ engine
        /// </summary>
        internal void QueryAcqEngine(object param)
        {
            string methodName = "TELBEZODashboardPlugin.QueryAcqEngine";
            int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                // Always sends the RunState request, whatever the argument. Which action follows
                // is decided later from CurrentContextMenuCmd when the reply arrives.
                OnNotifyProvider_UnifiedRequestResponse(DeviceNumber, SCICDriverAdapter.RequestCommandTable.TELBEZO_OVERALL_RUN_STATE);
            }
            catch (Exception e)
            {
                TraceMe.TraceException(traceLevel, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }


        internal void ProcessContextMenuCommand(XmlNode categoryNode)
        {
            string methodName = "TELBEZODashboardPlugin.ProcessContextMenuCommand";
            int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                string xmlResult = string.Empty;
                // The run state is taken from the first child's text. A missing child or
                // non-numeric text throws, and the exception is traced and rethrown.
                XmlNode dataStatesNode = categoryNode.FirstChild;
                xmlResult = dataStatesNode.InnerText;
                int overalRunState = int.Parse(xmlResult);

                // States 1 and 2 allow every stored command, while ResetInjector passes in any
                // state. For example, state 3 with EditCycle shows the message, but state 3 with
                // ResetInjector still sends the reset.
                if (overalRunState == 2 || overalRunState == 1 || _currContextMenuCmd == "ResetInjector")
                {
                    // Each direct-control command is a one-entry list whose key is the command
                    // name, turned into the control string by the config parser.
                    SortedList cmdList = new SortedList();
                    string cmds = string.Empty;
                    switch (_currContextMenuCmd)
                    {
                        case "ResetInjector":
                            cmdList.Add("ResetInjector", "DUMMY");
                            cmds = DeviceImageConfigXMLParser.BuildControlActionString(cmdList);
                            TraceMe.TraceInfo(traceLevel, methodName, "About to fire directControl for Reset Injector");
                            OnNotifyProvider_UnifiedDirectControl(DeviceNumber, cmds);
                            break;
                        case "UpdatePlateAssignment":
                            cmdList.Add("UpdatePlateAssignment", "DUMMY");
                            cmds = DeviceImageConfigXMLParser.BuildControlActionString(cmdList);
                            TraceMe.TraceInfo(traceLevel, methodName, "About to fire directControl for Update Plate Assignment.");
                            OnNotifyProvider_UnifiedDirectControl(DeviceNumber, cmds);
                            break;
                        
                        case "EditCycle":
                            TraceMe.TraceInfo(traceLevel, methodName, "About to execute editcycle");
                            ProcessEditCycle();
                            break;

                        // An unknown or null command name lands here, because switching on a null
                        // string matches no case, so nothing is sent.
                        default:
                            break;
                    }

                }
                else
                {
                    MessageBox.Show("Invalid execution because the overall Run State is not in idle or standby.");
                }
            }
            catch (Exception e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(traceLevel, methodName);
            }

        }

        /// <summary>
        /// Information driver status checking: to set GUI controls
        /// </summary>
        internal void UpdateGUIControlsStatus()
        {
            string methodName = "TELBEZODashboardPlugin.UpdateGUIControlsStatus";
            int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                // Raised synchronously on the calling thread with no data. CTCGUI then reads the
                // device states itself.
                NotifyGUIEventArgs e = new NotifyGUIEventArgs("UpdateGUIControlsStatus", null);
                OnNotifyGUI(e);
            }
            catch (Exception e1)
            {
                TraceMe.TraceException(traceLevel, methodName, e1.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }


        #endregion

        #region Overrided Methods

        /// <summary>
        /// status updates
        /// </summary> 
        /// <param name="statusXml"></param>
        public override void UpdateActual(string statusXml)
        {
            string methodName = "TELBEZODashboardPlugin.UpdateActual";
            int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                // Adding string.Empty turns a null result into "", so a missing value clears the
                // bound text.
                string strResult = ParseStatusXMLString("actual.ndr[Plate]", statusXml);
                TELBEZOPlate = strResult + string.Empty;
                TraceMe.TraceInfo(traceLevel, methodName, "Plate");

                strResult = ParseStatusXMLString("actual.ndr[Tray]", statusXml);
                TELBEZOTray = strResult + string.Empty;
                TraceMe.TraceInfo(traceLevel, methodName, "Tray");

                strResult = ParseStatusXMLString("actual.ndr[InjectionVolume]", statusXml);
                // The unit is appended unconditionally: "5" becomes "5µL", and a missing value
                // shows just "µL".
                TELBEZOInjectionVolume = strResult + "µL";
                TraceMe.TraceInfo(traceLevel, methodName, "InjectionVol");
            }
            catch (Exception e)
            {
                TraceMe.TraceException(traceLevel, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// Process the responses the plug-in receives from the ACQ/CAL engine in response to going online
        /// </summary> 
        /// <param name="responseXML"></param>
        public void ProcessReturnedRequestResponse(string responseXML)
        {
            string methodName = "TELBEZODashboardPlugin.ProcessReturnedRequestResponse";
            int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try {
                string s = string.Format("responseXML = {0}", responseXML);
                TraceMe.TraceInfo(traceLevel, methodName, s);

                XmlDocument doc = new XmlDocument();
                // With no resolver, DTDs or external entities referenced by the response are not
                // fetched.
                doc.XmlResolver = null;
                doc.LoadXml(responseXML);
                // The category must be the document's first node. A leading XML declaration or
                // comment would make that node the first child instead, and no branch would match.
                XmlNode firstNode = doc.FirstChild;
                string category = firstNode.Name;
                s = string.Format("category={0}", category);
                TraceMe.TraceInfo(traceLevel, methodName, s);

                if (category.Equals(SCICDriverAdapter.RequestCommandTable.TELBEZO_VIEW_PLATE_ASSIGNEMTN))
                {
                    ProcessViewPlateAssignment(firstNode);
                }
                else
                    if (category.Equals(SCICDriverAdapter.RequestCommandTable.TELBEZO_OVERALL_RUN_STATE))
                    {
                        ProcessContextMenuCommand(firstNode);
                    }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(traceLevel, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// gets the view plate assignment entry form
        /// </summary>
        internal void ProcessViewPlateAssignment(XmlNode categoryNode)
        {
            string methodName = "TELBEZODashboardPlugin.ProcessViewPlateAssignment";
            int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                DataSource newDataSourceObj = new DataSource();

                // Each child row is read cell by cell. Only rows with exactly six cells become
                // entries, in document order, so a five-cell row is silently dropped.
                foreach (XmlNode row in categoryNode.ChildNodes)
                {
                    List<string> tempList = new List<string>();
                    foreach (XmlNode cell in row.ChildNodes)
                    {
                        TraceMe.TraceInfo(traceLevel, methodName, cell.InnerText);
                        tempList.Add(cell.InnerText);
                    }

                    if (tempList.Count == 6)
                    {
                        PlateAssignmentInfo entryData = new PlateAssignmentInfo(tempList[0], tempList[1],
                                tempList[2], tempList[3], tempList[4], tempList[5]);
                        newDataSourceObj.Add(entryData);
                    }
                }

                {
                    // The event is raised even when no rows qualify, so the dialog opens with an
                    // empty source. This call returns only after CTCGUI's modal dialog closes.
                    NotifyGUIEventArgs e = new NotifyGUIEventArgs("ViewPlatAssignmentControl", newDataSourceObj);
                    OnNotifyGUI(e);
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(traceLevel, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }
        #endregion

        #region INotifyGUI Members

        /// <summary>
        /// CTCGUI subscribes and unsubscribes here as its DataContext changes.
        /// </summary>
        public event EventHandler<NotifyGUIEventArgs> NotifyGUI;

        private void OnNotifyGUI(NotifyGUIEventArgs e)
        {
            // With no subscriber, notifications, including the plate-assignment rows, are dropped.
            if (NotifyGUI != null)
            {
                NotifyGUI(this, e);
            }
        }

        #endregion
        #region IRCStatusDashboardPlugInHelp Members

        public void ShowHelp()
        {
            string methodName = "TELBEZODashboardPlugin.ShowHelp";
            TraceMe.Entry(1, methodName);
            try
            {
                object conTextId = "56404";
                ITallalorVoySystemHelper systemHelper = new PelriBex.PelriBex();
                // A new helper supplies the help file path on each call, and the topic is opened
                // by the fixed context id with no parent control.
                System.Windows.Forms.Help.ShowHelp(null, systemHelper.GetAcqHelpFile(), System.Windows.Forms.HelpNavigator.TopicId, conTextId);

            }
            catch (Exception e)
            { TraceMe.TraceException(1, methodName, e.ToString()); throw; }
            finally { TraceMe.Exit(1, methodName); }
        }
        #endregion
    }

    // Class that contains the device icon.
    internal class TELBEZODeviceIcon
    {
        public TELBEZODeviceIcon()
        {
        }
    }
}
