/*
 * Tests for the processor that takes an LC device's traces into the signal buffer as monitor
 * points and into the run's data file as chromatogram signals. Each test builds a fresh processor
 * under a temporary home folder named in the registry and registers one device through IInit. It
 * then either waits for the buffer's OnSignalData event or drives a run: open an LCDataWriter,
 * call SetDataFilePath and IStartRun, wait for OnRunComplete, and close the writer before reading
 * its text file. The detector class implements every trace interface on one object, so a single
 * instance serves as the device's config, control and process interface.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Agilent.MassSpectrometry.LCMSAcquisition;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.SelleDor;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using SIGNALBUFFERSERVICELib;
using Xunit;

namespace Tests.P107
{
    /// <summary>Part 107: the trace collector takes an LC detector's traces into the signal buffer (monitor traces) and the run's data file (chromatograms).</summary>
    public class ModuleTracesProcTests : IDisposable
    {
        /// <summary>
        /// Registry key whose Home value the constructor sets, so the processor's configuration
        /// lives inside this test's temporary folder.
        /// </summary>
        const string AcqKey = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq";
        readonly string home = TestUtil.TempDir();
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own processor, created
        /// in the constructor and terminated in Dispose.
        /// </summary>
        readonly ModuleTracesProc proc;
        readonly Detector detector = new Detector();

        /// <summary>An LC detector's driver as the logical instrument hands it in: one monitor trace (and one chromatogram trace, one block of points a call).</summary>
        class Detector : IRCConfigIFBase, IRCConfigIFChromTrace, IRCControlChromTraces, IRCProcessIFChromTrace,
            IRCConfigIFMonitorTrace, IRCControlMonitorTrace,
            IRCChromTraceInfo, IRCMonitorTraceInfo, IRCChromTraceDataInfo, IRCMonitorTraceDataInfo, IRCChromTraceRunInfo
        {
            public void SetConfigSettings(string configSettings) { }
            public void GetDefaultConfigSettings(out string configSettings) { configSettings = "<Config/>"; }
            public void GetConfigOptions(out IRCConfigOptions configOptions) { configOptions = null; }
            /// <summary>
            /// The detector has exactly one chromatogram trace, and its info is the detector object
            /// itself.
            /// </summary>
            public int GetTotalNumberOfChromTraces() { return 1; }
            public void GetChromTraceInfo(int traceNumber, out IRCChromTraceInfo traceConfig) { traceConfig = this; }
            /// <summary>
            /// Every call returns the same three points, 0 to 1.0 min with signal values 1 to 3.
            /// </summary>
            public void GetChromTraceData(int traceNumber, out double[] timeData, out double[] signalData, out IRCChromTraceDataInfo traceDataInfo)
            {
                timeData = new[] { 0.0, 0.5, 1.0 };
                signalData = new[] { 1.0, 2.0, 3.0 };
                traceDataInfo = this;
            }
            public int GetTotalNumberOfMonitorTraces() { return 1; }
            public void GetMonitorTraceInfo(int traceNumber, out IRCMonitorTraceInfo traceConfig) { traceConfig = this; }
            /// <summary>
            /// The out parameters come in a different order here than in GetChromTraceData: the
            /// info comes first. The times 60 and 120 reach the buffer as 1 and 2, which matches
            /// seconds turned into minutes.
            /// </summary>
            public void GetMonitorTraceData(int traceNumber, out IRCMonitorTraceDataInfo traceDataInfo, out double[] timeData, out double[] signalData)
            {
                traceDataInfo = this;
                timeData = new[] { 60.0, 120.0 };
                signalData = new[] { 400.0, 410.0 };
            }
            public int StartIndex { get { return -1; } set { } }
            public void GetChromTraceRunInfo(int traceNumber, out IRCChromTraceRunInfo traceRunInfo) { traceRunInfo = this; }
            public string TraceName { get { return "DAD1 A"; } set { } }
            public string Unit { get { return "mAU"; } }
            public string DetectorName { get { return "DAD1"; } }
            public string YAxisTitle { get { return "mAU"; } set { } }
            /// <summary>
            /// Every scaled value in these tests is doubled by this multiplier: 400 becomes 800 in
            /// the buffer, and 40 becomes 80 in the data file.
            /// </summary>
            public double YAxisMult { get { return 2.0; } set { } }
            public bool EndOfData { get { return true; } set { } }
            public bool ContainsStart { get; set; }
            public bool ResetData { get; set; }
            public bool Acquire { get { return true; } }
            public double SampleFreq { get { return 2.0; } }
        }

        /// <summary>The detector with two chromatogram traces, the first of which the driver gives no info for; trace n reads 20 * n.</summary>
        class TwoTraceDetector : Detector, IRCConfigIFChromTrace, IRCControlChromTraces
        {
            /// <summary>
            /// TwoTraceDetector lists IRCConfigIFChromTrace and IRCControlChromTraces again, so
            /// these new members replace the base ones for calls made through those interfaces.
            /// Without that re-listing, calls through the interfaces would still reach the hidden
            /// Detector methods.
            /// </summary>
            public new int GetTotalNumberOfChromTraces() { return 2; }
            /// <summary>
            /// Trace numbers start at 1. Trace 1 gets null info, and trace 2 gets this object.
            /// </summary>
            public new void GetChromTraceInfo(int traceNumber, out IRCChromTraceInfo traceConfig) { traceConfig = traceNumber == 1 ? null : this; }
            public new void GetChromTraceData(int traceNumber, out double[] timeData, out double[] signalData, out IRCChromTraceDataInfo traceDataInfo)
            {
                timeData = new[] { 0.0, 0.5 };
                // Trace 2 yields 40 and 40, which makes each trace's output tell which trace was
                // read.
                signalData = new[] { 20.0 * traceNumber, 20.0 * traceNumber };
                traceDataInfo = this;
            }
        }

        public ModuleTracesProcTests()
        {
            // The registry value and the DataSignalReOrder.xml copy are both in place before the
            // processor is constructed. The XML file is copied from a path relative to the test
            // binaries into Configuration/system/LI under the home folder.
            TestUtil.SetRegistry(AcqKey, "Home", home);
            TestUtil.Write(Path.Combine(home, "Configuration", "system", "LI", "DataSignalReOrder.xml"),
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../107_AgilentMassSpectrometryLCMSAcqui/config/Configuration/system/LI/DataSignalReOrder.xml")));
            proc = new ModuleTracesProc();
        }

        public void Dispose()
        {
            // The processor is stopped before the home folder it works under is deleted.
            proc.Terminate();
            Directory.Delete(home, true);
        }

        [Fact]
        public void ARunsChromatogramIsWrittenToTheDataFile()
        {
            // The shipped pump stand-in, its method setting a flow of 2 mL/min, 40 %B and a stop time of 0.05 min (3 s).
            var control = new Agilent.LCDrivers.RapidControl.Pump.ControlIF();
            // The method text comes from the pump's own defaults. Each Replace must match its
            // fragment exactly, or it silently changes nothing and the assertions fail. A stop
            // time of 0.05 min is 3 s, which gives three one-second points.
            string method;
            new Agilent.LCDrivers.RapidControl.Pump.ProcessIF().GetDefaultMethodSettings(out method);
            method = method.Replace(">NoLimit<", ">Set<").Replace("\"StopTime_Time\" Type=\"Double\">0<", "\"StopTime_Time\" Type=\"Double\">0.05<")
                .Replace("\"Flow\" Type=\"Double\">1<", "\"Flow\" Type=\"Double\">2<").Replace("\"PumpChannel2_Percentage\" Type=\"Double\">0<", "\"PumpChannel2_Percentage\" Type=\"Double\">40<");
            control.DownloadSettings(method, null);
            var device = new DeviceObj { sDeviceName = "Pump", sResourceName = "Pump_1", IsRCDevice = true, ConfigIF = new Agilent.LCDrivers.RapidControl.Pump.ConfigIF(),
                ControlIF = control, ProcessIF = new Agilent.LCDrivers.RapidControl.Pump.ProcessIF(), OrderNumber = 1 };
            // IInit reports success for the pump device.
            Assert.True(proc.IInit(new List<DeviceObj> { device }));
            var rawStates = new List<CommonEnum.RawDataStates>();
            var notAcquiring = new ManualResetEvent(false);
            // The run's end is told to the raw data's listeners after OnRunComplete.
            proc.GetOutgointEventHandler().FireRawDataEvent += s => { rawStates.Add(s); if (s == CommonEnum.RawDataStates.eRawDataNotAcquiring) notAcquiring.Set(); };
            var done = new ManualResetEvent(false);
            proc.OnRunComplete += (s, e) => done.Set();

            string dataFile = Path.Combine(home, "run1.d");
            var writer = new LCDataWriter();
            writer.Open(dataFile);
            proc.SetDataFilePath(dataFile);
            // IStartRun only hands the writer to the processor. The pump's own StartRun is what
            // begins the run, and the run ends at its stop time.
            proc.IStartRun(writer);
            control.StartRun();
            // The test waits up to 20 s for OnRunComplete and fails if it does not arrive.
            bool ok = done.WaitOne(20000); Assert.True(ok);
            proc.IStopRun();
            // The writer is closed before its file is read.
            writer.Close();

            string[] lines = File.ReadAllLines(Path.Combine(dataFile, LCDataWriter.FileName));
            Assert.StartsWith("DEVICE\tPump", lines[0]);
            // Chromatogram traces are stored as signals: name, description, start and step in minutes (1 s apart), unit, values (one a second of the run).
            string[] flow = lines[1].Split('\t'), b = lines[2].Split('\t');
            // Fields 1 and 4 are skipped here: field 4 is the step, checked numerically below, and
            // field 1 is not asserted.
            Assert.Equal(new[] { "SIGNAL", "Flow", "0", "mL/min", "2 2 2" }, new[] { flow[0], flow[2], flow[3], flow[5], flow[6] });
            // One second is 1/60 min. The step is parsed with the invariant culture and compared
            // to 9 decimal places.
            Assert.Equal(1.0 / 60, double.Parse(flow[4], System.Globalization.CultureInfo.InvariantCulture), 9);
            Assert.Equal(new[] { "SIGNAL", "%B", "%", "40 40 40" }, new[] { b[0], b[2], b[5], b[6] });
            Assert.Equal("END", lines[3]);
            // The first raw data state the listeners get is pending.
            Assert.Equal(CommonEnum.RawDataStates.eRawDataPending, rawStates.First());
            // The not-acquiring state may come after OnRunComplete, so it gets its own wait.
            Assert.True(notAcquiring.WaitOne(20000));
        }

        [Fact]
        public void MonitorTracesArePolledIntoTheSignalBuffer()
        {
            var device = new DeviceObj { sDeviceName = "DAD", sResourceName = "G1315_1", IsRCDevice = true, ConfigIF = detector, ControlIF = detector, ProcessIF = detector, OrderNumber = 1 };
            proc.IInit(new List<DeviceObj> { device });
            var buffer = (SignalBuffer)proc.GetSignalBufferObj();
            var arrived = new ManualResetEvent(false);
            buffer.OnSignalData += (d, s) => arrived.Set();
            // No run is started here: monitor traces reach the buffer after IInit alone.
            Assert.True(arrived.WaitOne(10000));
            double[] x, y;
            buffer.GetSignalXYData(0, (short)(0 * 100 + 0 * 10 + 0), out x, out y);
            // The driver's times of 60 and 120 s become 1 and 2 min, and its values of 400 and 410
            // become 800 and 820 after the multiplier of 2.
            Assert.Equal(new[] { 1.0, 2.0 }, x.Take(2));
            Assert.Equal(new[] { 800.0, 820.0 }, y.Take(2));
            // The buffer names the device by its sDeviceName, not by its resource name.
            Assert.Equal("DAD", buffer.GetDeviceName(0));
        }

        [Fact]
        public void OnlineTestingRunsOnSyntheticTraces()
        {
            var device = new DeviceObj { sDeviceName = "DAD", sResourceName = "G1315_1", IsRCDevice = true, ConfigIF = detector, ControlIF = detector, ProcessIF = detector, OrderNumber = 1 };
            proc.IInit(new List<DeviceObj> { device });
            // Online testing is switched on, and the control interfaces are replaced by a test
            // trace control, so the run ends without any device StartRun.
            proc.SetOnlineTesting();
            proc.SetControlIFs(new object[] { new IRCTestControlTrace() });
            var done = new ManualResetEvent(false);
            proc.OnRunComplete += (s, e) => done.Set();
            string dataFile = Path.Combine(home, "test.d");
            var writer = new LCDataWriter();
            writer.Open(dataFile);
            proc.SetDataFilePath(dataFile);
            proc.IStartRun(writer);
            Assert.True(done.WaitOne(20000));
            writer.Close();
            // The test device's first block: ten points 5 s apart, (10 * i) % 100, scaled by the trace's multiplier.
            string[] signal = File.ReadAllLines(Path.Combine(dataFile, LCDataWriter.FileName))[1].Split('\t');
            // Each value is 10 * i * 2; the last point, i = 9, gives 180.
            Assert.Equal("0 20 40 60 80 100 120 140 160 180", signal[6]);
        }

        [Fact]
        public void AChromatogramAfterATraceWithoutInfoIsReadFromItsOwnTrace()
        {
            var dad = new TwoTraceDetector();
            proc.IInit(new List<DeviceObj> { new DeviceObj { sDeviceName = "DAD", sResourceName = "G1315_1", IsRCDevice = true, ConfigIF = dad, ControlIF = dad, ProcessIF = dad, OrderNumber = 1 } });
            var done = new ManualResetEvent(false);
            proc.OnRunComplete += (s, e) => done.Set();
            string dataFile = Path.Combine(home, "two.d");
            var writer = new LCDataWriter();
            writer.Open(dataFile);
            proc.SetDataFilePath(dataFile);
            proc.IStartRun(writer);
            Assert.True(done.WaitOne(20000));
            writer.Close();
            // The second trace's values (40), scaled by its multiplier of 2.
            Assert.Equal(new[] { "80 80" }, File.ReadAllLines(Path.Combine(dataFile, LCDataWriter.FileName)).Where(l => l.StartsWith("SIGNAL")).Select(l => l.Split('\t')[6]));
        }

        [Fact]
        public void AStartWithoutADataFileIsRefused()
        {
            // An empty device list is accepted, and SetDataFilePath is never called before the
            // start.
            proc.IInit(new List<DeviceObj>());
            var ended = new ManualResetEvent(false);
            proc.OnRunComplete += (s, e) => ended.Set();
            // IStartRun throws because no data file path was set.
            Assert.ThrowsAny<Exception>(() => proc.IStartRun(new LCDataWriter()));
            // The refused run is not polled, so it never ends.
            Assert.False(ended.WaitOne(3000));
        }
    }
}
