using System;
using System.Collections.Generic;
using System.Threading;
using AGTPICSYSSERVICESLib;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin;
using Agilent.MassSpectrometry.LCMSAcquisition.QuareTra;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using ModuleMethod = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.ModuleMethod;
using InstrumentMethod = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.InstrumentMethod;

namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    /// <summary>
    /// The state of the engine core and the members of IHelperInterface that the other files of the
    /// class leave out: the host creates the core, calls Initlize with the instrument name and then
    /// sends its commands; the core reports back through the events c (device states) and d
    /// (event XML).
    /// </summary>
    public partial class AgtVoyAcgEngCore : IHelperInterface
    {
        private readonly object m_commandLockObj = new object();
        private readonly object m_connectionStateChangedLockObj = new object();
        private readonly object m_deviceReadyStateChangedLockObj = new object();
        private readonly object m_errorStateChangedLockObj = new object();
        private readonly object m_rawDataStateChangedLockObj = new object();
        private readonly object m_runStateChangedLockObj = new object();

        private IOpcodeParser logicalCotrl;
        private OutGoingEvent logicalCtrlEvent;
        private CommonEnum logicalEnum;
        private readonly IVoyMethodFile m_methodFileObj = new VoyMethodFile();
        private IFensaVanRW m_InstrConfig;
        private readonly List<DeviceObj> m_deviceObjList = new List<DeviceObj>();
        private IVoyModule[] m_copyOfConfiguredModule;
        private readonly List<IChemDDIMO> m_SCICDDIMOList = new List<IChemDDIMO>();
        private readonly IUtility sysUtil = new UtilityClass();
        private IDravoVia m_methInfoObj;
        private InstrumentMethod m_currentMethodForRun;
        private List<ModuleMethod> mMethodMetaDataList = new List<ModuleMethod>();
        private string sMethodPath = string.Empty;
        private string m_combinedErrorMessage = string.Empty;
        private Exception threadException;
        private volatile bool m_LIReceiveRunCommand;
        private DateTime m_prevWorklistMethodTimeStamp = DateTime.MinValue;
        private string m_prevWorklistMethodPath = string.Empty;
        private string m_methodInfo = string.Empty;

        /// <summary>Device state changes (event type, state) for the host.</summary>
        public event FiredTallalorVoyEngEventEventHandler c;

        /// <summary>Event XML (source, message) for the host: method, configuration, run and device notifications.</summary>
        public event FiredTallalorVoyEngStrEventEventHandler d;

        private FiredTallalorVoyEngStrEventEventHandler OnAgtVoyEngStrEvent
        {
            get { return d; }
        }

        /// <summary>
        /// Reads the instrument configuration, builds the device objects in order, creates the
        /// logical instrument and initializes the devices through it. Returns 1 once done.
        /// </summary>
        public int Initlize(string sinstrName)
        {
            lock (m_commandLockObj)
            {
                TraceMe.Entry(TraceMe.ENG_CORE, "AgtVoyAcgEngCore::Initlize");
                try
                {
                    if (m_InstrConfig == null)
                        m_InstrConfig = new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml());
                    m_methodFileObj.Init();
                    List<DeviceObj> loaded;
                    GetLoadedDeviceObjs(out loaded);
                    devList = loaded;

                    bool created = logicalCotrl == null;
                    iniLogicalContrl();
                    if (created)
                    {
                        BrameVanRunner runner = BrameVanRunner.Instance;
                        runner.SetLogicalCtrl(logicalCotrl);
                        runner.SetMethodMetaData(ref mMethodMetaDataList);
                        runner.RequestFireEngineStrEvent += ResponseToRequestEngineStrEvent;
                        iniAllDevices();
                    }
                    return 1;
                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TraceMe.ENG_CORE, "AgtVoyAcgEngCore::Initlize", global::BrameVan.Properties.Resources.IDS_INIT_ERROR + ex.Message);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceMe.ENG_CORE, "AgtVoyAcgEngCore::Initlize");
                }
            }
        }

        /// <summary>Runs an operation given by its eRCOpcode number: str1 is the method path (or the
        /// device ID for the setting operations), str2 the setting. Returns 1 on success.</summary>
        public int DoRCOperation(int eRCOpcode, string str1, string str2)
        {
            bool missing, inconsistent;
            string setting;
            switch ((eRCOpcode)eRCOpcode)
            {
                case BrameVan.eRCOpcode.eInit:
                    return Initlize(str1);
                case BrameVan.eRCOpcode.eLoadMethod:
                case BrameVan.eRCOpcode.eDownLoadMethod:
                    return OnLoadMethod(str1, true, out missing, out inconsistent);
                case BrameVan.eRCOpcode.eUploadMethod:
                    InstrumentMethod method = null;
                    return GetMethod(ref method) ? 1 : 0;
                case BrameVan.eRCOpcode.eSaveMethod:
                    return OnSaveMethod(str1) ? 1 : 0;
                case BrameVan.eRCOpcode.eSetMethodSetting:
                    return OnDownloadMethodSettings(new[] { str1 }, new[] { (int)CommonEnum.MethodType.eMethod }, new[] { str2 });
                case BrameVan.eRCOpcode.eGetMethodSetting:
                    return GetMethodSetting(str1, out setting);
                case BrameVan.eRCOpcode.eStopRun:
                    StopRun();
                    return 1;
                default:
                    throw new ArgumentOutOfRangeException("eRCOpcode", eRCOpcode, global::BrameVan.Properties.Resources.IDS_OPERATION_ERROR);
            }
        }

        /// <summary>The method setting the device with this ID holds now.</summary>
        public int GetMethodSetting(string str1, out string str2)
        {
            string[] settings;
            int ret = OnUploadMethodSettings(new[] { str1 }, new[] { (int)CommonEnum.MethodType.eMethod }, out settings);
            str2 = settings != null && settings.Length > 0 ? settings[0] : null;
            return ret;
        }

        /// <summary>Hands the core the device objects (IChemDataAccess) of the instrument's SCIC devices, one for each
        /// SCIC module of the instrument configuration, in its order; kept for GetDeviceDriverObj.</summary>
        public void SetObjList([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] object[] obj)
        {
            lock (m_commandLockObj)
            {
                m_SCICDDIMOList.Clear();
                foreach (object o in obj ?? new object[0])
                {
                    IChemDDIMO ddimo = new IChemDDIMO();
                    ddimo.chemDataAccess = o as HpChemIfc.IChemDataAccess;
                    if (ddimo.chemDataAccess != null)
                        m_SCICDDIMOList.Add(ddimo);
                }
            }
        }

        [Obsolete("This method is obsolete now. Use GetMethodScriptInfo(...) method instead.")]
        public string GetMethodInfo(string sInfo)
        {
            lock (m_commandLockObj)
                return m_methodInfo;
        }

        [Obsolete("This method is obsolete now. Use SetMethodScriptInfo(...) method instead.")]
        public void SetMethodInfo(string sinfo)
        {
            lock (m_commandLockObj)
                m_methodInfo = sinfo ?? string.Empty;
        }

        /// <summary>The signal buffer service of the logical instrument.</summary>
        public void GetSignalBufferService(out object obj)
        {
            lock (m_commandLockObj)
                DoGetSignalBufferService(out obj);
        }

        /// <summary>Signals the waiting run command once the logical instrument has reported the
        /// run injected or begun.</summary>
        private void CheckLIReceiveRunCommand(object state)
        {
            while (!m_LIReceiveRunCommand)
                Thread.Sleep(50);
            ((AutoResetEvent)state).Set();
        }

        /// <summary>A copy of the configured modules, for ReOrderDevice to put back in order.</summary>
        private void CopyConfiguredModules()
        {
            m_copyOfConfiguredModule = (IVoyModule[])m_InstrConfig.GetConfiguredModule().Clone();
        }

        private IVoyModule GetModuleByID(string deviceID)
        {
            foreach (IVoyModule module in m_InstrConfig.GetConfiguredModule())
                if (string.Equals(module.DevID, deviceID, StringComparison.OrdinalIgnoreCase))
                    return module;
            return null;
        }

        /// <summary>
        /// A device object for a module driven through its RapidControl driver: the driver's objects
        /// named by the module type (assembly file, relative to this assembly's folder, and type) are
        /// created; the configuration object takes the module's configuration and gives its options.
        /// </summary>
        private void CreateRCDeviceObject(ref IVoyModule module, ref DeviceObj deviceObj)
        {
            FillDeviceObject(module, deviceObj);
            deviceObj.IsRCDevice = true;
            IVoyRCModuleType type = m_InstrConfig.GetModuleType(module.DevID) as IVoyRCModuleType;
            if (type == null)
                return;
            deviceObj.ConfigIF = CreateDriverObject(type.ConfigIFAsm, type.ConfigIFObj);
            deviceObj.ProcessIF = CreateDriverObject(type.ProcessIFAsm, type.ProcessIFObj);
            deviceObj.ControlIF = CreateDriverObject(type.ControlIFAsm, type.ControlIFObj);
            deviceObj.UnifiedControlIF = CreateDriverObject(type.UnifiedControlIFAsm, type.UnifiedControlIFObj);
            Agilent.RapidControl.ConfigInterfaces.IRCConfigIFBase config = deviceObj.ConfigIF as Agilent.RapidControl.ConfigInterfaces.IRCConfigIFBase;
            if (config != null)
            {
                if (!string.IsNullOrEmpty(module.ConfigXML))
                    config.SetConfigSettings(module.ConfigXML);
                Agilent.RapidControl.DataInterfaces.IRCConfigOptions options;
                config.GetConfigOptions(out options);
                deviceObj.ConfigOption = options;
            }
        }

        private static object CreateDriverObject(string assemblyFile, string typeName)
        {
            if (string.IsNullOrEmpty(assemblyFile) || string.IsNullOrEmpty(typeName))
                return null;
            if (!System.IO.Path.IsPathRooted(assemblyFile))
                assemblyFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(AgtVoyAcgEngCore).Assembly.Location), assemblyFile);
            return Activator.CreateInstanceFrom(assemblyFile, typeName).Unwrap();
        }

        /// <summary>A device object for a module driven through its SCIC driver: the next device object the host handed
        /// in (SetObjList) is this module's, known from now on by the module's ID and by its type and ordinal.</summary>
        private void CreateSCICDeviceObject(IVoyModule module, ref DeviceObj deviceObj)
        {
            FillDeviceObject(module, deviceObj);
            deviceObj.IsRCDevice = false;
            IChemDDIMO ddimo = m_SCICDDIMOList.Find(x => x.sResourceName == null);
            if (ddimo == null)
                return;
            IVoySCICModuleType type = m_InstrConfig.GetModuleType(module.DevID) as IVoySCICModuleType;
            int typeID;
            if (type != null && int.TryParse(type.DeviceDriverIMOTypeID, out typeID))
                ddimo.typeID = deviceObj.typeID = typeID;
            ddimo.sName = module.DevName;
            ddimo.sResourceName = module.DevID;
            ddimo.iOrdinalNum = module.OrdinalNumber;
            deviceObj.IChemDastaAccess = ddimo.chemDataAccess;
        }

        private static void FillDeviceObject(IVoyModule module, DeviceObj deviceObj)
        {
            deviceObj.sDeviceName = module.DevName;
            deviceObj.sResourceName = module.DevID;
            deviceObj.OrderNumber = module.OrdinalNumber;
        }
    }
}
