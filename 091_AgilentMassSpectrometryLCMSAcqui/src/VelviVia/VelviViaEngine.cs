using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.UI.AutoConfigInterfaces;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.MassSpectrometry.LCMSAcquisition.VelviVia.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.VelviVia
{
    /// <summary>
    /// Provide engines to perform device auto-configuration.
    /// </summary>
    public class VelviViaEngine : IVelviVia, IDisposable
    {
        #region member fields

        private const string IPADDRESS_CONNECTION_TYPE = "IPAddress";

        private bool m_needToDoDefaultDeviceOrdering = true;
        private SortedList<string, string> m_RCDeviceIDList = new SortedList<string, string>();
        private SortedList<string, object> m_configObjList = new SortedList<string, object>();
        private List<IVoyModule> m_claimedSavedModules = new List<IVoyModule>();

        private IVoyModule[] m_copyOfConfiguredModule = null;

        private bool m_disposed = false;

        #endregion

        #region construction & de-construction

        public VelviViaEngine()
        {
            TraceMe.TR_SET_MODULE("DeviceConnection");
        }


        /// <summary>
        /// Set the previously saved Configured Modules before are updated after an auto-configuration process is done.
        /// </summary>
        /// <param name="configuredModules">Previously saved configured modules</param>
        public void SetPreviousConfiguredModules(ref IVoyModule[] configuredModules)
        {
            const string methodSig = "VelviViaEngine.SetPreviousConfiguredModules";
            TraceMe.Entry(TraceModule.DeviceConnection, methodSig);
            try
            {
                if (configuredModules != null)
                {
                    //create a copy of configuredModules
                    m_copyOfConfiguredModule = new VoyModule[configuredModules.Length];
                    // Copies the array, not the modules. The new VoyModule is thrown away at once
                    // and each slot holds the caller's module object, so changes made to saved
                    // modules during discovery reach the caller's objects. A null argument leaves
                    // any earlier snapshot in place.
                    for (int i = 0; i < configuredModules.Length; i++)
                    {
                        IVoyModule module = new VoyModule();
                        module = configuredModules[i];
                        m_copyOfConfiguredModule[i] = module;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceModule.UserInterface, methodSig, ex);
                throw; //report to the caller
            }
            finally
            {
                TraceMe.Exit(TraceModule.UserInterface, methodSig);
            }
        }


        /// <summary>
        /// Returns the flag indicating if defaulted device ordering is needed.  Only 
        /// applicable to RapidControl devices (for now).
        /// </summary>
        /// <returns></returns>
        public bool RequireDefaultDeviceOrdering()
        {
            TraceMe.TraceInfo(TraceModule.DeviceConnection, "VelviViaEngine.RequireDefaultDeviceOrdering",
                "NeedToDoDefaultDeviceOrdering=" + NeedToDoDefaultDeviceOrdering.ToString());
            return NeedToDoDefaultDeviceOrdering;
        }

        /// <summary>
        /// Performs a device auto-configuration check, and auto-configuration update.  The device specified
        /// with the given IP address parameter indicates a selected device will be included when the device
        /// auto-configuration is performed.
        /// </summary>
        /// <param name="instrConfigRW">Reference to instrument configuration object</param>
        /// <param name="currentCluster">Reference to cluster type object</param>
        /// <param name="IPAddress">IP address of device</param>
        /// <returns></returns>
        public bool RCDiscoverDevice(ref IFensaVanRW instrConfigRW, IVoyModuleType currentCluster, string IPAddress)
        {
            const string methodSig = "VelviViaEngine.RCDiscoverDevice";
            TraceMe.Entry(TraceModule.DeviceConnection, methodSig);
            try
            {
                m_RCDeviceIDList.Clear();
                m_claimedSavedModules.Clear();

                //get config interface assembly name
                IVoyRCModuleType moduletType = currentCluster as IVoyRCModuleType;
                if (moduletType == null)
                {
                    throw new System.Exception(Resources.FAIL_GET_RC_MODULE_TYPE);
                }

                //get UI autoconfig object
                IRCUIAutoConfig autoConfigObj = null;
                try
                {
                    // Driver assemblies are loaded from this assembly's own folder, not the
                    // working directory.
                    string assemblyDir = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
                    ObjectHandle handle = Activator.CreateInstanceFrom(Path.Combine(assemblyDir, moduletType.ConfigUIAsm), moduletType.ConfigUIObj);
                    autoConfigObj = (IRCUIAutoConfig)handle.Unwrap();
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(TraceModule.DeviceConnection, methodSig, ex);
                    throw; //report to caller
                }

                //set connection info
                IRCConnectionInfo connectionInfo = null;
                // The cast above throws on a wrong type, so a null here would mean Unwrap returned
                // null.
                if (autoConfigObj != null)
                {
                    autoConfigObj.GetConnectionInfo(out connectionInfo);
                    // The discovery connection always uses the IP address type with the address
                    // supplied by the caller.
                    connectionInfo.Type = IPADDRESS_CONNECTION_TYPE;
                    connectionInfo.Address = IPAddress;
                }

                //get silent auto-config object for auto-configure process
                IRCAutoConfigControlIF silentAutoConfigObj = null;
                try
                {
                    string assemblyDir = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
                    ObjectHandle handle = Activator.CreateInstanceFrom(Path.Combine(assemblyDir, "Agilent.LCDrivers.RapidControl.AutoConfiguration.dll"),
                        "Agilent.LCDrivers.RapidControl.AutoConfiguration.AutoConfigurationIF");
                    silentAutoConfigObj = (IRCAutoConfigControlIF)handle.Unwrap();
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(TraceModule.DeviceConnection, methodSig, ex);
                    throw; //report to caller
                }

                //Perform auto-configuration
                if (silentAutoConfigObj != null)
                {
                    //remove devices in all IOI cluster path
                    RemoveOtherClusterDevices(ref instrConfigRW, currentCluster);

                    //perform device auto-configuration
                    string[] autoConfigIDs = null;
                    string[] autoConfigInfos = null;
                    try
                    {
                        SilentAutoConfig(silentAutoConfigObj, connectionInfo, out autoConfigIDs, out autoConfigInfos);
                    }
                    catch (System.Exception)
                    {
                        //No device is found, removed all methodDevices
                        instrConfigRW.RemoveAllConfiguredModules();
                        instrConfigRW.SaveInstrConfig(ConfigHelper.GetDefaultInstrConfigXml());
                        throw;
                    }

                    //merge discovered device with saved config
                    int deviceCount = autoConfigIDs.Length;
                    // One flag per discovered device; true means a saved device has already
                    // claimed it. A new bool array already starts false, so the loop below only
                    // repeats that.
                    bool[] discoveredDevices = new bool[deviceCount];
                    for (int deviceIndex = 0; deviceIndex < deviceCount; deviceIndex++)
                    {
                        discoveredDevices[deviceIndex] = false;
                    }

                    //Now start updating the IOI device details

                    int noOfConfiguredMods = 0;
                    if (m_copyOfConfiguredModule != null)
                    {
                        noOfConfiguredMods = m_copyOfConfiguredModule.Length;
                    }

                    //initialize device name display
                    for (int savedDeviceIndex = 0; savedDeviceIndex < noOfConfiguredMods; savedDeviceIndex++)
                    {
                        if (m_copyOfConfiguredModule[savedDeviceIndex].isRCDevice)
                        {
                            //if this saved device is a RC device
                            string savedDeviceName = m_copyOfConfiguredModule[savedDeviceIndex].DevName;
                            for (int discoveredDeviceIndex = 0; discoveredDeviceIndex < deviceCount; discoveredDeviceIndex++)
                            {
                                //Find if there's any discovered device
                                //has the same name as saved device
                                IVoyRCModuleType discoveredDeviceModuleType = null;
                                GetModuleTypeFromAutoConfigIDs(ref instrConfigRW, autoConfigIDs[discoveredDeviceIndex], out discoveredDeviceModuleType);
                                // An ID with no matching RC module type stops the whole merge,
                                // even if it would not have matched this saved device.
                                if (discoveredDeviceModuleType == null)
                                {
                                    string msg = string.Format(Resources.IDS_NOT_SUPPORTED_DEVICE, autoConfigIDs[discoveredDeviceIndex]);
                                    ITallalorVoyUserMessage message = new TallalorVoyUserMessage(UserMessageType.Error, msg);
                                    TallalorVoyException ex = new TallalorVoyException(message);
                                    throw ex;
                                }

                                if (discoveredDeviceModuleType.Name.Equals(savedDeviceName)
                                    && !discoveredDevices[discoveredDeviceIndex])
                                {
                                    AddToConfiguredModule(ref instrConfigRW, discoveredDeviceIndex, ref autoConfigInfos[discoveredDeviceIndex], discoveredDeviceModuleType, currentCluster.Name);

                                    //mark this discovered device has processed
                                    discoveredDevices[discoveredDeviceIndex] = true;

                                    //indicate that defaulted device ordering (if needed) has been done
                                    m_needToDoDefaultDeviceOrdering = false;

                                    //break from discovered device loop, look for next saved device
                                    break;
                                }
                            }
                        }
                    }

                    //go through discovered device which doesnt exist in saved config
                    for (int discoveredDeviceIndex = 0; discoveredDeviceIndex < deviceCount; discoveredDeviceIndex++)
                    {
                        if (discoveredDevices[discoveredDeviceIndex] == false)
                        {
                            IVoyRCModuleType deviceModuleType = null;
                            GetModuleTypeFromAutoConfigIDs(ref instrConfigRW, autoConfigIDs[discoveredDeviceIndex], out deviceModuleType);
                            if (deviceModuleType == null)
                            {
                                TraceMe.TraceError(TraceModule.DeviceConnection, methodSig, "Unsupported device detected - AutoconfigID {0}.", autoConfigIDs[discoveredDeviceIndex]);
                                string msg = string.Format(Resources.IDS_NOT_SUPPORTED_DEVICE, autoConfigIDs[discoveredDeviceIndex]);
                                ITallalorVoyUserMessage message = new TallalorVoyUserMessage(UserMessageType.Error, msg);
                                TallalorVoyException ex = new TallalorVoyException(message);
                                throw ex;
                            }

                            AddToConfiguredModule(ref instrConfigRW, discoveredDeviceIndex, ref autoConfigInfos[discoveredDeviceIndex], deviceModuleType, currentCluster.Name);
                        }
                    }

                    //the discovered devices do not exists in the current module config anymore
                    RemoveNotExistingDeviceInCluster(ref instrConfigRW, autoConfigIDs, currentCluster.Name);

                    //Now checking that no two or more device in the cluster has identical ordinal number
                    //This occur when user uses template file to restore, or discovered device is added
                    //into a cluster with pre-populated devices with identical ordinal number.
                    IVoyModule[] configureModules = instrConfigRW.GetConfiguredModule();

                    //get a list of devices name with identical ordinal number
                    //return total count of 0 if there's no two device with identical ordinal number
                    List<string> devicesDevWithIdenticalOrdinal = (from d in configureModules
                                                                   group d by d.DevName into g
                                                                   where g.Count() > 1
                                                                   from module in g
                                                                   group module by module.OrdinalNumber into dg
                                                                   where dg.Count() > 1
                                                                   from module in dg
                                                                   select module.DevName).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                    if (devicesDevWithIdenticalOrdinal.Count > 0)
                    {
                        TraceMe.TraceError(TraceModule.DeviceConnection, methodSig, "Modules with identical ordinal numbers are found. DeviceName Count: {0}.", devicesDevWithIdenticalOrdinal.Count.ToString(CultureInfo.InvariantCulture));

                        foreach (string devName in devicesDevWithIdenticalOrdinal)
                        {
                            TraceMe.TraceError(TraceModule.DeviceConnection, methodSig, "DeviceName '{0}': Modules with identical ordinal numbers are found.", devName);

                            int ordinal = 0;
                            string deviceDisplayName = string.Empty;
                            // Renumbers every module of that type from 1, in ascending ordinal
                            // order. Pump {1,1,2} becomes {1,2,3}. OrderBy is stable, so modules
                            // that tie keep their array order. The counter is captured and
                            // increments as the query is enumerated, so it must be enumerated only
                            // once.
                            foreach (var modRedo in configureModules.Where(m => string.Equals(m.DevName, devName, StringComparison.OrdinalIgnoreCase))
                                                                    .OrderBy(m => m.OrdinalNumber)
                                                                    .Select(m => new { Module = m, Ordinal = ++ordinal }))
                            {
                                TraceMe.TraceWarning(TraceModule.DeviceConnection, methodSig, "DeviceID '{0}': Correcting ordinal number, device re-ordering may be needed. Old ordinal number:{1}, new ordinal number: {2}.", modRedo.Module.DevID,
                                    modRedo.Module.OrdinalNumber.ToString(CultureInfo.InvariantCulture), modRedo.Ordinal.ToString(CultureInfo.InvariantCulture));
                                modRedo.Module.OrdinalNumber = modRedo.Ordinal;
                            }
                        }
                    }

                    //Adjust the display name
                    AdjustTheDisplayName(ref instrConfigRW);
                }
                return true;
            }
            catch (TallalorVoyException ex)
            {
                TraceMe.TraceException(TraceModule.DeviceConnection, methodSig, ex);
                throw; //report to caller
            }
            catch (Exception ex)
            {
                string error = Resources.AUTO_CONFIG_EXCEPTION + ex.Message;
                TraceMe.TraceException(TraceModule.DeviceConnection, methodSig, ex);
                throw new System.Exception(error); //report to caller as general exception
            }
            finally
            {
                TraceMe.Exit(TraceModule.DeviceConnection, methodSig);
            }

        }

        /// <summary>
        /// Retrieve the RC config interface and update it with the input resource.
        /// Then get the DisplayName property and set it to module.
        /// </summary>
        /// <param name="module"></param>
        public void UpdateDisplayNameFromConfigXML(ref IVoyModule module)
        {
            const string methodSig = "VelviViaEngine.UpdateDisplayNameFromConfigXML";
            TraceMe.Entry(TraceModule.DeviceConnection, methodSig);
            try
            {
                // Retrieve the RC config interface and update
                // it with the input resource. Then get the DisplayName
                // property and set it to module
                object configObjIF = m_configObjList[module.DevID];
                IRCResources res = null;
                // Set the configs from config XML
                IRCConfigIFBase configObjBase = configObjIF as IRCConfigIFBase;
                // Loads the module XML so that DisplayName is read from this module's settings and
                // not from stale state in the shared object.
                configObjBase.SetConfigSettings(module.ConfigXML);

                // Get the display name
                IRCResourcesProvider resProvider = configObjBase as IRCResourcesProvider;
                if (resProvider != null)
                {
                    resProvider.GetResourceInterface("config", out res);
                    if(res != null)
                    {
                        IRCKeyValue displayName = null;
                        res.GetResourceProperty("DisplayName", out displayName);
                        IRCKeyValueString value = displayName as IRCKeyValueString;
                        if(value != null)
                        {                            
                            module.DisplayName = string.Format("{0}", value.Value);
                        }                        
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceModule.DeviceConnection, methodSig, ex);
                throw; //report to caller
            }
            finally
            {
                TraceMe.Exit(TraceModule.DeviceConnection, methodSig);
            }
        }

        /// <summary>
        /// Retrieve the RC config interface and update it with the input resource.
        /// Then get the DisplayName, SerialNumber and ModuleType properties 
        /// and set it to module
        /// </summary>
        /// <param name="module"></param>
        public void UpdateConfigItemsFromConfigXML(ref IVoyModule module)
        {
            const string methodSig = "VelviViaEngine.UpdateDisplayNameFromConfigXML";
            TraceMe.Entry(TraceModule.DeviceConnection, methodSig);
            try
            {
                // Retrieve the RC config interface and update
                // it with the input resource. Then get the: 
                //the DisplayName, SerialNumber and ModuleType
                // Set it to module
                object configObjIF = m_configObjList[module.DevID];
                IRCResources res = null;
                // Set the configs from config XML
                IRCConfigIFBase configObjBase = configObjIF as IRCConfigIFBase;
                configObjBase.SetConfigSettings(module.ConfigXML);

                // get the display name
                IRCResourcesProvider resProvider = configObjBase as IRCResourcesProvider;
                if (resProvider != null)
                {
                    resProvider.GetResourceInterface("config", out res);
                    if (res != null)
                    {
                        IRCKeyValue displayName = null;
                        res.GetResourceProperty("DisplayName", out displayName);
                        IRCKeyValueString value = displayName as IRCKeyValueString;
                        if (value != null)
                        {
                            module.DisplayName = string.Format("{0}", value.Value);
                        }
                    }

                    // Get the SerialNumber and set it in module
                    resProvider.GetResourceInterface("config", out res);
                    if (res != null)
                    {
                        IRCKeyValue serialNumberKV = null;
                        res.GetResourceProperty("SerialNumber", out serialNumberKV);
                        IRCKeyValueString valueKV = serialNumberKV as IRCKeyValueString;
                        if (valueKV != null)
                        {
                            module.SerialNumber = string.Format("{0}", valueKV.Value);
                        }
                    }

                    // Get the ModuleType and set it in module
                    resProvider.GetResourceInterface("config", out res);
                    if (res != null)
                    {
                        IRCKeyValue ModuleTypeKV = null;
                        res.GetResourceProperty("ModuleType", out ModuleTypeKV);
                        IRCKeyValueString valueKV = ModuleTypeKV as IRCKeyValueString;
                        if (valueKV != null)
                        {
                            module.ModelNumber = string.Format("{0}", valueKV.Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceModule.DeviceConnection, methodSig, ex);
                throw; //report to caller
            }
            finally
            {
                TraceMe.Exit(TraceModule.DeviceConnection, methodSig);
            }
        }
        #endregion

        #region member properties

        /// <summary>
        /// Get the flag indicating if defaulted IOI device ordering is needed
        /// </summary>
        public bool NeedToDoDefaultDeviceOrdering
        {
            get
            {
                TraceMe.TraceInfo(TraceModule.DeviceConnection, "VelviViaEngine.get_NeedToDoDefaultDeviceOrdering",
                    "NeedToDoDefaultDeviceOrdering=" + m_needToDoDefaultDeviceOrdering.ToString());
                return m_needToDoDefaultDeviceOrdering;
            }
        }

        #endregion

        #region member methods

        /// <summary>
        /// The devices in save config does not exist anymore, remove them
        /// </summary>
        /// <param name="instrConfigRW"></param>
        /// <param name="autoConfigIDs"></param>
        /// <param name="clusterParentID"></param>
        public void RemoveNotExistingDeviceInCluster(ref IFensaVanRW instrConfigRW, string[] autoConfigIDs, string clusterParentID)
        {
            const string methodSig = "VelviViaEngine.RemoveNotExistingDeviceInCluster";
            TraceMe.Entry(TraceModule.DeviceConnection, methodSig);
            try
            {
                IVoyModule[] modules = instrConfigRW.GetConfiguredModule();
                // Iterates a snapshot taken before removal, so removing modules from the
                // configuration does not skip any of them.
                for (int i = 0; i < modules.Count(); i++)
                {
                    if (modules[i].ClusterParentID.Equals(clusterParentID))
                    {
                        string savedDevName = modules[i].DevName;
                        bool IsDeviceMatch = false;
                        for (int j = 0; j < (autoConfigIDs.Count()); j++)
                        {
                            IVoyRCModuleType discoveredDeviceModuleType = null;
                            GetModuleTypeFromAutoConfigIDs(ref instrConfigRW, autoConfigIDs[j], out discoveredDeviceModuleType);
                            if (discoveredDeviceModuleType == null)
                            {
                                string msg = string.Format(Resources.IDS_NOT_SUPPORTED_DEVICE, autoConfigIDs[j]);
                                ITallalorVoyUserMessage message = new TallalorVoyUserMessage(UserMessageType.Error, msg);
                                TallalorVoyException ex = new TallalorVoyException(message);
                                throw ex;
                            }
                            if (discoveredDeviceModuleType.Name.Equals(savedDevName))
                            {
                                IsDeviceMatch = true;
                                break;
                            }
                        }
                        //remove device from IOI
                        if (!IsDeviceMatch)
                        {
                            instrConfigRW.RemoveConfiguredModule(modules[i].DevID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceModule.DeviceConnection, methodSig, ex);
                throw; //report to caller
            }
            finally
            {
                TraceMe.Exit(TraceModule.DeviceConnection, methodSig);
            }
        }

        /// <summary>
        /// Check the set of configured module given to see if anything needs to be updated
        /// </summary>
        public void AdjustTheDisplayName(ref IFensaVanRW instrConfigRW)
        {
            const string methodSig = "VelviViaEngine.AdjustTheDisplayName";
            TraceMe.Entry(TraceModule.DeviceConnection, methodSig);
            try
            {
                if (instrConfigRW == null)
                {
                    throw new ArgumentNullException("instrConfigRW", Resources.Error_InstrConfigRW_Null);
                }

                IVoyModule[] modules = instrConfigRW.GetConfiguredModule();

                //Pass 1
                foreach (var module in modules.Where(gp => string.IsNullOrEmpty(gp.DisplayName)))
                {
                    TraceMe.TraceWarning(TraceModule.DeviceConnection, methodSig, "DeviceID '{0}': replacing module type display name against null or empty device display name.", module.DevID);

                    //if IOI's DisplayName is null,
                    //then use the value from DisplayName in engine
                    IVoyModuleType temp = instrConfigRW.GetModuleType(module.DevID);

                    module.DisplayName = GetDefaultDisplayName(module, instrConfigRW);

                    if (module.isRCDevice)
                    {
                        IVoyModule tempModule = module;
                        SetDisplayNameToConfigXML(ref tempModule);
                    }
                }


                //Pass 2
                //Get a list of devices of the same device name sharing an identical display name
                List<IVoyModule> devicesWithDuplicateName = (from d in modules
                                                             group d by d.DevName into g
                                                             where g.Count() > 1
                                                             from module in g
                                                             orderby module.OrdinalNumber
                                                             group module by module.DisplayName into dg
                                                             where dg.Count() > 1
                                                             from module in dg
                                                             select module).ToList();


                foreach (var module in devicesWithDuplicateName)
                {
                    TraceMe.TraceInfo(TraceModule.DeviceConnection, methodSig, "DeviceID '{0}': appending ordinal number at the end of device display name.", module.DevID);
                    module.DisplayName = string.Format(Resources.DeviceDisplayName_AppendOrdinalNumber, module.DisplayName, module.OrdinalNumber.ToString(CultureInfo.InvariantCulture));

                    if (module.isRCDevice)
                    {
                        // The changed name is also written into the module's config XML, so the
                        // driver settings and the module agree.
                        IVoyModule tempModule = module;
                        SetDisplayNameToConfigXML(ref tempModule);
                    }
                }

                //Pass 3
                //Get a list of devices with duplicate display name across all ordinal number
                List<IVoyModule> devicesWithDuplicateNameAcrossOrdinal = (from d in modules
                                                                          group d by d.DisplayName into g
                                                                          where g.Count() > 1
                                                                          from module in g
                                                                          select module).ToList();

                foreach (var module in devicesWithDuplicateNameAcrossOrdinal)
                {
                    //need to default back IOI's display name
                    string defaultDisplayName = GetDefaultDisplayName(module, instrConfigRW);

                    TraceMe.TraceInfo(TraceModule.DeviceConnection, methodSig, "All devices Pass 1: DeviceID '{0}' has duplicate display name, it will be defaulted to {1}.", module.DevID, defaultDisplayName);

                    module.DisplayName = defaultDisplayName;

                    if (module.isRCDevice)
                    {
                        IVoyModule tempModule = module;
                        SetDisplayNameToConfigXML(ref tempModule);
                    }
                }

                //Pass 4
                {
                    //Get a list of devices with duplicate display name across all ordinal number
                    List<IVoyModule> devicesWithDuplicateNameAcrossOrdinal2 = (from d in modules
                                                                               group d by d.DisplayName into g
                                                                               where g.Count() > 1
                                                                               from module in g
                                                                               select module).ToList();


                    string dupDisplayName = null;
                    int count = 0;
                    foreach (var module in devicesWithDuplicateNameAcrossOrdinal2)
                    {
                        TraceMe.TraceInfo(TraceModule.DeviceConnection, methodSig, "All devices Pass 2: DeviceID '{0}': appending number at the end of display name.", module.DevID);

                        // Only seeds the first name. A module whose display name is empty here
                        // would reseed it on the next turn.
                        if (string.IsNullOrEmpty(dupDisplayName))
                        {
                            dupDisplayName = module.DisplayName;
                        }

                        // Compared ignoring case, but GroupBy above uses the default
                        // case-sensitive comparer, so names differing only in case are never
                        // grouped here.
                        if (string.Equals(dupDisplayName, module.DisplayName, StringComparison.OrdinalIgnoreCase))
                        {
                            count++;
                        }
                        else
                        {
                            count = 1;
                            dupDisplayName = module.DisplayName;
                        }

                        module.DisplayName = string.Format(Resources.DeviceDisplayName_AppendOrdinalNumber, module.DisplayName, count.ToString(CultureInfo.InvariantCulture));
                        if (module.isRCDevice)
                        {
                            IVoyModule tempModule = module;
                            SetDisplayNameToConfigXML(ref tempModule);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceModule.DeviceConnection, methodSig, ex);
                throw; //report to caller
            }
            finally
            {
                TraceMe.Exit(TraceModule.DeviceConnection, methodSig);
            }
        }

        /// <summary>
        /// Get the default display name for the given module
        /// </summary>
        /// <param name="module"></param>
        /// <returns></returns>
        private string GetDefaultDisplayName(IVoyModule module, IFensaVanRW instrConfigRW)
        {
            const string methodSig = "VelviViaEngine.GetDefaultDisplayName";
            TraceMe.Entry(TraceModule.DeviceConnection, methodSig);
            try
            {
                // Find the module type
                IVoyModuleType moduleType = instrConfigRW.GetModuleType(module.DevID);
                IVoyRCModuleType rcType = moduleType as IVoyRCModuleType;
                if (rcType == null)
                {
                    return string.IsNullOrEmpty(module.DisplayName) ? module.DevID : module.DisplayName;
                }

                // Try to get the default display name from the DefaultConfigXml,
                // and if not found return module type's displayname
                string assemblyDir = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
                object rcDevice = null;
                // Creates a throwaway driver config object only to read its factory default
                // DisplayName. It is not stored in m_configObjList.
                ObjectHandle handle = Activator.CreateInstanceFrom(Path.Combine(assemblyDir, rcType.ConfigIFAsm), rcType.ConfigIFObj);
                rcDevice = handle.Unwrap();
                IRCConfigIFBase configObjIF = (IRCConfigIFBase)rcDevice;

                // Set the defaults from config XML and find the DisplayName resource
                string distributedConfigXml;
                configObjIF.GetDefaultConfigSettings(out distributedConfigXml);
                configObjIF.SetConfigSettings(distributedConfigXml);

                IRCResourcesProvider resProvider = configObjIF as IRCResourcesProvider;
                if (resProvider != null)
                {
                    IRCResources res;
                    resProvider.GetResourceInterface("config", out res);
                    if (res != null)
                    {
                        IRCKeyValue displayName = null;
                        res.GetResourceProperty("DisplayName", out displayName);
                        IRCKeyValueString value = displayName as IRCKeyValueString;
                        if (value != null && !string.IsNullOrEmpty(value.Value))
                        {
                            return value.Value;
                        }
                    }
                }
                // Fall back to the config manager display name otherwise
                return string.IsNullOrEmpty(rcType.DisplayName) ?
                    string.IsNullOrEmpty(rcType.Name) ? module.DevID : rcType.Name : rcType.DisplayName;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceModule.DeviceConnection, methodSig, e);
                throw; //report to caller
            }
            finally
            {
                TraceMe.Exit(TraceModule.DeviceConnection, methodSig);
            }
        }

        /// <summary>
        /// Remove all modules with cluster ID which is different with currentCluster
        /// </summary>
        /// <param name="instrConfigRW"></param>
        /// <param name="currentCluster"></param>
        private void RemoveOtherClusterDevices(ref IFensaVanRW instrConfigRW, IVoyModuleType currentCluster)
        {
            const string methodSig = "VelviViaEngine.RemoveOtherClusterDevices";
            TraceMe.Entry(TraceModule.UserInterface, methodSig);
            try
            {
                IVoyModule[] modules = instrConfigRW.GetConfiguredModule();
                if (modules == null || modules.Count() <= 0)
                {
                    TraceMe.TraceInfo(TraceModule.UserInterface, methodSig, "Current cluster is: " + currentCluster.Name + "No devices from other cluster. Returning...");
                    return;
                }

                foreach (var module in modules)
                {
                    // Skip if there is no parent cluster name set
                    // Support for backwards compatibility with old configs
                    if (string.IsNullOrEmpty(module.ClusterParentID))
                    {
                        continue;
                    }
                    if (!string.Equals(module.ClusterParentID, currentCluster.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        instrConfigRW.RemoveConfiguredModule(module.DevID);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceModule.UserInterface, methodSig, ex);
                throw; //report to caller
            }
            finally
            {
                TraceMe.Exit(TraceModule.UserInterface, methodSig);
            }
        }

        /// <summary>
        /// Set the value of DisplayName in module's ConfigXML to module's DisplayName
        /// </summary>
        /// <param name="module"></param>
        private void SetDisplayNameToConfigXML(ref IVoyModule module)
        {
            const string methodSig = "VelviViaEngine.SetDisplayNameToConfigXML";
            TraceMe.Entry(TraceModule.DeviceDriver, methodSig);
            try
            {
                //retrieve the RC config interface and update it with the input resource
                //then get the DisplayName property and set it to module
                object configObjIF = m_configObjList[module.DevID];
                IRCResources res = null;

                //set the configs from config XML
                IRCConfigIFBase configObjBase = configObjIF as IRCConfigIFBase;
                // Loads the module XML into the shared driver object first, so the XML read back
                // below holds the new name merged with the module's own settings, not those of
                // whichever module used the object last.
                configObjBase.SetConfigSettings(module.ConfigXML);

                //get the display name
                IRCResourcesProvider resProvider = configObjBase as IRCResourcesProvider;
                if (resProvider != null)
                {
                    resProvider.GetResourceInterface("config", out res);
                    if (res != null)
                    {
                        IRCKeyValue displayName = null;
                        res.GetResourceProperty("DisplayName", out displayName);
                        IRCKeyValueString value = displayName as IRCKeyValueString;
                        if (value != null)
                        {
                            value.Value = module.DisplayName;
                            res.SetResourceProperty(value);
                        }
                        string configXML = String.Empty;
                        ((IRCConfigIFAutoCFGBase)resProvider).GetConfigSettings(out configXML);
                        module.ConfigXML = configXML;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceModule.DeviceDriver, methodSig, ex);
                throw; //report to caller
            }
            finally
            {
                TraceMe.Exit(TraceModule.DeviceDriver, methodSig);
            }
        }

        /// <summary>
        /// Add the input information about the RC device to the instrConfig.
        /// If the device Info has already existed in instrConfig, Info will be replaced
        /// </summary>
        /// <param name="instrConfig"></param>
        /// <param name="clusterID"></param>
        /// <param name="autoConfigInfo"></param>
        /// <param name="deviceModuleType"></param>
        /// <param name="clusterParentID"></param>
        private void AddToConfiguredModule(ref IFensaVanRW instrConfig, int clusterID, ref string autoConfigInfo, IVoyRCModuleType deviceModuleType, string clusterParentID)
        {
            const string methodSig = "VelviViaEngine.AddToConfiguredModule";
            TraceMe.Entry(TraceModule.DeviceDriver, methodSig);
            try
            {
                string assemblyDir = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
                object rcDevice = null;
                ObjectHandle handle = Activator.CreateInstanceFrom(Path.Combine(assemblyDir, deviceModuleType.ConfigIFAsm), deviceModuleType.ConfigIFObj);
                rcDevice = handle.Unwrap();
                IRCConfigIFAutoCFGBase configObj = (IRCConfigIFAutoCFGBase)rcDevice;

                // Replaces every "Hostname" substring in the auto-config text with the IP address
                // connection type name.
                autoConfigInfo = autoConfigInfo.Replace("Hostname", IPADDRESS_CONNECTION_TYPE); //for auto-cfg
                configObj.SetAutoConfigSettings(autoConfigInfo);

                //get the config XML settings through config interface
                string xml = string.Empty;
                configObj.GetConfigSettings(out xml);

                //get device info
                DeviceInfo deviceInfoTemp = null;
                GetRCDeviceInfo((IRCConfigIFBase)rcDevice, out deviceInfoTemp);
                deviceInfoTemp.ConfigXML = xml;
                deviceInfoTemp.ClusterID = clusterID;

                //update configured module
                IVoyModule createdModule = null;
                // The return value is true when a saved module was reused.
                bool bExisting = CreateModuleForRCDevice(deviceModuleType, deviceInfoTemp, out createdModule, clusterParentID);
                if (bExisting)
                {
                    // A reused module may already have a config object under this ID from an
                    // earlier run. The existing one is kept, and the freshly created rcDevice is
                    // neither stored nor disposed.
                    if (!m_configObjList.ContainsKey(createdModule.DevID))
                    {//after IOI initialization, m_ConfigObjList is empty
                        //hence it needs to Add the configobj
                        m_configObjList.Add(createdModule.DevID, rcDevice);
                    }
                }
                else
                {
                    //release the previous configObj
                    if (m_configObjList.ContainsKey(createdModule.DevID))
                    {
                        object previousConfigObjIF = m_configObjList[createdModule.DevID];
                        IRCConfigIFAutoCFGBase previousConfigObj = (IRCConfigIFAutoCFGBase)previousConfigObjIF;
                        IDisposable disposableObject = previousConfigObj as IDisposable;
                        disposableObject.Dispose();

                        m_configObjList.Remove(createdModule.DevID);
                    }


                    //add the new one
                    m_configObjList.Add(createdModule.DevID, rcDevice);
                }

                // The display name is pushed into the XML before the module is stored, so the
                // saved XML carries the module's name.
                SetDisplayNameToConfigXML(ref createdModule);
                instrConfig.SetConfiguredModule(createdModule);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceModule.DeviceConnection, methodSig, ex);
                string error = Resources.CREATE_RC_DRIVER_EXCEPTION + ex.Message;
                // Every failure is wrapped with the driver-creation message, and the original is
                // kept as the inner exception.
                throw new System.Exception(error, ex);
            }
            finally
            {
                TraceMe.Exit(TraceModule.DeviceDriver, methodSig);
            }
        }


        /// <summary>
        /// Create the module for the RC device and setup all the fields
        /// </summary>
        /// <param name="moduletType"></param>
        /// <param name="deviceInfo"></param>
        /// <param name="RCModule"></param>
        /// <returns></returns>
        private bool CreateModuleForRCDevice(IVoyRCModuleType moduletType, DeviceInfo deviceInfo, out IVoyModule RCModule, string clusterParentID)
        {
            RCModule = null;
            bool bExisting = false;

            const string methodSig = "VelviViaEngine.CreateModuleForRCDevice";
            TraceMe.Entry(TraceModule.DeviceDriver, methodSig);
            try
            {
                //find if the device already exists in the savedConfig based on serialnumber and modelname/typename
                int ordinalNumber = 0;
                bool find = true;
                string devID = string.Empty;

                // Probes Name_1, Name_2, … until an ID not yet handed out in this discovery run is
                // found. Example: with "Pump_1" and "Pump_2" taken, the second pump of a new run
                // gets "Pump_3" and ordinal 3. The list is cleared at the start of each
                // RCDiscoverDevice, so numbering restarts per run.
                while (find)
                {
                    ordinalNumber++;
                    devID = moduletType.Name + "_" + ordinalNumber;
                    find = m_RCDeviceIDList.ContainsKey(devID);
                }

                // Reserves the ID at once so the next device of the same type in this run cannot
                // get it. The value is never read; only the key matters.
                m_RCDeviceIDList.Add(devID, "dummy");

                IVoyModule savedConfigModule = null;
                GetSavedConfig(deviceInfo.SerialNumber, deviceInfo.ModelNumber, out savedConfigModule);

                RCModule = new VoyModule();

                //if don't exist
                if (savedConfigModule == null)
                {
                    //fill an instance of ConfiguredModule for the device with default values
                    RCModule.DevID = devID; //devID make sure its unique to avoid duplicate in configured Modules
                    RCModule.ConfigXML = deviceInfo.ConfigXML;
                    RCModule.DevName = moduletType.Name;
                    RCModule.DisplayName = deviceInfo.DisplayName;
                    RCModule.FirmwareVersion = deviceInfo.FirmwareVersion;
                    RCModule.isRCDevice = true;
                    RCModule.ModelNumber = deviceInfo.ModelNumber;
                    RCModule.SerialNumber = deviceInfo.SerialNumber;
                    RCModule.OrdinalNumber = ordinalNumber;
                }
                else
                {
                    // A saved module is reused as is, so its display name, ordinal number and
                    // config XML survive. Only the ID, firmware and cluster fields are refreshed
                    // below. The saved ordinal is kept, so two modules can end up sharing an
                    // ordinal, and RCDiscoverDevice renumbers them later.
                    RCModule = savedConfigModule;
                    RCModule.DevID = devID;
                    bExisting = true;
                }

                RCModule.FirmwareVersion = deviceInfo.FirmwareVersion;
                RCModule.ClusterDeviceID = deviceInfo.ClusterID.ToString();
                RCModule.ClusterParentID = clusterParentID;
                return bExisting;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceModule.DeviceDriver, methodSig, e);
                throw; //report to caller
            }
            finally
            {
                TraceMe.Exit(TraceModule.DeviceDriver, methodSig);
            }
        }

        /// <summary>
        /// Get the device serial number, firmware ver, modelNumber and the interfaces given
        /// </summary>
        /// <param name="configObj"></param>
        /// <param name="deviceInfo"></param>
        private void GetRCDeviceInfo(IRCConfigIFBase configObj, out DeviceInfo deviceInfo)
        {
            deviceInfo = null;
            const string methodSig = "VelviViaEngine.GetRCDeviceInfo";
            TraceMe.Entry(TraceModule.DeviceDriver, methodSig);
            try
            {
                IRCConfigOptions lptrConfigOpts = null;
                configObj.GetConfigOptions(out lptrConfigOpts);
                deviceInfo = new DeviceInfo();
                deviceInfo.SerialNumber = lptrConfigOpts.SerialNumber;
                deviceInfo.FirmwareVersion = lptrConfigOpts.FirmwareRevision;
                deviceInfo.ModelNumber = lptrConfigOpts.ModuleID;

                //get the DisplayName
                IRCConfigIFBase configObjBase = configObj as IRCConfigIFBase;
                IRCResourcesProvider resProvider = configObjBase as IRCResourcesProvider;
                if (resProvider != null)
                {
                    IRCResources resConfig;

                    //get configuration resource data
                    resProvider.GetResourceInterface("config", out resConfig);

                    if (resConfig != null)
                    {
                        IRCKeyValue lKeyDisplay = null;
                        resConfig.GetResourceProperty("DisplayName", out lKeyDisplay);
                        IRCKeyValueString lStr = lKeyDisplay as IRCKeyValueString;
                        // Throws if the DisplayName property is missing or not a string. The
                        // exception is logged and passed on.
                        deviceInfo.DisplayName = lStr.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceModule.DeviceDriver, methodSig, ex);
                throw; //report to caller
            }
            finally
            {
                TraceMe.Exit(TraceModule.DeviceDriver, methodSig);
            }
        }

        /// <summary>
        /// Perform the auto-configuration
        /// </summary>
        /// <param name="autoConfig"></param>
        /// <param name="connectionInfo"></param>
        /// <param name="autoConfigIDs"></param>
        /// <param name="autoConfigInfos"></param>
        private void SilentAutoConfig(IRCAutoConfigControlIF autoConfig, IRCConnectionInfo connectionInfo, out string[] autoConfigIDs, out string[] autoConfigInfos)
        {
            autoConfigIDs = null;
            autoConfigInfos = null;
            const string methodSig = "VelviViaEngine.SilentAutoConfig";
            TraceMe.Entry(TraceModule.DeviceDriver, methodSig);
            try
            {
                // With a null autoConfig both outputs stay null, and RCDiscoverDevice would then
                // fail when it reads their Length.
                if (autoConfig != null)
                {
                    IRCSilentAutoConfig silentConfig = autoConfig as IRCSilentAutoConfig;

                    // if using the silent config, need to set the connection to work specifically with the silent config 
                    if (silentConfig != null)
                    {
                        // The connection must be set before GetDeviceInformation, or the silent
                        // path does not use the address.
                        silentConfig.SetConnectionInfo(connectionInfo);
                    }

                    autoConfig.GetDeviceInformation(out autoConfigIDs, out autoConfigInfos);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceModule.DeviceConnection, methodSig, ex);
                throw; //report to caller
            }
            finally
            {
                TraceMe.Exit(TraceModule.DeviceDriver, methodSig);
            }
        }

        /// <summary>
        /// Get the decice module Type in IVoyInstrConfigRW given the AutoConfigID.
        /// </summary>
        /// <param name="instrConfig"></param>
        /// <param name="autoConfigID"></param>
        /// <param name="moduleType"></param>
        private void GetModuleTypeFromAutoConfigIDs(ref IFensaVanRW instrConfig, string autoConfigID, out IVoyRCModuleType moduleType)
        {
            moduleType = null;
            const string methodSig = "VelviViaEngine.GetModuleTypeFromAutoConfigIDs";
            TraceMe.Entry(TraceModule.DeviceDriver, methodSig);
            try
            {
                var availableModuleTypes = instrConfig.GetModuleTypes();
                foreach (var availableModuleType in availableModuleTypes)
                {
                    IVoyRCModuleType tempModuleType = availableModuleType as IVoyRCModuleType;
                    // Returns the first RC type whose AutoConfigID matches exactly, comparing
                    // ordinally and case-sensitively. moduleType stays null when nothing matches.
                    if (tempModuleType != null && autoConfigID.Equals(tempModuleType.AutoConfigID))
                    {
                        moduleType = tempModuleType;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceModule.DeviceDriver, methodSig, ex);
                throw; //report to caller
            }
            finally
            {
                TraceMe.Exit(TraceModule.DeviceDriver, methodSig);
            }
        }

        /// <summary>
        /// Find the device in the saved config with the given identifying information.
        /// </summary>
        /// <param name="serialNum"></param>
        /// <param name="modelNumber"></param>
        /// <param name="savedVoyModule"></param>
        private void GetSavedConfig(string serialNum, string modelNumber, out IVoyModule savedVoyModule)
        {
            savedVoyModule = null;
            const string methodSig = "VelviViaEngine.GetSavedConfig";
            TraceMe.Entry(TraceModule.DeviceDriver, methodSig);
            try
            {
                // This searches the snapshot taken by SetPreviousConfiguredModules, not the live
                // configuration. A saved module already taken by a device in this discovery run is
                // skipped, so each saved module is reused at most once per run.
                IVoyModule[] tempAry = m_copyOfConfiguredModule;

                //go through tempAry for the matching Module
                if (tempAry != null)
                {
                    for (int i = 0; i < tempAry.Length; i++)
                    {
                        if (m_claimedSavedModules.Any(m => ReferenceEquals(m, tempAry[i])))
                        {
                            continue;
                        }
                        // A module matches on model number first. When the discovered serial
                        // number is empty, the first saved module with that model is taken
                        // whatever its serial. When the serial is not empty, the saved serial must
                        // equal it. serialNum must not be null, or Equals throws.
                        if (tempAry[i].ModelNumber != null && tempAry[i].ModelNumber.Equals(modelNumber))
                        {
                            //found the device either in the serialNumber or
                            //it just doesnt have a serial number (i.e. not required)
                            if (((!serialNum.Equals("")) && (tempAry[i].SerialNumber != null) && (tempAry[i].SerialNumber.Equals(serialNum))) ||
                                (serialNum.Equals("")))
                            {
                                savedVoyModule = tempAry[i];
                                m_claimedSavedModules.Add(tempAry[i]);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceModule.DeviceDriver, methodSig, ex);
                throw; //report to caller
            }
            finally
            {
                TraceMe.Exit(TraceModule.DeviceDriver, methodSig);
            }
        }
        #endregion

        #region - IDisposable -

        /// <summary>
        /// Standard Dispose implementation.
        /// </summary>
        public void Dispose()
        {
            const string methodSig = "VelviViaEngine.Dispose";
            TraceMe.Entry(TraceModule.DeviceDriver, methodSig);
            try
            {
                if (!m_disposed && m_configObjList != null)
                {
                    // Disposes every stored config object but does not clear the list. The
                    // m_disposed flag is what prevents a second dispose. If any Dispose throws,
                    // the flag stays false and a later call disposes the earlier objects again.
                    for (int i = 0; i < m_configObjList.Keys.Count; i++)
                    {
                        string devName = m_configObjList.Keys[i];
                        object configObjIF = m_configObjList[devName];
                        IRCConfigIFAutoCFGBase configObj = (IRCConfigIFAutoCFGBase)configObjIF;
                        IDisposable disposableObject = configObj as IDisposable;
                        disposableObject.Dispose();
                    }

                    m_disposed = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceModule.DeviceDriver, methodSig, ex);
                throw; //report to caller
            }
            finally
            {
                TraceMe.Exit(TraceModule.DeviceDriver, methodSig);
            }
        }

        #endregion

    }
}
