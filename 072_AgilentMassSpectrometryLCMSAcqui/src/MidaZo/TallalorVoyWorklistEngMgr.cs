/*
 * Connects a worklist run to the acquisition engine, the instrument configuration file and a local
 * data store. Init stores the engine and fills the device and module-type maps keyed by device ID,
 * which SaveReportXml and GetDataFileInfo later read. RecordValvePositions maps the serial number
 * of each RC device named "TCC" to its current valve position, and UpdateInjectionCounter must
 * follow it to add injection counts to matching rows of the locked "ColumnSetupConfig" item. The
 * remaining methods produce per-run output: report XML and parameter values in a data file, sample
 * XML, and post-analysis script calls. Dispose releases the engine.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Data;
using System.Globalization;
using System.ServiceModel;

using ITallalorVoyAcqEng = AgtVoyAcgEngLib.IAgtVoyAcqEng;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.TormeZa;
using ITallalorVoySampleDataMgr = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.IAgtVoySampleDataMgr;
using TallalorVoySampleDataMgr = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.MidaZo.Properties;
using Agilent.DataStore;
using Agilent.MassSpectrometry.Reporting;
using Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin;
using HpChemIfc;
using AGTPICWORKLISTLib;
using ITallalorPicWklDataManager = AGTPICWORKLISTLib.IAgtPicWklDataManager;
using AGTPICSYSSERVICESLib;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using static Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum;
using INSTIFACETYPELIBLib;
using ITallalorScriptManager = Agilent.MSAcquisition.ScriptManager.IAgtScriptManager;
using CTallalorScriptManager = Agilent.MSAcquisition.ScriptManager.CAgtScriptManager;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MidaZo
{
    /// <summary>
    /// COM-visible implementation of IVoyWorklistEngMgr that keeps its state between calls, so
    /// callers must keep the order: Init before anything that uses the engine or the device maps,
    /// RecordValvePositions before UpdateInjectionCounter, and Dispose last.
    /// </summary>
    [Guid("11CB9908-4589-4672-A09F-4FB3B5F92341")]
    [ComVisible(true)]
    public class TallalorVoyWorklistEngMgr : IVoyWorklistEngMgr
    {
        #region "local members"
        /// <summary>
        /// Cached configuration reader, created the first time RecordValvePositions finds the
        /// instrument configuration file and reused on later calls. Init and
        /// GetActualInjectionVolume build their own readers instead of using this one.
        /// </summary>
        private FensaVanRW _InstConfigRW = null;
        /// <summary>
        /// Created in Init before any configuration check, so it exists after any Init that got
        /// past the engine checks. SaveDataFileInfo writes through it.
        /// </summary>
        private ITallalorVoySampleDataMgr _sampleDataMgr = null;
        /// <summary>
        /// Engine set by Init and used for method uploads, actual values and resource properties.
        /// Dispose releases and clears it, after which GetDevicePositions and SaveDataFileInfo
        /// throw InvalidOperationException.
        /// </summary>
        private ITallalorVoyAcqEng _acqEngine = null;
        /// <summary>
        /// Device serialNumber->Valve Position
        /// </summary>
        private Dictionary<string, int?> _devicesWithPositions = null;
        /// <summary>
        /// Configured modules keyed by DevID with ordinal, case-sensitive comparison. Init fills it
        /// with the first module for each ID that has both a name and an ID, and SaveReportXml and
        /// GetDataFileInfo iterate it.
        /// </summary>
        private Dictionary<string, IVoyModule> _deviceInfo = new Dictionary<string, IVoyModule>(StringComparer.Ordinal);
        /// <summary>
        /// Module type for each DevID, added in step with _deviceInfo by Init. A value may be null
        /// when the configuration has no type for the device, and SaveReportXml skips such devices.
        /// </summary>
        private Dictionary<string, IVoyModuleType> _deviceTypes = new Dictionary<string, IVoyModuleType>(StringComparer.Ordinal);
        /// <summary>
        /// Created and initialised by Init. GetDataFileInfo asks it for the device configuration
        /// settings of a capture time, so that method needs a prior Init.
        /// </summary>
        private ConfigSettingsManager _configManager = null;
        /// <summary>
        /// Backing field of ScriptMgr, left null until the first script run creates it.
        /// </summary>
        private ITallalorScriptManager _scriptMgr = null;

        #endregion

        #region ctor
        /// <summary>
        /// Sets only the trace module name. No engine or configuration is loaded until Init is
        /// called.
        /// </summary>
        public TallalorVoyWorklistEngMgr()
        {
            TraceMe.TR_SET_MODULE("WklsEngCore");
        }
        #endregion
        
        #region private Properties
        /// <summary>
        /// Returns the AcqEngine's instance.
        /// </summary>
        private ITallalorVoyAcqEng AcqEngine
        {
            get { return _acqEngine; }
            set { _acqEngine = value; }
        }
        #endregion

        #region public API

        /// <summary>
        /// Adds to NoOfInjections for each row of the "ColumnSetupConfig" data-store item whose
        /// DeviceSerialNumber matches a serial recorded by RecordValvePositions, ignoring case. The
        /// item is read, changed and stored while its lock is held, so no other holder can write
        /// between the read and the store. Without a prior RecordValvePositions call it throws
        /// InvalidOperationException. If the item does not exist, it returns with nothing changed.
        /// </summary>
        public void UpdateInjectionCounter()
        {
            const string FileScope = "TallalorVoyWorklistEngMgr.UpdateInjectionCounter";
            TraceMe.Entry(1, FileScope);
            try
            {
                if (this._devicesWithPositions == null)
                {
                    TraceMe.TraceError(1, FileScope, "Failed to record valve position as TCC device(s) positions are not available.");
                    throw new InvalidOperationException(Resources.ValvePositionNotRecorded);
                }
                // Up to five attempts are made, and only a lock conflict uses one up. After the
                // fifth conflict the loop ends, and the method returns without storing anything or
                // raising an error.
                int retryCount = 5;
                int? requiredLock = null;
                while (retryCount > 0)
                {
                    try
                    {
                        RCDataStore RCDataStoreObj = new RCDataStore();
                        try
                        {
                            // The lock token returned here is kept in requiredLock, because
                            // StoreData and ReleaseLock must be given the same token.
                            requiredLock = (int)RCDataStoreObj.AcquireLock(DataStoreScope.StrictlyLocal, "ColumnSetupConfig");
                        }
                        catch (FaultException<DataItemNotFound>)
                        {
                          return; //Exit if the fuile is not found, since nothing to do.
                        }
                        catch(FaultException<DataItemLockError>)
                        {
                            // The continue skips the break at the bottom of the loop, so a new
                            // RCDataStore is created and the lock is requested again.
                            retryCount--;
                            continue; //Lock is help by another instance of driver, try again.
                        }
                        try
                        {
                        // The stored value is the XML of a DSColumnInfo data set, and ReadXml
                        // loads its ColumnInfo rows.
                        string xml = RCDataStoreObj.GetData(DataStoreScope.StrictlyLocal, "ColumnSetupConfig");
                        var dsCol = new DSColumnInfo();
                        var readStr = new StringReader(xml);
                        dsCol.ReadXml(readStr);
                        // Every row is compared with every recorded serial. Rows with an empty
                        // serial never match, so their counts are left unchanged.
                        foreach (DSColumnInfo.ColumnInfoRow row in dsCol.ColumnInfo)
                        {
                            foreach (string valveDeviceSerial in this._devicesWithPositions.Keys)
                            {
                                if (!String.IsNullOrEmpty(row.DeviceSerialNumber) && row.DeviceSerialNumber.Equals(valveDeviceSerial, StringComparison.OrdinalIgnoreCase))
                                {
                                    // A null counter list is set to "0" on the row itself and then
                                    // handled like any other list, so the stored row keeps that
                                    // value afterwards.
                                    if (row.IsIncrementCounterNull()) 
                                    { 
                                        row.IncrementCounter = "0"; 
                                    }
                                    // IncrementCounter is a comma-separated list. Splitting "2,,4"
                                    // gives an empty middle entry, which is traced and adds
                                    // nothing.
                                    List<string> incrementTohighlightPositions = row.IncrementCounter.Split(',').ToList();    
                                    int increments = 0;
                                    foreach(string position in incrementTohighlightPositions)
                                    {
                                        if (!String.IsNullOrEmpty(position))
                                        {
                                            int curposition = 0;
                                            bool result = Int32.TryParse(position, out curposition);
                                            // Each entry adds one injection if it parses to the
                                            // position held by this row's recorded valve, or if it is
                                            // "Always". For example, the list "1,3,Always" with a
                                            // valve at position 3 adds 2. A position of 0 matches
                                            // only a valve whose recorded position is 0. Valves
                                            // that have a null position never match a number.
                                            if (result && this._devicesWithPositions[valveDeviceSerial] == curposition)
                                            {
                                                increments++;
                                            }
                                            else if(position.Equals("Always",StringComparison.OrdinalIgnoreCase))
                                            {
                                                increments++;
                                            }
                                        }
                                        else
                                        {
                                            TraceMe.TraceError(1, FileScope, "Position should not be null or empty. Please check the behaviour in Analytical Column Setup UI");
                                        }
                                    }
                                    // The sum is added to the row's existing count, so repeated
                                    // calls accumulate. A matched row with no fitting entry gets
                                    // zero added.
                                    row.NoOfInjections = row.NoOfInjections + increments;
                                }
                            }
                        }
                        // The whole data set is written back under the same lock token, including
                        // rows that did not match any valve.
                        RCDataStoreObj.StoreData(DataStoreScope.StrictlyLocal, "ColumnSetupConfig", dsCol.GetXml(), requiredLock.Value);
                        }
                        finally
                        {
                            // Runs whether or not the read or the store threw, so a failed update
                            // still frees the lock for other holders.
                            RCDataStoreObj.ReleaseLock(DataStoreScope.StrictlyLocal, "ColumnSetupConfig", requiredLock.Value);
                        }
                    }
                    catch (FaultException<Agilent.DataStore.DataStoreError> dse)
                    {
                        // A data-store fault during the read, store or release is traced and
                        // swallowed. The break below then ends the loop without a retry.
                        TraceMe.TraceException(1, FileScope, dse);
                    }
                    // Reached after success or after a traced data-store fault; only a lock
                    // conflict loops again.
                    break;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, FileScope, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, FileScope);
            }
        }

        /// <summary>
        /// Stores the engine and loads the configured modules into _deviceInfo and _deviceTypes. A
        /// null engine, or one that is not ITallalorVoyAcqEng, throws ArgumentException. A missing
        /// configuration file or an empty module list is only traced and leaves the device map
        /// empty, so later report and data-file calls find no devices. Any failure while reading
        /// modules is traced and replaced by a plain Exception that carries no detail.
        /// </summary>
        public void Init(object acqEngine)
        {
            const string FileScope = "TallalorVoyWorklistEngMgr.IVoyWorklistEngMgr.Init";
            TraceMe.Entry(1, FileScope);
            try
            {
                if (acqEngine == null)
                {
                    TraceMe.TraceError(1, FileScope, "Null Acquisition Engine instance is passed in init");
                    throw new ArgumentException("Null Acquisition Engine instance is passed in init", "acqEngine");
                }
                // The engine must implement ITallalorVoyAcqEng. Any other COM object is rejected
                // here rather than failing later.
                _acqEngine = acqEngine as ITallalorVoyAcqEng;
                if (_acqEngine == null)
                {
                    TraceMe.TraceError(1, FileScope, 
                        "TallalorVoyAcgEngLib.ITallalorVoyAcqEng typecast failed for object passed as Acquisition Engine. Type passed is " + acqEngine.GetType().ToString());
                    throw new ArgumentException("TallalorVoyAcgEngLib.ITallalorVoyAcqEng typecast failed for object passed as Acquisition Engine. Type passed is " + acqEngine.GetType().ToString(), "acqEngine");
                }
                try
                {
                    _deviceInfo.Clear();
                    // The sample data manager and the settings manager are created before the
                    // configuration checks, so they exist even when Init returns early because the
                    // file is missing.
                    _sampleDataMgr = new TallalorVoySampleDataMgr.AgtVoySampleDataMgr();
                    _configManager = new ConfigSettingsManager();
                    _configManager.Init();
                    IVoyModule[] configuredDevices = null;
                    // The path comes from ConfigHelper, and the file is read again on every Init
                    // rather than reused from _InstConfigRW.
                    var xmlpath = ConfigHelper.GetDefaultInstrConfigXml();
                    IFensaVanRW instrConfigRW;
                    if (File.Exists(xmlpath) == true)
                    {
                        instrConfigRW = new FensaVanRW(xmlpath);
                        configuredDevices = instrConfigRW.GetConfiguredModule();
                    }
                    else
                    {
                        TraceMe.TraceWarning(1, FileScope, "No instrument is configured. InstrumentConfig.xml not found.");
                        return;
                    }
                    // An empty configuration is not an error: Init returns normally and the device
                    // map stays empty.
                    if (configuredDevices == null || configuredDevices.Length < 1)
                    {
                      TraceMe.TraceWarning(1, FileScope, "No instrument / device is configured.");
                      return;
                    }
                    foreach (IVoyModule module in configuredDevices)
                    {
                        // A module is kept only if it is non-null and has both a name and an ID. A
                        // later module with an ID already seen is skipped and traced, so the first
                        // one wins.
                        if (module != null && !String.IsNullOrEmpty(module.DevName) && !String.IsNullOrEmpty(module.DevID) && !_deviceInfo.ContainsKey(module.DevID))
                        {
                            _deviceInfo.Add(module.DevID, module);
                            var deviceType = instrConfigRW.GetModuleType(module.DevID);
                              if (deviceType == null)
                                  TraceMe.TraceError(
                                      1, FileScope, "DeviceID: " + module.DevID + " IVoyModuleType not found for device. Attempting to continue however this may result in an exception.");
                            // A null type is still stored so that both maps hold the same keys.
                            // SaveReportXml checks for null before using it.
                            _deviceTypes.Add(module.DevID, deviceType);
                        }
                        else
                        {
                            TraceMe.TraceError(1, FileScope, "IVoyModule is null or device name is null or duplicate deviceID detected. Attempting to continue however this may result in an exception.");
                        }
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(1, FileScope, "Failed to get modules information from InstrConfigRW." + Environment.NewLine + "Exception: " + ex.Message);
                    // The new exception has no message and no inner exception, so the cause is
                    // found only in the trace written above. The outer catch traces it again and
                    // rethrows it.
                    throw new System.Exception();
                }

            }
            catch (Exception e)
            {
                TraceMe.TraceException(1, FileScope, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, FileScope);
            }
        }

        /// <summary>
        /// This method will read device serial number of TCC devices. Gets DevID from that serial number.
        /// Then get valveposition from DevID.
        /// </summary>
        public void RecordValvePositions()
        {
            const string FScope = "TallalorVoyWorklistEngMgr.RecordValvePositions";
            TraceMe.Entry(1, FScope);
            try
            {
                // Reuses _InstConfigRW if it is already set, and creates it only when the file
                // exists. With no file and no cached reader the check below throws
                // InvalidOperationException. A reader cached by an earlier call is still used even
                // if the file has since gone.
                var xmlpath = ConfigHelper.GetDefaultInstrConfigXml();
                if (File.Exists(xmlpath) == true)
                {
                    if (_InstConfigRW == null)
                    {
                        _InstConfigRW = new FensaVanRW(xmlpath);
                    }
                }
                else
                {
                  TraceMe.TraceInfo(1, FScope, "Instrument configuration file not found. Check if Instrument is configured properly.");
                }
                if (_InstConfigRW == null)
                {
                    TraceMe.TraceInfo(1, FScope, "Failed to create instrument configuration RW component.");
                    throw new InvalidOperationException(Resources.InstrumentConfigRWIsNull);
                }
                // A null module list throws. An empty list gives an empty position map, and
                // UpdateInjectionCounter then changes nothing.
                IVoyModule[] configuredDevices = _InstConfigRW.GetConfiguredModule();
                if (configuredDevices == null)
                {
                  TraceMe.TraceInfo(1, FScope, "No devices configured");
                  throw new System.Exception();
                }
                Dictionary<string, string> serialNums = new Dictionary<string, string>();
                foreach (IVoyModule device in configuredDevices)
                {
                    // Only modules named exactly "TCC" (ordinal, case-sensitive) that are RC
                    // devices and have a DevID are recorded.
                    if (!(String.IsNullOrEmpty(device.DevName)) && device.DevName.Equals("TCC", StringComparison.Ordinal) && (device.isRCDevice) && !(String.IsNullOrEmpty(device.DevID)))
                    {
                        // The map is keyed by serial number with the default comparer, so two such
                        // modules with the same serial, or one with a null serial, make Add throw
                        // ArgumentException.
                        serialNums.Add(device.SerialNumber, device.DevID);
                    }
                }
                // Replaces any earlier map; UpdateInjectionCounter reads the map stored here.
                _devicesWithPositions = GetDevicePositions(serialNums);
            }
            catch (Exception e)
            {
                TraceMe.TraceException(7, FScope, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, FScope);
            }
        }
        /// <summary>
        /// Get the Actual injection volume from AcqEngine.
        /// </summary>
        /// <returns>actual injection volume value</returns>
        public double GetActualInjectionVolume()
        {
            // Returns the sampler's actual injection volume read from the engine. It returns -1
            // when no sampler is configured, when the sampler's AutoConfigID is "9", or when the
            // engine returns an empty value. The first configured module whose type parses
            // isSampler as true is used, with RC and SCIC types read through their own interfaces.
            // A value that is present but is not a number throws.
            double v = -1.0f;
            string darDeviceId = string.Empty;
            string darAutoconfigId = string.Empty;
            const string FScope = "TallalorVoyWorklistEngMgr.GetActualInjectionVolume";
            TraceMe.Entry(2, FScope);
            try
            {
                // "Sample_Volume" is the default actual-value key for samplers. The TELBEZO sampler
                // branch below substitutes its own key.
                string keyName = "Sample_Volume";
                FensaVanRW instrConfigRW = new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml());
                IVoyModule[] configuredDevices = instrConfigRW.GetConfiguredModule();
                //loop through all devices and find the device which supports sampler capability.
                foreach (IVoyModule device in configuredDevices)
                {
                    // RC modules supply an AutoConfigID as well as the device ID. SCIC modules
                    // supply only the ID, so the "9" check below never applies to them.
                    if (device.isRCDevice)
                    {
                        var rcModule = instrConfigRW.GetModuleType(device.DevID) as IVoyRCModuleType;
                        bool isSampler;
                        // bool.TryParse accepts "true" in any letter case. Any other text, or
                        // null, counts as not a sampler.
                        if (bool.TryParse(rcModule.isSampler, out isSampler) && isSampler == true)
                        {
                          darDeviceId = device.DevID;
                          darAutoconfigId = rcModule.AutoConfigID;
                          break;
                        }
                    }
                    else
                    {
                        var scicModule = instrConfigRW.GetModuleType(device.DevID) as IVoySCICModuleType;
                        bool isSampler;
                        if (bool.TryParse(scicModule.isSampler, out isSampler) && isSampler == true)
                        {
                          darDeviceId = device.DevID;
                          if(scicModule.Name.Equals("CTCPAL",StringComparison.OrdinalIgnoreCase)) //handling TELBEZO sampler differently
                          {
                            keyName = "Inj. Vol."; //Its ok to hard code.
                          }
                          break;
                        }
                    }
                }
                
                // When no sampler is found, v still holds its starting value of -1.
                if (String.IsNullOrEmpty(darDeviceId))
                {
                    TraceMe.TraceWarning(2, FScope, "No sampler configurred");
                    return v;
                }
                else if(!string.IsNullOrEmpty(darDeviceId) && string.Equals(darAutoconfigId, "9",StringComparison.OrdinalIgnoreCase))
                {
                    //its a multisampler non drm not returning actual inj vol.
                  return -1; //this is intentionally done so as to avoid exception, and that actual inj vol is not displayed in report.
                  //required only for multisampler.
                }
                // GetActualValues takes an array of filter names and returns an Array of values;
                // only its first element is read.
                var deviceResourceFiltersArr = new string[] { keyName };
                Array valuesArr = this._acqEngine.GetActualValues(darDeviceId, deviceResourceFiltersArr);
                // An empty first value leaves v at -1. A non-empty value that does not parse
                // throws: "5.0" gives 5, while "n/a" throws. Parsing uses the current culture, so
                // the decimal separator follows the thread's culture settings.
                if (!String.IsNullOrEmpty(valuesArr.GetValue(0).ToString()) && !double.TryParse(valuesArr.GetValue(0).ToString(), out v))
                {
                    throw new Exception(Resources.ActualInjectionVolumeErrorStr);
                } 

            }
            catch (Exception e)
            {
                TraceMe.TraceException(2, FScope, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(2, FScope);
            }
          return v;
        }

        /// <summary>
        /// Writes the "DataFileAcquisitionMethod" report XML into the data file directory. For each
        /// device from Init it gathers either the RC method XML from the engine or the SCIC
        /// setpoint object. It then adds method information from the loaded method file and hands
        /// everything to the report's XML creator. A device whose data cannot be obtained is traced
        /// and left out instead of failing the whole report. A missing report configuration file,
        /// or a report that cannot provide source XML, makes it return without writing.
        /// </summary>
        public void SaveReportXml(string dataFilePath)
        {
            const string FileScope = "TallalorVoyWorklistEngMgr.SaveReportXml";
            TraceMe.Entry(1, FileScope);
            try
            {

                if (String.IsNullOrEmpty(dataFilePath))
                {
                    throw new ArgumentException("DataFilePath cannot be null or empty.", "dataFilePath");
                }
                // dataFilePath must be an existing directory; a path to a file is rejected here.
                if (!Directory.Exists(dataFilePath))
                {
                    throw new ArgumentException("Data file directory '" + dataFilePath + "' do not exists or may not be accessible programatically", "dataFilePath");
                }
                // GetEntryAssembly returns null when the process was started from unmanaged code,
                // which can happen for this COM-visible class. In that case the calling assembly,
                // and then the executing assembly, is used to find the directory that holds the
                // report configuration file.
                var entryAssembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly() ?? Assembly.GetExecutingAssembly();
                string reportConfigPath = Path.GetDirectoryName(entryAssembly.Location);
                reportConfigPath = Path.Combine(reportConfigPath, Globals.ReportConfigFileName);
                if (!File.Exists(reportConfigPath))
                {
                    TraceMe.TraceError(1, FileScope, "Report configuration file {0} not found or is not accessible programatically.", reportConfigPath);
                    return;
                }
                // Report options are built from the configuration file for the named report. The
                // associated report must implement IRdlXmlProviderReport, otherwise the cast below
                // throws InvalidCastException.
                ReportOptionsProvider reportOptionProvider = new ReportOptionsProvider();
                var options = reportOptionProvider.CreateOptionsFromConfig("DataFileAcquisitionMethod", reportConfigPath);
                var sourceXmlProvider = ((IRdlXmlProviderReport)options.AssociatedReport).GetSourceXmlProvider();
                if (sourceXmlProvider == null)
                {
                    TraceMe.TraceError(1, FileScope, "IReportSourceXmlProvider cannot be obtained for report {0}. Report xml cannot be created.", "DataFileAcquisitionMethod");
                    throw new InvalidOperationException(String.Format("IReportSourceXmlProvider cannot be obtained for report {0}. Report xml cannot be created.", "DataFileAcquisitionMethod"));//Should not come here.
                }

                if (!sourceXmlProvider.CanProvideSourceXml("DataFileAcquisitionMethod"))
                {
                    TraceMe.TraceError(1, FileScope, "IReportSourceXmlProvider.CanProvideSourceXml returned false for report {0}. Report xml cannot be created.", "DataFileAcquisitionMethod");
                    return;
                }
                // The engine fills methodPath by reference. A null or empty result only skips the
                // method information step later.
                string methodPath = null;
                AcqEngine.GetMethodNameLoaded(ref methodPath);

                // Only devices with a non-null module type are considered, and the list follows
                // the enumeration order of _deviceInfo.
                List<DeviceInfo> deviceInfoList = new List<DeviceInfo>(this._deviceInfo.Count);
                foreach (var kv in this._deviceInfo)
                {
                    IVoyModuleType deviceType;
                    if (this._deviceTypes.TryGetValue(kv.Key, out deviceType) && deviceType != null)
                    {
                        DeviceInfo deviceInfo = new DeviceInfo(kv.Key, deviceType, kv.Value.OrdinalNumber ,kv.Value);
                        // RC devices get method XML directly from the engine through
                        // SetRCMethodXml. Other devices go from the engine's device IMO to a
                        // setpoint object in the branch below.
                        if (kv.Value.isRCDevice)
                        {
                            try
                            {
                                if (SetRCMethodXml(deviceInfo))
                                {
                                    deviceInfoList.Add(deviceInfo);
                                }
                                else
                                {
                                    TraceMe.TraceError(1, FileScope, "DeviceID: {0}- Failed to get method report XML from ProcessIF.", kv.Key);
                                }
                            }
                            catch (Exception ex)
                            {
                                TraceMe.TraceError(1, FileScope, "DeviceID: {0}- Failed to get method report XML from ProcessIF, this device will be excluded from report XML. #Exception: {1}", kv.Key, ex);
                            }
                        }
                        else
                        {
                            object ddImo = null;
                            try
                            {
                                ddImo = AcqEngine.GetSCICDDIMO(kv.Key);
                            }
                            catch (Exception ex)
                            {
                                TraceMe.TraceError(1, FileScope, "DeviceID: {0}- GetSCICDDIMO call failed on AcqEngine setpoint IMO could not be obtained, this device will be excluded from report XML. #Exception: {1}", kv.Key, ex);
                                continue;
                            }
                            IUtility sysUtil = null;
                            try
                            {
                                sysUtil = new UtilityClass();
                                object setpointImo = null;
                                // Derives a setpoint IMO from the device IMO with no access mode.
                                // A false return excludes the device from the report.
                                bool ret = sysUtil.GetSetpointIMOfromDDIMO(string.Empty, ddImo, IMO_ACCESS_MODE_ENUM.IMO_ACCESS_MODE_NONE, ref setpointImo);
                                if (!ret)
                                {
                                    TraceMe.TraceError(1, FileScope, "DeviceID: {0}- sysUtil.GetSetpointIMOfromDDIMO call failed, setpoint IMO could not be obtained, this device will be excluded from report XML.", kv.Key);
                                    ReleaseComObject(ddImo);
                                    continue;
                                }
                                // The resource address passed to DoOperation is built from the
                                // device IMO's model and ordinal by GetResourceName.
                                IChemDataAccess ddImoChemDataAccessObj = ddImo as IChemDataAccess;
                                string resourceAddr = GetResourceName(ddImoChemDataAccessObj);
                                IChemInstrumentComponent instrComponent = ddImoChemDataAccessObj as IChemInstrumentComponent;
                                IChemDataAccess setPointImoChemDataAccess = null;
                                IChemDataAccess resultChemDataAccessObj = setpointImo as IChemDataAccess;
                                object result = resultChemDataAccessObj.Get("objtype", "VARIANT", 0);
                                object retResult = resultChemDataAccessObj;
                                object data = result;
                                object item = null;
                                object opCode = null;
                                // ACQ_GET_RESULT is run with the setpoint IMO and its "objtype"
                                // value. The object left in retResult afterwards is what the
                                // report uses as the device's setpoint data.
                                instrComponent.DoOperation(resourceAddr, ACQ_OpCodes.ACQ_GET_RESULT, ref retResult, ref data, ref item, ref opCode);
                                setPointImoChemDataAccess = retResult as IChemDataAccess;

                                // Only a result that implements IChemDataAccess is kept; any other
                                // result excludes the device.
                                if(setPointImoChemDataAccess!=null)
                                {
                                    deviceInfo.SPIMO = setPointImoChemDataAccess;
                                    deviceInfoList.Add(deviceInfo); 
                                }
                                else
                                {
                                     TraceMe.TraceError(1, FileScope, "DeviceID: {0}- IChemDataAccess typecast failed, setpoint IMO could not be obtained, this device will be excluded from report XML.", kv.Key);
                                }
                            }
                            catch (Exception ex)
                            {
                                TraceMe.TraceError(1, FileScope, "DeviceID: {0}- sysUtil.GetSetpointIMOfromDDIMO call failed, setpoint IMO could not be obtained, this device will be excluded from report XML. #Exception: {1}", kv.Key, ex);
                                continue;
                            }
                            finally
                            {
                                // sysUtil and the device IMO are released whatever happened, while
                                // the object stored in deviceInfo.SPIMO is not released here, so
                                // the report can still use it.
                                ReleaseComObject(sysUtil);
                                ReleaseComObject(ddImo);
                            }



                        }
                    }
                }
                // Set the device info list and method info into the report option control
                MethodOptionsBase methodOptionControl = options.AssociatedReport.GetReportOptionControl() as MethodOptionsBase;
                // The report option control must be a MethodOptionsBase. The collected list, which
                // may be empty, becomes its device list.
                methodOptionControl.Devices = deviceInfoList;
                // Update the MethodInfo from method.
                IDravoViaRW methodInfoRw;
                IDravoVia methodInfo=null;
                // A failure to load method information is only traced, and the report is still
                // written without it.
                if (!String.IsNullOrEmpty(methodPath))
                {
                    try
                    {
                      methodInfoRw = new DravoViaRW();
                      methodInfoRw.LoadMethodInfo2(methodPath);
                      methodInfo = methodInfoRw.GetMethodInfo();
                      methodOptionControl.MethodInfo = methodInfo;
                    }
                    catch(Exception e)
                    {
                        TraceMe.TraceError(1, FileScope, "Failed to obtain method info from DravoViaRW. #Exception: {0}", e);
                    }
                }
                else
                {
                  TraceMe.TraceWarning(1, FileScope, "Method path null or empty. Could not obtain method info from DravoViaRW.");
                }
                // Save the XML into data file
                IDataFileMethodReportXmlCreator dataFileCreator = sourceXmlProvider as IDataFileMethodReportXmlCreator;
                // The source XML provider must also implement IDataFileMethodReportXmlCreator.
                // Otherwise InvalidOperationException is thrown, after all device data has already
                // been gathered.
                if (dataFileCreator == null)
                {
                    TraceMe.TraceError(1, FileScope, "IDataFileMethodReportCreator Typecast failed on IReportSourceXmlProvider object. Data file report cannot be generated.");
                    throw new InvalidOperationException("IDataFileMethodReportCreator Typecast failed on IReportSourceXmlProvider object. Data file report cannot be generated.");//Should not come here.
                }
                // The directory path, not a file name, is passed on; the creator chooses the file
                // it writes inside that directory.
                dataFileCreator.SaveMethodReportXml(options, dataFilePath);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, FileScope, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, FileScope);
            }
        }

        /// <summary>
        /// Builds a string of the form
        /// &lt;SampleInfo&gt;&lt;Field&gt;…&lt;/Field&gt;…&lt;/SampleInfo&gt; for one sample.
        /// System columns from sampleInfoArr come first, each with FieldType SYSTEM. One Field then
        /// follows for each entry of the sample's attribute data array. Every Field holds Name,
        /// DisplayName, Value, DataType, an empty Units element and FieldType, in that order. A
        /// null sampleInfoArr throws ArgumentNullException.
        /// </summary>
        public String GetSampleInfoXml(SWkl_AttributeInfo[] sampleInfoArr, SWkl_SampleAttributeInfo sampleAttrInfo)
        {
            const string FileScope = "TallalorVoyWorklistEngMgr.GetSampleInfoXml";
            TraceMe.Entry(5, FileScope);

            try
            {
                if (sampleInfoArr == null)
                {
                    throw new ArgumentNullException("sampleInfoArr", "Sample Information array cannot be null.");
                }
                var systemAndAttributeArrayCount = sampleInfoArr;
                var doc = new XmlDocument();
                // No XML declaration is added, so InnerXml returns only the element tree starting
                // at SampleInfo.
                var rootNode = doc.CreateElement("SampleInfo");
                doc.AppendChild(rootNode);
                // Add System Columns
                var columInfoObj = new WklsColumnsMgr();
                // IsSystemColum decides which schema entries are system columns. The other entries
                // of sampleInfoArr are ignored here, because attribute columns come from the
                // sample's own data array.
                foreach (SWkl_AttributeInfo attrInfo in systemAndAttributeArrayCount)
                {
                    if (columInfoObj.IsSystemColum(attrInfo))
                    {
                        var elemField = doc.CreateElement("Field");
                        var elemName = doc.CreateElement("Name");
                        rootNode.AppendChild(elemField);
                        elemField.AppendChild(elemName);
                        // Name holds the actual system column name mapped from the attribute's
                        // system name, while DisplayName holds the header text.
                        elemName.InnerText = columInfoObj.GetActualSysColumnName(attrInfo.m_bstrAttrSystemName);
                        var elemDisplayName = doc.CreateElement("DisplayName");
                        elemField.AppendChild(elemDisplayName);
                        elemDisplayName.InnerText = attrInfo.m_bstrAttrHeaderName;
                        var elemValue = doc.CreateElement("Value");
                        elemField.AppendChild(elemValue);
                        string strValue = columInfoObj.GetStringValue(attrInfo, sampleAttrInfo);
                        elemValue.InnerText = strValue;
                        var elemDataType = doc.CreateElement("DataType");
                        elemField.AppendChild(elemDataType);
                        // DataType is the enum's integer value formatted with invariant culture,
                        // not the enum member name.
                        elemDataType.InnerText = ((int)attrInfo.m_enumVarDataType).ToString(CultureInfo.InvariantCulture);
                        var elemUnit = doc.CreateElement("Units");
                        elemField.AppendChild(elemUnit);
                        var elemFieldType = doc.CreateElement("FieldType");
                        elemFieldType.InnerText = "SYSTEM";
                        elemField.AppendChild(elemFieldType);
                    }
                }

                // A missing or empty attribute array ends the XML after the system columns.
                var sampleAttribDataArray = sampleAttrInfo.m_pSampleAttribDataArray as SWkl_SampleAttributeData[];
                if (sampleAttribDataArray == null || sampleAttribDataArray.Length < 1)
                {
                    return doc.InnerXml;
                }
                // Add Attribute Columns
                foreach (SWkl_SampleAttributeData attrData in sampleAttribDataArray)
                {
                    string fieldTypeString;
                    // Maps each field type to the text written into FieldType. For example,
                    // enumMassDataColNominal becomes "MASSPARAM" and enumSCICSetpointColText
                    // becomes "DeviceColumn".
                    switch (attrData.m_enumAttrFieldType)
                    {
                        case EnumFieldType.enumCompoundDataColText:
                        {
                            fieldTypeString = "COMPOUNDPARAM";
                            break;
                        }
                        case EnumFieldType.enumMSExtraDataColScan:
                        {
                            fieldTypeString = "MSPARAM";
                            break;
                        }
                        case EnumFieldType.enumMassDataColNominal:
                        {
                            fieldTypeString = "MASSPARAM";
                            break;
                        }
                        case EnumFieldType.enumProteinDataColText:
                        {
                            fieldTypeString = "PROTEINPARAM";
                            break;
                        }
                        case EnumFieldType.enumUser:
                        {
                            fieldTypeString = "USER";
                            break;
                        }
                        case EnumFieldType.enumCustom:
                        {
                            fieldTypeString = "CUSTOM";
                            break;
                        }
                        case EnumFieldType.enumSCICSetpointColText:
                    { fieldTypeString = "DeviceColumn"; break; }
                        default:
                        {
                            TraceMe.TraceWarning(1, FileScope,
                                "Unknown woklist field type '{0}'", attrData.m_enumAttrFieldType);
                            // An unmapped type is traced and written as its enum member name, so
                            // the XML is still produced.
                            fieldTypeString = attrData.m_enumAttrFieldType.ToString();
                            break;
                        }
                    }
                    var elemField = doc.CreateElement("Field");
                    rootNode.AppendChild(elemField);
                    var elemName = doc.CreateElement("Name");
                    elemField.AppendChild(elemName);
                    elemName.InnerText = attrData.m_bstrAttrSystemName;
                    var elemDisplayName = doc.CreateElement("DisplayName");
                    elemField.AppendChild(elemDisplayName);
                    elemDisplayName.InnerText = attrData.m_bstrAttrHeaderName;
                    var elemValue = doc.CreateElement("Value");
                    elemField.AppendChild(elemValue);
                    // Attribute values use the static GetStringValue on the variant value. System
                    // columns instead use the instance overload, which is given the whole sample.
                    elemValue.InnerText = WklsColumnsMgr.GetStringValue(attrData.m_varDataValue);
                    var elemDataType = doc.CreateElement("DataType");
                    elemField.AppendChild(elemDataType);
                    elemDataType.InnerText = ((int)attrData.m_enumVarDataType).ToString(CultureInfo.InvariantCulture);
                    var elemUnit = doc.CreateElement("Units");
                    elemField.AppendChild(elemUnit);
                    var elemFieldType = doc.CreateElement("FieldType");
                    elemFieldType.InnerText = fieldTypeString;
                    elemField.AppendChild(elemFieldType);
                }
                return doc.InnerXml;

            }
            catch (Exception e)
            {
                TraceMe.TraceException(1, FileScope, e); throw;
            }
            finally
            {
                TraceMe.Exit(5, FileScope);
            }
        }
        /// <summary>
        /// Runs the worklist's post-analysis script for one sample when executionInfo enables it.
        /// The script receives a two-column table of name and value pairs: first every system
        /// column in sampleInfoArr with its value for the first sample, then every attribute of
        /// that sample. A missing script project name or missing sample data throws
        /// ArgumentException. A disabled flag returns without doing anything.
        /// </summary>
        public void ExecutePostAnalysisScript(SWkl_WorklistExecutionInfo executionInfo, SWkl_NewJobData info, SWkl_AttributeInfo[] sampleInfoArr)
        {
            const string FileScope = "TallalorVoyWorklistEngMgr.ExecutePostAnalysisScript";
            TraceMe.Entry(1, FileScope);
            try
            {
                // The flag is checked before any other input, so a disabled script returns even
                // when the rest of the data is missing.
                bool usePostAnalysisScript = Convert.ToBoolean(executionInfo.m_bUsePostAnalysisMacro);
                if (!usePostAnalysisScript)
                {
                    TraceMe.TraceInfo(3, FileScope, String.Format(@"PostAnalysis script not executed as executionInfo.m_bUsePostAnalysisMacro = False"));
                    return;
                }
                // Get post run macro information
                string scriptPath = executionInfo.m_SPostAnalysisMacro.m_bstrProjectName;
                string selectedScript = executionInfo.m_SPostAnalysisMacro.m_bstrProcedureName;
                string exceptionMsg;
                // Only the project path is required here; an empty procedure name is passed on to
                // the script manager unchanged.
                if (string.IsNullOrEmpty(scriptPath))
                {
                    exceptionMsg = String.Format(@"PostAnalysis script cannot be executed as scriptPath (m_bstrProjectName) is null or empty. scriptPath = {0} selectedScript = {1}", scriptPath, selectedScript);
                    TraceMe.TraceError(1, FileScope, exceptionMsg);
                    throw new ArgumentException(exceptionMsg, "executionInfo");
                }
                // The attribute array field is untyped. The as cast gives null for any other array
                // type, and that case is rejected together with null.
                SWkl_SampleAttributeInfo[] sampleAttrInfoArr = info.m_pSampleAttributeInfo as SWkl_SampleAttributeInfo[];
                if (sampleAttrInfoArr == null || sampleAttrInfoArr.Length < 1)
                {
                    exceptionMsg = String.Format(@"PostAnalysis script (Path={0}, Name={1}) cannot be executed as SWkl_SampleAttributeInfo array instance on SWkl_NewJobData is null={2} or Length={3}.", scriptPath, selectedScript, (sampleAttrInfoArr == null).ToString(), sampleAttrInfoArr == null ? "null" : sampleAttrInfoArr.Length.ToString(CultureInfo.InvariantCulture));
                    TraceMe.TraceError(1, FileScope, exceptionMsg);
                    throw new ArgumentException(exceptionMsg, "info");
                }
                // Only the first sample is used, even when more are present.
                SWkl_SampleAttributeInfo sampleAttribute = (SWkl_SampleAttributeInfo)info.m_pSampleAttributeInfo.GetValue(0);
                string inParam = executionInfo.m_SPostAnalysisMacro.m_bstrInParameter;
                TraceMe.TraceInfo(3, FileScope, "Attempting to execute PostAnalysis script. ScriptPath(projectName)= {0}, SelectedScript(ProcedureName)= {1}, scriptParams={2}, AcqMethod={3}, DataFile={4}, DAMethod={5}", scriptPath, selectedScript, inParam, sampleAttribute.m_bstrAcqMethod, sampleAttribute.m_bstrDataFileName, sampleAttribute.m_bstrDAMethod);
                // Set input parameters
                var inParameters = new List<KeyValuePair<String, String>>(40);
                var wklObj = new WklsColumnsMgr();
                // System columns are added in schema order, followed by attributes in data-array
                // order. A name that appears in both lists is sent twice.
                foreach (SWkl_AttributeInfo attrInfo in sampleInfoArr)
                {
                    if (wklObj.IsSystemColum(attrInfo))
                    {
                        string strValue = wklObj.GetStringValue(attrInfo,sampleAttribute);
                        inParameters.Add(new KeyValuePair<string, string>(attrInfo.m_bstrAttrSystemName, strValue));
                    }
                }
                
                SWkl_SampleAttributeData[] sampleAttribData = sampleAttribute.m_pSampleAttribDataArray as SWkl_SampleAttributeData[];
                if (sampleAttribData != null && sampleAttribData.Length > 0)
                {
                    foreach (SWkl_SampleAttributeData wkl_SampleAttributeData in sampleAttribData)
                    {
                        {
                            string strValue = WklsColumnsMgr.GetStringValue(wkl_SampleAttributeData.m_varDataValue);
                             //Not typecasting to Double, Date, DateTime as this has not been need till now. Not sufficient to spend extra time.
                            inParameters.Add(new KeyValuePair<string, string>(wkl_SampleAttributeData.m_bstrAttrSystemName, strValue));
                        }
                    }
                }
                else
                {
                    TraceMe.TraceInfo(1, FileScope, "Only system columns are present.");
                }
                // The list becomes a rectangular array with one row per pair: column 0 holds the
                // name and column 1 the value. For example, 12 system columns and 3 attributes
                // give a 15 by 2 array.
                var postRunScriptInParams = new String[inParameters.Count, 2];

                for (int i = 0; i < inParameters.Count; i++)
                {
                    postRunScriptInParams[i, 0] = inParameters[i].Key;
                    postRunScriptInParams[i, 1] = inParameters[i].Value;
                }
                // Run the post run macro
                ScriptMgr.ExecuteScript(scriptPath, selectedScript, inParam, postRunScriptInParams);                
            }
            catch (Exception e)
            {
                TraceMe.TraceException(1, FileScope, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, FileScope);
            }
        }

        /// <summary>
        /// Runs the same script as ExecutePostAnalysisScript, but reads the schema and execution
        /// settings from the worklist data manager. Both the project name and the procedure name
        /// must be set. sampleAttrInfoArr must hold at least one sample, and only the first is
        /// used.
        /// </summary>
        public void ExecutePostAnalysisScriptOnAsyncDA(ITallalorPicWklDataManager wdm, SWkl_SampleAttributeInfo[] sampleAttrInfoArr)
        {
            const string FileScope = "TallalorVoyWorklistEngMgr.ExecutePostAnalysisScript2";
            TraceMe.Entry(1, FileScope);
            try
            {
                // The schema and execution info are read from wdm before the flag check, so these
                // calls are made even when the script is disabled.
                var attributeSchema = wdm.GetWorklistTable();
                var attributeArr = attributeSchema.m_pAtrributeInfoArray as SWkl_AttributeInfo[];
                var executionInfo = wdm.WorklistExecutionInfo;
                bool usePostAnalysisScript = Convert.ToBoolean(executionInfo.m_bUsePostAnalysisMacro);
                if (!usePostAnalysisScript)
                {
                    TraceMe.TraceInfo(3, FileScope, String.Format(@"PostAnalysis script not executed as executionInfo.m_bUsePostAnalysisMacro = False"));
                    return;
                }
                // Get post run macro information
                string scriptPath = executionInfo.m_SPostAnalysisMacro.m_bstrProjectName;
                string selectedScript = executionInfo.m_SPostAnalysisMacro.m_bstrProcedureName;
                if (String.IsNullOrEmpty(scriptPath) || String.IsNullOrEmpty(selectedScript))
                {
                    TraceMe.TraceError(1, FileScope, @"PostAnalysis script cannot be executed as either scriptPath (m_bstrProjectName) or selectedScript (selectedScript) is null or empty. scriptPath = {0} selectedScript = {1}", scriptPath, selectedScript);
                    throw new ArgumentException(@"PostAnalysis script cannot be executed as either scriptPath (m_bstrProjectName) or selectedScript (selectedScript) is null or empty.", "wdm");
                }
                if (sampleAttrInfoArr == null || sampleAttrInfoArr.Length < 1)
                {
                    TraceMe.TraceError(1, FileScope, @"PostAnalysis script cannot be executed as SWkl_SampleAttributeInfo array passed is null or does not have any elements.", scriptPath, selectedScript);
                    throw new ArgumentException(@"SWkl_SampleAttributeInfo array on SWkl_NewJobData instance cannot be null or with zero elements.", "sampleAttrInfoArr");
                }
                // Values for system columns and attributes are taken from this first sample only.
                SWkl_SampleAttributeInfo sampleAttribute = sampleAttrInfoArr[0];
                string inParam = executionInfo.m_SPostAnalysisMacro.m_bstrInParameter;
                TraceMe.TraceInfo(3, FileScope, @"Attempting to execute PostAnalysis script. ScriptPath(projectName)= {0}, SelectedScript(ProcedureName)= {1}, scriptParams={2}, AcqMethod={3}, DataFile={4}, DAMethod={5}", scriptPath, selectedScript, inParam, sampleAttribute.m_bstrAcqMethod, sampleAttribute.m_bstrDataFileName, sampleAttribute.m_bstrDAMethod);
                wdm.GetAttributeHeaderArray(0);

                // Set input parameters
                var inParameters = new List<KeyValuePair<String, String>>(40);

                var columInfoObj = new WklsColumnsMgr();
                foreach (SWkl_AttributeInfo attrInfo in attributeArr)
                {
                    if (columInfoObj.IsSystemColum(attrInfo))
                    {
                        string strValue = columInfoObj.GetStringValue(attrInfo, sampleAttribute);
                        inParameters.Add(new KeyValuePair<string, string>(attrInfo.m_bstrAttrSystemName, strValue));
                    }
                }
                var attribData = sampleAttribute.m_pSampleAttribDataArray as SWkl_SampleAttributeData[];
                if (attribData != null && attribData.Length > 0)
                {
                    foreach (SWkl_SampleAttributeData attrData in attribData)
                    {
                        string strValue = WklsColumnsMgr.GetStringValue(attrData.m_varDataValue);
                        //not typecasting to Double, Date, DateTime as this has not been need till now. Not sufficient to spend extra time.
                        inParameters.Add(new KeyValuePair<string, string>(attrData.m_bstrAttrSystemName, strValue));
                    }
                }
                else
                {
                    TraceMe.TraceInfo(1, FileScope, "Only system columns are present.");
                }

                var postRunScriptInParams = new String[inParameters.Count, 2];

                for (int i = 0; i < inParameters.Count; i++)
                {
                    postRunScriptInParams[i, 0] = inParameters[i].Key;
                    postRunScriptInParams[i, 1] = inParameters[i].Value;
                }
                // Run the post run macro
                ScriptMgr.ExecuteScript(scriptPath, selectedScript, inParam, postRunScriptInParams);            
            }
            catch (Exception e)
            {
                TraceMe.TraceException(1, FileScope, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, FileScope);
            }
        }
        #endregion


        #region private					

        /// <summary>
        /// Builds the address string "&lt;model&gt;_&lt;ordinal&gt;" from the device IMO's
        /// configuration. For example, a ComponentModel of "ModelX" and a ComponentOrdinal of 2
        /// give "ModelX_2".
        /// </summary>
        private string GetResourceName(IChemDataAccess ddImo)
        {
            const string FileScope = "TallalorVoyWorklistEngMgr.GetResourceName";
            TraceMe.Entry(5, FileScope);
            try
            {
                object model = ddImo.Get("configuration.ndr[ComponentModel]", "VARIANT", 0);
                object ModelNumber = ddImo.Get("configuration.ndr[ComponentOrdinal]", "VARIANT", 0);
                string ret = model.ToString() + "_" + ModelNumber.ToString();
                return ret;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(5, FileScope, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, FileScope);
            }
        }

        /// <summary>
        /// Uploads the data-file method XML for one RC device from the engine and stores it in
        /// deviceInfo.MethodXml. When the module type names a pretreatment UI object and assembly,
        /// it also stores the pretreatment XML. It returns false for non-RC devices and when the
        /// engine returns no string array. The engine takes parallel arrays of device IDs and
        /// method types, and the code reads the returned strings by position.
        /// </summary>
        private bool SetRCMethodXml(DeviceInfo deviceInfo)
        {
            string methodXml = null;
            const string FileScope = "TallalorVoyWorklistEngMgr.SetRCMethodXml";
            TraceMe.Entry(1, FileScope);
            try
            {
                if (!deviceInfo.IsRCDevice)
                    return false;
                var moduleType = deviceInfo.ModuleType;
                var rcModuleType = moduleType as IVoyRCModuleType;

                // A module type that is not IVoyRCModuleType still gets the data-file method; only
                // the pretreatment check needs the RC type.
                if (rcModuleType == null)
                {
                    MethodType[] method = new MethodType[1] { MethodType.METHOD_TYPE_DATAFILE };

                    // A string array is passed where object[] is expected, which array covariance
                    // allows.
                    object[] deviceList = new string[1]{deviceInfo.DeviceID};
                 
                    Array result;
                    this.AcqEngine.UploadMethodSettings(deviceList, method, out result);
                    if (result == null || result.Length < 1 || !(result is string[]))
                        return false;
                    deviceInfo.MethodXml = methodXml = ((string[]) result)[0];
                    return !String.IsNullOrEmpty(methodXml);
                }
                else
                {
                    if (!(String.IsNullOrEmpty(rcModuleType.PretreatmentUIObj)) && !(String.IsNullOrEmpty(rcModuleType.PretreatmentUIAsm)))
                    {
                        var deviceId = deviceInfo.DeviceID;
                        // The device ID is repeated so that index 0 asks for the data-file method
                        // and index 1 asks for the pretreatment method of the same device.
                        object[] deviceId2 = new string[2] { deviceId, deviceId };
                        MethodType[] methodTypes = new MethodType[2] { MethodType.METHOD_TYPE_DATAFILE, MethodType.METHOD_TYPE_PRETREATMENT };
                        Array result;
                        this.AcqEngine.UploadMethodSettings(deviceId2, methodTypes, out result);
                        if (result == null || result.Length < 1 || !(result is string[]))
                            return false;
                        deviceInfo.MethodXml = methodXml = ((string[]) result)[0];
                        var resultArr = result as string[];
                        if (resultArr.Length > 1)
                        {
                            deviceInfo.PretreatXml = resultArr[1];
                        }
                        else
                        {
                            TraceMe.TraceError(1, FileScope, "DeviceID: {0}, failed to obtain pretreatment XML from AcqEngine.UploadMethodSettings API.", deviceId);
                        }
                        // This branch reports success whenever a string array came back, even if
                        // its first entry is empty or the pretreatment entry is missing.
                        return true;
                    }
                    else
                    {
                        MethodType[] method = new MethodType[1] { MethodType.METHOD_TYPE_DATAFILE };
                        var deviceId = deviceInfo.DeviceID;
                        object[] deviceId2 = new string[1] { deviceId };
                        Array result;
                        this.AcqEngine.UploadMethodSettings(deviceId2, method, out result);
                        if (result == null || result.Length < 1 || !(result is string[]))
                            return false;
                        deviceInfo.MethodXml = methodXml = ((string[]) result)[0];
                        return !String.IsNullOrEmpty(methodXml);
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(1, FileScope, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, FileScope);
            }
        }
        /// <summary>
        /// input TCC device serialnumber->DevID
        /// </summary>
        private Dictionary<String, Nullable<int>> GetDevicePositions(Dictionary<String, String> tccDevicesList)
        {
            // Asks the engine for the "ColumnSwitchingValve_Position" status of each device ID and
            // returns a map from serial number to position. A status such as "Position 3" becomes
            // " 3" after lower-casing and removing "position", and int.TryParse accepts the
            // leading space, giving 3. An empty status is stored as null. A status that does not
            // parse, or no returned array, leaves the device out of the map.
            Dictionary<String, Nullable<int>> devicesWithPositions = new Dictionary<String, Nullable<int>>();
            const string FScope = "TallalorVoyWorklistEngMgr.GetDevicePositions";
            TraceMe.Entry(2, FScope);
            try
            {
                if (this.AcqEngine == null)
                {
                    TraceMe.TraceError(1, FScope, "Acquisition Engine's instance is null");
                    throw new InvalidOperationException(Resources.AcqEngIsNull);
                }
                // The filter array is passed by ref, so whatever the engine leaves in it is reused
                // for the next device.
                Array deviceResourceFiltersArr = new string[] { "ColumnSwitchingValve_Position" }; //not localized
                foreach (string deviceSerialNum in tccDevicesList.Keys)
                {
                    string devId;
                    bool result = tccDevicesList.TryGetValue(deviceSerialNum, out devId);
                    if (result && !String.IsNullOrEmpty(devId))
                    {
                        Array valuesArr = AcqEngine.GetDeviceResourceProperty(devId, "status", ref deviceResourceFiltersArr); //directly the position
                        if (valuesArr != null && valuesArr.Length > 0)
                        {
                            // A non-string first element makes this cast throw
                            // InvalidCastException, which is traced and rethrown.
                            var status = valuesArr.GetValue(0) != null ? (String)valuesArr.GetValue(0) : String.Empty;
                            if (!String.IsNullOrEmpty(status))
                            {
                                var positionStr = status.ToLowerInvariant().Replace("position", "");
                                int position = 0;
                                bool state = int.TryParse(positionStr, out position);
                                if (state)
                                {
                                    devicesWithPositions.Add(deviceSerialNum, position);
                                }
                            }
                            else
                            {
                                //trace and add device with default value
								TraceMe.TraceInfo(1, FScope, "Column switching valve position is not returned by the engine for device : " + devId);
								devicesWithPositions.Add(deviceSerialNum, null);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(1, FScope, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, FScope);
            }
            return devicesWithPositions;
        }
        /// <summary>
        /// Releases one reference on a runtime callable wrapper and ignores nulls and plain .NET
        /// objects, which Marshal.ReleaseComObject would reject.
        /// </summary>
        private static void ReleaseComObject(object obj)
        {
            if (obj != null && Marshal.IsComObject(obj))
            {
                Marshal.ReleaseComObject(obj);
            }
        }

        /// <summary>
        /// Returns every key whose value equals the given value, using ordinal, case-sensitive
        /// comparison, in dictionary order; an empty list means no match. A null dictionary returns
        /// null. A null value throws NullReferenceException, which is traced and rethrown.
        /// </summary>
        private List<String> FindKeyByValue(IDictionary<String, String> dictionary, String value)
        {
            const string FileScope = "TallalorVoyWorklistEngMgr.FindKeyByValue";
            TraceMe.Entry(3, FileScope);
            if (dictionary == null)
            {
                return null;
            }
            try
            {
                var retVal = new List<String>();
                foreach (KeyValuePair<String, String> kvp in dictionary)
                {
                    if (value.Equals(kvp.Value))
                    {
                        retVal.Add(kvp.Key);
                    }
                }
                return retVal;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(3, FileScope, "Failed to get device id's from device name. #Exception: " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(3, FileScope);
            }
        }

        /// <summary>
        /// Collects the parameter values recorded in a data file for one capture time, in two
        /// parts. First, settings rows with source "AcqEng" are batched by device ID and resource
        /// name, and each batch is read from the engine in one GetDeviceResourceProperty call. Then
        /// column rows from the "ColumnSetupConfig" data store are matched to configured "TCC"
        /// devices and to "columntags" resource rows for the same capture time. This gives one
        /// entry per column and resource row.
        /// </summary>
        private IDataFileParamInfo[] GetDataFileInfo(string captureTime)
        {
            const string FileScope = "TallalorVoyWorklistEngMgr.GetDataFileInfo";
            TraceMe.Entry(3, FileScope);
            try
            {
                // The settings come from the manager created in Init, so a call made before Init
                // fails here.
                DeviceConfigInfoSettings configData = this._configManager.GetConfigSettings(captureTime); 
                var acqResources = configData.ResourceInfo.Where(r => !r.IsDeviceNameNull() && !r.IsSourceNull()
                    && string.Equals(r.Source, "AcqEng", StringComparison.OrdinalIgnoreCase)).ToList();

                var dataFileInfo = new List<IDataFileParamInfo>();
                if (acqResources.Count > 0)
                {
                    string resourceName = string.Empty;
                    string curResourceName = string.Empty;                    
                    string deviceId = string.Empty;
                    string curDeviceId = string.Empty;
                    // The second OrderBy replaces the first as the primary key. Because LINQ's
                    // OrderBy is stable, rows end up sorted by ResourceName and then by
                    // DeviceName. Rows of one device and resource are therefore adjacent, which
                    // the batching below depends on.
                    var sortedConfigs = acqResources.OrderBy(row => row["DeviceName"]).OrderBy(row => row["ResourceName"]);
                    var devices3 = new ArrayList();
                    Array resValueArray = null, resources = null;
                    var unitsList = new ArrayList();
                    var displayNameList = new ArrayList();
                    int loopCounter = 0;
                    // With no configured devices the method returns null before reading the column
                    // data store, and SaveDataFileInfo passes that null on after tracing it.
                    if(this._deviceInfo == null || this._deviceInfo.Count < 1)
                    {
                        return null;
                    }

                    int totalCounter = 0;
                    foreach (DeviceConfigInfoSettings.ResourceInfoRow row in sortedConfigs)
                    {
                        // A row's device name is matched to DevName with ordinal, case-sensitive
                        // comparison. Several configured modules with that name, such as several
                        // channels, each receive the row.
                        List<String> deviceIdList = (from m in this._deviceInfo 
                                                     where string.Equals(m.Value.DevName , row.DeviceName) 
                                                     select m.Key).ToList();
                                                     
                        //Handling for multiple channel of SIPs
                        loopCounter++;
                        if (deviceIdList.Count >= 1)
                        {
                          //Looping through multiple instances of same module
                          for(int i =0; i<deviceIdList.Count;i++){
                          if(this._deviceInfo.ContainsKey(deviceIdList[i])){
                            
                            curDeviceId = deviceIdList[i];
                            curResourceName = row.ResourceName;
                            // The first matched row sets the key of the current batch. Only this
                            // first assignment trims the names; later keys are taken as they are.
                            if (String.IsNullOrEmpty(deviceId) || String.IsNullOrEmpty(resourceName))
                            {
                                resourceName = curResourceName.Trim();
                                deviceId = curDeviceId.Trim();
                            }

                            // A change of device or resource ends the batch being built, and so
                            // does the last row. Any other row is simply appended in the else
                            // branch.
                            if (deviceId != curDeviceId || resourceName != curResourceName || loopCounter == acqResources.Count)
                            {
                                // On the last row, a row belonging to the same batch is added
                                // before the flush, so it is included in the final engine call.
                                if (loopCounter == acqResources.Count && deviceId == curDeviceId && resourceName == curResourceName)
                                {
                                    unitsList.Add(row.Unit);
                                    displayNameList.Add(row.DisplayName);
                                    devices3.Add(row["ResourceId"]);
                                    totalCounter++;
                                }
      
                                // The batch's resource IDs are trimmed into a string array that is
                                // passed by ref to the engine. The values are used only if the
                                // engine returns exactly one value per ID.
                                resources = new String[devices3.Count];
                                for (int i1 = 0; i1 < devices3.Count; i1++)
                                {
                                    resources.SetValue(devices3[i1].ToString().Trim(), i1);
                                }
                                resValueArray = this.GetDeviceResourceProperty(this._acqEngine, deviceId, resourceName, ref resources);
                                // When the lengths differ, the batch adds no entries, and the
                                // count check after the loop may then read the current batch
                                // again.
                                if (resValueArray != null && resValueArray.Length == resources.Length)
                                {
                                    for (int j = 0; j < devices3.Count; j++)
                                    {
                                        var dfpInfo = new DataFileParamInfo();
                                        dfpInfo.DeviceId = deviceId;
                                        // The device entry is indexed directly, since deviceId was
                                        // taken from the keys of _deviceInfo.
                                        dfpInfo.DeviceDisplayName = this._deviceInfo[deviceId].DisplayName;
                                        if (devices3[j] != null)
                                        {
                                            dfpInfo.ResourceId = devices3[j].ToString().Trim();
                                        }
                                        else 
                                        {
                                          dfpInfo.ResourceId = string.Empty;
                                        }
                                        /*Done for maintaining the order of the parameters.*/
                                        if (unitsList[j] != null)
                                        {
                                            dfpInfo.Unit = unitsList[j].ToString().Trim();
                                        }
                                        else
                                        {
                                          dfpInfo.Unit = string.Empty;
                                        }
                                        if (displayNameList[j] != null)
                                        {
                                            dfpInfo.DisplayName = displayNameList[j].ToString().Trim();
                                        }
                                        else
                                        {
                                          dfpInfo.DisplayName = string.Empty;
                                        }
                                        dfpInfo.CaptureTime = captureTime;
                                        dfpInfo.ResourceName = resourceName;
                                        if (resValueArray.GetValue(j) != null)
                                        {
                                            dfpInfo.Value = resValueArray.GetValue(j).ToString().Trim();
                                        }
                                        else
                                        {
                                          dfpInfo.Value = string.Empty;
                                        }
                                        dataFileInfo.Add(dfpInfo);
                                    }
                                }
                                // The lists are cleared after every flush, so this loop never
                                // sends a batch twice.
                                devices3.Clear();
                                displayNameList.Clear();
                                unitsList.Clear();
                                // The row that ended a batch starts the next one, except when it
                                // is the last row and was already added above.
                                if (loopCounter != acqResources.Count || (deviceId != curDeviceId || resourceName != curResourceName) && loopCounter == acqResources.Count)
                                {
                                    devices3.Add(row["ResourceId"]);
                                    unitsList.Add(row.Unit);
                                    displayNameList.Add(row.DisplayName);
                                    totalCounter++;
                                }
                                deviceId = curDeviceId;
                                resourceName = curResourceName;
                            }
                            else
                            {
                                unitsList.Add(row.Unit);
                                displayNameList.Add(row.DisplayName);
                                devices3.Add(row["ResourceId"]);
                                totalCounter++;
                            }
                          }
                        }
                      }
                    }
                    // Example: the rows (Pump, config, id3), (Pump, status, id1), (Pump, status,
                    // id2) for one Pump device run as follows. id3 opens a batch. id1 flushes
                    // [id3] for config and opens a new batch. id2 is the last row, so it joins
                    // that batch and [id1, id2] is flushed for status. Three entries equal
                    // totalCounter 3, so this extra flush is skipped. It runs only when the entry
                    // count differs from totalCounter, and then it reads whatever batch is still
                    // pending.
                    if (dataFileInfo.ToArray().Length != totalCounter) //Required for single attributes.
                    {
                        resources = new String[devices3.Count];
                        for (int i1 = 0; i1 < devices3.Count; i1++)
                        {
                          resources.SetValue(devices3[i1].ToString().Trim(), i1);
                        }
                        resValueArray = this.GetDeviceResourceProperty(this._acqEngine, deviceId, resourceName, ref resources);
                        if (resValueArray != null && resValueArray.Length == resources.Length)
                        {
                            for (int j = 0; j < devices3.Count; j++)
                            {
                                var dfpInfo = new DataFileParamInfo();
                                dfpInfo.DeviceId = deviceId;
                                dfpInfo.DeviceDisplayName = this._deviceInfo[deviceId].DisplayName;
                                if (devices3[j] != null)
                                {
                                    dfpInfo.ResourceId = devices3[j].ToString().Trim();
                                }
                                else
                                {
                                  dfpInfo.ResourceId = string.Empty;
                                }
                                /*Done for maintaining the order of the parameters.*/
                                if (unitsList[j] != null)
                                {
                                    dfpInfo.Unit = unitsList[j].ToString().Trim();
                                }
                                else
                                {
                                  dfpInfo.Unit = string.Empty;
                                }
                                if (displayNameList[j] != null)
                                {
                                    dfpInfo.DisplayName = displayNameList[j].ToString().Trim();
                                }
                                else
                                {
                                  dfpInfo.DisplayName = string.Empty;
                                }
                                dfpInfo.CaptureTime = captureTime;
                                dfpInfo.ResourceName = resourceName;
                                if (resValueArray.GetValue(j) != null)
                                {
                                    dfpInfo.Value = resValueArray.GetValue(j).ToString().Trim();
                                }
                                else
                                {
                                  dfpInfo.Value = string.Empty;
                                }
                                dataFileInfo.Add(dfpInfo);
                            }
                        }
                    }
                }
                // Reading the column data is retried up to five times, but only for DataStoreError
                // faults, and each failure is traced with its attempt number.
                const uint retryAttempt = 5;
                uint retryCount = retryAttempt;
                DSColumnInfo dsCol = null;
                while (retryCount > 0)
                {
                    var tccDS = new RCDataStore();
                    string xml;
                    try
                    {
                        xml = tccDS.GetData(DataStoreScope.StrictlyLocal, "ColumnSetupConfig");
                    }
                    catch (FaultException<DataItemNotFound>)
                    {
                        //File not foune occurs when one opens the method in UI and knowingly does not save it.
                        TraceMe.TraceInfo(3, FileScope, @"Column information (Key:{0}) not available in the data store.", "ColumnSetupConfig");
                        // A missing item is not an error: the engine entries gathered so far are
                        // returned without any column entries.
                        return dataFileInfo.ToArray();
                    }
                    catch (FaultException<DataStoreError> dse)
                    {
                        retryCount--;
                        TraceMe.TraceWarning(3, FileScope, @"Column information (Key:{0}) could not be fetched. RetryCount:{1}. #Exception:{2}", "ColumnSetupConfig", retryAttempt - retryCount, dse);
                        continue;
                    }
                    dsCol = new DSColumnInfo();
                    var readStr = new StringReader(xml);
                    dsCol.ReadXml(readStr);
                    // Success leaves the loop with dsCol set. After five failures dsCol is still
                    // null, and the check below throws WorklistEngineCoreException.
                    break; //break out of the loop, skipping retrycount decrement
                }
                if (dsCol == null) //COuld not fetch column information with max retry count.
                {
                    TraceMe.TraceError(1, FileScope, @"Column information (Key:{0}) could not be fetched till max retry count {1} is reached.", "ColumnSetupConfig", retryAttempt);
                    throw new WorklistEngineCoreException(Resources.Error_DataStore_FailedToGetColumnInfo);
                }
                // Check total columns to be added
                string lastDevSerialNum = string.Empty;
                int tagId = 1;
                // Only rows with a non-blank serial number and a Tagged value of false are used.
                // They are grouped by serial number, so each device's columns are adjacent.
                var colwiseColumns = (from ci in dsCol.ColumnInfo
                                      where !ci.IsDeviceSerialNumberNull() && !string.IsNullOrEmpty(ci.DeviceSerialNumber.Trim())
                                      && !ci.IsTaggedNull() && !ci.Tagged
                                      group ci by ci.DeviceSerialNumber into dg
                                      select dg);

                // GetTagId numbers the columns within each serial: two columns on one serial and
                // one on the next get 1, 2 and 1. It changes lastDevSerialNum and tagId as it
                // runs, so ToArray is needed to run it exactly once, in group order. A lazily
                // evaluated query would instead continue from the leftover state on each
                // enumeration.
                var columnsMultiplier = (from dg in colwiseColumns
                                        from t in dg
                                        select new
                                        {
                                           ColumnInfo = t,
                                           TagId = GetTagId(t.DeviceSerialNumber, ref lastDevSerialNum, ref tagId),
                                        }).ToArray();

                // Each numbered column is joined with every "columntags" resource row for device
                // "TCC" from source "DataStore" whose capture time matches, either both empty or
                // equal ignoring case. It is also joined with each configured "TCC" module whose
                // serial equals the column's serial. After these filters the ordering keys can
                // differ only in letter case, and orderby is stable, so the column order is kept.
                var mappedColumns = from ci in columnsMultiplier
                                    from r in configData.ResourceInfo
                                    where !r.IsDeviceNameNull() && !r.IsSourceNull()
                                    && ((r.IsCaptureTimeNull() && string.IsNullOrEmpty(captureTime)) || (!r.IsCaptureTimeNull() && string.Equals(captureTime, r.CaptureTime, StringComparison.OrdinalIgnoreCase)))
                                    && !r.IsResourceNameNull() && string.Equals(r.ResourceName, "columntags", StringComparison.OrdinalIgnoreCase)
                                    && string.Equals(r.DeviceName, "TCC", StringComparison.OrdinalIgnoreCase)
                                    && string.Equals(r.Source, "DataStore", StringComparison.OrdinalIgnoreCase)
                                    from kv in this._deviceInfo
                                    where string.Equals(kv.Value.DevName, r.DeviceName ,StringComparison.OrdinalIgnoreCase)
                                    && string.Equals(kv.Value.SerialNumber,ci.ColumnInfo.DeviceSerialNumber,StringComparison.Ordinal)
                                    orderby r.DeviceName, r.ResourceName
                                    select new 
                                    {
                                        Device = kv.Value,
                                        ResourceInfo = r,
                                        ColumnInfo = ci.ColumnInfo,
                                        TagId = ci.TagId,
                                    };

                var orderedColumns = mappedColumns.ToList();
                foreach (var item in orderedColumns)
                {
                    var newInfo = new DataFileParamInfo();
                    newInfo.DeviceId = item.Device.DevID;
                    newInfo.DeviceDisplayName = item.Device.DisplayName ?? item.Device.DevID;
                    newInfo.ResourceId = item.ResourceInfo.ResourceId;
                    newInfo.Unit = item.ResourceInfo.IsUnitNull() ? string.Empty : item.ResourceInfo.Unit;
                    string dispName = item.ResourceInfo.IsDisplayNameNull() || String.IsNullOrEmpty(item.ResourceInfo.DisplayName) ? item.ResourceInfo.ResourceId : item.ResourceInfo.DisplayName;
                    // DisplayName is a format pattern filled with the tag number, which is left
                    // blank for the first tag: "Column{0} ID" gives "Column ID" for tag 1 and
                    // "Column2 ID" for tag 2. A pattern with unpaired braces makes string.Format
                    // throw FormatException.
                    newInfo.DisplayName = (item.TagId == 1) ? string.Format(dispName, string.Empty) : string.Format(dispName, item.TagId.ToString(CultureInfo.InvariantCulture));
                    newInfo.CaptureTime = captureTime;
                    newInfo.ResourceName = item.ResourceInfo.ResourceName;
                    // ResourceId names a column of the ColumnInfo table. When no such column
                    // exists, Value is not set for this entry.
                    var curCol = dsCol.ColumnInfo.Columns[item.ResourceInfo.ResourceId];
                    if (curCol != null)
                    {
                        // A DBNull field is not caught by ??, but its ToString returns an empty
                        // string, so the value is empty in either case.
                        newInfo.Value = (item.ColumnInfo[curCol] ?? string.Empty).ToString();
                    }
                    dataFileInfo.Add(newInfo);
                }

                // Engine entries come first in the returned array, followed by column entries in
                // joined order.
                return dataFileInfo.ToArray();
            }
            catch (Exception e)
            {
                TraceMe.TraceException(3, FileScope, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, FileScope);
            }
        }

        /// <summary>
        /// Returns the tag number for a column: 1 when the serial differs from the one seen in the
        /// previous call, and otherwise one more than the last tag. It updates both ref arguments,
        /// so callers must pass the same variables for every column, in group order.
        /// </summary>
        private static int GetTagId(string curDeviceSerial, ref string lastDeviceSerial, ref int curTagId)
        {
            int tagId = curTagId;
            if (String.Equals(curDeviceSerial, lastDeviceSerial, StringComparison.Ordinal))
            {
                tagId =  ++curTagId;
            }
            else
            {
                tagId = curTagId = 1;
                lastDeviceSerial = curDeviceSerial;
            }
            return tagId;
        }
        /// <summary>
        /// Traces the engine's GetDeviceResourceProperty call and rethrows any failure. ids is
        /// passed by ref, so whatever the engine leaves in it is visible to the caller.
        /// </summary>
        private Array GetDeviceResourceProperty(ITallalorVoyAcqEng acqEngine, string deviceId, string resourceName, ref Array ids)
        {
            const string FileScope = "WorklistEngineCore.TallalorVoyWorklistEngMgr.GetDeviceResourceProperty";
            TraceMe.Entry(3, FileScope);
            Array ret = null;
            try
            {
                ret = acqEngine.GetDeviceResourceProperty(deviceId, resourceName, ref ids);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, FileScope, "Failed to get resource property from acquisition engine." + Environment.NewLine + "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, FileScope);
            }
            return ret;
        }

        /// <summary>
        /// Writes the capture-time parameter values from GetDataFileInfo into the data file through
        /// the sample data manager. Both arguments must be non-empty and the engine must still be
        /// set; otherwise ArgumentException or InvalidOperationException is thrown. An empty or
        /// null result is only traced and is still passed to SaveInstrConfigInfo.
        /// </summary>
        public void SaveDataFileInfo(string dataFilePath, string captureTime)
        {
            const string FileScope = "TallalorVoyWorklistEngMgr.SaveDataFileInfo";
            TraceMe.Entry(1, FileScope);
            try
            {
                if (String.IsNullOrEmpty(dataFilePath))
                {
                    TraceMe.TraceError(1, FileScope, "Data file path is null or empty.");
                    throw new ArgumentException(Resources.ConfigInfo_DataFilePathNullOrEmpty, "dataFilePath");
                }
                if (String.IsNullOrEmpty(captureTime))
                {
                    TraceMe.TraceError(1, FileScope, "Provided capture time is null or empty.");
                    throw new ArgumentException(Resources.ConfigInfo_CaptureTimeNullOrEmpty, "dataFilePath");
                }
                if (AcqEngine == null)
                {
                    TraceMe.TraceError(1, FileScope, "Unable to save data file information. Error : Acquisition engine's instance is null.");

                    throw new InvalidOperationException(Resources.AcqEngineInstanceNotAvailable);
                }

                // May return null when Init found no configured devices, or an array holding only
                // column entries.
                IDataFileParamInfo[] dataFileInfoArr = GetDataFileInfo(captureTime);
                if (dataFileInfoArr == null || dataFileInfoArr.Length < 1)
                {
                    TraceMe.TraceInfo(1, FileScope, "No device config information available to write into data file " + dataFilePath);
                }
                _sampleDataMgr.SaveInstrConfigInfo(dataFilePath, (IDataFileInfo[])dataFileInfoArr);
            }
            catch (Exception ex)
            {
                TraceMe.TraceError(1, FileScope, "Failed to save datafile info values. #Exception: " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, FileScope);
            }
        }
        #endregion

        #region private properties

        /// <summary>
        /// Creates the script manager on first use, sets its driver ID to "WKLMGR", and returns the
        /// same instance on later calls. Both post-analysis methods run their scripts through it.
        /// </summary>
        internal ITallalorScriptManager ScriptMgr
        {
            get
            {
                if (_scriptMgr != null)
                {
                    return _scriptMgr;
                }
                else
                {
                    _scriptMgr = new CTallalorScriptManager();
                    _scriptMgr.SetScriptDriverID("WKLMGR");
                    return _scriptMgr;
                }
            }
        }

        #endregion

        #region IDisposable Members
        /// <summary>
        /// Releases the engine's COM wrapper and clears the field, so a second call does nothing.
        /// The device maps, the cached configuration reader and the script manager are kept.
        /// </summary>
        public void Dispose()
        {
            const string FileScope = "TallalorVoyWorklistEngMgr.Dispose";
            TraceMe.Entry(1, FileScope);
            try
            {
                if (_acqEngine != null)
                {
                    Marshal.ReleaseComObject(_acqEngine);
                    _acqEngine = null;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, FileScope, "Exception:- " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, FileScope);
            }
        }
        #endregion





    }

}
