/*
 * Wraps an instrument configuration reader/writer (IFensaVanRW) opened on the default instrument
 * configuration XML file, and caches each configured device's XML and module type. The device
 * types go into separate RC and SCIC dictionaries. InitializeInstrumentConfig must run first: it
 * creates the reader if the file exists and refills the caches. Most other methods pass straight
 * through to that reader, so calling them before a reader exists, or after CleanUp, fails with a
 * NullReferenceException. Public methods trace entry and exit, log any exception and rethrow it to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    class ConfigHelper
    {
        /// <summary>
        /// Only sets the trace module and logs; the reader stays null until
        /// InitializeInstrumentConfig creates it.
        /// </summary>
        public ConfigHelper()
        {
            TraceMe.TR_SET_MODULE("MethodPane");
            TraceMe.Entry(TraceMe.LVL_FUNC, "ConfigHelper::ConfigHelper");
            TraceMe.Exit(TraceMe.LVL_FUNC, "ConfigHelper::ConfigHelper");
        }

        public void CleanUp()
        {
            TraceMe.Entry(TraceMe.LVL_FUNC, "ConfigHelper::CleanUp");
            try
            {
                // Drops the caches and the reader. A later InitializeInstrumentConfig builds new
                // caches and, if the file still exists, a new reader.
                if (null != m_ModuleTypes)
                    m_ModuleTypes = null;
                if (null != m_DevConfigXMLCollection)
                    m_DevConfigXMLCollection = null;
                if (null != m_SCICModuleTypes)
                    m_SCICModuleTypes = null;
                m_InstConfigRW = null;
            }
            finally
            {
                TraceMe.Exit(TraceMe.LVL_FUNC, "ConfigHelper::CleanUp");
            }
        }

        public IVoyModule GetConfiguredModule(string deviceID)
        {
            TraceMe.Entry(TraceMe.LVL_FUNCENTRY, "ConfigHelper::GetConfiguredModule");
            try
            {
                var configModules = m_InstConfigRW.GetConfiguredModule();
                // The match is ordinal and case-sensitive, so "Pump1" does not find "pump1". When
                // several modules share an ID, the first in the reader's list wins.
                var module = configModules.FirstOrDefault(m => string.Equals(m.DevID, deviceID, StringComparison.Ordinal));
                // A missing device is logged as a warning and returned as null, not thrown, so
                // callers must check the result.
                if (module == null)
                {
                    TraceMe.TracePrint(TraceMe.LVL_ERROR, "ConfigHelper.GetConfiguredModule", "#WARNING: Null IVoyModuleType instance returned from InstrConfigRW for deviceID '" + deviceID + "'");
                }
                return module;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.LVL_ERROR, "ConfigHelper.GetConfiguredModule", "#ERROR: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.LVL_FUNCENTRY, "ConfigHelper::GetConfiguredModule");
            }
        }

        public void InitializeInstrumentConfig()
        {
            string[] deviceIDs = null;
            try
            {
                TraceMe.Entry(TraceMe.LVL_FUNCENTRY, "ConfigHelper::InitializeInstrumentConfig()");
                string deviceConfigXML = null;
                // The path is looked up again on every call and kept for ReloadInstrConfigFile.
                m_InstrumentConfigFile = FensaVan.ConfigHelper.GetDefaultInstrConfigXml();

                if (File.Exists(m_InstrumentConfigFile))
                {
                    // An existing reader is reused as is, without being reloaded;
                    // ReloadInstrConfigFile is what rereads the file.
                    if (null == m_InstConfigRW)
                        m_InstConfigRW = new FensaVanRW(m_InstrumentConfigFile);
                }
                else
                    TraceMe.TracePrint(TraceMe.LVL_FUNCENTRY, "", "Exception:- " + Resource1.IDS_INSTRCONFIG_FILENOTFOUND);

                // Each call starts the caches anew, also after CleanUp dropped them.
                m_ModuleTypes = new Dictionary<string, IVoyRCModuleType>(StringComparer.Ordinal);
                m_SCICModuleTypes = new Dictionary<string, IVoySCICModuleType>(StringComparer.Ordinal);
                m_DevConfigXMLCollection = new Dictionary<string, XmlDocument>(StringComparer.Ordinal);

                // The caches were already replaced with empty ones, so this early return leaves
                // them empty without throwing an exception.
                if (null == m_InstConfigRW)
                {
                    TraceMe.TracePrint(TraceMe.LVL_FUNCENTRY, "", "Exception:- " + Resource1.IDS_FAILED_INSTRCONFIG_RW);
                    return;
                }

                // Devices are visited in the order the reader reports them. A null array leaves
                // the caches empty.
                m_InstConfigRW.GetOrderedConfigDeviceIDs(out deviceIDs);
                if (null == deviceIDs)
                    return;

                for (int i = 0; i < deviceIDs.Length; i++)
                {
                    var devXml = new XmlDocument();
                    // Any device not reported as RC is handled as SCIC. Each device lands in one
                    // module-type dictionary and always in the XML dictionary.
                    if (m_InstConfigRW.IsRCConfigDevice(deviceIDs[i]) == true)
                    {
                        IVoyRCModuleType moduleType = null;
                        m_InstConfigRW.GetRCConfigDeviceInfo(deviceIDs[i], out deviceConfigXML);
                        // LoadXml throws on malformed XML. The exception is logged and rethrown,
                        // and the caches keep only the devices handled before the failing one.
                        devXml.LoadXml(deviceConfigXML);
                        // Dictionary.Add throws if the device ID is listed twice. Keys compare
                        // ordinally, so IDs that differ only in case are stored as separate
                        // devices.
                        m_DevConfigXMLCollection.Add(deviceIDs[i], devXml);
                        m_InstConfigRW.GetRCConfigModuleType(deviceIDs[i], out moduleType);
                        m_ModuleTypes.Add(deviceIDs[i], moduleType);
                    }
                    else
                    {
                        IVoySCICModuleType moduleType = null;
                        deviceConfigXML = null;
                        m_InstConfigRW.GetSCICConfigDeviceInfo(deviceIDs[i], out deviceConfigXML);
                        devXml.LoadXml(deviceConfigXML);
                        m_DevConfigXMLCollection.Add(deviceIDs[i], devXml);
                        m_InstConfigRW.GetSCICConfigModuleType(deviceIDs[i], out moduleType);
                        m_SCICModuleTypes.Add(deviceIDs[i], moduleType);
                    }
                }
            }
            catch (Exception e)
            {
                // Logged at the function-entry level rather than the error level, then rethrown
                // unchanged.
                TraceMe.TracePrint(TraceMe.LVL_FUNCENTRY, "", "Exception:-" + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.LVL_FUNCENTRY, "ConfigHelper::InitializeInstrumentConfig()");
            }
        }

        /// <summary>
        /// Asks the reader directly each time instead of using the cached dictionaries, so it
        /// reflects the reader's current state.
        /// </summary>
        public void GetOrderedConfigDeviceIDs(out string[] deviceIDs)
        {
            TraceMe.Entry(TraceMe.LVL_FUNC, "ConfigHelper::GetOrderedConfigDeviceIDs");
            try
            {
                m_InstConfigRW.GetOrderedConfigDeviceIDs(out deviceIDs);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.LVL_FUNC, "GetOrderedConfigDeviceIDs", "Exception:-" + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.LVL_FUNC, "ConfigHelper::GetOrderedConfigDeviceIDs");
            }
        }

        /// <summary>
        /// Delegates to the reader rather than checking whether the ID sits in the RC cache.
        /// </summary>
        public bool IsRCConfigDevice(string deviceID)
        {
            TraceMe.Entry(TraceMe.LVL_FUNC, "ConfigHelper::IsRCConfigDevice");
            try
            {
                return m_InstConfigRW.IsRCConfigDevice(deviceID);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.LVL_FUNC, "IsRCConfigDevice", "Exception:-" + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.LVL_FUNC, "ConfigHelper::IsRCConfigDevice");
            }
        }

        public IVoyModuleType GetModuleType(string deviceID)
        {
            // Traces under the name "GetRCConfigModuleTypeExt", so log searches must use that
            // name, not the method name.
            TraceMe.Entry(TraceMe.LVL_FUNC, "ConfigHelper::GetRCConfigModuleTypeExt");
            try
            {
                // Comes from the reader on each call; neither cached dictionary is consulted.
                IVoyModuleType moduleType = m_InstConfigRW.GetModuleType(deviceID);
                return moduleType;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.LVL_FUNC, "GetRCConfigModuleTypeExt", "Exception:-" + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.LVL_FUNC, "ConfigHelper::GetRCConfigModuleTypeExt");
            }
        }

        /// <summary>
        /// Null before InitializeInstrumentConfig succeeds and after CleanUp.
        /// </summary>
        public IFensaVanRW ConfigInstance
        {
            get { return m_InstConfigRW; }
        }

        internal void ReloadInstrConfigFile()
        {
            // Has no tracing or exception handling. It uses the path stored by the last
            // InitializeInstrumentConfig and needs a reader to exist.
            m_InstConfigRW.LoadInstrConfig(m_InstrumentConfigFile);
        }

        internal string GetDeviceDisplayName(string devId)
        {
            const string methodName = "ConfigHelper.GetDeviceDisplayName";

            TraceMe.Entry(TraceMe.LVL_FUNC, methodName);
            try
            {
                // Matching ignores case and returns the resource's own spelling. For example, an
                // upper-case variant of the tab name comes back exactly as stored in the resource.
                // This case never reaches the reader.
                if (string.Equals(devId, Resource1.DA_Tab_Name, StringComparison.OrdinalIgnoreCase))
                {
                    return Resource1.DA_Tab_Name;
                }

                var configuredModules = m_InstConfigRW.GetConfiguredModule();
                // Uses the same ordinal, first-match lookup as GetConfiguredModule.
                var currentModule = configuredModules.FirstOrDefault(m => string.Equals(m.DevID, devId, StringComparison.Ordinal));

                // Prefers DisplayName and falls back to DevID. If both are null or empty, the
                // result is an empty string.
                string displayName = string.Empty;
                if (!string.IsNullOrEmpty(currentModule.DisplayName))
                {
                    displayName = currentModule.DisplayName;
                }
                else if (!string.IsNullOrEmpty(currentModule.DevID))
                {
                    displayName = currentModule.DevID;
                }

                return displayName;
            }
            catch (Exception ex)
            {
                // Logs the whole exception object rather than only its message, unlike the other
                // methods.
                TraceMe.TraceException(TraceMe.LVL_FUNC, methodName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.LVL_FUNC, methodName);
            }
        }

        private IFensaVanRW m_InstConfigRW;
        /// <summary>
        /// Built with ordinal comparers at construction. InitializeInstrumentConfig replaces these
        /// dictionaries with new ones on each call.
        /// </summary>
        private Dictionary<string, IVoyRCModuleType> m_ModuleTypes = new Dictionary<string, IVoyRCModuleType>(StringComparer.Ordinal);
        private Dictionary<string, IVoySCICModuleType> m_SCICModuleTypes = new Dictionary<string, IVoySCICModuleType>(StringComparer.Ordinal);
        private Dictionary<string, XmlDocument> m_DevConfigXMLCollection = new Dictionary<string, XmlDocument>(StringComparer.Ordinal);
        /// <summary>
        /// Written by InitializeInstrumentConfig even when the file does not exist.
        /// </summary>
        private string m_InstrumentConfigFile;
    }
}
