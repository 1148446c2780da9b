using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin;
using Xunit;
using Driver = SCICDeviceDriver.SCICDeviceDriver;
using OpCode = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.OpCode;

namespace Tests.P014
{
    /// <summary>Part 014: the logical instrument drives an instrument's modules (here a SCIC module, through the adapter of part 116) for the engine.</summary>
    public class LogicalInstrumentTests : IDisposable
    {
        const string AcqKey = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq";
        readonly string home = TestUtil.TempDir();
        readonly Driver driver = new Driver();
        readonly OpcodeParser parser;

        public LogicalInstrumentTests()
        {
            TestUtil.SetRegistry(AcqKey, "Home", home);
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../..");
            TestUtil.Write(Path.Combine(home, "Configuration", "system", "LI", "DataSignalReOrder.xml"),
                File.ReadAllText(Path.Combine(shipped, "107_AgilentMassSpectrometryLCMSAcqui/config/Configuration/system/LI/DataSignalReOrder.xml")));
            TestUtil.Write(Path.Combine(home, "Configuration", "system", "LI", "RunPriorityList.xml"),
                File.ReadAllText(Path.Combine(shipped, "014_AgilentMassSpectrometryLCMSAcqui/config/Configuration/system/LI/RunPriorityList.xml")));
            TestUtil.Write(Path.Combine(home, "Configuration", "system", "SCICDeviceImageConfig.xml"),
                "<SCICDeviceImageConfig><DeviceList><Device><Name>G1367_1</Name><StatusXML>" +
                "<Item><Actual>Temperature</Actual><LocationStrings><LocationString>actual.ndr[Temp]</LocationString></LocationStrings></Item>" +
                "</StatusXML></Device></DeviceList></SCICDeviceImageConfig>");
            parser = new OpcodeParser();
        }

        public void Dispose()
        {
            object p1 = null, p2 = null, p3 = null, p4 = null;
            try { parser.DoOperation("", OpCode.LI_TERMINATE, ref p1, ref p2, ref p3, ref p4); } catch (Exception) { }
            Directory.Delete(home, true);
        }

        /// <summary>An operation for all modules (as the engine asks them, with no resource name).</summary>
        int Do(OpCode op, ref object p1, object p2 = null)
        {
            object p3 = null, p4 = null;
            return parser.DoOperation(string.Empty, op, ref p1, ref p2, ref p3, ref p4);
        }

        void Init()
        {
            object devices = new List<DeviceObj> { new DeviceObj { sDeviceName = "G1367", sResourceName = "G1367_1", typeID = 1367, OrderNumber = 1, IsRCDevice = false, IChemDastaAccess = driver } };
            Do(OpCode.LI_INITIALIZATION, ref devices);
        }

        [Fact]
        public void InitializationConnectsTheModules()
        {
            Init();
            Assert.Contains(driver.Operations, o => o.EndsWith("ACQO_Initialize"));
        }

        [Fact]
        public void StatusIsReadFromTheModules()
        {
            Init();
            object value = "37.5";
            driver.Set(0, "actual.ndr[Temp]", "VARIANT", 0, ref value);
            object status = null;
            Do(OpCode.LI_GET_INSTRUMENT_STATUS, ref status);
            Assert.Contains("37.5", (string)status);
            object combined = null;
            Do(OpCode.LI_GET_COMBINEDINSTRUMENT_STATUS, ref combined);
            Assert.NotNull(combined);
        }

        [Fact]
        public void DirectControlReachesTheModule()
        {
            Init();
            object command = "<ControlList><UVLampOn /></ControlList>";
            Do(OpCode.LI_DIRECT_CONTROL, ref command);
            Assert.Contains(driver.Operations, o => o.EndsWith("ACQO_SendExtendedCommand"));
        }

        [Fact]
        public void AMethodDownloadedIsUploadedBack()
        {
            Init();
            object method = "<Method Flow=\"0.5\"/>";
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
            Do(OpCode.LI_SET_DATA_FILE_PATH, ref path);
            object none = null;
            Do(OpCode.LI_ABORT, ref none);
            Assert.Contains(driver.Operations, o => o.EndsWith("ACQO_SetDataFilePath"));
            Assert.Contains(driver.Operations, o => o.EndsWith("ACQO_AbortRun"));
        }

        [Fact]
        public void DriverStatesReachTheEngineAsEvents()
        {
            Init();
            var states = new List<CommonEnum.DeviceRunStates>();
            var arrived = new System.Threading.ManualResetEvent(false);
            parser.GetOutGoingEventObj().FireRunStateChanged += s => { lock (states) states.Add(s); arrived.Set(); };
            object running = 7;
            driver.Set(0, "actual.ndr[runstate]", "VARIANT", 0, ref running);
            Assert.True(arrived.WaitOne(10000));
            lock (states)
                Assert.Contains(CommonEnum.DeviceRunStates.DeviceRun, states);
        }
    }
}
