// Stand-in for the acquisition engine (a COM server that commands the instrument): a connected, idle engine with no
// instrument attached. It keeps what it is told (loaded method with its device method files and method info, settings, device
// configuration and resource properties, commands) and raises NotifyMsgChanges when a method is loaded, device settings are downloaded or a single sample has run. The
// modules of the instrument configuration report idle readings as their actuals (or the status values the engine was told),
// the devices of the device image configuration an idle status. The drivers the module types name give the defaults of a device
// method a method lacks and tell whether a method's settings are out of step with the module's configuration. The configured MS
// (a QQQ, or a Q-TOF/TOF: MSDevice) is handed out as its device object and runs the samples the worklist engine hands on; with
// no MS configured, the LC modules run them for the method's time.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;

namespace AgtVoyAcgEngLib
{
    public class AgtVoyAcqEngClass : AgtVoyAcqEng
    {
        string methodPath = string.Empty;
        object methodInfo;
        readonly Dictionary<string, string> metaData = new Dictionary<string, string>();
        readonly Dictionary<string, string> methodSettings = new Dictionary<string, string>();
        readonly Dictionary<string, string> configSettings = new Dictionary<string, string>();
        readonly Dictionary<string, object> resourceProperties = new Dictionary<string, object>();

        /// <summary>What the engine was told to send to the devices: "deviceId: command XML".</summary>
        public readonly List<string> Commands = new List<string>();

        public event IAgtVoyAcqEngEvents_NotifyMsgChangesEventHandler NotifyMsgChanges;

        /// <summary>Loads the method folder (or file) and tells the listeners that the loaded method changed.</summary>
        public void LoadMethod(string bstrMethodPath, bool bResolveRCMethods, ref bool pbRCMethodMigrated, ref bool pbPretreatMigrated)
        {
            if (string.IsNullOrEmpty(bstrMethodPath)) // an empty path names the default method of the customer home
                bstrMethodPath = Path.Combine(Path.Combine(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetRootDeviceXMLDir(), "methods"), "default.m");
            if (!Directory.Exists(bstrMethodPath) && !File.Exists(bstrMethodPath))
                throw new FileNotFoundException("The method does not exist.", bstrMethodPath);
            methodPath = bstrMethodPath;
            pbRCMethodMigrated = false;
            pbPretreatMigrated = false;
            // Each configured module takes the method metadata file (<DevID>_MethodMetaData.xml) the folder holds for it (none
            // where it holds none: the previous method's metadata goes), before the devices are told of their settings.
            metaData.Clear();
            foreach (string id in Directory.Exists(methodPath) ? ConfiguredModules().Keys : Enumerable.Empty<string>())
                if (File.Exists(Path.Combine(methodPath, id + "_MethodMetaData.xml")))
                    metaData[id] = File.ReadAllText(Path.Combine(methodPath, id + "_MethodMetaData.xml"));
            // Each configured module takes the method (and pretreatment) file the folder holds for it, as the method pane writes them
            // (a module whose pretreatment file the folder lacks has none, and is told so).
            foreach (string id in Directory.Exists(methodPath) ? ConfiguredModules().Keys : Enumerable.Empty<string>())
                foreach (var kind in new[] { Tuple.Create("", CommonEnum.MethodType.eMethod, eventTypes.eDeviceMethodUpdated, "Method"),
                    Tuple.Create("_Pretreatment", CommonEnum.MethodType.ePretreatment, eventTypes.eDevicePretreatmentUpdated, "Pretreatment") })
                {
                    string file = Path.Combine(methodPath, id + kind.Item1 + ".xml"), defaults = null;
                    Agilent.RapidControl.ProcessInterfaces.EConsistentMethod answer;
                    string account;
                    if (kind.Item2 == CommonEnum.MethodType.eMethod && File.Exists(file) && Inconsistency(id, File.ReadAllText(file), out answer, out account))
                        pbPretreatMigrated = true; // a method file out of step with the module's configuration
                    if (kind.Item2 == CommonEnum.MethodType.eMethod && !File.Exists(file))
                    {
                        // A module whose method file the folder lacks: the method misses settings; asked to resolve them, the
                        // engine takes the defaults of the module's driver (none when its module type names no driver).
                        pbRCMethodMigrated |= !bResolveRCMethods;
                        var driver = bResolveRCMethods ? Driver(id) as Agilent.RapidControl.ProcessInterfaces.IRCProcessIFMethod : null;
                        if (driver != null)
                            driver.GetDefaultMethodSettings(out defaults);
                    }
                    if (!File.Exists(file) && defaults == null)
                    {
                        if (kind.Item2 == CommonEnum.MethodType.ePretreatment)
                        {
                            methodSettings.Remove(Key(id, kind.Item2));
                            Notify(kind.Item4, (int)kind.Item3, string.Empty, id);
                        }
                        continue;
                    }
                    methodSettings[Key(id, kind.Item2)] = defaults ?? File.ReadAllText(file);
                    Notify(kind.Item4, (int)kind.Item3, methodSettings[Key(id, kind.Item2)], id);
                }
            // The method's properties (info.xml) become its method info, as the method info reader reads them (kept where it can't).
            Agilent.MassSpectrometry.LCMSAcquisition.DravoVia.IDravoViaRW reader = new Agilent.MassSpectrometry.LCMSAcquisition.DravoVia.DravoViaRW();
            try
            {
                if (File.Exists(Path.Combine(methodPath, "info.xml")))
                {
                    reader.LoadMethodInfo(methodPath);
                    methodInfo = reader.GetMethodInfo();
                }
            }
            catch (Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException) { }
            Notify("Method", (int)eventTypes.eMethodUpdated, methodPath);
        }

