/*
 * Keeps one ADCDashboardPlugin per device number and relays between those plugins and the host.
 * Configuration runs in order: BeginConfiguration, then SetConfigSettings once for each new
 * device, optionally UpdateConfigSettings, then EndConfiguration. SetDeviceStatus is accepted only
 * after that. Each status XML goes to its plugin, and is then read for stop time and run time to
 * raise runtime events, which the provider re-raises on RuntimeChangedEvent. Plugin status changes
 * recompute AggregatedStatusInformation, whose event is exposed as BasicStatesChangedEvent, and
 * plugin control commands are forwarded on UnifiedDirectControl.
 */
using System;
using System.Collections.Generic;
using Agilent.RapidControl;
using Agilent.RapidControl.ComponentProvider;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.Voyager.DashboardPluginSupport;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.ADCDevImg
{
	public class ADCPlugInProvider : IRCStatusDashboardPlugInProviderBase, IRCStatusDashboardPlugInProviderPlugInAccess, IRCStatusDashboardPlugInsRuntimeChanged, IRCComponentProviderBase, IRCComponentProviderBaseEvents, IRCStatusDashboardPlugInProviderEvents, IRCIFBase
	{

		#region Private Members

		/// <summary>
		/// Whether any device this provider holds is running; each device's run is kept in _runsInProgress.
		/// </summary>
		bool _IsRunInProgress;
		/// <summary>
		/// Being a set, repeated Running statuses add a device only once, and Remove returns true
		/// only for a device that was running, which decides whether the stop event is sent.
		/// </summary>
		HashSet<int> _runsInProgress = new HashSet<int>();

		const string StopTime = "StopTime";
		const string RunTime = "RunTime";
		/// <summary>
		/// UpdatePluginRuntime turns a stop time at or above this value into 0.
		/// </summary>
		const double MaxTime = 999999d;

		/// <summary>
		/// Phase flags: Started is true only between BeginConfiguration and EndConfiguration, and
		/// Finalized only after EndConfiguration. SetConfigSettings needs Started and not
		/// Finalized, UpdateConfigSettings refuses only Finalized, and SetDeviceStatus needs
		/// Finalized.
		/// </summary>
		bool _isConfigurationFinalized;
		bool _isConfigurationStarted;
		/// <summary>
		/// Plugins keyed by the device number that was passed to SetConfigSettings.
		/// </summary>
		readonly Dictionary<int, ADCDashboardPlugin> _plugins;
		readonly AggregatedStatusInformation _aggregatedStatusInformation;
		#endregion

		#region Constructor

		public ADCPlugInProvider()
		{
			_plugins = new Dictionary<int, ADCDashboardPlugin>();
			_aggregatedStatusInformation = new AggregatedStatusInformation();
		}
		#endregion

		#region Private Methods

		void ADCPlugIn_StatusChangedEvent(object sender, EventArgs e)
		{
			OnSingleStatusChange();
		}


		/// <summary>
		/// Recomputes the aggregate over all plugins; the aggregate then raises its
		/// StatusChangedEvent, which reaches BasicStatesChangedEvent subscribers.
		/// </summary>
		void OnSingleStatusChange()
		{
			_aggregatedStatusInformation.Update(this._plugins.Values);
		}


		/// <summary>
		/// Reads stop time and run time from the status XML and raises one runtime event through
		/// the plugin. Each value is read from the first location the plugin's parser lists, or
		/// from a fixed default location when none is listed. Empty or unparsable text becomes 0.
		/// </summary>
		void UpdatePluginRuntime(int deviceId, string statusXml)
		{
			const string traceMethod = "ADCPlugInProvider.UpdatePluginRuntime";
			AgtVoyTrace.TraceMe.Entry(3, traceMethod);

			double checkRunTime = 0;
			double elapsedRunTime = 0;
			try
			{
				// The dictionary indexer throws KeyNotFoundException for an unknown device; the
				// catch below traces and rethrows it.
				ADCDashboardPlugin currentADCPlugin = this._plugins[deviceId];
				if (currentADCPlugin != null)
				{
					List<string> actualsLoc = currentADCPlugin.DeviceImageConfigXMLParser.GetActualsLocationStrings(StopTime);
					string sLocation = null;
					if (actualsLoc != null && actualsLoc.Count > 0)
					{
						sLocation = actualsLoc[0];
					}
					else
					{
						sLocation = @"REG[ACTUAL].OBJ[1].NDR[STOPTIME]";
					}

					string stopTimeStr = currentADCPlugin.ParseStatusXMLString(sLocation, statusXml);
					// TryParse uses the current culture, so the decimal separator follows it; on
					// failure the value stays 0.
					if (string.IsNullOrEmpty(stopTimeStr) || !double.TryParse(stopTimeStr, out checkRunTime))
					{
						checkRunTime = 0;
					}
					// e.g. "999999" becomes 0, while "12.5" stays 12.5.
					if (checkRunTime >= MaxTime)
					{
						checkRunTime = 0;
					}

					List<string> actualsRunTimeLoc = currentADCPlugin.DeviceImageConfigXMLParser.GetActualsLocationStrings(RunTime);
					string sLocationR = null;
					if (actualsRunTimeLoc != null && actualsRunTimeLoc.Count > 0)
					{
						sLocationR = actualsRunTimeLoc[0];
					}
					else
					{
						sLocationR = @"REG[ACTUAL].OBJ[1].NDR[RUNTIME]";
					}

					string stopRunTimeStr = currentADCPlugin.ParseStatusXMLString(sLocationR, statusXml);
					if (string.IsNullOrEmpty(stopRunTimeStr) || !double.TryParse(stopRunTimeStr, out elapsedRunTime))
					{
						elapsedRunTime = 0;
					}

					RuntimeChangedEventArgs eventargs;
					// The run state read here was just refreshed by UpdateStatus in
					// SetDeviceStatus, and only this state decides which event is sent.
					if (currentADCPlugin.StatusBarInformation.DeviceStates.RunState == EDeviceRunStates.Running)   // Run() Running 
					{
						// Running
						this._runsInProgress.Add(deviceId);
						this._IsRunInProgress = true;

						// A zero elapsed time is sent as 0.1 in the first time argument: the first
						// Running status with RUNTIME 0 sends (0.1, 0), and RUNTIME 30 sends (30,
						// 30).
						eventargs = new RuntimeChangedEventArgs(RuntimeStateEnum.NotReady, TimeToCompleteModeEnum.CountUpIndicatesProgress, elapsedRunTime == 0? 0.1: elapsedRunTime, elapsedRunTime, currentADCPlugin.DeviceId);
						currentADCPlugin.OnPluginRuntimeChangedEvent(eventargs);
					}

					else if (this._runsInProgress.Remove(deviceId))   // Run() Stopping or Stopped
					{
						this._IsRunInProgress = this._runsInProgress.Count > 0;   // this device's Run() is either Stopping or Stopped

						// Sent once when a device leaves Running, with both time arguments set to
						// the last elapsed time; later non-running statuses find the device gone
						// from the set and send nothing.
						eventargs = new RuntimeChangedEventArgs(RuntimeStateEnum.NotReady, TimeToCompleteModeEnum.CountUpIndicatesProgress, elapsedRunTime, elapsedRunTime, currentADCPlugin.DeviceId);
						currentADCPlugin.OnPluginRuntimeChangedEvent(eventargs);
					}
				}
				else
				{
					AgtVoyTrace.TraceMe.TraceInfo(3, traceMethod, "ADC device is not configured");
					throw new Exception("ADC device is not configured");

				}

			}
			catch (Exception ex)
			{
				AgtVoyTrace.TraceMe.TraceException(3, traceMethod, ex.ToString());
				throw ex;
			}
			finally { AgtVoyTrace.TraceMe.Exit(3, traceMethod); }
		}
		#endregion

		#region IRCStatusDashboardPlugInProviderBase Members
		/// <summary>
		/// Returns the aggregate's StatesHelper, whose values change only when the aggregate is
		/// updated.
		/// </summary>
		public IRCStatusDashboardPlugInProviderBasicStates BasicStates
		{
			get { return _aggregatedStatusInformation.BasicStates; }
		}

		/// <summary>
		/// Handlers are attached directly to the aggregate's event, so the provider stores none of
		/// its own.
		/// </summary>
		public event EventHandler<EventArgs> BasicStatesChangedEvent
		{
			add { _aggregatedStatusInformation.StatusChangedEvent += value; }
			remove { _aggregatedStatusInformation.StatusChangedEvent -= value; }
		}


		/// <summary>
		/// Backing delegate for RuntimeChangedEvent, invoked by OnRuntimeChanged.
		/// </summary>
		event EventHandler<RuntimeChangedEventArgs> _runtimeChanged;
		#endregion

		#region IRCStatusDashboardPlugInProviderEvents Members

		/// <summary>
		/// Builds a new array on each call, in dictionary enumeration order; the array is empty
		/// before any SetConfigSettings.
		/// </summary>
		public IRCStatusDashboardPlugIn[] GetPlugIns()
		{
			var plugFactories = new List<IRCStatusDashboardPlugIn>(_plugins.Count);
			foreach (KeyValuePair<int, ADCDashboardPlugin> item in _plugins)
			{
				plugFactories.Add(item.Value);
			}
			return plugFactories.ToArray();
		}
		#endregion

		#region IRCIFBase Members
		/// <summary>
		/// Starts a configuration phase; because it clears Finalized, calling it after
		/// EndConfiguration reopens configuration.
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
		/// Creates and wires the plugin for a new device number. Every failure, including the order
		/// and duplicate checks, is wrapped in an RCControlException with TerminateDevice.
		/// </summary>
		public void SetConfigSettings(int deviceNum, string xmlConfigSettings)
		{
			const string traceMethod = "ADCPlugInProvider.SetConfigSettings";
			AgtVoyTrace.TraceMe.Entry(3, traceMethod);

			try
			{
				if (_isConfigurationFinalized == true)
				{
					throw new InvalidOperationException("SetConfigSettingsCall is not allowed after the EndConfiguration call");
				}

				if (_isConfigurationStarted == false)
				{
					throw new InvalidOperationException("SetConfigSettingsCall is not allowed before the BeginConfiguration call");
				}

				if (_plugins.ContainsKey(deviceNum) == true)
				{
					throw new InvalidOperationException(
						string.Format("2nd call with exisiting device number {0} is not allowed. To update an existing configuration call UpdateConfigSettings", deviceNum));
				}
				// DeviceNumber is set at once, because TurnOn and StandBy send it with every
				// command.
				_plugins[deviceNum] = new ADCDashboardPlugin();
				_plugins[deviceNum].DeviceNumber = deviceNum;

				_plugins[deviceNum].PluginRuntimeChangedEvent += new EventHandler<PluginRuntimeChangedEventArgs>(ADCPlugInProvider_PluginRuntimeChangedEvent);

				// A plugin that does not expose INotifyProvider is only traced, and its commands
				// then never reach UnifiedDirectControl.
				INotifyProvider notify = _plugins[deviceNum] as INotifyProvider;
				if (notify != null)
				{
					notify.NotifyProvider_UnifiedDirectControl += new EventHandler<NotifyProviderEventArgs>(pluginCommand_NotifyProvider_UnifiedDirectControl);
				}
				else
				{
					AgtVoyTrace.TraceMe.TraceInfo(3, traceMethod, "NotifyPluginCommand event is null");
				}



				IRCStatusDashboardPlugIn dashPlug = _plugins[deviceNum] as IRCStatusDashboardPlugIn;
				if (dashPlug != null)
				{
					// A status bar change in any one plugin triggers a recomputation of the
					// aggregate over all plugins.
					dashPlug.StatusBarInformationChangedEvent += new EventHandler<EventArgs>(ADCPlugIn_StatusChangedEvent);
				}


			}
			catch (Exception ex)
			{
				string sMyErrmsg = string.Format("Failed to load ADC plugin");
				AgtVoyTrace.TraceMe.TraceException(3, traceMethod, ex.ToString());
				throw new RCControlException(RCControlException.RCActions.TerminateDevice, sMyErrmsg, ex);
			}
			finally { AgtVoyTrace.TraceMe.Exit(3, traceMethod); }
		}

		void ADCPlugInProvider_PluginRuntimeChangedEvent(object sender, PluginRuntimeChangedEventArgs e)
		{
			OnRuntimeChanged(e.RuntimeEventArgs);
		}

		/// <summary>
		/// Passes the plugin's device number and XML on to host subscribers; the command is dropped
		/// when none are attached.
		/// </summary>
		void pluginCommand_NotifyProvider_UnifiedDirectControl(object sender, NotifyProviderEventArgs e)
		{
			if (_unifiedDirectControl != null)
				_unifiedDirectControl(e.DeviceNumber, e.XmlData);
		}


		/// <summary>
		/// Works without BeginConfiguration, unlike SetConfigSettings, and refuses only an unknown
		/// device or a finalized configuration. The XML goes to the plugin's UpdateConfiguration.
		/// </summary>
		public void UpdateConfigSettings(int deviceId, string xmlConfigSettings)
		{
			const string traceMethod = "ADCPlugInProvider.UpdateConfigSettings";
			AgtVoyTrace.TraceMe.Entry(3, traceMethod);

			try
			{
				if (_isConfigurationFinalized == true)
				{
					throw new InvalidOperationException("SetConfigSettingsCall is not allowed after the EndConfiguration call");
				}

				if (_plugins.ContainsKey(deviceId) == false)
				{
					throw new InvalidOperationException(
						string.Format("Device number {0} does not exist. Before calling UpdateConfigSettings with this device number, call SetConfigSettings", deviceId));
				}
				_plugins[deviceId].UpdateConfiguration(xmlConfigSettings);
			}
			catch (Exception ex)
			{
				// The traced message carries the full configuration XML before it is wrapped in an
				// RCControlException.
				string sMyErrmsg = string.Format("Exception in UpdateConfig with deviceId {0}, config xml: {1}", deviceId, xmlConfigSettings);
				AgtVoyTrace.TraceMe.TraceInfo(3, traceMethod, sMyErrmsg);
				throw new RCControlException(RCControlException.RCActions.TerminateDevice, sMyErrmsg, ex);
			}
			finally { AgtVoyTrace.TraceMe.Exit(3, traceMethod); }
		}




		public void SetDeviceStatus(int deviceId, string xmlStatus)
		{
			const string traceMethod = "ADCPlugInProvider.SetDeviceStatus";
			AgtVoyTrace.TraceMe.Entry(3, traceMethod);

			try
			{
				if (_isConfigurationFinalized == false)
				{
					throw new InvalidOperationException("SetDeviceStatus is not allowed before the EndConfiguration call");
				}
				// Only the exact empty string is skipped here; a null status goes on to the
				// plugin.
				if (xmlStatus == "")
				{
					AgtVoyTrace.TraceMe.TraceInfo(3, traceMethod, "Received an empty status");
					return;
				}
				IInternalPlugIn internalPlugin = this._plugins[deviceId];
				if (internalPlugin != null)
				{
					internalPlugin.UpdateStatus(xmlStatus);
					// Runs after UpdateStatus, because UpdatePluginRuntime reads the run state
					// that this update sets.
					this.UpdatePluginRuntime(deviceId, xmlStatus);

				}
			}
			catch (Exception ex)
			{
				AgtVoyTrace.TraceMe.TraceException(3, traceMethod, ex.ToString());
				throw ex;
			}
			finally { AgtVoyTrace.TraceMe.Exit(3, traceMethod); }
		}
		#endregion


		public event EventHandler<RuntimeChangedEventArgs> RuntimeChangedEvent
		{
			add
			{
				_runtimeChanged += value;
			}
			remove
			{
				_runtimeChanged -= value;
			}
		}

		void OnRuntimeChanged(RuntimeChangedEventArgs runtimeEventArgs)
		{
			if (_runtimeChanged != null)
				_runtimeChanged(this, runtimeEventArgs);
		}



		/// <summary>
		/// Backing delegates for the four host events below, each exposed through explicit add and
		/// remove accessors.
		/// </summary>
		UnifiedDriverRequestEventHandler _notifyDriverRequest;
		UnifiedLogEntryEventHandler _logEntry;
		UnifiedDirectControlEventHandler _unifiedDirectControl;
		UnifiedRequestResponseEventHandler _unifiedRequestResponse;

		public event UnifiedDriverRequestEventHandler DriverRequest
		{
			add
			{
				_notifyDriverRequest += value;
			}
			remove
			{
				_notifyDriverRequest -= value;
			}
		}

		public event UnifiedLogEntryEventHandler LogEntry
		{
			add
			{
				_logEntry += value;
			}
			remove
			{
				_logEntry -= value;
			}
		}

		public event UnifiedDirectControlEventHandler UnifiedDirectControl
		{
			add
			{
				_unifiedDirectControl += value;
			}
			remove
			{
				_unifiedDirectControl -= value;
			}
		}

		public event UnifiedRequestResponseEventHandler UnifiedRequestResponse
		{
			add
			{
				_unifiedRequestResponse += value;
			}
			remove
			{
				_unifiedRequestResponse -= value;
			}
		}
	}
}
