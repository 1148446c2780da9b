/*
 * Tests RCControlRunBase over a SCICDeviceDriver object, which records each operation as a "device
 * operation" string in Operations and stores values set at location strings. Before the adapter is
 * made, the constructor points the Acq registry Home at a temporary folder and writes
 * SCICDeviceImageConfig.xml there, so the adapter finds G1367_1's configuration and status
 * locations. Each test calls the adapter and then checks the recorded operations, its outputs or
 * the file it writes. The small nested classes carry only the injection data that the adapter
 * reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition;
using Agilent.MassSpectrometry.LCMSAcquisition.SCICDriverAdapter;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Xunit;
using Driver = SCICDeviceDriver.SCICDeviceDriver;

namespace Tests.P116
{
    /// <summary>Part 116: the adapter drives a SCIC driver object (the stand-in) through IRCControlRun.</summary>
    public class SCICDriverAdapterTests : IDisposable
    {
        /// <summary>
        /// The adapter and RCControlGetConfig look for
        /// Configuration/system/SCICDeviceImageConfig.xml below the Home value under this key.
        /// </summary>
        const string AcqKey = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq";
        readonly string home = TestUtil.TempDir();
        readonly Driver driver = new Driver();
        readonly RCControlRunBase adapter;

        public SCICDriverAdapterTests()
        {
            TestUtil.SetRegistry(AcqKey, "Home", home);
            // ConfigXML is stored escaped and comes back unescaped from GetConfigSettings.
            // StatusXML lists one Temperature item, read at actual.ndr[Temp].
            TestUtil.Write(Path.Combine(home, "Configuration", "system", "SCICDeviceImageConfig.xml"),
                "<SCICDeviceImageConfig><DeviceList><Device><Name>G1367_1</Name><ConfigXML>&lt;Config Model=\"G1367\"/&gt;</ConfigXML><StatusXML>" +
                "<Item><Actual>Temperature</Actual><LocationStrings><LocationString>actual.ndr[Temp]</LocationString></LocationStrings></Item>" +
                "</StatusXML></Device></DeviceList></SCICDeviceImageConfig>");
            adapter = new RCControlRunBase(driver);
        }

        public void Dispose()
        {
            // Each test has its own home folder, which is deleted recursively along with the
            // written configuration and data files.
            Directory.Delete(home, true);
        }

        class Injection : IRCInjectionType
        {
            public string InjectionVial { get; set; }
            public double InjectionVolume { get; set; }
            public bool VolumeSpecified { get; set; }
            public string SampleID { get; set; }
        }

        class Injector : IRCInjectorType
        {
            public IRCInjectionType Injection { get; set; }
            public IRCInjectionType NextInjection { get; set; }
            public int InjectorTypeID { get; set; }
        }

        class InjectionInfo : IRCInjectionInfo
        {
            public IRCInjectorType[] Injectors { get; set; }
        }

        [Fact]
        public void LifeCycleIsHandedToTheDriver()
        {
            adapter.InitializeDevice("G1367_1", null);
            adapter.SetDeviceActiveState(ERCDeviceActivityState.DEVACTSTATE_Active);
            adapter.SetDeviceActiveState(ERCDeviceActivityState.eInActive);
            adapter.DoReset();
            adapter.Terminate("G1367_1");
            // The third operation carries an empty device name, hence its leading space; Terminate
            // is always the last operation.
            Assert.Equal(new[] { "G1367_1 ACQO_LoadConfiguration", "G1367_1 ACQO_Initialize", " ACQO_InitializeRun" },
                driver.Operations.Take(3));
            Assert.Equal("G1367_1 ACQO_Terminate", driver.Operations.Last());
        }

        [Fact]
        public void SettingsDownloadedAreUploadedBack()
        {
            // Downloaded settings are returned unchanged by UploadSettings.
            adapter.DownloadSettings("G1367_1", "<Method Flow=\"0.5\"/>", "1");
            object method = null;
            adapter.UploadSettings("G1367_1", ref method, 1);
            Assert.Equal("<Method Flow=\"0.5\"/>", method);
        }

        [Fact]
        public void RunControlAndInjectionInfoReachTheDriver()
        {
            adapter.LoadDeviceImageConigXML("G1367_1");
            adapter.SetDataFilePath("G1367_1", @"D:\Data\run.d");
            adapter.SetInjectionInfo(new InjectionInfo { Injectors = new IRCInjectorType[] { new Injector { Injection = new Injection { InjectionVial = "P1-A1", InjectionVolume = 2 } } } },
                new SortedList<string, string>(), new SortedList<string, string> { { "Sample Name", "s1" } });
            adapter.InitializeDeviceForRun("G1367_1");
            adapter.DoOperationReady("G1367_1", true);
            adapter.PerformInjection();
            adapter.AbortRun("G1367_1");
            // The injection information goes to the driver with the data file path operation.
            Assert.Equal(new[] { "G1367_1 ACQO_SetDataFilePath", "G1367_1 ACQO_SetDataFilePath", "G1367_1 ACQO_InitializeRun", "G1367_1 ACQO_Ready", "G1367_1 ACQO_StartRun", "G1367_1 ACQO_AbortRun" },
                driver.Operations.Where(o => !o.Contains("SendExtendedCommand")));
        }

        /// <summary>The ADC fills the signal set handed to it for the run: one signal in register ADCSIG1.</summary>
        internal static void Acquire(Driver adc)
        {
            // Each key is a location below reg[ADCSIG1].obj[1]: the signal id, the description, an
            // x axis starting at 0 with a step of 0.5, two points, the y label mV, and the values
            // 1 and 2.
            foreach (var v in new Dictionary<string, object> { { "ndr[SignalId]", "ADC1A" }, { "ndr[SignalDesc]", "S1:Signal A" }, { "dataaxisattr[x,start]", 0.0 },
                { "dataaxisattr[x,step]", 0.5 }, { "ndr[NumberOfPoints]", 2 }, { "dataaxisattr[y1,label]", "mV" }, { "datval[1,1:2]", new[] { 1.0, 2.0 } } })
            {
                object o = v.Value;
                ((HpChemIfc.IChemDataAccess)adc.DataObject).Set(0, "reg[ADCSIG1].obj[1]." + v.Key, "VARIANT", 0, ref o);
            }
        }

        /// <summary>
        /// The SIGNAL line holds the id, the description with its "S1:" prefix dropped, the start,
        /// the step, the unit and the values separated by spaces: "ADC1A", "Signal A", 0, 0.5, mV,
        /// "1 2".
        /// </summary>
        internal static readonly string[] AdcData = { "DEVICE\tADC\tADC35900E\t1\t\t402", "SIGNAL\tADC1A\tSignal A\t0\t0.5\tmV\t1 2", "END" };

        [Fact]
        public void AnADCsSignalsAreWrittenToTheDataFileAfterItsRun()
        {
            // The device is named ADC_1 here instead of the configured G1367_1.
            adapter.DeviceName = "ADC_1";
            adapter.SetInjectionInfo(new InjectionInfo { Injectors = new IRCInjectorType[] { new Injector { Injection = new Injection { InjectionVial = "P1-A1" } } } },
                new SortedList<string, string>(), new SortedList<string, string> { { "Sample Name", "s1" } });
            Acquire(driver);
            var writer = new Agilent.MassSpectrometry.LCMSAcquisition.LCDataWriter();
            writer.Open(home);
            // Nothing is written before the run has started.
            adapter.SaveDataToFile(writer);
            // Run state 7 at actual.ndr[runstate] means running, as the run-state test below
            // asserts, so the second save writes the signal.
            object running = 7;
            driver.Set(0, "actual.ndr[runstate]", "VARIANT", 0, ref running);
            adapter.SaveDataToFile(writer);
            writer.Close();
            // Only one DEVICE line and one SIGNAL line come before END, so the save made before
            // the run wrote nothing.
            Assert.Equal(AdcData, File.ReadAllLines(Path.Combine(home, "LCData.txt")));
        }

        [Fact]
        public void StatusIsReadAtTheConfiguredLocations()
        {
            // The value is set before the configuration is loaded; the status embeds it inside the
            // matching LocationString element.
            object value = "37.5";
            driver.Set(0, "actual.ndr[Temp]", "VARIANT", 0, ref value);
            adapter.LoadDeviceImageConigXML("G1367_1");
            string status;
            adapter.GetDeviceStatus("G1367_1", out status);
            Assert.Contains("<LocationString>actual.ndr[Temp]<Value>37.5</Value></LocationString>", status);
        }

        [Fact]
        public void DirectControlSendsTheExtendedCommand()
        {
            adapter.LoadDeviceImageConigXML("G1367_1");
            // A known control sends exactly one extended command, and an unknown element throws.
            adapter.DoDirectControl("G1367_1", "<ControlList><UVLampOn /></ControlList>");
            Assert.Equal("G1367_1 ACQO_SendExtendedCommand", driver.Operations.Single());
            Assert.Throws<Exception>(() => adapter.DoDirectControl("G1367_1", "<ControlList><Unknown /></ControlList>"));
        }

        [Fact]
        public void ThePlateAssignmentIsReadFromTheConfiguration()
        {
            // A one-row Wellplates table in the configuration: plate P1 on stack 1, tray 2, of
            // type 96Well with 8 rows and 12 columns.
            foreach (var cell in new Dictionary<string, object> { { "tabhdr[NumberOfRows]", 1 }, { "tabcell[1,Plate]", "P1" }, { "tabcell[1,Stack]", "1" },
                { "tabcell[1,Tray]", "2" }, { "tabcell[1,TrayType]", "96Well" }, { "tabcell[1,NumRows]", "8" }, { "tabcell[1,NumCols]", "12" } })
            {
                object v = cell.Value;
                driver.Set(0, "configuration.ndr[Wellplates]." + cell.Key, "VARIANT", 0, ref v);
            }
            adapter.LoadDeviceImageConigXML("G1367_1");
            string response;
            adapter.DoRequestResponse("ViewPlateAssignment", out response);
            Assert.Contains("96Well", response);
            // An unknown request gives an empty response rather than an exception.
            adapter.DoRequestResponse("Unknown", out response);
            Assert.Equal(string.Empty, response);
        }

        [Fact]
        public void DriverRunStatesAreConvertedToEngineEvents()
        {
            var states = new List<EDeviceRunStates>();
            // The list is checked straight after Set, so the driver raises the run state change
            // before Set returns.
            adapter.GetSCICAdapterEventHandler().SetDeviceRunState += states.Add;
            object running = 7;
            driver.Set(0, "actual.ndr[runstate]", "VARIANT", 0, ref running);
            // Run state 7 maps to eRunning and also marks the run as started.
            Assert.Equal(EDeviceRunStates.eRunning, states.Single());
            Assert.True(adapter.GetSCICAdapterEventHandler().RunStarted);
        }

        [Fact]
        public void ConfigSettingsComeFromTheDeviceImageConfiguration()
        {
            string config;
            // RCControlGetConfig reads the same configuration file without an adapter, and returns
            // the escaped ConfigXML as plain markup.
            new RCControlGetConfig().GetConfigSettings("G1367_1", out config);
            Assert.Equal("<Config Model=\"G1367\"/>", config);
        }
    }
}
