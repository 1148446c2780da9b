/*
 * Tests the dashboard plug-in base through a small derived pump plug-in. The Status helper builds
 * real status XML: it writes a one-device image configuration to a temporary file and loads it
 * into the device image parser. It then sets values for four location strings and asks the parser
 * for the status string. The tests feed that string to UpdateStatus and check the mapped states,
 * the events raised and the actual parsed out. The second class points two registry values at a
 * temporary customer home that holds an instrument configuration, so SetDeviceInformation can read
 * a device header from it. It joins the xUnit "Registry" collection, so it never runs in parallel
 * with other classes of that collection that change the same keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.SCICDeviceImageConfig;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.Voyager.DashboardPluginSupport;
using INSTIFACETYPELIBLib;
using Microsoft.Win32;
using Xunit;

namespace Tests.P082
{
    /// <summary>A device plug-in as the device parts derive it: reads its device's header, keeps its actuals.</summary>
    public class PumpPlugin : DashboardPluginBase
    {
        /// <summary>
        /// Filled by UpdateActual, one entry per call; the first test checks that a single status
        /// gives exactly one entry, holding the Flow text unchanged.
        /// </summary>
        public readonly List<string> Actuals = new List<string>();

        /// <summary>
        /// Public wrapper so tests can reach SetDeviceInformation from outside the class; an id
        /// absent from the instrument configuration makes it throw.
        /// </summary>
        public void Configure(string deviceId) { SetDeviceInformation(deviceId); }

        /// <summary>
        /// Called from the base's UpdateStatus, as the first test's check on Actuals shows; it
        /// pulls the Flow location string's value out of the same status XML.
        /// </summary>
        public override void UpdateActual(string statusXml) { Actuals.Add(ParseStatusXMLString("actual.ndr[Flow]", statusXml)); }
    }

    public class DashboardPluginBaseTests
    {
        /// <summary>A device status as the device image parser (079) builds it from location strings and values.</summary>
        internal static string Status(ACQ_ResourceState runState, int notReady, int error, string flow)
        {
            // The parser is constructed from a file, so the configuration goes to a temporary file
            // first. The file is deleted right after construction, and the later calls still work
            // on what the parser read.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<Config><DeviceList><Device><Name>Pump</Name><StatusXML><Item><LocationStrings>" +
                "<L>actual.ndr[RunState]</L><L>actual.ndr[NRdystate]</L><L>actual.ndr[ErrorState]</L><L>actual.ndr[Flow]</L>" +
                "</LocationStrings></Item></StatusXML></Device></DeviceList></Config>");
            var parser = new DeviceImageConfigXMLParser(file, "Pump");
            File.Delete(file);
            // Runs before any value is set, because the SetValueForLocString calls below fill the
            // location-string/value pairs this builds from the configuration's four location
            // strings.
            parser.BuildActualNValuePair();
            // The resource state is written as its integer value in text, and UpdateStatus maps
            // that number back to an EDeviceRunStates value.
            parser.SetValueForLocString("actual.ndr[RunState]", ((int)runState).ToString());
            parser.SetValueForLocString("actual.ndr[NRdystate]", notReady.ToString());
            parser.SetValueForLocString("actual.ndr[ErrorState]", error.ToString());
            parser.SetValueForLocString("actual.ndr[Flow]", flow);
            return parser.BuildStatusXMLString();
        }

        [Fact]
        public void UpdateStatusSetsTheStatesAndTellsTheDashboard()
        {
            var plugin = new PumpPlugin();
            // The test expects three of each event after three UpdateStatus calls, that is, one of
            // each per status.
            int changes = 0, allowedChanges = 0;
            ((IRCStatusDashboardPlugIn)plugin).StatusBarInformationChangedEvent += (s, e) => changes++;
            ((IRCStatusDashboardPlugInPowerControl)plugin).IsControlAllowedChangedEvent += (s, e) => allowedChanges++;

            // Running with both flags zero: expect Run, Ready, NoError and control allowed.
            plugin.UpdateStatus(Status(ACQ_ResourceState.ACQ_RESOURCE_STATE_RUNNING, 0, 0, "0.500"));
            // Read once and checked again after later updates, so the test relies on the same
            // DeviceStates object being updated in place.
            var states = ((IRCStatusDashboardPlugIn)plugin).StatusBarInformation.DeviceStates;
            Assert.Equal(EDeviceRunStates.Run, states.RunState);
            Assert.Equal(EDeviceReadyStates.Ready, states.ReadyState);
            Assert.Equal(EDeviceErrorStates.NoError, states.ErrorState);
            Assert.True(plugin.IsControlAllowed);
            Assert.Equal(new[] { "0.500" }, plugin.Actuals);

            // A communication error while in standby: disconnected, stopped, power control refused.
            plugin.UpdateStatus(Status(ACQ_ResourceState.ACQ_RESOURCE_STATE_STANDBY, 1, 1, "0.000"));
            // A not-ready flag of 1 gives NotReady, an error flag of 1 gives Error, and for this
            // status IsControlAllowed turns false.
            Assert.Equal(EDeviceRunStates.Stop, states.RunState);
            Assert.Equal(EDeviceReadyStates.NotReady, states.ReadyState);
            Assert.Equal(EDeviceErrorStates.Error, states.ErrorState);
            Assert.False(plugin.IsControlAllowed);
            // Both flags are zero here, yet ConnectionState still becomes Disconnected: it follows
            // the resource state alone.
            plugin.UpdateStatus(Status(ACQ_ResourceState.ACQ_RESOURCE_STATE_COMM_ERROR_WHILE_STANDBY, 0, 0, "0.000"));
            Assert.Equal(EDeviceConnectionStates.Disconnected, states.ConnectionState);
            Assert.Equal(3, changes);
            Assert.Equal(3, allowedChanges);
        }

        [Fact]
        public void ParseStatusFindsTheValueOfALocationString()
        {
            string status = Status(ACQ_ResourceState.ACQ_RESOURCE_STATE_IDLE, 0, 0, "1.250");
            var plugin = new PumpPlugin();
            Assert.Equal("1.250", plugin.ParseStatusXMLString("actual.ndr[Flow]", status));
            // A location string absent from the status gives an empty string, not null and not an
            // exception.
            Assert.Equal(string.Empty, plugin.ParseStatusXMLString("actual.ndr[Pressure]", status));
        }

        [Fact]
        public void DeviceCommandsAndRuntimesGoToTheProvider()
        {
            var plugin = new PumpPlugin();
            var commands = new List<string>();
            // Handlers are attached through the INotifyProvider interface, and each records the
            // device number and XML it receives, in order.
            INotifyProvider notify = plugin;
            notify.NotifyProvider_UnifiedDirectControl += (s, e) => commands.Add("direct " + e.DeviceNumber + " " + e.XmlData);
            notify.NotifyProvider_UnifiedRequestResponse += (s, e) => commands.Add("request " + e.DeviceNumber + " " + e.XmlData);
            RuntimeChangedEventArgs runtime = null;
            plugin.PluginRuntimeChangedEvent += (s, e) => runtime = e.RuntimeEventArgs;

            // Each On… method raises its matching event with the same device number and XML, so
            // the list shows the direct command before the request, as called.
            plugin.OnNotifyProvider_UnifiedDirectControl(2, "<ControlXML><Standby /></ControlXML>");
            plugin.OnNotifyProvider_UnifiedRequestResponse(2, "<Request />");
            var args = new RuntimeChangedEventArgs("Pump", RuntimeStateEnum.RuntimeStateRun, 1, 5, TimeToCompleteModeEnum.TimeToCompleteValueValid);
            plugin.OnPluginRuntimeChangedEvent(args);

            Assert.Equal(new[] { "direct 2 <ControlXML><Standby /></ControlXML>", "request 2 <Request />" }, commands);
            // Same rather than Equal: the runtime event must pass the caller's args object
            // through, not a copy.
            Assert.Same(args, runtime);
        }
    }

    /// <summary>The device header read from the instrument configuration (062) of the customer home.</summary>
    [Collection("Registry")]
    public class DeviceInformationTests : IDisposable
    {
        /// <summary>
        /// The Globals type is looked up by name through reflection, so the tests use exactly the
        /// registry key paths the device code reads.
        /// </summary>
        static string Const(string name) { return (string)typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals").GetField(name).GetValue(null); }
        static readonly string BaseKey = Const("MASSHUNTERBASEREGKEY"), AcqKey = Const("MASSHUNTER_WORKSTATION_ACQ");
        /// <summary>
        /// Registry values from before the constructor changed them; Dispose writes them back.
        /// </summary>
        readonly object oldCustomer, oldHome;
        readonly string home = TestUtil.TempDir();

        public DeviceInformationTests()
        {
            oldCustomer = TestUtil.SetRegistry(BaseKey, "CustomerHome", home + "/");
            oldHome = TestUtil.SetRegistry(AcqKey, "Home", home);
            // The two system type files hold only empty root elements; the header data comes from
            // InstrConfig.xml.
            TestUtil.Write(home + "/Configuration/System/AllRCDeviceModuleTypes.xml", "<InstrTypes />");
            TestUtil.Write(home + "/Configuration/System/AllSCICDeviceTypes.xml", "<AllSCICDeviceTypes />");
            // Module Pump_1 appears both in the module list (model, display name, serial,
            // firmware) and in the device configs (connection info); the header must combine
            // fields from both entries.
            TestUtil.Write(home + "/instr/default/InstrConfig.xml", "<InstrConfig><instrDevice><VoyModuleList><VoyModule><DevID>Pump_1</DevID>" +
                "<DevName>BINPUMP</DevName><DisplayName>Binary Pump</DisplayName><ModelNumber>G1312B</ModelNumber><SerialNumber>DE123</SerialNumber>" +
                "<FirmwareVersion>B.06.50</FirmwareVersion><OrdinalNumber>1</OrdinalNumber></VoyModule></VoyModuleList></instrDevice>" +
                "<instrumentInfo><DevConfigs><VoyInstrDevice><DevID>Pump_1</DevID><DevName>BINPUMP</DevName><Configured>true</Configured>" +
                "<ConnectionInfo>192.0.2.10</ConnectionInfo><OrdinalNumber>1</OrdinalNumber></VoyInstrDevice></DevConfigs><isVirtual>true</isVirtual>" +
                "</instrumentInfo></InstrConfig>");
        }

        public void Dispose()
        {
            // A value that existed before is restored; otherwise the test's value is deleted, and
            // DeleteValue with false does not throw if it is already gone.
            foreach (var v in new[] { Tuple.Create(BaseKey, "CustomerHome", oldCustomer), Tuple.Create(AcqKey, "Home", oldHome) })
                using (RegistryKey k = Registry.LocalMachine.CreateSubKey(v.Item1))
                    if (v.Item3 != null) k.SetValue(v.Item2, v.Item3); else k.DeleteValue(v.Item2, false);
            Directory.Delete(home, true);
        }

        [Fact]
        public void SetDeviceInformationFillsTheHeaderFromTheInstrumentConfiguration()
        {
            var plugin = new PumpPlugin();
            // The id is upper case while the configuration says Pump_1, so the lookup must match
            // ids regardless of case.
            plugin.Configure("PUMP_1");
            var module = ((IRCStatusDashboardPlugIn)plugin).DeviceHeaderInformation.ModuleDescription;
            Assert.Equal("G1312B", module.ModuleID);
            Assert.Equal("Binary Pump", module.ModuleDisplayName);
            Assert.Equal("B.06.50", module.FirmwareRevision);
            Assert.Equal("DE123", module.SerialNumber);
            Assert.Equal("192.0.2.10", module.ConnectionInfo.Address);
            // Assert.Throws requires exactly System.Exception, not a subclass, for an unknown
            // device id.
            Assert.Throws<Exception>(() => plugin.Configure("Oven_1"));
        }
    }
}
