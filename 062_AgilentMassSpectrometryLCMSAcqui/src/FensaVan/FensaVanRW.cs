/*
 * Reads and writes an instrument configuration and resolves its configured modules against two
 * device-type catalogues, one for RC modules and one for SCIC modules, both read from XML through
 * ConfigHelper. A configuration reaches m_InstrConfig through the file constructor,
 * LoadInstrConfig, LoadAllConfigedDevices or GetFensaVan, whose DoConfig loads the default file
 * and may run RC auto-configuration. Modules are keyed by a DevID made of a name prefix, an
 * underscore and an ordinal, and the text before the first underscore selects the catalogue entry.
 * Catalogue entries name the assemblies and types that GetLoadedDeviceObjs creates and caches in a
 * static list shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.UI.PretreatInterfaces;
using Agilent.RapidControl.UI.StatusInterfaces;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.FensaVan
{
	/// <summary>
	/// Exposed to COM under this ProgId and class GUID; as a MarshalByRefObject it can also be
	/// called by reference across application domains.
	/// </summary>
	[ProgId("FensaVan.FensaVanRW")]
	[Guid("8F4660E1-C0E2-40a3-A71A-3EB2C6B7BAA5")]
	[System.Runtime.InteropServices.ComVisible(true)]
	public class FensaVanRW : MarshalByRefObject, IFensaVanRW
    {
        /// <summary>
        /// Instrument type read and written only through the internal GetinstType and setinstType
        /// accessors.
        /// </summary>
        private instrumentType m_instType;

        /// <summary>
        /// The configuration being edited. Most public members test it for null and then do nothing
        /// or return null, false or -1. IsRCConfigDevice, the Get...ConfigDeviceInfo methods,
        /// GetRCConfigXML, IsNoInjectionSupported, GetSamplerDeviceIDs and the Add...ConfigDevice
        /// methods read it without that test, so they need a loaded configuration.
        /// </summary>
        private InstrConfig m_InstrConfig;
        /// <summary>
        /// RC catalogue: instrument types, each holding device module types whose ModuleType
        /// entries carry AutoConfigID, Priority and the assembly and type names of the component
        /// objects. It is filled by the file constructor, DoConfig, LoadInstrConfig and
        /// LoadAllConfigedDevices, but not by the default constructor or ClearInstrConfig.
        /// </summary>
        private InstrTypes m_allRCDevices;
        /// <summary>
        /// SCIC catalogue of DeviceType entries, matched by Name in GetSCICConfigModuleType and by
        /// ModelNumber in GetDriverIMOTypeID.
        /// </summary>
        private AllSCICDeviceTypes m_allSCICDevices;
        /// <summary>
        /// Settings XML received from the RC auto-configuration UI object. DoRCAutoConfig rewrites
        /// it to carry the RC address and then passes it to the auto-configuration control object.
        /// </summary>
        private string m_AutoConfigSettings;
        #region IFensaVanRW 成员

        /// <summary>
        /// Reports the configured flag that instrumentInfo holds for the device ID. The result
        /// stays false when no configuration is loaded.
        /// </summary>
        public bool IsDevConfigured(int deviceID)
        {
            bool bConfigured = false;

            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:IsDevConfigured");
			try 
			{
                if (m_InstrConfig != null)
                {
                    TraceMe.TracePrint(TraceMe.DATA, "", "Device ID = " + deviceID.ToString());
                    bConfigured = m_InstrConfig.instrumentInfo.IsDeviceConfiged(deviceID);
                }
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:IsDevConfigured");
			}
            return bConfigured;
        }

        /// <summary>
        /// Stores the configured flag for a device ID in instrumentInfo. Without a loaded
        /// configuration the call is ignored.
        /// </summary>
        public void SetDevConfigured(int deviceID, bool bConfig)
        {
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:SetDevConfigured");
			try 
			{
                if (m_InstrConfig != null)
                {
                    TraceMe.TracePrint(TraceMe.DATA, "", "Device ID = " + deviceID.ToString());
                    m_InstrConfig.instrumentInfo.SetDeviceConfiged(deviceID, bConfig);
                }
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:SetDevConfigured");
			}
        }

        /// <summary>
        /// Returns the device name from instrumentInfo, or null when no configuration is loaded.
        /// </summary>
        public string GetDevName(int deviceID)
        {
            string sName = null;

            TraceMe.Entry(TraceMe.TRACE_GETTING_VALUE, "FensaVanRW:GetDevName");
			try 
			{
                if (m_InstrConfig != null)
                {
                    TraceMe.TracePrint(TraceMe.DATA, "", "Device ID = " + deviceID.ToString());
                    sName = m_InstrConfig.instrumentInfo.GetDevName(deviceID);
                }
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.TRACE_GETTING_VALUE, "FensaVanRW:GetDevName");
			}

            return sName;
        }

        /// <summary>
        /// Returns the device's connection info, read through instrumentInfo.GetDevIPAddress. The
        /// result is null when no configuration is loaded.
        /// </summary>
        public string GetDevConnectionInfo(int deviceID)
        {
            string sIPAddress = null;

            TraceMe.Entry(TraceMe.TRACE_GETTING_VALUE, "FensaVanRW:GetDevConnectionInfo");
			try 
			{
                if (m_InstrConfig != null)
                {
                    TraceMe.TracePrint(TraceMe.DATA, "", "Device ID = " + deviceID.ToString());
                    sIPAddress = m_InstrConfig.instrumentInfo.GetDevIPAddress(deviceID);
                }
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.TRACE_GETTING_VALUE, "FensaVanRW:GetDevConnectionInfo");
			}

            return sIPAddress;
        }

        /// <summary>
        /// Returns the connection mode from instrumentInfo.GetDevIPMode, or null when no
        /// configuration is loaded.
        /// </summary>
        public string GetDevConnectionMode(int deviceID)
        {
            string sIPMode = null;

            TraceMe.Entry(TraceMe.TRACE_GETTING_VALUE, "FensaVanRW:GetDevConnectionMode");
			try 
			{
                if (m_InstrConfig != null)
                {
                    TraceMe.TracePrint(TraceMe.DATA, "", "Device ID = " + deviceID.ToString());
                    sIPMode = m_InstrConfig.instrumentInfo.GetDevIPMode(deviceID);
                }
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.TRACE_GETTING_VALUE, "FensaVanRW:GetDevConnectionMode");
			}

            return sIPMode;
        }

        public IVoyInstrInfo GetInstr()
        {
			IVoyInstrInfo iInstr = null;

            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:GetInstr");
			try 
			{
                if (m_InstrConfig != null)
                {
                    // A new VoyInstrInfo receives five fields of instrumentInfo, so the caller
                    // gets a separate object. Changing it leaves the configuration as it is until
                    // the object is passed back through SetInstr.
                    iInstr = new VoyInstrInfo();
                    iInstr.ConfiguredBy = m_InstrConfig.instrumentInfo.ConfiguredBy;
                    iInstr.ConfiguredTime = m_InstrConfig.instrumentInfo.ConfiguredTime;
                    iInstr.InstrID = m_InstrConfig.instrumentInfo.InstrID;
                    iInstr.InstrName = m_InstrConfig.instrumentInfo.InstrName;
                    iInstr.isVirtual = m_InstrConfig.instrumentInfo.isVirtual;
                }
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:GetInstr");
			}

            return iInstr;
        }

        /// <summary>
        /// Returns null, not an empty array, both when no configuration is loaded and when the
        /// configuration lists no devices.
        /// </summary>
        public IVoyInstrDevice[] GetInstrDevices()
        {
            IVoyInstrDevice[] iDev = null;
            int iCount = 0;

            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:GetInstrDevices");
			try 
			{
                if (m_InstrConfig != null)
                {
                    iCount = m_InstrConfig.instrumentInfo.DevConfigs.Count;
                    if (iCount > 0)
                    {
                        iDev = new IVoyInstrDevice[iCount];
                        iDev.Initialize();

                        for (int i = 0; i < iCount; i++)
                        {
                            // Each entry is a new VoyInstrDevice filled field by field from
                            // DevConfigs[i], so the array order follows the DevConfigs order.
                            IVoyInstrDevice iInstrDev = new VoyInstrDevice();

                            iInstrDev.DevID = m_InstrConfig.instrumentInfo.DevConfigs[i].DevID;
                            iInstrDev.DevName = m_InstrConfig.instrumentInfo.DevConfigs[i].DevName;
                            iInstrDev.TypeID = m_InstrConfig.instrumentInfo.DevConfigs[i].TypeID;
                            iInstrDev.OrdinalNumber = m_InstrConfig.instrumentInfo.DevConfigs[i].OrdinalNumber;
                            iInstrDev.ModelNumber = m_InstrConfig.instrumentInfo.DevConfigs[i].ModelNumber;
                            iInstrDev.Configured = m_InstrConfig.instrumentInfo.DevConfigs[i].Configured;
                            iInstrDev.ConnectionInfo = m_InstrConfig.instrumentInfo.DevConfigs[i].ConnectionInfo;
                            iInstrDev.ConnectionMode = m_InstrConfig.instrumentInfo.DevConfigs[i].ConnectionMode;
                            iInstrDev.isClusterController = m_InstrConfig.instrumentInfo.DevConfigs[i].isClusterController;

                            iDev.SetValue(iInstrDev, i);
                        }
                    }
                }
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:GetInstrDevices");
			}

            return iDev;
        }

        public IVoyModule[] GetConfiguredModule()
        {
            Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.FUNCTION, "FensaVanRW.GetConfiguredModule");
            try
            {
                IVoyModule[] iVoyModule = null;
                int iCount = 0;

                if (m_InstrConfig != null)
                {
                    iCount = m_InstrConfig.instrDevice.VoyModuleList.Count;

                    if (iCount > 0)
                    {
                        // The plain copy only sizes the result list. The array is then replaced by
                        // the grouped order built below.
                        iVoyModule = new IVoyModule[iCount];
                        int j = 0;
                        for (int i = 0; i < m_InstrConfig.instrDevice.VoyModuleList.Count; i++)
                        {
                            iVoyModule[j] = m_InstrConfig.instrDevice.VoyModuleList[i];
                            j++;
                        }
                        // Groups modules by DevName, in the order each name first appears, and
                        // sorts each group by OrdinalNumber. Both branches below add every member,
                        // so the result holds every module, with equal names side by side.
                        // Example: [Pump #2, Oven #1, Pump #1] becomes [Pump #1, Pump #2, Oven
                        // #1].
                        var grouped = m_InstrConfig.instrDevice.VoyModuleList.GroupBy(gp => gp.DevName)
                            .Select(g => (new { Devices = g.OrderBy(d => d.OrdinalNumber).ToList() })).ToList();
                        List<IVoyModule> resultModules= new List<IVoyModule>(iVoyModule.Length);
                        foreach(var v in grouped)
                        {
                            if(v.Devices.Count>1)
                            {
                                foreach (var d in v.Devices)
                                    resultModules.Add(d);
                            }
                            else if(v.Devices.Count==1)
                            {
                                resultModules.Add(v.Devices[0]);
                            }
                        }
                        iVoyModule = resultModules.ToArray();
                    }
                }

                // Null when no configuration is loaded or the module list is empty.
                return iVoyModule;
            }
            catch (Exception ee)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TraceException(Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.ERROR, "FensaVanRW.GetConfiguredModule", ee);
                throw;
            }
            finally
            {
            Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.FUNCTION, "FensaVanRW.GetConfiguredModule");
            }
        }

        /// <summary>
        /// The configured module of a device ID, with its information (null when none is configured under it).
        /// </summary>
        public VoyModule GetModuleInfo(string deviceID)
        {
            // The match ignores case, and Find returns the first module in list order. If two IDs
            // differ only in case, the earlier one wins.
            return m_InstrConfig == null ? null : m_InstrConfig.instrDevice.VoyModuleList.Find(m => string.Equals(m.DevID, deviceID, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Hands the module to instrDevice.SetConfiguredModule, keyed by the module's own DevID.
        /// ReOrderDevice relies on this call to rebuild the list after clearing it.
        /// </summary>
        public void SetConfiguredModule(IVoyModule iVoyModule)
        {
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:SetConfiguredModule");
			try 
			{
                if (m_InstrConfig != null)
                {
                    TraceMe.TracePrint(TraceMe.DATA, "", "DeviceID = " + iVoyModule.DevID);
                    m_InstrConfig.instrDevice.SetConfiguredModule(iVoyModule.DevID, iVoyModule);
                }
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:SetConfiguredModule");
			}
        }

        /// <summary>
        /// Removes the module with this ID through instrDevice. The cached objects in deviceObjList
        /// are not touched.
        /// </summary>
        public void RemoveConfiguredModule(string deviceID)
        {
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:RemoveConfiguredModule");
			try 
			{
                if (m_InstrConfig != null)
                {
                    TraceMe.TracePrint(TraceMe.DATA, "", "DeviceID = " + deviceID);
                    m_InstrConfig.instrDevice.RemoveConfiguredModule(deviceID);
                }
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:RemoveConfiguredModule");
			}
        }

        /// <summary>
        /// Stores the device through instrumentInfo.SetInstrDevices, keyed by the device's own
        /// DevID.
        /// </summary>
        public void SetInstrDevices(IVoyInstrDevice iInstrDev)
        {
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:SetInstrDevices");
			try 
			{
                if (m_InstrConfig != null)
                {
                    TraceMe.TracePrint(TraceMe.DATA, "", "DeviceID = " + iInstrDev.DevID);
                    m_InstrConfig.instrumentInfo.SetInstrDevices(iInstrDev.DevID, iInstrDev);
                }
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:SetInstrDevices");
			}
        }

        /// <summary>
        /// Passes the whole info object to instrumentInfo.SetInstrInfo. Without a loaded
        /// configuration the call does nothing.
        /// </summary>
        public void SetInstr(IVoyInstrInfo iInstrInfo)
        {
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:SetInstr");
			try 
			{
                if (m_InstrConfig != null)
                {
					m_InstrConfig.instrumentInfo.SetInstrInfo(iInstrInfo);
                }
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:SetInstr");
			}
        }

        /// <summary>
        /// Overwrites the instrument type name. DoRCAutoConfig writes the same field only while it
        /// is still null.
        /// </summary>
        public void SetInstrumentTypeName(string instrType)
        {
            if (m_InstrConfig != null)
            {
                TraceMe.TracePrint(TraceMe.DATA, "", "Instrument TypeName = " + instrType);
                m_InstrConfig.instrType = instrType;
            }
        }

        /// <summary>
        /// Empties VoyModuleList in place. The static deviceObjList cache keeps its objects.
        /// </summary>
        public void RemoveAllConfiguredModules()
        {
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:RemoveAllConfiguredModules");
            try
            {
                if (m_InstrConfig != null)
                {
                    m_InstrConfig.instrDevice.VoyModuleList.Clear();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:RemoveAllConfiguredModules");
            }
        }

        /// <summary>
        /// Resolves a device ID to its catalogue module type. The RC catalogue is searched first,
        /// and the SCIC catalogue only when that search finds nothing; the result is null when
        /// neither matches. Both lookups use the text before the first underscore, so Pump_2 is
        /// looked up as Pump, and both write the isRcDevice flag onto the catalogue entry they
        /// return.
        /// </summary>
        public IVoyModuleType GetModuleType(string deviceID)
        {
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:GetModuleType");

            IVoyModuleType iVoyModuleType = null;
            IVoySCICModuleType iSCICVoyModuleType = null;
            IVoyRCModuleType iRCVoyModuleType = null;
            string sDeviceID = deviceID;

            try
            {
                // trace the RC devices
                GetRCConfigModuleType(sDeviceID, out iRCVoyModuleType);

                // trace the SCIC device
                if (iRCVoyModuleType == null)
                {
                    GetSCICConfigModuleType(sDeviceID, out iSCICVoyModuleType);
                    iVoyModuleType = iSCICVoyModuleType;
                }
                else
                {
                    iVoyModuleType = iRCVoyModuleType;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:GetModuleType");
            }

            return iVoyModuleType;
        }

        /// <summary>
        /// Builds one array of module types. It holds the first ModuleType of each device module
        /// type of the first RC instrument type only, followed by every SCIC device type. The
        /// result is null when both catalogues are empty.
        /// </summary>
        public IVoyModuleType[] GetModuleTypes()
        {
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:GetModuleTypes");

            int i = 0, iRCDevCount = 0, iSCICDevCount = 0;

            IVoyModuleType[] iVoyModules = null;

            try
            {
                iRCDevCount = m_allRCDevices.instrType.Length;
                iSCICDevCount = m_allSCICDevices.DeviceTypes.Length;
                if (iRCDevCount > 0 || iSCICDevCount > 0)
                {
                    InstrTypesInstrType iRCInstrType = m_allRCDevices.instrType[0];
                    // The count is redefined here, from the number of instrument types to the
                    // number of device module types in the first one, and this value sizes the
                    // array.
                    iRCDevCount = iRCInstrType.DeviceModuleTypes.Length;
                    iVoyModules = new IVoyModuleType[iRCDevCount + iSCICDevCount];
                    iVoyModules.Initialize();
                    foreach (DeviceModuleType devModuleType in iRCInstrType.DeviceModuleTypes)
                    {
                        // Entries are the catalogue objects themselves, so flags set on them by
                        // the Get...ConfigModuleType methods are visible to the caller.
                        iVoyModules.SetValue(devModuleType.ModuleType[0], i);
                        i++;

                    }
                    foreach (DeviceType iSCICDevType in m_allSCICDevices.DeviceTypes)
                    {
                        iVoyModules.SetValue(iSCICDevType, i);
                        i++;
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:GetModuleTypes");
            }

            return iVoyModules;
        }

        #endregion

        /// <summary>
        /// Module name handed to TraceMe.TR_SET_MODULE by both constructors.
        /// </summary>
        private readonly string CFGRW = "CfgRW";

        // Local static list of loaded device objects.
        static List<DeviceObj> deviceObjList = new List<DeviceObj>();

        // Object is used to read/write the instrument configuration information
        static FensaVanRW instance = null;

        /// <summary>
        /// Loads the configuration at sDeviceXML together with both catalogues. If the file is
        /// missing, a TallalorVoyException is raised before anything is loaded; it carries an error
        /// user message and the no-instrument-configuration error code.
        /// </summary>
        public FensaVanRW( string sDeviceXML )
		{
			try 
			{
                TraceMe.TR_SET_MODULE(CFGRW);
				TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:FensaVanRW(strig file");
                TraceMe.TracePrint(TraceMe.DATA, "", "device configure xml = " + sDeviceXML);
                if (!File.Exists(sDeviceXML))
                {
                    // The message is the resource text, a space, then the path.
                    string sMsg = String.Format("{0} {1}", GetResString("IDS_ERR_NO_CONFIG_FILE"), sDeviceXML);

                    throw new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Error, sMsg), 
                        TallalorVoyComErrorCodes.ComErrorCodes.Error_Specific_User_No_Instr_Config);
                }

                // The configuration is loaded before the catalogues. If a catalogue read throws,
                // the constructor fails, so the half-loaded object never reaches a caller.
                m_InstrConfig = InstrConfig.Load(sDeviceXML);
                m_allSCICDevices = (AllSCICDeviceTypes)ConfigHelper.xmlToDevieObj( ConfigHelper.GetAllSCICCDeviceXML(), false);
                m_allRCDevices = (InstrTypes)ConfigHelper.xmlToDevieObj( ConfigHelper.GetAllRCDeviceXML(), true);
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:FensaVanRW(strig file");
			}
        }
		/// <summary>
		/// Sets only the trace module. The configuration and catalogues stay null until DoConfig or
		/// a load method fills them, and the null-tested members return defaults meanwhile.
		/// </summary>
		public FensaVanRW()
		{
            TraceMe.TR_SET_MODULE(CFGRW);
        }

        internal instrumentType GetinstType()
        {
            return m_instType;
        }

        internal void setinstType(instrumentType etype)
        {
            m_instType = etype;
        }

        /// <summary>
        /// Creates the shared instance on first use and configures it with DoConfig; later calls
        /// return the same object without configuring it again. When DoConfig returns false the
        /// static field is reset to null, so the next call tries again.
        /// </summary>
        public static FensaVanRW GetFensaVan()
        {
            if (instance == null)
            {
                instance = new FensaVanRW();
                bool bConfigureOK = false;

                bConfigureOK = instance.DoConfig();
                if (!bConfigureOK)
                {
                    instance = null;
                }
            }

            return instance;
        }

        /// <summary>
        /// Loads the default instrument configuration and branches on its isVirtual flag. For a
        /// real instrument it runs RC auto-configuration against the address stored for device ID
        /// 407. On success it reloads the SCIC catalogue and calls DoSCICAutoConfig for each device
        /// whose TypeID is not 407. For a virtual instrument it reloads the default file and both
        /// catalogues. Returns false only when DoRCAutoConfig returns false.
        /// </summary>
        private bool DoConfig()
        {
            if (m_InstrConfig == null)
            {
                m_InstrConfig = new InstrConfig();
            }
            
            try
            {
                // An exception from the load is rethrown as a plain Exception that carries only
                // its message.
                m_InstrConfig = InstrConfig.Load(ConfigHelper.GetDefaultInstrConfigXml());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            
            if (m_InstrConfig.instrumentInfo.isVirtual == false)
            {
                bool result = DoRCAutoConfig(m_InstrConfig.instrumentInfo.GetDevIPAddress(407));
                if (result)
                {
                    m_allSCICDevices = (AllSCICDeviceTypes)ConfigHelper.xmlToDevieObj(ConfigHelper.GetAllSCICCDeviceXML(), false);
                    // Enumerates instrumentInfo itself, which yields its devices as
                    // VoyInstrDevice. Devices of TypeID 407 are skipped here, because the RC step
                    // used the address stored under that ID.
                    foreach (VoyInstrDevice sc in m_InstrConfig.instrumentInfo)
                    {
                        if (sc.TypeID != 407)
                        {
                            DoSCICAutoConfig(sc.TypeID, sc.ConnectionInfo);
                        }
                    }
                }
                else
                {
                    // A failed RC auto-config makes GetFensaVan discard the instance and return
                    // null.
                    return false;
                }
            }
            else
            {
                if (m_InstrConfig == null)
                {
                    m_InstrConfig = new InstrConfig();
                }
                // The virtual branch reads the default file a second time, replacing the object
                // loaded above, and then reads both catalogues. RC auto-configuration is not run.
                m_InstrConfig = InstrConfig.Load( ConfigHelper.GetDefaultInstrConfigXml());
                m_allSCICDevices = (AllSCICDeviceTypes)ConfigHelper.xmlToDevieObj( ConfigHelper.GetAllSCICCDeviceXML(), false);
                m_allRCDevices = (InstrTypes)ConfigHelper.xmlToDevieObj( ConfigHelper.GetAllRCDeviceXML(), true);
            }

            return true;
        }

        private string GetBaseDefaultonfigXML(object obj, string sID)
        {
            string sReturnStr = null;
            return sReturnStr;
        }

        private bool DoRCAutoConfig(string sRCIPAddress)
        {
            // The RC catalogue must exist on disk. Without it the method throws before any
            // auto-configuration object is created.
            string sRCModulesXML = ConfigHelper.GetAllRCDeviceXML();
            if (!File.Exists(sRCModulesXML))
            {
                string sMessage = string.Format(GetResString("IDS_ERR_FILE_NOT_FOUND"), sRCIPAddress);
                throw new Exception(sMessage);
            }
            m_allRCDevices = (InstrTypes)ConfigHelper.xmlToDevieObj(sRCModulesXML, true);

            if (m_InstrConfig == null)
            {
                m_InstrConfig = new InstrConfig();
            }

            string dllFileName = "Agilent.LCDrivers.RapidControl.AutoConfiguration.dll";

            Agilent.RapidControl.UI.AutoConfigInterfaces.IRCUIAutoConfig iRCUIAutoConfig = null;
            try
            {
                // CreateInstanceFrom loads the auto-configuration assembly by file name and
                // creates its UI type. Unwrap turns the returned handle into the object, which is
                // then cast to IRCUIAutoConfig. Any failure is rethrown as a plain Exception with
                // the original message.
                object obj = Activator.CreateInstanceFrom(dllFileName, "Agilent.LCDrivers.RapidControl.AutoConfiguration.AutoConfigurationUI").Unwrap();

                iRCUIAutoConfig = (Agilent.RapidControl.UI.AutoConfigInterfaces.IRCUIAutoConfig)obj;
            }
            catch (Exception ee)
            {
                throw new Exception(ee.Message);
            }

            if (iRCUIAutoConfig != null)
            {
                // The settings come back as XML. When the UI supplies none, the default below
                // selects hostname connection and sets detection of combined systems to false.
                iRCUIAutoConfig.GetAutoConfigInfo(out m_AutoConfigSettings);
                if (m_AutoConfigSettings == null)
                {
                    m_AutoConfigSettings = "<?xml version=\"1.0\" encoding=\"utf-16\"?><AutoConfigSettings xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><ConnectionType>ConnectionType_Hostname</ConnectionType><DoDetectedCombinedSystems>false</DoDetectedCombinedSystems></AutoConfigSettings>";
                }
                //Add IP address for the card
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver set, external resources referenced from the settings XML are
                // not fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(m_AutoConfigSettings);
                XmlNode First = xmlDoc.DocumentElement;

                // Each child of the root whose text is ConnectionType_Hostname is switched to
                // ConnectionType_IPAddress. A new IPAddress element holding sRCIPAddress is then
                // inserted right after that child, so the control object receives an address
                // rather than a host name.
                foreach (XmlNode xmlNode in xmlDoc.DocumentElement)
                {
                    if (xmlNode.InnerText.Equals("ConnectionType_Hostname"))
                    {
                        // change Hostname to IPAdress
                        xmlNode.InnerText = "ConnectionType_IPAddress";
                        //add the IP address
                        XmlNode xmlElement = xmlDoc.CreateElement("IPAddress");
                        // InnerXml is used rather than InnerText, so the address string is parsed
                        // as markup.
                        xmlElement.InnerXml = sRCIPAddress;
                        First.InsertAfter(xmlElement,xmlNode);
                    }
                }
                // The debug copy is written only where a c:\temp folder is there for it.
                if (Directory.Exists(@"c:\temp"))
                    xmlDoc.Save(@"c:\temp\tester.xml");
                // The rewritten XML replaces the stored settings, and this is the text the control
                // object receives next.
                m_AutoConfigSettings = xmlDoc.InnerXml;
            }

            Agilent.RapidControl.AutoConfigControlInterfaces.IRCAutoConfigControlIF iAutoConfigCotrolIF = null;

            try
            {
                // A second type from the same assembly takes the settings and reports the detected
                // modules as two parallel arrays, IDs and per-module settings, which share the
                // index k.
                object obj = Activator.CreateInstanceFrom(dllFileName, "Agilent.LCDrivers.RapidControl.AutoConfiguration.AutoConfigurationIF").Unwrap();

                iAutoConfigCotrolIF = (Agilent.RapidControl.AutoConfigControlInterfaces.IRCAutoConfigControlIF)obj;
            }
            catch (Exception ee)
            {
                throw new Exception(ee.Message);
            }

            if (iAutoConfigCotrolIF != null)
            {
                iAutoConfigCotrolIF.SetAutoConfigInfo(m_AutoConfigSettings);
                string[] ConfigModuleIDs = null;
                string[] ConfigModuleSettings = null;
                iAutoConfigCotrolIF.GetDeviceInformation(out ConfigModuleIDs, out ConfigModuleSettings);

                // Each reported ID is matched against the AutoConfigID of every RC catalogue
                // module type. A match creates that type's config interface object, gives it the
                // module's auto-config settings and stores the config XML it returns in a new
                // module.
                for (int k = 0; k < ConfigModuleIDs.Length; k++)
                {
                    string ConfigModuleID = ConfigModuleIDs[k];
                    int devNum = m_allRCDevices.instrType.Length;
                    foreach (InstrTypesInstrType instrType in m_allRCDevices.instrType)
                    {
                        foreach (DeviceModuleType deviceModule in instrType.DeviceModuleTypes)
                        {
                            foreach (RCModuleType deviceModuleType in deviceModule.ModuleType)
                            {
                                if (deviceModuleType.AutoConfigID == ConfigModuleID)
                                {
                                    VoyModule iModule = new VoyModule();
                                    string sConfigXML = "";
                                    Object iConfigObj = null;
                                    try
                                    {
                                        // The assembly and type come from the matched catalogue
                                        // entry. A creation failure is rethrown with its message
                                        // only.
                                        iConfigObj = Activator.CreateInstanceFrom(deviceModuleType.ConfigIFAsm,
                                                                                    deviceModuleType.ConfigIFObj).Unwrap();
                                    }
                                    catch (Exception e)
                                    {
                                        throw new Exception( e.Message);
                                    }
                                    
                                    Agilent.RapidControl.ConfigInterfaces.IRCConfigIFAutoCFGBase objAutoCFG = (Agilent.RapidControl.ConfigInterfaces.IRCConfigIFAutoCFGBase)iConfigObj;
                                    // ConfigModuleSettings[k] belongs to the reported ID at the
                                    // same index k.
                                    objAutoCFG.SetAutoConfigSettings(ConfigModuleSettings[k]);
                                    objAutoCFG.GetConfigSettings(out sConfigXML);
                                    iModule.ConfigXML = sConfigXML;
                                    // get the ordinal number.
                                    string moduleGroupID = deviceModule.Name + "_";
                                    int ordinalNumber = GetTypeOrdinalNumber(moduleGroupID, true);
                                    iModule.OrdinalNumber = ordinalNumber;
                                    iModule.DevID = moduleGroupID + iModule.OrdinalNumber;

                                    m_InstrConfig.instrDevice.VoyModuleList.Add(iModule);
                                    // The instrument type name comes from the first instrument
                                    // type that supplies a match. Later matches leave it
                                    // unchanged.
                                    if (m_InstrConfig.instrType == null)
                                    {
                                        m_InstrConfig.instrType = instrType.Name;
                                    }
                                    // The break leaves only the innermost loop, so the remaining
                                    // device module types and instrument types are still searched
                                    // for the same ID.
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Reached whenever nothing above threw.
            return true;
        }

        private void DoSCICAutoConfig(int iSCICType, string sSCISIPAddress)
        {
        }

        /// <summary>
        /// Returns the DeviceDriverIMOTypeID of the first SCIC device type whose ModelNumber equals
        /// sModel exactly, or null when none does.
        /// </summary>
        private string GetDriverIMOTypeID(string sModel)
        {
            string sDriverIMOTypeID = null;

            for (int i = 0; i < m_allSCICDevices.DeviceTypes.Length; i++)
            {
                DeviceType iDevType = m_allSCICDevices.DeviceTypes[i];
                if (iDevType.ModelNumber == sModel)
                {
                    sDriverIMOTypeID = iDevType.DeviceDriverIMOTypeID;
                    break;
                }
            }

            return sDriverIMOTypeID;
        }

		#region MARSHALL

		/// <summary>
		/// Load instrument config, throws if the load fails; m_InstrConfig then keeps its old value
		/// </summary>
        public void LoadInstrConfig( string sPath )
		{
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:LoadInstrConfig");
			string sMsg = GetResString("IDS_ERR_LOAD_FILE");
			try 
			{
                TraceMe.TracePrint(TraceMe.DATA, "", "sPath = " + sPath);
				InstrConfig oTmpConfig = new InstrConfig();
				// Holds the current configuration so that a null result from Load can put it back.
				oTmpConfig = m_InstrConfig;
				m_InstrConfig = InstrConfig.Load( sPath );
				if( m_InstrConfig == null )
				{
					m_InstrConfig = oTmpConfig;
					throw new Exception(sMsg + sPath);
				}
                else
                {
                    // The catalogues are reread only after a successful load, so in this method a
                    // new configuration is always followed by fresh catalogues.
                    m_allSCICDevices = (AllSCICDeviceTypes)ConfigHelper.xmlToDevieObj(ConfigHelper.GetAllSCICCDeviceXML(), false);
                    m_allRCDevices = (InstrTypes)ConfigHelper.xmlToDevieObj(ConfigHelper.GetAllRCDeviceXML(), true);
                }
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:LoadInstrConfig");
			}
		}

        public void SaveInstrConfig( string sPath )
		{
			bool bRV = false;
			try 
			{
                TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:SaveInstrConfig");
                TraceMe.TracePrint(TraceMe.DATA, "", "sPath = " + sPath);
                InstrConfig oTmpConfig = new InstrConfig();
                oTmpConfig = m_InstrConfig;
				// Save reports failure through its return value. A false result becomes an
				// Exception whose message is the save-error resource text followed by the path,
				// and the in-memory configuration is left as it was.
				bRV = InstrConfig.Save(m_InstrConfig, sPath);
				if( !bRV )
				{
                    string sMsg = GetResString("IDS_ERR_SAVE_FILE");
                    m_InstrConfig = oTmpConfig;
                    throw new Exception(sMsg + sPath);
				}
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:SaveInstrConfig");
			}
		}

        /// <summary>
        /// Fills an array with module DevIDs in list order. Null entries are skipped and the kept
        /// IDs move forward, but the array keeps the full count, so the unused slots at the end
        /// stay null: a list of [A, null, B] gives [A, B, null]. Without a configuration the output
        /// stays null.
        /// </summary>
        public void GetOrderedConfigDeviceIDs(out string[] aArrConfigDeviceID)
		{
			aArrConfigDeviceID=null;
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:GetOrderedConfigDeviceIDs");
			if(m_InstrConfig != null)
			{
				int iCount= m_InstrConfig.instrDevice.VoyModuleList.Count;
				try 
				{
                    TraceMe.TracePrint(TraceMe.DATA, "", "Counts = " + iCount.ToString());
                    aArrConfigDeviceID=new string[iCount];
					aArrConfigDeviceID.Initialize();

					int j=0;
					for(int i = 0; i < iCount; i++)
					{
						if (m_InstrConfig.instrDevice.VoyModuleList[i] != null)
						{
							aArrConfigDeviceID.SetValue(m_InstrConfig.instrDevice.VoyModuleList[i].DevID,j);
							j++;
						}
					}
				}
				catch
				{
					throw;
				}
				finally
				{
                    TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:GetOrderedConfigDeviceIDs");
				}
			}
		}

        /// <summary>
        /// Returns true only when a module has exactly this DevID (the comparison is
        /// case-sensitive) and its isRCDevice flag is set. The first such module ends the search. A
        /// loaded configuration is required.
        /// </summary>
        public bool IsRCConfigDevice(string sDeviceID)
        {
            bool bRevalue = false, bRCDevice = false;
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:IsRCConfigDevice");
            try
            {
                TraceMe.TracePrint(TraceMe.DATA, "", "DeviceID = " + sDeviceID);
                int iConfigDevs = m_InstrConfig.instrDevice.VoyModuleList.Count;
                foreach (VoyModule dev in m_InstrConfig.instrDevice.VoyModuleList)
                {
                    if (dev.DevID == sDeviceID && dev.isRCDevice == true)
                    {
                        bRCDevice = true;
                        break;
                    }
                }

                if (bRCDevice == true)
                {
                    bRevalue = true;
                }
                else
                {
                    bRevalue = false;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:IsRCConfigDevice");
            }

            return bRevalue;
        }

        /// <summary>
        /// Serializes the first module whose DevID matches exactly into an XML string with
        /// XmlSerializer. The output stays null when no module matches.
        /// </summary>
        public void GetRCConfigDeviceInfo(string sDeviceID, out string sRCDeviceInfoXML)
		{
			sRCDeviceInfoXML=null;
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:GetRCConfigDeviceInfo");
            int iConfigDevs = m_InstrConfig.instrDevice.VoyModuleList.Count;
			try 
			{
                TraceMe.TracePrint(TraceMe.DATA, "", "DeviceID = " + sDeviceID);
				for(int i=0; i < iConfigDevs; i++)
				{
					if(m_InstrConfig.instrDevice.VoyModuleList[i].DevID == sDeviceID)
					{
						IVoyModule iModule = new VoyModule();
						iModule = m_InstrConfig.instrDevice.VoyModuleList[i];
                        XmlSerializer xmlSerializer = new XmlSerializer(typeof(VoyModule));

                        XmlWriterSettings settings = new XmlWriterSettings();
                        settings.Encoding = Encoding.UTF8;
                        settings.CloseOutput = true;

                        StringBuilder strBuilder = new StringBuilder();
                        XmlWriter writer = XmlWriter.Create(strBuilder, settings);

                        xmlSerializer.Serialize(writer, iModule);
						try 
						{
                            sRCDeviceInfoXML = strBuilder.ToString();
							break;

						}
						catch(Exception ee) 
						{
							throw new Exception(ee.Message);
						}
					}			
				}
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:GetRCConfigDeviceInfo");
			}
		}

        /// <summary>
        /// Looks up the RC catalogue by the text before the first underscore of the device ID,
        /// comparing it case-sensitively with device module type names. It returns the first
        /// ModuleType of the match and sets isRcDevice on that shared catalogue object. The break
        /// leaves only the inner loop, so a match under a later instrument type replaces an earlier
        /// one.
        /// </summary>
        public void GetRCConfigModuleType(string sDeviceID, out IVoyRCModuleType moduleType)
		{
            moduleType = null;
            char[] delimit = new char[] { '_' };
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:GetRCConfigModuleType");
			try 
			{
                TraceMe.TracePrint(TraceMe.DATA, "", "DeviceID = " + sDeviceID);
                // Split on '_' always yields at least one part, so an ID with no underscore is
                // looked up whole.
                string[] strIDsplit = sDeviceID.Split(delimit);
                string strDevID = strIDsplit[0];
                int iConfigType = m_allRCDevices.instrType.Length;
				for(int i = 0; i < iConfigType; i++)
				{
                        InstrTypesInstrType rDevType = m_allRCDevices.instrType[i];
						int iDevModuleType = rDevType.DeviceModuleTypes.Length;
						for(int j = 0; j < iDevModuleType; j++)
						{
                            DeviceModuleType devModuleType = rDevType.DeviceModuleTypes[j];

                            if (devModuleType.Name == strDevID)
                            {
                                    moduleType = devModuleType.ModuleType[0];
                                    moduleType.isRcDevice = true;
                                    break;
                            }
                        }
                }
            }
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:GetRCConfigModuleType");
			}
        }

        /// <summary>
        /// Serializes the same way as GetRCConfigDeviceInfo, walking the list with foreach. It does
        /// not check whether the matched module is an SCIC one.
        /// </summary>
        public void GetSCICConfigDeviceInfo(string sDeviceID, out string sRCDeviceInfoXML)
        {			
            sRCDeviceInfoXML=null;
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:GetSCICConfigDeviceInfo");
            try 
			{
                TraceMe.TracePrint(TraceMe.DATA, "", "DeviceID = " + sDeviceID);

                foreach (VoyModule iModuleParam in m_InstrConfig.instrDevice.VoyModuleList)
                {
                    if (iModuleParam.DevID == sDeviceID)
                    {
                        IVoyModule iModule = new VoyModule();
                        iModule = iModuleParam;
                        XmlSerializer xmlSerializer = new XmlSerializer(typeof(VoyModule));

                        XmlWriterSettings settings = new XmlWriterSettings();
                        settings.Encoding = Encoding.UTF8;
                        settings.CloseOutput = true;

                        StringBuilder strBuilder = new StringBuilder();
                        XmlWriter writer = XmlWriter.Create(strBuilder, settings);

                        xmlSerializer.Serialize(writer, iModule);
                        try
                        {
                            sRCDeviceInfoXML = strBuilder.ToString();
                            break;

                        }
                        catch (Exception ee)
                        {
                            throw new Exception(ee.Message);
                        }
                    }
                }
            }
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:GetSCICConfigDeviceInfo");
			}
        }

        /// <summary>
        /// Matches the text before the first underscore against SCIC device type names, ignoring
        /// case, and returns the first match with isRcDevice cleared on that catalogue entry. The
        /// result is null when no type matches. Example: pump_1 matches a type named Pump.
        /// </summary>
        public void GetSCICConfigModuleType(string sDeviceID, out IVoySCICModuleType moduleType)
        {
            moduleType = null;
            char[] delimit = new char[] { '_' };
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:GetSCICConfigModuleType");
            try
            {
                TraceMe.TracePrint(TraceMe.DATA, "", "DeviceID = " + sDeviceID);
                string[] strIDsplit = sDeviceID.Split(delimit);
                string strDevID = strIDsplit[0];

                foreach (DeviceType devType in m_allSCICDevices.DeviceTypes)
                {
                    if (String.Equals(strDevID, devType.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        moduleType = devType;
                        moduleType.isRcDevice = false;
                        break;
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:GetSCICConfigModuleType");
            }
        }

        /// <summary>
        /// Replaces the configuration with an empty InstrConfig. The catalogues and the static
        /// deviceObjList keep their contents.
        /// </summary>
        public void ClearInstrConfig()
		{
            TraceMe.Entry(7, "FensaVanRW:ClearInstrConfig");
            try 
			{
                InstrConfig instr = new InstrConfig();
                m_InstrConfig = instr;
			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(7, "FensaVanRW:ClearInstrConfig");
			}
		}

        /// <summary>
        /// Deserializes a VoyModule from XML and then renumbers it. The incoming DevID keeps only
        /// the text before its first underscore, and the ordinal is the lowest free one for that
        /// prefix. Example: an incoming Pump_7 with Pump_1 and Pump_2 configured becomes Pump_3,
        /// which is also returned through sDeviceID.
        /// </summary>
        public void AddRCConfigDevice(string sRCDeviceInfoXML, out string sDeviceID)
		{
            sDeviceID = null;
            VoyModule iModule = new VoyModule();
            TraceMe.Entry(7, "FensaVanRW:AddRCConfigDevice");
			try 
			{
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(VoyModule));
                XmlWriterSettings settings = new XmlWriterSettings();
                
                XmlReader reader = XmlReader.Create(new StringReader(sRCDeviceInfoXML));
                try
                {
                    iModule = (VoyModule)xmlSerializer.Deserialize(reader);
                }
                catch (Exception ee)
                {
                    // Deserialization errors are rethrown as a plain Exception with the message
                    // only. The reader is closed either way.
                    throw new Exception(ee.Message);
                }
                finally
                {
                    reader.Close();
                }

                char[] delimit = new char[] { '_' };

                // An incoming DevID with no underscore is used whole as the prefix.
                string[] strIDsplit = iModule.DevID.Split(delimit);
                string strDevIDA = strIDsplit[0];
                string moduleGroupID = strDevIDA + "_";
                int ordinalNumber = GetTypeOrdinalNumber(moduleGroupID, true);
                sDeviceID = moduleGroupID + ordinalNumber.ToString();
                iModule.DevID = sDeviceID;

				m_InstrConfig.instrDevice.VoyModuleList.Add(iModule);

			}
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(7, "FensaVanRW:AddRCConfigDevice");
			}            
        }

        /// <summary>
        /// Works like AddRCConfigDevice, but the prefix keeps the first two underscore-separated
        /// parts, so the incoming DevID needs at least one underscore. Example: A_B_9 with A_B_1
        /// present becomes A_B_2.
        /// </summary>
        public void AddSCICConfigDevice(string sSCICDeviceInfoXML, out string sDeviceID)
		{
            XmlReader reader = null;
            char[] delimit = new char[] { '_' };

            sDeviceID = null;
            TraceMe.Entry(7, "FensaVanRW:AddSCICConfigDevice");
            try
            {
                reader = XmlReader.Create(new StringReader(sSCICDeviceInfoXML));

            }
            catch
            {
                throw;
            }

            VoyModule iModule = new VoyModule();
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(VoyModule));
            try
            {
                iModule = (VoyModule)xmlSerializer.Deserialize(reader);
            }
            catch
            {
                throw;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                // The exit trace is written here, after deserialization, so the renumbering below
                // runs after it.
                TraceMe.Exit(7, "FensaVanRW:AddSCICConfigDevice");
            }


            try
            {
                string[] strIDsplit = iModule.DevID.Split(delimit);
                string strDevIDA = strIDsplit[0];
                string moduleGroupID = strDevIDA + "_" + strIDsplit[1] + "_";
                int ordinalNumber = GetTypeOrdinalNumber(moduleGroupID, true);
                sDeviceID = moduleGroupID + ordinalNumber.ToString();
                iModule.DevID = sDeviceID;
				m_InstrConfig.instrDevice.VoyModuleList.Add(iModule);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the OrdinalNumber of the module at index and copies it to the cached DeviceObj
        /// whose resource name equals that module's DevID. The DevID itself is not renamed. Only
        /// the upper bound is checked here; a negative index is rejected by the list indexer.
        /// </summary>
        public void SetRCOrdinalNumber(int index, int num)
        {
            try
            {
                if (m_InstrConfig != null)
                {
                    if (index < m_InstrConfig.instrDevice.VoyModuleList.Count)
                    {
                        m_InstrConfig.instrDevice.VoyModuleList[index].OrdinalNumber = num;
                        if (deviceObjList.Count>0)
                        {
                            for(int j=0;j<deviceObjList.Count;j++)
                            {
                                DeviceObj dobj= deviceObjList[j];
                                if(dobj.sResourceName== m_InstrConfig.instrDevice.VoyModuleList[index].DevID)
                                {
                                    // The ordinal is converted through its text form with
                                    // int.Parse.
                                    deviceObjList[j].OrderNumber = int.Parse(m_InstrConfig.instrDevice.VoyModuleList[index].OrdinalNumber.ToString());
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        throw new Exception(GetResString("IDS_ERR_INDEX_OUT_OF_RANGE"));
                    }
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Reads the OrdinalNumber of the module at index. Returns -1 when no configuration is
        /// loaded, and throws when index is at or beyond the module count.
        /// </summary>
        public int GetRCOrdinalNumber(int index)
        {
            int iOrdinalNumber = -1;
            try
            {
                if (m_InstrConfig != null)
                {
                    if (index < m_InstrConfig.instrDevice.VoyModuleList.Count)
                    {
                        iOrdinalNumber = Convert.ToInt32(m_InstrConfig.instrDevice.VoyModuleList[index].OrdinalNumber);
                    }
                    else
                    {
                        throw new Exception(GetResString("IDS_ERR_INDEX_OUT_OF_RANGE"));
                    }
                }
            }
            catch
            {
                throw;
            }
            return iOrdinalNumber;
        }

        /// <summary>
        /// Same steps as SetRCOrdinalNumber; RC and SCIC modules share one module list and one
        /// cache.
        /// </summary>
        public void SetSCICOrdinalNumber(int index, int num)
        {
            try
            {
                if (m_InstrConfig != null)
                {
                    if (index < m_InstrConfig.instrDevice.VoyModuleList.Count)
                    {
                        m_InstrConfig.instrDevice.VoyModuleList[index].OrdinalNumber = num;
                        if (deviceObjList.Count > 0)
                        {
                            for (int j = 0; j < deviceObjList.Count; j++)
                            {
                                DeviceObj dobj = deviceObjList[j];
                                if (dobj.sResourceName == m_InstrConfig.instrDevice.VoyModuleList[index].DevID)
                                {
                                    deviceObjList[j].OrderNumber = int.Parse(m_InstrConfig.instrDevice.VoyModuleList[index].OrdinalNumber.ToString());
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        throw new Exception(GetResString("IDS_ERR_INDEX_OUT_OF_RANGE"));
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same as GetRCOrdinalNumber, reading from the same module list.
        /// </summary>
        public int GetSCICOrdinalNumber(int index)
        {
            int iOrdinalNumber = -1;
            try
            {
                if (m_InstrConfig != null)
                {
                    if (index < m_InstrConfig.instrDevice.VoyModuleList.Count)
                    {
                        iOrdinalNumber = Convert.ToInt32(m_InstrConfig.instrDevice.VoyModuleList[index].OrdinalNumber);
                    }
                    else
                    {
                        throw new Exception(GetResString("IDS_ERR_INDEX_OUT_OF_RANGE"));
                    }
                }
            }
            catch
            {
                throw;
            }

            return iOrdinalNumber;
        }

        /// <summary>
        /// Builds the static cache of component objects for the configured RC modules once. Any
        /// call that finds the cache non-empty returns it as it stands, so later configuration
        /// changes are not reflected. Non-RC modules and RC modules without a catalogue type are
        /// skipped. Returns true whenever it does not throw.
        /// </summary>
        public bool GetLoadedDeviceObjs(out List<DeviceObj> objlist)
        {
            objlist = null;
            try
            {
                // The cache is static, so objects built through one instance are returned by every
                // other instance too.
                if (deviceObjList.Count > 0) //avoid reloading
                {
                    objlist = deviceObjList;
                    return true;
                }
                bool bRV = true;
                string[] strDeviceIDs = null;
                IVoyRCModuleType voyRCModuleType = null;
                GetOrderedConfigDeviceIDs(out strDeviceIDs);
                // Index i serves both the ID array and VoyModuleList. The two line up because
                // GetOrderedConfigDeviceIDs keeps list order, as long as the list holds no null
                // entries.
                for (int i = 0; i < strDeviceIDs.Length; i++)
                {
                    if (IsRCConfigDevice(strDeviceIDs[i]))
                    {
                        GetRCConfigModuleType(strDeviceIDs[i], out voyRCModuleType);
                        if (voyRCModuleType != null)
                        {
                            // Objects reach the cache one at a time. If a later creation throws,
                            // those already added stay, and the next call returns them as the
                            // loaded set.
                            DeviceObj obj = new DeviceObj();
                            Object oDevice = null;
                            obj.sResourceName = strDeviceIDs[i];

                            // parse the resource name to get the device name
                            char[] delimit = new char[] { '_' };
                            // sDeviceName is the text before the first underscore of the resource
                            // name, for example Pump for Pump_2.
                            string[] sIDsplit = obj.sResourceName.Split(delimit);
                            obj.sDeviceName = sIDsplit[0];

                            obj.IsRCDevice = true;
                            // Each component is created only when the catalogue names an assembly
                            // for it. Most components are handed the module's config XML right
                            // after creation.
                            if (voyRCModuleType.ConfigIFAsm.Length > 0)
                            {
                                oDevice = Activator.CreateInstanceFrom(voyRCModuleType.ConfigIFAsm, voyRCModuleType.ConfigIFObj).Unwrap();
                                if (oDevice != null)
                                {
                                    obj.ConfigIF = oDevice;
                                    Agilent.RapidControl.ConfigInterfaces.IRCConfigIFBase ConfigIF = (Agilent.RapidControl.ConfigInterfaces.IRCConfigIFBase)oDevice;
                                    for (int j = 0; j < m_InstrConfig.instrDevice.VoyModuleList.Count; j++)
                                    {
                                        if (m_InstrConfig.instrDevice.VoyModuleList[j].DevID == strDeviceIDs[i])
                                        {

                                            ConfigIF.SetConfigSettings(m_InstrConfig.instrDevice.VoyModuleList[i].ConfigXML);

                                            obj.OrderNumber = int.Parse(m_InstrConfig.instrDevice.VoyModuleList[i].OrdinalNumber.ToString());

                                            break;
                                        }
                                    }
                                    // The config options are read after the settings have been
                                    // applied.
                                    IRCConfigOptions configoption;
                                    ConfigIF.GetConfigOptions(out configoption);
                                    obj.ConfigOption = configoption;
                                }
                            }
                            if (voyRCModuleType.ConfigUIAsm.Length > 0)
                            {
                                oDevice = Activator.CreateInstanceFrom(voyRCModuleType.ConfigUIAsm, voyRCModuleType.ConfigUIObj).Unwrap();
                                if (oDevice != null)
                                {
                                    obj.ConfigUI = oDevice;
                                }
                            }
                            if (voyRCModuleType.MethodUIAsm.Length > 0)
                            {
                                oDevice = Activator.CreateInstanceFrom(voyRCModuleType.MethodUIAsm, voyRCModuleType.MethodUIObj).Unwrap();
                                if (oDevice != null)
                                {
                                    Agilent.RapidControl.UI.MethodInterfaces.IRCUIMethodBase IrcMetho = (Agilent.RapidControl.UI.MethodInterfaces.IRCUIMethodBase)oDevice;
                                    IrcMetho.SetConfigSettings(m_InstrConfig.instrDevice.VoyModuleList[i].ConfigXML);
                                    obj.MethodUI = oDevice;
                                }
                            }
                            if (voyRCModuleType.PretreatmentUIAsm.Length > 0)
                            {
                                oDevice = Activator.CreateInstanceFrom(voyRCModuleType.PretreatmentUIAsm, voyRCModuleType.PretreatmentUIObj).Unwrap();
                                if (oDevice != null)
                                {
                                    IRCUIPretreatControl pretreatUI = null;
                                    pretreatUI = (IRCUIPretreatControl)oDevice;

                                    pretreatUI.SetConfigSettings(m_InstrConfig.instrDevice.VoyModuleList[i].ConfigXML);
                                    obj.PretreatmentUI = oDevice;
                                }
                            }

                            if (voyRCModuleType.ProcessIFAsm.Length > 0)
                            {
                                oDevice = Activator.CreateInstanceFrom(voyRCModuleType.ProcessIFAsm, voyRCModuleType.ProcessIFObj).Unwrap();
                                if (oDevice != null)
                                {
                                    Agilent.RapidControl.ProcessInterfaces.IRCProcessIFBase ircProcess = (Agilent.RapidControl.ProcessInterfaces.IRCProcessIFBase)oDevice;
                                    ircProcess.SetConfigSettings(m_InstrConfig.instrDevice.VoyModuleList[i].ConfigXML);
                                    obj.ProcessIF = oDevice;
                                }
                            }
                            if (voyRCModuleType.StatusUIAsm.Length > 0)
                            {
                                oDevice = Activator.CreateInstanceFrom(voyRCModuleType.StatusUIAsm, voyRCModuleType.StatusUIObj).Unwrap();
                                if (oDevice != null)
                                {
                                    IRCUIStatusControl ircStatus = null;
                                    ircStatus = (IRCUIStatusControl)oDevice;
                                    ircStatus.SetConfigSettings(m_InstrConfig.instrDevice.VoyModuleList[i].ConfigXML);
                                    obj.StatusUI = oDevice;
                                }
                            }
                            // begin the unified
                            if (voyRCModuleType.UnifiedControlIFAsm.Length > 0)
                            {
                                oDevice = null;
                                bool isSingleItem = false;
                                // Unified control objects are shared. If an earlier cached
                                // object's ControlIF has a runtime type name equal to
                                // UnifiedControlIFObj, that object is reused; otherwise a new one
                                // is created. Only the entry that created the object stores it in
                                // UnifiedControlIF, while every entry gets ControlIF.
                                if (!string.IsNullOrEmpty(voyRCModuleType.UnifiedControlIFAsm) && !string.IsNullOrEmpty(voyRCModuleType.UnifiedControlIFObj))
                                {
                                    for (int j = 0; j < deviceObjList.Count; j++)
                                    {
                                        object Uni = (object)deviceObjList[j].ControlIF;
                                        {
                                            // Type.ToString() gives the full type name, which is
                                            // compared with the catalogue's type string.
                                            if (Uni != null && Uni.GetType().ToString() == voyRCModuleType.UnifiedControlIFObj)
                                            {

                                                oDevice = Uni;
                                                isSingleItem = false;
                                                break;
                                            }
                                        }
                                    }
                                    if (oDevice == null)
                                    {
                                        oDevice = Activator.CreateInstanceFrom(voyRCModuleType.UnifiedControlIFAsm, voyRCModuleType.UnifiedControlIFObj).Unwrap();
                                        isSingleItem = true;
                                    }
                                    Agilent.RapidControl.UnifiedControlInterfaces.IRCUnifiedControlIFBase iUnifiedControl = (Agilent.RapidControl.UnifiedControlInterfaces.IRCUnifiedControlIFBase)oDevice;

                                    // Index i is passed along with the settings, so one shared
                                    // control object receives the settings of several devices,
                                    // each under its own index.
                                    iUnifiedControl.SetConfigSettings(i, m_InstrConfig.instrDevice.VoyModuleList[i].ConfigXML);
                                    if (isSingleItem)
                                        obj.UnifiedControlIF = oDevice;
                                    obj.ControlIF = oDevice;
                                }
                            }
                            // begin the unified status
                            if (voyRCModuleType.UnifiedStatusUIAsm.Length > 0)
                            {
                                // A unified status UI is created anew for each device, unlike the
                                // unified control, and is given the index along with the settings.
                                oDevice = Activator.CreateInstanceFrom(voyRCModuleType.UnifiedStatusUIAsm, voyRCModuleType.UnifiedStatusUIObj).Unwrap();

                                if (oDevice != null)
                                {
                                    Agilent.RapidControl.UI.UnifiedStatusInterfaces.IRCUIUnifiedStatusBase iUnifiedStatus = (Agilent.RapidControl.UI.UnifiedStatusInterfaces.IRCUIUnifiedStatusBase)oDevice;
                                    iUnifiedStatus.SetConfigSettings(i, m_InstrConfig.instrDevice.VoyModuleList[i].ConfigXML);
                                    
                                    obj.UnifiedStatusUI = oDevice;
                                }
                            }

                            //finish the unified
                            deviceObjList.Add(obj);
                        }
                    }
                }
                objlist = deviceObjList;

                return bRV;
            }
            catch
            {
                throw;
            }
        }


		/// <summary>
		/// Get the next free ordinal number for a device id prefix ending with "_"
		/// </summary>
        private int GetTypeOrdinalNumber(string str, bool bRC)
        {
            // Starts at 1 and makes as many passes as there are modules, raising the number
            // whenever a DevID equals the prefix plus the current number. Example with the prefix
            // Pump_ and the list Pump_1, Pump_3, Pump_2: the first pass moves 1 to 2 and then to
            // 3, the second pass moves 3 to 4, and 4 is returned. An empty list gives 1.
            int ordinalNumber = 1;
            try
            {
                if (bRC)
                {
                    for (int i = 1; i <= m_InstrConfig.instrDevice.VoyModuleList.Count; i++)
                    {
                        foreach (VoyModule module in m_InstrConfig.instrDevice.VoyModuleList)
                        {
                            string rcStr = str + ordinalNumber.ToString();
                            if (module.DevID == rcStr)
                            {
                                ordinalNumber++;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 1; i <= m_InstrConfig.instrDevice.VoyModuleList.Count; i++)
                    {
                        foreach (VoyModule module in m_InstrConfig.instrDevice.VoyModuleList)
                        {
                            string rcStr = str + ordinalNumber.ToString();
                            if (module.DevID == rcStr)
                            {
                                ordinalNumber++;
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            return ordinalNumber;
        }

        #region IFensaVanRW 成员
        /// <summary>
        /// Collects, in list order, the DevIDs whose catalogue module type has isSampler set,
        /// looking up RC or SCIC types according to IsRCConfigDevice. Every configured module needs
        /// a catalogue type, because the flag is read from the lookup result without a null test.
        /// </summary>
        public void GetSamplerDeviceIDs(out string[] samplerDeviceList)
        {
            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW.GetSamplerDeviceIDs");
            try
            {
                int numDevices = m_InstrConfig.instrDevice.VoyModuleList.Count;

                List<string> rvlist = new List<string>();
                foreach (VoyModule deviceModule in m_InstrConfig.instrDevice.VoyModuleList)
                {
                    if (IsRCConfigDevice(deviceModule.DevID))
                    {
                        IVoyRCModuleType deviceModuletype = null;
                        GetRCConfigModuleType(deviceModule.DevID, out deviceModuletype);
                        if (Convert.ToBoolean(deviceModuletype.isSampler))
                        {
                            rvlist.Add(deviceModule.DevID);
                        }
                    }
                    else
                    {
                        IVoySCICModuleType deviceModuletype = null;
                        GetSCICConfigModuleType(deviceModule.DevID, out deviceModuletype);
                        if (Convert.ToBoolean(deviceModuletype.isSampler))
                        {
                            rvlist.Add(deviceModule.DevID);
                        }
                    }
                }
                // The result is a new array of exactly the matched count, and it is empty when no
                // sampler is configured.
                samplerDeviceList = new string[rvlist.Count];
                samplerDeviceList.Initialize();
                rvlist.CopyTo(samplerDeviceList);
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceMe.ERROR, "FensaVanRW.GetSamplerDeviceIDs", e);
                throw;
            }
            finally
            {
            TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW.GetSamplerDeviceIDs");
            }

        }
        #endregion



        /// <summary>
        /// Checks that the file exists before loading, so a missing path fails with the
        /// no-config-file message plus the path and leaves the current configuration untouched. It
        /// then loads the file and both catalogues.
        /// </summary>
        public void LoadAllConfigedDevices(string sConfigFilePath)
		{
			TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:LoadAllConfigedDevices");
            TraceMe.TracePrint(TraceMe.DATA, "", "FilePath = " + sConfigFilePath);
            if (!File.Exists(sConfigFilePath))
            {
                string sMsg = GetResString("IDS_ERR_NO_CONFIG_FILE");
                throw new Exception(sMsg + sConfigFilePath);
            }
            try 
			{
				m_InstrConfig=InstrConfig.Load(sConfigFilePath);

                m_allSCICDevices = (AllSCICDeviceTypes)ConfigHelper.xmlToDevieObj(ConfigHelper.GetAllSCICCDeviceXML(), false);
                m_allRCDevices = (InstrTypes)ConfigHelper.xmlToDevieObj(ConfigHelper.GetAllRCDeviceXML(), true);
            }
			catch
			{
				throw;
			}
			finally
			{
                TraceMe.Exit(TraceMe.GENERAL_INFO, "FensaVanRW:LoadAllConfigedDevices");
			}
		}

        /// <summary>
        /// Returns the stored ConfigXML of the first module whose DevID matches exactly, or null.
        /// </summary>
        public void GetRCConfigXML(string sDeviceID, out string sRCDeviceXML)
        {
            sRCDeviceXML = null;

            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:GetRCConfigXML");
            try
            {
                int iConfigDevs = m_InstrConfig.instrDevice.VoyModuleList.Count;
                for (int i = 0; i < iConfigDevs; i++)
                {
                    if (m_InstrConfig.instrDevice.VoyModuleList[i].DevID == sDeviceID)
                    {
                        sRCDeviceXML = m_InstrConfig.instrDevice.VoyModuleList[i].ConfigXML;
                        break;
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:GetRCConfigXML");
            }
        }

        /// <summary>
        /// Returns true only when a module whose DevID matches (ignoring case) has a catalogue type
        /// with NoInjectionSupported set. The RC or SCIC choice uses IsRCConfigDevice, which
        /// compares case-sensitively, so an ID given in a different case is looked up as SCIC.
        /// </summary>
        public bool IsNoInjectionSupported(string sDeviceID)
        {
            bool bRevalue = true, bInjRequired = false;

            TraceMe.Entry(TraceMe.FUNCTION, "FensaVanRW:IsNoInjectionSupported");
            try
            {
                TraceMe.TracePrint(TraceMe.DATA, "", "DeviceID = " + sDeviceID);
                int iConfigDevs = m_InstrConfig.instrDevice.VoyModuleList.Count;

                foreach (VoyModule dev in m_InstrConfig.instrDevice.VoyModuleList)
                {
                    if (String.Compare(dev.DevID, sDeviceID, true) == 0)
                    {
                        if (IsRCConfigDevice(sDeviceID))
                        {
                            IVoyRCModuleType rcDevice = null;
                            GetRCConfigModuleType(sDeviceID, out rcDevice);
                            if (!Convert.ToBoolean(rcDevice.NoInjectionSupported))
                            {
                                // A module without the flag does not decide the answer. The loop
                                // goes on to any other module with a matching ID, and the result
                                // is false when none has the flag.
                                continue;
                            }
                            else
                            {
                                bInjRequired = true;
                                break;
                            }
                        }
                        else
                        {
                            IVoySCICModuleType scicModule = null;
                            GetSCICConfigModuleType(sDeviceID, out scicModule);
                            if (Convert.ToBoolean(scicModule.NoInjectionSupported))
                            {
                                bInjRequired = true;
                                break;
                            }
                        }
                    }
                }

                if (bInjRequired == true)
                {
                    bRevalue = true;
                }
                else
                {
                    bRevalue = false;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.FUNCTION, "FensaVanRW:IsNoInjectionSupported");
            }

            return bRevalue;
        }

        /// <summary>
        /// 获得当前语言环境下对应的字符串资源
        /// </summary>
        public static string GetResString(string ResourceStringName)
        {
            try
            {
                TraceMe.Entry(TraceMe.GENERAL_INFO, "FensaVanRW::GetResString");
                string resString = string.Empty;
                // The resource is looked up in this assembly's FensaVan.Properties.Resource under
                // the current UI culture. A missing name yields null rather than an exception.
                ResourceManager resManager = new ResourceManager("FensaVan.Properties.Resource", Assembly.GetExecutingAssembly());
                // GetObject returns object, which is cast to string, so a resource stored under
                // this name with another type throws InvalidCastException, which is logged and
                // rethrown.
                resString = (string)resManager.GetObject(ResourceStringName);
                return resString;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.ERROR, "FensaVanRW::GetResString", ex.Message);
                throw ex;
            }
            finally
            {
                TraceMe.Exit(TraceMe.GENERAL_INFO, "FensaVanRW::GetResString");
            }
        }

        /// <summary>
        /// Fills the array with the modules of GetConfiguredModule in their grouped order. The
        /// entries are the same module objects, not copies. The array's runtime type is
        /// VoyModule[], so it can hold only VoyModule instances, and its length is 0 when nothing
        /// is configured.
        /// </summary>
        private void CopyConfiguredModules(ref IVoyModule[] copyOfConfiguredModule)
        {
            try
            {
                TraceMe.Entry(TraceMe.GENERAL_INFO, "FensaVanRW::CopyConfiguredModules");
                IVoyModule[] IVoyModules = GetConfiguredModule();
                copyOfConfiguredModule = new VoyModule[IVoyModules == null ? 0 : IVoyModules.Length];
                if (IVoyModules != null)
                {
                    for (int i = 0; i < IVoyModules.Length; i++)
                    {
                        IVoyModule tempIVoyModule = new VoyModule();
                        tempIVoyModule = IVoyModules[i];
                        copyOfConfiguredModule[i] = tempIVoyModule;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.GENERAL_INFO, "FensaVanRW::CopyConfiguredModules", ex.Message);
                throw;
            }
            finally
            {
            TraceMe.Exit(TraceMe.GENERAL_INFO, "FensaVanRW::CopyConfiguredModules");
            }
        }

        /// <summary>
        /// Rebuilds the module list in Priority order. Each module's type Priority is the sort key;
        /// on a clash, sortTheGroupIDOnly adds 1, otherwise it adds OrdinalNumber*100, until the key
        /// is free. Example: two pumps of priority 3 with ordinals 1 and 2 give keys 3 and 203.
        /// </summary>
        public void ReOrderDevice(bool sortTheGroupIDOnly)
        {
            try
            {
                TraceMe.Entry(TraceMe.GENERAL_INFO, "FensaVanRW::ReOrderDevice");
                IVoyModule[] copyCurrentIVoyModules = null;
                CopyConfiguredModules(ref copyCurrentIVoyModules);

                // Modules are taken in the grouped order of GetConfiguredModule, so when keys
                // clash, the module met first keeps the lower key. Each module needs a resolvable
                // type whose Priority parses as an integer.
                int iModuleCount = copyCurrentIVoyModules.Length;
                //get the order
                SortedList<int, int> sortedOrder = new SortedList<int, int>();
                for (int i = 0; i < iModuleCount; i++)
                {
                    IVoyModuleType thisModuleType = GetModuleType(copyCurrentIVoyModules[i].DevID);
                    int originalPriority = Int32.Parse(thisModuleType.Priority);
                    int priority = originalPriority;
                    if (sortTheGroupIDOnly)
                    {
                        priority = originalPriority;
                    }

                    bool priorityInList = sortedOrder.ContainsKey(priority);

                    // Example with sortTheGroupIDOnly: priorities 3, 3 and 4 give keys 3, 4 and 5,
                    // so the second module of priority 3 sorts before the module of priority 4.
                    while (sortedOrder.ContainsKey(priority))
                    {
                        // increase the "priority" number
                        if (sortTheGroupIDOnly)
                        {
                            // 1 is added while the key is taken, so a third module with the same
                            // priority sorts after the second.
                            priority = priority = priority + 1;
                        }
                        else
                        {
                            priority = priority + copyCurrentIVoyModules[i].OrdinalNumber * 100;
                        }
                    }
                    // The value stored is the module's index in the copy, so each sorted key maps
                    // back to its module.
                    sortedOrder.Add(priority, i);
                }
                // The list is cleared only once the order is worked out, so a module type that
                // fails above leaves the configuration as it was. The modules are re-added from
                // the copy taken before.
                RemoveAllConfiguredModules();

                //put it in order back
                IList<int> keys = sortedOrder.Keys;
                // SortedList keys come out in ascending order, so modules are re-added from the
                // lowest key to the highest.
                for (int i = 0; i < keys.Count; i++)
                {
                    int priority = keys[i];
                    int origI = sortedOrder[priority];
                    SetConfiguredModule(copyCurrentIVoyModules[origI]);
                }
            }
            catch (Exception ee)
            {
                TraceMe.TracePrint(TraceMe.GENERAL_INFO, "FensaVanRW::ReOrderDevice", ee.Message);
                throw;
            }
            finally
            {
            TraceMe.Exit(TraceMe.GENERAL_INFO, "FensaVanRW::ReOrderDevice");
            }
        }
     }
	#endregion
}
