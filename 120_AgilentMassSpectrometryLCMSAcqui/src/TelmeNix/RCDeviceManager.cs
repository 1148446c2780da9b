/*
 * Manages per-device method and pretreatment editing controls: it creates them from each device's
 * module description, keeps them in dictionaries keyed by device ID, and moves settings XML
 * between them and either the acquisition engine when online, a method file object when offline,
 * or files on disk. Init must follow the constructor, and InitializeRCDeviceUIs must register a
 * device before other calls can find it. Dirty events from the controls feed a shared
 * DirtyFlagManager, which save and apply read and clear. A reset cache keeps the last loaded,
 * defaulted or saved XML per device for Reset.
 */
using IAgtVoyPretreatmentControl = Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.ITallalorVoyPretreatmentControl;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using System;
using System.Collections.Generic;
using AgtVoyAcgEngLib;   // For IAgtVoyAcqEng
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using System.Windows.Forms; // For UserControl
using Agilent.MassSpectrometry.LCMSAcquisition.TormeZa;
using Agilent.RapidControl.UI.MethodInterfaces;
using Agilent.RapidControl.UI.PretreatInterfaces;
using Agilent.RapidControl.ProcessInterfaces; // for IRCProcessIFMethod and IRCProcessIFPretreat
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.DriverStorageInterfaces;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.Types;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using IAgtVoyContextInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContextInfo;
using static Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum;
using Agilent.MassSpectrometry.LCMSAcquisition.QuareTra;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
    {
    /// <summary>
    /// All caches belong to the instance, and none are static. Method and pretreatment entries for
    /// one device share the same device ID key across the two UI dictionaries and the dirty
    /// manager. A boolean argument to the dirty manager picks the method entry (false) or the
    /// pretreatment entry (true).
    /// </summary>
    internal class RCDeviceManager
        {
        #region Members

        /// <summary>
        /// This collection has pair <DeviceId, Method UI>
        /// </summary>
        private Dictionary<string, object> m_MethodUIs = new Dictionary<string,object>(StringComparer.Ordinal);

        /// <summary>
        /// This collection has pair <DeviceId, Pretreatment UI>
        /// </summary>
        private Dictionary<string, object> m_PretreatmentUIs = new Dictionary<string,object>(StringComparer.Ordinal);

        /// <summary>
        /// This collection has pair <DeviceId, DeviceObj>
        /// Method and pretreatment processIFs are create for a device when the user
        /// double clicks on it from the graphical instrument configuration in AcqMethoPane.
        /// This collection caches the method and pretreatment processIFs obtained for a device.
        /// This collection is required when user opens a graphical Sub- pane (AcqMethodPane) and
        /// tries to establish connection using left pane tabs.
        /// In order to fix this issue this collection caches the already created process IFs
        /// for a device. These process IFs can be used when user either tries to connect to the
        /// system or download method to the device.
        /// </summary>
        private Dictionary<string, IDeviceObj> m_MethodDeviceObjList = new Dictionary<string, IDeviceObj>();

        /// <summary>
        /// This collection has pair <DeviceId, Method UI Settings as XML string>
        /// </summary>
        private Dictionary<string, string> m_ResetCacheForMethodXMLSettings = new Dictionary<string, string>(StringComparer.Ordinal);


        /// <summary>
        /// Dictionary to handle the Dirty Flag values.
        /// When a Method set is dirty, UploadCurrentMethodSet should also be dirty.
        /// When user is closing the program all the device sbould be queried for Dirty
        /// When user is trying to upload new method/sequence to the instrument data should not be queried again
        /// </summary>
        private DirtyFlagManager m_UIDirtyMgr;

        /// <summary>
        /// This member is used to cache device module details
        /// </summary>
        private ConfigHelper m_ConfigHelper;

        /// <summary>
        /// This member is used to manipulate the method related actions.
        /// </summary>
        MethodSettings m_settingMgr;

        /// <summary>
        /// This method is used to store the RC driver data.
        /// </summary>
        RCDataStore m_dataStorage;

        /// <summary>
        /// This method holds the instance of acquisition engine.
        /// </summary>
        private IAgtVoyAcqEng m_AcqEng;

        /// <summary>
        /// This member is used to identify whether the system is started in on-line or off-line mode.
        /// </summary>
        private InstrumentMode m_instrMode;

        /// <summary>
        /// This member holds the instance of voyager method file.
        /// </summary>
        private IVoyMethodFile m_voyMethodFile;


        /// <summary>
        /// Holds the last value given to SetReadOnlyMode. ApplyContextAndReadonlyMode combines it
        /// with the LC and MS permission flags, so a UI is editable only when its permission is
        /// granted and this flag is false.
        /// </summary>
        private bool m_readOnlyMode;

        /// <summary>
        /// This member holds the context info. This will have all the rules about what
        /// user can / cannot do.
        /// </summary>
        private IAgtVoyContextInfo m_voyContextInfo;

        /// <summary>
        /// The flag to indicate if the LC Method UI is enabled.
        /// </summary>
        private bool m_isEnableLCMethodUIAllowed;

        /// <summary>
        /// The flag to indicate if the MS Method UI is enabled.
        /// </summary>
        private bool m_isEnableMSMethodUIAllowed;
        #endregion

        #region Properties
        /// <summary>
        /// Exposes the live cache itself, not a copy. ResolveMethod reads it in offline mode and
        /// InitializeRCDeviceUIs adds to it, so a replacement must not be null. It must also not
        /// already hold IDs that will be initialized again, because Add throws on duplicate keys.
        /// </summary>
        public Dictionary<string, IDeviceObj> MethodDeviceObjList
            {
            get { return m_MethodDeviceObjList; }
            set { m_MethodDeviceObjList = value; }
            }
        #endregion

        #region Constructor
        /// <summary>
        /// Takes the configuration helper, through which every later lookup of module types, config
        /// XML and display names goes. It also takes the settings manager, whose LoadedMethod path
        /// UpdateConfigurationSettings passes on. The acquisition engine and method file are not
        /// set here, so Init has to be called next.
        /// </summary>
        public RCDeviceManager(ConfigHelper configHelper, MethodSettings settingMgr)
            {

            // Cache the config helper. This will be needed when user tries to add a new method device
            TraceMe.TR_SET_MODULE("MethodPane");
            TraceMe.Entry(TraceMe.TR_LVL_1, "RCDeviceManager::RCDeviceManager");
            try
                {
                // A null configuration helper is rejected at once, because nearly every method
                // dereferences it. settingMgr is stored without a check.
                if (configHelper == null)
                    {
                    throw new ArgumentNullException(Resource1.IDS_CONFIGHELPER_NULL);
                    }
                this.m_ConfigHelper = configHelper;

                // The dirty manager starts empty, and InitializeRCDeviceUIs adds a pair of entries
                // per device. Until then, flag queries have no devices to report.
                this.m_UIDirtyMgr = new DirtyFlagManager();
                this.m_settingMgr = settingMgr;
                }
             catch (Exception e)
                {
                // The exception is logged and rethrown with a bare throw, so the original stack
                // trace survives. The finally block still writes the exit trace.
                TraceMe.TracePrint(TraceMe.TR_LVL_1,"RCDeviceManager",e.Message);
                throw;
                }
            finally
                {
                TraceMe.Exit(TraceMe.TR_LVL_1, "RCDeviceManager::RCDeviceManager");
                }
            }
        #endregion

        #region Destructor

        /// <summary>
        /// Drops references rather than disposing anything. The two UI dictionaries, the device
        /// object cache and the dirty manager are set to null. The engine's COM reference is
        /// released once if the engine is a COM wrapper. The reset cache, the data store and the
        /// method file reference are left as they are. Methods that enumerate the cleared
        /// dictionaries cannot run afterwards, so this call belongs at the end of the instance's
        /// life.
        /// </summary>
        public void CleanUp()
            {
            // Clearing these fields only removes this object's references to the UI objects. The
            // UIs are not disposed, and the event handlers they hold on this instance stay
            // attached.
            m_MethodUIs = null;
            m_PretreatmentUIs = null;
            m_MethodDeviceObjList = null;

            // Release engine instance.
            if (null != m_AcqEng)
                {
                // ReleaseComObject applies only to runtime-callable wrappers. A managed engine
                // object is simply dropped when the field is cleared below.
                if (Marshal.IsComObject(m_AcqEng)) Marshal.ReleaseComObject(m_AcqEng);
                m_AcqEng = null;
                }

            m_UIDirtyMgr = null;
            }

        #endregion

        #region API

        /// <summary>
        /// This API sets the Acquisition engine object. This should be called one time after the
        /// instance of this class is created. This function creates the data store and sets 
        /// the instance of acquisition engine.
        /// </summary>
        /// <param name="acqEng">The instance of acquisition engine.</param>
        public void Init(IAgtVoyAcqEng acqEng, InstrumentMode instrMode, IVoyMethodFile voyMethodFile)
            {
            TraceMe.Entry(TraceMe.TR_LVL_1, "RCDeviceManager::SetAcqEng");
            try
                {
                // The mode is recorded before the arguments are checked. A failed Init therefore
                // still leaves the new mode in place, while the engine or file reference keeps its
                // earlier value.
                this.m_instrMode = instrMode;
                // Has to set either acquisition engine object or voyager method file object.
                if (instrMode==InstrumentMode.Online)
                    {
                    // Online mode needs only the engine, and the method file argument is ignored
                    // and may be null. Online paths later call the engine for inconsistency
                    // checks, downloads, uploads and metadata.
                    if (acqEng == null)
                        {
                        throw new ArgumentNullException(Resource1.IDS_ACQENG_NULL);
                        }
                    this.m_AcqEng = acqEng; 
                    }
                else
                    {
                    // Offline mode needs only the method file object, and acqEng is ignored.
                    // ResolveMethod uses this object's GetDevicesInconsistent in place of the
                    // engine's.
                    if (voyMethodFile == null)
                        {
                        // The missing method file is reported as a user-facing error carrying a
                        // fixed numeric code, not as an ArgumentNullException like the online
                        // case.
                        throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error,
                                                    Resource1.IDS_ERR_VOYMETHOD_FILE_OBJ_NULL),
                                                    -2147217503);
                        }
                    this.m_voyMethodFile = voyMethodFile;
                    }
                // Create the data store.
                m_dataStorage = new RCDataStore();
                }
             finally
                {
                TraceMe.Exit(TraceMe.TR_LVL_1, "RCDeviceManager::SetAcqEng");
                }
            }

        /// <summary>
        /// This function will get the device module from the given configid. 
        /// If the device module is not null, gets and initializes the process IF, method UI 
        /// and pretreatment UI(if available) and add it to the collection.
        /// </summary>
        /// <param name="deviceID">The device ID whose setting have to be loaded</param>
        /// <param name="devModule">The device module for the given device ID.</param>
        public void LoadDefaultSettingsFor(string deviceID, IVoyRCModuleType devModule)
            {
            // LoadDefaultSettingsFor builds a throwaway process interface only to ask it for
            // defaults. The defaults then go into the already registered method UI for the device.
            TraceMe.Entry(TraceMe.TR_LVL_3, "RCDeviceManager::LoadDefaultSettingsFor");
            try
                {
                // ConfigHelper has already created an instance of module.
                if (devModule == null)
                    {
                    // The module is supplied by the caller and is not looked up through
                    // m_ConfigHelper here.
                    throw new ArgumentNullException(Resource1.IDS_RCDEVICE_MODULE_NULL);
                    }

                // Create a process IF and set the default settings to it
                object processIF = Globals.CreateInstanceFrom(devModule.ProcessIFAsm,
                                                            devModule.ProcessIFObj);

                // Cast the processIF object as Rapid.NET processIF
                IRCProcessIFMethod processIFMeth = processIF as IRCProcessIFMethod;

                string xmldata;
                // The device's configuration XML is applied to the process interface before its
                // defaults are requested. InitializeRCDeviceUIs gives the method UI configuration
                // from the same source.
                m_ConfigHelper.ConfigInstance.GetRCConfigXML(deviceID, out xmldata);

                // Empty or missing configuration is only logged. The empty or null string is still
                // passed to SetConfigSettings below.
                if (string.IsNullOrEmpty(xmldata))
                    {
                    TraceMe.TracePrint(TraceMe.TR_LVL_1, "MethodResolutionControl::btnSetDefaults_Click",
                    "#Info: DeviceId:" + deviceID + "- Obtained Device configuration XML is null or empty.  Attempting to continue.");
                    }

                // Set the config XML
                processIFMeth.SetConfigSettings(xmldata);

                // Collect the default settings
                string settings = null;
                try
                    {
                    // A failure to produce defaults is rewrapped as a user message naming the
                    // device, with the original exception as inner. The outer catch then logs and
                    // rethrows it.
                    processIFMeth.GetDefaultMethodSettings(out settings);
                    }
                catch(Exception ex)
                    {
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error,
                       string.Format(CultureInfo.CurrentCulture, Resource1.IDS_FAILED_GET_DEFAULT_SETTINGS, deviceID)),ex);
                    }

                // Load the default settings.
                 object uiObj = null;
                 // The method UI must already be registered by InitializeRCDeviceUIs. The defaults
                 // go into that UI, not into the process interface created above.
                 m_MethodUIs.TryGetValue(deviceID,out uiObj);
                 IRCUIMethodBase methodUI = uiObj as IRCUIMethodBase;
                 try
                    {

                        methodUI.SetMethodSettings(settings);
                        // The defaults are stored as the reset baseline only after the UI accepted
                        // them. Reset then returns to these defaults.
                        AddOrUpdateResetCacheForMethodXMLSettings(deviceID, settings);
                    }
                    catch (Exception ex)
                    {
                        throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error,
                       string.Format(CultureInfo.CurrentCulture, Resource1.IDS_FAILED_TO_SET_SETTINGS, deviceID)),ex);
                    }
                }
             catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_3, "LoadDefaultSettingsFor", e.Message);
                throw;
                }
             finally
                {
                TraceMe.Exit(TraceMe.TR_LVL_3, "RCDeviceManager::LoadDefaultSettingsFor");
                }
            }


        /// <summary>
        /// This function returns false if there is no dirty flag set for any Rapid.NET method UIs.
        /// </summary>
        /// <returns></returns>
        public bool IsRCMethodUIsDirty()
            {
            // Only save-category flags are consulted, never apply flags. The answer says whether
            // unsaved edits exist, not whether a download is pending.
            TraceMe.Entry(TraceMe.TR_LVL_3, "RCDeviceManager::IsRCMethodUIsDirty()");
            bool isDirty = false;
            try
                {
                // Method UIs are checked first, and the loop stops at the first device whose save
                // flag is set.
                Dictionary<string, object>.Enumerator  iter = m_MethodUIs.GetEnumerator();
                while (iter.MoveNext())
                    {
                    isDirty = m_UIDirtyMgr.GetSaveDirty(iter.Current.Key, false);
                    if (isDirty)
                        {
                        TraceMe.TracePrint(TraceMe.TR_LVL_3, "IsRCMethodUIsDirty", "RC method UIs are dirty! exiting from while loop.");
                        break;
                        }
                    }
                // Pretreatment UIs are examined only when no method UI was dirty.
                if (!isDirty)
                    {
                    iter = m_PretreatmentUIs.GetEnumerator();
                    while (iter.MoveNext())
                        {
                        object o;
                        m_PretreatmentUIs.TryGetValue(iter.Current.Key, out o);
                        IAgtVoyPretreatmentControl agtVoyPretreatment = o as IAgtVoyPretreatmentControl;
                        // The wrapper's own IsSaveDirty flag is checked before the manager's flag
                        // for the same device, and it returns true at once. SaveRCMethod clears
                        // that wrapper flag per device.
                        if (agtVoyPretreatment.IsSaveDirty)
                            {
                            return true;
                            }
                        // The argument true picks the pretreatment entry stored under the same
                        // device ID as the method entry.
                        isDirty = m_UIDirtyMgr.GetSaveDirty(iter.Current.Key, true);
                        if (isDirty)
                            {
                            TraceMe.TracePrint(TraceMe.TR_LVL_3, "IsRCMethodUIsDirty", "RC method pretreatment UIs are dirty! exiting from while loop.");
                            break;
                            }
                        }
                    }
                // Returns false when both dictionaries are empty.
                return isDirty;
                }
            catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_3, "IsRCMethodUIsDirty", e.Message);
                throw;
                }
            finally
                {
                TraceMe.Exit(TraceMe.TR_LVL_3, "RCDeviceManager::IsRCMethodUIsDirty()");
                }

            }



        /// <summary>
        /// Reset restores each UI to the settings last recorded in the reset cache. Keys without
        /// _Pretreatment or MethodMetaData are treated as method entries, and their settings go
        /// into the method UI only while IsRCMethodUIsDirty reports a dirty UI. All other keys
        /// restore both the pretreatment settings and the metadata of the device they name. Dirty
        /// flags are not cleared here.
        /// </summary>
        public void Reset()
            {
            string strMethodName = "RCDeviceManager.Reset";
            TraceMe.Entry(TraceMe.TR_LVL_1, strMethodName);
            try
                {
                // The cache is only read while this loop runs. Any call that added to it during
                // the loop would make the enumerator throw InvalidOperationException.
                foreach (string method in m_ResetCacheForMethodXMLSettings.Keys)
                    {
                    object o;
                    m_MethodUIs.TryGetValue(method,out o);
                    if (!method.Contains("_Pretreatment") && !method.Contains("MethodMetaData"))
                        {
                        IRCUIMethodBase methodUI = o as IRCUIMethodBase;
                        // IsRCMethodUIsDirty looks at every device, not just this one, and it is
                        // evaluated again for each key. A single dirty UI anywhere therefore lets
                        // every cached method UI be reset.
                        if (methodUI != null && IsRCMethodUIsDirty())
                            {
                            methodUI.SetMethodSettings(m_ResetCacheForMethodXMLSettings[method]);
                            }
                        }
                    else
                        {
                        // For a key such as dev_Pretreatment, removing the suffix gives the device
                        // ID dev. The metadata is then read from the key devMethodMetaData, which
                        // must also be in the cache or the indexer throws KeyNotFoundException.
                        if (m_PretreatmentUIs.ContainsKey(method.Replace("_Pretreatment", "")))
                            {
                            IAgtVoyPretreatmentControl AgtVoyPretreatmentControl = m_PretreatmentUIs[method.Replace("_Pretreatment", "")] as IAgtVoyPretreatmentControl;
                            if (AgtVoyPretreatmentControl != null)
                                {
                                AgtVoyPretreatmentControl.PretreatmentControl.SetPretreatSettings(m_ResetCacheForMethodXMLSettings[method]);
                                AgtVoyPretreatmentControl.Metadata = m_ResetCacheForMethodXMLSettings[method.Replace("_Pretreatment", "MethodMetaData")];
                                }
                            }
                        }
                    }
                }
            catch (Exception e)
                {
                TraceMe.TraceException(TraceMe.TR_LVL_1, strMethodName, "Exception:- " + e.ToString());
                throw;
                }
            finally
                {
                TraceMe.Exit(TraceMe.TR_LVL_1, strMethodName);
                }
            }


        /// <summary>
        /// Updates the Method Settings for Online instrument 
        /// </summary>
        /// <param name="method"></param>
        public void UpdateMethodSettings(object method)
            {
            string strMethodName = "RCDeviceManager::UpdateMethodSettings";
            TraceMe.Entry(TraceMe.TR_LVL_3, strMethodName);

            try
                {
                // Configuration update does not happen in off-line mode
                if (m_instrMode != InstrumentMode.Online)
                    return;

                // The argument is untyped. Anything that is not a Setting, including null, is
                // logged and ignored.
                Setting configObj = method as Setting;
                if (configObj == null)
                    {
                    TraceMe.TracePrint(TraceMe.TR_LVL_3, strMethodName, "#Warning: Method settings null or empty. Not updated on Method UI");
                    return;
                    }
                // LoadDeviceSettings takes the UI lock, applies the XML and updates the reset
                // cache. A device without a method UI is skipped quietly.
                LoadDeviceSettings(configObj.DeviceId, MethodType.eMethod, configObj.Settings, string.Empty);
                }
            catch (Exception e)
                {
                // Errors are logged and swallowed, unlike most public methods in this class, so
                // the caller never sees a failed update.
                TraceMe.TracePrint(TraceMe.TR_LVL_3, strMethodName, "Exception:- " + e.ToString());
                }
            finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_3, strMethodName);
                }

            }
        /// <summary>
        /// Updates the Pretreatment Settings for Online instrument 
        /// </summary>
        /// <param name="pretreatment"></param>
        public void UpdatePretreatmentSettings(object pretreatment)
            {
            string strMethodName = "RCDeviceManager::UpdatePretreatmentSettings";
            TraceMe.Entry(TraceMe.TR_LVL_1, strMethodName);
            try
                {
                // Configuration update does not happen in off-line mode
                if (m_instrMode != InstrumentMode.Online)
                    return;

                // The argument is handled like UpdateMethodSettings handles its own: a value that
                // is not a Setting is logged and ignored.
                Setting configObj = pretreatment as Setting;
                if (configObj == null)
                    {
                    TraceMe.TracePrint(TraceMe.TR_LVL_3, strMethodName, "#Warning: Pretreatment settings null or empty. Not updated on pretreatment UI");
                    return;
                    }
                // In online mode LoadDeviceSettings fetches pretreatment metadata from the engine,
                // so the empty metadata argument passed here is not used.
                LoadDeviceSettings(configObj.DeviceId, MethodType.ePretreatment, configObj.Settings, string.Empty);
                }
            catch (Exception e)
                {
                // Errors are logged and swallowed here too, so the caller is not told whether the
                // pretreatment UI was updated.
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName , "Exception:- " + e.ToString());
                }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LVL_7, strMethodName);
            }

            }


        
        /// <summary>
        /// Updates the Configuration Settings for Online instrument 
        /// </summary>
        /// <param name="deviceConfig"></param>
        public void UpdateConfigurationSettings(object deviceConfig)
            {
            string strMethodName = "RCDeviceManager::UpdateConfigurationSettings";
            TraceMe.Entry(TraceMe.TR_LVL_1, strMethodName);

            try
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_3, strMethodName, "Updating Config settings thread started....");

                // This method has no online check, so configuration updates are applied in both
                // modes. A value that is not a Setting is logged and ignored.
                Setting configObj = deviceConfig as Setting;
                if (configObj == null)
                    {
                    TraceMe.TracePrint(TraceMe.TR_LVL_3, strMethodName, "#Warning: Config settings null or empty. Not updated on pretreatment/method UI");
                    return;
                    }

                TraceMe.TracePrint(TraceMe.TR_LVL_3, strMethodName,
                    string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                    "Config setting update requested for device : {0} and settings are : {1}",configObj.DeviceId, configObj.Settings));

                InstrumentSetting iMethod;
                // The current method and pretreatment settings are captured before the new
                // configuration is applied. SetMethod can then re-test them against it and put
                // them back. If capture fails, for example because there is no UI or validation
                // fails, iMethod is dropped and nothing is restored.
                if (!GetMethod(configObj, out iMethod))
                    {
                    iMethod = null;
                    }

                // Update configuration to Method UI
                if (m_MethodUIs.ContainsKey(configObj.DeviceId))
                    {
                    TraceMe.TracePrint(TraceMe.TR_LVL_3, strMethodName, "Started updating config settings on method UI for device: " + configObj.DeviceId);
                    object o;
                    m_MethodUIs.TryGetValue(configObj.DeviceId, out o);
                    IRCUIMethodBase methodUI = o as IRCUIMethodBase;

                    // A null method UI returns from the whole method. The pretreatment update, the
                    // configuration reload and the restore below are then skipped as well.
                    if (methodUI == null)
                        {
                        return;
                        }

                    bool mtx_acquired = false;
                    try
                        {
                        // The lock is taken on the UI object to serialize calls into it. If it
                        // cannot be taken, the call still goes ahead without it, and only a lock
                        // actually taken is released in the finally block.
                        mtx_acquired = Globals.AcquireLock(methodUI);
                        if (!mtx_acquired)
                            {
                            TraceMe.TraceWarning(TraceMe.TR_LVL_1, strMethodName, "Unable to acquire lock for call to methodUI.SetConfigSettings, attemting to continue without lock.");
                            }
                        methodUI.SetConfigSettings(configObj.Settings);
                        }
                    finally
                        {
                        if (mtx_acquired)
                            {
                            Globals.ReleaseLock(methodUI);
                            }
                        }
                    TraceMe.TracePrint(TraceMe.TR_LVL_3, strMethodName, "Finished updating config settings on method UI for device: " + configObj.DeviceId);
                    }

                // Update configuration to PT UI
                if (m_PretreatmentUIs.ContainsKey(configObj.DeviceId))
                    {
                    TraceMe.TracePrint(TraceMe.TR_LVL_3, strMethodName, "Started updating config settings on Pretreatment UI for device: " + configObj.DeviceId);
                    object o;
                    m_PretreatmentUIs.TryGetValue(configObj.DeviceId, out o);
                    IAgtVoyPretreatmentControl ptUI = o as IAgtVoyPretreatmentControl;

                    // As with the method UI, a null pretreatment wrapper ends the whole method
                    // before the configuration reload and restore.
                    if (ptUI == null)
                        {
                        return;
                        }

                    bool mtx_acquired = false;
                    try
                        {
                        mtx_acquired = Globals.AcquireLock(ptUI);
                        if (!mtx_acquired)
                            {
                            TraceMe.TraceWarning(TraceMe.TR_LVL_1, strMethodName, "Unable to acquire lock for call to ptUI.PretreatmentControl.SetConfigSettings, attemting to continue without lock.");
                            }
                        // The configuration goes to the inner pretreatment control reached through
                        // the wrapper, not to the wrapper itself.
                        ptUI.PretreatmentControl.SetConfigSettings(configObj.Settings);
                        }
                    finally
                        {
                        if (mtx_acquired)
                            {
                            Globals.ReleaseLock(ptUI);
                            }
                        }
                    TraceMe.TracePrint(TraceMe.TR_LVL_3, strMethodName, "Finished updating config settings on Pretreatment UI for device: " + configObj.DeviceId);
                    }

                TraceMe.TracePrint(TraceMe.TR_LVL_3, strMethodName, "Reloading InstrConfig.xml started....");
                // The instrument configuration file is reloaded only after both UIs have received
                // the new settings, so later lookups through m_ConfigHelper run after that reload.
                m_ConfigHelper.ReloadInstrConfigFile();
                TraceMe.TracePrint(TraceMe.TR_LVL_3, strMethodName, "Reloading InstrConfig.xml finished....");

                if (iMethod != null)
                    {
                    // The captured settings are tested against the new configuration. The loaded
                    // method's path is passed as the method path for the resolution dialog. The
                    // result of SetMethod is not checked.
                    SetMethod(configObj, m_settingMgr.LoadedMethod, iMethod);
                    }
                }
            catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Exception:- " + e.ToString());
                // Unlike the two update methods above, failures here are rethrown after logging.
                throw;
                }
            finally 
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_3, strMethodName, "Updating Config settings thread finished....");
                TraceMe.Exit(TraceMe.TR_LVL_7, strMethodName);
                }
            }

        /// <summary>
        /// ResolveMethod compares the method at methodPath with what the devices accept and
        /// resolves any differences. It returns false only when the user cancels the resolution
        /// dialog. The five result arrays run in parallel, so entry i in each describes the same
        /// device and setting type. At startup no dialog is shown: a message names the conflicting
        /// devices, and defaults replace their inconsistent settings.
        /// </summary>
        public bool ResolveMethod(string methodPath, bool isStartUp)
            {
            TraceMe.Entry(TraceMe.TR_LVL_5, "RCDeviceManager::ResolveMethod()");
            try
                {
                Array deviceIDs;
                Array settingsType,inconsistencyRes,methodSettings,methodDisplayInfo;
                if (m_instrMode==InstrumentMode.Online)
                    {
                    // Call the engine object's method to get the method settings for all the
                    // devices in the instrument.
                    m_AcqEng.GetDevicesInconsistent(methodPath, out deviceIDs, out settingsType,out inconsistencyRes, out methodSettings, out methodDisplayInfo);
                    }
                else
                    {
                    List<IDeviceObj> deviceObjs = new List<IDeviceObj>();
                    // Offline checking covers only devices whose UIs were initialized, because
                    // only those have device objects in this cache.
                    deviceObjs.AddRange(m_MethodDeviceObjList.Values);
                    string[] offlineDeviceIDs, offlineMethodSettings, offlineDisplayInfo;
                    int[] offlineSettingsType, offlineInconsistencyRes;
                    m_voyMethodFile.GetDevicesInconsistent(methodPath,deviceObjs.ToArray(),
                                                    out offlineDeviceIDs, out offlineSettingsType, out offlineInconsistencyRes,
                                                    out offlineMethodSettings, out offlineDisplayInfo);
                    // The typed offline arrays are assigned to Array variables so that the code
                    // below handles both modes alike. Settings types are later cast to MethodType
                    // and results to EConsistentMethod.
                    deviceIDs = offlineDeviceIDs;
                    settingsType = offlineSettingsType;
                    inconsistencyRes = offlineInconsistencyRes;
                    methodSettings = offlineMethodSettings;
                    methodDisplayInfo = offlineDisplayInfo;
                    }

                // If there are no inconsistences found, exit
                if (0 >= deviceIDs.GetLength(0))
                    {
                    // An empty result means the method matches. Nothing is marked dirty,
                    // downloaded or shown.
                    return true;
                    }

                // Some changes are found in the method file. So we forcefully mark all Method UIs to be dirty state.
                m_UIDirtyMgr.SetSaveDirty(); // validation of method before save/apply checks dirty state and downloads accordingly.

                // On the startup path the user is only told which devices need manual resolution.
                // Each inconsistent entry is then given the device's defaults without any choice.
                if (isStartUp)
                    {
					int index = 0;
                    string startupConfliceDeviceName = string.Empty;
                    // Only INCONSISTENT entries are named, using display names joined with a comma
                    // and a space. Example: conflicting devices shown as A and B, where B's entry
                    // is a pretreatment, give the text A, B_Pretreatment.
                    foreach (string deviceid in deviceIDs)
                        {
                        EConsistentMethod status = (EConsistentMethod)inconsistencyRes.GetValue(index);
                        if (EConsistentMethod.INCONSISTENT == status)
                            {
                            if(!string.IsNullOrEmpty(startupConfliceDeviceName))
                                {
                                startupConfliceDeviceName += ", ";
                                }
                            startupConfliceDeviceName += m_ConfigHelper.GetDeviceDisplayName(deviceid);
                            MethodType methodType = (MethodType)settingsType.GetValue(index);
                            if(MethodType.ePretreatment == methodType)
                                {
                                startupConfliceDeviceName += "_Pretreatment";
                                }
                            }
                        // The index advances for every entry, consistent or not, so it stays
                        // aligned with the parallel arrays.
                        index++;
                        }						

                    String MessageStr = Resource1.IDS_MANUAL_RES_REAUIRED1 +
                                    System.Environment.NewLine + startupConfliceDeviceName +
                                    System.Environment.NewLine +
                                    Resource1.IDS_MANUAL_RES_REAUIRED2;
                                    // The message box is modal and blocks until the user confirms.
                                    // Only then are the defaults applied.
                                    System.Windows.Forms.MessageBox.Show(MessageStr, Resource1.IDS_STR_TITLE,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    //Resolve the Inconsitencies and Load MethodSettings to DriverFiles
                    SetDefSPsForManualResRequiredDevs(deviceIDs, settingsType, inconsistencyRes, ref methodSettings);
                    // methodSettings has been changed in place only at INCONSISTENT positions.
                    // Every other entry still holds the settings the check returned.
                    if (m_instrMode==InstrumentMode.Online)
                        {
                        // Update the method Meta data's used in Engine for comparison in Apply.
                        index = 0;
                        // Metadata entries are collected into two parallel lists. When there are
                        // none, a pair of empty arrays is still sent to the engine.
                        List<string> inconsistentDevIdLst = new List<string>();
                        List<string> inconsistentDevSettings = new List<string>();
                        foreach (string deviceid in deviceIDs)
                            {
                            MethodType methodType = (MethodType)settingsType.GetValue(index);
                            if (MethodType.eMethodMetaData == methodType)
                                {
                                inconsistentDevIdLst.Add(deviceid);
                                inconsistentDevSettings.Add(methodSettings.GetValue(index).ToString());
                                }
                            index++;
                            }
                        m_AcqEng.SetMethodMetaDataSettings(inconsistentDevIdLst.ToArray(),inconsistentDevSettings.ToArray());

                        // Every entry, including the metadata ones, is then downloaded in one call
                        // in its original order.
                        m_AcqEng.DownloadMethodSettings(deviceIDs, settingsType, methodSettings);
                        }
                    else
                        {
                        // In offline mode the settings go into the cached UIs instead. Each
                        // settings element is converted with ToString, so every element must be
                        // non-null.
                        SetMethodForOffine(deviceIDs, settingsType, methodSettings);
                        }

                    return true;
                    }

                // The dialog receives the method path and all five parallel arrays. Initialize
                // runs after SetDeviceInconsistencies and before ShowDialog.
                MethodResolutionUI methResUI = new MethodResolutionUI(this.m_ConfigHelper);
                methResUI.SetDeviceInconsistencies(methodPath, deviceIDs, settingsType, 
                                                     inconsistencyRes, methodSettings, methodDisplayInfo);
                methResUI.Initialize();

                // Two options OK and Cancel
                if (DialogResult.OK == methResUI.ShowDialog())
                    {
                    // Download the resolved method
                    string[] methodSettingsStr;
                    MethodType[] methodSettingsType;
                    string[] deviceIDsArray;
                    // After OK, the dialog hands back the user's choice as three new parallel
                    // arrays. These replace the arrays that were passed into the dialog.
                    methResUI.GetMethodSettings(out deviceIDsArray, out methodSettingsType, out methodSettingsStr);
                    if (m_instrMode==InstrumentMode.Online)
                        {
                        // Update the method Meta data's used in Engine for comparison in Apply.
                        int index = 0;
                        List<string> inconsistentDevIdLst = new List<string>();
                        List<string> inconsistentDevSettings = new List<string>();
                        foreach (string deviceid in deviceIDsArray)
                            {
                            MethodType methodType = methodSettingsType[index];
                            if (MethodType.eMethodMetaData == methodType)
                                {
                                inconsistentDevIdLst.Add(deviceid);
                                inconsistentDevSettings.Add(methodSettingsStr[index]);
                                }
                            index++;
                            }
                        // The same metadata-then-download order is used as on the startup path, so
                        // the engine's metadata is current before the settings arrive.
                        m_AcqEng.SetMethodMetaDataSettings(inconsistentDevIdLst.ToArray(), inconsistentDevSettings.ToArray());
                        m_AcqEng.DownloadMethodSettings(deviceIDsArray, methodSettingsType, methodSettingsStr);
                        }
                    else
                        {
                        // The offline resolution result is pushed into the UIs through
                        // SetMethodSettings. Each UI validates its current settings before taking
                        // the new ones.
                        SetMethodForOffine(deviceIDsArray, methodSettingsType, methodSettingsStr);
                        }
                    }
                else
                    {
                    // Cancel leaves the UIs and the engine untouched. The save-dirty marking done
                    // above stays in effect.
                    return false;
                    }

                return true;
                }
             catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_5, "", "Exception:-" + e.Message);
                // The exception is logged with only its message and then rethrown unchanged.
                throw;
                }
             finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_5, "RCDeviceManager::ResolveMethod()");
                }
            }

        /// <summary>
        /// SaveRCMethod writes each method UI's settings to methodPath as &lt;deviceID&gt;.xml,
        /// each pretreatment as &lt;deviceID&gt;_Pretreatment.xml, and its metadata as
        /// &lt;deviceID&gt;_MethodMetaData.xml. It then clears all save flags in the manager. Only
        /// devices found among the configured modules are written. An invalid method returns early
        /// without error and leaves the flags set, while an invalid pretreatment throws. In both
        /// cases, files already written stay on disk.
        /// </summary>
        public void SaveRCMethod(string methodPath)
            {
            string strMethodName = "RCDeviceManager.SaveRCMethod";
            TraceMe.Entry(TraceMe.TR_LVL_3, strMethodName);

            try
                {
                // The configured modules are read once, and each one is matched by comparing
                // DevID.ToString() with the dictionary key ordinally.
                IVoyModule[] modules = m_ConfigHelper.ConfigInstance.GetConfiguredModule();
                foreach (KeyValuePair<string, object> method in m_MethodUIs)
                    {
                    object o;
                    m_MethodUIs.TryGetValue(method.Key,out o);
                    if (o != null)
                        {
                        // Array.Find returns null when no module matches, and that device is then
                        // skipped without a file or a message. Null entries in the module array
                        // are passed over.
                        IVoyModule voyModule = Array.Find(modules, m => m != null && String.Equals(m.DevID.ToString(), method.Key, StringComparison.Ordinal));
                        if (voyModule != null)
                            {
                            // For a device ID X the file is named X.xml, built from the matched
                            // module's DevID, which equals the key.
                            string devFileName = voyModule.DevID.ToString();
                            devFileName += ".xml";

                            IRCUIMethodBase methodUI = o as IRCUIMethodBase;
                            // Validation runs per device in dictionary order. An invalid device
                            // stops the save after earlier method files are written and before any
                            // pretreatment file is written.
                            if (methodUI.ValidateMethodSettings())
                                {
                                string methodSet;
                                methodUI.GetMethodSettings(out methodSet);
                                // Empty settings write no file and leave the reset cache as it
                                // was. The device's save flag is still cleared at the end.
                                if (!string.IsNullOrEmpty(methodSet))
                                    {
                                    XmlDocument xmlDoc = new XmlDocument();
                                    // With no resolver, parsing does not fetch external entities
                                    // or DTDs. Assigning InnerXml throws XmlException if the UI
                                    // returned malformed XML.
                                    xmlDoc.XmlResolver = null;
                                    xmlDoc.InnerXml = methodSet;
                                    string devPath = Path.Combine(methodPath, devFileName);
                                    // Save creates or overwrites the file. methodPath must already
                                    // exist as a directory.
                                    xmlDoc.Save(devPath);
                                    // The saved settings become the reset baseline, so a later
                                    // Reset returns to what is on disk.
                                    AddOrUpdateResetCacheForMethodXMLSettings(method.Key, methodSet);
                                    }
                                }
                            else
                                {
                                return;
                                }
                            }
                        }
                    }

                object oPT = null;
                foreach (KeyValuePair<string, object> method in m_PretreatmentUIs)
                    {
                    m_PretreatmentUIs.TryGetValue(method.Key,out oPT);
                    if (oPT != null)
                        {
                        IAgtVoyPretreatmentControl ptControl = oPT as IAgtVoyPretreatmentControl;
                        // Entries that do not implement the pretreatment wrapper interface are
                        // skipped without a file or a message.
                        if (ptControl == null)
                            {
                            continue;
                            }
                        IRCUIPretreatBase ptMethodUI = ptControl.PretreatmentControl;
                        IVoyModule voyModule = Array.Find(modules, m => m != null && String.Equals(m.DevID.ToString(), method.Key, StringComparison.Ordinal));
                        if (voyModule != null)
                        {
                            string devFileName = voyModule.DevID.ToString();
                            // For a device ID X this gives X_Pretreatment.xml.
                            devFileName += "_Pretreatment.xml";
                            // When the inner control is null, no pretreatment file is written, but
                            // the metadata below is still saved and the wrapper's flag is still
                            // cleared.
                            if (ptMethodUI != null)
                                {
                                if (ptMethodUI.ValidatePretreatSettings())
                                    {
                                    string pretreatSet = string.Empty;
                                    ptMethodUI.GetPretreatSettings(out pretreatSet);
                                    if (!string.IsNullOrEmpty(pretreatSet))
                                        {
                                        XmlDocument xmlDoc = new XmlDocument();
                                        xmlDoc.XmlResolver = null;
                                        xmlDoc.InnerXml = pretreatSet;
                                        string ptDevPath = Path.Combine(methodPath, devFileName);
                                        xmlDoc.Save(ptDevPath);

                                        }
                                    }
                                else
                                    {
                                        // The thrown error names the device by display name. The
                                        // manager's save flags are not cleared on this path.
                                        throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error,
                                        string.Format(CultureInfo.CurrentCulture,Resource1.IDS_PRETREATMENT_INVALID_FOR_DEVICE,
                                                        m_ConfigHelper.GetDeviceDisplayName(method.Key))));
                                    }
                            }
                            // save metadata
                            string metadata = ptControl.Metadata;
                            // The metadata file name uses an underscore, unlike the reset cache
                            // key, which joins the ID and MethodMetaData directly. Empty metadata
                            // writes no file.
                            devFileName = voyModule.DevID.ToString() + "_MethodMetaData.xml";
                            if (!string.IsNullOrEmpty(metadata))
                            {
                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.XmlResolver = null;
                                xmlDoc.InnerXml = metadata;
                                string ptDevPath = Path.Combine(methodPath, devFileName);
                                xmlDoc.Save(ptDevPath);
                            }
                            // The wrapper's own save flag is cleared per device here. The
                            // manager's flags are cleared for all devices after the loop.
                            ptControl.IsSaveDirty = false;
                        }

                        }
                    }

                // Set the dirty flag to clear the dirty flag on Method UI
                m_UIDirtyMgr.ClearSaveDirty();
                }
             catch (Exception e)
                {
                // The exception is logged and rethrown, so a half-finished save reaches the
                // caller.
                TraceMe.TraceException(TraceMe.TR_LVL_3, strMethodName, e);
                throw;
                }
             finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_3, strMethodName);
                }
            }

        /// <summary>
        /// ApplyRCMethod downloads only what changed since the last apply. Dirty method UIs
        /// contribute their settings, dirty pretreatment UIs contribute settings plus metadata, and
        /// wrappers with only their own apply flag set contribute metadata alone. Nothing happens
        /// offline. Any invalid dirty UI throws before the engine is called. The manager's apply
        /// flags are cleared only after a successful download.
        /// </summary>
        public void ApplyRCMethod()
            {

            string strMethodName = "RCDeviceManager.ApplyRCMethod";
            TraceMe.Entry(TraceMe.TR_LVL_3, strMethodName);
            try
                {
                if (m_instrMode != InstrumentMode.Online)
                    {
                    return;
                    }
                int count = 0;
                string[] methodIDs;
                MethodType[] settingsType;
                string[] methodSettings;
                List<string> deviceIDs = new List<string>();
                List<MethodType> methodType = new List<MethodType>();
                List<string> settings = new List<string>();
                foreach (string method in m_MethodUIs.Keys)
                {
                object o;
                m_MethodUIs.TryGetValue(method, out o);
                    if (o != null)
                        {
                        IRCUIMethodBase methodUI = o as IRCUIMethodBase;
                        // false picks the method entry for this device in the apply category.
                        bool isApplyDirty = m_UIDirtyMgr.GetApplyDirty(method, false);
                        if (isApplyDirty)
                            {
                            // Validation happens only for dirty UIs, so an invalid but unchanged
                            // UI does not block the apply.
                            if (!methodUI.ValidateMethodSettings())
                                {
                                throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error,
                                string.Format(CultureInfo.CurrentCulture, Resource1.IDS_METHOD_INVALID_FOR_DEVICE,
                                                m_ConfigHelper.GetDeviceDisplayName(method))));
                                }
                            string methSettings = null;
                            methodUI.GetMethodSettings(out methSettings);
                            // The three lists grow together, one entry per item to download.
                            // Method entries come first, then pretreatment entries.
                            settings.Add(methSettings);
                            deviceIDs.Add(method);
                            methodType.Add(MethodType.eMethod);
                            count++;
                            }
                        }
                }


                foreach (string method in m_PretreatmentUIs.Keys)
                {
                object o;
                m_PretreatmentUIs.TryGetValue(method, out o);
                if (o != null)
                {

                    IAgtVoyPretreatmentControl agtVoyPretreatment = o as IAgtVoyPretreatmentControl;
                    // The metadata is read up front, because either branch below may send it.
                    string metadata = agtVoyPretreatment.Metadata;
                    bool isApplyDirty = m_UIDirtyMgr.GetApplyDirty(method, true);
                    if (!isApplyDirty)
                    {
                        // When the pretreatment settings are clean, the metadata is sent alone,
                        // and only if the wrapper's own apply flag is set. That flag is reset
                        // here, while the list is being built.
                        if (agtVoyPretreatment.IsApplyDirty)
                        {
                            settings.Add(metadata);
                            deviceIDs.Add(method);
                            methodType.Add(MethodType.eMethodMetaData);
                            agtVoyPretreatment.IsApplyDirty = false;
                        }
                    }
                    else
                    {
                        IRCUIPretreatBase ptMethodUI = agtVoyPretreatment.PretreatmentControl;
                            // A dirty pretreatment whose inner control is null contributes
                            // nothing, not even its metadata.
                            if (ptMethodUI != null)
                            {
                                if (!ptMethodUI.ValidatePretreatSettings())
                                {
                                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error,
                                    string.Format(CultureInfo.CurrentCulture, Resource1.IDS_PRETREATMENT_INVALID_FOR_DEVICE,
                                                    m_ConfigHelper.GetDeviceDisplayName(method))));
                                }
                                string pretreatSettings = string.Empty;
                                ptMethodUI.GetPretreatSettings(out pretreatSettings);
                                settings.Add(pretreatSettings);
                                deviceIDs.Add(method);
                                methodType.Add(MethodType.ePretreatment);
                                count++;
                                // Each dirty pretreatment adds two entries with the same device
                                // ID. Example: device P gives (P, ePretreatment, settings) and
                                // then (P, eMethodMetaData, metadata).
                                settings.Add(metadata);
                                deviceIDs.Add(method);
                                methodType.Add(MethodType.eMethodMetaData);
                                count++;
                             }
                        }
                    }
                }

                // If there are no dirty flags found, exit
                if (deviceIDs.Count == 0)
                    {
                    // With nothing dirty, no engine call is made and every flag stays as it was.
                    return;
                    }

                methodIDs = deviceIDs.ToArray();
                settingsType = methodType.ToArray();
                methodSettings = settings.ToArray();

                // Set the Metadata to the engine.
                int index = 0;
                List<string> inconsistentDevIdLst = new List<string>();
                List<string> inconsistentDevSettings = new List<string>();
                // Metadata entries are picked out by position and sent through
                // SetMethodMetaDataSettings before the download. The download call receives them
                // again as part of the full arrays.
                foreach (string deviceid in deviceIDs)
                    {
                    MethodType setttingsType = (MethodType)settingsType.GetValue(index);
                    if (MethodType.eMethodMetaData == setttingsType)
                        {
                        inconsistentDevIdLst.Add(deviceid);
                        inconsistentDevSettings.Add(methodSettings.GetValue(index).ToString());
                        }
                    index++;
                    }
                m_AcqEng.SetMethodMetaDataSettings(inconsistentDevIdLst.ToArray(), inconsistentDevSettings.ToArray());

                // Download the method to the instrument
                m_AcqEng.DownloadMethodSettings(methodIDs, settingsType, methodSettings);
                
                // Clear all the dirty flags in Apply category.
                m_UIDirtyMgr.ClearApplyDirty();
                }
             catch (Exception e)
                {
                // A throw from validation or the engine skips ClearApplyDirty, so the same items
                // stay dirty for the next apply.
                TraceMe.TraceException(TraceMe.TR_LVL_3, strMethodName, e);
                throw;
                }
             finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_3, strMethodName);
                }
            }

        /// <summary>
        /// ApplyContext stores the permission context and caches two permission flags, one for LC
        /// and one for MS editing. It then applies them to every registered UI. Once a context is
        /// set, SetReadOnlyMode also goes through ApplyContextAndReadonlyMode instead of setting
        /// the UIs directly.
        /// </summary>
        public void ApplyContext(IAgtVoyContextInfo voyContextInfo)
            {
            string strMethodName = "RCDeviceManager.ApplyContext";
            int traceLevel = TraceMe.TR_LVL_5;

            TraceMe.Entry(traceLevel, strMethodName);

            try
                {
                this.m_voyContextInfo = voyContextInfo;

                // Cache the enable flags for MS/LC Method UI's.
                this.m_isEnableLCMethodUIAllowed = voyContextInfo.IsAllowedAction("MEP.ENABLELCSPUI");
                // A false result for either action makes every UI of that technique read-only in
                // ApplyContextAndReadonlyMode, whatever the read-only flag says.
                this.m_isEnableMSMethodUIAllowed = voyContextInfo.IsAllowedAction("MEP.ENABLEMSSPUI");

                // Apply the context info (READONLY, READWRITE, GUIDED etc.) to Method/PT UIs.
                ApplyContextAndReadonlyMode();
                }
            catch (Exception e)
                {
                TraceMe.TraceException(traceLevel, strMethodName, e.ToString());
                throw;

                }
            finally
                {
                TraceMe.Exit(traceLevel, strMethodName);
                }
            }

        /// <summary>
        /// This function gets the device module from the given configid. 
        /// If the device module is not null, gets and initilizes the method UI and  pretreatment UI(if available) 
        /// and add it to the collection.
        /// </summary>
        /// <param name="deviceID">Device ID whose UIs has to be initialized</param>
        /// <param name="rcMethodUI">Method UI returned from this function. Null, if any error(failure to obtain UI)</param>
        /// <param name="uiDisplayName">UI name shown in the left side of sub - pane</param>
        /// <param name="rcPTMethodUI">Pretreatment UI returned from this function. Null, if any error(failure to obtain UI)</param>
        /// <param name="ptDisplayname">Pretreatment UI name shown in the left side of sub - pane</param>
        public void InitializeRCDeviceUIs(string deviceID, out UserControl rcMethodUI, out string uiDisplayName, out PretreatementControl rcPTMethodUI,
                                            out string ptDisplayname)
            {
            TraceMe.Entry(TraceMe.TR_LVL_3, "RCDeviceManager::InitializeRCDeviceUIs");
            try
                {
                // The module must be a remote-control module type. Anything else throws before any
                // out value is assigned or any UI is created.
                IVoyRCModuleType devModule = m_ConfigHelper.GetModuleType(deviceID) as IVoyRCModuleType;
                if (devModule == null)
                    {
                    TraceMe.TracePrint(TraceMe.TR_LVL_1, "RCDeviceManager::InitializeRCDeviceUIs",
                        "#ERROR: Failed to obtain IVoyRCModuleType instance from ConfigHelper (InstrConfigRW) for deviceID '" + deviceID + "'. Unable to initialize RC device UI.");
                    throw new InvalidOperationException(Resource1.IDS_RCDEVICE_MODULE_NULL);
                    }

                // The out values get defaults only after the module check. The names stay empty
                // and the UIs null unless the steps below fill them.
                rcMethodUI = null;
                rcPTMethodUI = null;
                uiDisplayName = string.Empty;
                ptDisplayname = string.Empty;
                
                // Method UI - Create, Initialize and add it to the collection
                object o = Globals.CreateInstanceFrom(devModule.MethodUIAsm,
                                                        devModule.MethodUIObj);
                
                // Get the IRCUIMethodModifyState (optional)
                IRCUIMethodModifyState ifcMethodModifyState = o as IRCUIMethodModifyState;
                // The dirty event is optional. A UI without it cannot report changes and is
                // treated as dirty from the start.
                if (ifcMethodModifyState != null)
                    {
                    ifcMethodModifyState.DirtyEvent += new DirtyEventHandler(ifcMethodModifyStateEvent_DirtyEvent);
                    }


                // Get the IRCUIMethodBase (mandatory)
                IRCUIMethodBase methodUI = o as IRCUIMethodBase;
                // IRCUIMethodBase is required because every load, save and apply path calls
                // through it. A UI lacking it is rejected before anything is cached.
                if (methodUI == null)
                    {
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error,
                            string.Format(CultureInfo.CurrentCulture, Resource1.IDS_FAILED_TO_CREATE_METHODUI, deviceID)));
                    }            

                // Cache the method UI and method device obj related to the given deviceID
                m_MethodUIs.Add(deviceID, o);
                // Add throws ArgumentException if this device was initialized before, so each ID
                // can be registered only once per instance. GetDeviceObject builds a separate
                // process interface and a config interface for the device. If it throws, the UI is
                // already in m_MethodUIs but has no device object.
                m_MethodDeviceObjList.Add(deviceID, GetDeviceObject(deviceID, SettingType.Method, string.Empty, devModule));
                // Both the apply flag and the save flag start equal to the UI's own dirty state,
                // or true when the UI cannot report it. Both are keyed by device ID with false for
                // the method entry.
                bool isDirty = ifcMethodModifyState == null ? true : ifcMethodModifyState.IsDirty();
                m_UIDirtyMgr.AddApplyDirty(deviceID, false, isDirty);
                m_UIDirtyMgr.AddSaveDirty(deviceID, false, isDirty);

                // Fill out the name in the left pane of AcqMethodPane.
                if (!string.IsNullOrEmpty(devModule.DisplayName))
                    {
                    // The name falls back from DisplayName to Description to the raw device ID.
                    // Example: empty DisplayName and Description Pump give Pump.
                    uiDisplayName = devModule.DisplayName;
                    }
                else if (!string.IsNullOrEmpty(devModule.Description))
                    {
                    uiDisplayName = devModule.Description;
                    }
                else
                    {
                    uiDisplayName = deviceID;
                    }

                // The UI need not be a UserControl. If it is not, rcMethodUI stays null while the
                // UI is still cached and used by every other path.
                rcMethodUI = o as UserControl;


                // Initialize RC method UI.
                // Get the device configuration xml

                string xmldata;
                m_ConfigHelper.ConfigInstance.GetRCConfigXML(deviceID, out xmldata);
                // Missing configuration is only logged. The method UI and any pretreatment UI
                // still receive the empty or null string.
                if (string.IsNullOrEmpty(xmldata))
                    {
                    TraceMe.TracePrint(TraceMe.TR_LVL_3, "InitializeRCDeviceUIs",
                            "#Warning: DeviceID:" + deviceID + "- Failed to obtain RC device config XML. Attemting to continue.");
                    }

                // Add IRCDriverDataEventsIF interface to each UIs
                IRCDriverDataEventsIF ifDriverDataEvents = o as IRCDriverDataEventsIF;
                // These events pass the UI's driver data requests to the data store created in
                // Init, so Init must run before a UI raises them.
                if (ifDriverDataEvents != null)
                    {
                    ifDriverDataEvents.RequestDriverData += new RequestDriverDataEventHandler(driverDataEvents_RequestDriverData);
                    ifDriverDataEvents.StoreDriverData += new StoreDriverDataEventHandler(driverDataEvents_StoreDriverData);
                    ifDriverDataEvents.UnlockDriverData += new UnlockDriverDataEventHandler(driverDataEvents_UnlockDriverData);
                    }

                // Method UI related events.
                methodUI.SetConfigSettings(xmldata);
                // Log event.
                methodUI.LogEntry += new LogEntryEventHandler(method_LogEntry);
                // Method UI control
                IRCUIMethodControl ifMethodControlEvents = o as IRCUIMethodControl;
                // Control and request events are wired to an empty handler, so they are accepted
                // and dropped. Log entries from the UI are handled the same way.
                if (ifMethodControlEvents != null)
                    {
                    ifMethodControlEvents.DirectControl += new DirectControlEventHandler(method_HandleControlEvent);
                    ifMethodControlEvents.RequestResponse += new RequestResponseEventHandler(method_HandleControlEvent);
                    }
                string ptUIAsm = devModule.PretreatmentUIAsm;
                string ptUIObj = devModule.PretreatmentUIObj;

                object ptObject = null;
                IRCUIPretreatBase pretreatUI = null;

                // A pretreatment UI is built only when both the assembly name and the type name
                // are non-empty. Otherwise the pretreatment out values stay null and empty.
                if (ptUIAsm != null && ptUIObj != null)
                    {
                    if (ptUIAsm.Length > 0 && ptUIObj.Length > 0)
                        {
                        ptObject = Globals.CreateInstanceFrom(ptUIAsm, ptUIObj);
                        // Get the IRCUIPretreatModifyState (optional)
                        IRCUIPretreatModifyState ifcPTmodifyState = ptObject as IRCUIPretreatModifyState;

                        // As with the method UI, the dirty event is optional. It is hooked before
                        // the control is wrapped and cached.
                        if (ifcPTmodifyState != null)
                            {
                            ifcPTmodifyState.DirtyEvent += new DirtyEventHandler(ifcPTmodifyStateEvents_DirtyEvent);
                            }


                        // Get the IRCUIPretreatBase (optional)
                        pretreatUI = ptObject as IRCUIPretreatBase;
                        // Creation that returns null throws, and the message carries the method
                        // UI's display name.
                        if (ptObject == null)
                            {
                            throw new NullReferenceException(string.Format(CultureInfo.CurrentCulture, Resource1.IDS_PRETREATMENT_CREATE_FAILED, uiDisplayName));
                            }

                        // Assign the display i.e. "Pressure" + " " + "Pretreatment"
                        ptDisplayname = uiDisplayName + " Pretreatment"; // Pretreatment UI will be added below the methodUI.

                        // Create instance of pretreatmentControl
                        PretreatementControl ptUserControl = new PretreatementControl(pretreatUI);

                        // Cache the PT UI corresponding to given deviceID.
                        m_PretreatmentUIs.Add(deviceID, ptUserControl);
                        // The wrapper is cached and returned before the configuration is applied.
                        // A throw from SetConfigSettings therefore leaves the wrapper registered.
                        rcPTMethodUI = ptUserControl;
                        pretreatUI.SetConfigSettings(xmldata);
                        // Pretreatment flags use the same device ID with true, so one device owns
                        // two independent flag pairs. A missing modify-state interface again
                        // counts as dirty.
                        isDirty = ifcPTmodifyState == null ? true : ifcPTmodifyState.IsDirty();
                        m_UIDirtyMgr.AddApplyDirty(deviceID, true, isDirty);
                        m_UIDirtyMgr.AddSaveDirty(deviceID, true, isDirty);

                        }
                    }
                }
             catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_3, "InitializeRCDeviceUIs", e.Message);
                throw;
                }
             finally
                {
                TraceMe.Exit(TraceMe.TR_LVL_3, "RCDeviceManager::InitializeRCDeviceUIs");
                }
            }
        /// <summary>
        /// Records the read-only flag and applies it. Without a context, the flag goes straight to
        /// every method UI that supports modify state and to every pretreatment wrapper. With a
        /// context, it is combined with the LC and MS permissions, so false here can still leave
        /// UIs read-only.
        /// </summary>
        public void SetReadOnlyMode(bool readonlyMode)
            {
            string strMethodName = "RCDeviceManager::SetReadOnlyMode";
            TraceMe.Entry(TraceMe.TR_LVL_3, strMethodName);

            try
                {
                // Assign the read-only mode flag to member.
                m_readOnlyMode = readonlyMode;

                // In this case i.e. database driver case voyager context info is null.
                // Apply context and readonly state based on Get/SetMethodUIState APIs provided by
                // Rapid.NET
                if (m_voyContextInfo == null)
                    {
                    Dictionary<string, object>.Enumerator iter = m_MethodUIs.GetEnumerator();
                    while (iter.MoveNext())
                        {
                        // Method UIs without the modify-state interface are left in whatever state
                        // they had.
                        IRCUIMethodModifyState o = iter.Current.Value as IRCUIMethodModifyState;
                        if (o != null)
                            {
                            o.SetReadOnlyMode(readonlyMode);
                            }
                        }

                    IAgtVoyPretreatmentControl IAgtVoyPretreatmentControl;
                    Dictionary<string, object>.Enumerator iterPT = m_PretreatmentUIs.GetEnumerator();
                    while (iterPT.MoveNext())
                        {
                        IAgtVoyPretreatmentControl = iterPT.Current.Value as IAgtVoyPretreatmentControl;
                        if (IAgtVoyPretreatmentControl != null)
                            {
                            //PretreatmentUI Control constructor does not call IRCUIPretreatBase.GetUIState(), So send the 
                            //readonly mode to pretreatment control which will disable the editable controls.
                            //Otherwise GetUIState method should be called by the PretreatmentControl in constructor.
                            IAgtVoyPretreatmentControl.ReadOnlyMode = readonlyMode;
                            }
                        }

                    // In this case i.e. voyager driver case voyager context info is not null.
                    // Apply context and readonly state with the info given by voyager context info
                    // package.
                    }
                else
                    {
                    // The stored flag from the first line of this method is what
                    // ApplyContextAndReadonlyMode reads.
                    ApplyContextAndReadonlyMode();
                    }
                }
             catch (Exception e)
                {
                TraceMe.TraceException(TraceMe.TR_LVL_3, strMethodName, e.ToString());
                throw;
                }
             finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_3, strMethodName);
                }
            }
        /// <summary>
        /// Creates a new process interface for the device on every call, with nothing cached here.
        /// It configures the interface with the device's configuration XML. When settingXml is
        /// non-empty, it also loads those settings and records them in the reset cache under the
        /// device ID for a method, or the ID plus _Pretreatment for a pretreatment. Any other
        /// settingType returns null after the config lookup.
        /// </summary>
        public Object GetProcessIF(string deviceId, SettingType settingType, 
                                    string settingXml)
            {
            string strMethodName = "RCDeviceManager::GetProcessIF";

            TraceMe.Entry(TraceMe.TR_LVL_1, strMethodName);
            
            try
                {
                object processIF = null;

                IVoyModuleType devModule = m_ConfigHelper.GetModuleType(deviceId);
                IVoyRCModuleType devRCModule = devModule as IVoyRCModuleType;
                // Only remote-control module types carry the process interface assembly and type,
                // so any other module kind is an error.
                if (devRCModule == null)
                    {
                    TraceMe.TracePrint(TraceMe.TR_LVL_1, strMethodName, "Failed to obtain IVoyRCModuleType from ConfiHelper (InstrConfigRW).");
                        throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error,
                                string.Format(CultureInfo.InvariantCulture, 
                                            Resource1.IDS_COULD_NOT_OBTAIN_IVOYRCMODULETYPE,deviceId)));
                    }

                // Get the config XML
                string xmldata;
                m_ConfigHelper.ConfigInstance.GetRCConfigXML(deviceId, out xmldata);
                // Empty configuration is logged and still applied, so the process interface is
                // configured with an empty or null string.
                if (string.IsNullOrEmpty(xmldata))
                    {
                    TraceMe.TracePrint(TraceMe.TR_LVL_1, strMethodName,
                        "#Info: DeviceId:" + deviceId + "- Obtained Device configuration XML is null or empty."
                        + "  Attemting to continue.");
                    }

                switch (settingType)
                    {
                        case SettingType.Method:
                            {
                                // Process IF
                                processIF = Globals.CreateInstanceFrom(devRCModule.ProcessIFAsm, devRCModule.ProcessIFObj);

                                // Cast the processIF object as Rapid.NET processIF
                                IRCProcessIFMethod processIFMeth = processIF as IRCProcessIFMethod;
                                // Both cases create the same process interface type from the
                                // module. Only the interface it is cast to differs.
                                if (processIFMeth == null)
                                    {
                                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error,
                                            string.Format(CultureInfo.InvariantCulture, Resource1.IDS_PROCESSIF_CANNOT_BE_CREATED, deviceId)));
                                    }

                                processIFMeth.SetConfigSettings(xmldata);

                                // Empty or null settings leave the process interface in its
                                // configured state and the reset cache untouched.
                                if (!string.IsNullOrEmpty(settingXml))
                                    {
                                    processIFMeth.SetMethodSettings(settingXml);
                                    AddOrUpdateResetCacheForMethodXMLSettings(deviceId, settingXml);
                                    }
                            }
                            break;
                        case SettingType.Pretreatement:
                            // Process IF
                            processIF = Globals.CreateInstanceFrom(devRCModule.ProcessIFAsm, devRCModule.ProcessIFObj);

                            // Cast the processIF object as Rapid.NET processIF
                            IRCProcessIFPretreat processIFPT = processIF as IRCProcessIFPretreat;
                            if (processIFPT == null)
                                {
                                throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error,
                                        string.Format(CultureInfo.InvariantCulture, Resource1.IDS_PROCESSIF_CANNOT_BE_CREATED, deviceId)));
                                }

                            processIFPT.SetConfigSettings(xmldata);
                            // Overwrite with settings if present
                            if (!string.IsNullOrEmpty(settingXml))
                            {
                                processIFPT.SetPretreatSettings(settingXml);
                                // The pretreatment baseline goes under the _Pretreatment key,
                                // which Reset later splits back into the device ID.
                                AddOrUpdateResetCacheForMethodXMLSettings(deviceId + "_Pretreatment", settingXml);
                            }
                        break;
                    }
                     
                return processIF;
                }
            catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Exception:- " + e.ToString());
                throw;
                }
            finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_7, strMethodName);
                }
            }

        /// <summary>
        /// Inserts or updates one reset baseline. Keys take three forms: the device ID for a
        /// method, the ID plus _Pretreatment, and the ID plus MethodMetaData with no separator.
        /// Example: device 5 gives 5, 5_Pretreatment and 5MethodMetaData. A null value is stored as
        /// null, and a null key makes ContainsKey throw ArgumentNullException.
        /// </summary>
        private void AddOrUpdateResetCacheForMethodXMLSettings(string deviceID, string settingXML)
            {
            string strMethodName = "RCDeviceManager.AddOrUpdateResetCacheForMethodXMLSettings";
            TraceMe.Entry(TraceMe.TR_LVL_1, strMethodName);

            try
                {
                if (m_ResetCacheForMethodXMLSettings.ContainsKey(deviceID))
                    {
                    m_ResetCacheForMethodXMLSettings[deviceID] = settingXML;
                    }
                else
                    {
                    m_ResetCacheForMethodXMLSettings.Add(deviceID, settingXML);
                    }
                }
            catch (Exception e)
                {
                TraceMe.TraceException(TraceMe.TR_LVL_1, strMethodName, "Exception:- " + e.ToString());
                throw;
                }
            finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_1, strMethodName);
                }
            }

 
        /// <summary>
        /// Loads one device's method set into its UIs, with the method part and the pretreatment
        /// part handled separately. Each part is skipped when its string is null or empty. There is
        /// no mode check here, and the metadata of the set reaches the pretreatment wrapper only
        /// when the mode is not online.
        /// </summary>
        public void UpdateMethodForOffline(string deviceId, IMethodSet methodSet)
            {
            string strMethodName = "RCDeviceManager::UpdateMethodForOffline";
            TraceMe.Entry(TraceMe.TR_LVL_1, strMethodName);

            try
                {
                // A null method set is logged as an error and ignored rather than thrown.
                if (methodSet == null)
                    {
                    TraceMe.TracePrint(TraceMe.TR_LVL_1, strMethodName, "#Error: Method set is null. Returning...");
                    return;
                    }

                // The null-conditional keeps ToString from being called on a null Method, which
                // then counts as empty.
                if (!string.IsNullOrEmpty(methodSet.Method?.ToString()))
                    {
                    LoadDeviceSettings(deviceId, MethodType.eMethod, methodSet.Method.ToString(), string.Empty);
                    }

                    if (!string.IsNullOrEmpty(methodSet.Pretreatment))
                    {
                    // The set's metadata travels with the pretreatment settings.
                    // LoadDeviceSettings stores it on the wrapper and in the reset cache.
                    LoadDeviceSettings(deviceId, MethodType.ePretreatment, methodSet.Pretreatment, methodSet.MethodMetaData);
                    }
                }
            catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_1, strMethodName, "Exception:- " + e.ToString());
                throw;
                }
            finally
                {
                TraceMe.Exit(TraceMe.TR_LVL_1, strMethodName);
                }
            }

        /// <summary>
        /// Validates every method UI and every pretreatment UI without stopping early, so the out
        /// list names every invalid entry. Method UIs appear by device ID and pretreatments by the
        /// ID plus _Pretreatment. Entries skipped as null do not affect the result. Example: method
        /// A and pretreatment B both fail, giving false with the list A, B_Pretreatment.
        /// </summary>
        internal bool IsRCMethodConsistent(out List<string> inconsistentDevIds)
            {
            string strMethodName = "RCDeviceManager::IsRCMethodConsistent";

            TraceMe.Entry(TraceMe.TR_LVL_1, strMethodName);

            try
                {
                inconsistentDevIds = new List<string>();
                bool returnStatus = true;

                foreach (string deviceId in m_MethodUIs.Keys)
                    {
                    IRCUIMethodBase methodUI = m_MethodUIs[deviceId] as IRCUIMethodBase;
                    if (methodUI == null)
                        {
                        TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "#Warning: RC.NET Method UI is null for device " + deviceId + "Attempting to continue...");
                        continue;
                        }

                    bool methodValid = methodUI.ValidateMethodSettings();

                    if (methodValid == false)
                        {
                        inconsistentDevIds.Add(deviceId);
                        }

                    // This keeps the first false. Once returnStatus is false it stays false, and
                    // otherwise it takes this device's result.
                    returnStatus = returnStatus ? methodValid : returnStatus;

                    }

                foreach (string deviceId in m_PretreatmentUIs.Keys)
                    {
                    IAgtVoyPretreatmentControl voyPretreatement = m_PretreatmentUIs[deviceId] as IAgtVoyPretreatmentControl;
                    if (voyPretreatement == null)
                        {
                        TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "#Warning: RC.NET PT UI id null for device " + deviceId + "Attempting to continue...");
                        continue;
                        }

                    // A wrapper without an inner control is skipped like a missing wrapper, so it
                    // counts as valid.
                    if (voyPretreatement.PretreatmentControl == null)
                        {
                        TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "#Warning: RC.NET PT UI id null for device " + deviceId + "Attempting to continue...");
                        continue;
                        }

                    bool pretreatmentValid = voyPretreatement.PretreatmentControl.ValidatePretreatSettings();

                    if (pretreatmentValid == false)
                        {
                        inconsistentDevIds.Add(deviceId + "_Pretreatment");
                        }

                    returnStatus = returnStatus ? pretreatmentValid : returnStatus;
                    }

                return returnStatus;
                }
            catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Exception:- " + e.ToString());
                throw;
                }
            finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_7, strMethodName);
                }
            }

        /// <summary>
        /// Returns the current settings XML of a device's method UI. It returns null when the
        /// device has no entry or its object lacks IRCUIMethodBase. After CleanUp the dictionary is
        /// null, the lookup is skipped, and the null object makes the result null.
        /// </summary>
        public string GetMethodXml(string deviceId)
            {

            Object methodUIObj = null;
            if (m_MethodUIs != null)
                {
                if (!m_MethodUIs.TryGetValue(deviceId, out methodUIObj))
                    {
                    return null;
                    }
                }

            IRCUIMethodBase methodUI = methodUIObj as IRCUIMethodBase;
            if (methodUI == null)
                {
                return null;
                }

            String methodXml;
            methodUI.GetMethodSettings(out methodXml);
            return methodXml;
            }

        /// <summary>
        /// Returns the pretreatment XML of a device. It returns null when there is no wrapper, no
        /// inner control, or the dictionary was cleared by CleanUp. The inner control may also hand
        /// back null itself.
        /// </summary>
        public string GetPretreatmentXml(string deviceId)
            {
            Object pretreatmentUIObj = null;
            if (null != m_PretreatmentUIs)
                {
                if (!m_PretreatmentUIs.TryGetValue(deviceId, out pretreatmentUIObj))
                    {
                    return null;
                    }
                }

            IAgtVoyPretreatmentControl pretreatmentUIControl = pretreatmentUIObj as IAgtVoyPretreatmentControl;
            if (pretreatmentUIControl == null)
                {
                return null;
                }

            string ptSettings = null;

            if (pretreatmentUIControl.PretreatmentControl != null)
                {
                pretreatmentUIControl.PretreatmentControl.GetPretreatSettings(out ptSettings);
                }

            return ptSettings;
            }

        /// <summary>
        /// Pulls the current settings for every method and pretreatment UI from the engine and
        /// loads them into the UIs, so it needs the online engine. It has no trace or catch of its
        /// own, so errors reach the caller directly.
        /// </summary>
        public void LoadRCMethod()
            {
            // IDs are laid out with methods first. Example: method UIs A and B plus pretreatment A
            // give the IDs A, B, A with the types eMethod, eMethod, ePretreatment.
            int count = m_MethodUIs.Count + m_PretreatmentUIs.Count;
            string[] deviceIDs = new string[count];
            MethodType[] methodType = new MethodType[count];
            int index = 0;
            foreach (string method in m_MethodUIs.Keys)
                {
                deviceIDs[index] = method;
                methodType[index] = MethodType.eMethod;
                index++;
                }

            foreach (string method in m_PretreatmentUIs.Keys)
                {
                deviceIDs[index] = method;
                methodType[index] = MethodType.ePretreatment;
                index++;
                }

            // Upload the context	
            Array methodSettings = null;
            // The engine returns one settings value per requested position, and the values are
            // read back at the same indexes.
            m_AcqEng.UploadMethodSettings(deviceIDs, methodType, out methodSettings);
            // The index starts at -1 and is incremented first in each pass, so it is 0 for the
            // first device.
            index = -1;
            foreach (string deviceID in deviceIDs)
                {
                index++;
                // Each returned element is converted with ToString, so the engine must supply a
                // non-null value at every position.
                LoadDeviceSettings(deviceID, (MethodType)methodType.GetValue(index), methodSettings.GetValue(index).ToString(), string.Empty);
                }
            }

        /// <summary>
        /// Discards unsaved edits by reloading, from the engine's cache, only the UIs flagged
        /// save-dirty. Method UIs are chosen by the manager's flag alone. Pretreatment UIs are
        /// chosen by either the manager's flag or the wrapper's own IsSaveDirty. Dirty flags are
        /// not cleared here.
        /// </summary>
        internal void ResetDirtyPanes()
            {
            string methodName = "RCDeviceManager.ResetDirtyPanes";
            TraceMe.Entry(TraceMe.TR_LVL_5, methodName);

            try
                {
                // For every dirty flag object, reload the method as it would upon a method selection
                List<string> deviceIDlist = new List<string>();
                List<MethodType> methodType = new List<MethodType>();

                foreach (KeyValuePair<string, object> method in m_MethodUIs)
                {
                    if (m_UIDirtyMgr.GetSaveDirty(method.Key, false))
                    {
                    deviceIDlist.Add(method.Key);
                        methodType.Add(MethodType.eMethod);
                    }
                }


                foreach (KeyValuePair<string, object> method in m_PretreatmentUIs)
                {
                    // This is a hard cast, so a pretreatment entry that does not implement the
                    // wrapper interface throws InvalidCastException here.
                    IAgtVoyPretreatmentControl AgtVoyPretreatmentControl = (IAgtVoyPretreatmentControl)method.Value;
                    if ((m_UIDirtyMgr.GetSaveDirty(method.Key, true) || AgtVoyPretreatmentControl.IsSaveDirty))
                    {
                    deviceIDlist.Add(method.Key);
                    methodType.Add(MethodType.ePretreatment);
                    }
                }

                // With nothing dirty, the engine is not asked for anything.
                if (deviceIDlist.Count <= 0)
                    {
                    return;
                    }

                // Get the method settings from the engine which is stored in its cache.
                Array methodSettings = null;
                // IDs and types go to the engine as parallel arrays, and the result is read back
                // at the same indexes in the loop below.
                m_AcqEng.UploadMethodSettings(deviceIDlist.ToArray(), methodType.ToArray(), out methodSettings);
                Array deviceIDs = deviceIDlist.ToArray();
                MethodType[] settingsType = methodType.ToArray();

                // Load the method to the UIs
                int index = -1;
                foreach (string deviceID in deviceIDs)
                    {
                    index++;
                    LoadDeviceSettings(deviceID, (MethodType)settingsType.GetValue(index), methodSettings.GetValue(index).ToString(), string.Empty);
                    }
                }
            catch (Exception e)
                {
                TraceMe.TraceException(TraceMe.TR_LVL_5, methodName, e.ToString());
                throw;
                }
            finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_5, methodName);
                }
            }

        /// <summary>
        /// Fetches metadata from the engine for each pretreatment device, one call per device, and
        /// stores it on the wrapper and under the ID plus MethodMetaData in the reset cache. Empty
        /// metadata is logged and leaves the wrapper unchanged. An entry that is not a wrapper ends
        /// the whole method, so later devices are not processed.
        /// </summary>
        internal void LoadMethodMetadata()
        {
            string strMethodName = "RCDeviceManager.LoadMethodMetadata";
            TraceMe.Entry(TraceMe.TR_LVL_1, strMethodName);
            try
            {
                string metadata;
                string[] deviceIds;
                Array outmetadata = null;
                foreach (KeyValuePair<string, object> method in m_PretreatmentUIs)
                {

                    deviceIds = new string[1];
                    deviceIds[0] = method.Key;

                    // outmetadata is passed by ref and reused across calls. Element 0 holds the
                    // metadata for the single device requested.
                    m_AcqEng.GetMethodMetaDataSettings(deviceIds, ref outmetadata);
                    metadata = outmetadata.GetValue(0).ToString();

                    IAgtVoyPretreatmentControl pretreatmentUI = method.Value as IAgtVoyPretreatmentControl;
                    if (pretreatmentUI == null)
                    {
                        TraceMe.TraceWarning(TraceMe.TR_LVL_1, strMethodName, "#Warning: Null pretreatment UI for device ID " + method.Key);
                        return;
                    }

                    if (!string.IsNullOrEmpty(metadata))
                    {
                        pretreatmentUI.Metadata = metadata;
                        AddOrUpdateResetCacheForMethodXMLSettings(method.Key + "MethodMetaData", pretreatmentUI.Metadata);
                    }
                    else
                    {
                        TraceMe.TraceWarning(TraceMe.TR_LVL_1, strMethodName, "#Warning: Null metadata for device ID " + method.Key);
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceMe.TR_LVL_1, strMethodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_LVL_1, strMethodName);
            }
        }

        /// <summary>
        /// Opens help for one device's pretreatment UI or method UI, chosen by isPretreatment. A
        /// missing entry or an object of the wrong type is only logged.
        /// </summary>
        internal void ShowHelp(string devID, bool isPretreatment)
            {
            string strMethodName = "RCDeviceManager.ShowHelp";
            TraceMe.Entry(TraceMe.TR_LVL_1, strMethodName);

            try
                {
                if (isPretreatment)
                    {
                    object ptObject = null;
                    if (m_PretreatmentUIs.TryGetValue(devID, out ptObject))
                        {
                        IAgtVoyPretreatmentControl agtVoyPretreatmentUI = ptObject as IAgtVoyPretreatmentControl;
                        if (agtVoyPretreatmentUI != null)
                            {
                            IRCUIPretreatBase uiPT = agtVoyPretreatmentUI.PretreatmentControl;
                            uiPT.ShowHelp();
                            }
                        else
                            {
                            TraceMe.TraceWarning(TraceMe.TR_LVL_1, strMethodName, "Could not display help for " + devID + " PretreatmentControl is null.");
                            }
                        }
                    else
                        {
                        TraceMe.TraceWarning(TraceMe.TR_LVL_1, strMethodName, "Could not display help for " + devID + " PretreatmentControl is not available in collection.");
                        }
                    }
                else
                    {
                    object methodObject = null;
                    if (m_MethodUIs.TryGetValue(devID, out methodObject))
                        {
                        IRCUIMethodBase methodBase  = methodObject as IRCUIMethodBase;

                        if (methodBase != null)
                            {
                            methodBase.ShowHelp();
                            }
                        else
                            {
                            TraceMe.TraceWarning(TraceMe.TR_LVL_1, strMethodName, "Could not display help for " + devID + " Method UI is null.");
                            }
                        }
                    else
                        {
                        TraceMe.TraceWarning(TraceMe.TR_LVL_1, strMethodName, "Could not display help for " + devID + " Method UI is not available in collection.");
                        }
                    }
                }
            catch (Exception e)
                {
                TraceMe.TraceException(TraceMe.TR_LVL_1, strMethodName, e);
                throw;
                }
            finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_1, strMethodName);
                }
            }

        /// <summary>
        /// Clears both the apply category and the save category for all devices in the manager. The
        /// IsSaveDirty and IsApplyDirty flags kept by the pretreatment wrappers are not changed.
        /// </summary>
        internal void ClearDirtyFlags()
            {
            string strMethodName = "RCDeviceManager.ClearDirtyFlags";
            TraceMe.Entry(TraceMe.TR_LVL_1, strMethodName);

            try
                {
                m_UIDirtyMgr.ClearApplyDirty();
                m_UIDirtyMgr.ClearSaveDirty();
                }
            catch (Exception e)
                {
                TraceMe.TraceException(TraceMe.TR_LVL_1, strMethodName, e);
                throw;
                }
            finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_1, strMethodName);
                }
            }
        #endregion

        #region Private Declaration of Methods

        /// <summary>
        /// Makes each UI editable or read-only from its module's technique. An LC or MS UI,
        /// compared without case, is editable only if its permission flag is true and
        /// m_readOnlyMode is false. Any other technique, or an empty one, is logged and left as it
        /// was. Example: an MS module with MS permission and read-only false gets
        /// SetReadOnlyMode(false), and with read-only true it gets SetReadOnlyMode(true).
        /// </summary>
        private void ApplyContextAndReadonlyMode()
            {
            string strMethodName = "RCDeviceManager.ApplyContextAndReadonlyMode";
            int traceLevel = TraceMe.TR_LVL_7;
            TraceMe.Entry(traceLevel, strMethodName);
            try
                {
                #region "RAPIDNET method UIs - apply context"
                foreach (KeyValuePair<string, object> methodPair in m_MethodUIs)
                    {
                    // The module type is dereferenced directly, so every cached device must still
                    // be present in the configuration.
                    IVoyModuleType voyModuleType = m_ConfigHelper.GetModuleType(methodPair.Key);
                    if (!string.IsNullOrEmpty(voyModuleType.Technique))
                        {
                        IRCUIMethodModifyState IRCUIMethodModifyState = methodPair.Value as IRCUIMethodModifyState;
                        if(IRCUIMethodModifyState == null)
                            {
                            TraceMe.TraceWarning( traceLevel, strMethodName, "'" + methodPair.Key + "' Method UI does not implement ifcMethodModifyState." );
                            }
                        else
                            {
                            bool enabled = false;
                            if ( string.Equals( voyModuleType.Technique,"LC",StringComparison.OrdinalIgnoreCase) )
                                {
                                if ( m_isEnableLCMethodUIAllowed && ( !m_readOnlyMode )  )
                                    {
                                    enabled = true;
                                    }
                                }
                            else if( string.Equals( voyModuleType.Technique, "MS", StringComparison.OrdinalIgnoreCase ) )
                                {
                                if ( m_isEnableMSMethodUIAllowed && (!m_readOnlyMode) )
                                    {
                                    enabled = true;
                                    }
                                }
                            else
                                {
                                TraceMe.TraceWarning(traceLevel, strMethodName, voyModuleType.Technique + " technique is not supported.");
                                // continue skips this UI, so its read-only state stays as it was
                                // before.
                                continue;
                                }

                            // The modify-state call takes read-only, the inverse of the enabled
                            // flag.
                            IRCUIMethodModifyState.SetReadOnlyMode( !enabled );
                            }
                        }
                    else
                        {
                        TraceMe.TraceWarning(traceLevel, strMethodName, "Null or empty technique.");
                        }
                    }
                #endregion

                #region "Pre-Treatment UIs - apply context"

                // Pretreatment wrappers follow the same rules, with the flag set through the
                // wrapper's ReadOnlyMode property.
                foreach (KeyValuePair<string, object> ptPair in m_PretreatmentUIs)
                    {
                    IVoyModuleType voyModuleType = m_ConfigHelper.GetModuleType(ptPair.Key);
                    if (!string.IsNullOrEmpty(voyModuleType.Technique))
                        {
                        IAgtVoyPretreatmentControl agtVoyPretreatment= ptPair.Value as IAgtVoyPretreatmentControl;
                        if(agtVoyPretreatment == null)
                            {
                            TraceMe.TraceWarning(traceLevel, strMethodName, "'" + ptPair.Key + "' PT UI does not implement IAgtVoyPretreatmentControl.");
                            }
                        else
                            {
                            bool enabled = false;
                            if ( string.Equals( voyModuleType.Technique,"LC",StringComparison.OrdinalIgnoreCase) )
                                {
                                if ( m_isEnableLCMethodUIAllowed && ( !m_readOnlyMode )  )
                                    {
                                    enabled = true;
                                    }
                                }
                            else if( string.Equals( voyModuleType.Technique, "MS", StringComparison.OrdinalIgnoreCase ) )
                                {
                                if ( m_isEnableMSMethodUIAllowed && (!m_readOnlyMode) )
                                    {
                                    enabled = true;
                                    }
                                }
                            else
                                {
                                TraceMe.TraceWarning(traceLevel, strMethodName, voyModuleType.Technique + " technique is not supported.");
                                continue;
                                }

                            // The wrapper also takes read-only as the inverse of enabled.
                            agtVoyPretreatment.ReadOnlyMode = !enabled;
                            }
                        }
                    else
                        {
                        TraceMe.TraceWarning(traceLevel, strMethodName, "Null or empty technique.");
                        }
                    }
                #endregion

                }
            catch (Exception e)
                {
                TraceMe.TraceException(traceLevel, strMethodName, e.ToString());
                throw;
                }
            finally 
                {
                TraceMe.Exit(traceLevel, strMethodName);
                }
            }

        /// <summary>
        /// Copies the three Array arguments into typed arrays for SetMethodSettings. Device IDs and
        /// settings are converted with ToString and types are cast to MethodType. settingsType and
        /// methodSettings must therefore hold at least as many non-null elements as deviceIDs.
        /// </summary>
        private void SetMethodForOffine(Array deviceIDs, Array settingsType, Array methodSettings)
            {
            string strMethodName = "RCDeviceManager::SetMethodForOffine";
            TraceMe.Entry(TraceMe.TR_LVL_7, strMethodName);

            try
                {
                List<string> devices = new List<string>();
                List<string> methodSet = new List<string>();
                List<MethodType> setType = new List<MethodType>();
                int index = 0;
                foreach (object deviceid in deviceIDs)
                    {
                    devices.Add(deviceid.ToString());
                    MethodType methodType = (MethodType)settingsType.GetValue(index);

                    setType.Add(methodType);
                    string methodSetting = methodSettings.GetValue(index).ToString();
                    methodSet.Add(methodSetting);
                    index++;
                    }

                SetMethodSettings(devices.ToArray(), methodSet.ToArray(), setType.ToArray());
                }
             catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Exception:- " + e.ToString());
                throw;
                }
            finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_7, strMethodName);
                }
            }

        /// <summary>
        /// Builds the device object that offline checks use. It is flagged as a remote-control
        /// device that is not an MS device, and holds a new process interface from GetProcessIF and
        /// the device ID as resource name. It also holds a config interface built from the module
        /// and configured with the device's XML, plus that interface's config options. A non-empty
        /// settingXml also updates the reset cache through GetProcessIF.
        /// </summary>
        private IDeviceObj GetDeviceObject(string deviceId, SettingType settingType,
                                        string settingXml, IVoyRCModuleType devModule)
            {
            string strMethodName = "RCDeviceManager.GetDeviceObject";

            TraceMe.Entry(TraceMe.TR_LVL_1, strMethodName);
            try
                {
                IDeviceObj obj = new DeviceObj();

                // Is RC device?
                obj.IsRCDevice = true;
                obj.ISMSDevice = false;
                // Get the process IF
                obj.ProcessIF = GetProcessIF(deviceId, settingType, settingXml);
                
                // set the resourcename as device id
                obj.sResourceName = deviceId;
                // Config UI
                string ifcConfigAsm = devModule.ConfigUIAsm;
                string ifcConfigObj = devModule.ConfigIFObj;
                object ifcConfigInterface = Globals.CreateInstanceFrom(ifcConfigAsm,
                                                                    ifcConfigObj);

                // Set the configuration data
                if (ifcConfigInterface != null)
                    {
                    obj.ConfigIF = ifcConfigInterface;
                    // This is a hard cast, so the created config object must implement
                    // IRCConfigIFBase or InvalidCastException is thrown.
                    IRCConfigIFBase configIFBase = (IRCConfigIFBase)ifcConfigInterface;

                    // Get the xml
                    string xmldata;
                    m_ConfigHelper.ConfigInstance.GetRCConfigXML(deviceId, out xmldata);

                    // Set the config XML to config
                    configIFBase.SetConfigSettings(xmldata);

                    // Get the config options
                    IRCConfigOptions configOpts = null;
                    // The options are read after the configuration XML is set, so they reflect
                    // this device's configuration.
                    configIFBase.GetConfigOptions(out configOpts);
                    obj.ConfigOption = configOpts;
                    }
                else
                    {
                    // A null config object throws, naming the device, and no device object is
                    // returned.
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error,
                            string.Format(CultureInfo.InvariantCulture, Resource1.IDS_ERR_CONFIG_OBJECT_NULL, deviceId)));
                    }

                return obj;
                }
            catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Exception:- " + e.ToString());
                throw;
                }
            finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_7, strMethodName);
                }
            }
        /// <summary>
        /// Captures a device's current settings into instrMethod before a configuration change. The
        /// method UI settings come first, then the pretreatment settings when the device has a
        /// pretreatment UI. It returns false when there is no method UI, a validation fails, the
        /// wrapper or inner control is null, or anything throws. instrMethod is set at the start,
        /// so it is never null on return, though it may be partly filled.
        /// </summary>
        private bool GetMethod(Setting settingObj, out InstrumentSetting instrMethod)
            {
            bool status = true;
            instrMethod = new InstrumentSetting();
            string strMethodName = "RCDeviceManager::GetMethod";

            TraceMe.Entry(TraceMe.TR_LVL_1, strMethodName);

            try
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Caching method started for device: " + settingObj.DeviceId);
                IRCUIMethodBase uiMethod = null;

                string method = string.Empty;

                object o;
                if (m_MethodUIs.TryGetValue(settingObj.DeviceId, out o))
                {

                    uiMethod = o as IRCUIMethodBase;
                    // The UI's own validation gates the capture. Settings it rejects are not
                    // captured, so nothing is restored later.
                    if (!uiMethod.ValidateMethodSettings())
                    {
                        return false;
                    }
                    uiMethod.GetMethodSettings(out method);
                    instrMethod.DeviceSettings.Add(new Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.Setting(settingObj.DeviceId, method, SettingType.Method));
                    TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Cached method settings for device: " + settingObj.DeviceId + " and method settings are: " + method);
                }
                else
                {
                    TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "#Warning: Could not get Method UI for: " + settingObj.DeviceId);
                    return false;
                }

                IAgtVoyPretreatmentControl voyAgtUIPT = null;

                string ptSetting = string.Empty;

                // Get the PT UI and method
                object ptObj;
                if (!m_PretreatmentUIs.TryGetValue(settingObj.DeviceId, out ptObj))
                    {
                    TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "#Info: No Pretreatment UI for: " + settingObj.DeviceId);
                        // A device with a valid method and no pretreatment UI succeeds with one
                        // captured entry.
                        return true;
                    }

                voyAgtUIPT = ptObj as IAgtVoyPretreatmentControl;

                if (voyAgtUIPT == null || voyAgtUIPT.PretreatmentControl == null)
                    {
                        return false;
                    }

                if (!voyAgtUIPT.PretreatmentControl.ValidatePretreatSettings())
                    {
                        return false;
                    }
                voyAgtUIPT.PretreatmentControl.GetPretreatSettings(out ptSetting);
                instrMethod.DeviceSettings.Add(new Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.Setting(settingObj.DeviceId, ptSetting, SettingType.Pretreatement));
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Cached pretreatment settings for device: " + settingObj.DeviceId + " and pretreatment settings are: " + ptSetting);
                }
            catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Exception:- " + e.ToString());
                // Exceptions become a false result rather than propagating. The finally block
                // still logs completion.
                status = false;
                }
            finally 
            {
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Caching method finished for device: "+ settingObj.DeviceId);
                TraceMe.Exit(TraceMe.TR_LVL_7, strMethodName);
            }
            return status;
            }
        /// <summary>
        /// Puts captured settings back after a configuration change. Each captured setting gets a
        /// new process interface loaded with it and is tested by a local method file object. If any
        /// test is not CONSISTENT, the resolution dialog lets the user choose, and otherwise the
        /// settings go straight back into the UIs. Cancelling applies nothing. Errors are logged
        /// and return false.
        /// </summary>
        private bool SetMethod(Setting settingObj, string methodPath, InstrumentSetting instrMethod)
            {
            bool status = true;
            // This local method file object, created fresh, is used in both modes. The field of
            // the same name is not used in this method.
            IVoyMethodFile m_voyMethodFile = new VoyMethodFile();

            string strMethodName = "RCDeviceManager::SetMethod";
            TraceMe.Entry(TraceMe.TR_LVL_7, strMethodName);

            try
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Restoring method settings for device: " + settingObj.DeviceId);

                List<Setting> settings = instrMethod.DeviceSettings;
                if (settings == null || settings.Count <= 0)
                    {
                    TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, string.Format(CultureInfo.InvariantCulture, "#Error: No cached method for device {0}. SetMethod returns without setting method.", settingObj.DeviceId));
                    return false;
                    }

                List<string> devIDs = new List<string>();
                List<MethodType> methTypes = new List<MethodType>();
                List<object> consStatus = new List<object>();
                List<string> settingsArray = new List<string>();
                List<string> displayInfoArray = new List<string>();

                bool testMethodSuccessful = false;
                foreach (Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.Setting setting in settings)
                {
                    // Passing the captured XML to GetProcessIF also records it again in the reset
                    // cache.
                    object processIF = GetProcessIF(setting.DeviceId, setting.SettingType, setting.Settings);
                    string settings1 = setting.Settings;
                    string MethodDisplayInfo = string.Empty;

                    if (setting.SettingType == SettingType.Method)
                    {
                        EConsistentMethod methodStatus = default(EConsistentMethod);
                        // TestMethod may rewrite settings1 through ref. The rewritten string is
                        // what is stored for the dialog or for the UI.
                        m_voyMethodFile.TestMethod(processIF, setting.DeviceId, ref settings1, out MethodDisplayInfo, out methodStatus, false);
                        TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "TestMethod(...) method returned " + methodStatus + " for device: " + setting.DeviceId);
                        consStatus.Add(methodStatus);
                        if (EConsistentMethod.CONSISTENT != methodStatus)
                        {
                            // testMethodSuccessful becomes true when any tested setting is not
                            // CONSISTENT, and that value makes the resolution dialog appear.
                            testMethodSuccessful = true;
                        }
                    }
                    else if (setting.SettingType == SettingType.Pretreatement)
                    {
                        EConsistentPretreat ptStatus = default(EConsistentPretreat);
                        m_voyMethodFile.TestPretreatment(processIF, setting.DeviceId, ref settings1, out MethodDisplayInfo, out ptStatus, false);
                        TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "TestPretreatment(...) method returned " + ptStatus + " for device: " + setting.DeviceId);
                        consStatus.Add(ptStatus);
                        if (EConsistentPretreat.CONSISTENT != ptStatus)
                        {
                            testMethodSuccessful = true;
                        }
                    }

                    // devIDs, settingsArray and displayInfoArray get one entry per setting.
                    // methTypes and consStatus get entries only for method and pretreatment
                    // settings, the only two types GetMethod captures.
                    devIDs.Add(setting.DeviceId);
                    settingsArray.Add(settings1);
                    displayInfoArray.Add(MethodDisplayInfo);
                    if (setting.SettingType == SettingType.Method)
                        {
                        methTypes.Add(MethodType.eMethod);
                        }
                    if (SettingType.Pretreatement == setting.SettingType)
                        {
                        methTypes.Add(MethodType.ePretreatment);
                        }
                    }

                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Method resolution required for device: " + settingObj.DeviceId + "? = " + testMethodSuccessful);
                if (testMethodSuccessful)
                    {
                    // The dialog receives the method path passed in by UpdateConfigurationSettings
                    // along with the parallel arrays built above.
                    MethodResolutionUI methRes = new MethodResolutionUI(this.m_ConfigHelper);
                    methRes.SetDeviceInconsistencies(methodPath, devIDs.ToArray(), methTypes.ToArray(), consStatus.ToArray(),
                                                        settingsArray.ToArray(), displayInfoArray.ToArray());

                    methRes.Initialize();
                    // Two options OK and Cancel
                    if (DialogResult.OK == methRes.ShowDialog())
                        {
                        // After OK, the user's chosen settings replace the tested ones. The arrays
                        // returned by the dialog are applied exactly as the dialog hands them
                        // back.
                        string[] devArray;
                        MethodType[] methodTypes;
                        string[] settingss;

                        // Get the selected settings
                        methRes.GetMethodSettings(out devArray, out methodTypes, out settingss);

                        // Set the Method settings
                        SetMethodSettings(devArray, settingss, methodTypes);
                        }
                    }
                else
                    {
                    // Set the Method settings
                    SetMethodSettings(devIDs.ToArray(), settingsArray.ToArray(), methTypes.ToArray());
                    }
                }
            catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Exception:- " + e.ToString());
                status = false;
                }
            finally 
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Finished restoring method settings for device: "+ settingObj.DeviceId);
                TraceMe.Exit(TraceMe.TR_LVL_7, strMethodName);
                }

            return status;
            }

        /// <summary>
        /// Pushes settings into cached UIs from parallel arrays, where entry i of each array
        /// describes one update. A UI is skipped with a warning when it lacks the expected
        /// interface or its current settings fail validation. Successful updates are recorded in
        /// the reset cache. Metadata entries fall to the default case and are ignored. A device
        /// with no UI of the given kind makes the indexer throw KeyNotFoundException.
        /// </summary>
        private void SetMethodSettings(string[] devIDs, string[] methSettings, MethodType[] methTypes)
            {
            string strMethodName = "RCDeviceManager::SetMethodSettings";
            TraceMe.Entry(TraceMe.TR_LVL_9, strMethodName);

            try
                {
                // Null arrays are reported as a user error before any UI is touched. Arrays of
                // unequal length are not checked here.
                if (devIDs == null || methSettings == null || methTypes== null)
                    {
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error, Resource1.IDS_COULD_NOT_SET_METHODSETTINGS));
                    }

                int count = 0;
                foreach (string devID in devIDs)
                    {
                    MethodType methType = methTypes[count];
                    switch (methType)
                        {
                        case MethodType.eMethod:
                            {
                            IRCUIMethodBase methodBase = m_MethodUIs[devID] as IRCUIMethodBase;

                            if (methodBase == null)
                                {
                                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "#Warning: Method UI object is null");
                                // break leaves the switch, not the loop, so count still advances
                                // below.
                                break;
                                }
                            // The check is on the UI's current settings, before the new ones are
                            // set.
                            if (!methodBase.ValidateMethodSettings())
                                {
                                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "#Warning: Method settings are invalid");
                                break;
                                }
                            methodBase.SetMethodSettings(methSettings[count]);
                            // The reset cache is updated only after the UI accepted the settings.
                            AddOrUpdateResetCacheForMethodXMLSettings(devID, methSettings[count]);
                            TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Device Id: " + devID + "and Method Settings after configuration update: " + methSettings[count]);

                            }
                            break;
                        case MethodType.ePretreatment:
                            {
                            IAgtVoyPretreatmentControl ptControl = m_PretreatmentUIs[devID] as IAgtVoyPretreatmentControl;
                            if (ptControl == null || ptControl.PretreatmentControl == null)
                                {
                                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "#Warning: Pretreatment UI object is null");
                                break;
                                }
                            IRCUIPretreatBase ptBase = ptControl.PretreatmentControl;
                            if (!ptBase.ValidatePretreatSettings())
                                {
                                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "#Warning: Pretreatment settings are invalid");
                                break;
                                }
                            ptBase.SetPretreatSettings(methSettings[count]);
                            // Pretreatment baselines use the _Pretreatment key that Reset splits
                            // back into the device ID.
                            AddOrUpdateResetCacheForMethodXMLSettings(devID + "_Pretreatment", methSettings[count]);
                            TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Device Id: " + devID + "and Pretreatment Settings after configuration update: " + methSettings[count]);

                            break;
                            }

                            default: break;
                        }

                    // count indexes all three arrays, so it must advance once per device whatever
                    // the outcome.
                    count++;
                    }
                }
             catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_9, strMethodName, "Exception:- " + e.ToString());
                throw;
                }
             finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_9, strMethodName);
                }
            }

        /// <summary>
        /// Reads IsDirty again from every method UI that supports it and copies the value into that
        /// device's apply flag and save flag. This runs on any dirty event from any method UI, so
        /// one edit refreshes every method device. UIs without the modify-state interface keep
        /// their flags.
        /// </summary>
        private void SetRCMethodUIDirtyState()
            {
            TraceMe.Entry(TraceMe.TR_LVL_5, "RCDeviceManager::SetRCMethodUIDirtyState");
            try
                {
                Dictionary<string, object>.Enumerator iter = m_MethodUIs.GetEnumerator();
                while (iter.MoveNext())
                    {
                    object o;
                    m_MethodUIs.TryGetValue(iter.Current.Key,out o);
                    if (o != null)
                        {
                        IRCUIMethodModifyState ifcMethodModifyState = o as IRCUIMethodModifyState;
                        if (ifcMethodModifyState != null)
                            {
                            bool isDirty = ifcMethodModifyState.IsDirty();
                            // Dirty flag gets cleared in Apply.
                            m_UIDirtyMgr.SetApplyDirty(iter.Current.Key, false, isDirty);
                              
                            // Dirty flag gets cleared in Save.
                            m_UIDirtyMgr.SetSaveDirty(iter.Current.Key, false, isDirty);
                            TraceMe.TracePrint(TraceMe.TR_LVL_9, "ifcMethodModifyStateEvent_DirtyEvent",
                                iter.Current.Key + " - Dirty flag: " + isDirty);
                            }
                        }
                    }
                }
             catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_5, "SetRCMethodUIDirtyState", e.Message);
                throw;
                }
             finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_5, "RCDeviceManager::SetRCMethodUIDirtyState");
                }
            }

        /// <summary>
        /// The pretreatment counterpart of SetRCMethodUIDirtyState. An inner UI without
        /// IRCUIPretreatModifyState is skipped.
        /// </summary>
        private void SetRCPTMethodUIDirtyState()
            {
            TraceMe.Entry(TraceMe.TR_LVL_5, "RCDeviceManager::SetRCPTMethodUIDirtyState");
            try
                {
                Dictionary<string, object>.Enumerator iter = m_PretreatmentUIs.GetEnumerator();
                while (iter.MoveNext())
                    {
                    object o = iter.Current.Value;
                    if (o != null)
                        {
                        IAgtVoyPretreatmentControl agtVoyPretreatment = o as IAgtVoyPretreatmentControl;
                        if (agtVoyPretreatment != null)
                            {
                            IRCUIPretreatBase rcUIBase = agtVoyPretreatment.PretreatmentControl;
                            // The modify-state interface is looked for on the inner control, not
                            // on the wrapper stored in the dictionary.
                            if (rcUIBase is IRCUIPretreatModifyState)
                                {
                                IRCUIPretreatModifyState ifcPTModifyState = rcUIBase as IRCUIPretreatModifyState;
                                bool isDirty = ifcPTModifyState.IsDirty();
                                // Dirty flag gets cleared in Apply.
                                m_UIDirtyMgr.SetApplyDirty(iter.Current.Key, true, isDirty);
                                // Dirty flag gets cleared in Save.
                                m_UIDirtyMgr.SetSaveDirty(iter.Current.Key, true, isDirty);
                                TraceMe.TracePrint(TraceMe.TR_LVL_9, "ifcPTmodifyStateEvents_DirtyEvent",
                                    iter.Current.Key + " - Pretreatment Dirty flag: " + isDirty);
                                }
                            }
                        }
                    }
                }
             catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_5, "SetRCPTMethodUIDirtyState", e.Message);
                throw;
                }
             finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_5, "RCDeviceManager::SetRCPTMethodUIDirtyState");
                }
            }

        /// <summary>
        /// Replaces in place the settings of every INCONSISTENT entry with defaults from a new
        /// process interface, for a method or a pretreatment depending on the entry's type.
        /// Consistent entries keep their settings. So do devices without a remote-control module
        /// type, process interfaces without the method interface, and entries whose defaults cannot
        /// be produced. Example: for entries A consistent and B an inconsistent method, only
        /// element 1 changes, to B's defaults.
        /// </summary>
        private void SetDefSPsForManualResRequiredDevs(Array deviceIDs, Array settingsType, Array inconsistencyRes, ref Array methodSettings)
            {
            TraceMe.Entry(TraceMe.TR_LVL_5, "RCDeviceManager::SetDefSPsForManualResRequiredDevs()");
            try
                {
                int count = 0;
                foreach (string devID in deviceIDs)
                    {
                    EConsistentMethod status = (EConsistentMethod)inconsistencyRes.GetValue(count);
                    if (EConsistentMethod.INCONSISTENT != status)
                        {
                        // Each skip path advances count itself before continue, because the
                        // count++ at the end of the loop is bypassed.
                        count++;
                        continue;
                        }
                    IVoyRCModuleType devModule = m_ConfigHelper.GetModuleType(devID)
                                                        as IVoyRCModuleType;

                    if (devModule == null)
                        {
                        TraceMe.TracePrint(TraceMe.TR_LVL_1, "RCDeviceManager::SetDefSPsForManualResRequiredDevs",
                            "#WARNING: Failed to get IVoyRCModuleType from ConfigHelper(InstrConfigRW) for DeviceID- '" + devID + "'.");
                        count++;
                        continue;
                        }
                    // Get the config XML
                    string xmldata;
                    m_ConfigHelper.ConfigInstance.GetRCConfigXML(devID, out xmldata);
                    // Empty configuration is logged and still applied before defaults are
                    // requested.
                    if (string.IsNullOrEmpty(xmldata))
                        {
                        TraceMe.TracePrint(TraceMe.TR_LVL_1,
                            "RCDeviceManager::SetDefSPsForManualResRequiredDevs",
                            "#Info: DeviceId:" + devID
                            + "- Obtained Device configuration XML is null or empty."
                            + " Attemting to continue.");
                        }

                    MethodType methodType = (MethodType)settingsType.GetValue(count);
                    switch (methodType)
                        {
                        case MethodType.eMethod:
                            {
                            object o = Globals.CreateInstanceFrom(devModule.ProcessIFAsm, devModule.ProcessIFObj);

                            // Cast the processIF object as Rapid.NET processIF
                            IRCProcessIFMethod processIFMeth = o as IRCProcessIFMethod;
                            if (processIFMeth == null)
                                {
                                count++;
                                continue;
                                }
                            processIFMeth.SetConfigSettings(xmldata);
                            string settings = null;
                            try
                                {
                                processIFMeth.GetDefaultMethodSettings(out settings);
                                // SetValue writes into the caller's array, so ResolveMethod sees
                                // the defaults at the same position.
                                methodSettings.SetValue(settings, count);
                                }
                            catch (Exception ex)
                                {
                                TraceMe.TracePrint(TraceMe.TR_LVL_5, "SetDefSPsForManualResRequiredDevs", ex.Message);
                                count++;
                                continue;
                                }
                            break;
                            }

                        case MethodType.ePretreatment:
                            {
                            // PT - create, configure
                            object o = Globals.CreateInstanceFrom(devModule.ProcessIFAsm, devModule.ProcessIFObj);

                            // Cast the processIF object as Rapid.NET processIF
                            IRCProcessIFPretreat processIFPT = o as IRCProcessIFPretreat;
                            processIFPT.SetConfigSettings(xmldata);
                            string settings = null;
                            try
                                {
                                processIFPT.GetDefaultPretreatSettings(out settings);
                                // Pretreatment defaults go into the same parallel position as the
                                // entry being resolved.
                                methodSettings.SetValue(settings, count);
                                }
                            catch (Exception ex)
                                {
                                TraceMe.TracePrint(TraceMe.TR_LVL_5, "SetDefSPsForManualResRequiredDevs", ex.Message);
                                count++;
                                continue;
                                }
                            break;
                            }

                        // Metadata and other types keep their returned settings.
                        default :
                            break;
                        }

                    count++;
                    }
                }
             catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_5, "SetDefSPsForManualResRequiredDevs", e.Message);
                throw;
                }
             finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_5, "RCDeviceManager::SetDefSPsForManualResRequiredDevs()");
                }
            }

        /// <summary>
        /// Central loader shared by the update, offline, load and reset-dirty paths. It applies
        /// settings XML to one device's method UI or pretreatment UI under the UI lock and records
        /// it as the reset baseline. For a pretreatment it also sets the wrapper's metadata: from
        /// the engine when online, ignoring metadataString, and from metadataString otherwise. A
        /// device without a UI of the requested kind returns quietly.
        /// </summary>
        private void LoadDeviceSettings(string deviceID, MethodType methodType,
                                        string settings, string metadataString)
            {
            string strMethodName = "RCDeviceManager::LoadDeviceSettings";
            TraceMe.Entry(TraceMe.TR_LVL_5, strMethodName);

            try
                {
                m_ConfigHelper.ConfigInstance.GetConfiguredModule();
                // mtx_acquired is declared once for both cases, but only one case runs per call.
                bool mtx_acquired = false;

                switch (methodType)
                    {
                    case MethodType.eMethod:
                        object uiObj = null;

                        this.m_MethodUIs.TryGetValue(deviceID, out uiObj);
                        if(uiObj == null)
                            {
                            return;
                            }

                        IRCUIMethodBase methodUI = uiObj as IRCUIMethodBase;
                        if (methodUI == null)
                            {
                            TraceMe.TraceWarning(TraceMe.TR_LVL_5, strMethodName, "Null method UI for device ID " + deviceID);
                            return;
                            }

                        try
                            {
                            TraceMe.TraceInfo(TraceMe.TR_LVL_5, strMethodName, "DeviceID:" + deviceID +
                                                ", CommonEnum.MethodType:" + methodType.ToString() + " calling IRCUIMethodBase.SetMethodSettings.");
                            // If the lock cannot be taken, the settings are applied anyway. The
                            // finally block releases only a lock that was actually acquired.
                            mtx_acquired = Globals.AcquireLock(methodUI);
                            if (!mtx_acquired)
                                {
                                TraceMe.TraceWarning(TraceMe.TR_LVL_5, strMethodName, "DeviceID:" + deviceID +
                                                ", CommonEnum.MethodType:" + methodType.ToString() + " failed to acquire lock before calling IRCUIMethodBase.SetMethodSettings.");
                                }
                            methodUI.SetMethodSettings(settings);
                            }
                        catch (Exception e)
                            {
                            TraceMe.TraceException(TraceMe.TR_LVL_5, strMethodName, "DeviceID:" + deviceID +
                                                ", CommonEnum.MethodType:" + methodType.ToString() + " IRCUIMethodBase.SetMethodSettings exception: " + e.ToString());
                            throw;
                            }
                        finally
                            {
                            if (mtx_acquired)
                                {
                                Globals.ReleaseLock(methodUI);
                                }
                            }

                        // The reset cache is updated only after SetMethodSettings succeeded,
                        // because a throw skips this line.
                        AddOrUpdateResetCacheForMethodXMLSettings(deviceID, settings);
                        break;
                    case MethodType.ePretreatment:
                        object o = null;
                        this.m_PretreatmentUIs.TryGetValue(deviceID, out o);
                        if(o == null)
                            {
                            return;
                            }

                        IAgtVoyPretreatmentControl ptControl = o as IAgtVoyPretreatmentControl;
                        if (ptControl == null)
                            {
                            TraceMe.TracePrint(TraceMe.TR_LVL_5, strMethodName, "#Warning: Null pretreatment UI for device ID " + deviceID);
                            return;
                            }

                        IRCUIPretreatBase ptMethodUI = ptControl.PretreatmentControl;

                        if (ptMethodUI == null)
                            {
                            TraceMe.TracePrint(TraceMe.TR_LVL_5, strMethodName, "#Warning: Null pretreatment UI for device ID " + deviceID);
                            return;
                            }

                        try
                            {
                            TraceMe.TraceInfo(TraceMe.TR_LVL_5, strMethodName, "DeviceID:" + deviceID +
                                                ", CommonEnum.MethodType:" + methodType.ToString() + " calling IRCUIPretreatBase.SetPretreatSettings.");
                            // The lock for a pretreatment is taken on the inner control, not on
                            // the wrapper.
                            mtx_acquired = Globals.AcquireLock(ptMethodUI);
                            if (!mtx_acquired)
                                {
                                TraceMe.TraceWarning(TraceMe.TR_LVL_5, strMethodName, "DeviceID:" + deviceID +
                                                ", CommonEnum.MethodType:" + methodType.ToString() + " failed to acquire lock before calling IRCUIPretreatBase.SetPretreatSettings.");
                                }
                            ptMethodUI.SetPretreatSettings(settings);
                            }
                        catch (Exception e)
                            {
                            TraceMe.TraceException(TraceMe.TR_LVL_5, strMethodName, "DeviceID:" + deviceID +
                                                ", CommonEnum.MethodType:" + methodType.ToString() + " IRCUIPretreatBase.SetPretreatSettings exception: " + e.ToString());
                            throw;
                            }
                        finally
                            {
                            if (mtx_acquired)
                                {
                                Globals.ReleaseLock(ptMethodUI);
                                }
                            }

                        AddOrUpdateResetCacheForMethodXMLSettings(deviceID + "_Pretreatment", settings);
                        // The wrapper's current metadata is recorded first, so the cache holds a
                        // metadata entry for Reset even when the engine returns nothing below.
                        AddOrUpdateResetCacheForMethodXMLSettings(deviceID + "MethodMetaData", ptControl.Metadata);
                        if (m_instrMode == InstrumentMode.Online)
                            {
                            string metadata;
                            try
                                {
                                // Get the meta data from the engine and set metadata to Acquisition engine object.
                                string[] ids = new string[1];
                                ids[0] = deviceID;
                                Array outmetadata = null;

                                m_AcqEng.GetMethodMetaDataSettings(ids, ref outmetadata);
                                // Element 0 holds this device's metadata. An engine failure is
                                // rethrown as a user message naming the device, after the
                                // pretreatment settings were already applied.
                                metadata = outmetadata.GetValue(0).ToString();
                                }
                            catch (Exception e)
                                {
                                AgtVoyException traceMessage = null;
                                traceMessage = BravaTro.SyvaTiaDisplayErrorMessage
                                                        .AppendMessage(e,
                                                        string.Format(CultureInfo.CurrentCulture,
                                                        Resource1.IDS_GET_METHOD_METADAT_SETTINGS_FAILED,deviceID));
                                throw traceMessage;
                                }
                            // Empty engine metadata leaves the wrapper's previous metadata in
                            // place.
                            if (!string.IsNullOrEmpty(metadata))
                                {
                                ptControl.Metadata = metadata;
                                AddOrUpdateResetCacheForMethodXMLSettings(deviceID + "MethodMetaData", ptControl.Metadata);
                                }
                            else
                                {
                                TraceMe.TracePrint(TraceMe.TR_LVL_5, strMethodName, "#Warning: Null metadata for device ID " + deviceID);
                                }
                            }
                        else
                            {
                            // Offline, the given metadata replaces the wrapper's metadata even
                            // when it is empty.
                            ptControl.Metadata = metadataString;
                            AddOrUpdateResetCacheForMethodXMLSettings(deviceID + "MethodMetaData", ptControl.Metadata);
                            }

                        break;
                    default:
                        // Metadata and any other type are only logged here, and nothing is
                        // changed.
                        TraceMe.TracePrint(TraceMe.TR_LVL_5, strMethodName, "#Warning: Invalid Method Type");
                        break;
                    }
                }
             catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_5, strMethodName, "Exception:- " + e.ToString());
                throw;
                }
             finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_5, strMethodName);
                }
            }
        /// <summary>
        /// Handler hooked to every method UI's DirtyEvent in InitializeRCDeviceUIs. The event
        /// carries no sender, so all method UIs are scanned again.
        /// </summary>
        private void ifcMethodModifyStateEvent_DirtyEvent()
            {
            TraceMe.Entry(TraceMe.TR_LVL_9, "AcqMethodPane::ifcMethodModifyStateEvent_DirtyEvent()");
            try
                {
                SetRCMethodUIDirtyState();
                }
            finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_9, "AcqMethodPane::ifcMethodModifyStateEvent_DirtyEvent()");
                }
            }

        /// <summary>
        /// Handler hooked to every pretreatment UI's DirtyEvent. As with methods, the event carries
        /// no sender, so all pretreatment UIs are scanned again.
        /// </summary>
        private void ifcPTmodifyStateEvents_DirtyEvent()
            {
            TraceMe.Entry(TraceMe.TR_LVL_9, "AcqMethodPane::ifcPTmodifyStateEvents_DirtyEvent()");
            try
                {
                SetRCPTMethodUIDirtyState();
                }
            finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_9, "AcqMethodPane::ifcPTmodifyStateEvents_DirtyEvent()");
                }
            }

        /// <summary>
        /// Empty handler for DirectControl and RequestResponse, so control requests from the UIs
        /// are accepted and dropped.
        /// </summary>
        void method_HandleControlEvent(string xmldata)
            {
            }

        /// <summary>
        /// Empty LogEntry handler, so log messages from the UIs are discarded.
        /// </summary>
        void method_LogEntry(string strLogMessage, string strLocalizedMessage)
            {
            }

        /// <summary>
        /// Forwards to the data store created in Init. Errors are logged and swallowed so they
        /// never travel back into the UI raising the event.
        /// </summary>
        void driverDataEvents_UnlockDriverData(string strID, IRCDriverDataOptions options, int cookie)
            {
            string strMethodName = "RCDeviceManager::driverDataEvents_UnlockDriverData";
            TraceMe.Entry(TraceMe.TR_LVL_7, strMethodName);

            try
                {
                m_dataStorage.UnlockDriverData(strID, options, cookie);
                }
            catch(Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Exception:- " + e.ToString());
                }
             finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_7, strMethodName);
                }
            }
        /// <summary>
        /// Stores driver data for the UI through the same data store. A failure is only logged, so
        /// the UI is not told the data was not stored.
        /// </summary>
        void driverDataEvents_StoreDriverData(string strID, IRCDriverDataOptions options, IRCDriverData data, int cookie)
            {
            string strMethodName = "RCDeviceManager::driverDataEvents_StoreDriverData";
            TraceMe.Entry(TraceMe.TR_LVL_1, strMethodName);
            try
                {
                m_dataStorage.StoreDriverData(strID, options, data, cookie);
                }
            catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Exception:- " + e.ToString());
                }
             finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_7, strMethodName);
                }
            }
        /// <summary>
        /// data and cookie are passed through by ref to the data store. On failure the exception is
        /// logged and the ref values go back to the UI as they stand.
        /// </summary>
        void driverDataEvents_RequestDriverData(string strID, IRCDriverDataOptions options, ref IRCDriverData data, ref int cookie)
            {
            string strMethodName = "RCDeviceManager::driverDataEvents_RequestDriverData";
            TraceMe.Entry(TraceMe.TR_LVL_1, strMethodName);

            try
                {
                m_dataStorage.RequestDriverData(strID, options, ref data, ref cookie);
                }
            catch (Exception e)
                {
                TraceMe.TracePrint(TraceMe.TR_LVL_7, strMethodName, "Exception:- " + e.ToString());
                }
             finally 
                {
                TraceMe.Exit(TraceMe.TR_LVL_7, strMethodName);
                }
            }
        #endregion
        }
    }