        public void GetMethodNameLoaded(ref string pbstrMethodPath) { pbstrMethodPath = methodPath; }

        public void GetMethodScriptInfo(ref object pMethodInfo) { pMethodInfo = methodInfo; }

        public void SetMethodScriptInfo(object pMethodInfo)
        {
            methodInfo = pMethodInfo;
            Notify("Method", (int)eventTypes.eMethodInfoUpdated, methodPath);
        }

        public void GetMethodMetaDataSettings(Array deviceIds, ref Array metaDataSettings)
        {
            metaDataSettings = deviceIds.Cast<object>().Select(id => Get(metaData, id.ToString())).ToArray();
        }

        public void SetMethodMetaDataSettings(Array deviceIds, Array metaDataSettings)
        {
            for (int i = 0; i < deviceIds.Length; i++)
                metaData[deviceIds.GetValue(i).ToString()] = Convert.ToString(metaDataSettings.GetValue(i));
        }

        /// <summary>Keeps the settings sent to each device; the devices take them and tell the listeners of their method and
        /// pretreatment settings.</summary>
        public void DownloadMethodSettings(Array deviceIds, Array settingsTypes, Array methodSettings)
        {
            for (int i = 0; i < deviceIds.Length; i++)
            {
                string id = deviceIds.GetValue(i).ToString(), settings = Convert.ToString(methodSettings.GetValue(i));
                this.methodSettings[Key(id, settingsTypes.GetValue(i))] = settings;
                var type = (CommonEnum.MethodType)Convert.ToInt32(settingsTypes.GetValue(i));
                if (type == CommonEnum.MethodType.eMethod)
                    Notify("Method", (int)eventTypes.eDeviceMethodUpdated, settings, id);
                else if (type == CommonEnum.MethodType.ePretreatment)
                    Notify("Pretreatment", (int)eventTypes.eDevicePretreatmentUpdated, settings, id);
            }
        }

        /// <summary>The settings last downloaded for each device and settings type; a device told no method holds its driver's
        /// default method (empty where its module type names no driver, and for other settings types none were told).</summary>
        public void UploadMethodSettings(Array deviceIds, Array settingsTypes, out Array methodSettings)
        {
            string[] settings = new string[deviceIds.Length];
            for (int i = 0; i < settings.Length; i++)
            {
                settings[i] = Get(this.methodSettings, Key(deviceIds.GetValue(i), settingsTypes.GetValue(i)));
                var driver = settings[i].Length == 0 && Convert.ToInt32(settingsTypes.GetValue(i)) == (int)CommonEnum.MethodType.eMethod ?
                    Driver(deviceIds.GetValue(i).ToString()) as Agilent.RapidControl.ProcessInterfaces.IRCProcessIFMethod : null;
                if (driver != null)
                    driver.GetDefaultMethodSettings(out settings[i]);
            }
            methodSettings = settings;
        }

