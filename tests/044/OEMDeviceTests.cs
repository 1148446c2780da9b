/*
 * Tests the device catalogue reader and the driver that loads each device's plug-in assembly and
 * forwards method, sample and state calls to it. Device 7 names this test assembly as its driver
 * plug-in, so the driver reaches RecordingOEMDevice, whose static fields record every forwarded
 * call; device 8 names an absent assembly, and device 9 is left out of what Init counts. Each test
 * writes its own catalogue into a fresh temporary folder, resets the record and deletes the folder
 * on Dispose.
 */
using System;
using System.IO;
using System.Reflection;
using Agilent.MassSpectrometry.OEM;
using Xunit;

namespace Tests.OEM
{
    /// <summary>A device plug-in as the catalogue names it: records what the driver forwards.</summary>
    public class RecordingOEMDevice : IOEMDevice
    {
        public static int DeviceID;
        /// <summary>
        /// Static so the test can read calls made on whatever instance the driver creates; for the
        /// same reason it is cleared before each test.
        /// </summary>
        public static string Calls = "";
        public void InitializeInstrument(int deviceID) { DeviceID = deviceID; Calls += "init;"; }
        public bool DownloadMethod(string strMethod) { Calls += "method " + strMethod + ";"; return strMethod != "bad"; }
        public bool PrepareForSample(string strMethod, string strSamplePosition, string strBarcode) { Calls += "prepare " + strSamplePosition + " " + strBarcode + ";"; return true; }
        public bool RunSample(eOEMDeviceControl ctrl) { Calls += "run;"; return true; }
        public bool StopSampleRun(eOEMDeviceControl ctrl) { Calls += "stop;"; return true; }
        /// <summary>
        /// Always reports Disconnected; the tests check only the message it sets.
        /// </summary>
        public eOEMDeviceState GetInstrumentState(ref string strErrorMessage) { strErrorMessage = "ready"; Calls += "state;"; return eOEMDeviceState.Disconnected; }
    }

    public class OEMDeviceTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "oem_" + Guid.NewGuid().ToString("N"));
        readonly string catalogue;

        public OEMDeviceTests()
        {
            Directory.CreateDirectory(dir);
            // Device 7's deviceInfo names this file, and GetDeviceInfo returns its contents;
            // device 8's text names no file and comes back as it stands.
            File.WriteAllText(Path.Combine(dir, "source.xml"), "<msSource><name>Nebulizer</name></msSource>");
            catalogue = Path.Combine(dir, "OEMDevice.xml");
            File.WriteAllText(catalogue,
                "<OEMDeviceInfo><OEMDevices>" +
                Device(7, 1234, "QQQ", Assembly.GetExecutingAssembly().Location, "source.xml") +
                Device(8, 99, "TOF", "missing.dll", "inline info") +
                Device(9, -1, "QQQ", "adapter.dll", "") +
                "</OEMDevices></OEMDeviceInfo>");
            RecordingOEMDevice.Calls = "";
        }

        static string Device(int id, int ibutton, string ms, string plugIn, string info)
        {
            // Every device is an IonSource named "dev" plus its id with setpoint plug-in "sp" plus
            // its id; only id, ibutton, instrument type, driver plug-in and info vary.
            return "<OEMDevice><deviceId>" + id + "</deviceId><deviceType>IonSource</deviceType><ibutton>" + ibutton +
                   "</ibutton><name>dev" + id + "</name><compatibleInst><msType>" + ms + "</msType></compatibleInst>" +
                   "<setpointPlugIn>sp" + id + "</setpointPlugIn><driverPlugIn>" + plugIn + "</driverPlugIn><deviceInfo>" + info + "</deviceInfo></OEMDevice>";
        }

        public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

        [Fact]
        public void Init_LoadsTheCatalogueAndSkipsTestAdapters()
        {
            var info = new OEMDeviceInfo();
            Assert.True(info.Init(catalogue));
            Assert.Equal(2, info.DeviceCount());
            Assert.Equal(7, info.GetDeviceID(0));
            // Only devices 7 and 8 count, so position 2 is past the end and gives -1.
            Assert.Equal(-1, info.GetDeviceID(2));
            Assert.False(new OEMDeviceInfo().Init(Path.Combine(dir, "none.xml")));
        }

        [Fact]
        public void Queries_AnswerFromTheCatalogue()
        {
            var info = new OEMDeviceInfo();
            info.Init(catalogue);
            Assert.Equal(7, info.IButtonToDeviceID(1234));
            Assert.Equal(-1, info.IButtonToDeviceID(5));
            // msType is compared without regard to case, and device 8 is TOF only.
            Assert.True(info.IsCompatible(7, "qqq"));
            Assert.False(info.IsCompatible(8, "QQQ"));
            Assert.True(info.IsIonSource(8));
            Assert.Equal("<msSource><name>Nebulizer</name></msSource>", info.GetDeviceInfo(7));
            Assert.Equal("inline info", info.GetDeviceInfo(8));
            Assert.Equal("sp8", info.GetSetpointPlugInID(8));
            // An id absent from the catalogue gives an empty string, not null.
            Assert.Equal(string.Empty, info.GetDeviceDriverPlugInID(3));
        }

        [Fact]
        public void MethodAndSample_AreForwardedToTheLoadedPlugIn()
        {
            var driver = new OEMDeviceDriver();
            // Init loads device 7's plug-in and calls InitializeInstrument once with 7, before any
            // forwarded call.
            Assert.True(driver.Init(catalogue));
            Assert.True(driver.DownloadMethod(7, "m1"));
            // The driver returns the plug-in's own result, false for "bad".
            Assert.False(driver.DownloadMethod(7, "bad"));
            Assert.True(driver.PrepareForSample(7, "m1", "P1-A2", "BC42"));
            Assert.Equal(7, RecordingOEMDevice.DeviceID);
            Assert.Equal("init;method m1;method bad;prepare P1-A2 BC42;", RecordingOEMDevice.Calls);
        }

        [Fact]
        public void RunStopAndState_GoToThePlugIn_MissingPlugInIsDisconnectedAndLogged()
        {
            var driver = new OEMDeviceDriver();
            driver.Init(catalogue);
            string message = "";
            Assert.True(driver.RunSample(7, default(eOEMDeviceControl)));
            Assert.True(driver.StopSampleRun(7, default(eOEMDeviceControl)));
            driver.GetInstrumentState(7, ref message);
            Assert.Equal("ready", message);
            Assert.Equal("init;run;stop;state;", RecordingOEMDevice.Calls);

            message = "unchanged";
            // Device 8's assembly cannot load: calls return false or Disconnected, leave the
            // message untouched, and the failure goes to OEMDevice.log beside the catalogue.
            Assert.False(driver.RunSample(8, default(eOEMDeviceControl)));
            Assert.Equal(eOEMDeviceState.Disconnected, driver.GetInstrumentState(8, ref message));
            Assert.Equal("unchanged", message);
            Assert.Contains("Unknown errors in loadAssembly: ", File.ReadAllText(Path.Combine(dir, "OEMDevice.log")));
        }
    }
}
