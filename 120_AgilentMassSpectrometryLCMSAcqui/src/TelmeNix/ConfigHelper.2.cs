using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyCommShare;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyExceptionHandler;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    /// <summary>
    ///  Encapsulates the device/instrument configuration details
    /// </summary>
    internal class ConfigHelper
    {
        /// <summary>
        /// Delegate Instance of the instrument details.
        /// </summary>
        private IVoyInstrConfig m_instrConfig;

        /// <summary>
        /// Configured Devices
        /// </summary>
        private Dictionary<String, IVoyModule> m_configuredDevices;

        /// <summary>
        /// Exposes the instrument details
        /// </summary>
        public IVoyInstrConfig ConfigInstance
        {
            get { return this.m_instrConfig; }
        }

        /// <summary>
        /// Dictionary of configured devices and their settings
        /// </summary>
        public Dictionary<String, IVoyModule> ConfiguredDevices
        {
            get { return this.m_configuredDevices; }
        }

        /// <summary>
        /// Initializes the Configuration information of the instrument.
        /// Also initializes internal variable "m_instrConfig"
        /// </summary>
        public void InitializeInstrumentConfig()
        {
            String instrConfigPath = String.Empty;
            try
            {
                TallalorVoySystemHelper.ITallalorVoySystemHelper sysHelper = new TallalorVoySystemHelper.TallalorVoySystemHelper();
                instrConfigPath = sysHelper.GetDefaultInstrConfigPath();

                if (string.IsNullOrEmpty(instrConfigPath))
                {
                    TallalorVoyException exp = new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Warning, Resource1.IDS_GETDEFAULTINSTRPATH_FAILED), -2147217503);
                    throw exp;
                }
                m_instrConfig = new VoyInstrConfig();

                m_instrConfig.InitByPath(instrConfigPath);

                IVoyModule[] configuredDevices = null;

                // This check is always true because the object is created just above; a failure
                // inside InitByPath comes out as an exception, not as null.
                if (m_instrConfig != null)
                {
                    configuredDevices = m_instrConfig.GetConfiguredModule();
                }

                // An instrument with no configured modules is an error, so callers can rely on
                // ConfiguredDevices being non-null after a successful call.
                if (configuredDevices == null || configuredDevices.Length == 0)
                {
                    TallalorVoyDeviceException exp = new TallalorVoyDeviceException(new TallalorVoyUserMessage(UserMessageType.Warning, Resource1.IDS_NO_CONFIGURED_DEVICES), String.Empty, -2147217500);
                    throw exp;
                }
                else
                {
                    PopulateConfiguredDevices(configuredDevices);
                    // DeviceOrder takes every configured module, not only the RC ones kept in
                    // ConfiguredDevices, so the two can differ in length.
                    this.DeviceOrder = configuredDevices.Select(p => p.DevID).ToArray();
                }
            }
            catch (TallalorVoyException exp)
            {
                TallalorVoyTrace.TraceMe.TraceException(2, "ConfigHelper.InitializeInstrumentConfig", exp);
                throw;
            }
            catch (Exception exp)
            {
                // Foreign exceptions are wrapped into a warning-level TallalorVoyException, so
                // callers only have to catch that one type.
                TallalorVoyTrace.TraceMe.TraceException(2, "ConfigHelper.InitializeInstrumentConfig", exp);
                TallalorVoyException ex = new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Warning, exp.Message), exp);
                throw ex;
            }
        }

        /// <summary>
        /// Initializes the OrderedDictionary containing configured devices.
        /// </summary>
        /// <param name="configuredDevices"></param>
        private void PopulateConfiguredDevices(IVoyModule[] configuredDevices)
        {
            this.m_configuredDevices = new Dictionary<String, IVoyModule>();
            foreach (IVoyModule device in configuredDevices)
            {
                // Only remote-controlled devices are kept; the other configured modules still get
                // tabs, but IsRCConfigDevice reports false for them and callers treat them as SCIC
                // devices.
                Boolean isRCDevice = device.isRCDevice;

                if (isRCDevice)
                {
                    // Dictionary.Add throws on a duplicate DevID, so two modules that report the
                    // same ID fail the whole initialization.
                    this.m_configuredDevices.Add(device.DevID.ToString(), device);
                }
            }
        }

        /// <summary>
        /// Returns the friendly name of the device as in Instr. Config
        /// </summary>
        /// <param name="deviceID">Device ID as string</param>
        /// <returns>If the device is not found, the Instr.Config object is refreshed and a second attempt is made.
        /// If the device is still not found, the device ID is returned.
        /// If a valid ID is found, the DisplayName is returned.
        /// </returns>
        public String GetDeviceDisplayName(String deviceID)
        {
            if (String.IsNullOrEmpty(deviceID))
            {
                //shouldn't occur.. but if deviceID is null or empty, log it and return it as is
                TallalorVoyTrace.TraceMe.TraceWarning(2, "ReconcileSCICNotifierAndConfig::GetDeviceDisplayName", "deviceName is null!");
                // A null or empty ID is handed back unchanged, so callers may get null where a
                // display name was expected.
                return deviceID;
            }

            IVoyModule deviceInfo = null;
            var tryRefreshCache = false;
            // The loop runs at most twice: a lookup on the cached config, then one lookup after a
            // full refresh of the instrument config.
            while (deviceInfo == null)
            {
                // if deviceInfo not found, refresh the instrument config object..
                if (tryRefreshCache)
                {
                    try
                    {
                        // The refresh rebuilds both m_instrConfig and the RC dictionary, so a
                        // failed refresh can leave either of them stale or null.
                        InitializeInstrumentConfig();
                    }
                    catch (Exception ex)
                    {
                        TallalorVoyTrace.TraceMe.TraceWarning(2, "ConfigHelper::GetDeviceDisplayName", "Could not refresh instr config. Values will be incorrect");
                    }
                }

                try
                {
                    if (m_instrConfig != null)
                    {
                        deviceInfo = m_instrConfig.GetVoyModuleByDeviceID(deviceID);
                    }
                }
                catch (Exception ex)
                {
                    // don't error. Try refreshing the cache
                    TallalorVoyTrace.TraceMe.TraceWarning(2, "ReconcileSCICNotifierAndConfig::GetDeviceDisplayName", "Could not get device display name. Trying a cache refresh");
                }

                // if not found, give refreshing cache a try and bail out
                if (!tryRefreshCache)
                {
                    // The first miss sets the flag and loops once more so the next pass refreshes
                    // first; the second miss always leaves the loop.
                    tryRefreshCache = true;
                    continue;
                }
                else
                {
                    break;
                }
            }

            if (deviceInfo != null)
            {
                return deviceInfo.DisplayName;
            }
            else
            {
                //still could not find. Log a warning
                TallalorVoyTrace.TraceMe.TraceWarning(2, "ReconcileSCICNotifierAndConfig::GetDeviceDisplayName", "DeviceID: {0} not found in instrument config. Returning deviceID as the device name", deviceID);
                // Falling back to the raw ID keeps message lists readable when a device has been
                // removed from the config.
                return deviceID;
            }
        }

        /// <summary>
        /// Check to see if the device with the given ID exists (and is RC) in the configured (instr config) devices
        /// </summary>
        /// <param name="deviceID">Device Id</param>
        /// <returns>If the device is not found, the Instr.Config object is refreshed and a second attempt is made.
        /// If the device is still not found, false is returned.
        /// </returns>
        public bool IsRCConfigDevice(String deviceID)
        {
            var result = false;
            var tryRefreshCache = false;
            // As in GetDeviceDisplayName, this is at most two passes: the cache, then one refresh
            // and a second look.
            while (true)
            {
                if (tryRefreshCache)
                {
                    try
                    {
                        InitializeInstrumentConfig();
                    }
                    catch (Exception ex)
                    {
                        TallalorVoyTrace.TraceMe.TraceWarning(2, "ConfigHelper::GetDeviceDisplayName", "Could not refresh instr config. Values will be incorrect");
                    }
                }

                if (m_configuredDevices != null)
                {
                    // ContainsKey throws on a null deviceID, and that exception is not caught
                    // here.
                    result = m_configuredDevices.ContainsKey(deviceID);
                }

                // if result was found - break (return)
                if (result)
                {
                    break;
                }

                // result was false - give refreshing cache a try and bail out
                if (tryRefreshCache) break;

                tryRefreshCache = true;
            }

            return result;
        }


        /// <summary>
        /// The instrument may not give the configurations in the order in which the were displayed. This order is cached - so that when the UIs are
        /// loadeed, the order is maintained.
        /// </summary>
        public string[] DeviceOrder { get; set; }


        #region "Cleanup"

        /// <summary>
        /// Drops the references to the config object and the device dictionary; later calls need
        /// InitializeInstrumentConfig again.
        /// </summary>
        public void CleanUp()
        {
            this.m_instrConfig = null;

            if (this.m_configuredDevices != null)
            {
                this.m_configuredDevices.Clear();
                this.m_configuredDevices = null;
            }
        }
        #endregion
    }
}