        /// <summary>The configured modules whose method file (&lt;DevID&gt;.xml) their driver finds out of step with the module's
        /// configuration: ID, settings type, the driver's answer, the file's settings and the driver's account of what differs.</summary>
        public void GetDevicesInconsistent(string bstrMethodPath, out Array deviceIds, out Array settingsTypes, out Array inconsistencyResults, out Array methodSettings, out Array displayInfo)
        {
            var found = new List<Tuple<string, Agilent.RapidControl.ProcessInterfaces.EConsistentMethod, string, string>>();
            foreach (string id in Directory.Exists(bstrMethodPath) ? ConfiguredModules().Keys : Enumerable.Empty<string>())
            {
                string file = Path.Combine(bstrMethodPath, id + ".xml");
                Agilent.RapidControl.ProcessInterfaces.EConsistentMethod answer;
                string account;
                if (File.Exists(file) && Inconsistency(id, File.ReadAllText(file), out answer, out account))
                    found.Add(Tuple.Create(id, answer, File.ReadAllText(file), account));
            }
            deviceIds = found.Select(f => f.Item1).ToArray();
            settingsTypes = found.Select(f => CommonEnum.MethodType.eMethod).ToArray();
            inconsistencyResults = found.Select(f => f.Item2).ToArray();
            methodSettings = found.Select(f => f.Item3).ToArray();
            displayInfo = found.Select(f => f.Item4).ToArray();
        }

        /// <summary>Whether the driver of a configured module finds its method settings out of step with the module's configuration
        /// (its answer and account of what differs); a module whose driver can't tell is taken as in step.</summary>
        static bool Inconsistency(string deviceId, string settings, out Agilent.RapidControl.ProcessInterfaces.EConsistentMethod answer, out string account)
        {
            answer = Agilent.RapidControl.ProcessInterfaces.EConsistentMethod.Consistent;
            account = null;
            var driver = Driver(deviceId) as Agilent.RapidControl.ProcessInterfaces.IRCProcessIFMethodResolution;
            if (driver != null)
                answer = driver.IsConsistentMethod(settings, out account);
            return answer != Agilent.RapidControl.ProcessInterfaces.EConsistentMethod.Consistent;
        }

