/*
 * Collects one dashboard plugin per QQQ device number and drives them through a configure-then-run
 * sequence: BeginConfiguration, SetConfigSettings (and UpdateConfigSettings) per device, then
 * EndConfiguration, after which SetDeviceStatus feeds status XML to the matching plugin. Each
 * status updates the plugin and is then read for its run time, which becomes
 * RuntimeChangedEventArgs on every status while the device is in RUN, and once more when a device
 * recorded as running leaves RUN. Plugin status-bar changes go to one AggregatedStatusInformation
 * that backs BasicStates and BasicStatesChangedEvent. Plugin direct-control notifications are
 * re-raised as UnifiedDirectControl. The configuration flags and the set of running devices are
 * plain fields shared by all these calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;

using Agilent.Voyager.DashboardPluginSupport;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.RapidControl.ComponentProvider;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.MSControlLib;

namespace Agilent.MassSpectrometry.LCMSAcquisition.QQQDevImg
{
    /// <summary>
    /// Plugins are created only in SetConfigSettings, so GetPlugIns returns an empty array, and
    /// SetDeviceStatus finds no plugin, until at least one device has been configured.
    /// </summary>
    public class QQQPlugInProvider : IRCStatusDashboardPlugInProviderBase, IRCStatusDashboardPlugInProviderPlugInAccess, IRCStatusDashboardPlugInsRuntimeChanged, IRCComponentProviderBase, IRCComponentProviderBaseEvents, IRCStatusDashboardPlugInProviderEvents, IRCIFBase

    {
        /// <summary>
        /// True from EndConfiguration until the next BeginConfiguration; it blocks
        /// SetConfigSettings and UpdateConfigSettings and is required by SetDeviceStatus.
        /// </summary>
        private bool _isConfigurationFinalized = false;
        /// <summary>
        /// True only between BeginConfiguration and EndConfiguration; SetConfigSettings requires
        /// it, while UpdateConfigSettings does not check it.
        /// </summary>
        private bool _isConfigurationStarted = false;
        /// <summary>
        /// Records whether any device was in RUN on its last status; the closing runtime event is
        /// tracked per device in _runsInProgress.
        /// </summary>
        private bool _IsRunInProgress = false;
        /// <summary>
        /// Device numbers whose last status showed RUN; membership is what lets UpdatePluginRuntime
        /// send exactly one closing runtime event when a device leaves RUN.
        /// </summary>
        private HashSet<int> _runsInProgress = new HashSet<int>();
        /// <summary>
        /// Keyed by device number; SetConfigSettings adds an entry once per number and no shown
        /// code replaces or removes it, so a lookup with an unconfigured number throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<int, QQQDashboardPlugin> _plugins;
        /// <summary>
        /// Fed with every configured plugin whenever any one of them reports a status-bar change.
        /// </summary>
        private AggregatedStatusInformation _aggregatedStatusInformation;

        public QQQPlugInProvider()
        {
            _plugins = new Dictionary<int, QQQDashboardPlugin>();
            _aggregatedStatusInformation = new AggregatedStatusInformation();
        }

        // Status aggregation 
        private void QQQPlugIn_StatusChangedEvent(object sender, EventArgs e)
        {
            // Passes all configured plugins to the aggregator, not just the sender.
            OnSingleStatusChange();
        }

        #region Status  
        private void OnSingleStatusChange()
        {
            _aggregatedStatusInformation.Update(_plugins.Values);
        }


        /// <summary>
        /// Reads the run time from one device's status XML and, depending on the plugin's current
        /// run state, raises a runtime change through that plugin. A device in RUN gets an event
        /// for every status; a device that leaves RUN gets one final event, and only if it had been
        /// recorded as running.
        /// </summary>
        private void UpdatePluginRuntime(int deviceId, String statusXml)
        {
            string methodName = "QQQPlugInProvider.UpdatePluginRuntime";
            int traceArea = 3;

            TraceMe.Entry(traceArea, methodName);

            try
            {
                // An unknown deviceId throws KeyNotFoundException here; the catch below traces it
                // and rethrows it.
                QQQDashboardPlugin plugin = _plugins[deviceId];
                if (plugin != null)
                {
                    //Get Stop Time and Run Time actual locations for Device Image XML
                    List<string> stopTimeReg = plugin.DeviceImageConfigXMLParser.GetActualsLocationStrings("StopTime");
                    string stopTimeRegister = null;

                    if (stopTimeReg != null && stopTimeReg.Count > 0)
                    {
                        stopTimeRegister = stopTimeReg[0];
                    }
                    else
                    {
                        //unable to get from device image xml. go with default
                        stopTimeRegister = "REG[ACTUAL].OBJ[1].NDR[STOPTIME]";
                    }

                    String stopTimeVal = plugin.ParseStatusXMLString(stopTimeRegister, statusXml);
                    double stoptime = 0;
                    if (String.IsNullOrEmpty(stopTimeVal) || !double.TryParse(stopTimeVal, out stoptime))
                    {
                        stoptime = 0;
                    }

                    if (stoptime >= 999999)  // MAX LC_STOPTIME 
                    {
                        stoptime = 0;
                    }


                    // The register path is the first RunTime location listed in the device image
                    // configuration, or the fixed default when none is listed.
                    List<string> runTimeReg = plugin.DeviceImageConfigXMLParser.GetActualsLocationStrings("RunTime");
                    string runTimeRegister = null;
                    if (runTimeReg != null && runTimeReg.Count > 0)
                    {
                        runTimeRegister = runTimeReg[0];
                    }
                    else
                    {
                        //unable to get from device image xml. go with default
                        runTimeRegister = "REG[ACTUAL].OBJ[1].NDR[RUNTIME]";
                    }

                    String runTimeVal = plugin.ParseStatusXMLString(runTimeRegister, statusXml);

                    double runtime = 0;
                    // An empty, missing or non-numeric value leaves runtime at 0; double.TryParse
                    // without a format provider uses the current culture's number format.
                    if (String.IsNullOrEmpty(runTimeVal) || !double.TryParse(runTimeVal, out runtime))
                    {
                        runtime = 0;
                    }

                    // RunState is read after SetDeviceStatus has passed the same XML to the
                    // plugin's UpdateStatus.
                    if (plugin.StatusBarInformation.DeviceStates.RunState == EDeviceRunStates.RUN)
                    {
                        // Adding is idempotent, so repeated RUN statuses keep a single entry per
                        // device.
                        _runsInProgress.Add(deviceId);
                        _IsRunInProgress = true;
                        // The first numeric argument is never 0: a run time of 0 is sent there as
                        // 0.1 while the second stays 0, e.g. runtime 0 gives (0.1, 0) and runtime
                        // 4.5 gives (4.5, 4.5).
                        var runtimeChangedEventArgs = new RuntimeChangedEventArgs(RuntimeStateEnum.Progressive, TimeToCompleteModeEnum.UntilDeviceIsAboutToBeDone, runtime == 0 ? 0.1 : runtime, runtime, plugin.DeviceId);
                        plugin.OnPluginRuntimeChangedEvent(runtimeChangedEventArgs);
                    }
                    else
                    {
                        // Remove returns false for a device not recorded as running, so after the
                        // first non-RUN status further non-RUN statuses raise nothing.
                        if (_runsInProgress.Remove(deviceId))
                        {
                            // Stays true while any other device is still running, e.g. devices 1
                            // and 2 in RUN and device 1 stopping leaves it true.
                            _IsRunInProgress = _runsInProgress.Count > 0;
                            // Unlike the RUN branch, a run time of 0 is passed unchanged in both
                            // numeric arguments.
                            var runtimeChangedEventArgs = new RuntimeChangedEventArgs(RuntimeStateEnum.Progressive, TimeToCompleteModeEnum.UntilDeviceIsAboutToBeDone, runtime, runtime, plugin.DeviceId);
                            plugin.OnPluginRuntimeChangedEvent(runtimeChangedEventArgs);
                        }
                    }
                }
                else
                {
                    TraceMe.TraceInfo(traceArea, methodName, "QQQ device is not configured");
                    throw new Exception("QQQ device is not configured");
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(traceArea, methodName, ex.ToString());
                // Because this rethrows, a failed runtime step also fails the calling
                // SetDeviceStatus, even though plugin.UpdateStatus has already run there.
                throw ex;
            }
            finally
            {
                TraceMe.Exit(traceArea, methodName);
            }
        }


        public IRCStatusDashboardPlugInProviderBasicStates BasicStates
        {
            // Returns whatever the aggregator last computed; the provider keeps no per-device
            // basic state of its own.
            get { return _aggregatedStatusInformation.BasicStates; }
        }

        public event EventHandler<EventArgs> BasicStatesChangedEvent
        {
            // Handlers are attached straight to the aggregator's StatusChangedEvent, so the
            // provider itself never raises BasicStatesChangedEvent.
            add { _aggregatedStatusInformation.StatusChangedEvent += value; }
            remove { _aggregatedStatusInformation.StatusChangedEvent -= value; }
        }
        #endregion


        #region Plugin retrieval 

        public IRCStatusDashboardPlugIn[] GetPlugIns()
        {
            // Builds a new array on each call, in the dictionary's enumeration order, so callers
            // cannot change the provider's collection through it.
            List<IRCStatusDashboardPlugIn> ircstatusPlugins = new List<IRCStatusDashboardPlugIn>(_plugins.Count);
            foreach (var plugin in _plugins)
            {
                ircstatusPlugins.Add(plugin.Value);
            }
            return ircstatusPlugins.ToArray();
        }

        #endregion

        #region Configuration Mgmt

        /// <summary>
        /// Calling this again after EndConfiguration reopens configuration: the finalized flag is
        /// cleared, so SetDeviceStatus throws until EndConfiguration is called again.
        /// </summary>
        public void BeginConfiguration()
        {
            _isConfigurationFinalized = false;
            _isConfigurationStarted = true;
        }

        /// <summary>
        /// From here on, SetConfigSettings and UpdateConfigSettings throw and SetDeviceStatus is
        /// accepted.
        /// </summary>
        public void EndConfiguration()
        {
            _isConfigurationFinalized = true;
            _isConfigurationStarted = false;
        }

        /// <summary>
        /// Creates and wires the plugin for a new device number; it must come between
        /// BeginConfiguration and EndConfiguration, once per number. Every failure, including the
        /// InvalidOperationExceptions for wrong order or a duplicate number, reaches the caller
        /// wrapped in an RCControlException.
        /// </summary>
        public void SetConfigSettings(int deviceNum, String xmlConfigSettings)
        {
            string methodName = "QQQPlugInProvider.SetConfigSettings";
            int traceArea = 3;

            TraceMe.Entry(traceArea, methodName);

            try
            {
                if (_isConfigurationFinalized)
                {
                    throw new System.InvalidOperationException("SetConfigSettingsCall is not allowed after the EndConfiguration call");
                }

                if (!_isConfigurationStarted)
                {
                    throw new System.InvalidOperationException("SetConfigSettingsCall is not allowed before the BeginConfiguration call");
                }

                // Instantiate QQQ Plugin 
                if (_plugins.ContainsKey(deviceNum))
                {
                    throw new System.InvalidOperationException(string.Format("2nd call with exisiting device number {0} is not allowed. To update an existing configuration call UpdateConfigSettings", deviceNum));
                }

                // The plugin is stored before its events are hooked up, so each lookup below reads
                // back the instance just created.
                _plugins[deviceNum] = new QQQDashboardPlugin();
                _plugins[deviceNum].DeviceNumber = deviceNum;                                       // assign device number
                // Routes the plugin's runtime events into RuntimeChangedEvent through
                // QQQPlugInProvider_PluginRuntimeChangedEvent.
                _plugins[deviceNum].PluginRuntimeChangedEvent += QQQPlugInProvider_PluginRuntimeChangedEvent;

                INotifyProvider plugin = _plugins[deviceNum];
                if (plugin != null)
                {
                    // The plugin's direct-control notifications are re-raised as this provider's
                    // UnifiedDirectControl event.
                    plugin.NotifyProvider_UnifiedDirectControl += new EventHandler<NotifyProviderEventArgs>(this.NotifyQQQPluginCommand);
                }
                else
                {
                    TraceMe.TraceInfo(traceArea, methodName, "NotifyPluginCommand event is null");
                }

                IRCStatusDashboardPlugIn sp = _plugins[deviceNum];
                if (sp != null)
                {
                    // Hooks the plugin into status aggregation through
                    // QQQPlugIn_StatusChangedEvent.
                    sp.StatusBarInformationChangedEvent += QQQPlugIn_StatusChangedEvent;
                }

            }
            catch (Exception ex)
            {
                String exceptionMsg = String.Format("Failed to load QQQ plugin");
                TraceMe.TraceException(traceArea, methodName, ex.ToString());
                throw new RCControlException(RCControlException.RCActions.RaiseExceptionInternalError, exceptionMsg, ex);
            }
            finally
            {
                TraceMe.Exit(traceArea, methodName);
            }
        }

        /// <summary>
        /// Unwraps the plugin's event args and passes the inner RuntimeChangedEventArgs on, with
        /// this provider as sender.
        /// </summary>
        void QQQPlugInProvider_PluginRuntimeChangedEvent(object sender, PluginRuntimeChangedEventArgs e)
        {
            OnRuntimeChanged(e.RuntimeEventArgs);
        }

        /// <summary>
        /// Raises nothing when no handler is attached; the sender is dropped and only the device
        /// number and XML are passed on.
        /// </summary>
        private void NotifyQQQPluginCommand(object sender, NotifyProviderEventArgs e)
        {
            // Raise UnifiedDirectControl event here 
            if (this.UnifiedDirectControlEventHandlers != null)
            {
                UnifiedDirectControlEventHandlers(e.DeviceNumber, e.XmlData);
            }
        }

        /// <summary>
        /// Passes new XML to an already created plugin. It checks only that configuration is not
        /// finalized and that the device exists, not _isConfigurationStarted; failures are wrapped
        /// in an RCControlException whose message carries the device id and the XML.
        /// </summary>
        public void UpdateConfigSettings(int deviceId, String xmlConfigSettings)
        {
            string methodName = "QQQPlugInProvider.UpdateConfigSettings";
            int traceArea = 3;

            TraceMe.Entry(traceArea, methodName);

            try
            {
                if (_isConfigurationFinalized)
                {
                    throw new System.InvalidOperationException("SetConfigSettingsCall is not allowed after the EndConfiguration call");
                }

                if (!_plugins.ContainsKey(deviceId))
                {
                    throw new System.InvalidOperationException(string.Format("Device number {0} does not exist. Before calling UpdateConfigSettings with this device number, call SetConfigSettings", deviceId));
                }



                _plugins[deviceId].UpdateConfiguration(xmlConfigSettings);
            }
            catch (Exception ex)
            {
                String exceptionMsg = String.Format("Exception in UpdateConfig with deviceId {0}, config xml: {1}", deviceId, xmlConfigSettings);

                TraceMe.TraceInfo(traceArea, methodName, exceptionMsg);
                throw new RCControlException(RCControlException.RCActions.RaiseExceptionInternalError, exceptionMsg, ex);
            }
            finally
            {
                TraceMe.Exit(traceArea, methodName);
            }
        }
        #endregion


        #region StatusUpdate
        /// <summary>
        /// Accepted only after EndConfiguration. An empty string is traced and ignored; otherwise
        /// the matching plugin is updated and UpdatePluginRuntime runs on the same XML, and any
        /// exception is traced and rethrown.
        /// </summary>
        public void SetDeviceStatus(int deviceId, String xmlStatus)
        {
            string methodName = "QQQPlugInProvider.SetDeviceStatus";
            int traceArea = 3;

            TraceMe.Entry(traceArea, methodName);

            try
            {
                if (!_isConfigurationFinalized)
                {
                    throw new System.InvalidOperationException("SetDeviceStatus is not allowed before the EndConfiguration call");
                }

                // Only string.Empty is skipped; a null status is not equal to it and goes on to
                // the plugin lookup.
                if (String.Equals(xmlStatus, string.Empty))
                {
                    TraceMe.TraceInfo(traceArea, methodName, "Received an empty status");
                    return;
                }

                IInternalPlugIn plugin = _plugins[deviceId];
                if (plugin != null)
                {
                    // Runs before the runtime step, which reads this plugin's run state.
                    plugin.UpdateStatus(xmlStatus);

                    // Update runtime 
                    UpdatePluginRuntime(deviceId, xmlStatus);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(traceArea, methodName, ex.ToString());
                throw ex;
            }
            finally
            {
                TraceMe.Exit(traceArea, methodName);
            }

        }

        #endregion

        #region Event Interface

        /// <summary>
        /// Backing delegate for RuntimeChangedEvent, invoked only through OnRuntimeChanged.
        /// </summary>
        private EventHandler<RuntimeChangedEventArgs> RuntimeChangedEventHandlers;
        public event EventHandler<RuntimeChangedEventArgs> RuntimeChangedEvent
        {
            // Synchronized locks on this instance, so adds and removes from different threads
            // cannot lose subscribers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { RuntimeChangedEventHandlers += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { RuntimeChangedEventHandlers -= value; }
        }



        /// <summary>
        /// Raises the RuntimeChangedEvent event.
        /// </summary>
        /// <param name="runtimeEventArgs">The <see cref="Agilent.RapidControl.UI.PlugInProviderInterfaces.RuntimeChangedEventArgs"/> instance containing the event data.</param>
        private void OnRuntimeChanged(RuntimeChangedEventArgs runtimeEventArgs)
        {
            // Copying to a local means a handler removed on another thread between the null check
            // and the call cannot cause a NullReferenceException.
            EventHandler<RuntimeChangedEventArgs> handlers = RuntimeChangedEventHandlers;
            if (handlers != null)
            {
                handlers(this, runtimeEventArgs);
            }
        }

        private UnifiedDriverRequestEventHandler DriverRequestEventHandlers;
        public event UnifiedDriverRequestEventHandler DriverRequest
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { DriverRequestEventHandlers += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { DriverRequestEventHandlers -= value; }
        }

        private UnifiedLogEntryEventHandler LogEntryEventHandlers;
        public event UnifiedLogEntryEventHandler LogEntry
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { LogEntryEventHandlers += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { LogEntryEventHandlers -= value; }
        }

        /// <summary>
        /// Invoked by NotifyQQQPluginCommand when a plugin sends a direct-control notification.
        /// </summary>
        private UnifiedDirectControlEventHandler UnifiedDirectControlEventHandlers;
        public event UnifiedDirectControlEventHandler UnifiedDirectControl
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { UnifiedDirectControlEventHandlers += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { UnifiedDirectControlEventHandlers -= value; }
        }

        private UnifiedRequestResponseEventHandler UnifiedRequestResponseEventHandlers;
        public event UnifiedRequestResponseEventHandler UnifiedRequestResponse
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { UnifiedRequestResponseEventHandlers += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { UnifiedRequestResponseEventHandlers -= value; }
        }
        #endregion
    }

}
