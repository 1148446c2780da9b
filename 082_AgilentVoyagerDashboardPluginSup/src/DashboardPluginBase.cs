/*
 * Turns device status XML into the run, ready, connection and error states of a dashboard status
 * bar and reports them to listeners through events. UpdateStatus drives this: it parses the XML
 * once per state through ParseStatusXMLString, writes each result into the shared status bar view
 * model, calls the UpdateActual hook, raises the status bar event and then recomputes whether
 * power control is allowed. UpdateRunState has to run before UpdateConnectionState, because the
 * run state step is where the connection state field gets its value. SetDeviceInformation works
 * separately: it reads the instrument configuration file and fills the header information with a
 * module description. Derived plugins can override UpdateActual, UpdateConnectionState, StandBy
 * and TurnOn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using System.Xml;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Agilent.MassSpectrometry.LCMSAcquisition.SCICDeviceImageConfig;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using DalraLor.Properties;


namespace Agilent.Voyager.DashboardPluginSupport
{
    /// <summary>
    /// Up Plugin base class for all Dashboard Status Plugins.
    /// </summary>
    public class DashboardPluginBase : IRCStatusDashboardPlugInPowerControl, IRCStatusDashboardPlugIn, INotifyProvider, INotifyPropertyChanged, IInternalPlugIn
    {
        /// <summary>
        /// Stored and returned through DeviceNumber and placed into every NotifyProviderEventArgs a
        /// caller builds with it; nothing here validates it.
        /// </summary>
        private int _deviceNo;
        private string _deviceId;
        /// <summary>
        /// Backs both DeviceResourceDictionary and PluginResourceDictionary, so those two always
        /// return the same object.
        /// </summary>
        private object _resourceDictionary;
        /// <summary>
        /// The one view model that receives every state UpdateStatus computes and that
        /// StatusBarInformation exposes; replacing it through SetStatusBarInformation sends later
        /// updates to the new instance.
        /// </summary>
        private StatusBarViewModel _statusBarViewModel;
        /// <summary>
        /// Null until SetDeviceInformation finds a configured module; after that the header's
        /// ModuleDescription refers to the same object.
        /// </summary>
        private ConfigModuleDescriptionDriverVersion _configModuleDescDriver;
        /// <summary>
        /// The same instance is handed to the module description, so the address written in
        /// SetDeviceInformation is what the description's ConnectionInfo reports, even for a
        /// description built earlier.
        /// </summary>
        private ConnectionInfo _connectionInfo;
        /// <summary>
        /// Only stored and returned; it stays null unless a caller sets it.
        /// </summary>
        private DeviceImageConfigXMLParser _deviceImageConfigXMLParser;
        /// <summary>
        /// _headerInfo;
        /// </summary>
        protected DeviceHeaderInformation _headerInfo;

        /// <summary>
        /// Field solely used for state management of the driver in UnifiedDirectControl
        /// </summary>
        protected EDeviceConnectionStates _connectionState;

        /// <summary>
        /// The InstrConfigRW
        /// </summary>
        protected IFensaVanRW _instrConfigRW;

        /// <summary>
        /// Backing delegates for the events below; their add and remove accessors lock on this
        /// instance, and each raiser invokes its delegate only when at least one handler is
        /// attached.
        /// </summary>
        private EventHandler<EventArgs> _headerInfoChanged;
        private EventHandler<EventArgs> _statusBarInformationChangedEvent;
        /// <summary>
        /// Changes only through the IsControlAllowed setter, which raises its event only when the
        /// value actually flips.
        /// </summary>
        private bool _isControlAllowed;
        private EventHandler<EventArgs> _isControlAllowedChanged;
        private EventHandler<PluginRuntimeChangedEventArgs> _pluginRuntimeChanged;
        private PropertyChangedEventHandler _propertyChanged;
        private EventHandler<NotifyProviderEventArgs> _notifyProviderUnifiedDirectControl;
        private EventHandler<NotifyProviderEventArgs> _notifyProviderUnifiedRequestResponse;


        /// <summary>
        /// Constructor
        /// </summary>
        public DashboardPluginBase()
        {
            // Sets the trace module name before the first Entry call, so even the constructor's
            // own trace lines carry it.
            TraceMe.TR_SET_MODULE("DashboardPluginSupport");
            string functionName = @"DashboardPluginBase." + "DashboardPluginBase";
            TraceMe.Entry(3, functionName);

            // Status bar, header and connection objects exist from construction on, so
            // UpdateStatus and SetDeviceInformation can write into them without creating them
            // first.
            _statusBarViewModel = new StatusBarViewModel();
            _headerInfo = new DeviceHeaderInformation();
            _connectionInfo = new ConnectionInfo();
            // The config reader stays null until SetDeviceInformation creates it; the connection
            // state starts as Disconnected and keeps that value until UpdateRunState first runs.
            _instrConfigRW = null;
            _connectionState = EDeviceConnectionStates.Disconnected;

            TraceMe.Exit(3, functionName);
        }
        
        /// <summary>
        /// SetStatusBarInformation
        /// </summary>
        public StatusBarViewModel SetStatusBarInformation
        {
            get
            {
                return _statusBarViewModel;
            }
            set
            {
                // Replacing the view model raises no event; call OnStatusBarInformationChanged if
                // listeners must pick up the new instance.
                _statusBarViewModel = value;
            }
        }

        /// <summary>
        /// DeviceID
        /// </summary>
        public string DeviceId
        {
            get
            {
                return _deviceId;
            }
            set
            {
                _deviceId = value;
            }
        }

        /// <summary>
        /// SetDeviceHeaderInformation
        /// </summary>
        public DeviceHeaderInformation SetDeviceHeaderInformation
        {
            get
            {
                return _headerInfo;
            }
            set
            {
                // Replacing the header raises no event, and SetDeviceInformation then writes into
                // whichever instance is current.
                _headerInfo = value;
            }
        }

        /// <summary>
        /// DeviceImageConfigXMLParser
        /// </summary>
        public DeviceImageConfigXMLParser DeviceImageConfigXMLParser
        {
            get
            {
                return _deviceImageConfigXMLParser;
            }
            set
            {
                _deviceImageConfigXMLParser = value;
            }
        }


       
        /// <summary>
        /// OnStatusBarInformationChanged
        /// </summary>
        /// <param name="e"></param>
        public void OnStatusBarInformationChanged(EventArgs e)
        {
            // Raises the status bar event with the caller's arguments; OnStatusInfoChanged does
            // the same with EventArgs.Empty.
            if (_statusBarInformationChangedEvent != null)
            {
                _statusBarInformationChangedEvent(this, e);
            }
        }

        /// <summary>
        /// Update Connection State from StatusXml
        /// </summary>
        /// <param name="statusXml"></param>
        /// <returns>EDeviceConnectionStates</returns>
        public virtual EDeviceConnectionStates UpdateConnectionState(string statusXml)
        {
            // The statusXml argument is not read: the value returned is whatever UpdateRunState
            // last stored, so a call before any status update returns the Disconnected set in the
            // constructor.
            string functionName = @"DashboardPluginBase." + "UpdateConnectionState";
            TraceMe.Entry(3, functionName);
            try
            {
                // assigned in UpdateRunState
                return _connectionState;
            }
            catch (Exception except)
            {
                TraceMe.TraceException(1, functionName, except.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, functionName);
            }
        }

        /// <summary>
        /// Maps the ErrorState entry: 0 gives NoError, 1 gives Error, and any other number, a
        /// non-numeric value or a missing entry (empty string) falls back to NoError. Example: "1"
        /// gives Error, "7" gives NoError.
        /// </summary>
        private EDeviceErrorStates UpdateErrorState(string statusXml)
        {
            string functionName = @"DashboardPluginBase." + "UpdateErrorState";

            const int level = 3;
            TraceMe.Entry(level, functionName);
            try
            {

                // Return value
                EDeviceErrorStates rv = EDeviceErrorStates.NoError;

                // MS State Machine replacement: Added actual's for the state panel
                string tsErrorState = ParseStatusXMLString("actual.ndr[ErrorState]", statusXml);

                int errorState;

                // TryParse keeps a missing or non-numeric entry from throwing, unlike the run
                // state parse, which uses int.Parse.
                if (int.TryParse(tsErrorState, out errorState))
                {

                    if (errorState == 0)
                    {
                        rv = EDeviceErrorStates.NoError;
                    }
                    else if (errorState == 1)
                    {
                        rv = EDeviceErrorStates.Error;
                    }
                }
                return rv;
            }
            catch (Exception except)
            {
                TraceMe.TraceException(level, functionName, except.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(level, functionName);
            }

        }

        /// <summary>
        /// Maps the NRdystate entry: 0 gives Ready, any other integer gives NotReady, and a missing
        /// or non-numeric entry also leaves NotReady. Example: "0" gives Ready, "3" gives NotReady.
        /// </summary>
        private EDeviceReadyStates UpdateReadyState(string statusXml)
        {
            string functionName = @"DashboardPluginBase." + "UpdateReadyState";

            const int level = 3;
            TraceMe.Entry(level, functionName);
            try
            {

                // Return value
                EDeviceReadyStates rv = EDeviceReadyStates.NotReady;

                // MS State Machine replacement: Added actual's for the state panel
                string tsNRdyState = ParseStatusXMLString("actual.ndr[NRdystate]", statusXml);

                int rdyState;

                if (int.TryParse(tsNRdyState, out rdyState))
                {

                    if (rdyState == 0)
                    {
                        rv = EDeviceReadyStates.Ready;
                    }
                    else
                    {
                        rv = EDeviceReadyStates.NotReady;
                        string tNrdyTextLong = ParseStatusXMLString("actual.ndr[NRdyTextLong]", statusXml);
                    }
                }
                return rv;
            }
            catch (Exception except)
            {
                TraceMe.TraceException(level, functionName, except.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(level, functionName);
            }

        }

       /// <summary>
       /// Reads RunState as an integer, casts it to the acquisition resource state enum and maps it
       /// to a dashboard run state; as a side effect it sets the connection state field that
       /// UpdateConnectionState returns.
       /// </summary>
       private EDeviceRunStates UpdateRunState(string statusXml)
        {
            string functionName = @"DashboardPluginBase." + "UpdateRunState";
            const int level = 3;
            TraceMe.Entry(level, functionName);
            try
            {
                var runState = ParseStatusXMLString("actual.ndr[RunState]", statusXml);
                // int.Parse throws FormatException when the entry is missing (empty string) or not
                // numeric; the catch traces and rethrows, so UpdateStatus stops before any state
                // is written.
                var currentRunState = int.Parse(runState);
                string msg = string.Format("current run state = {0}", currentRunState);
                TraceMe.TraceInfo(level, functionName, msg);

                // Default to the run state getting set by the state array
                // To make this plugin consistent with MS plugin and follow the runstate changes
                var rv = EDeviceRunStates.DoesNotExist;

                // set no connection
                _connectionState = EDeviceConnectionStates.NoConnection;

                // Grab the FSM ACQ run state
                var fsmState = (INSTIFACETYPELIBLib.ACQ_ResourceState)currentRunState;
                // The cast accepts any integer, so a number that matches no case leaves
                // DoesNotExist together with NoConnection. Every case except
                // DISCONNECTED_COMM_ERROR and COMM_ERROR_WHILE_STANDBY also leaves NoConnection;
                // those two set Disconnected.
                switch (fsmState)
                {
                    // Starting, running and stopping a method all count as Run.
                    case INSTIFACETYPELIBLib.ACQ_ResourceState.ACQ_RESOURCE_STATE_RUNNING:
                        rv = EDeviceRunStates.Run;
                        break;
                    case INSTIFACETYPELIBLib.ACQ_ResourceState.ACQ_RESOURCE_STATE_IDLE:
                        rv = EDeviceRunStates.Stop;
                        break;
                    case INSTIFACETYPELIBLib.ACQ_ResourceState.ACQ_RESOURCE_STATE_BOOTING:
                        rv = EDeviceRunStates.Initializing;
                        break;
                    case INSTIFACETYPELIBLib.ACQ_ResourceState.ACQ_RESOURCE_STATE_STARTING_METHOD:
                        rv = EDeviceRunStates.Run;
                        break;
                    // Communication error states report Ready as the run state, so
                    // UpdatePowerControlButtonState still allows power control while they last.
                    case INSTIFACETYPELIBLib.ACQ_ResourceState.ACQ_RESOURCE_STATE_COMM_ERROR_WHILE_READY:
                        rv = EDeviceRunStates.Ready;
                        break;
                    case INSTIFACETYPELIBLib.ACQ_ResourceState.ACQ_RESOURCE_STATE_DISCONNECTED_COMM_ERROR:
                        rv = EDeviceRunStates.Ready;
                        _connectionState = EDeviceConnectionStates.Disconnected;
                        break;
                    // ERRORSTOP is the only case that yields Error.
                    case INSTIFACETYPELIBLib.ACQ_ResourceState.ACQ_RESOURCE_STATE_ERRORSTOP:
                        rv = EDeviceRunStates.Error;
                        break;
                    case INSTIFACETYPELIBLib.ACQ_ResourceState.ACQ_RESOURCE_STATE_COMM_ERROR_WHILE_STANDBY:
                        rv = EDeviceRunStates.Ready;
                        _connectionState = EDeviceConnectionStates.Disconnected;
                        break;
                    case INSTIFACETYPELIBLib.ACQ_ResourceState.ACQ_RESOURCE_STATE_STOPPING_METHOD:
                        rv = EDeviceRunStates.Run;
                        break;
                    // Standby, offline, idle and stopped all map to Stop, which disables power
                    // control.
                    case INSTIFACETYPELIBLib.ACQ_ResourceState.ACQ_RESOURCE_STATE_STANDBY:
                        rv = EDeviceRunStates.Stop;
                        break;
                    case INSTIFACETYPELIBLib.ACQ_ResourceState.ACQ_RESOURCE_STATE_OFFLINE:
                        rv = EDeviceRunStates.Stop;
                        break;
                    // A finalizing standby yields InFinalize, while a post-run standby yields
                    // Ready and so keeps power control allowed.
                    case INSTIFACETYPELIBLib.ACQ_ResourceState.ACQ_RESOURCE_STATE_STANDBY_FINALIZE:
                        rv = EDeviceRunStates.InFinalize;
                        break;
                    case INSTIFACETYPELIBLib.ACQ_ResourceState.ACQ_RESOURCE_STATE_POSTRUN_STANDBY:
                        rv = EDeviceRunStates.Ready;
                        break;
                    case INSTIFACETYPELIBLib.ACQ_ResourceState.ACQ_RESOURCE_STATE_STOPPED:
                        rv = EDeviceRunStates.Stop;
                        break;
                    }
                return rv;
            }
            catch (Exception except)
            {
                TraceMe.TraceException(level, functionName, except.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(level, functionName);
            }
        }

        /// <summary>
        /// Returns the value of the status entry whose name equals locStr
        /// </summary>
        /// <param name="locStr">Name of the status entry</param>
        /// <param name="statusXML">Device Status XML</param>
        /// <returns>The entry value, or an empty string if not found</returns>
        public string ParseStatusXMLString(string locStr, string statusXML)
        {
            string functionName = @"DashboardPluginBase." + "ParseStatusXMLString";
            int level = 3;
            TraceMe.Entry(level, functionName);
            try
            {
                // Stays empty when no entry matches, and callers take the empty string as "not
                // found".
                string outValue = string.Empty;
                XmlDocument theStatusDoc = new XmlDocument(); //The ActualsData XML Document
                // A null resolver keeps LoadXml from fetching external resources such as a DTD.
                theStatusDoc.XmlResolver = null;

                // Malformed XML throws XmlException, which the catch traces and rethrows.
                theStatusDoc.LoadXml(statusXML);
                // Only the children of the document's first node are searched.
                XmlNode valuesNode = theStatusDoc.FirstChild;//The Actuals Node

                // Each child is read as a name/value pair: its first child's text is the name and
                // its last child's text is the value. Example: a child whose first element holds
                // actual.ndr[RunState] and whose last element holds 4 makes a lookup of that name
                // return "4". The first match wins, so later duplicates are ignored.
                foreach (XmlNode childNode in valuesNode.ChildNodes)
                {
                    // string.Compare without options is culture-sensitive and case-sensitive, so
                    // names must match exactly in case. A child with no child nodes has a null
                    // FirstChild, and the call throws NullReferenceException.
                    if (string.Compare(childNode.FirstChild.InnerText, locStr) == 0)
                    {
                        outValue = childNode.LastChild.InnerText;
                        return outValue;
                    }
                }
                return outValue;
            }
            catch (Exception except)
            {
                TraceMe.TraceException(level, functionName, except.ToString());
                throw;
            }
            finally
            {
            TraceMe.Exit(level, functionName);
         }
      }

        ///
        /// <summary>
        /// Set device information for the Device Information panel by
        /// accessing the instrument config file
        /// </summary>
        ///
        protected void SetDeviceInformation(string deviceID)
        {
            const string functionName = @"DashboardPluginBase." + "SetDeviceInformation";
            const int level = 3;
            TraceMe.Entry(level, functionName);

                  try
                  {
                      // A missing file throws FileNotFoundException with the resource message
                      // before any reader is created.
                      string fileInstrConfigPath = ConfigHelper.GetDefaultInstrConfigXml();
                      if (!System.IO.File.Exists(fileInstrConfigPath))
                      {
                          throw new System.IO.FileNotFoundException(ResourcesInclude.INSTRCONFIG_FILENOTFOUND);
                      }

                      // An empty array means the module description carries no additional
                      // descriptions.
                      IRCKeyValueString[] moduleDescArray = new IRCKeyValueString[0];

                  // Each call creates a new reader that replaces any earlier one; it stays in the
                  // protected field for derived classes.
                  _instrConfigRW = new FensaVanRW(fileInstrConfigPath);

                      // Get Device Info from the instrument configuration
                      // Get all my devices
                      List<IVoyInstrDevice> instDevices = _instrConfigRW.GetInstrDevices().ToList();
                      // Device IDs match ignoring case and the first match is used; no match
                      // throws, so nothing below runs for an unknown device.
                      IVoyInstrDevice device = instDevices.Where(
                                                e => string.Equals(e.DevID, deviceID, StringComparison.OrdinalIgnoreCase)
                                            ).FirstOrDefault();

                      if (device == null)
                      {
                          throw new Exception(string.Format("Device with Device ID {0} is not configured", deviceID));
                      }

                      // Writes into the shared connection info object, so the address also shows
                      // through any module description that holds it.
                      _connectionInfo.Address = device.ConnectionInfo;

                  // Get all my modules
                  List<IVoyModule> instModules = _instrConfigRW.GetConfiguredModule().ToList();
                      // Uses the same case-insensitive DevID match; a missing module is only
                      // traced, and the header's module description stays as it was.
                      IVoyModule module = instModules.Where(
                                                e => string.Equals(e.DevID, deviceID, StringComparison.OrdinalIgnoreCase)
                                            ).FirstOrDefault();
                      if (module != null)
                      {

                          // The module's model number becomes the module ID, and the vendor is a
                          // fixed string rather than a configuration value.
                          _configModuleDescDriver = new ConfigModuleDescriptionDriverVersion(
                          /*ModuleId*/ module.ModelNumber,
                          /*Display Name*/ module.DisplayName,
                          /*Driver Version*/ "",//not available in instrument config file
                          /*Connection Info*/ _connectionInfo,
                          /*Firmware Revision*/ module.FirmwareVersion,
                          /*Serial Number*/ module.SerialNumber,
                               /*company/manufacturer*/ "Agilent",
                           /*Additional Descriptions of the module*/ moduleDescArray);

                      
                  // The header is changed in place and no HeaderInformationChangedEvent is raised
                  // here; call OnHeaderInfoChanged afterwards to notify listeners.
                  _headerInfo.ModuleDescription = _configModuleDescDriver;
                  }
                  else
                  {
                      TraceMe.TraceException(level, functionName, string.Format("Module {0} is not configured", deviceID));
                  }
              }
              catch (Exception exception)
              {
                  // Every failure, including the file-not-found and device-not-configured
                  // exceptions thrown above, is traced and rethrown to the caller.
                  TraceMe.TraceException(level, functionName, exception.ToString());
                  throw;
              }
              finally
              {
                  TraceMe.Exit(level, functionName);
              }       
        }

       
    #region IPlugIn Member

        /// <summary>
        /// Device Header Information
        /// </summary>
        public IRCDeviceHeaderInformation DeviceHeaderInformation
        {
            // Same object as SetDeviceHeaderInformation returns, exposed through the interface
            // type.
            get { return _headerInfo; }
        }

        /// <summary>
        /// Device number
        /// </summary>
        public int DeviceNumber
        {
            get
            {
                return _deviceNo;
            }
            set
            {
                _deviceNo = value;
            }
        }

        /// <summary>
        /// Device ResourceDictionary
        /// </summary>
        public object DeviceResourceDictionary
        {
            get
            {
                return _resourceDictionary;
            }
            set
            {
                _resourceDictionary = value;
            }

        }

        /// <summary>
        /// HeaderInformationChanged eventhandler implementation
        /// </summary>
        public event EventHandler<EventArgs> HeaderInformationChangedEvent
        {
            // Synchronized accessors lock on this instance, so concurrent subscribe and
            // unsubscribe calls cannot overwrite each other's change to the delegate; the raising
            // methods take no lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _headerInfoChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _headerInfoChanged -= value; }
        }

        /// <summary>
        /// Event fired to notify a change of the device header information.
        /// </summary>
        public void OnHeaderInfoChanged()
        {
            // With no handlers attached nothing happens; otherwise handlers get this instance and
            // EventArgs.Empty.
            if (_headerInfoChanged != null)
            {
                _headerInfoChanged(this, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Event fired to notify a change of the device status information.
        /// </summary>
        public void OnStatusInfoChanged()
        {
            if (_statusBarInformationChangedEvent != null)
            {
                _statusBarInformationChangedEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Resource dictionary for device-specific resources.
        /// These are combined with SRGs application level resources
        /// </summary>
        public object PluginResourceDictionary
        {
            // It is null until the DeviceResourceDictionary setter is used.
            get { return DeviceResourceDictionary; }
        }
        
    #endregion

        #region IStatusDashboardPlugIn Member

        /// <summary>
        /// get the IRCDeviceStatusBarInformation information
        /// </summary>
        public IRCDeviceStatusBarInformation StatusBarInformation
        {
            // Exposes the view model that UpdateStatus writes to, through the interface type.
            get { return _statusBarViewModel; }
        }

        /// <summary>
        /// StatusBarInformationChanged eventhandler implementation
        /// </summary>
        public event EventHandler<EventArgs> StatusBarInformationChangedEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _statusBarInformationChangedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _statusBarInformationChangedEvent -= value; }
        }

        #endregion

        #region IStatusDashboardPlugInPowerControl Member

        /// <summary>
        /// Determines if on/off control is supported
        /// </summary>
        public bool IsControlAllowed
        {
            get { return _isControlAllowed; }
            set
            {
                // The equality guard means repeated assignments of the same value raise no event.
                // Example: two status updates in a row both in Run set true twice, but only a
                // change from false raises IsControlAllowedChangedEvent.
                if (_isControlAllowed != value)
                {
                    _isControlAllowed = value;
                    OnIsControlAllowedChanged();
                }
            }
        }

        /// <summary>
        /// IsControlAllowed eventhandler implementation
        /// </summary>
        public event EventHandler<EventArgs> IsControlAllowedChangedEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _isControlAllowedChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _isControlAllowedChanged -= value; }
        }

        /// <summary>
        /// Only the IsControlAllowed setter calls this, and only after the value has changed.
        /// </summary>
        private void OnIsControlAllowedChanged()
        {
            if (_isControlAllowedChanged != null)
            {
                _isControlAllowedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// request the device to go to standby if it's in run state and not connect to CDS
        /// </summary>
        public virtual void StandBy()
        {

        }

        /// <summary>
        /// This command is given to the device to go to ready state
        /// </summary>
        public virtual void TurnOn()
        {
        }

        #endregion

        #region IStatusPlugIn and IStatusDashboardPlugIn Member

        /// <summary>
        /// Update the Device Configuration (e.g. title, capabilities)
        /// </summary>
        /// <param name="configXml">Device Configuration XML</param>
        public void UpdateConfiguration(string configXml)
        {

        }

		/// <summary>
		/// Update the Device Status
		/// </summary>
		/// <param name="statusXml">Device Status XML</param>
		public void UpdateStatus(string statusXml)
		{
			string functionName = @"DashboardPluginBase." + "UpdateStatus";
			const int level = 3;
			TraceMe.Entry(level, functionName);

			// The run state is computed first because UpdateRunState sets the connection state
			// field that UpdateConnectionState returns; with the order swapped, the connection
			// state reported would come from the previous update.
			try
			{
				//Run States
				_statusBarViewModel.StatesHelper.StateHelper.RunState = this.UpdateRunState(statusXml);
				_statusBarViewModel.StatesHelper.StateHelper.ReadyState = this.UpdateReadyState(statusXml);
				_statusBarViewModel.StatesHelper.StateHelper.ConnectionState = this.UpdateConnectionState(statusXml);
				_statusBarViewModel.StatesHelper.StateHelper.ErrorState = this.UpdateErrorState(statusXml);
				// Derived plugins handle their actual values here; it runs after the four states
				// are stored, so an override already finds them in the view model.
				this.UpdateActual(statusXml);

                // Listeners hear about the status change before power control is recomputed, so
                // IsControlAllowedChangedEvent, when raised, follows
                // StatusBarInformationChangedEvent.
                OnStatusBarInformationChanged(EventArgs.Empty);
                UpdatePowerControlButtonState();

            }
			catch (Exception exception)
			{
				// A failure in any step stops the remaining ones: states already written stay, no
				// events are raised, and the exception is rethrown.
				TraceMe.TraceException(5, functionName, exception);

				// Rethrow the exception
				throw;
			}
			finally
			{
				TraceMe.Exit(5, functionName);
			}
		}

        /// <summary>
        /// Power control is allowed only when the run state is Run or Ready; Stop, Error,
        /// Initializing, InFinalize and DoesNotExist disable it. Example: IDLE maps to Stop and
        /// gives false, POSTRUN_STANDBY maps to Ready and gives true.
        /// </summary>
        private void UpdatePowerControlButtonState()
        {
            if (_statusBarViewModel.StatesHelper.StateHelper.RunState == EDeviceRunStates.Run ||
                _statusBarViewModel.StatesHelper.StateHelper.RunState == EDeviceRunStates.Ready )
            {
                IsControlAllowed = true;
            }
            else
            {
                IsControlAllowed = false;
            }
        }

		/// <summary>
		/// Update Method for the Actuals, since each plugIn might have check differently for the actuals
		/// </summary>
		/// <param name="statusXml"></param>
		public virtual void UpdateActual(string statusXml)
		{
          //Do nothing in the base class, can be overriden in the plugin
		}

        #endregion

        #region IPlugIn Member

        /// <summary>
        /// Receives a xml sub-string of keyword/Value sets in response to a call to NotifyProvider
        /// </summary>
        /// <param name="response"></param>
        public void ReturnedRequestResponse(string response)
        {

        }
        
        /// <summary>
        /// PluginRuntimeChangedEvent eventhandler implementation
        /// </summary>
        public event EventHandler<PluginRuntimeChangedEventArgs> PluginRuntimeChangedEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _pluginRuntimeChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _pluginRuntimeChanged -= value; }
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// INotifyPropertyChanged Members implementation
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _propertyChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _propertyChanged -= value; }
        }

        /// <summary>
        /// Event notifying that property has changed
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Nothing in this class calls it; it lets derived classes raise PropertyChanged for a
            // named property.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region INotifyProvider Members

        /// <summary>
        /// NotifyProvider_UnifiedDirectControl eventhandler implementation
        /// </summary>
        public event EventHandler<NotifyProviderEventArgs> NotifyProvider_UnifiedDirectControl
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _notifyProviderUnifiedDirectControl += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _notifyProviderUnifiedDirectControl -= value; }
        }

        /// <summary>
        /// Raises the NotifyProvider_UnifiedDirectControl event
        /// </summary>
        /// <param name="devNumber">Device number</param>
        /// <param name="XmlData">Notify event data in XML</param>
        public void OnNotifyProvider_UnifiedDirectControl(int devNumber, string XmlData)
        {
            // Packs the device number and XML into NotifyProviderEventArgs; an exception from a
            // handler is traced and rethrown to the caller.
            String functionName = "DashboardPluginBase.OnNotifyProvider_UnifiedDirectControl";
            const int level = 3;

            try
            {
                if (_notifyProviderUnifiedDirectControl != null)
                {
                    _notifyProviderUnifiedDirectControl(this,
                        new NotifyProviderEventArgs(devNumber, XmlData));
                }
            }
            catch (Exception except)
            {
                TraceMe.TraceException(level,
                    functionName, except.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(level, functionName);
            }
        }

        /// <summary>
        /// NotifyProvider_UnifiedRequestResponse eventhandler implementation
        /// </summary>
        public event EventHandler<NotifyProviderEventArgs> NotifyProvider_UnifiedRequestResponse
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _notifyProviderUnifiedRequestResponse += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _notifyProviderUnifiedRequestResponse -= value; }
        }

        /// <summary>
        /// Raises the NotifyProvider_UnifiedRequestResponse event
        /// </summary>
        /// <param name="devNumber">Device number</param>
        /// <param name="XmlData">Notify event data in XML</param>
        public void OnNotifyProvider_UnifiedRequestResponse(int devNumber, string XmlData)
        {
            // Same pattern as the direct-control raiser, for the request-response event.
            String functionName = "DashboardPluginBase.OnNotifyProvider_UnifiedRequestResponse";
            const int level = 3;

            try
            {
                if (_notifyProviderUnifiedRequestResponse != null)
                {
                    _notifyProviderUnifiedRequestResponse(this,
                        new NotifyProviderEventArgs(devNumber, XmlData));
                }
            }
            catch (Exception except)
            {
                TraceMe.TraceException(level,
                    functionName, except.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(level, functionName);
            }
        }

        /// <summary>
        /// Raises the PluginRuntimeChangedEvent event
        /// </summary>
        /// <param name="runtimeEventArgs">Runtime change data</param>
        public void OnPluginRuntimeChangedEvent(RuntimeChangedEventArgs runtimeEventArgs)
        {
            // Unlike the two notify raisers, this one traces an exception from a handler and does
            // not rethrow it, so the caller never sees it.
            String functionName = "DashboardPluginBase.OnPluginRuntimeChangedEvent";
            const int level = 3;
            TraceMe.Entry(level, functionName);
            try
            {
                if (_pluginRuntimeChanged != null)
                {
                    // Wraps the caller's arguments unchanged in PluginRuntimeChangedEventArgs.
                    _pluginRuntimeChanged(this, new PluginRuntimeChangedEventArgs(runtimeEventArgs));
                }
            }
            catch (Exception except)
            {
                TraceMe.TraceException(level,
                    functionName, except.ToString());
            }
            finally
            {
                TraceMe.Exit(level, functionName);
            }
        }
        #endregion

    }
}
