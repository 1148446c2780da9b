/*
 * Migrates LC module settings, read through an acquisition data access object, into device
 * configuration, method and pretreatment providers. Initialize must run first. It fills the
 * per-family model lists, creates the per-family resource managers and works out the template
 * folder, and every lookup below walks those lists. The methods chain through their inputs.
 * CreateConfigIF returns the provider and the template string that GetResourceInterface,
 * ReadAllResourceItems and ModifyConfigSettings take. The configuration XML from
 * GetModifiedConfigXML is what CreateProcessIF and CreatePretreatIF apply before method or
 * pretreatment values are filled. The two external contacts board flags are state shared across
 * calls: GetConfigDetails sets them and SetCommonMethodSettings reads them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

using System.Runtime.InteropServices;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.ConfigInterfaces;

using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.ResourceInterfaces;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;

using Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties;

using Agilent.LCDrivers.RapidControl.Pump;
using Agilent.LCDrivers.RapidControl.Sampler;
using Agilent.LCDrivers.RapidControl.ColumnComp;
using Agilent.LCDrivers.RapidControl.Dad;
using Agilent.LCDrivers.RapidControl.Valve;
using Agilent.LCDrivers.RapidControl.Vwd;
using Agilent.LCDrivers.RapidControl.ChipCube;


namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    /// <summary>
    /// Holds the instances of all device ID's in LC and 
    /// creates and returns Device ranger interfaces for each device.
    /// </summary>
    class CommonResourceManager
    {
        /// <summary>
        /// Each list holds one device family's entries. IsDeviceType and GetDeviceName match a
        /// module type against an entry's Moduleype exactly and case-sensitively, and
        /// GetDeviceIDFromList matches against DeviceName ignoring case. In every case the first
        /// match in list order wins. The lists are null until Initialize runs, and any lookup
        /// before then throws a NullReferenceException from its foreach.
        /// </summary>
        List<DeviceList> mPumpsList; //List of pumps.
        List<DeviceList> mHighPerSamplersList; //List of High Perfomance Samplers.
        List<DeviceList> mAutoSamplersList; // List of ALS Samplers.
        List<DeviceList> mColumnsList; //List of columns.
        List<DeviceList> mDetectorsList; //List of detectors.    
        List<DeviceList> mVWDList;  //List of VWD
        List<DeviceList> mValvesList; //List of Valves
        List<DeviceList> mChipCubeList; //List of ChipCubes
        /// <summary>
        /// Per-family managers that do the device-specific method mapping in ModifyMethodValues;
        /// all are created in Initialize. The sampler manager also serves GetInjectorProgram and
        /// GetMethodMetaData, and receives the high-performance flag before each method mapping.
        /// </summary>
        SamplerResourceManager mSamplerResMgr; //Sampler resource manager instance.
        PumpResourceManager mPumpResMgr; //Pump resource manager instance.
        ColumnCompResourceManager mColCompResMgr; //Column comp resource manager instance.
        DADResourceManager mDadResMgr; //DAD resource manager instance.
        ValveResourceManager mValveResMgr;//Valve resource manager instance.
        VWDResourceManager mVWDResMgr; //VWD resource manager instance.
        ChipCubeResourceManager mChipCubeResMgr; //ChipCube resource manager instance.
        /// <summary>
        /// Whether the current device supports, and has, an external contacts board.
        /// GetConfigDetails overwrites both from the last configuration resources it read, and
        /// SetCommonMethodSettings migrates the contacts timetable only when both are true. They
        /// must therefore be refreshed for the current device before its method settings are
        /// applied, which ModifyMethodValues does first.
        /// </summary>
        bool m_isExternalBrdSupp = false;
        bool m_isExternalBrdInstalled = false;
        /// <summary>
        /// Embedded template chosen by the last CreateConfigIF call. That method returns this value
        /// through its out parameter whenever no template file can be loaded from the configuration
        /// folder.
        /// </summary>
        string sourceXMLString = string.Empty;
        internal MigrationLogHandler mLogger; //Migration Log Handler
        string strLog = string.Empty;
        /// <summary>
        /// Folder holding the per-device template XML files. It stays empty when the acquisition
        /// home can't be found, and then CreateConfigIF uses only the embedded templates.
        /// </summary>
        string mConfigurationFilesPath = string.Empty;//path of migration template files

        /// <summary>
        /// Constructor
        /// </summary>
        public CommonResourceManager()
        {
            // Tracing is set up before the log handler is fetched; the handler obtained here is
            // released again in Cleanup.
            TraceMe.TR_SET_MODULE("MethodMigrator");
            TraceMe.Entry(3, "CommonResourceManager::CommonResourceManager");
            mLogger = MigrationLogHandler.GetLogHandler();
            TraceMe.Exit(3, "CommonResourceManager::CommonResourceManager");
        }

        /// <summary>
        /// Release resources
        /// </summary>
        internal void Cleanup()
        {
            // Each manager is cleaned up and dropped only if it is present, so a second call, or a
            // call before Initialize, skips it. The VWD and chip cube managers are left as they
            // are.
            if (mSamplerResMgr != null)
            {
                mSamplerResMgr.Cleanup();
                mSamplerResMgr = null;
            }
            if (mPumpResMgr != null)
            {
                mPumpResMgr.Cleanup();
                mPumpResMgr = null;
            }
            if (mColCompResMgr != null)
            {
                mColCompResMgr.Cleanup();
                mColCompResMgr = null;
            }
            if (mDadResMgr != null)
            {
                mDadResMgr.Cleanup();
                mDadResMgr = null;
            }
            if(mValveResMgr != null)
            {
                mValveResMgr.Cleanup();
                mValveResMgr = null;
            }
            // After this the logger field is null, and CreateConfigIF and SetCommonMethodSettings
            // write to it. Cleanup therefore belongs after the last migration call on this
            // instance.
            if (mLogger != null)
                mLogger.ReleaseLogHandler();
            mLogger = null;
        }

        /// <summary>
        /// Initializes the lists for each device type.
        /// </summary>
        internal void Initialize()
        {
            // Builds the model tables, then the managers, then the template path. Any exception is
            // only traced, so a failure part-way leaves the later lists or managers null, and the
            // lookups or dispatches that use them then throw.
            try
            {
                TraceMe.Entry(3, "CommonResourceManager::Initialize");

                mPumpsList = new List<DeviceList>();

                mPumpsList.Add(new DeviceList("BinPump", "G1312A", "154"));
                mPumpsList.Add(new DeviceList("BinPump", "G1312B", "154"));
                mPumpsList.Add(new DeviceList("BinPump", "G1312C", "154"));
                mPumpsList.Add(new DeviceList("BinPump", "G4220A", "154"));
                mPumpsList.Add(new DeviceList("BinPump", "G4220B", "154"));
                mPumpsList.Add(new DeviceList("QuatPump", "G1311A", "153"));
                mPumpsList.Add(new DeviceList("QuatPump", "G1311B", "153"));
                mPumpsList.Add(new DeviceList("QuatPump", "G1311C", "153"));
                mPumpsList.Add(new DeviceList("IsoPump", "G1310A", "152"));
                mPumpsList.Add(new DeviceList("IsoPump", "G1310B", "152"));
                mPumpsList.Add(new DeviceList("LowflowPump", "G2226A", "185"));
                mPumpsList.Add(new DeviceList("LowflowPump", "G1376A", "177"));

                // Auto samplers and high-performance samplers are kept in separate lists.
                // ModifyMethodValues and GetInjectorProgram both pass the sampler manager a flag
                // telling which of the two lists matched, while the create methods treat both
                // kinds alike.
                mAutoSamplersList = new List<DeviceList>();

                mAutoSamplersList.Add(new DeviceList("ALS", "G1313A", "151"));
                mAutoSamplersList.Add(new DeviceList("ALS", "G1329A", "151"));
                mAutoSamplersList.Add(new DeviceList("ALS", "G1329B", "151"));

                mHighPerSamplersList = new List<DeviceList>();

                mHighPerSamplersList.Add(new DeviceList("HiP-ALS", "G1367A", "159"));
                mHighPerSamplersList.Add(new DeviceList("HiP-ALS", "G1367B", "159"));
                mHighPerSamplersList.Add(new DeviceList("HiP-ALS", "G1367C", "159"));
                mHighPerSamplersList.Add(new DeviceList("HiP-ALS", "G1367D", "159"));
                mHighPerSamplersList.Add(new DeviceList("HiP-ALS", "G1367E", "159"));
                mHighPerSamplersList.Add(new DeviceList("HiP-ALS", "G4226A", "159"));
                mHighPerSamplersList.Add(new DeviceList("HiP-ALS", "G4226A", "159"));
                mHighPerSamplersList.Add(new DeviceList("MicroHiP-ALS", "G1377A", "184"));

                mColumnsList = new List<DeviceList>();

                mColumnsList.Add(new DeviceList("TCC", "G1316A", "207"));
                mColumnsList.Add(new DeviceList("TCC", "G1316B", "207"));
                mColumnsList.Add(new DeviceList("TCC", "G1316C", "207"));

                mDetectorsList = new List<DeviceList>();

                mDetectorsList.Add(new DeviceList("DAD", "G1315A", "155"));
                mDetectorsList.Add(new DeviceList("DAD", "G1315B", "155"));
                mDetectorsList.Add(new DeviceList("DAD", "G1315C", "155"));
                mDetectorsList.Add(new DeviceList("DAD", "G1315D", "155"));
                mDetectorsList.Add(new DeviceList("DAD", "G4212A", "155"));
                mDetectorsList.Add(new DeviceList("DAD", "G4212B", "155"));

                mValvesList = new List<DeviceList>();

                mValvesList.Add(new DeviceList("Valve", "G1157A", "197"));
                mValvesList.Add(new DeviceList("Valve", "G1158A", "197"));
                mValvesList.Add(new DeviceList("Valve", "G1158B", "197"));
                mValvesList.Add(new DeviceList("Valve", "G1159A", "197"));
                mValvesList.Add(new DeviceList("Valve", "G1160A", "197"));
                mValvesList.Add(new DeviceList("Valve", "G1162A", "197"));
                mValvesList.Add(new DeviceList("Valve", "G1163A", "197"));
                mValvesList.Add(new DeviceList("Valve", "G1170A", "197"));

                mVWDList = new List<DeviceList>();

                mVWDList.Add(new DeviceList("VWD", "G1314A", "150"));
                mVWDList.Add(new DeviceList("VWD", "G1314B", "150"));
                mVWDList.Add(new DeviceList("VWD", "G1314C", "150"));
                mVWDList.Add(new DeviceList("VWD", "G1314D", "150"));
                mVWDList.Add(new DeviceList("VWD", "G1314E", "150"));
                mVWDList.Add(new DeviceList("VWD", "G1314F", "150"));

                mChipCubeList = new List<DeviceList>();
                mChipCubeList.Add(new DeviceList("ChipCube", "G4240A", "196"));

                // The managers are created only after every list is built. If a list step throws,
                // ModifyMethodValues later calls a null manager, which it catches, and it returns
                // false.
                mSamplerResMgr = new SamplerResourceManager();
                mPumpResMgr = new PumpResourceManager();
                mColCompResMgr = new ColumnCompResourceManager();
                mDadResMgr = new DADResourceManager();
                mValveResMgr = new ValveResourceManager();
                mVWDResMgr = new VWDResourceManager();
                mChipCubeResMgr = new ChipCubeResourceManager();

                // get the configuration path where xml template files are generated
                mConfigurationFilesPath = new TallalorVoySystemHelper().GetAcqHome();
                // Only a non-empty home gets the subfolders appended. Path.Combine then yields
                // <home>\Configuration\Instruments\MethodMigration, and CreateConfigIF appends a
                // per-device file name such as pump.xml to that folder.
                if (!string.IsNullOrEmpty(mConfigurationFilesPath))
                {
                    mConfigurationFilesPath = Path.Combine(mConfigurationFilesPath, @"Configuration\");

                    mConfigurationFilesPath = Path.Combine(mConfigurationFilesPath, @"Instruments\");

                    mConfigurationFilesPath = Path.Combine(mConfigurationFilesPath, @"MethodMigration");
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "CommonResourceManager::Initialize", (Resources.IDS_EXCEPTION + e.Message));
            }
            finally
            {
                TraceMe.Exit(3, "CommonResourceManager::Initialize");
            }
        }

        /// <summary>
        /// Creates the configuration resource interface for particular device and returns the IRCResourcesProvider interface
        /// </summary>
        /// <param name="moduleType">Module name</param>
        /// <returns>Config resource provider instance</returns>
        internal IRCResourcesProvider CreateConfigIF(string moduleType, out string spath, out string msourceXMLString)
        {            
            // Picks the device family for moduleType, creates its configuration provider, applies
            // the provider's defaults and returns it. spath receives the family's device name and
            // msourceXMLString the key-mapping template for that family. An unknown module type
            // returns null with spath empty; any exception is traced and also returns null with
            // spath empty.
            string deviceName = string.Empty;
            IRCConfigIFBase resourceProvider = null;
            XmlDocument SourceXML = new XmlDocument();
            msourceXMLString = string.Empty;
            string xmlFilePath = mConfigurationFilesPath;            
            try
            {
                TraceMe.Entry(3, "CommonResourceManager::CreateConfigIF");
                spath = string.Empty;

                // The branches run in a fixed order. Since the model lists share no module type,
                // at most one family can match, and an empty moduleType matches none of the lists
                // and falls through to the valve branch.
                if (IsDeviceType(mPumpsList, moduleType))
                {
                    // With no template folder the path stays empty, File.Exists below is false,
                    // and the embedded template is returned.
                    if (!string.IsNullOrEmpty(xmlFilePath))
                        xmlFilePath = Path.Combine(xmlFilePath, "pump.xml");
                    sourceXMLString = Resources.Pump;
                   
                    deviceName = GetDeviceName(mPumpsList, moduleType);
                    resourceProvider = new Agilent.LCDrivers.RapidControl.Pump.ConfigIF(moduleType);
                }
                else if (IsAutoSampler(moduleType) || IsHighPerSampler(moduleType)) //sampler
                {
                    if (!string.IsNullOrEmpty(xmlFilePath))
                        xmlFilePath = Path.Combine(xmlFilePath, "sampler.xml");
                    sourceXMLString = Resources.sampler;

                    // Sampler names are looked up among auto samplers first and then among
                    // high-performance samplers, the same order GetMethodMetaData uses.
                    deviceName = GetDeviceName(mAutoSamplersList, moduleType);
                    if (String.IsNullOrEmpty(deviceName))
                    {
                        deviceName = GetDeviceName(mHighPerSamplersList, moduleType);
                    }
                    resourceProvider = new Agilent.LCDrivers.RapidControl.Sampler.ConfigIF(moduleType);

                }
                else if (IsDeviceType(mColumnsList, moduleType)) //column compartment
                {
                    if (!string.IsNullOrEmpty(xmlFilePath))
                        xmlFilePath = Path.Combine(xmlFilePath, "columncomp.xml");
                    sourceXMLString = Resources.ColumnComp;

                    deviceName = GetDeviceName(mColumnsList, moduleType);
                    resourceProvider = new Agilent.LCDrivers.RapidControl.ColumnComp.ConfigIF(moduleType);
                }
                else if (IsDeviceType(mDetectorsList, moduleType)) //DAD
                {
                    if (!string.IsNullOrEmpty(xmlFilePath))
                        xmlFilePath = Path.Combine(xmlFilePath, "dad.xml");
                    sourceXMLString = Resources.DAD;

                    deviceName = GetDeviceName(mDetectorsList, moduleType);
                    resourceProvider = new Agilent.LCDrivers.RapidControl.Dad.ConfigIF(moduleType);
                }
                else if (IsDeviceType(mValvesList, moduleType)||(moduleType == string.Empty)) //Valve Control IF
                {
                    if (!string.IsNullOrEmpty(xmlFilePath))
                        xmlFilePath = Path.Combine(xmlFilePath, "valve.xml");
                    sourceXMLString = Resources.Valve;

                    deviceName = GetDeviceName(mValvesList, moduleType);
                    if (String.IsNullOrEmpty(deviceName))
                    {
                        // An empty module type finds no list entry, so it is given the name
                        // "Valve" for spath and the log line.
                        deviceName = "Valve";
                    }
                    // The valve provider is created without a module type, unlike the other
                    // families.
                    resourceProvider = new Agilent.LCDrivers.RapidControl.Valve.ConfigIF();
                }
                else if (IsDeviceType(mVWDList, moduleType))
                {
                    if (!string.IsNullOrEmpty(xmlFilePath))
                        xmlFilePath = Path.Combine(xmlFilePath, "vwd.xml");
                    sourceXMLString = Resources.VWD;

                    deviceName = GetDeviceName(mVWDList, moduleType);
                    resourceProvider = new Agilent.LCDrivers.RapidControl.Vwd.ConfigIF(moduleType);
                }
                else if (IsDeviceType(mChipCubeList, moduleType)) 
                {
                    if (!string.IsNullOrEmpty(xmlFilePath))
                        xmlFilePath = Path.Combine(xmlFilePath, "chipcube.xml");
                    sourceXMLString = Resources.ChipCube;

                    deviceName = GetDeviceName(mChipCubeList, moduleType);
                    resourceProvider = new Agilent.LCDrivers.RapidControl.ChipCube.ConfigIF(moduleType);
                }

                if (resourceProvider != null)
                {
                    string configXml;
                    // The provider's default configuration is read and written straight back, so
                    // it holds a complete configuration before its resources are read.
                    // ModifyConfigSettings later overwrites single items on top of these defaults.
                    resourceProvider.GetDefaultConfigSettings(out configXml);
                    resourceProvider.SetConfigSettings(configXml);

                    if (!string.IsNullOrEmpty(deviceName))
                    {
                        spath = deviceName;
                    }
                    strLog = String.Format("Migrating method for device : {0} - ({1}) ", deviceName, moduleType);
                    mLogger.WriteLog(strLog);
                    
                    // A template file in the configuration folder takes precedence over the
                    // embedded one. If the file is missing, or it fails to load as XML, the
                    // embedded template is returned instead. InnerXml hands the loaded document
                    // back as a string, which is the form ReadKeyValuesFromXML parses.
                    if (File.Exists(xmlFilePath))
                    {
                        try
                        {
                            SourceXML.Load(xmlFilePath);
                            msourceXMLString = SourceXML.InnerXml;
                        }
                        catch
                        {
                            msourceXMLString = sourceXMLString;
                        }
                    }
                    else
                    {
                        msourceXMLString = sourceXMLString;
                    }
                    
                    // Reading the configuration resources also refreshes the shared external
                    // contacts board flags for this device. If the resource interface comes back
                    // null, GetConfigDetails throws, and the outer catch makes the whole call
                    // return null.
                    IRCResources configResources = GetResourceInterface(resourceProvider as IRCResourcesProvider, Resources.IDS_RES_CONTAINER_ID_CONFIG);

                    GetConfigDetails(configResources);

                    return resourceProvider as IRCResourcesProvider;
                }

                // No branch matched, so the module type is unknown and spath keeps its empty
                // value.
                return null;
            }
            catch (Exception e)
            {
                strLog = String.Format("Exception occured for device {0} - ({1}) ", deviceName, moduleType);
                TraceMe.TracePrint(3, "CommonResourceManager::CreateConfigIF", (strLog + e.Message));
                spath = string.Empty;
                return null;
            }
            finally
            {
                TraceMe.Exit(3, "CommonResourceManager::CreateConfigIF");
            }
        }

        /// <summary>
        /// Creates the method resource interface for particular device and returns the IRCResourcesProvider interface
        /// </summary>
        /// <param name="moduleType">Module name</param>
        /// <returns>Method resource provider instance</returns>
        internal IRCResourcesProvider CreateProcessIF(string moduleType, string configXml)
        {
            // Uses the same family dispatch as CreateConfigIF but builds the method provider. The
            // configuration XML is applied before the default method is read and written back, so
            // the returned provider already holds a full default method for ModifyMethodValues to
            // overwrite. Unknown types return null. Any failure, including a provider that lacks
            // the method interface and fails the cast, is traced and returns null.
            try
            {
                TraceMe.Entry(3, "CommonResourceManager::CreateProcessIF");
                IRCProcessIFBase resourceProvider = null;
                if (IsDeviceType(mPumpsList, moduleType)) //Pump
                {
                    resourceProvider = new Agilent.LCDrivers.RapidControl.Pump.ProcessIF();
                }
                else if (IsAutoSampler(moduleType) || IsHighPerSampler(moduleType)) //sampler
                {
                    resourceProvider = new Agilent.LCDrivers.RapidControl.Sampler.ProcessIF();
                }
                else if (IsDeviceType(mColumnsList, moduleType)) //column compartment
                {
                    resourceProvider = new Agilent.LCDrivers.RapidControl.ColumnComp.ProcessIF();
                }
                else if (IsDeviceType(mDetectorsList, moduleType)) //DAD
                {
                    resourceProvider = new Agilent.LCDrivers.RapidControl.Dad.ProcessIF();
                }
                else if (IsDeviceType(mValvesList, moduleType)||(moduleType == string.Empty)) //Valve Control IF
                {
                    resourceProvider = new Agilent.LCDrivers.RapidControl.Valve.ProcessIF();
                }
                else if (IsDeviceType(mVWDList, moduleType)) //VWD
                {
                    resourceProvider = new Agilent.LCDrivers.RapidControl.Vwd.ProcessIF();
                }
                else if (IsDeviceType(mChipCubeList, moduleType)) //ChipCube
                {
                    resourceProvider = new Agilent.LCDrivers.RapidControl.ChipCube.ProcessIF();
                }

                if (resourceProvider != null)
                {
                    resourceProvider.SetConfigSettings(configXml);

                    string methodXml;
                    ((IRCProcessIFMethod)resourceProvider).GetDefaultMethodSettings(out methodXml);
                    ((IRCProcessIFMethod)resourceProvider).SetMethodSettings(methodXml);

                    return resourceProvider as IRCResourcesProvider;
                }

                return null;
            }
            catch (Exception e)
            {
                strLog = String.Format("Exception occured for device {0}  ", moduleType);
                TraceMe.TracePrint(3, "CommonResourceManager::CreateProcessIF", (strLog + e.Message));
                return null;
            }
            finally
            {
                TraceMe.Exit(3, "CommonResourceManager::CreateProcessIF");
            }
        }
        /// <summary>
        /// Gets the external board details from resource
        /// </summary>
        /// <param name="configResources"></param>
        private void GetConfigDetails(IRCResources configResources)
        {
            // Reads two boolean items from the configuration resources into the shared board
            // flags. An item that comes back null sets its flag to false. Any failure is traced
            // and rethrown, so CreateConfigIF and ModifyMethodValues stop that device instead of
            // going on.
            TraceMe.Entry(3, "CommonResourceManager::GetConfigDetails");
            IRCKeyValue isExternalBrdSupp = null;
            IRCKeyValue isExternalBrdInstalled = null;
            try
            {
                configResources.GetResourceProperty("Capabilities_IsExternalContactsBoardSupported", out isExternalBrdSupp);
                configResources.GetResourceProperty("IsExternalContactsBoardInstalled", out isExternalBrdInstalled);
                if (isExternalBrdSupp != null)
                    m_isExternalBrdSupp = (isExternalBrdSupp as IRCKeyValueBool).Value;
                else
                    m_isExternalBrdSupp = false;

                if (isExternalBrdInstalled != null)                
                    m_isExternalBrdInstalled = (isExternalBrdInstalled as IRCKeyValueBool).Value;                
                else                   
                    m_isExternalBrdInstalled = false;                
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "CommonResourceManager::GetConfigDetails", (Resources.IDS_EXCEPTION + e.Message));
                throw;
            }
            finally
            {
                isExternalBrdSupp = null;
                isExternalBrdInstalled = null;
                TraceMe.Exit(3, "CommonResourceManager::GetConfigDetails");
            }
        }

        /// <summary>
        /// Only auto and high-performance samplers get a pretreatment provider; other module types
        /// end with null. After the configuration XML is applied, the default pretreatment settings
        /// are read and written back. The provider therefore starts from a full default program
        /// before the sampler manager fills it in GetInjectorProgram.
        /// </summary>
        internal IRCResourcesProvider CreatePretreatIF(string moduleType, string configXml)
        {
            try
            {
                TraceMe.Entry(3, "CommonResourceManager::CreatePretreatIF");
                IRCProcessIFPretreat resourceProvider = null;
                if (IsAutoSampler(moduleType) || IsHighPerSampler(moduleType)) //sampler
                {
                    resourceProvider = new Agilent.LCDrivers.RapidControl.Sampler.ProcessIF();
                }

                if (resourceProvider != null)
                {
                    ((IRCProcessIFBase)resourceProvider).SetConfigSettings(configXml);
                }

                string pretreatXml;
                resourceProvider.GetDefaultPretreatSettings(out pretreatXml);
                resourceProvider.SetPretreatSettings(pretreatXml);

                return resourceProvider as IRCResourcesProvider;
            }
            catch (Exception e)
            {
                strLog = "Exception occured: " + e.Message;
                TraceMe.TracePrint(3, "CommonResourceManager::CreatePretreatIF", (strLog + e.Message));
                return null;
            }
            finally
            {
                TraceMe.Exit(3, "CommonResourceManager::CreatePretreatIF");
            }
        } 
        
        /// <summary>
        /// Applies the configuration settings on respective configurationIF.
        /// Reads the key values read from the LC file and the KeyValue mapping for configuration 
        /// from the xml files. Creates instance of ConfigIF based on ModuleType. Using the resource interfaces
        /// writes the readvalue on resource IF data members.
        /// </summary>
        /// <param name="icda">AcqData interface to get key values from AcqData file.</param>
        /// <param name="moduleType">Module name</param>
        /// <param name="configResources">Configuration resource(interface) of the device</param>
        /// <param name="configItemValueMap">the configuration KeyValues</param>
        internal bool ModifyConfigSettings(HpChemIfc.IChemDataAccess icda, string moduleType, IRCResources configResources, Dictionary<string, IRCKeyValue> configItemValueMap, string sourceXMLString)
        {
            // Copies configuration values from the data access object into the items of
            // configItemValueMap, then writes all items to configResources. Each mapping's Value
            // is the path passed to icda.Get, and its Datatype names the key-value interface whose
            // Value property is set by reflection. The method returns true once the items are
            // written. It returns false if a template can't be read, a read fails in a way that
            // isn't skipped, or the final write throws.
            List<KeyValueMapping> ConfigKeyVals = new List<KeyValueMapping>();
            List<KeyValueMapping> CommonKeyValsConfig = new List<KeyValueMapping>();
            bool BResult = false;
            string keyID = string.Empty;
            string keyValue = string.Empty;
            object value = null;

            try
            {
                TraceMe.Entry(3, "CommonResourceManager::ModifyConfigSettings");
                CommonKeyValsConfig = ReadKeyValuesFromXML(Resources.IDS_RES_CONTAINER_ID_CONFIG, Resources.CommonSettings, moduleType);//Read All Common key values
                ConfigKeyVals = ReadKeyValuesFromXML(Resources.IDS_RES_CONTAINER_ID_CONFIG, sourceXMLString, moduleType);//Read all rest of the key values..

                // Common mappings are appended after the device ones. When both templates name the
                // same key, the common value is set last and is the one written. A null list from
                // either read ends in the outer catch and returns false.
                ConfigKeyVals.AddRange(CommonKeyValsConfig); //(merge all" the keyvalues..)

                // The key-value interface types are resolved by name from this assembly. A
                // Datatype name that isn't found gives a null type, and setting the value then
                // throws into the outer catch.
                Assembly asmbly = Assembly.Load("RapidControlIF");
                foreach (KeyValueMapping obj in ConfigKeyVals)
                {
                    BResult = true;
                    keyID = obj.Key;
                    keyValue = obj.Value;
                    try
                    {
                        // A COM error whose message contains the absent-item text skips only this
                        // key. Any other COM error is rethrown here and caught by the outer
                        // handler, which returns false.
                        value = icda.Get(keyValue, "VARIANT", 0);
                    }
                    catch (System.Runtime.InteropServices.COMException COMe)
                    {
                        TraceMe.TracePrint(3, "CommonResourceManager::ModifyConfigSettings", (Resources.IDS_EXCEPTION + COMe.Message));
                        if (COMe.Message.Contains(Resources.IDS_NDR_ABSENT))
                        {
                            strLog = string.Format(Resources.IDS_FAILED_MIGRATEPROPERTY, keyID, "Common");
                            continue;
                        }
                        else
                        {
                            throw;
                        }
                    }

                    Type dynType = asmbly.GetType(obj.Datatype);

                    // A null read for a string item skips the key, so the item keeps its default.
                    // Int items go through Convert.ToInt32, which turns a null read into 0.
                    if (dynType == typeof(IRCKeyValueString))
                    {
                        if (value == null)
                            continue;
                        value = value.ToString();
                    }
                    else if (dynType == typeof(IRCKeyValueInt))
                    {
                        value = Convert.ToInt32(value);
                    }

                    // These four keys arrive as option text rather than booleans. Each becomes
                    // true when the text contains its marker anywhere. For example, a read of "EC
                    // SSV" makes IsExternalContactsBoardInstalled true, while "SSV" makes it
                    // false.
                    switch (keyID)
                    {
                        case "IsExternalContactsBoardInstalled":
                            if (value.ToString().Contains("EC"))
                            {
                                value = true;
                            }
                            else
                                value = false;
                            break;

                        case "IsSolventSelectionValveInstalled":
                            if (value.ToString().Contains("SSV"))
                            {
                                value = true;
                            }
                            else
                                value = false;
                            break;

                        case "ColumnSwitchingValve_IsInstalled":
                            if (value.ToString().Contains("CSV"))
                            {
                                value = true;
                            }
                            else
                                value = false;
                            break;

                        case "IsThermostatInstalled":
                            if (value.ToString().Contains("THM"))
                            {
                                value = true;
                            }
                            else
                                value = false;
                            break;

                        default:
                            break;

                    }

                    try
                    {
                        // Bool items convert last, so the true or false chosen above passes
                        // straight through, and any other value goes through Convert.ToBoolean.
                        if (dynType == typeof(IRCKeyValueBool))
                        {
                            value = Convert.ToBoolean(value);
                        }

                        // Sets the item's Value property through the interface type named in the
                        // mapping. A key the device doesn't have throws KeyNotFoundException. A
                        // type without a settable Value throws a missing-member exception. Both
                        // cases, and a missing field, are traced and skip only this key.
                        dynType.InvokeMember("Value", BindingFlags.SetProperty, null, configItemValueMap[keyID], new object[] { value });

                    }
                    catch (MissingFieldException ex)
                    {
                        TraceMe.TracePrint(3, "CommonResourceManager::ModifyConfigSettings", ( Resources.IDS_EXCEPTION + ex.Message));
                        continue;
                    }
                    catch (System.MissingMethodException Ex)
                    {
                        TraceMe.TracePrint(3, "CommonResourceManager::ModifyConfigSettings", (Resources.IDS_EXCEPTION + Ex.Message));
                        strLog = String.Format("Failed to migrate {0}, as the corresponding property does not exist for current device type.", keyID);
                        continue;
                    }
                    catch (KeyNotFoundException notfoundEx)
                    {
                        TraceMe.TracePrint(3, "CommonResourceManager::ModifyConfigSettings", (Resources.IDS_EXCEPTION + notfoundEx.Message));
                        strLog = String.Format("Failed to migrate {0}, as the corresponding property does not exist for current device type.", keyID);
                        continue;
                    }
                }

                // Every item in the map is written back in a single call, whether it changed or
                // kept its default. An exception from the write falls to the outer catch and
                // returns false.
                WriteResourceItems(configResources, configItemValueMap);
                BResult = true;
            }            
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "CommonResourceManager::ModifyConfigSettings", (Resources.IDS_EXCEPTION + e.Message)); 
                BResult = false;
            }
            finally
            {
                if (icda != null)
                {
                    Marshal.IsComObject(icda);
                    icda = null;
                }
                TraceMe.Exit(3, "CommonResourceManager::ModifyConfigSettings");
            }

            return BResult;
        }

        /// <summary>
        /// Returns the modified configuration xml 
        /// </summary>
        /// <param name="configResourceProvider">Configuration resource provider</param>
        /// <returns>Modified configuration xml</returns>
        internal string GetModifiedConfigXML(IRCResourcesProvider configResourceProvider)
        {
            // Reads the provider's current configuration XML, which includes values written
            // through ModifyConfigSettings. It returns an empty string if the provider lacks the
            // interface or the read fails.
            TraceMe.Entry(3, "CommonResourceManager::GetModifiedConfigXML");
            string modifiedConfigXML = string.Empty;
            try
            {
                ((IRCConfigIFAutoCFGBase)configResourceProvider).GetConfigSettings(out modifiedConfigXML);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "CommonResourceManager::GetModifiedConfigXML", (Resources.IDS_EXCEPTION + e.Message));
            }
            finally
            {
                TraceMe.Exit(3, "CommonResourceManager::GetModifiedConfigXML");
            }
            return modifiedConfigXML;
        }

        /// <summary>
        /// Returns the IRCResources interface based on the resource container ID
        /// </summary>
        /// <param name="resourceProvider">ResourceProvider interface of the device</param>
        /// <param name="resourceContainerId">Resource Container Id</param>
        /// <returns>IRCResources interface</returns>
        internal IRCResources GetResourceInterface(IRCResourcesProvider resourceProvider, string resourceContainerId)
        {
            // Returns null instead of throwing, so each caller has to check the result.
            // CreateConfigIF passes the result straight to GetConfigDetails, and a null there
            // makes CreateConfigIF return null.
            TraceMe.Entry(3, "CommonResourceManager::GetResourceInterface");
            try
            {
                IRCResources resourceInterface;
                resourceProvider.GetResourceInterface(resourceContainerId, out resourceInterface);
                return resourceInterface;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "CommonResourceManager::GetResourceInterface", (Resources.IDS_EXCEPTION + e.Message));
                return null;
            }
            finally
            {
                TraceMe.Exit(3, "CommonResourceManager::GetResourceInterface");
            }
        }

        /// <summary>
        /// Applies the method settings on respective MethodIF classes.
        /// Reads the key values read from the LC file and the KeyValue mapping for Method 
        /// from the xml files. Using the resource interfaces
        /// writes the read value on resource IF data members.
        /// </summary>
        /// <param name="icda">AcqData interface to get key values from AcqData file.</param>
        /// <param name="moduleType">module name(device type)</param>
        /// <param name="configResources">the configuration interface resource</param>        
        /// <param name="methodResources">The method interface resource</param>        
        /// <param name="methodItemValueMap">Method item Key and value Map</param> 
        internal bool ModifyMethodValues(HpChemIfc.IChemDataAccess icda, string moduleType, IRCResources configResources, IRCResources methodResources, Dictionary<string, IRCKeyValue> methodItemValueMap, string sourceXMLString)
        {
            // Applies method values in two passes. The common template goes through
            // SetCommonMethodSettings, then the device template goes through the manager for the
            // module's family. The board flags are refreshed from configResources first, because
            // the common pass decides on the contacts timetable from them. The returned value is
            // the device manager's result; a false common result is only traced, and an exception
            // in either pass returns false.
            TraceMe.Entry(3, "CommonResourceManager::ModifyMethodValues");
            List<KeyValueMapping> methodKeyVals = new List<KeyValueMapping>();
            List<KeyValueMapping> commonKeyVals = new List<KeyValueMapping>();
            bool BResult = false;
            try
            {
                GetConfigDetails(configResources); //get the configuration details
                commonKeyVals = ReadKeyValuesFromXML(Resources.IDS_RES_CONTAINER_ID_METHOD, Resources.CommonSettings, moduleType);//Read All Common key values
                // SetCommonMethodSettings rethrows its failures, so an exception there skips the
                // device pass and lands in the catch below.
                BResult = SetCommonMethodSettings(icda, moduleType, configResources, methodResources, methodItemValueMap, commonKeyVals);

                if (BResult == false)
                    TraceMe.TracePrint(3, "CommonResourceManager::ModifyMethodValues", Resources.IDS_FAILED_COMMONSETTINGS);
                methodKeyVals = ReadKeyValuesFromXML(Resources.IDS_RES_CONTAINER_ID_METHOD, sourceXMLString, moduleType);
                // The family lists share no module type, so this branch order matters only for the
                // empty module type, which reaches the valve manager. If nothing matches, the
                // common pass's result is returned unchanged.
                if (IsDeviceType(mPumpsList, moduleType))
                {
                    BResult = mPumpResMgr.SetMethodSettings(icda, moduleType, configResources, methodResources, methodItemValueMap, methodKeyVals);
                }
                else if (IsAutoSampler(moduleType) || IsHighPerSampler(moduleType))
                {
                    // The sampler manager is told which sampler kind it handles before it maps any
                    // values.
                    mSamplerResMgr.IsHPALS = IsHighPerSampler(moduleType);
                    BResult = mSamplerResMgr.SetMethodSettings(icda, moduleType, configResources, methodResources, methodItemValueMap, methodKeyVals);
                }
                else if (IsDeviceType(mColumnsList, moduleType))
                {
                    BResult = mColCompResMgr.SetMethodSettings(icda, moduleType, configResources, methodResources, methodItemValueMap, methodKeyVals);
                }
                else if (IsDeviceType(mDetectorsList, moduleType))
                {
                    BResult = mDadResMgr.SetMethodSettings(icda, moduleType, configResources, methodResources, methodItemValueMap, methodKeyVals);
                }
                else if (IsDeviceType(mVWDList, moduleType))
                {
                    BResult = mVWDResMgr.SetMethodSettings(icda, moduleType, configResources, methodResources, methodItemValueMap, methodKeyVals);
                }
                else if (IsDeviceType(mValvesList, moduleType)||(moduleType == string.Empty))
                {
                    BResult = mValveResMgr.SetMethodSettings(icda, moduleType, configResources, methodResources, methodItemValueMap, methodKeyVals);
                }
                else if (IsDeviceType(mChipCubeList, moduleType))
                {
                    BResult = mChipCubeResMgr.SetMethodSettings(icda, moduleType, configResources, methodResources, methodItemValueMap, methodKeyVals);
                }

            }
            catch (Exception e)
            {
                BResult = false;
                TraceMe.TracePrint(3, "CommonResourceManager::ModifyMethodValues", (Resources.IDS_EXCEPTION + e.Message));
            }
            finally
            {
                if (icda != null)
                {
                    icda = null;
                }
                TraceMe.Exit(3, "CommonResourceManager::ModifyMethodValues");
            }
            return BResult;
        }

        /// <summary>
        /// Writes common method values from the data access object into the items of
        /// methodItemValueMap, converting numeric mode codes to the names the items take. Items are
        /// changed in place, and nothing is written to methodResources here. A mode key must come
        /// before its time key in the template, because the time key checks the mode already stored
        /// in the map. The method returns true once the loop ends. Any failure outside the per-key
        /// handlers is logged and rethrown, so callers see an exception rather than false.
        /// </summary>
        internal bool SetCommonMethodSettings(HpChemIfc.IChemDataAccess icda, string moduleType, IRCResources configResources, IRCResources methodResources, Dictionary<string, IRCKeyValue> methodItemValueMap, List<KeyValueMapping> KeyVals)
        {
            TraceMe.Entry(3, "CommonResourceManager::SetCommonMethodSettings");
            bool bResult = false;
            string temp = string.Empty;
            string keyID = string.Empty;
            string keyValue = string.Empty;
            object value = null;
            IRCKeyValue Item;

            try
            {
                Assembly asmbly = Assembly.Load("RapidControlIF");

                // When the board is both supported and installed, contact timetable rows are
                // appended to the map's TimeTable collection before the key loop runs. A map
                // without a TimeTable item throws here, and the whole call fails.
                if (m_isExternalBrdSupp && m_isExternalBrdInstalled)
                {
                    keyID = "TimeTable";
                    IRCKeyValueCollection ttValue = methodItemValueMap[keyID] as IRCKeyValueCollection;
                    SetExternalContactsTimeTableEntries(icda, ttValue);

                }

                foreach (KeyValueMapping each in KeyVals)
                {
                    bResult = true;
                    keyID = each.Key;
                    keyValue = each.Value;
                    strLog = string.Format("Migrating {0}", keyID);
                    // TimeTable is filled separately, so a mapping with that key is never read as
                    // a single value.
                    if (keyID != "TimeTable")
                    {
                        try
                        {
                            // A COM error mentioning the absent item skips the key. Any other COM
                            // error is rethrown out of the method.
                            value = icda.Get(keyValue, "VARIANT", 0);
                        }
                        catch (System.Runtime.InteropServices.COMException COMe)
                        {
                            TraceMe.TracePrint(3, "CommonResourceManager::SetCommonMethodSettings", (Resources.IDS_EXCEPTION + COMe.Message));
                            if (COMe.Message.Contains(Resources.IDS_NDR_ABSENT))
                            {
                                strLog = string.Format(Resources.IDS_FAILED_MIGRATEPROPERTY, keyID, "Common");
                                continue;
                            }
                            else
                            {
                                throw;
                            }
                        }

                        // A null read leaves the item untouched. String and int items read the
                        // same path a second time and convert that second result.
                        if (value != null)
                        {
                            Type dynType = asmbly.GetType(each.Datatype);

                            if (dynType == typeof(IRCKeyValueString))
                            {
                                value = icda.Get(keyValue, "VARIANT", 0).ToString();
                            }
                            else if (dynType == typeof(IRCKeyValueInt))
                            {
                                value =  Convert.ToInt32(icda.Get(keyValue, "VARIANT", 0));
                            }
                            //special cases
                            if (bResult == true)
                            {
                                // Mode codes become names: "0" gives NoLimit for the stop time and
                                // Off for the post time, and any other value gives Set. For
                                // example, a stop time mode read as 0 stores NoLimit in
                                // StopTime_Mode, and that stored value is what StopTime_Time
                                // checks next.
                                switch (keyID)
                                {
                                    case "StopTime_Mode":
                                        if ((value.ToString()) == "0")
                                        {
                                            value = "NoLimit";
                                        }
                                        else
                                        {
                                            value = "Set";
                                        }
                                        break;

                                    case "StopTime_Time":
                                        // The stop time is written only when a StopTime_Mode item
                                        // exists in the map and doesn't hold NoLimit. Without the
                                        // mode item, the time is skipped as well.
                                        methodItemValueMap.TryGetValue("StopTime_Mode", out Item);
                                        if (Item != null)
                                        {
                                            temp = (Item as IRCKeyValueString).Value;
                                            if (temp == "NoLimit")
                                            {
                                                bResult = false;
                                            }
                                        }
                                        else
                                        {
                                            bResult = false;
                                        }
                                        break;

                                    case "PostTime_Mode":
                                        if ((value.ToString()) == "0")
                                        {
                                            value = "Off";
                                        }
                                        else
                                        {
                                            value = "Set";
                                        }
                                        break;

                                    case "PostTime_Time":
                                        // Unlike the stop time, a missing PostTime_Mode item
                                        // doesn't stop the post time from being written; only a
                                        // stored Off does.
                                        methodItemValueMap.TryGetValue("PostTime_Mode", out Item);
                                        if (Item != null)
                                        {
                                            temp = (Item as IRCKeyValueString).Value;
                                            if (temp == "Off")
                                            {
                                                bResult = false;
                                            }
                                        }
                                        break;

                                    case "ExternalContacts_Contact":
                                    case "ExternalContacts_Contact2":
                                    case "ExternalContacts_Contact3":
                                    case "ExternalContacts_Contact4":
                                        // Contact codes map "0" to Open and any other value to
                                        // Closed, the same rule the contacts timetable entries
                                        // use.
                                        if ((value.ToString()) == "0")
                                        {
                                            value = "Open";
                                        }
                                        else
                                        {
                                            value = "Closed";
                                        }
                                        break;

                                    default:
                                        break;
                                }
                            }

                            try
                            {
                                dynType.GetProperties(BindingFlags.SetProperty);

                                // A false bResult here marks a skipped time value; it goes back to
                                // true at the next key. Any error while setting the value by
                                // reflection, including a key the device lacks, only skips that
                                // key.
                                if (bResult == true && value != null)
                                {
                                    dynType.InvokeMember("Value", BindingFlags.SetProperty, null, methodItemValueMap[keyID], new object[] { value });
                                }
                            }

                            catch (System.MissingMethodException ex)
                            {
                                TraceMe.TracePrint(3, "CommonResourceManager::SetCommonMethodSettings", (Resources.IDS_EXCEPTION + ex.Message));
                                strLog = String.Format("Failed to migrate {0}, as the corresponding property does not exist for current device type.", keyID);
                                continue;
                            }
                            catch (KeyNotFoundException notfoundEx)
                            {
                                TraceMe.TracePrint(3, "CommonResourceManager::SetCommonMethodSettings", (Resources.IDS_EXCEPTION + notfoundEx.Message));
                                strLog = String.Format("Failed to migrate {0}, as the corresponding property does not exist for current device type.", keyID);
                                continue;
                            }
                            catch
                            {   
                                continue;
                            }
                        }
                    }
                }
                bResult = true;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "CommonResourceManager::SetCommonMethodSettings", (Resources.IDS_EXCEPTION + e.Message));
                bResult = false;

                strLog = Resources.IDS_EXCEPTION + " " + e.Message;
                mLogger.WriteLog(strLog);
                throw;
            }
            finally
            {
                if (icda != null)
                {
                    icda = null;
                }
                TraceMe.Exit(3, "CommonResourceManager::SetCommonMethodSettings");
            }
            return bResult;
        }
        /// <summary>
        /// Returns the modified method xml 
        /// </summary>
        /// <param name="methodResourceProvider">Method resource provider</param>
        /// <returns>Modified method xml</returns>
        internal string GetModifiedMethodXML(IRCResourcesProvider methodResourceProvider)
        {
            // Reads the provider's current method XML, including values written into its items. It
            // returns an empty string if the provider lacks the method interface or the read
            // fails.
            TraceMe.Entry(3, "CommonResourceManager::GetModifiedMethodXML");
            string modifiedMethodXML = string.Empty;
            try
            {
                ((IRCProcessIFMethod)methodResourceProvider).GetMethodSettings(out modifiedMethodXML);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "CommonResourceManager::GetModifiedMethodXML", (Resources.IDS_EXCEPTION + e.Message));
            }
            finally
            {
                TraceMe.Exit(3, "CommonResourceManager::GetModifiedMethodXML");
            }
            return modifiedMethodXML;
        }
        /// <summary>
        /// Reads all resource items
        /// </summary>
        /// <param name="resourceContainer">configuration resource container interface</param>
        /// <returns>key value dictionary of all configuration items</returns>
        internal Dictionary<string, IRCKeyValue> ReadAllResourceItems(IRCResources resourceContainer)
        {
            // Builds a map from item ID to its current key value for every description whose
            // access mode is Sync, which includes hidden setpoints. The values are fetched in one
            // GetResourceProperties call. For example, six descriptions with four Sync ones give a
            // four-entry map. The method returns null if any step fails.
            TraceMe.Entry(3, "CommonResourceManager::ReadAllResourceItems");
            Dictionary<string, IRCKeyValue> configItemValueMap = null;
            try
            {
                IRCKeyIdentification[] resourceDescriptions = ((IRCResourceDescriptions)resourceContainer).GetResourceDescriptions(string.Empty);
                List<string> methodItemNames = new List<string>();

                for (int i = 0; i < resourceDescriptions.Length; i++)
                {
                    // Get all setpoints - including hidden setpoints
                    var syncAccessModeInterface = resourceDescriptions[i] as IRCKeyIdentificationAccessMode;
                    // Descriptions that don't expose an access mode are skipped along with the
                    // non-Sync ones.
                    if ((syncAccessModeInterface != null) && (syncAccessModeInterface.AccessMode == eKeyIdentificationAccessModeTypes.Sync))
                        methodItemNames.Add(resourceDescriptions[i].ID);
                }

                IRCKeyValue[] properties;
                IRCResourceResult[] results;
                // The returned properties are paired with the requested names by index, so the map
                // relies on them coming back in request order.
                resourceContainer.GetResourceProperties(methodItemNames.ToArray(), out properties, out results);

                // create a key value map for the given resource container
                configItemValueMap = new Dictionary<string, IRCKeyValue>(properties.Length);
                for (int i = 0; i < methodItemNames.Count; i++)
                {
                    configItemValueMap[methodItemNames[i]] = properties[i];
                }
                return configItemValueMap;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "CommonResourceManager::ReadAllResourceItems", (Resources.IDS_EXCEPTION + e.Message));
            }
            finally
            {
                TraceMe.Exit(3, "CommonResourceManager::ReadAllResourceItems");
            }
            return configItemValueMap;
        }
        /// <summary>
        /// Applies the configuration settings.
        /// </summary>
        /// <param name="resourceContainer">Configuration resource(interface) of the device</param>
        /// <param name="configItemValueMap">configuration key and values read from the lc file and mapped keys from the xml</param>
        internal void WriteResourceItems(IRCResources resourceContainer, Dictionary<string, IRCKeyValue> configItemValueMap)
        {            
            // Sends every value in the map to the resource container in one SetResourceProperties
            // call. A false result only walks the per-item results. Exceptions are traced and
            // rethrown, so ModifyConfigSettings returns false.
            TraceMe.Entry(3, "CommonResourceManager::WriteResourceItems");
            try
            {
                IRCKeyValue[] properties = configItemValueMap.Values.ToArray<IRCKeyValue>();

                IRCResourceResult[] results;
                bool retVal = resourceContainer.SetResourceProperties(properties, false, out results);
                if (!retVal)
                {
                    foreach (var result in results)
                    {
                        strLog = String.Format(result.ResultString);
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "CommonResourceManager::WriteResourceItems", (Resources.IDS_EXCEPTION + e.Message));
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "CommonResourceManager::WriteResourceItems");
            }
        }

        /// <summary>
        /// Turns each row of the contacts timetable in the data access object into four timetable
        /// entries, one per contact, holding the row's time, the contact name and Open or Closed.
        /// For example, two rows produce eight entries. A CONTACT_2 cell of 0 in a row timed 1.5
        /// gives an entry with Time 1.5, Contact "Contact2" and ContactState "Open". A row count of
        /// zero or less adds nothing, and any failure is traced and rethrown.
        /// </summary>
        internal void SetExternalContactsTimeTableEntries(HpChemIfc.IChemDataAccess icda, IRCKeyValueCollection timeTable)
        {
            
            TraceMe.Entry(3, "CommonResourceManager::SetExternalContactsTimeTableEntries");
            string keyValue = string.Empty;
            Dictionary<string, string> ecTableList = new Dictionary<string, string>();
            
            try
            {
                int numRows = Convert.ToInt32(icda.Get("reg[setpoint].obj[1].ndr[ContactsTimetable].tabhdr[NumberOfRows]", "VARIANT", 0));
                if (numRows > 0)
                {
                    // Keys are the column names used in the cell paths, and values are the contact
                    // names written into entries. Time is added first, so within each row the time
                    // is read before the contact columns that use it.
                    ecTableList.Add("Time", "Time");
                    ecTableList.Add("CONTACT_1", "Contact1");
                    ecTableList.Add("CONTACT_2", "Contact2");
                    ecTableList.Add("CONTACT_3", "Contact3");
                    ecTableList.Add("CONTACT_4", "Contact4");

                    for (int i = 1; i <= numRows; i++)
                    {
                        double t = 0.00;

                        foreach (string key in ecTableList.Keys)
                        {
                            // Cells are addressed inside the path string by a one-based row number
                            // and a column name.
                            keyValue = "reg[setpoint].obj[1].ndr[ContactsTimetable].tabcell[" + i.ToString() + "," + key + "]";
                            object value = icda.Get(keyValue, "VARIANT", 0);
                            string coltype;

                            ecTableList.TryGetValue(key, out coltype);
                            if (key == "Time")
                                t = Convert.ToDouble(value);
                            else
                            {
                                // The new entry is appended before its fields are set, so it stays
                                // in the collection even if its sub-values can't be indexed below.
                                IRCKeyValueCollection ttEntryCollection = (IRCKeyValueCollection)timeTable.AddNewEntry("ExternalContact");
                                Dictionary<string, IRCKeyValue> ttEntries = GetTimeTableElementEntries(ttEntryCollection);
                                if (value.ToString() == "0")
                                    value = "Open";
                                else
                                    value = "Closed";
                                if (ttEntries != null)
                                {
                                    (ttEntries["Time"] as IRCKeyValueDouble).Value = t;
                                    (ttEntries["Contact"] as IRCKeyValueString).Value = coltype;
                                    (ttEntries["ContactState"] as IRCKeyValueString).Value = value.ToString();
                                }
                            }
                        }


                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "CommonResourceManager::SetExternalContactsTimeTableEntries", (Resources.IDS_EXCEPTION + e.Message));
                throw;
            }
           
            finally
            {
                if (icda != null)
                {
                    icda = null;
                }
                TraceMe.Exit(3, "CommonResourceManager::SetExternalContactsTimeTableEntries");
            }

        }

        /// <summary>
        /// Wrapper function to get Time table element entry dction[str, IRCKeyValue]
        /// </summary>
        /// <param name="ttEntryCollection"></param>
        /// <returns></returns>
        internal Dictionary<string, IRCKeyValue> GetTimeTableElementEntries(IRCKeyValueCollection ttEntryCollection)
        {
            // Indexes an entry's sub-values by ID so fields such as Time and Contact can be set by
            // name; if an ID repeats, the last value is kept. Returns null on failure, and
            // SetExternalContactsTimeTableEntries then leaves that entry's fields unset.
            TraceMe.Entry(3, "CommonResourceManager::GetTimeTableElementEntries");
            try
            {
                Dictionary<string, IRCKeyValue> eleItemValueMap = new Dictionary<string, IRCKeyValue>();
                foreach (IRCKeyValue itemValue in ttEntryCollection.Entries)
                {
                    eleItemValueMap[itemValue.ID] = itemValue;
                }
                return eleItemValueMap;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "CommonResourceManager::GetTimeTableElementEntries", (Resources.IDS_EXCEPTION + e.Message));
                return null;
            }
            finally
            {
                TraceMe.Exit(3, "CommonResourceManager::GetTimeTableElementEntries");
            }
        }
        /// <summary>
        /// Returns injector program.
        /// </summary>
        /// <param name="icda">Acqdata interface</param>
        /// <param name="moduleType">module name(device type)</param>
        /// <returns>injector program</returns>
        internal string GetInjectorProgram(HpChemIfc.IChemDataAccess icda, string moduleType,string configXml, IRCResourcesProvider methodResourceProvider)
        {
            
            // For samplers, builds a pretreatment provider from configXml, reads its pretreatment
            // items, and lets the sampler manager fill them from the data access object. It then
            // returns the resulting pretreatment XML. Other module types, a missing pretreatment
            // interface, a false result from the manager, or any exception give an empty string.
            string pretreatXml = string.Empty;
            TraceMe.Entry(3, "CommonResourceManager::SetInjectorProgram");
            try
            {
                if ((IsAutoSampler(moduleType) || (IsHighPerSampler(moduleType))))//sampler
                {
                    
                    methodResourceProvider = CreatePretreatIF(moduleType, configXml);
                    IRCResources resourceInterface = GetResourceInterface(methodResourceProvider, "pretreatment");

                    if (resourceInterface != null)
                    {
                        Dictionary<string, IRCKeyValue> configItemValueMap = ReadAllResourceItems(resourceInterface);
                        
                        if (mSamplerResMgr.GetPretreatmentData(icda, resourceInterface, configItemValueMap, IsHighPerSampler(moduleType)))
                        {
                            ((IRCProcessIFPretreat)methodResourceProvider).GetPretreatSettings(out pretreatXml);
                            
                        }
                    }
                }
                return pretreatXml;
            }
            catch (Exception e)
            {
                 TraceMe.TracePrint(3, "CommonResourceManager::SetInjectorProgram", (Resources.IDS_EXCEPTION + e.Message));
                 return string.Empty;
            }
            finally
            {
                if (icda != null)
                {
                    icda = null;
                }
                TraceMe.Exit(3, "CommonResourceManager::SetInjectorProgram");
            }
        }

        /// <summary>
        /// For samplers only, returns the sampler manager's method metadata and sets spath to the
        /// sampler's device name. Other types return an empty string with spath empty. There is no
        /// catch here, so an exception from the manager reaches the caller.
        /// </summary>
        internal string GetMethodMetaData(HpChemIfc.IChemDataAccess icda, string moduleType, out string spath)
        {
            try
            {                
                string methodMetaData = string.Empty;
                spath = string.Empty;
                // Auto samplers are searched before high-performance samplers, as in
                // CreateConfigIF.
                spath = GetDeviceName(mAutoSamplersList, moduleType);
                if (String.IsNullOrEmpty(spath))
                {
                    spath = GetDeviceName(mHighPerSamplersList, moduleType);
                }
                if (!string.IsNullOrEmpty(spath))
                {
                    methodMetaData = mSamplerResMgr.GetMethodMetaData(icda);
                }

                return methodMetaData;
            }
            finally
            {
                if (icda != null)
                {
                    icda = null;
                }
            }
        }
        
        /// <summary>
        /// Performs operation to check whether the Moduletype is HighPerfomance Sampler or not.
        /// </summary>
        /// <param name="moduleType">Module Name</param>
        /// <returns>True if HighPerfomance Sampler which matches one of HighPerfomance Sampler in list, false otherwise</returns>
        internal bool IsHighPerSampler(string moduleType)
        {
            // Exact, case-sensitive match against the high-performance sampler list; throws if
            // Initialize hasn't built the list.
            return IsDeviceType(mHighPerSamplersList, moduleType);
        }

        /// <summary>
        /// Performs operation to check whether the Moduletype is Auto Sampler or not.
        /// </summary>
        /// <param name="moduleType">Module Name</param>
        /// <returns>True if Is Auto Sampler which matches one of Auto Sampler in list, false otherwise</returns>
        internal bool IsAutoSampler(string moduleType)
        {
            // Exact, case-sensitive match against the auto sampler list; throws if Initialize
            // hasn't built the list.
            return  IsDeviceType(mAutoSamplersList, moduleType);
        }

        /// <summary>
        /// get the device id of a device from DeviceListCollection
        /// </summary>
        /// <param name="devName">Device Name</param>
        /// <returns>The deviceId is found, else empty string.</returns>
        internal string GetDeviceID(string devName)
        {
            // Searches the pumps, auto samplers, high-performance samplers, columns, detectors,
            // valves and VWDs in that order. It returns the first ID whose device name matches,
            // ignoring case, or an empty string when none does. Where one name appears on entries
            // with different IDs, the earlier entry in its list decides.
            string deviceID = string.Empty;
            deviceID = GetDeviceIDFromList(mPumpsList, devName);
            
            if (deviceID == string.Empty)
            {
                deviceID = GetDeviceIDFromList(mAutoSamplersList, devName);
            }
            if (deviceID == string.Empty)
            {
                deviceID = GetDeviceIDFromList(mHighPerSamplersList, devName);
            }
            if (deviceID == string.Empty)
            {
                deviceID = GetDeviceIDFromList(mColumnsList, devName);
            }
            if (deviceID == string.Empty)
            {
                deviceID = GetDeviceIDFromList(mDetectorsList, devName);
            }
            if (deviceID == string.Empty)
            {
                deviceID = GetDeviceIDFromList(mValvesList, devName);
            }
            if (deviceID == string.Empty)
            {
                deviceID = GetDeviceIDFromList(mVWDList, devName);
            }
            return deviceID;
        }

        /// <summary>
        /// Gets the key and values for each module type from xml and stores in a list.
        /// </summary>
        /// <param name="strPart">Method if or Config if</param>
        /// <returns>list of key and values</returns>
        private List<KeyValueMapping> ReadKeyValuesFromXML(string strPart, string xmlString, string moduleType)
        {
            // Parses the template string and turns each node matched by the configuration or
            // method XPath into a mapping. The node's first three child nodes give the key, the
            // data path and the datatype name. TimeTable nodes are left out. Any failure returns
            // null: malformed XML, a node with fewer than three children, or a container ID
            // matching neither case, which leaves the query empty.
            TraceMe.Entry(3, "CommonResourceManager::ReadKeyValuesFromXML");
            List<KeyValueMapping> keyValList = new List<KeyValueMapping>();
            IEnumerator enumerator;
            XmlNode node;
            XmlDocument xmlDoc = null;
            string modelspecificvalue = string.Empty;
            string strQuery = string.Empty;
            
            try
            {
                if (strPart == Resources.IDS_RES_CONTAINER_ID_CONFIG)
                {
                    strQuery = Resources.IDS_CONFIGIF_XPATH;
                }
                else if (strPart == Resources.IDS_RES_CONTAINER_ID_METHOD)
                {
                    strQuery = Resources.IDS_PROCESSIF_XPATH;
                }

                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlString);
                XmlNodeList nodelist = xmlDoc.SelectNodes(strQuery);

                enumerator = nodelist.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    node = enumerator.Current as XmlNode;
                    // TimeTable is handled by the timetable code, so it never becomes a scalar
                    // mapping.
                    if (node.ChildNodes[0].InnerText.Trim() != "TimeTable")
                    {
                        KeyValueMapping keyVal = new KeyValueMapping();
                        keyVal.Key = node.ChildNodes[0].InnerText.Trim();
                        keyVal.Value = node.ChildNodes[1].InnerText.Trim();
                        keyVal.Datatype = node.ChildNodes[2].InnerText.Trim();

                        //If value is dependent on modeltype then go for Modelspecific node
                        if (string.Compare(keyVal.Value, ("MODELSPECIFIC")) == 0)
                        {
                            // A path of MODELSPECIFIC is replaced by the entry for this module
                            // type. If none is found, the mapping keeps the literal MODELSPECIFIC
                            // as its path.
                            bool bModelSpecificValue = GetModelSpecificValue(xmlDoc, keyVal.Key, moduleType, out modelspecificvalue);
                            if (bModelSpecificValue == true && !string.IsNullOrEmpty(modelspecificvalue))
                            {
                                keyVal.Value = modelspecificvalue;
                            }
                        }

                        keyValList.Add(keyVal);
                    }
                }

                return keyValList;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "CommonResourceManager::ReadKeyValuesFromXML", (Resources.IDS_EXCEPTION + e.Message));
                return null;
            }
            finally
            {
                enumerator = null;
                node = null;
                xmlDoc = null;

                TraceMe.Exit(3, "CommonResourceManager::ReadKeyValuesFromXML");
            }
        }

        /// <summary>
        /// This method gets the corresponding modelspecific value matching the modeltype.
        /// </summary>
        /// <param name="xmlDoc">Xml document</param>
        /// <param name="key">Key for which modelspecific value is needed</param>
        /// <param name="moduleType">ModelType</param>
        /// <param name="modelspecificvalue">Modelspecific value</param>
        /// <returns>true if sucess else false</returns>
        private bool GetModelSpecificValue(XmlDocument xmlDoc, string key, string moduleType, out string modelspecificvalue)
        {
            // Looks through //ProcessIF/ModelSpecific/Mapping nodes for a Key equal to key,
            // ignoring case. Under a matching node, it looks for a child element named after the
            // module type, dropping the last character until one exists. For example, with
            // moduleType G1367E and only a G1367 child, it tries G1367E and then G1367, and
            // returns that child's text. The query is the same for configuration and method reads.
            // It returns true even when nothing matches, with an empty value; only an exception
            // returns false.
            bool retValue = true;
            string instModel = moduleType;
            modelspecificvalue = string.Empty;
            try
            {
                if (xmlDoc != null || !string.IsNullOrEmpty(moduleType))
                {
                    string modelspecificquery = "//ProcessIF/ModelSpecific/Mapping";
                    XmlNodeList nodelist = xmlDoc.SelectNodes(modelspecificquery);
                    IEnumerator enumerator = nodelist.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        XmlNode node = enumerator.Current as XmlNode;
                        XmlNode keyNode = node.SelectSingleNode("Key");
                        if (keyNode != null)
                        {
                            if (string.Compare(key, keyNode.InnerText, true) == 0)
                            {
                                // The shortening stops at the first existing child or when the
                                // name runs out. Later Mapping nodes with the same Key are still
                                // visited and can overwrite the value.
                                while (!string.IsNullOrEmpty(instModel))
                                {
                                    XmlNode valueNode = node.SelectSingleNode(instModel);
                                    if (valueNode != null)
                                    {
                                        modelspecificvalue = valueNode.InnerText;
                                        break;
                                    }
                                    else
                                    {
                                        instModel = instModel.Substring(0, instModel.Length - 1);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    retValue = false;
                }

            }
            catch
            {
                retValue = false;
            }
            return retValue;
        }

        /// <summary>
        /// Gets the device name for particular device ID
        /// </summary>
        /// <param name="mDevList">List of devices</param>
        /// <param name="moduleType">Device Id</param>
        /// <returns>Device name</returns>
        private string GetDeviceName(List<DeviceList> mDevList, string moduleType)
        {
            // Returns the first entry whose module type equals moduleType exactly, or an empty
            // string if none does. CreateConfigIF and GetMethodMetaData use that empty result to
            // try another list or a fixed name.
            string deviceName = string.Empty;
            foreach (DeviceList device in mDevList)
            {
                if (device.Moduleype == moduleType)
                {
                    deviceName = device.DeviceName;
                    break;
                }
            }
            return deviceName;
        }

        /// <summary>
        /// Performs operation to check whether the passed module is of particular type or not.
        /// </summary>
        /// <param name="devList">List of devices of a particular type</param>
        /// <param name="moduleType">Module Name</param>
        /// <returns>True if the Module Type matches one of the device of particular device type</returns>
        private bool IsDeviceType(List<DeviceList> devList, string moduleType)
        {
            // Exact, case-sensitive comparison that stops at the first hit. A null list throws,
            // and the catch passes the exception on unchanged.
            bool matchFound = false;
            try
            {
                foreach (DeviceList device in devList)
                {
                    if (device.Moduleype == moduleType)
                    {
                        matchFound = true;
                        break;
                    }
                }
            }
            catch
            {
                throw;
            }
            return matchFound;
        }

        /// <summary>
        /// Get the device id for particular device.
        /// </summary>
        /// <param name="mDevList">List of mDeviceList corresponding to devname</param>
        /// <param name="devName">Actual Device Name</param>
        /// <returns>device Id if device found, else empty string</returns>
        private string GetDeviceIDFromList(List<DeviceList> mDevList, string devName)
        {
            // Compares names case-insensitively through ToLower. A null devName or a null entry
            // name throws.
            string deviceID = string.Empty;
            foreach (DeviceList device in mDevList)
            {
                if (device.DeviceName.ToLower() == devName.ToLower())
                {
                    deviceID = device.DeviceID;
                    break;
                }
            }
            return deviceID;
        }

    }
}
