/*
 * Keeps one setpoint UI control and one driver data-access object per configured device ID, and
 * moves setpoint values between the two. Init must run before InitializeSCICUIs, because
 * InitializeSCICUIs reads the instrument mode and acquisition engine that Init stores.
 * InitializeSCICUIs registers the control, the driver object and a device object for one device.
 * The load, save, apply and offline-update methods then work per device, keyed by those IDs,
 * through setpoint objects derived from each driver. Most of these paths also record the latest
 * setpoint object in a reset cache that Reset reads back into the controls. CleanUp releases the
 * COM objects it holds and nulls the maps, so it has to be the last call.
 */
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using IAgtVoyContextInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContextInfo;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.QuareTra;
using System.Globalization;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using AgtVoyAcgEngLib;
using AgtPicDeviceSetpointUIControl;
using HpChemIfc;
using INSTIFACETYPELIBLib;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using AGTPICAPPPLUGINIFCLib;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    internal class SCICDeviceManager
    {
        #region Private Fields
        /// <summary>
        /// Setpoint UI controls keyed by device ID with ordinal comparison. Every per-device loop
        /// in this class enumerates this map's keys: load, save, apply, dirty and consistency
        /// checks, context, run state and read-only mode.
        /// </summary>
        Dictionary<string, SCICSPUIControl> m_SCICMethodUIs = new Dictionary<string, SCICSPUIControl>(StringComparer.Ordinal);
        /// <summary>
        /// Driver data-access object per device ID, filled by InitializeSCICUIs. GetResourceName,
        /// GetDeviceObject and the setpoint methods all look the driver up here by the same key.
        /// </summary>
        Dictionary<string, IChemDataAccess> m_DDIMO = new Dictionary<string, IChemDataAccess>(StringComparer.Ordinal);
        /// <summary>
        /// Reset cache holding the most recent setpoint object per device. LoadSCICMethod and
        /// SaveSCICMethod clear it before they refill it. LoadDeviceMethod, SaveSCICMethod and
        /// UpdateMethodForOffline write entries, Reset reads them, and CleanUp releases them
        /// through the services utility.
        /// </summary>
        Dictionary<string, IChemDataAccess> m_ResetCacheForSCICMethods = new Dictionary<string, IChemDataAccess>(StringComparer.Ordinal);
        /// <summary>
        /// Device objects built by GetDeviceObject, one per initialized device. The public property
        /// hands out this same instance and can replace it.
        /// </summary>
        Dictionary<string, IDeviceObj> m_MethodDeviceObjList = new Dictionary<string, IDeviceObj>();
        /// <summary>
        /// Services utility created in the constructor. It derives setpoint objects from a driver,
        /// checks for and saves setpoint files, and releases setpoint objects.
        /// </summary>
        AGTPICSYSSERVICESLib.IUtility m_PicSysServices;
        ConfigHelper m_ConfigHelper;
        IAgtVoyAcqEng m_AcqEng;
        /// <summary>
        /// Holds only the last control that cast to IAgtPicContext during ApplyContext; CleanUp
        /// detaches the context from this one control.
        /// </summary>
        IAgtPicContext m_Context;
        /// <summary>
        /// Context wrapper built from the context info in ApplyContext; each call replaces it, and
        /// every control that accepts a context is handed this same wrapper.
        /// </summary>
        IApplicationContextInfo m_pContextInso;
        IAgtVoyContextInfo m_VoyContextInfo;
        InstrumentMode m_instrMode;
        /// <summary>
        /// Stored by SetReadonlyMode. NotifyRunState reads it to decide whether a not-running
        /// notification reaches the controls.
        /// </summary>
        bool m_readOnlyMode;
        bool m_enableLCSPUI;
        bool m_enableMSSPUI;
        #endregion
        #region Public Fields
        /// <summary>
        /// Returns the live map, not a copy. InitializeSCICUIs adds to whatever instance is
        /// current, so a replacement set here must be non-null and must not already hold the device
        /// ID being initialized.
        /// </summary>
        public Dictionary<string, IDeviceObj> MethodDeviceObjList
        {
            get { return m_MethodDeviceObjList;}
            set { m_MethodDeviceObjList = value;}
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Stores the configuration helper used by InitializeSCICUIs and UpdateMethodForOffline,
        /// then creates the services COM object. A failure creating it is traced and rethrown, so
        /// no instance exists without the utility.
        /// </summary>
        public SCICDeviceManager(ConfigHelper configHelper)
        {
            TraceMe.TR_SET_MODULE("MethodPane");
            TraceMe.Entry(TraceLevel.Info, "SCICDeviceManager.ctor");
            try
            {
                m_ConfigHelper = configHelper;
                m_PicSysServices = new AGTPICSYSSERVICESLib.Utility();
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevel.Info, "SCICDeviceManager.ctor", e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "SCICDeviceManager.ctor");
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// The release order matters. Contexts are detached first, then the controls are cleaned
        /// up. Next the context wrapper is released, then the cached setpoint objects are released
        /// through the services utility. The utility itself is released last, because the cache
        /// release loop still calls into it.
        /// </summary>
        public void CleanUp()
        {
            TraceMe.Entry(TraceLevel.Verbose, "SCICDeviceManager.CleanUp");
            try
            {
                //Clean up contexts first
                if (m_Context != null)
                {
                    // Detaches the context from the last control that received it in ApplyContext,
                    // before the runtime callable wrapper is released below.
                    m_Context.SetContext(null);
                    m_Context.SetContext(null);
                    if (Marshal.IsComObject(m_Context))
                    {
                        Marshal.ReleaseComObject(m_Context);
                    }
                    m_Context = null;
                }

                // now clean up setpoint UIs
                if (m_SCICMethodUIs != null)
                {
                    // The map is cleared only after this loop ends, because changing a Dictionary
                    // while it is being enumerated throws InvalidOperationException.
                    foreach (var keyValuePair in m_SCICMethodUIs)
                    {
                        SCICSPUIControl spUIControl = null;
                        m_SCICMethodUIs.TryGetValue(keyValuePair.Key, out spUIControl);
                        if (spUIControl != null)
                        {
                            spUIControl.CleanUp();
                            spUIControl = null;
                        }
                    }
                    m_SCICMethodUIs.Clear();
                }

                // From here on the driver map is null, so any method that looks up a driver cannot
                // run after CleanUp.
                m_DDIMO = null;

                //Release device objects and contexts.
                if (m_pContextInso != null && Marshal.IsComObject(m_pContextInso))
                {
                    Marshal.ReleaseComObject(m_pContextInso);
                    m_pContextInso = null;
                }

                //Release IMO in cache.
                foreach (var kvp in m_ResetCacheForSCICMethods)
                {
                    try
                    {
                        m_PicSysServices.ReleaseIMO(kvp.Value);
                    }
                    catch(ArgumentException)
                    {
                        // no action needed. this can happen if we try to release garbage IMO (trying to release it before it has been
                        // Set() on CIC (device driver has not been refreshed that is interate with CIC)
                    }
                }
                m_ResetCacheForSCICMethods.Clear();

                // Released only after the loop above, since ReleaseIMO is a call on this object.
                if (m_PicSysServices != null && Marshal.IsComObject(m_PicSysServices))
                {
                    Marshal.ReleaseComObject(m_PicSysServices);
                    m_PicSysServices = null;
                }

                m_MethodDeviceObjList = null;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevel.Info, "SCICDeviceManager.CleanUp", e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, "SCICDeviceManager.CleanUp");
            }
        }
        /// <summary>
        /// Only stores the mode and engine. InitializeSCICUIs reads both, and NotifyRunState reads
        /// the mode, so this call must come first.
        /// </summary>
        public void Init(IAgtVoyAcqEng acqEng, InstrumentMode instrMode)
        {         
            TraceMe.Entry(TraceLevel.Verbose, "SCICDeviceManager.Init");
            m_instrMode = instrMode;
            m_AcqEng = acqEng;
            TraceMe.Exit(TraceLevel.Verbose, "SCICDeviceManager.Init");
        }
        /// <summary>
        /// Builds everything for one device in a fixed order: the control is registered and
        /// initialized, then the driver object is obtained, stored and attached to the control, and
        /// finally a device object is built from the stored driver. Calling it twice with the same
        /// deviceID throws ArgumentException at the first Add.
        /// </summary>
        public void InitializeSCICUIs(string deviceID, out SCICSPUIControl scicUI, out string displayName)
        {
            TraceMe.Entry(TraceLevel.Verbose, "SCICDeviceManager.InitializeSCICUIs");
            try
            {
                IVoyModule module = m_ConfigHelper.GetConfiguredModule(deviceID);
                // The 'as' cast gives null for a module type that is not an IVoySCICModuleType;
                // the else branch then throws a user message naming deviceID.
                IVoySCICModuleType moduleType = m_ConfigHelper.GetModuleType(deviceID) as IVoySCICModuleType;

                if (moduleType != null)
                {
                    displayName = moduleType.DisplayName;
                    scicUI = new SCICSPUIControl(moduleType.SetpointUIProgID, "", true, moduleType.SetpointUILicenseKey);
                    // The control is registered before Init and before any driver work, so
                    // GetSetpointUI can find it as soon as this line has run.
                    m_SCICMethodUIs.Add(deviceID, scicUI);
                    IAgtPicDeviceSetpointUI ifcSCICControl = (IAgtPicDeviceSetpointUI)scicUI;
                    ifcSCICControl.Init();
                    object ddimo = null;

                    // Only an offline instrument whose driver type ID matches one of the two
                    // listed values creates its driver locally. Every other case, online included,
                    // asks the acquisition engine for the driver.
                    if (InstrumentMode.Offline == m_instrMode)
                    {
                        if (string.Equals(moduleType.DeviceDriverIMOTypeID, "442", StringComparison.OrdinalIgnoreCase) || string.Equals(moduleType.DeviceDriverIMOTypeID, "427", StringComparison.OrdinalIgnoreCase))
                        {
                            // Creates the driver COM object from its ProgID. If the ProgID is not
                            // registered, Type.GetTypeFromProgID returns null and
                            // Activator.CreateInstance throws, which the outer catch traces and
                            // rethrows.
                            ddimo = Activator.CreateInstance(Type.GetTypeFromProgID(moduleType.DeviceDriverIMOProgID), true);
                            IChemInstrumentComponent ddInterface = ddimo as IChemInstrumentComponent;
                            if (ddInterface == null)
                            {
                                throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Information, Resource1.IDS_FAILED_TO_CREATE_QTOF_DDIMO));
                            }
                            object info = null;
                            object returnVal = null;
                            object param1 = null;
                            object param2 = null;
                            // Initializes the new driver with a resource name made of model number
                            // and ordinal joined by an underscore, for example model "ABC" and
                            // ordinal 1 give "ABC_1". GetResourceName builds the same format later
                            // from the driver's configuration.
                            ddInterface.DoOperation(module.ModelNumber + "_" + module.OrdinalNumber.ToString(), ACQ_OpCodes.ACQO_Initialize, ref info, ref returnVal, ref param1, ref param2);
                        }
                        else
                        {
                            ddimo = m_AcqEng.GetSCICDDIMO(deviceID);
                        }
                    }
                    else
                    {
                        ddimo = m_AcqEng.GetSCICDDIMO(deviceID);
                    }

                    // The entry is stored before the null check. A driver without IChemDataAccess
                    // ends initialization here with a user message, before it is attached to the
                    // control.
                    IChemDataAccess ddimoData = ddimo as IChemDataAccess;
                    m_DDIMO.Add(deviceID, ddimoData);

                    if (ddimoData == null)
                    {
                        throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Information, Resource1.IDS_GETSCICDDIMO_FAILED));
                    }
                    try
                    {
                        // Online, the driver is always attached to the control. Offline, it is
                        // attached unless the module's device name equals MSQQQ, compared
                        // case-insensitively.
                        if (m_instrMode == InstrumentMode.Online)
                        {
                            ifcSCICControl.SetDeviceDriver(ddimo as IChemInstrumentComponent);
                        }
                        else
                        {
                            // MSQQQ device driver uses Query instead of GetData calls to construct the SPIMO.
                            if (!string.Equals(module.DevName, "MSQQQ", StringComparison.OrdinalIgnoreCase))
                            {
                                ifcSCICControl.SetDeviceDriver(ddimo as IChemInstrumentComponent);
                            }
                        }
                    }
                    finally
                    {
                        // Only drops the local reference; the driver object itself stays reachable
                        // through the driver map.
                        ddimo = null;
                    }

                    // GetDeviceObject reads the driver map, so it has to run after the driver was
                    // stored above.
                    IDeviceObj deviceObj = GetDeviceObject(deviceID, moduleType);
                    m_MethodDeviceObjList.Add(deviceID, deviceObj);
                    // Both dirty flags start cleared, so a freshly initialized control does not
                    // count as changed for IsSCICMethodUIsDirty, ApplySCICMethod or Reset.
                    ifcSCICControl.ApplyDirty = false;
                    ifcSCICControl.SaveDirty = false;
                }
                else
                {
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Information, string.Format(CultureInfo.CurrentCulture, Resource1.IDS_FAILED_TO_CREATE_METHODUI, deviceID)));
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevel.Info, "SCICDeviceManager.InitializeSCICUIs", e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, "SCICDeviceManager.InitializeSCICUIs");
            }
        }
        /// <summary>
        /// The device object is flagged as an MS device and not an RC device. It takes its type ID
        /// from the module's setpoint type ID and its order number from the device ID, and it holds
        /// the driver object stored for that ID.
        /// </summary>
        private IDeviceObj GetDeviceObject(string deviceId, IVoySCICModuleType scicModule)
        {
            const string methodName = "SCICDeviceManager.GetDeviceObject";
            TraceMe.Entry(TraceLevel.Info, methodName);

            try
            {
                // create the device object
                IDeviceObj deviceObj = new DeviceObj();

                // initialize the general properties                
                deviceObj.IsRCDevice = false; // scic is not an rc device
                deviceObj.ISMSDevice = true; // MS device
                deviceObj.sResourceName = deviceId;

                // initialize the device type ID
                int iDeviceTypeID = 0;
                // When SetpointIMOTypeID does not parse as an integer, typeID keeps whatever
                // default DeviceObj gives it.
                if (Int32.TryParse(scicModule.SetpointIMOTypeID, out iDeviceTypeID))
                {
                    deviceObj.typeID = iDeviceTypeID;
                }

                // initialize the order number
                int iOrderNum = 0;
                // Precondition: deviceId contains an underscore. The text after the first
                // underscore becomes the order number, so "ABC_2" gives 2. "ABC_x" leaves
                // OrderNumber at its default, and an ID without an underscore makes devID[1] throw
                // IndexOutOfRangeException, which is traced and rethrown.
                string[] devID = deviceId.Split('_');
                if (Int32.TryParse(devID[1], out iOrderNum))
                {
                    deviceObj.OrderNumber = iOrderNum;
                }

                // initialize the CIC driver/DDIMO object
                IChemDataAccess cicDriver;
                // TryGetValue sets cicDriver to null when no driver was stored for this ID, and
                // the device object then carries null.
                m_DDIMO.TryGetValue(deviceId, out cicDriver);
                deviceObj.IChemDastaAccess = cicDriver;

                return deviceObj;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, methodName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Detail, methodName);
            }

        }
        /// <summary>
        /// Returns the registered control through its setpoint UI interface, or null for an unknown
        /// device ID. TryGetValue does not throw on a missing key.
        /// </summary>
        public IAgtPicDeviceSetpointUI GetSetpointUI(string deviceId)
        {
            TraceMe.Entry(TraceLevel.Info, "SCICDeviceManager.GetSetpointUI");
            try
            {
                SCICSPUIControl spUI;
                m_SCICMethodUIs.TryGetValue(deviceId, out spUI);
                return spUI;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, "SCICDeviceManager.GetSetpointUI", ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Detail, "SCICDeviceManager.GetSetpointUI");
            }
        }
        /// <summary>
        /// The reset cache is emptied first, then every registered device is loaded, and each load
        /// refills its own entry. An exception from one device stops the loop, so devices after it
        /// are not loaded and have no reset entry.
        /// </summary>
        public void LoadSCICMethod()
        {
            TraceMe.Entry(TraceLevel.Verbose, "SCICDeviceManager.LoadSCICMethod");
            try
            {
                Dictionary<string, SCICSPUIControl>.Enumerator enumerator = m_SCICMethodUIs.GetEnumerator();

                // clear the reset cache before loading new method
                m_ResetCacheForSCICMethods.Clear();

                while (enumerator.MoveNext())
                {
                    LoadDeviceMethod(enumerator.Current.Key);
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevel.Info, "SCICDeviceManager.LoadSCICMethod", e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, "SCICDeviceManager.LoadSCICMethod");
            }
        }
        /// <summary>
        /// Derives a setpoint object from the device's driver and reads its "objtype". It passes
        /// both to the driver's load-setpoint operation, shows the object that comes back in the
        /// control, and caches that object for Reset. A device without a registered control is
        /// skipped without error.
        /// </summary>
        public void LoadDeviceMethod(string deviceId)
        {
            SCICSPUIControl spuiControl = null;
            HpChemIfc.IChemDataAccess scicDDIMO = null;
            object spimo = null;
            object DDIMOinstance0 = null;
            object DDIMOinstance1 = null;
            object DDIMOinstance2 = null;
            object param1 = null;
            object param2 = null;

            const string methodName = "SCICDeviceManager.LoadDeviceMethod";
            TraceMe.Entry(TraceLevel.Info, methodName);
            try
            {
                m_SCICMethodUIs.TryGetValue(deviceId, out spuiControl);
                if (spuiControl != null)
                {
                    IChemDataAccess cicDdimo;
                    m_DDIMO.TryGetValue(deviceId, out cicDdimo);
                    IAgtPicDeviceSetpointUI spUI = spuiControl;
                    // create a spimo instance from dimo
                    m_PicSysServices.GetSetpointIMOfromDDIMO("", cicDdimo, AGTPICSYSSERVICESLib.IMO_ACCESS_MODE_ENUM.dAccessPrimary, ref spimo);

                    scicDDIMO = spimo as IChemDataAccess;
                    // The "objtype" value goes in as the second ref argument of the operation
                    // below, and the setpoint object itself goes in as the first.
                    DDIMOinstance0 = scicDDIMO.Get("objtype", "VARIANT", 0);
                    DDIMOinstance1 = scicDDIMO;
                    DDIMOinstance2 = DDIMOinstance0;

                    //create a new instance of SPIMO
                    string resourceName = GetResourceName(deviceId);
                    IChemInstrumentComponent instrComponent = cicDdimo as IChemInstrumentComponent;
                    IChemDataAccess spimoDataAccess = null;
                    try
                    {
                        instrComponent.DoOperation(resourceName, ACQ_OpCodes.ACQO_LoadSetpoint, ref DDIMOinstance1,
                            ref DDIMOinstance2, ref param1, ref param2);
                        // The first ref argument is read back after the call, so whatever object
                        // the driver leaves there is what the control shows and what the reset
                        // cache keeps.
                        spimoDataAccess = DDIMOinstance1 as IChemDataAccess;
                        spUI.ReadFromSPIMOToUI(spimoDataAccess as _ComstubDLL);
                        // Loading into the control does not count as an unsaved edit, so
                        // IsSCICMethodUIsDirty stays false for this device.
                        spUI.SaveDirty = false;
                        //cache the IMO for reset
                        AddOrUpdateResetCacheForSCICMethods(deviceId, spimoDataAccess);
                    }
                    finally
                    {
                        // Only drops local references; the loaded object stays referenced by the
                        // reset cache.
                        if (spimoDataAccess != null)
                        {
                            spimoDataAccess = null;
                        }
                        resourceName = null;
                        instrComponent = null;
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevel.Info, methodName, e);
                throw;
            }
            finally
            {
                spuiControl = null;
                scicDDIMO = null;
                spimo = null;
                DDIMOinstance1 = null;
                DDIMOinstance0 = null;
                DDIMOinstance2 = null;

                TraceMe.Exit(TraceLevel.Detail, methodName);
            }
        }
        /// <summary>
        /// Restores a control from its cached setpoint object only when the device has a reset
        /// entry and both its apply and save flags are set. For example, a control with SaveDirty
        /// true but ApplyDirty false is left unchanged. The flags themselves are not cleared here.
        /// </summary>
        public void Reset()
        {
            const string methodName = "SCICDeviceManager.Reset";
            TraceMe.Entry(TraceLevel.Info, methodName);
            try
            {
                IAgtPicDeviceSetpointUI spUIControl = null;

                foreach (string deviceId in m_ResetCacheForSCICMethods.Keys)
                {
                    SCICSPUIControl spUI = null;
                    m_SCICMethodUIs.TryGetValue(deviceId, out spUI);
                    spUIControl = spUI;
                    if (spUIControl != null && spUIControl.ApplyDirty && spUIControl.SaveDirty)
                    {
                        //Reset as while closing the method editor when method hasn't been saved.
                        spUIControl.ReadFromSPIMOToUI(m_ResetCacheForSCICMethods[deviceId] as _ComstubDLL);
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevel.Info, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, methodName);
            }
        }
        /// <summary>
        /// Updates both the UI component as well as the IMO cache
        /// </summary>
        /// <param name="methodPath"></param>
        public void LoadSCICSetPointsFrom(string methodPath, string deviceID)
        {
            TraceMe.Entry(TraceLevel.Verbose, "SCICDeviceManager.LoadSCICSetPointsFrom");

            try
            {

                // A null path is rejected with a user message. An empty string passes, skips the
                // existence check below and is handed on to GetSetpointIMOfromDDIMO as is.
                if (methodPath == null)
                {
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Information, string.Format(CultureInfo.CurrentCulture,
                        Resource1.IDS_DEF_METHOD_PATH_NULL, deviceID)));
                }

                IChemDataAccess cicDdimo;
                m_DDIMO.TryGetValue(deviceID, out cicDdimo);

                //Checking the availablility of SPIMO from DDIMO cache, before loading
                bool bSpimoFound;
                // A non-empty path is first checked for a setpoint object derived from this
                // device's driver; when none exists, a user message naming the device is thrown
                // before anything is fetched.
                if (!string.IsNullOrEmpty(methodPath))
                {
                    bSpimoFound = m_PicSysServices.DoesSPIMOfromDDIMOExist(methodPath, cicDdimo);
                    if (!bSpimoFound)
                    {
                        throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Information, string.Format(CultureInfo.CurrentCulture,
                            Resource1.IDS_NOSP_IN_DEFMETHOD, deviceID)));
                    }
                }

                object spimo = null;
                IChemDataAccess spimoDataAccess = null;
                SCICSPUIControl scic = null;
                IAgtPicDeviceSetpointUI scicSPUIControl = null;

                try
                {
                    //fetching the spimo from DDIMO cache
                    m_PicSysServices.GetSetpointIMOfromDDIMO(methodPath, cicDdimo, AGTPICSYSSERVICESLib.IMO_ACCESS_MODE_ENUM.dAccessSecondary, ref spimo);
                    spimoDataAccess = spimo as IChemDataAccess;

                    if (spimoDataAccess == null)
                    {
                        throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Information,
                            string.Format(CultureInfo.CurrentCulture, Resource1.IDS_NULL_SPIMO, deviceID)));
                    }

                    // A device without a registered control still has its fetched object released
                    // in the finally block; only the UI update is skipped.
                    m_SCICMethodUIs.TryGetValue(deviceID, out scic);
                    scicSPUIControl = scic;

                    if (scicSPUIControl != null)
                    {
                        scicSPUIControl.ReadFromSPIMOToUI(spimo as _ComstubDLL);
                    }
                }
                finally
                {
                    // Runs on both success and failure, so the fetched object's runtime callable
                    // wrapper is released whether or not the UI update threw.
                    if (spimo != null)
                    {
                        if (Marshal.IsComObject(spimo)) Marshal.ReleaseComObject(spimo);
                        spimo = null;
                    }
                    spimoDataAccess = null;
                    scic = null;
                    scicSPUIControl = null;
                }

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Verbose, "SCICDeviceManager.LoadSCICSetPointsFrom", ex);
                throw;

            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, "SCICDeviceManager.LoadSCICSetPointsFrom");
            }
        }
        /// <summary>
        /// For each device, the UI values go into a primary setpoint object, which is saved to
        /// methodPath and then released. The same values then go into a secondary object, which
        /// becomes the device's reset cache entry. SaveDirty is cleared, but ApplyDirty is left as
        /// it was.
        /// </summary>
        public void SaveSCICMethod(string methodPath)
        {
            TraceMe.Entry(TraceLevel.Verbose, "SCICDeviceManager.SaveSCICMethod");
            try
            {
                Dictionary<string, SCICSPUIControl>.Enumerator enumerator = m_SCICMethodUIs.GetEnumerator();

                // clear the reset cache before saving the method
                m_ResetCacheForSCICMethods.Clear();

                while (enumerator.MoveNext())
                {
                    SCICSPUIControl spUIControl = null;
                    IAgtPicDeviceSetpointUI ifcSCICControl = null;
                    object spimo = null;

                    try
                    {
                        m_SCICMethodUIs.TryGetValue(enumerator.Current.Key, out spUIControl);

                        if (spUIControl != null)
                        {
                            IChemDataAccess ddimoData;
                            m_DDIMO.TryGetValue(enumerator.Current.Key, out ddimoData);

                            ifcSCICControl = spUIControl;
                            m_PicSysServices.GetSetpointIMOfromDDIMO("", ddimoData, AGTPICSYSSERVICESLib.IMO_ACCESS_MODE_ENUM.dAccessPrimary, ref spimo);

                            ifcSCICControl.WriteUISPToSPIMO(spimo as _ComstubDLL);
                            //Save the Setpoint to .m file on the disk
                            m_PicSysServices.SaveAsSetpointIMO(methodPath, spimo);
                            //Release the scratch
                            m_PicSysServices.ReleaseIMO(spimo);

                            //SetpointUI Cache is updated
                            object cacheSpimo = null;
                            // A second object, fetched in secondary access mode, gets the same UI
                            // values and is kept for Reset, while the saved scratch object is
                            // released.
                            m_PicSysServices.GetSetpointIMOfromDDIMO("", ddimoData, AGTPICSYSSERVICESLib.IMO_ACCESS_MODE_ENUM.dAccessSecondary, ref cacheSpimo);
                            ifcSCICControl.WriteUISPToSPIMO(cacheSpimo as _ComstubDLL);
                            AddOrUpdateResetCacheForSCICMethods(enumerator.Current.Key, cacheSpimo as IChemDataAccess);
                            ifcSCICControl.SaveDirty = false;
                        }
                    }
                    finally
                    {
                        // Runs even when saving threw, so the local reference to the scratch
                        // object is dropped and its wrapper released.
                        if (spimo != null)
                        {
                            if (Marshal.IsComObject(spimo)) Marshal.ReleaseComObject(spimo);
                            spimo = null;
                        }

                        spUIControl = null;
                        ifcSCICControl = null;
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevel.Info, "SCICDeviceManager.SaveSCICMethod", e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, "SCICDeviceManager.SaveSCICMethod");
            }
        }
        /// <summary>
        /// Handles only devices whose control has ApplyDirty set. It writes the UI values into a
        /// primary setpoint object and reads that object's "objtype". When "objtype" is one of the
        /// three listed values, the object goes to the driver's update-setpoint operation.
        /// ApplyDirty is then cleared for every dirty device, whether its type matched or not.
        /// </summary>
        public void ApplySCICMethod()
        {
            TraceMe.Entry(TraceLevel.Verbose, "SCICDeviceManager.ApplySCICMethod");
            try
            {
                Dictionary<string, SCICSPUIControl>.Enumerator enumerator = m_SCICMethodUIs.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    SCICSPUIControl spUIControl = null;
                    IAgtPicDeviceSetpointUI ifcSCICControl = null;
                    HpChemIfc.IChemDataAccess scicDdimo = null;
                    object rawImo = null;

                    try
                    {
                        m_SCICMethodUIs.TryGetValue(enumerator.Current.Key, out spUIControl);
                        if (spUIControl != null)
                        {
                            ifcSCICControl = spUIControl;
                            // Query CIC method dirty flag to see if Apply to method need to be be processed
                            bool bDirty = ifcSCICControl.ApplyDirty;

                            if (bDirty)
                            {
                                IChemDataAccess ddimoData;
                                m_DDIMO.TryGetValue(enumerator.Current.Key, out ddimoData);
                                m_PicSysServices.GetSetpointIMOfromDDIMO("", ddimoData, AGTPICSYSSERVICESLib.IMO_ACCESS_MODE_ENUM.dAccessPrimary, ref rawImo);
                                ifcSCICControl.WriteUISPToSPIMO(rawImo as _ComstubDLL);

                                scicDdimo = rawImo as IChemDataAccess;
                                // "objtype" is compared through ToString with an ordinal match, so
                                // only the exact strings "192", "195" or "85" trigger the driver
                                // update.
                                object spimoInstance1 = scicDdimo.Get("objtype", "VARIANT", 0);
                                object spimoInstance2 = scicDdimo;
                                object spimoInstance3 = spimoInstance1;
                                object spimoInstance4 = null;
                                object spimoInstance5 = null;
                                IChemInstrumentComponent instrComponent = null;
                                try
                                {
                                    string deviceType = spimoInstance1.ToString();

                                    // SetSetpointMethodNow
                                    if (deviceType.Equals("192", StringComparison.Ordinal) || deviceType.Equals("195", StringComparison.Ordinal) || deviceType.Equals("85", StringComparison.Ordinal))
                                    {
                                        string resName = GetResourceName(enumerator.Current.Key);
                                        instrComponent = ddimoData as IChemInstrumentComponent;
                                        instrComponent.DoOperation(resName, ACQ_OpCodes.ACQO_UpdateSetpoint, ref spimoInstance2, ref spimoInstance3, ref spimoInstance4, ref spimoInstance5);
                                    }
                                    // Reached only when the update operation did not throw; on an
                                    // exception ApplyDirty stays set and the outer catch rethrows.
                                    ifcSCICControl.ApplyDirty = false;
                                }
                                finally
                                {
                                    // spimoInstance2 is the same object fetched as rawImo, so
                                    // releasing it here releases the primary setpoint object
                                    // written above.
                                    if (spimoInstance2 != null)
                                    {
                                        if (Marshal.IsComObject(spimoInstance2)) Marshal.ReleaseComObject(spimoInstance2);
                                        spimoInstance2 = null;
                                    }
                                    spimoInstance3 = null;
                                    spimoInstance4 = null;
                                    spimoInstance5 = null;
                                    instrComponent = null;
                                }
                            }
                        }
                    }
                    finally
                    {
                        rawImo = null;
                        ifcSCICControl = null;
                        scicDdimo = null;
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevel.Info, "SCICDeviceManager.ApplySCICMethod", e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, "SCICDeviceManager.ApplySCICMethod");
            }
        }
        /// <summary>
        /// Reports only SaveDirty, not ApplyDirty. The loop stops at the first control with
        /// SaveDirty set. With no registered controls, or none with the flag set, the result is
        /// false.
        /// </summary>
        public bool IsSCICMethodUIsDirty()
        {
            TraceMe.Entry(TraceLevel.Verbose, "SCICDeviceManager::IsSCICMethodUIsDirty()");
            try
            {
                bool isDirty = false;

                Dictionary<string, SCICSPUIControl>.Enumerator enumerator = m_SCICMethodUIs.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    SCICSPUIControl spUIControl = null;
                    m_SCICMethodUIs.TryGetValue(enumerator.Current.Key, out spUIControl);
                    if (spUIControl != null)
                    {
                        IAgtPicDeviceSetpointUI ifcSCICControl = spUIControl;
                        if (ifcSCICControl != null)
                        {
                            isDirty = ifcSCICControl.SaveDirty;
                            if (isDirty)
                            {
                                TraceMe.TracePrint(9, "IsSCICMethodUIsDirty", "SCIC SPUIs are dirty! exiting from while loop.");
                                break;
                            }
                        }
                    }
                }
                return isDirty;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Verbose, "IsSCICMethodUIsDirty", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, "SCICDeviceManager::IsSCICMethodUIsDirty()");
            }
        }
        /// <summary>
        /// Wraps the context info once and hands the same wrapper to every control that implements
        /// IAgtPicContext, calling PreSetContext before SetContext. The m_Context field ends up
        /// holding the cast result for the last control enumerated, so it is null if that control
        /// does not implement the interface.
        /// </summary>
        public void ApplyContext(IAgtVoyContextInfo voyContextInfo)
        {
            string methodName = "SCICDeviceManager.ApplyContext";
            int traceLevel = TraceLevel.Summary;
            TraceMe.Entry(traceLevel, methodName);

            try
            {
                m_VoyContextInfo = voyContextInfo;
                m_pContextInso = new Context(voyContextInfo);

                foreach (KeyValuePair<string, SCICSPUIControl> kvPair in m_SCICMethodUIs)
                {
                    if (kvPair.Value != null)
                    {
                        m_Context = kvPair.Value as IAgtPicContext;
                        if (m_Context != null)
                        {
                            m_Context.PreSetContext(m_pContextInso);
                            m_Context.SetContext(m_pContextInso);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, methodName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, methodName);
            }
        }
        /// <summary>
        /// Stores the flag before notifying the controls. NotifyRunState reads it later, so a
        /// not-running notification is withheld from the controls while read-only mode is set.
        /// </summary>
        public void SetReadonlyMode(bool readonlyMode)
        {
            string methodName = "SCICDeviceManager::SetReadonlyMode";
            TraceMe.Entry(TraceLevel.Verbose, methodName);
            try
            {
                m_readOnlyMode = readonlyMode;

                foreach (string key in m_SCICMethodUIs.Keys)
                {
                    IAgtPicDeviceSetpointUI ctrl = m_SCICMethodUIs[key];
                    if (ctrl != null)
                    {
                        ctrl.NotifyRunState(readonlyMode);
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevel.Info, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, methodName);
            }
        }
        /// <summary>
        /// Shows a method set's setpoint object in the device's control and caches it for Reset.
        /// For the two listed driver type IDs, the object first goes through the driver's
        /// update-setpoint operation, and the object left in the first ref argument is used
        /// instead. An invalid object, a missing control or a missing driver is traced and the
        /// method returns without throwing.
        /// </summary>
        internal void UpdateMethodForOffline(string devId, IMethodSet methodSet)
        {
            const string methodName = "SCICDeviceManager.UpdateMethodForOffline";
            TraceMe.Entry(TraceLevel.Info, methodName);

            _ComstubDLL scicSpimo = null;

            try
            {
                scicSpimo = methodSet.Method as _ComstubDLL;
                if (scicSpimo == null)
                {
                    TraceMe.TraceError(TraceLevel.Info, methodName, "SPIMO returned by QuareTra component is invalid.Attempting to continue.");
                    return;
                }

                // get the setpoint UI for this device
                SCICSPUIControl scicSP = null;
                m_SCICMethodUIs.TryGetValue(devId, out scicSP);
                IAgtPicDeviceSetpointUI scicSetpointUI = scicSP;
                if (scicSetpointUI == null)
                {
                    TraceMe.TraceError(TraceLevel.Info, methodName, "Setpoint UI is null for " + devId);
                    return;
                }

                // get the file mapping ID of the SCIC to use to strip the data to display in the UI
                IVoySCICModuleType scicModuleType = m_ConfigHelper.GetModuleType(devId) as IVoySCICModuleType;
                // A device ID whose module type is not an IVoySCICModuleType leaves scicModuleType
                // null. The property access then throws, and the outer catch traces and rethrows.
                if (string.Equals(scicModuleType.DeviceDriverIMOTypeID, "442", StringComparison.OrdinalIgnoreCase) || string.Equals(scicModuleType.DeviceDriverIMOTypeID, "427", StringComparison.OrdinalIgnoreCase))
                {
                    //call to stripMethodForDevice
                    string resName = GetResourceName(devId);
                    IChemDataAccess scicDdimo;
                    m_DDIMO.TryGetValue(devId, out scicDdimo);
                    if (scicDdimo == null)
                    {
                        TraceMe.TraceError(TraceLevel.Info, methodName, "Setpoint UI is null for " + devId);
                        return;
                    }
 
                    IChemInstrumentComponent instrComponent = scicDdimo as IChemInstrumentComponent;
                    try
                    {
                        // The setpoint object goes in as the first ref argument. The other three
                        // arguments start out holding the same boxed zero.
                        object noOfInstInDDimo = scicSpimo;
                        object info = 0;
                        object returnVal = info;
                        object param1 = info;
                        object stripMethodDevice = info;

                        instrComponent.DoOperation(resName, ACQ_OpCodes.ACQO_UpdateSetpoint, ref noOfInstInDDimo, ref stripMethodDevice, ref returnVal, ref param1);

                        // The first ref argument is read back after the call, and that object, not
                        // the original method-set object, is what the control shows and the cache
                        // keeps.
                        IChemDataAccess cicDdimo = noOfInstInDDimo as IChemDataAccess;

                        // update the UI for the SCIC in the method editor dialog
                        scicSetpointUI.ReadFromSPIMOToUI(cicDdimo as _ComstubDLL);
                        // Cache this IMO for reset
                        AddOrUpdateResetCacheForSCICMethods(devId, cicDdimo);
                    }
                    finally
                    {
                         instrComponent = null;
                    }
                }
                else
                {
                    // Every other driver type shows and caches the method-set object directly,
                    // with no driver call.
                    scicSetpointUI.ReadFromSPIMOToUI(scicSpimo);
                     // Cache this IMO for reset

                    AddOrUpdateResetCacheForSCICMethods(devId, scicSpimo as IChemDataAccess);
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevel.Info, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, methodName);
            }
        }
        /// <summary>
        /// Adds or overwrites the reset entry for deviceID, so each device holds at most one cached
        /// object. A map recreated here uses the default string comparer.
        /// </summary>
        private void AddOrUpdateResetCacheForSCICMethods(string deviceID, IChemDataAccess spIMO)
        {
            const string methodName = "SCICDeviceManager.AddOrUpdateResetCacheForSCICMethods";
            TraceMe.Entry(TraceLevel.Info, methodName);

            try
            {
                if (m_ResetCacheForSCICMethods == null)
                {
                    m_ResetCacheForSCICMethods = new Dictionary<string, IChemDataAccess>();
                }
                if (m_ResetCacheForSCICMethods.ContainsKey(deviceID))
                {
                    m_ResetCacheForSCICMethods[deviceID] = spIMO;
                }
                else
                {
                    m_ResetCacheForSCICMethods.Add(deviceID, spIMO);
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevel.Info, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, methodName);
            }
        }
        /// <summary>
        /// Calls IsConsistent on every non-null control without stopping early, so the out list
        /// names every inconsistent device. For example, devices A, B and C with only B
        /// inconsistent give false and the list ["B"]. With no controls, the result is true and the
        /// list is empty.
        /// </summary>
        internal bool IsSCICMethodConsistent(out List<string> inconsistentDevIds)
        {
            const string methodName = "SCICDeviceManager.IsSCICMethodConsistent";
            TraceMe.Entry(TraceLevel.Detail, methodName);
            try
            {
                inconsistentDevIds = new List<string>();
                bool allSCICSPConsistent = true;
                foreach (string devId in m_SCICMethodUIs.Keys)
                {
                    IAgtPicDeviceSetpointUI ifcSCICControl = m_SCICMethodUIs[devId];
                    if (ifcSCICControl == null)
                    {
                        TraceMe.TracePrint(TraceLevel.Detail, methodName, "#Warning: SCIC method UI is null for device " + devId + "Attempting to continue...");
                        continue;
                    }

                    bool deviceSCICMethodconsistent = ifcSCICControl.IsConsistent();
                    if (!deviceSCICMethodconsistent)
                    {
                        inconsistentDevIds.Add(devId);
                    }
                    // The device's result was computed before this line, so the && does not skip
                    // IsConsistent for later devices after an earlier failure.
                    allSCICSPConsistent = allSCICSPConsistent && deviceSCICMethodconsistent;
                }
                return allSCICSPConsistent;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevel.Info, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Detail, methodName);
            }
        }
        /// <summary>
        /// Does nothing in offline mode. A running state is passed to every control; a not-running
        /// state is passed only when SetReadonlyMode last stored false.
        /// </summary>
        internal void NotifyRunState(bool runState)
        {
            string methodName = "SCICDeviceManager.NotifyRunState";
            TraceMe.Entry(TraceLevel.Verbose, methodName);
            try
            {
                // During offline acquisition, don't apply run state/ readonly modes
                if (m_instrMode == InstrumentMode.Offline)
                {
                    TraceMe.TracePrint(TraceLevel.Verbose, methodName, "Instrument mode is offline");
                    return;
                }

                foreach (var scic in m_SCICMethodUIs)
                {
                    IAgtPicDeviceSetpointUI ifcSCICControl = scic.Value;
                    if (ifcSCICControl == null)
                    {
                        TraceMe.TracePrint(TraceLevel.Verbose, methodName, "ifcSCICControl is null");
                        continue;
                    }

                    if (runState)
                    {
                        // We call the setpoint UI notify run state call irrespective of quick view or method editor state. The reason for this is that 
                        // the setpoint UI needs to be in the correct state since we intend a setpoint page open in the method editor when 
                        // a run is started
                        ifcSCICControl.NotifyRunState(runState);
                    }
                    else
                    {
                        // Don't apply not run state (readonly) if we are switching to quick view. We will apply runstate right before the method editor 
                        // re-opens every time
                        if (!m_readOnlyMode)
                        {
                            ifcSCICControl.NotifyRunState(runState);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevel.Info, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, methodName);
            }
        }

        /// <summary>
        /// Clears both the save and apply flags on every control, so afterwards
        /// IsSCICMethodUIsDirty returns false, ApplySCICMethod skips every device and Reset
        /// restores none.
        /// </summary>
        internal void ClearDirtyFlags()
        {
            const string methodName = "SCICDeviceManager.ClearDirtyFlags";
            TraceMe.Entry(TraceLevel.Info, methodName);
            try
            {
                foreach (var scic in m_SCICMethodUIs)
                {
                    IAgtPicDeviceSetpointUI ifcSCICControl = scic.Value;
                    if (ifcSCICControl != null)
                    {
                        ifcSCICControl.SaveDirty = false;
                        ifcSCICControl.ApplyDirty = false;
                    }
                    else
                    {
                        TraceMe.TraceWarning(TraceLevel.Info, methodName, "SCIC UI is null. Could not reset save/apply dirty flag.");
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevel.Info, methodName, e);
                throw ;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, methodName);
            }
        }
        #endregion
        /// <summary>
        /// Builds the driver's resource name from its configured component model and ordinal,
        /// joined by an underscore: model "ABC" with ordinal 2 gives "ABC_2". A device ID with no
        /// stored driver makes ddimo null and the first Get throw. Any exception is traced, and the
        /// result of AppendMessage with the resource-name message is thrown.
        /// </summary>
        private String GetResourceName(String resName)
        {
            TraceMe.Entry(TraceLevel.Summary, "SCICDeviceManager.GetResourceName");
            IChemDataAccess ddimo = null;
            try
            {
                m_DDIMO.TryGetValue(resName, out ddimo);
                object noOfInstInDDimo = ddimo.Get("configuration.ndr[ComponentModel]", "VARIANT", 0);
                object stripMethodDevice = ddimo.Get("configuration.ndr[ComponentOrdinal]", "VARIANT", 0);
                return (noOfInstInDDimo.ToString() + "_" + stripMethodDevice.ToString());
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, "SCICDeviceManager.GetResourceName", ex);
                throw BravaTro.SyvaTiaDisplayErrorMessage.AppendMessage(ex, Resource1.IDS_GET_RESOURCENAME_FAILED);
            }
            finally
            {
                ddimo = null;
                TraceMe.Exit(TraceLevel.Summary, "SCICDeviceManager.GetResourceName");
            }
        }
    }

}
