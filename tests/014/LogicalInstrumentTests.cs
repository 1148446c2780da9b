/*
 * Exercises the logical instrument through its opcode parser the way the acquisition engine calls
 * it. Each test gets a fresh parser over its own temp home folder. It initializes the parser with
 * a SCIC detector backed by an in-memory driver, plus any LC modules given, then sends opcodes and
 * checks what reached the drivers or came back through the ref parameters. The constructor writes
 * the registry values and configuration files before any opcode is sent, and Dispose terminates
 * the instrument before deleting the folder. Run tests poll with short sleeps, because injections,
 * events and data-file writes finish on other threads after the opcode returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin;
using Agilent.LCDrivers.RapidControl.DataHelper;
using Agilent.LCDrivers.RapidControl.Sampler;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UnifiedControlInterfaces;
using Xunit;
using Driver = SCICDeviceDriver.SCICDeviceDriver;
using OpCode = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.OpCode;

namespace Tests.P014
{
    /// <summary>Part 014: the logical instrument drives an instrument's modules (here a SCIC module, through the adapter of part 116) for the engine.</summary>
    public class LogicalInstrumentTests : IDisposable
    {
        /// <summary>
        /// Registry key whose Home value the constructor points at the per-test temp folder, so
        /// configuration lookups resolve inside it.
        /// </summary>
        const string AcqKey = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq";
        /// <summary>
        /// Per-test temp folder, deleted recursively in Dispose after the instrument is terminated.
        /// </summary>
        readonly string home = TestUtil.TempDir();
        /// <summary>
        /// The detector's in-memory SCIC driver: tests write device locations into it with Set and
        /// read the operations it received from Operations.
        /// </summary>
        readonly Driver driver = new Driver();
        readonly OpcodeParser parser;

        public LogicalInstrumentTests()
        {
            TestUtil.SetRegistry(AcqKey, "Home", home);
            // Two levels above the test binary's folder; the signal reorder file found there is
            // copied into the temp home unchanged.
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../..");
            TestUtil.Write(Path.Combine(home, "Configuration", "system", "LI", "DataSignalReOrder.xml"),
                File.ReadAllText(Path.Combine(shipped, "107_AgilentMassSpectrometryLCMSAcqui/config/Configuration/system/LI/DataSignalReOrder.xml")));
            // The modules that inject, in the order they are asked: the autosampler.
            TestUtil.Write(Path.Combine(home, "Configuration", "system", "LI", "RunPriorityList.xml"),
                "<?xml version=\"1.0\"?><RunPriorityList><Module>G1329_1</Module></RunPriorityList>");
            // Status map for the SCIC devices: G1367_1's Temperature actual is read at
            // actual.ndr[Temp], the location the status tests write to, while ADC_1 has an empty
            // status map.
            TestUtil.Write(Path.Combine(home, "Configuration", "system", "SCICDeviceImageConfig.xml"),
                "<SCICDeviceImageConfig><DeviceList><Device><Name>G1367_1</Name><StatusXML>" +
                "<Item><Actual>Temperature</Actual><LocationStrings><LocationString>actual.ndr[Temp]</LocationString></LocationStrings></Item>" +
                "</StatusXML></Device><Device><Name>ADC_1</Name><StatusXML /></Device></DeviceList></SCICDeviceImageConfig>");
            // The instrument's configuration, read for the modules' sample columns when a run starts: the modules are the ones handed in.
            TestUtil.SetRegistry(@"SOFTWARE\Agilent\MassHunter", "CustomerHome", home);
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList /></instrDevice><instrType>LC</instrType></InstrConfig>");
            parser = new OpcodeParser();
        }

        public void Dispose()
        {
            // LI_TERMINATE releases the modules before the folder they use is deleted; its
            // exception is swallowed so cleanup still runs when initialization never happened or
            // the instrument already failed.
            object p1 = null, p2 = null, p3 = null, p4 = null;
            try { parser.DoOperation("", OpCode.LI_TERMINATE, ref p1, ref p2, ref p3, ref p4); } catch (Exception) { }
            Directory.Delete(home, true);
        }

        /// <summary>An operation for all modules (as the engine asks them, with no resource name).</summary>
        int Do(OpCode op, ref object p1, object p2 = null)
        {
            // Do hands back only changes to p1: p3 and p4 start null, and whatever the parser
            // writes to p2, p3 or p4 is dropped, so operations that answer in those slots call
            // DoOperation directly, as the actual-values and resource-property tests do.
            object p3 = null, p4 = null;
            return parser.DoOperation(string.Empty, op, ref p1, ref p2, ref p3, ref p4);
        }

        /// <summary>The SCIC detector, and the LC modules given (as the engine core makes their device objects).</summary>
        void Init(params DeviceObj[] lc)
        {
            // The detector always comes first, with OrderNumber 1 and IsRCDevice false so it is
            // driven through IChemDastaAccess by the shared SCIC driver; any LC modules given
            // follow in the order passed.
            var list = new List<DeviceObj> { new DeviceObj { sDeviceName = "G1367", sResourceName = "G1367_1", typeID = 1367, OrderNumber = 1, IsRCDevice = false, IChemDastaAccess = driver } };
            list.AddRange(lc);
            // Boxed as object because the device list travels in the ref p1 slot.
            object devices = list;
            Do(OpCode.LI_INITIALIZATION, ref devices);
        }

        /// <summary>An LC autosampler driven through its RC driver.</summary>
        static DeviceObj Sampler(ControlIF control)
        {
            // Resource name G1329_1 is the one module named in RunPriorityList.xml, so this
            // sampler is the module asked to inject; IsRCDevice true routes it through ControlIF.
            return new DeviceObj { sDeviceName = "ALS", sResourceName = "G1329_1", OrderNumber = 2, IsRCDevice = true, ControlIF = control };
        }

        [Fact]
        public void InitializationConnectsTheModules()
        {
            Init();
            // Operation names are matched by suffix, so only the ACQO_Initialize ending must
            // appear among the driver's recorded calls.
            Assert.Contains(driver.Operations, o => o.EndsWith("ACQO_Initialize"));
        }

        [Fact]
        public void StatusIsReadFromTheModules()
        {
            Init();
            object value = "37.5";
            // Writes 37.5 at the location the image config maps to Temperature, so the instrument
            // status string should carry it.
            driver.Set(0, "actual.ndr[Temp]", "VARIANT", 0, ref value);
            object status = null;
            Do(OpCode.LI_GET_INSTRUMENT_STATUS, ref status);
            Assert.Contains("37.5", (string)status);
            object combined = null;
            // Only non-null is checked here; the combined status content is checked in the next
            // test.
            Do(OpCode.LI_GET_COMBINEDINSTRUMENT_STATUS, ref combined);
            Assert.NotNull(combined);
        }

        /// <summary>A connected instrument whose modules report no run state yet is preparing, and is named so, not offline.</summary>
        [Fact]
        public void AConnectedInstrumentThatIsPreparingIsNamedSo()
        {
            Init();
            object combined = null;
            Do(OpCode.LI_GET_COMBINEDINSTRUMENT_STATUS, ref combined);
            var status = (ICombinedInstrumentStatus)combined;
            Assert.Equal(CombinedInstrumentStatus.Preparing, status.StatusID);
            Assert.Equal("Preparing", status.StatusName);
        }

        [Fact]
        public void DirectControlReachesTheModule()
        {
            Init();
            object command = "<ControlList><UVLampOn /></ControlList>";
            // The control XML reaches the SCIC module as an extended command.
            Do(OpCode.LI_DIRECT_CONTROL, ref command);
            Assert.Contains(driver.Operations, o => o.EndsWith("ACQO_SendExtendedCommand"));
        }

        [Fact]
        public void AMethodDownloadedIsUploadedBack()
        {
            Init();
            object method = "<Method Flow=\"0.5\"/>";
            // The download names the module as the string "1" while the upload passes the integer
            // 1; the round trip only matches if both select the same module.
            Do(OpCode.LI_DOWNLOAD_METHOD, ref method, "1");
            object uploaded = null;
            Do(OpCode.LI_UPLOAD_METHOD, ref uploaded, 1);
            Assert.Equal("<Method Flow=\"0.5\"/>", uploaded);
        }

        [Fact]
        public void RunControlReachesTheModule()
        {
            Init();
            object path = Path.Combine(home, "run1.d");
            // Setting the data path and aborting must each reach the SCIC driver as their own ACQO
            // operation.
            Do(OpCode.LI_SET_DATA_FILE_PATH, ref path);
            object none = null;
            Do(OpCode.LI_ABORT, ref none);
            Assert.Contains(driver.Operations, o => o.EndsWith("ACQO_SetDataFilePath"));
            Assert.Contains(driver.Operations, o => o.EndsWith("ACQO_AbortRun"));
        }

        [Fact]
        public void APreparedRunInjectsTheSampleOnStart()
        {
            var sampler = new ControlIF();
            Init(Sampler(sampler));
            object path = Path.Combine(home, "run1.d");
            // The steps follow the engine's order: data path, run parameters, injection info,
            // prepare, then start; the StartRun helper repeats this sequence.
            Do(OpCode.LI_SET_DATA_FILE_PATH, ref path);
            object runParameters = new SortedList<string, string> { { "RunType", "0" }, { "ReadyTimeOut", "0.5" } }, p3 = new SortedList<string, string> { { "Sample Name", "s1" } }, p4 = null;
            object msParameters = new SortedList<string, string>();
            parser.DoOperation(string.Empty, OpCode.LI_DO_RUN_PARAMETER, ref runParameters, ref msParameters, ref p3, ref p4);
            // The vial P1-A1 is what PerformInjection records, so it identifies the injection in
            // the assertion below.
            object injection = new InjectionInfoHelper { Injectors = new IRCInjectorType[] { new InjectorType { Injection = new InjectionType { InjectionVial = "P1-A1", InjectionVolume = 2 } } } };
            Do(OpCode.LI_STARTRUN_WITH_INJECTION_INFO, ref injection, false);
            var method = new InstrumentMethod();
            // The prepared run carries the sampler's module method; LI_UPLOAD_METHOD for module 1
            // later returns this text.
            method.ModuleMethods.Add(new ModuleMethod("ALS", "G1329_1", "<Method Volume=\"2\"/>", 1));
            object run = method;
            Do(OpCode.LI_PREPARERUN, ref run);
            object none = null;
            Do(OpCode.LI_STARTRUN, ref none);
            // The injection happens on another thread after LI_STARTRUN returns, so this polls up
            // to 10 s (100 tries of 100 ms); the check after it skips the first two recorded calls
            // and compares the run's sequence from there.
            for (int waited = 0; waited < 10000 && !sampler.Operations.Contains("PerformInjection P1-A1"); waited += 100)
                System.Threading.Thread.Sleep(100);
            // Initialized for the run, the run's method downloaded, then the injection.
            Assert.Equal(new[] { "InitializeDeviceForRun", "DownloadSettings", "SystemIsReadyForRun", "PerformInjection P1-A1" }, sampler.Operations.Skip(2));
            // After the run, the upload returns the method the prepared run downloaded, not one
            // sent with LI_DOWNLOAD_METHOD.
            object uploaded = null;
            Do(OpCode.LI_UPLOAD_METHOD, ref uploaded, 1);
            Assert.Equal("<Method Volume=\"2\"/>", uploaded);
        }

        /// <summary>An LC driver shared by several modules: connected, ready at once; records the injections it is told.</summary>
        class UnifiedDriver : IRCUnifiedControlRun, IRCUnifiedControlAutosampler
        {
            /// <summary>
            /// Vials of the injections received, added under a lock because PerformInjection is
            /// called from a worker thread.
            /// </summary>
            public readonly List<string> Injections = new List<string>();
#pragma warning disable 67
            public event UnifiedRunStateEventHandler SetDeviceRunState;
            public event UnifiedReadyStateEventHandler SetDeviceReadyState;
            public event UnifiedErrorStateEventHandler SetDeviceErrorState;
            public event UnifiedConnectionStateEventHandler SetDeviceConnectionState;
            public event UnifiedDeviceNotificationEventHandler DeviceNotification;
            public event UnifiedLogErrorEventHandler LogError;
#pragma warning restore 67
            /// <summary>
            /// Every query answers complete, initialized or ready, so this driver never holds up a
            /// run.
            /// </summary>
            public bool IsDeviceRunComplete() { return true; }
            public void TerminateDevice() { }
            public void InitializeDevice() { }
            public void InitializeDeviceForRun(IRCInitializeDeviceFlags flags) { }
            public bool IsDeviceInitializedForRun() { return true; }
            public EDeviceReadyForInjection IsDeviceReadyForInjection() { return EDeviceReadyForInjection.dfiYes; }
            public void SystemIsReadyForRun() { }
            public void StartRun() { }
            public void AbortRun() { }
            public void DownloadSettings(int deviceNum, string method, IRCDownloadInfo downloadInfo) { }
            /// <summary>
            /// Records only the first injector's vial.
            /// </summary>
            public void PerformInjection(IRCInjectionInfo injectionInfo) { lock (Injections) Injections.Add(injectionInfo.Injectors[0].Injection.InjectionVial); }
            public void PerformPretreatInjection(IRCInjectionInfo injectionInfo) { }
            public void DownloadPretreatSettings(int deviceNum, string pretreatment) { }
        }

        /// <summary>Starts a run of sample s1 into run1.d with an injection from P1-A1, as the engine does; returns the data file path.</summary>
        string StartRun()
        {
            // Same sequence as the prepared-run test, but the injection has no volume and the
            // prepared method carries no module methods.
            object path = Path.Combine(home, "run1.d");
            Do(OpCode.LI_SET_DATA_FILE_PATH, ref path);
            object runParameters = new SortedList<string, string> { { "RunType", "0" }, { "ReadyTimeOut", "0.5" } }, p3 = new SortedList<string, string> { { "Sample Name", "s1" } }, p4 = null;
            object msParameters = new SortedList<string, string>();
            parser.DoOperation(string.Empty, OpCode.LI_DO_RUN_PARAMETER, ref runParameters, ref msParameters, ref p3, ref p4);
            object injection = new InjectionInfoHelper { Injectors = new IRCInjectorType[] { new InjectorType { Injection = new InjectionType { InjectionVial = "P1-A1" } } } };
            Do(OpCode.LI_STARTRUN_WITH_INJECTION_INFO, ref injection, false);
            object run = new InstrumentMethod(), none = null;
            Do(OpCode.LI_PREPARERUN, ref run);
            Do(OpCode.LI_STARTRUN, ref none);
            return (string)path;
        }

        /// <summary>Of two multi-channel LC drivers, the one the priority list names (the second) injects.</summary>
        [Fact]
        public void TheListedMultiChannelModuleInjects()
        {
            // Both modules use the same driver type, so which one injects depends only on the
            // priority list naming G1329_1.
            UnifiedDriver pump = new UnifiedDriver(), sampler = new UnifiedDriver();
            Init(new DeviceObj { sDeviceName = "Pump", sResourceName = "G1312_1", IsRCDevice = true, UnifiedControlIF = pump },
                new DeviceObj { sDeviceName = "ALS", sResourceName = "G1329_1", IsRCDevice = true, UnifiedControlIF = sampler });
            StartRun();
            // Polls until either driver records an injection, then checks that only the listed
            // module did.
            for (int waited = 0; waited < 10000 && sampler.Injections.Count + pump.Injections.Count == 0; waited += 100)
                System.Threading.Thread.Sleep(100);
            Assert.Equal(new[] { "P1-A1" }, sampler.Injections);
            Assert.Empty(pump.Injections);
        }

        [Fact]
        public void AnADCsSignalsAreSavedToTheDataFileWhenItsRawDataEnds()
        {
            // A second, separate SCIC driver for the ADC, whose resource ADC_1 has an empty status
            // map in the image config.
            var adc = new Driver();
            Init(new DeviceObj { sDeviceName = "ADC", sResourceName = "ADC_1", typeID = 402, OrderNumber = 2, IsRCDevice = false, IChemDastaAccess = adc });
            string path = StartRun();
            // The adapter tests' Acquire helper runs against this ADC driver, and their AdcData is
            // the expected file content below.
            Tests.P116.SCICDriverAdapterTests.Acquire(adc);
            // The modules run and acquire, then their raw data ends.
            foreach (var state in new[] { new object[] { "runstate", 7 }, new object[] { "rawdatastate", 2 }, new object[] { "rawdatastate", 0 } })
                foreach (var d in new[] { driver, adc })
                {
                    // Each state is written to both drivers in turn: runstate 7, then rawdatastate
                    // 2, then rawdatastate 0, the last write being where the raw data ends.
                    object v = state[1];
                    d.Set(0, "actual.ndr[" + state[0] + "]", "VARIANT", 0, ref v);
                }
            string data = Path.Combine(path, "LCData.txt");
            // The file is polled until it exists and contains END, taken as the end of writing,
            // for up to 10 s.
            for (int waited = 0; waited < 10000 && !(File.Exists(data) && File.ReadAllText(data).Contains("END")); waited += 100)
                System.Threading.Thread.Sleep(100);
            // CHROMATOGRAM lines are dropped first; the remaining lines must equal AdcData exactly
            // and in order.
            Assert.Equal(Tests.P116.SCICDriverAdapterTests.AdcData, File.ReadAllLines(data).Where(l => !l.StartsWith("CHROMATOGRAM")));
        }

        [Fact]
        public void APretreatmentDownloadedIsUploadedBack()
        {
            Init(Sampler(new ControlIF()));
            object pretreatment = "<Pretreatment><Draw Volume=\"1\"/></Pretreatment>";
            // Pretreatment goes to all modules, with the RC sampler added beside the detector.
            Do(OpCode.LI_DOWNLOAD_PRETREATMENT, ref pretreatment);
            object uploaded = null;
            Do(OpCode.LI_UPLOAD_PRETREATMENT, ref uploaded);
            Assert.Equal(pretreatment, uploaded);
        }

        [Fact]
        public void ActualsAreReadFromTheModules()
        {
            Init();
            // The detector's table of actuals: one, its value at actual.ndr[Temp].
            foreach (var cell in new Dictionary<string, object> { { "tabhdr[NumberOfRows]", 1 }, { "tabcell[1,DisplayName]", "Temperature" }, { "tabcell[1,LabelText]", "Temp." },
                { "tabcell[1,Unit]", "C" }, { "tabcell[1,Location]", "actual.ndr[Temp]" }, { "tabcell[1,EnumText]", "" }, { "tabcell[1,EnumValues]", "" }, { "tabcell[1,Format]", "" } })
            {
                object v = cell.Value;
                // Each cell is written under capabilities.ndr[ActualCap], e.g.
                // capabilities.ndr[ActualCap].tabcell[1,Location] set to actual.ndr[Temp], which
                // links the Temperature row to where its value is read.
                driver.Set(0, "capabilities.ndr[ActualCap]." + cell.Key, "VARIANT", 0, ref v);
            }
            object value = "37.5";
            driver.Set(0, "actual.ndr[Temp]", "VARIANT", 0, ref value);
            object items = null;
            Do(OpCode.LI_GET_DEVICE_ACTUALITEMS, ref items);
            Assert.Contains("Temperature", (string)items);
            object names = new[] { "Temperature" };
            object values = null, p3 = null, p4 = null;
            // Names go in p1 and the values come back in p2 as a string array; here one name gives
            // one value.
            parser.DoOperation(string.Empty, OpCode.LI_GET_DEVICE_ACTUALVALUES, ref names, ref values, ref p3, ref p4);
            Assert.Equal(new[] { "37.5" }, (string[])values);
        }

        [Fact]
        public void ResourcePropertiesAreReadAtTheirLocations()
        {
            Init();
            object temperature = "37.5";
            driver.Set(0, "actual.ndr[Temp]", "VARIANT", 0, ref temperature);
            // item names the device and ids are locations read directly from it; the values come
            // back in p3, one per id in the same order.
            object item = "G1367_1", ids = new[] { "actual.ndr[Temp]", "actual.ndr[None]" }, values = null, p4 = null;
            parser.DoOperation("G1367_1", OpCode.LI_WPT_GET_DEVICE_RESOURCE_PROPERTY, ref item, ref ids, ref values, ref p4);
            // A location the device does not know reads as nothing.
            Assert.Equal(new object[] { "37.5", null }, (object[])values);
            // A module that is not there is refused.
            Assert.ThrowsAny<Exception>(() => parser.DoOperation("VWD_1", OpCode.LI_WPT_GET_DEVICE_RESOURCE_PROPERTY, ref item, ref ids, ref values, ref p4));
        }

        [Fact]
        public void DriverStatesReachTheEngineAsEvents()
        {
            Init();
            var states = new List<CommonEnum.DeviceRunStates>();
            var arrived = new System.Threading.ManualResetEvent(false);
            // The handler runs on the event's thread, so the list is locked and arrived signals
            // the waiting test.
            parser.GetOutGoingEventObj().FireRunStateChanged += s => { lock (states) states.Add(s); arrived.Set(); };
            object running = 7;
            // runstate 7 written to the driver is expected to reach the engine as DeviceRun.
            driver.Set(0, "actual.ndr[runstate]", "VARIANT", 0, ref running);
            // Waits up to 10 s; false means no run-state event arrived.
            Assert.True(arrived.WaitOne(10000));
            lock (states)
                Assert.Contains(CommonEnum.DeviceRunStates.DeviceRun, states);
        }
    }
}
