/*
 * Bridges the host's dashboard control calls to per-device plugins. The host calls
 * BeginConfiguration, then SetConfigSettings once per device number, then EndConfiguration. Only
 * after that does SetDeviceStatus accept status XML, which goes to the device's plugin and is then
 * evaluated for run progress. Plugin notifications flow the other way: request/response and
 * direct-control events are re-raised with the device number, status-bar changes refresh the
 * aggregated states, and runtime changes surface as RuntimeChangedEvent. The configuration flags,
 * the plugin dictionary and the set of running devices are shared by all these paths.
 */
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.RapidControl;
using Agilent.RapidControl.ComponentProvider;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.Voyager.DashboardPluginSupport;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TELBEZODevImg
{
    /// <summary>
    /// Owns one TELBEZODashboardPlugin per configured device number, forwards their request,
    /// direct-control and runtime events, and exposes the last plugin's states as the provider's
    /// basic states.
    /// </summary>
    public class TELBEZOPlugInProvider : IRCStatusDashboardPlugInProviderBase, IRCStatusDashboardPlugInProviderPlugInAccess, IRCStatusDashboardPlugInsRuntimeChanged, IRCStatusDashboardPlugInProviderControl, IRCComponentProviderBase, IRCComponentProviderBaseEvents, IRCStatusDashboardPlugInProviderEvents, IRCIFBase
    {
        /// <summary>
        /// Together these two flags gate the calls: Begin sets started and clears finalized, and
        /// End does the reverse.
        /// </summary>
        private bool _isConfigurationFinalized;
        private bool _isConfigurationStarted;
        private bool _IsRunInProgress;
        /// <summary>
        /// Device numbers whose last evaluated status was in progress. _IsRunInProgress becomes
        /// true whenever a device reports in progress, and when one leaves that state it is reset
        /// to whether any device remains in this set.
        /// </summary>
        private HashSet<int> _runsInProgress;

        /// <summary>
        /// Keyed by device number; entries are added only by SetConfigSettings and never removed.
        /// </summary>
        private Dictionary<int, TELBEZODashboardPlugin> _plugins;
        private AggregatedStatusInformation _aggregatedStatusInformation;

        public TELBEZOPlugInProvider()
        {
            _plugins = new Dictionary<int, TELBEZODashboardPlugin>();
            _aggregatedStatusInformation = new AggregatedStatusInformation();
            _runsInProgress = new HashSet<int>();
        }

        /// <summary>
        /// A status-bar change in any single plugin triggers re-aggregation across all plugins,
        /// which in turn raises BasicStatesChangedEvent.
        /// </summary>
        private void TELBEZOPlugIn_StatusChangedEvent(object sender, EventArgs e)
        {
            OnSingleStatusChange();
        }

        private void OnSingleStatusChange()
        {
            _aggregatedStatusInformation.Update(_plugins.Values);
        }

        private void OnUnifiedRequestResponse(int deviceNo, string xmlData)
        {
            if (UnifiedRequestResponse != null)
            {
                UnifiedRequestResponse(deviceNo, xmlData);
            }
        }

        private void OnUnifiedDirectControl(int deviceNo, string xmlData)
        {
            if (UnifiedDirectControl != null)
            {
                UnifiedDirectControl(deviceNo, xmlData);
            }
        }

        #region IRCStatusDashboardPlugInProviderBase
        /// <summary>
        /// Always the aggregator's single StatesHelper instance; its contents change as plugins
        /// report status.
        /// </summary>
        public IRCStatusDashboardPlugInProviderBasicStates BasicStates
        {
            get { return _aggregatedStatusInformation.BasicStates; }
        }

        /// <summary>
        /// Subscriptions are stored on the aggregator's event, which fires after each refresh in
        /// AggregatedStatusInformation.Update.
        /// </summary>
        public event EventHandler<EventArgs> BasicStatesChangedEvent
        {
            add { _aggregatedStatusInformation.StatusChangedEvent += value; }
            remove { _aggregatedStatusInformation.StatusChangedEvent -= value; }
        }

        /// <summary>
        /// Returns a new array on each call, in the order the dictionary enumerates, so callers can
        /// keep it without affecting _plugins.
        /// </summary>
        public IRCStatusDashboardPlugIn[] GetPlugIns()
        {
            var res = new List<IRCStatusDashboardPlugIn>(_plugins.Count);

            foreach (var aPlugin in _plugins)
                res.Add(aPlugin.Value);

            return res.ToArray();
        }
        #endregion

        #region IRCStatusDashboardPlugInProviderControl
        /// <summary>
        /// Also clears finalized, so calling it after EndConfiguration opens a new phase in which
        /// new device numbers can be added.
        /// </summary>
        public void BeginConfiguration()
        {
            _isConfigurationFinalized = false;
            _isConfigurationStarted = true;
        }

        public void EndConfiguration()
        {
            _isConfigurationFinalized = true;
            _isConfigurationStarted = false;
        }

        /// <summary>
        /// Checks run in order: finalized first, then not started, then a duplicate device number.
        /// Each failure, like any other exception here, reaches the caller as an RCControlException
        /// carrying PLUGIN_CONFIGURATION_FAILED, with the original as inner exception. For example,
        /// a second call for device 2 fails even during configuration, and changes must go through
        /// UpdateConfigSettings.
        /// </summary>
        public void SetConfigSettings(int deviceNum, string xmlConfigSettings)
        {
            const string methodName = "TELBEZOPlugInProvider.SetConfigSettings";
            const int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                if (_isConfigurationFinalized)
                {
                    throw new InvalidOperationException("SetConfigSettingsCall is not allowed after the EndConfiguration call");
                }

                if (!_isConfigurationStarted)
                {
                    throw new InvalidOperationException("SetConfigSettingsCall is not allowed before the BeginConfiguration call");
                }

                if (_plugins.ContainsKey(deviceNum))
                {
                    throw new InvalidOperationException(string.Format("2nd call with exisiting device number {0} is not allowed. To update an existing configuration call UpdateConfigSettings", deviceNum));
                }

                _plugins[deviceNum] = new TELBEZODashboardPlugin();
                _plugins[deviceNum].DeviceNumber = deviceNum;
               
                // Notify subscription of work request
                INotifyProvider pluginNotify = _plugins[deviceNum] as INotifyProvider;
                // Request/response and direct-control notifications are re-raised by this provider
                // with the device number and XML taken from the event arguments.
                pluginNotify.NotifyProvider_UnifiedRequestResponse += new EventHandler<NotifyProviderEventArgs>(pluginCommand_NotifyProvider_UnifiedRequestResponse);
                pluginNotify.NotifyProvider_UnifiedDirectControl += new EventHandler<NotifyProviderEventArgs>(pluginCommand_NotifyProvider_UnifiedDirectControl);
                ((IRCStatusDashboardPlugIn)_plugins[deviceNum]).StatusBarInformationChangedEvent += TELBEZOPlugIn_StatusChangedEvent;
                // Runtime changes raised by the plugin are forwarded as this provider's
                // RuntimeChangedEvent through OnRuntimeChanged.
                _plugins[deviceNum].PluginRuntimeChangedEvent += TELBEZOPlugInProvider_PluginRuntimeChangedEvent;
                
                if (pluginNotify == null)
                {
                    TraceMe.TraceException(traceLevel, methodName, "notifyDeviceContolAction event is null");
                }
            }
            catch (Exception ex)
            {
                string errMsg = string.Format("Failed to load TELBEZO plugin");
                TraceMe.TraceException(1, methodName, ex.ToString());
                throw new RCControlException(RetCodesExt.PLUGIN_CONFIGURATION_FAILED, errMsg, ex);
            }
            finally
            {
                TraceMe.Exit(1, methodName);
            }
        }

        private void pluginCommand_NotifyProvider_UnifiedRequestResponse(object sender, NotifyProviderEventArgs e)
        {
            OnUnifiedRequestResponse(e.DeviceNumber, e.XmlData);
        }

        void pluginCommand_NotifyProvider_UnifiedDirectControl(object sender, NotifyProviderEventArgs e)
        {
            OnUnifiedDirectControl(e.DeviceNumber, e.XmlData);
        }

        private void TELBEZOPlugInProvider_PluginRuntimeChangedEvent(object sender, PluginRuntimeChangedEventArgs e)
        {
            OnRuntimeChanged(e.RuntimeEventArgs);
        }

        /// <summary>
        /// Unlike SetConfigSettings it does not require BeginConfiguration, only that configuration
        /// is not finalized and that the device already exists. The XML goes to the plugin
        /// unchanged, and any failure is wrapped as PLUGIN_CONFIGURATION_FAILED with the device id
        /// and XML in the message.
        /// </summary>
        public void UpdateConfigSettings(int deviceId, string xmlConfigSettings)
        {
            const string methodName = "TELBEZOPlugInProvider.SetConfigSettings";
            const int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            
            try
            {
                if (_isConfigurationFinalized)
                {
                    throw new InvalidOperationException("SetConfigSettingsCall is not allowed after the EndConfiguration call");
                }

                if (!_plugins.ContainsKey(deviceId))
                {
                    throw new InvalidOperationException(string.Format("Device number {0} does not exist. Before calling UpdateConfigSettings with this device number, call SetConfigSettings", deviceId));
                }

                _plugins[deviceId].UpdateConfiguration(xmlConfigSettings);
            }
            catch (Exception ex)
            {
                string errMsg = string.Format("Exception in UpdateConfig with deviceId {0}, config xml: {1}", deviceId, xmlConfigSettings);
                throw new RCControlException(RetCodesExt.PLUGIN_CONFIGURATION_FAILED, errMsg, ex);
            }
            finally
            {
                TraceMe.Exit(1, methodName);                
            }
        }

        public void SetDeviceStatus(int deviceId, string xmlStatus)
        {
            // This check sits outside the try block, so calling before EndConfiguration is the one
            // failure that reaches the caller.
            if (!_isConfigurationFinalized)
            {
                throw new InvalidOperationException("SetDeviceStatus is not allowed before the EndConfiguration call");
            }
            // An empty status string returns with nothing updated. Any exception below is caught
            // and discarded, such as KeyNotFoundException for an unconfigured device or an error
            // rethrown by UpdatePluginRuntime.
            try
            {
                //SCPI device operable if return "" on RUNTIME
                if (xmlStatus == "")
                    return;
                
                // update the plugin with this status
                IInternalPlugIn plugin = _plugins[deviceId];

                if (plugin != null)
                {
                    plugin.UpdateStatus(xmlStatus);
                    // The plugin receives the status first, then UpdatePluginRuntime reads that
                    // plugin's run state together with the same XML, and the GUI controls are
                    // refreshed last.
                    UpdatePluginRuntime(deviceId, xmlStatus);
                }
                _plugins[deviceId].UpdateGUIControlsStatus();
            }
            catch (Exception)
            {
                return;
            }
        }
        #endregion

        #region IRCStatusDashboardPlugInProviderEvents
        public event EventHandler<RuntimeChangedEventArgs> RuntimeChangedEvent;

        /// <summary>
        /// Raised with this provider as sender and the arguments passed on unchanged from the
        /// plugin.
        /// </summary>
        private void OnRuntimeChanged(RuntimeChangedEventArgs runtimeEventArgs)
        {
            if (RuntimeChangedEvent != null)
            {
                RuntimeChangedEvent(this, runtimeEventArgs);
            }
        }

        /// <summary>
        /// Reads the run time from the status XML and raises a runtime event for every status while
        /// a device is in progress, and once more when it leaves that state.
        /// </summary>
        private void UpdatePluginRuntime(int deviceId, string statusXml)
        {
            const string methodName = "TELBEZOPlugInProvider.UpdatePluginRuntime";
            const int traceLevel = 3;
            double timeToCompleteInSec = 0;
            double runtimeInSec = 0;
            // Selects the first configured location string, since the list is indexed as location
            // - 1 and 1 gives index 0.
            int location = 1;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                TELBEZODashboardPlugin plugin = _plugins[deviceId];

                if (plugin != null)
                {
                    List<string> stopTimeLocationStrings = plugin.DeviceImageConfigXMLParser.GetActualsLocationStrings("StopTime");
                    string stopTimeLocationString = null;
                    if (stopTimeLocationStrings != null && stopTimeLocationStrings.Count > 0)
                    {
                        stopTimeLocationString = stopTimeLocationStrings[location - 1];
                    }
                    else
                    {//Fall back to default stoptime location
                        stopTimeLocationString = "REG[ACTUAL].OBJ[1].NDR[STOPTIME]";
                    }// Caught that the location locationString for StopTime is a hardcode dependency

                    string timeToComplete = plugin.ParseStatusXMLString(stopTimeLocationString, statusXml);

                    
                    if (string.IsNullOrEmpty(timeToComplete) || !double.TryParse(timeToComplete, out timeToCompleteInSec))
                    {
                        timeToCompleteInSec = 0;
                    }
                    if (timeToCompleteInSec >= 999999)
                    {
                        timeToCompleteInSec = 0;
                    }
                    List<string> runTimeLocationStrings = plugin.DeviceImageConfigXMLParser.GetActualsLocationStrings("RunTime");
                    string runtimeLocationString = null;
                    if (runTimeLocationStrings != null && runTimeLocationStrings.Count > 0)
                    {
                        runtimeLocationString = runTimeLocationStrings[location - 1];
                    }  
                    else
                    {//Fall back to default runtime location
                        runtimeLocationString = "REG[ACTUAL].OBJ[1].NDR[RUNTIME]";
                    }// Caught that the location locationString for RunTime is a hardcode dependency

                    string runtime = plugin.ParseStatusXMLString(runtimeLocationString, statusXml);

                    
                    // Missing or unparseable text gives 0. double.TryParse uses the current
                    // culture, so "12.5" yields 12.5 where the decimal separator is a period.
                    if (string.IsNullOrEmpty(runtime) || !double.TryParse(runtime, out runtimeInSec))
                    {
                        runtimeInSec = 0;
                    }
                    
                    //Create RuntimeChanged Event
                    if (plugin.StatusBarInformation.DeviceStates.RunState == EDeviceRunStates.INPROGRESS)
                    {
                        // While in progress the device is recorded, and adding it again is
                        // harmless because the set ignores repeats.
                        _runsInProgress.Add(deviceId);
                        _IsRunInProgress = true;
                        // A run time of 0 becomes 0.1 in the third argument, while 42 stays 42.
                        RuntimeChangedEventArgs args = new RuntimeChangedEventArgs(RuntimeStateEnum.Unknown, TimeToCompleteModeEnum.Absolute, runtimeInSec == 0 ? 0.1 : runtimeInSec, runtimeInSec, plugin.DeviceId);
                        // The plugin's OnPluginRuntimeChangedEvent receives the arguments; the
                        // subscription made in SetConfigSettings is what routes plugin runtime
                        // events on to RuntimeChangedEvent.
                        plugin.OnPluginRuntimeChangedEvent(args);
                    }
                    else if (_runsInProgress.Remove(deviceId))
                    {
                        // Remove succeeds only for a device recorded as running, so leaving
                        // progress raises exactly one closing event and later idle statuses raise
                        // none. For example, with devices 1 and 2 running, device 1 stops, the set
                        // becomes {2} and _IsRunInProgress stays true.
                        _IsRunInProgress = _runsInProgress.Count > 0;
                        RuntimeChangedEventArgs args = new RuntimeChangedEventArgs(RuntimeStateEnum.Unknown, TimeToCompleteModeEnum.Absolute, runtimeInSec, runtimeInSec, plugin.DeviceId);
                        plugin.OnPluginRuntimeChangedEvent(args);
                    } 
                }
                else
                {
                    TraceMe.TraceInfo(traceLevel, methodName, "TELBEZO device is not configured");
                    throw new Exception("TELBEZO device is not configured");
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                // Rethrown to SetDeviceStatus, which discards it.
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }
        #endregion

        #region IRCComponentProviderBaseEvents
        public event UnifiedDriverRequestEventHandler DriverRequest;
        public event UnifiedLogEntryEventHandler LogEntry;
        #endregion

        #region IRCStatusDashboardPlugInProviderBase Events
        /// <summary>
        /// Raised by OnUnifiedDirectControl and OnUnifiedRequestResponse when a plugin notifies;
        /// with no subscriber the notification is dropped.
        /// </summary>
        public event UnifiedDirectControlEventHandler UnifiedDirectControl;
        public event UnifiedRequestResponseEventHandler UnifiedRequestResponse;
        #endregion

        #region IRCStatusDashboardPlugInProviderPlugInAccess
        /// <summary>
        /// Hands the response to the device's plugin with no check on configuration state; an
        /// unknown device number throws KeyNotFoundException to the caller.
        /// </summary>
        public void ReturnedRequestResponse(int deviceNum, string xmlResponse)
        {
            _plugins[deviceNum].ProcessReturnedRequestResponse(xmlResponse); 
        }
        #endregion
    }
}
