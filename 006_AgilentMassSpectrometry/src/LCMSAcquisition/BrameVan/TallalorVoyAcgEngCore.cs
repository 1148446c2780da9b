/*
 * Builds and caches the list of device objects for the configured modules, reorders those modules
 * by priority, and gives custom agents COM access to the driver, set-point and device objects of
 * serial (SCIC) devices. It also renames devices and pushes changed config settings to them.
 * m_InstrConfig holds the configured modules, m_deviceObjList caches the built device objects, and
 * devList and m_SCICDDIMOList hold connected devices and driver objects. A rename runs
 * HandleDisplayNameChange, then AssignDisplayNameIfNeeded, GetCurrDisplayName and
 * ChangeDisplayName. A settings change runs SetConfigSettings, the device download, then
 * DistributeNewConfigSettings and UpdateConfigSettings before the Config event. Most methods trace
 * entry and exit and rethrow after tracing.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Resources;

using AGTPICSYSSERVICESLib;
using AgtpicLogbookData;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MSAcquisition.ScriptManager;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin;
using Agilent.MSAcquisition.SampleInfoRW;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using ITallalorVoySampleDataMgr = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.IAgtVoySampleDataMgr;
using Agilent.MassSpectrometry.LCMSAcquisition.QuareTra;
using InstrumentMethod = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.InstrumentMethod;
using ModuleMethod = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.ModuleMethod;
using Agilent.MassSpectrometry.LCMSAcquisition.VelviVia;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.LCDrivers.RapidControl.DataHelper;
using ITallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    #region Framework Objects

    /// <summary>Interface to Logic Control COM Object</summary>
    public partial class AgtVoyAcgEngCore : IHelperInterface
    {
        /// <summary>Stores the OnLine device list that cotainted in the Online.xml  </summary>
        private bool GetLoadedDeviceObjs(out List<DeviceObj> deviceObjList)
        {
            // The out value is cleared first so that callers see null if the method throws before
            // filling it.
            deviceObjList = null;

            try
            {
                TraceMe.Entry(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetLoadedDeviceObjs");
                
                // The module array is fetched even when the cached list is returned below; it is
                // only needed for a first build.
                IVoyModule[] moduleArray = this.m_InstrConfig.GetConfiguredModule();

                // A non-empty m_deviceObjList counts as already built, so later calls return the
                // same list instance without rereading the configuration.
                if (m_deviceObjList.Count > 0)
                {
                    deviceObjList = m_deviceObjList;
                    return true;
                }
                /// make a sorted list within the key is the clusterID, value is index of IVoyModule in the module array.
                SortedList<int, int> devList = new SortedList<int, int>();
                int i, item;
                // Only modules with a non-empty ClusterDeviceID go into the sorted list. Their
                // order in the array does not matter, because the list orders them by cluster ID.
                for (i = 0; i < moduleArray.Length; i++)
                {
                    if (moduleArray[i].ClusterDeviceID!= null && !moduleArray[i].ClusterDeviceID.Equals(""))
                    {
                        // ClusterDeviceID must parse as an int or a FormatException is traced and
                        // rethrown. Two modules with the same cluster ID make SortedList.Add throw
                        // an ArgumentException the same way.
                        item = int.Parse(moduleArray[i].ClusterDeviceID);
                        devList.Add(item, i); 
                    }
                }
                // Keys come back in ascending cluster ID order. For example, IDs "3" at array
                // index 0 and "1" at index 2 give {1→2, 3→0}, so module 2 is built first and
                // module 0 second.
                IList<int> iClutserDevKeys = devList.Keys;
                int k;
                int clusterID, tempItem;
                DeviceObj deviceObj ;
                for(k=0; k< iClutserDevKeys.Count;k++)
                {
                    clusterID = iClutserDevKeys[k];
                    tempItem = devList[clusterID];
                    deviceObj = new DeviceObj();
                    // Clustered modules are always built as RC device objects, whether or not
                    // their isRCDevice flag is set.
                    CreateRCDeviceObject(ref moduleArray[tempItem], ref deviceObj);
                    // The module is passed by ref to the builder and then written back into the
                    // configuration, so any change the builder makes to it is kept.
                    this.m_InstrConfig.SetConfiguredModule(moduleArray[tempItem]);
                    m_deviceObjList.Add(deviceObj);
                }
                
                int index;
                DeviceObj devObj,devObjSCIC;
                // Second pass in array order: RC modules without a cluster ID are appended after
                // all clustered ones, and non-RC modules are appended as SCIC devices in between,
                // in their array position.
                for (index = 0; index < moduleArray.Length; index++)
                {
                    if (moduleArray[index].isRCDevice)
                    {
                        if (moduleArray[index].ClusterDeviceID == null || moduleArray[index].ClusterDeviceID.Equals(""))
                        {
                            devObj = new DeviceObj();
                            CreateRCDeviceObject(ref moduleArray[index], ref devObj);
                            this.m_InstrConfig.SetConfiguredModule(moduleArray[index]);
                            m_deviceObjList.Add(devObj);
                        }
                    }
                    else
                    {
                        // SCIC modules are not written back to the configuration, unlike the RC
                        // paths above.
                        devObjSCIC = new DeviceObj();
                        CreateSCICDeviceObject(moduleArray[index], ref devObjSCIC);
                        this.m_deviceObjList.Add(devObjSCIC);
                    }
                }
                
                // The caller receives the cached list itself, so changes it makes to the list are
                // seen by later calls.
                deviceObjList = m_deviceObjList;

                return true;              
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "TallalorVoyAcgEngCore::GetLoadedDeviceObjs", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetLoadedDeviceObjs");
            }
        }

        /// <summary>Reorder all the sub-system in the system</summary>
        private void ReOrderDevice(bool sortTheGroupIDOnly)
        {
            try
            {
                TraceMe.Entry(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::ReOrderDevice");
                /// copy all the module out to a temp. array
                CopyConfiguredModules();
                ///remove all the module out from the module list
                m_InstrConfig.RemoveAllConfiguredModules();
                /// get the copy of module size.
                int iModuleIndex = m_copyOfConfiguredModule.Length;
                /// make a sorted list within the key is priority, value is index of IVoyModule in the module array.
                SortedList<int, int> moduleList = new SortedList<int, int>();
                // Each module's priority comes from its module type, looked up by DevID, not from
                // the module.
                for (int i = 0; i < iModuleIndex; i++)
                {
                    IVoyModuleType vt = m_InstrConfig.GetModuleType(m_copyOfConfiguredModule[i].DevID);
                    // Priority is stored as text and must parse as an int; otherwise a
                    // FormatException is traced and rethrown after the configured modules have
                    // already been removed.
                    int item = int.Parse(vt.Priority);
                    int key = item;
                    /// in case the same priority with different subsystem, in this case, we only want 
                    /// to sort according to the major priority
                    if (sortTheGroupIDOnly)
                    {
                        // Group mode keeps only the thousands part, so 2350 and 2999 both start at
                        // 2000. Modules of one group are then ordered by their position in the
                        // copied array, because each later one is bumped to a higher free key.
                        key = item / 1000 * 1000; /// maek sure there no same key existed in the list
                    }
                    bool containKey = moduleList.ContainsKey(key);
                    // A collision is resolved by bumping the key until it is free. In group mode a
                    // third module in group 2000 gets 2002, since 2001 already exists.
                    // In full mode, 2350 twice gives 2350 and 2450, and a module already at 2450
                    // moves the later one on to 2550.
                    while (moduleList.ContainsKey(key))
                    {
                        //in  the case of sorting the group ID only, we will increase the priority by 1 decmial
                        //means incease by 1 in add it into the the list

                        if (sortTheGroupIDOnly)
                        {
                            key++;
                        }
                        else//otherwise, we need to increase the key by 100
                        {
                            key = key + 100;
                        }

                    }
                    // The value is the index into the copied array, so the modules themselves are
                    // looked up again when they are re-added.
                    moduleList.Add(key, i);
                }
                // Modules are re-added in ascending key order. In full mode a bumped key can pass
                // a real priority: 2350 twice gives 2350 and 2450, which sorts after a module at
                // 2400.
                IList<int> items = moduleList.Keys;
                for (int i = 0; i < items.Count; i++)
                {
                    int key = items[i];
                    int valueIndex = moduleList[key];                    
                    m_InstrConfig.SetConfiguredModule(m_copyOfConfiguredModule[valueIndex]);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::ReOrderDevice", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::ReOrderDevice");
            }
        }

        ///<summary>Provide Local Custom Agent access to Raw Chem Driver Object</summary>
        ///<param name="sID">Device ID</param>
        ///<param name="obj">Custom Agent Device Data Access IMO</param>
        public void GetDeviceDriverObj(string sID, out object obj)
        {
            try
            {
                // obj is assigned before the lock, so the out parameter has a value even if
                // acquiring the lock or the tracing throws.
                obj = null;
                // The shared command lock serializes this lookup with the set-point, device list
                // and IsRunning calls that take the same lock.
                lock (m_commandLockObj)
                {
                    TraceMe.Entry(9, "TallalorVoyAcgEngCore::GetDeviceDriverObj");

                    obj = null;

                    if (m_SCICDDIMOList.Count > 0)
                    {
                        // The first entry that matches either form wins. With no match, obj stays
                        // null and no error is raised.
                        foreach (IChemDDIMO ddimo in m_SCICDDIMOList)
                        {
                            //Match by DeviceIDenumber
                            if (String.Compare(ddimo.sResourceName, sID, true) == 0)
                            {
                                obj = ddimo.chemDataAccess;
                                break;
                            }

                            //Match by DeviceIDstring
                            string str_ddimo = ddimo.typeID.ToString() + "_" + ddimo.iOrdinalNum.ToString();
                            // The second form is the type ID text, an underscore and the ordinal.
                            // A typeID printing as X with ordinal 2 gives "X_2", compared ignoring
                            // case.
                            if (String.Compare(str_ddimo, sID, true) == 0)
                            {
                                obj = ddimo.chemDataAccess;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods, the error is not rethrown as is: a new Exception is
                // thrown whose message is the localized prefix followed by the original message,
                // and the original exception type is not kept.
                TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetDeviceDriverObj", ex.Message);
                string exception_msg = global::BrameVan.Properties.Resources.IDS_GET_DEVICE_DRIVER_ERROR + ex.Message;
                throw new Exception(exception_msg);
            }
            finally
            {
                TraceMe.Exit(9, "TallalorVoyAcgEngCore::GetDeviceDriverObj");
            }
        }

        #region COM SCIC interface

        ///<summary>Provides local Custom Agents access to Setpoint channel framework for retrieving behavioral profile for serial interface drivers</summary>    
        ///<param name="sResourceID">Device Resource ID</param>
        ///<param name="obj">Custom Agent Device Data access IMO</param>
        [ComVisible(true)]
        public void GetSCICSetPointIMO(string sResourceID, ref object obj)
        {
            try
            {
                // obj is both the input and the result: the caller passes an IChemDataAccess and
                // receives the object that the get-set-point operation returns.
                lock (m_commandLockObj)
                {
                    object SCICObj = null;
                    object CordID = null;
                    object outParam = null;
                    object retVal = null;
                    string sResource_ID = sResourceID;

                    TraceMe.Entry(TraceMe.LOGICAL_COORD, "TallalorVoyAcgEngCore::GetSCICSetPointIMO");

                    // Without a logical controller the call returns without error, and obj is left
                    // as passed in.
                    if (logicalCotrl == null)
                    {
                        TraceMe.TracePrint(TraceMe.LOGICAL_COORD, "", "logicalCotrl==null");
                        return;
                    }

                    if (obj != null)
                    {
                        try
                        {
                            // If obj is not an IChemDataAccess, icCDA is null and the Get call
                            // throws. That error is traced by the inner handler with the localized
                            // prefix and again by the outer one.
                            SCICObj = obj as HpChemIfc.IChemDataAccess;
                            HpChemIfc.IChemDataAccess icCDA = SCICObj as HpChemIfc.IChemDataAccess;
                            // The "objtype" value is passed to the operation as the raw variant,
                            // not converted to text as SetSCICSetPointsIMO does.
                            object vt = icCDA.Get("objtype", "VARIANT", 0);
                            CordID = vt;
                            // SCICObj is passed by ref, so the operation can replace it with the
                            // set-point object that is returned to the caller below.
                            logicalCotrl.DoOperation(sResource_ID, CommonEnum.OpCode.O_GetSetPoint,
                                                     ref SCICObj, ref CordID, ref outParam, ref retVal);
                        }
                        catch (Exception ex)
                        {
                            string exception_msg = global::BrameVan.Properties.Resources.IDS_GET_SETPOINT_IMO_ERROR + ex.Message;
                            TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetSCICSetPointIMO", exception_msg);
                            throw;
                        }

                        // A null result after the operation means no set-point object came back,
                        // and it is reported as a user error message.
                        if (SCICObj == null)
                        {
                            using (EngCoreExceptionThrower ex_thrower = new EngCoreExceptionThrower())
                            {
                                string msg = "";
                                msg = global::BrameVan.Properties.Resources.IDS_NO_METHOD_SETTING_UPLOADED;
                                TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetSCICSetPointIMO", msg);
                                ex_thrower.ThrowVoyagerMsgException(msg, UserMessageType.UMT_ERROR);
                                return;
                            }
                        }
                        // The cast throws if the operation returned an object that is not an
                        // IChemDataAccess; this is caught and traced by the outer handler.
                        obj = (HpChemIfc.IChemDataAccess)SCICObj;
                    }
                    else
                    {
                        // A null input is reported as an error message through the exception
                        // thrower rather than ignored, unlike the null time table in
                        // SetSCICSetPointsIMO.
                        using (EngCoreExceptionThrower ex_thrower = new EngCoreExceptionThrower())
                        {
                            string msg = global::BrameVan.Properties.Resources.IDS_GET_SETPOINT_IMO_ERROR;
                            TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetSCICSetPointIMO", "Get Setpoint IMO has exception: The passed in IMO cannot be null. ");
                            ex_thrower.ThrowVoyagerMsgException(msg, UserMessageType.UMT_ERROR);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetSCICSetPointIMO", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.LOGICAL_COORD, "TallalorVoyAcgEngCore::GetSCICSetPointIMO");
            }
        }

        ///<summary>provides local Custom Agent access to setpoint framework for downloading method profile for serial interface drivers </summary>
        [ComVisible(true)]
        public void SetSCICSetPointsIMO(string sResourceID, object obj)
        {
            try
            {
                lock (m_commandLockObj)
                {
                    object SCICObj = null;
                    object CordID = null;
                    object outParam = null;
                    object retVal = null;
                    string sResource_ID = sResourceID;
                    object timeTableIF = obj;

                    TraceMe.Entry(TraceMe.LOGICAL_COORD, "TallalorVoyAcgEngCore::SetSCICSetPointsIMO");

                    // As in GetSCICSetPointIMO, a missing logical controller makes the call return
                    // silently without downloading anything.
                    if (logicalCotrl == null)
                    {
                        TraceMe.TracePrint(TraceMe.LOGICAL_COORD, "", "logicalCotrl == null");
                        return;
                    }

                    // A null time table is ignored without error. A non-IChemDataAccess object makes
                    // the Get below throw, so the error goes through the inner handler.
                    if (timeTableIF != null)
                    {
                        try
                        {
                            SCICObj = timeTableIF as HpChemIfc.IChemDataAccess;
                            // As on a method load, the set-point's "objtype", as text, tells the device its
                            // type; outParam and retVal stay null, the results of the operation are not inspected.
                            CordID = System.Convert.ToInt32(((HpChemIfc.IChemDataAccess)SCICObj).Get("objtype", "VARIANT", 0)).ToString();
                            // O_SetSetPoint hands the time table and its type text to the device
                            // addressed by the resource ID.
                            logicalCotrl.DoOperation(sResource_ID, CommonEnum.OpCode.O_SetSetPoint,
                                                     ref SCICObj, ref CordID, ref outParam, ref retVal);
                        }
                        catch (Exception ex)
                        {
                            string exception_msg = global::BrameVan.Properties.Resources.IDS_DOWNLOAD_SETPOINT_ERROR + ex.Message;
                            TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::SetSCICSetPointsIMO", exception_msg);
                            throw;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::SetSCICSetPointsIMO", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.LOGICAL_COORD, "TallalorVoyAcgEngCore::SetSCICSetPointsIMO");
            }
        }

        ///<summary>Get the configured SCIC Custm Agent form resource manager for instrument map</summary>
        [ComVisible(true)]
        public void GetConfigedSCICDevices(out object[] ar)
        {
            try
            {
                lock (m_commandLockObj)
                {
                    TraceMe.Entry(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetConfigedSCICDevices");

                    int cnt;
                    //local variables
                    cnt = 0;
                    ar = null;

                    // Two passes over devList: the first counts the non-RC (SCIC) devices so the
                    // array can be sized exactly, and the second collects their data-access
                    // objects in devList order.
                    for (int k = 0; k < devList.Count; k++)
                    {
                        if (!devList[k].IsRCDevice)
                            cnt++;
                    }

                    // With no SCIC devices, ar stays null rather than an empty array, so COM
                    // callers must check for null.
                    if (cnt > 0)
                    {
                        object[] tmpar = new object[cnt];
                        int kk = 0;

                        for (int k = 0; k < devList.Count; k++)
                        {
                            if (!devList[k].IsRCDevice)//only send SCIC_SUBSYS device to script
                            {
                                tmpar[kk] = devList[k].IChemDastaAccess;
                                kk++;
                            }
                        }

                        // The result is a fresh array copied element by element from the temporary
                        // one; both have exactly cnt entries.
                        ar = new object[cnt];
                        for (int k = 0; k < cnt; k++)
                        {
                            ar[k] = tmpar[k];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ar = null;
                TraceMe.TracePrint(TraceMe.LOGICAL_COORD, "TallalorVoyAcgEngCore::GetConfigedSCICDevices", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetConfigedSCICDevices");
            }
        }
        #endregion

        #region add for supportting Co spray function.
        /// <summary>Get the extended string from the resource string </summary>   
        /// <returns>Returns extended string</returns>
        public string GetResString(string ResourceStringName)
        {
            try
            {
                TraceMe.Entry(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetResString");
                string result = string.Empty;
                // A ResourceManager is built on every call from the executing assembly's
                // BrameVan.Properties.Resources. GetObject returns null for an unknown name, and
                // the cast throws if the resource is not a string.
                System.Resources.ResourceManager rm = new ResourceManager("BrameVan.Properties.Resources", this.GetType().Assembly);

                result = (string)rm.GetObject(ResourceStringName);
                return result;
            }
            catch (Exception ex) 
            {
                TraceMe.TracePrint(TraceMe.LOGICAL_COORD, "TallalorVoyAcgEngCore::GetResString", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetResString");
            }
            
        }
        #endregion

        /// <summary>
        /// Returns a new list holding the same device objects as devList, in the same order;
        /// changes to the returned list do not alter devList.
        /// </summary>
        public void GetConnectedDevicesList(out List<DeviceObj> olist)
        {
            try
            {
                TraceMe.Entry(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetConnectedDevicesList");
                olist = null;
                // An empty devList gives null, not an empty list, so callers must check for null.
                if (devList.Count > 0)
                {
                    olist = new List<DeviceObj>();
                    for (int i = 0; i < devList.Count; i++)
                    {
                        olist.Add(devList[i]);
                    }
                }

            }
            catch (Exception ex)
            {
                olist = null;
                TraceMe.TracePrint(TraceMe.LOGICAL_COORD, "TallalorVoyAcgEngCore::GetConnectedDevicesList", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetConnectedDevicesList");
            }
        }

        public void GetMethodMetaDataFromRunner(ref List<ModuleMethod> methodMetaData)
        {
            try
            {
                // No command lock is taken here, unlike IsRunning, which also uses the runner
                // singleton.
                TraceMe.Entry(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetMethodMetaDataFromRunner");
                // Method metadata comes from the BrameVanRunner singleton and is filled into the
                // caller's list through the ref parameter.
                BrameVanRunner runner = BrameVanRunner.Instance;
                runner.GetMethodMetaData(ref methodMetaData);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.LOGICAL_COORD, "TallalorVoyAcgEngCore::GetMethodMetaDataFromRunner", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetMethodMetaDataFromRunner");
            }
        }

        public void GetCurrDisplayName(object configIF, out string currDisplayName)
        {
            // Assigned before the try block so the out value is the empty string whenever no
            // display name can be read.
            currDisplayName = string.Empty;
            try
            {
                TraceMe.Entry(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetCurrDisplayName");
                Agilent.RapidControl.ResourceInterfaces.IRCResources resourceIF = null;
                Agilent.RapidControl.ResourceInterfaces.IRCResourcesProvider resourceProvider = null;
                Agilent.RapidControl.ConfigInterfaces.IRCConfigIFBase obj = configIF as Agilent.RapidControl.ConfigInterfaces.IRCConfigIFBase;
                // The config object must be both an IRCConfigIFBase and an IRCResourcesProvider;
                // for any other object, including null, the name stays empty.
                if (obj != null && obj is Agilent.RapidControl.ResourceInterfaces.IRCResourcesProvider)
                {
                    resourceProvider = configIF as Agilent.RapidControl.ResourceInterfaces.IRCResourcesProvider;
                }
                if (resourceProvider != null)
                {
                    // The display name is the "DisplayName" property of the "config" resource
                    // interface; ChangeDisplayName writes the same property.
                    resourceProvider.GetResourceInterface("config", out resourceIF);
                    if (resourceIF != null)
                    {
                        Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue KeyValueIF = null;
                        // Only a string key-value is used; a property of another kind or a null
                        // result leaves the name empty.
                        resourceIF.GetResourceProperty("DisplayName", out KeyValueIF);
                        Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString displayNameIF = KeyValueIF as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString;
                        if (displayNameIF != null)
                        {
                            currDisplayName = displayNameIF.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetCurrDisplayName", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::GetCurrDisplayName");
            }
        }

        public void ChangeDisplayName(DeviceObj deviceObj, string newDisplayName, out string newConfigSettings)
        {
            newConfigSettings = string.Empty;
            try
            {
                TraceMe.Entry(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::ChangeDisplayName");

                Agilent.RapidControl.ResourceInterfaces.IRCResources resourceIF = null;
                // deviceObj must not be null; its ConfigIF must provide resources or nothing is
                // changed and the settings stay empty.
                Agilent.RapidControl.ConfigInterfaces.IRCConfigIFBase obj = deviceObj.ConfigIF as Agilent.RapidControl.ConfigInterfaces.IRCConfigIFBase;

                Agilent.RapidControl.ResourceInterfaces.IRCResourcesProvider resourceProvider = obj as Agilent.RapidControl.ResourceInterfaces.IRCResourcesProvider;
                if (resourceProvider != null)
                {
                    // Same "config" resource and "DisplayName" property as GetCurrDisplayName
                    // reads.
                    resourceProvider.GetResourceInterface("config", out resourceIF);
                    if (resourceIF != null)
                    {
                        Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue KeyValueIF=null;
                        resourceIF.GetResourceProperty("DisplayName", out KeyValueIF);
                        Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString displayNameIF = KeyValueIF as Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString;
                        if (displayNameIF != null)
                        {
                            displayNameIF.Value = newDisplayName;
                            // The edited key-value object is written back through
                            // SetResourceProperty; setting Value alone is not enough to store it
                            // on the resource.
                            resourceIF.SetResourceProperty(displayNameIF);
                        }
                        // The full config settings are read after the rename, so the returned text
                        // includes the new display name. They are read even when the display name
                        // property was not a string.
                        Agilent.RapidControl.ConfigInterfaces.IRCConfigIFAutoCFGBase configIF = resourceProvider as Agilent.RapidControl.ConfigInterfaces.IRCConfigIFAutoCFGBase;
                        configIF.GetConfigSettings(out newConfigSettings);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::ChangeDisplayName", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::ChangeDisplayName");
            }
        }

        public void AssignDisplayNameIfNeeded(DeviceObj deviceObj, out string newDisplayName)
        {
            try
            {
                TraceMe.Entry(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::AssignDisplayNameIfNeeded");
                newDisplayName = string.Empty;
                string currDisplayName = string.Empty;
                if (deviceObj != null)
                {
                    GetCurrDisplayName(deviceObj.ConfigIF, out currDisplayName); 
                }
                // A rename is proposed only when the current display name equals the device name.
                // For example, device name "Pump" with order number 2 gives "Pump_2"; any other
                // display name leaves the result empty.
                if (deviceObj != null && deviceObj.sDeviceName != null && deviceObj.sDeviceName.Equals(currDisplayName))
                {
                    // The order number distinguishes devices that share a device name.
                    newDisplayName = deviceObj.sDeviceName + "_" + deviceObj.OrderNumber.ToString();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::AssignDisplayNameIfNeeded", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::AssignDisplayNameIfNeeded");
            }
        }
        /// <summary>
        /// change the display name if that is necessary
        /// Check the configsettings and do necessary change if needed
        /// </summary>
        public void HandleDisplayNameChange(DeviceObj deviceObj, out string newConfigSettings, out string newDisplayName)
        {
            // The settings stay empty unless a rename actually happens.
            newConfigSettings = string.Empty;
            try
            {
                TraceMe.Entry(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::HandleDisplayNameChange");

                // A null deviceObj yields an empty proposed name, so no change is made and both
                // outputs are empty.
                AssignDisplayNameIfNeeded(deviceObj, out newDisplayName);
                if (!newDisplayName.Equals(""))
                {
                    if (deviceObj != null)
                    {
                        ChangeDisplayName(deviceObj, newDisplayName, out newConfigSettings);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::HandleDisplayNameChange", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::HandleDisplayNameChange");
            }
        }
        /// <summary>
        /// Update configsettigns
        /// </summary>
        public void UpdateConfigSettings(string deviceID, string newConfigSetting)
        {
            try
            {
                TraceMe.Entry(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::UpdateConfigSettings");
                // Only the first module whose DevID equals deviceID exactly (case-sensitive) is
                // updated; an unknown ID changes and saves nothing.
                IVoyModule[] moduleArray = this.m_InstrConfig.GetConfiguredModule();

                for (int i = 0; i < moduleArray.Length; i++)
                {
                    if (moduleArray[i].DevID.Equals(deviceID))
                    {
                        moduleArray[i].ConfigXML = newConfigSetting;
                        m_InstrConfig.SetConfiguredModule(moduleArray[i]);
                        // The whole instrument configuration is saved to the default config XML
                        // location right after the module is updated, so the change persists.
                        this.m_InstrConfig.SaveInstrConfig(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetDefaultInstrConfigXml());
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::UpdateConfigSettings", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::UpdateConfigSettings");
            }
        }
        /// <summary>
        /// Update new configSettings and distribute the new ConfigSettings to every one
        /// </summary>
        public void DistributeNewConfigSettings(string deviceID, string newConfigXML)
        {
            try
            {
                TraceMe.Entry(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::DistributeNewConfigSettings");
                // The stored configuration is updated first, so it is saved even when there is no
                // event handler to notify.
                UpdateConfigSettings(deviceID, newConfigXML);

                // d is the event callback; without one, the new settings are saved but no event is
                // raised.
                if (d != null)
                {
                    TallalorVoyEvents evt = new TallalorVoyEvents();
                    evt.EventMsg = newConfigXML;
                    evt.EventSourceID = deviceID;
                    evt.EventType = (int)TallalorVoyEngEventType.DEVICE_CONFIG;
                    evt.EventState = (int)TallalorVoyDeviceEventState.STATE;
                    string serializedEvt = evt.Serialize();

                    // The event carries the new config XML as its message and the device ID as its
                    // source, serialized and sent under the "Config" name.
                    d("Config", serializedEvt);

                    string traceMsg = String.Format("New Configsettings for device: {0} is {1}", deviceID, newConfigXML);
                    TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::DistributeNewConfigSettings", traceMsg);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::DistributeNewConfigSettings", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::DistributeNewConfigSettings");
            }
        }

        ///<summary>Change config settings </summary>
        ///<return>int</return>
        public int SetConfigSettings(string[] deviceIDs, string[] configSettings)
        {
            // The return value is always 1 on success; failures are signalled by exceptions, not
            // by the return code.
            int ret = 1;

            try
            {
                TraceMe.Entry(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::SetConfigSettings");

                // deviceIDs and configSettings are parallel arrays: entry i of configSettings
                // belongs to entry i of deviceIDs.
                for (int i = 0; i < deviceIDs.Length; i++)
                {
                    for (int j = 0; j < m_deviceObjList.Count; j++)
                    {
                        // Each ID is compared with every cached device object's resource name,
                        // exactly and case-sensitively. A duplicate name gets the download once
                        // per match, and an unknown ID is skipped without error.
                        if (m_deviceObjList[j].sResourceName.Equals(deviceIDs[i]))
                        {
                            // The unified control interface is used when present; the plain
                            // control interface is tried only when it is null. A device with
                            // neither is skipped.
                            if (m_deviceObjList[j].UnifiedControlIF != null)
                            {
                                Agilent.RapidControl.UnifiedControlInterfaces.IRCUnifiedControlIFBase udObj =
                                    m_deviceObjList[j].UnifiedControlIF as Agilent.RapidControl.UnifiedControlInterfaces.IRCUnifiedControlIFBase;

                                // The unified download also receives j, the device's position in
                                // m_deviceObjList.
                                udObj.DownloadConfigSettings(j, configSettings[i]);
                                // After each download the new settings are saved to the instrument
                                // configuration and broadcast as a Config event.
                                DistributeNewConfigSettings(deviceIDs[i], configSettings[i]);

                                string traceMsg = string.Format("change config setting for device: {0}, config: {1}", deviceIDs[i], configSettings[i]);
                                TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::SetConfigSettings", traceMsg);
                            }
                            else if (m_deviceObjList[j].ControlIF != null)
                            {
                                // The plain control interface downloads the settings without the
                                // device's list position.
                                Agilent.RapidControl.ControlInterfaces.IRCControlIFBase cObj =
                                    m_deviceObjList[j].ControlIF as Agilent.RapidControl.ControlInterfaces.IRCControlIFBase;

                                cObj.DownloadConfigSettings(configSettings[i]);
                                DistributeNewConfigSettings(deviceIDs[i], configSettings[i]);
                                string traceMsg = string.Format("change config setting for device: {0}, config:{1}", deviceIDs[i], configSettings[i]);
                                TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::SetConfigSettings", traceMsg);
                            }

                        }
                    }
                }

                // If any download or broadcast throws, the remaining devices are not processed and
                // the error is rethrown after tracing.
                return ret;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::SetConfigSettings", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::SetConfigSettings");
            }

        }

        ///<summary>indicates if engine core has any run in progress</summary>
        ///<param name="isRunning">Indicates whether engine core has any run in progress.</param>
        ///<return>int</return>
        public int IsRunning(out bool isRunning)
        {
            int ret = 0;
            try
            {
                // Taking the command lock means this query waits for any command that holds the
                // lock, such as a set-point operation.
                lock (m_commandLockObj)
                {
                    TraceMe.Entry(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::IsRunning");

                    BrameVanRunner runner = BrameVanRunner.Instance;
                    // The running state comes from the runner singleton, and the method returns 1
                    // once it has been read.
                    isRunning = runner.IsRunning;

                    ret = 1;
                    return ret;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::IsRunning", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENG_CORE, "TallalorVoyAcgEngCore::IsRunning");
            }
        }
    }

    #endregion
}
