/*
 * Tests the QQQ dashboard plug-in by pushing device status into it through the provider and
 * checking the plug-in's properties, events and outgoing control XML. The constructor builds the
 * plug-in on the provider, runs the rest of its setup through TestUtil.Call, and only then ends
 * configuration. The Status helper fixes every MS part value and varies only the run state,
 * instrument state and run time. The Registry collection stops these tests from running in
 * parallel with other tests in that collection.
 */
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.QQQDevImg;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.Voyager.DashboardPluginSupport;
using AGTQQQSHAREDTYPESLib;
using INSTIFACETYPELIBLib;
using Tests.P119;
using Xunit;

namespace Tests.P112
{
    /// <summary>The QQQ's dashboard plug-in below its WPF view (made and fed as Tests.P119.DeviceImage says).</summary>
    [Collection("Registry")]
    public class QQQDeviceImageTests : System.IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own image, provider and
        /// plug-in.
        /// </summary>
        readonly DeviceImage image = new DeviceImage();
        readonly QQQPlugInProvider provider = new QQQPlugInProvider();
        readonly QQQDashboardPlugin plugin;

        public QQQDeviceImageTests()
        {
            plugin = image.Plugin<QQQDashboardPlugin>(provider, "MSQQQ_1");
            // The rest of its constructor: the member values, with the device image configuration of the acquisition home.
            TestUtil.Call(plugin, "InitMemberValues");
            // EndConfiguration comes after the member values are set, so status only arrives at a
            // fully set-up plug-in.
            provider.EndConfiguration();
        }

        public void Dispose() { image.Dispose(); }

        string Status(ACQ_ResourceState runState, string instrumentState, string runTime)
        {
            // The fixed part values map as the first test asserts: IonSource "2" gives APPI,
            // IonPolarity "0" gives positive, Diverter "1" gives Waste, CDS "0" gives the LC
            // inlet, and CollisionGas "1" and APPILamp "1" give On.
            return image.Status("MSQQQ_1", runState, "IonSource", "2", "IonPolarity", "0", "Diverter", "1", "CDS", "0",
                "CollisionGas", "1", "InstrumentState", instrumentState, "APPILamp", "1", "RunTime", runTime);
        }

        [Fact]
        public void StatusShowsTheMSPartsAndTheRunAndTellsTheViewOnlyOfChanges()
        {
            var shown = new List<string>();
            plugin.NotifyGUI += (s, e) => shown.Add(e.CommandName);
            var runtimes = new List<RuntimeChangedEventArgs>();
            plugin.PluginRuntimeChangedEvent += (s, e) => runtimes.Add(e.RuntimeEventArgs);

            // Running with instrument state "3" gives ACQ_INSTR_OPERATING, a Running run state and
            // a Locked ready state.
            provider.SetDeviceStatus(1, Status(ACQ_ResourceState.ACQ_RESOURCE_STATE_RUNNING, "3", "1.5"));
            Assert.Equal(MSSourceType.MSSourceType_APPI, plugin.IonSource);
            Assert.True(plugin.IsAPPIInstalled);
            Assert.Equal(ControlState.On, plugin.APPIState);
            Assert.Equal(new object[] { MSPolarityFlags.MS_POLARITY_POSITIVE, DiverterValveState.Waste, CDSValveState.CDS_INLET_LC, ControlState.On, InstrumentState.ACQ_INSTR_OPERATING },
                new object[] { plugin.IonPolarity, plugin.LCStream, plugin.CalibrantState, plugin.CollisionGasState, plugin.InstState });
            var states = ((IRCStatusDashboardPlugIn)plugin).StatusBarInformation.DeviceStates;
            Assert.Equal(EDeviceRunStates.Running, states.RunState);
            Assert.Equal(EDeviceReadyStates.Locked, states.ReadyState);
            // Only these four properties raise NotifyGUI, even though the ion source and APPI
            // state were set by the same status.
            Assert.Equal(new[] { "IonPolarity", "LCStream", "CalibrantState", "CollisionGasState" }, shown);

            // The part values are unchanged, so no new NotifyGUI is raised and the count stays at
            // four. The new run time raises a second runtime event, and each event carries the run
            // time as both time to complete and elapsed time: "1.5" gives "1.5/1.5" and "2" gives
            // "2/2".
            provider.SetDeviceStatus(1, Status(ACQ_ResourceState.ACQ_RESOURCE_STATE_IDLE, "3", "2"));
            Assert.Equal(ACQ_ResourceState.ACQ_RESOURCE_STATE_IDLE, plugin.CurrentRunState);
            Assert.Equal(4, shown.Count);
            Assert.Equal(new[] { "1.5/1.5", "2/2" }, runtimes.ConvertAll(r => r.TimeToComplete + "/" + r.ElapsedTime));
        }

        [Fact]
        public void OnPutsAPoweredOffInstrumentInStandbyFirst()
        {
            var sent = new List<string>();
            ((INotifyProvider)plugin).NotifyProvider_UnifiedDirectControl += (s, e) => sent.Add(e.XmlData);

            // With instrument state "1", TurnOn first sends Standby and then On.
            provider.SetDeviceStatus(1, Status(ACQ_ResourceState.ACQ_RESOURCE_STATE_STANDBY, "1", "0"));
            plugin.TurnOn();
            Assert.Equal(new[] { "<ControlXML><Standby /></ControlXML>", "<ControlXML><On /></ControlXML>" }, sent);
            // With instrument state "2", TurnOn sends only On, which makes it the third and last
            // message.
            provider.SetDeviceStatus(1, Status(ACQ_ResourceState.ACQ_RESOURCE_STATE_STANDBY, "2", "0"));
            plugin.TurnOn();
            Assert.Equal("<ControlXML><On /></ControlXML>", sent[2]);
            Assert.Equal(3, sent.Count);
        }
    }
}