        /// <summary>The driver of a configured module (the process interface its RC module type names, beside the program when the name
        /// is not rooted), set to the module's configuration; null when no RC module type names one.</summary>
        static object Driver(string deviceId)
        {
            if (!File.Exists(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetAllRCDeviceXML()))
                return null;
            var config = new Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.FensaVanRW(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetDefaultInstrConfigXml());
            Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.IVoyRCModuleType type;
            config.GetRCConfigModuleType(deviceId, out type);
            if (type == null || string.IsNullOrEmpty(type.ProcessIFAsm) || string.IsNullOrEmpty(type.ProcessIFObj))
                return null;
            object driver = Activator.CreateInstanceFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, type.ProcessIFAsm), type.ProcessIFObj).Unwrap();
            string xml;
            config.GetRCConfigXML(deviceId, out xml);
            ((Agilent.RapidControl.ProcessInterfaces.IRCProcessIFBase)driver).SetConfigSettings(xml);
            return driver;
        }

        /// <summary>The modules of the instrument configuration whose method file (&lt;DevID&gt;.xml, as the method pane writes it; for
        /// a QQQ MS its set-point file, 192_&lt;ordinal&gt;.xml, of the QQQ's set-point type 192) the method folder lacks: all of them
        /// for a folder that does not exist yet.</summary>
        public void GetDevicesWithNoMethodSetPoint(string bstrMethodPath, out Array deviceIds, out Array settingsTypes)
        {
            string[] files = Directory.Exists(bstrMethodPath) ? Directory.GetFiles(bstrMethodPath, "*.xml").Select(Path.GetFileNameWithoutExtension).ToArray() : new string[0];
            XElement ms = ConfiguredMS();
            string[] ids = ConfiguredModules().Keys.Where(id => !files.Contains(ms != null && (string)ms.Element("DevID") == id && GetSCICDDIMO(id) is QqQInstrument.QqQDDIMO ?
                "192_" + ((string)ms.Element("OrdinalNumber") ?? "1") : id, StringComparer.OrdinalIgnoreCase)).ToArray();
            deviceIds = ids;
            settingsTypes = ids.Select(id => CommonEnum.MethodType.eMethod).ToArray();
        }

        /// <summary>Keeps each device's settings in its module's ConfigXML of the instrument configuration, then tells of the update.</summary>
        public void SetConfigSettings(Array deviceIds, Array configSettings)
        {
            string file = Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetDefaultInstrConfigXml();
            var config = new Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.FensaVanRW(file);
            for (int i = 0; i < deviceIds.Length; i++)
            {
                string id = deviceIds.GetValue(i).ToString();
                this.configSettings[id] = config.GetModuleInfo(id).ConfigXML = Convert.ToString(configSettings.GetValue(i));
                config.SaveInstrConfig(file);
                Notify("Config", (int)eventTypes.eDeviceConfigUpdated, this.configSettings[id], id);
            }
        }

        public void DoDirectCommand(string bstrDeviceId, string bstrCommandXml)
        {
            lock (Commands)
                Commands.Add(bstrDeviceId + ": " + bstrCommandXml);
            // A single-sample run acquires nothing with no instrument attached: it completes at once.
            if (bstrCommandXml != null && bstrCommandXml.Contains("<RunSingleSample>"))
                NotifyMsgChanges?.Invoke("Study", new TallalorVoyEvents { EventSourceID = bstrDeviceId, EventMsg = "RunSingleSample",
                    EventType = (int)TallalorVoyEvents.EventTypes.evnType_StudyComplete, EventState = (int)TallalorVoyEvents.EventStates.evnStateCompleted }.Serialize());
        }

        /// <summary>Records the request; with no instrument attached no device answers, so the response is empty.</summary>
        public void DoRequestResponse(string bstrDeviceId, string bstrRequestXml, ref string pbstrResponseXml)
        {
            DoDirectCommand(bstrDeviceId, bstrRequestXml);
            pbstrResponseXml = string.Empty;
        }

        /// <summary>A device of the device image configuration (&lt;Home&gt;/Configuration/system/SCICDeviceImageConfig.xml) reports
        /// the status actuals listed for it (location string and value): the value the engine was told for the actual (resource
        /// "status"), else a connected, idle, ready device's (run state idle, 0 for the others). Other devices report no status.</summary>
        public void GetDeviceStatus(string bstrDeviceId, ref string pbstrStatusXml)
        {
            string file = Path.Combine(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetAllDeviceXMLDir() ?? "", "Configuration", "system", "SCICDeviceImageConfig.xml");
            XElement device = File.Exists(file) ? XDocument.Load(file).Descendants("Device").FirstOrDefault(d => (string)d.Element("Name") == bstrDeviceId) : null;
            if (device == null)
            {
                pbstrStatusXml = string.Empty;
                return;
            }
            var actual = new XElement("Actual");
            foreach (XElement item in device.Descendants("Item"))
            {
                string name = (string)item.Element("Actual");
                string[] idle = { name, "", name == "RunState" ? ((int)INSTIFACETYPELIBLib.ACQ_ResourceState.ACQ_RESOURCE_STATE_IDLE).ToString() : "0" };
                foreach (XElement location in item.Descendants("LocationString"))
                    actual.Add(new XElement("LocationString", location.Value, new XElement("Value", Reading(bstrDeviceId, idle))));
            }
            pbstrStatusXml = actual.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>What a connected, idle module reports in its "status" resource, by module name (DevName): ID, unit,
        /// reading (a sampler that has injected nothing reports no volume). Other modules report their state only.</summary>
        static readonly Dictionary<string, string[][]> idleStatus = new Dictionary<string, string[][]>(StringComparer.OrdinalIgnoreCase)
        {
            { "Pump", new[] { new[] { "Flow", "mL/min", "0.000" }, new[] { "Pressure", "bar", "0.0" }, new[] { "SolventB", "%", "0.0" } } },
            { "QTOF", new[] { new[] { "GasTemp", "\u00B0C", "325" }, new[] { "GasFlow", "l/min", "8.0" }, new[] { "Nebulizer", "psig", "35" },
                new[] { "VCap", "V", "0" }, new[] { "TofVacuum", "Torr", "8.1E-07" } } },
            { "ALS", new[] { new[] { "Sample_Volume", "\u00B5l", "" } } },
            { "", new[] { new[] { "State", "", "Idle" } } }
        };

        /// <summary>The modules of the instrument configuration (module ID to the readings of its status resource).</summary>
        static Dictionary<string, string[][]> ConfiguredModules()
        {
            var modules = new Dictionary<string, string[][]>();
            string path = Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetDefaultInstrConfigXml();
            if (File.Exists(path))
                foreach (XElement module in XDocument.Load(path).Descendants("VoyModule"))
                {
                    string[][] status;
                    modules[(string)module.Element("DevID")] = idleStatus.TryGetValue((string)module.Element("DevName") ?? "", out status) ? status : idleStatus[""];
                }
            return modules;
        }

        /// <summary>A reading of a module's status resource: the value the engine was told for it, else the idle one.</summary>
        string Reading(string deviceId, string[] status)
        {
            object value;
            return resourceProperties.TryGetValue(deviceId + "|status|" + status[0], out value) ? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) : status[2];
        }

        /// <summary>The actuals of the configured modules (of one module, or of all for an empty ID) as an ActualInfoList:
        /// a group per module ID holding a Field (Name, DisplayName, Value, ValueType = unit) per status reading.</summary>
        public void GetActualItems(string bstrDeviceId, out string pbstrActualInfoXml)
        {
            XElement list = new XElement("ActualInfoList");
            foreach (var module in ConfiguredModules().Where(m => string.IsNullOrEmpty(bstrDeviceId) || m.Key == bstrDeviceId))
                list.Add(new XElement(module.Key, module.Value.Select(s => new XElement("Field", new XElement("Name", s[0]),
                    new XElement("DisplayName", s[0]), new XElement("Value", Reading(module.Key, s)), new XElement("ValueType", s[1])))));
            pbstrActualInfoXml = list.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>The current readings of a configured module's status resource, one a requested ID (null for an ID it lacks).</summary>
        public Array GetActualValues(string bstrDeviceId, Array actualIds)
        {
            string[][] status;
            if (!ConfiguredModules().TryGetValue(bstrDeviceId, out status))
                status = new string[0][];
            return actualIds.Cast<object>().Select(id => status.Where(s => s[0] == Convert.ToString(id)).Select(s => Reading(bstrDeviceId, s)).FirstOrDefault()).ToArray();
        }

        public Array GetDeviceResourceProperty(string bstrDeviceId, string bstrResourceName, ref Array propertyNames)
        {
            object[] values = new object[propertyNames.Length];
            for (int i = 0; i < values.Length; i++)
                resourceProperties.TryGetValue(bstrDeviceId + "|" + bstrResourceName + "|" + propertyNames.GetValue(i), out values[i]);
            return values;
        }

        public void SetDeviceResourceProperty(string bstrDeviceId, string bstrResourceName, ref Array propertyNames, ref Array propertyValues)
        {
            for (int i = 0; i < propertyNames.Length; i++)
                resourceProperties[bstrDeviceId + "|" + bstrResourceName + "|" + propertyNames.GetValue(i)] = propertyValues.GetValue(i);
        }

        QqQInstrument.QqQDDIMO qqq;
        MSDevice ms;

        /// <summary>The device driver object of a SCIC device: the triple quadrupole's (device type 443, stubs/QqQInstrument), and the
        /// configured MS module's (the instrument configuration's module that is no RC device): the QQQ's where the instrument's MS
        /// (ConfiguredMSDevice of InstrumentInfo.xml beside it) is a QQQ, else a Q-TOF's (442) or TOF's (427). No sampler or other
        /// device is attached, so none for others.</summary>
        public object GetSCICDDIMO(string bstrDeviceId)
        {
            XElement module = ConfiguredMS();
            if (module == null || (string)module.Element("DevID") != bstrDeviceId)
                return bstrDeviceId.StartsWith("443_") ? qqq ?? (qqq = new QqQInstrument.QqQDDIMO(bstrDeviceId)) : null;
            string file = Path.Combine(Path.GetDirectoryName(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetDefaultInstrConfigXml()), "InstrumentInfo.xml");
            Func<string, string> key = name => File.Exists(file) ? XDocument.Load(file).Descendants("Key").Where(k => (string)k.Element("Name") == name).Select(k => (string)k.Element("Value")).FirstOrDefault() : null;
            string technique = key("ConfiguredMSDevice") ?? "QTOF";
            if (technique == "QQQ")
                return qqq ?? (qqq = new QqQInstrument.QqQDDIMO(bstrDeviceId));
            int type = technique == "TOF" ? 427 : 442;
            return ms ?? (ms = new MSDevice(type, type.ToString(), key("ConfiguredMSModel") ?? (string)module.Element("DevName"), (string)module.Element("OrdinalNumber") ?? "1")
                { LoadedMethod = () => methodPath });
        }

        /// <summary>The instrument configuration's MS module (its one module that is no RC device); null where it has none.</summary>
        static XElement ConfiguredMS()
        {
            string path = Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetDefaultInstrConfigXml();
            return File.Exists(path) ? XDocument.Load(path).Descendants("VoyModule").FirstOrDefault(m => (string)m.Element("isRCDevice") == "false") : null;
        }

        /// <summary>How long the configured MS acquires a sample.</summary>
        public static TimeSpan RunTime = TimeSpan.FromSeconds(3);

        /// <summary>Runs a sample's method (folder; the loaded method where none is named) into its data file on the devices that
        /// acquire: the QQQ, once handed out (GetSCICDDIMO), for a QQQ method, else the configured MS, for the run's time, or, with
        /// no MS configured, the LC modules, for the method's time (LCRunTime). The data file's AcqData folder (made by the sample data
        /// manager) takes the method, as the engine saves it at the end of a run. False when the run was aborted (AbortRun); a sample
        /// that no device acquires (or that names no data file) fails.</summary>
        public bool RunSample(string methodPath, string dataFile)
        {
            aborted.Reset();
            XElement module = ConfiguredMS();
            object device = module == null ? null : GetSCICDDIMO((string)module.Element("DevID"));
            string method = string.IsNullOrEmpty(methodPath) ? this.methodPath : methodPath, acqData = Path.Combine(dataFile ?? "", "AcqData");
            TimeSpan? lcTime = module == null ? LCRunTime(method) : null;
            if ((device == null && lcTime == null && qqq == null) || string.IsNullOrEmpty(dataFile))
                throw new InvalidOperationException("No device acquires the sample into a data file.");
            if (Directory.Exists(method))
                foreach (string file in Directory.GetFiles(method, "*", SearchOption.AllDirectories))
                {
                    string copy = Path.Combine(Path.Combine(acqData, Path.GetFileName(method)), file.Substring(method.Length).TrimStart('/', '\\'));
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(file, copy, true);
                }
            if (qqq != null && qqq.Acquire(method, dataFile))
                return !aborted.WaitOne(0);
            if (device == null)
                return !aborted.WaitOne(lcTime.Value);
            return device == ms ? ms.Run(RunTime) : !aborted.WaitOne(RunTime); // the QQQ, for a method of none of its scans
        }

        /// <summary>How long the configured LC modules run a method (folder): the longest stop time their drivers read in its settings
        /// (the loaded method's as the engine holds them, another's from its &lt;DevID&gt;.xml, else the driver's defaults); no limit
        /// where none sets one; null where no module is configured.</summary>
        TimeSpan? LCRunTime(string method)
        {
            Dictionary<string, string[][]> modules = ConfiguredModules();
            double longest = 0;
            foreach (string id in modules.Keys)
            {
                object driver = Driver(id);
                var runtime = driver as Agilent.RapidControl.ProcessInterfaces.IRCProcessDeviceGroupRuntime;
                if (runtime == null || !(driver is Agilent.RapidControl.ProcessInterfaces.IRCProcessIFMethod))
                    continue;
                string file = Path.Combine(method ?? "", id + ".xml"), settings = method == methodPath || !File.Exists(file) ?
                    Get(methodSettings, Key(id, CommonEnum.MethodType.eMethod)) : File.ReadAllText(file);
                if (settings.Length > 0)
                    ((Agilent.RapidControl.ProcessInterfaces.IRCProcessIFMethod)driver).SetMethodSettings(settings);
                double seconds;
                string error;
                runtime.GetDeviceRuntime(out seconds, out error);
                longest = Math.Max(longest, seconds);
            }
            return modules.Count == 0 ? (TimeSpan?)null : longest == 0 ? System.Threading.Timeout.InfiniteTimeSpan : TimeSpan.FromSeconds(longest);
        }

        readonly System.Threading.ManualResetEvent aborted = new System.Threading.ManualResetEvent(false);

        /// <summary>Aborts the sample the configured MS (or the QQQ) is running.</summary>
        public void AbortRun()
        {
            aborted.Set();
            if (ms != null)
                ms.Abort();
            if (qqq != null)
                qqq.Abort();
        }

        SIGNALBUFFERSERVICELib.SignalBufferClass signalBuffer;

        /// <summary>The engine's signal buffer: the idle MS (device 1) has left one profile spectrum (signal 1), a few
        /// reference-mass peaks between m/z 100 and 1000, and the total ion chromatogram of its last run (signal 2), three
        /// peaks over a baseline in 5 minutes.</summary>
        public void GetSignalBufferService(ref object ppSignalBufferService)
        {
            if (signalBuffer == null)
            {
                signalBuffer = new SIGNALBUFFERSERVICELib.SignalBufferClass();
                signalBuffer.AddDevice("MS", 1, 1);
                double[] peaks = { 121.0509, 322.0481, 622.0290, 922.0098 }, heights = { 4e5, 2.5e5, 6e5, 1.5e5 };
                double[] mz = Enumerable.Range(0, 18001).Select(i => 100 + i * 0.05).ToArray();
                signalBuffer.AddSpectrumXYData(1, 1, mz, mz.Select(m => peaks.Select((p, k) => heights[k] * Math.Exp(-Math.Pow((m - p) / 0.1, 2))).Sum()).ToArray());
                double[] times = { 1.2, 2.4, 3.6 }, tic = { 1.5e6, 8e5, 2.2e6 };
                double[] minutes = Enumerable.Range(0, 501).Select(i => i * 0.01).ToArray();
                signalBuffer.AddSignalXYData(1, 2, minutes, minutes.Select(t => 2e5 + times.Select((p, k) => tic[k] * Math.Exp(-Math.Pow((t - p) / 0.05, 2))).Sum()).ToArray());
            }
            ppSignalBufferService = signalBuffer;
        }

        /// <summary>No instrument is attached, so there is no combined instrument status.</summary>
        public object GetInstrumentStatus() { return null; }

        public void GetPId(ref int plProcessId) { plProcessId = Process.GetCurrentProcess().Id; }

        static string Key(object deviceId, object settingsType) { return deviceId + "|" + Convert.ToInt32(settingsType); }

        static string Get(Dictionary<string, string> map, string key)
        {
            string value;
            return map.TryGetValue(key, out value) ? value : string.Empty;
        }

        /// <summary>Event XML as the callers read it: //EventSourceID, //EventType (a number) and //EventMsg.</summary>
        void Notify(string sourceId, int eventType, string message, string deviceId = "")
        {
            IAgtVoyAcqEngEvents_NotifyMsgChangesEventHandler handler = NotifyMsgChanges;
            if (handler == null)
                return;
            XElement xml = new XElement("EventMessage", new XElement("EventSourceID", deviceId),
                new XElement("EventType", eventType), new XElement("EventMsg", message));
            handler(sourceId, xml.ToString(SaveOptions.DisableFormatting));
        }
    }
}
