/*
 * Declares the COM-visible contract for reading and writing an instrument configuration. It covers
 * loading and saving the configuration by path, listing and adding devices, and getting or setting
 * instrument, device and module records and module type descriptions. Most methods refer to
 * devices by string IDs, and a few use integer IDs instead. Several results come back through out
 * parameters rather than return values. Module types have two shapes that extend a shared base,
 * and the file also defines two enums of integer codes.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.FensaVan
{
    /// <summary>
    /// RW interface should be exposed to .Net clients
    /// </summary>
    [ComVisible(true)]
    [Guid("89D64D7B-2C35-485a-8CFF-5D50991A4314")]
    public interface IFensaVanRW
    {
        /// <summary>
        /// The interface is exposed to COM under a fixed Guid, so its members take vtable slots in
        /// declaration order. Inserting, removing or reordering members, or changing a signature,
        /// breaks COM clients built against this Guid, so a changed contract needs a new Guid.
        /// </summary>
        void LoadInstrConfig(string sPath);
        void SaveInstrConfig(string sPath);
        void GetOrderedConfigDeviceIDs(out string[] aArrConfigDeviceID);
        bool IsRCConfigDevice(string sDeviceID);
        /// <summary>
        /// RC and SCIC devices have parallel methods. The info getters return an XML string, and
        /// the module-type getters return the matching derived interface, IVoyRCModuleType or
        /// IVoySCICModuleType.
        /// </summary>
        void GetRCConfigDeviceInfo(string sDeviceID, out string sRCDeviceInfoXML);
        void GetRCConfigModuleType(string sDeviceID, out IVoyRCModuleType moduleType);
        void GetSCICConfigDeviceInfo(string sDeviceID, out string sRCDeviceInfoXML);
        void GetSCICConfigModuleType(string sDeviceID, out IVoySCICModuleType moduleType);

        /// <summary>
        /// Clears out the configuration- leaves an empty xml
        /// </summary>
        void ClearInstrConfig();

        /// <summary>
        /// Each add method takes the device description as an XML string and hands a device ID back
        /// through the out parameter instead of a return value.
        /// </summary>
        void AddRCConfigDevice(string sRCDeviceInfoXML, out string sDeviceID);
        void AddSCICConfigDevice(string sSCICDeviceInfoXML, out string sDeviceID);
        /// <summary>
        /// Checks to see if a device exists with a type id in the configuration
        /// </summary>
        bool IsDevConfigured(Int32 TypeID);
        /// <summary>
        /// This group keys devices by Int32 rather than by the string IDs used above, so the two ID
        /// forms are not interchangeable at the type level.
        /// </summary>
        void SetDevConfigured(Int32 deviceID, bool bConfig);

        string GetDevName(Int32 deviceID);
        string GetDevConnectionInfo(Int32 deviceID);
        void GetSamplerDeviceIDs(out string[] samplerDeviceList);

        void LoadAllConfigedDevices(string sConfigFilePath);
        void GetRCConfigXML(string sDeviceID, out string sRCDeviceXML);

        bool IsNoInjectionSupported(string sDeviceID);

        /// <summary>
        /// Instrument info, devices and modules are exchanged as the COM interfaces declared below
        /// rather than as XML. The getters return arrays, while SetInstrDevices and
        /// SetConfiguredModule each take a single object.
        /// </summary>
        IVoyInstrInfo GetInstr();

        void SetInstr(IVoyInstrInfo iInstrInfo);

        IVoyInstrDevice[] GetInstrDevices();

        void SetInstrDevices(IVoyInstrDevice iInstrDev);

        IVoyModule[] GetConfiguredModule();

        void SetConfiguredModule(IVoyModule iVoyModule);

        void RemoveConfiguredModule(string deviceID);

        void SetInstrumentTypeName(string instrType);

        void RemoveAllConfiguredModules();

        /// <summary>
        /// GetModuleType returns the base IVoyModuleType, so reaching RC- or SCIC-specific members
        /// needs a cast to the derived interface or the typed getters above.
        /// </summary>
        IVoyModuleType GetModuleType(string deviceID);
        IVoyModuleType[] GetModuleTypes();
        void ReOrderDevice(bool sortTheGroupIDOnly);
    }

    /// <summary>
    /// Record for one device of an instrument. Every member is a read-write property, so an
    /// implementing class must supply both accessors, and the same COM ordering rule applies.
    /// </summary>
    [ComVisible(true)]
    [Guid("C9672333-B822-4f6d-8416-038806ABA7EB")]
    public interface IVoyInstrDevice
    {
        string DevID
        {
            get;
            set;
        }

        string DevName
        {
            get;
            set;
        }

        int TypeID
        {
            get;
            set;
        }

        int OrdinalNumber
        {
            get;
            set;
        }

        string ModelNumber
        {
            get;
            set;
        }

        bool Configured
        {
            get;
            set;
        }

        string ConnectionInfo
        {
            get;
            set;
        }
        string ConnectionMode
        {
            get;
            set;
        }

        bool isClusterController
        {
            get;
            set;
        }
    }

    /// <summary>
    /// ConfiguredTime is a string, not a DateTime, so the interface imposes no date format.
    /// </summary>
    [ComVisible(true)]
    [Guid("07F4750A-4AED-4d28-94A3-E3459D697F6D")]
    public interface IVoyInstrInfo
    {
        string InstrID
        {
            get;
            set;
        }

        string InstrName
        {
            get;
            set;
        }

        string ConfiguredTime
        {
            get;
            set;
        }

        string ConfiguredBy
        {
            get;
            set;
        }
        bool isVirtual
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Module record. Its configuration travels as an XML string in ConfigXML, and cluster
    /// membership is held in two string IDs, ClusterDeviceID and ClusterParentID.
    /// </summary>
    [ComVisible(true)]
    [Guid("51569E7A-808C-4a36-BE75-20107389E23F")]    
    public interface IVoyModule
    {
        string DevID
        {
            get;
            set;
        }

        string DevName
        {
            get;
            set;
        }

        string DisplayName
        {
            get;
            set;
        }

        int OrdinalNumber
        {
            get;
            set;
        }

        string ModelNumber
        {
            get;
            set;
        }

        string SerialNumber
        {
            get;
            set;
        }

        string FirmwareVersion
        {
            get;
            set;
        }

        string ConfigXML
        {
            get;
            set;
        }

        string ClusterDeviceID
        {
            get;
            set;
        }

        bool isRCDevice
        {
            get;
            set;
        }

        string ClusterParentID
        {
            get;
            set;            
        }

        /// <summary>
        /// The module's configuration ID, by which the experiment manager knows it (read by the sample pane's
        /// licence check).
        /// </summary>
        string ModuleConfigID
        {
            get;
            set;
        }
    }

    [ComVisible(true)]
    [Guid("A33FC6A5-5F8C-4ab5-B20A-BC43960C4660")]    
    public interface IVoyModuleType
    {
        /// <summary>
        /// Priority, isSampler and NoInjectionSupported are strings, unlike the bool flags below,
        /// so callers compare text rather than test a boolean.
        /// </summary>
        string Name {get; set;}     
        string DisplayName {get; set;}
        string Description { get; set; }
        string Technique {get; set;}
        string Priority {get; set;}
        string isSampler { get; set; }
        string NoInjectionSupported { get; set; }
        bool SupportsOffline { get; set; }
        bool isRcDevice { get; set; }
        bool isAutoConfigDevice { get; set; }
    }

    [ComVisible(true)]
    [Guid("37574502-96C5-401f-A1CA-FAEAEE8051AE")]    
    public interface IVoyRCModuleType : IVoyModuleType
    {
        /// <summary>
        /// Most members come in ...Obj/...Asm string pairs for the same component, so adding one
        /// usually means adding its partner. isPump is the only bool beyond those in the base
        /// interface.
        /// </summary>
        string AutoConfigID { get; set; }
        string StatusUIObj { get; set; }
        string StatusUIAsm { get; set; }
        string MethodUIObj { get; set; }
        string MethodUIAsm { get; set; }
        string ConfigUIObj { get; set; }
        string ConfigUIAsm { get; set; }
        string ConfigIFObj { get; set; }
        string ConfigIFAsm { get; set; }
        string ProcessIFObj { get; set; }
        string ProcessIFAsm { get; set; }
        string ControlIFObj { get; set; }
        string ControlIFAsm { get; set; }

        string UnifiedControlIFObj { get; set; }
        string UnifiedControlIFAsm { get; set; }
        string UnifiedStatusUIObj { get; set; }
        string UnifiedStatusUIAsm { get; set; }
        string PretreatmentUIObj { get; set; }
        string PretreatmentUIAsm { get; set; }
        string OnlineConfigUIObj { get; set; }
        string OnlineConfigUIAsm { get; set; }
        string DashboardPluginProviderAsm { get; set; }
        string DashboardPluginProviderObj { get; set; }

        bool isPump { get; set; }
    }

    [ComVisible(true)]
    [Guid("57BAFA41-4693-4119-B72A-7D8B9FC01516")]    
    public interface IVoySCICModuleType : IVoyModuleType
    {
        /// <summary>
        /// Adds string identifiers for setpoint, device-driver and persistence components.
        /// ModelNumber and the Dashboard pair share names with members of other interfaces here,
        /// but they are separate members of this interface.
        /// </summary>
        string ModelNumber { get; set; }
        string SetpointIMOTypeID { get; set; }
        string SetpointIMOProgID { get; set; }
        string DeviceDriverIMOTypeID { get; set; }
        string DeviceDriverIMOProgID { get; set; }
        string PersistenceType { get; set; }
        string PersistenceFileExt { get; set; }

        string SetpointUIProgID { get; set; }
        string SetpointUILicenseKey { get; set; }
        string AcqReportPlugIn { get; set; }
        string DashboardPluginProviderAsm { get; set; }
        string DashboardPluginProviderObj { get; set; }
    }

    /// <summary>
    /// Every member has an explicit value, so reordering members keeps their numbers. Changing a
    /// value changes what any stored or exchanged integer maps to.
    /// </summary>
    public enum devModule
    {
        INSTR_IMO = 25,
        ADC35900E_SP = 85,
        ADC35900E_DD = 402,
        LC1100_CLUSTER_DD = 407,
        TOF_DD = 427,
        QTOF_DD = 442,
        QQQ_DD = 443,
        TELBEZO_PAL_DD = 446
    }

    /// <summary>
    /// No values are given, so members number from 0 in declaration order, and inserting or
    /// reordering shifts every later member. This enum is internal, unlike the rest of the file.
    /// </summary>
    enum instrumentType
    {
        Agilent_1100_1200,
        Agilent_1120_CompactLC,
        Agilent_1100_1200_without_Dashboard,
        Agilent_1120_CompactLC_without_Dashboard,
        Agilent_1120_CompactLC_no_CombinedConfig,
        Agilent_1120_CompactLC_without_Dashboard_no_CombinedConfig,
        Agilent_ELSD,
        Agilent_CE_G7100A
    }
}
