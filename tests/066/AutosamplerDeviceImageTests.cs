/*
 * Tests the autosampler dashboard plug-in and its provider below the WPF view. DeviceImage makes
 * plug-ins attached to a provider and builds status objects from a device name, a state and
 * name/value pairs. The provider routes SetDeviceStatus by device number to the matching plug-in,
 * which updates its plate, tray and volume properties, raises NotifyGUI and raises runtime
 * changes. Requests leave through the plug-in's provider notification event, and answers come back
 * through ReturnedRequestResponse as the data source of the plate assignment list. Handlers are
 * attached before EndConfiguration, and the shared image is disposed after each test.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Agilent.MassSpectrometry.LCMSAcquisition.TELBEZODevImg;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.Voyager.DashboardPluginSupport;
using INSTIFACETYPELIBLib;
using Tests.P119;
using Xunit;

namespace Tests.P066
{
    /// <summary>The autosampler's dashboard plug-in below its WPF view (made and fed as Tests.P119.DeviceImage says).</summary>
    [Collection("Registry")]
    public class AutosamplerDeviceImageTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own image,
        /// released in Dispose.
        /// </summary>
        readonly DeviceImage image = new DeviceImage();

        public void Dispose() { image.Dispose(); }

        [Fact]
        public void StatusShowsPlateTrayAndVolumeAndTheRunTime()
        {
            var provider = new TELBEZOPlugInProvider();
            // This plug-in answers to device number 1, the number the status calls below use.
            var plugin = image.Plugin<TELBEZODashboardPlugin>(provider, "CTCPAL_1");
            var runtimes = new List<RuntimeChangedEventArgs>();
            plugin.PluginRuntimeChangedEvent += (s, e) => runtimes.Add(e.RuntimeEventArgs);
            var shown = new List<string>();
            plugin.NotifyGUI += (s, e) => shown.Add(e.CommandName);
            // The event handlers are attached before EndConfiguration, so the first status update
            // is already seen by them.
            provider.EndConfiguration();

            provider.SetDeviceStatus(1, image.Status("CTCPAL_1", ACQ_ResourceState.ACQ_RESOURCE_STATE_RUNNING,
                "Plate", "P2", "Tray", "Tray1", "InjectionVolume", "5.0", "RunTime", "42"));
            // The volume is shown with µL appended, while plate and tray are shown as given.
            Assert.Equal(new[] { "P2", "Tray1", "5.0µL" }, new[] { plugin.TELBEZOPlate, plugin.TELBEZOTray, plugin.TELBEZOInjectionVolume });
            // One status update gives a single GUI update notice.
            Assert.Equal(new[] { "UpdateGUIControlsStatus" }, shown);
            provider.SetDeviceStatus(1, image.Status("CTCPAL_1", ACQ_ResourceState.ACQ_RESOURCE_STATE_IDLE, "RunTime", "60"));
            // For each status, running or idle, TimeToComplete and ElapsedTime both equal its
            // RunTime: 42, then 60.
            Assert.Equal(new[] { "42/42", "60/60" }, runtimes.ConvertAll(r => r.TimeToComplete + "/" + r.ElapsedTime));

            // A status for a device number the provider does not hold is dropped.
            provider.SetDeviceStatus(2, image.Status("CTCPAL_1", ACQ_ResourceState.ACQ_RESOURCE_STATE_IDLE));
        }

        // Two samplers of one provider: the idle one tells no run end, and the running one tells its own when its run ends.
        [Fact]
        public void EachSamplerTellsTheEndOfItsOwnRun()
        {
            var provider = new TELBEZOPlugInProvider();
            var second = image.Plugin<TELBEZODashboardPlugin>(provider, "CTCPAL_1");
            // Setting DeviceNumber to 2 and putting the plug-in in the provider's private _plugins
            // map under key 2 sends device 2's statuses to it.
            second.DeviceNumber = 2;
            ((System.Collections.IDictionary)TestUtil.Get(provider, "_plugins"))[2] = second;
            var first = image.Plugin<TELBEZODashboardPlugin>(provider, "CTCPAL_1");
            var told = new List<string>();
            first.PluginRuntimeChangedEvent += (s, e) => told.Add("1: " + e.RuntimeEventArgs.ElapsedTime);
            second.PluginRuntimeChangedEvent += (s, e) => told.Add("2: " + e.RuntimeEventArgs.ElapsedTime);
            provider.EndConfiguration();

            provider.SetDeviceStatus(1, image.Status("CTCPAL_1", ACQ_ResourceState.ACQ_RESOURCE_STATE_RUNNING, "RunTime", "42"));
            // Device 2 is idle with a run time of 0 and raises no runtime event.
            provider.SetDeviceStatus(2, image.Status("CTCPAL_1", ACQ_ResourceState.ACQ_RESOURCE_STATE_IDLE, "RunTime", "0"));
            provider.SetDeviceStatus(1, image.Status("CTCPAL_1", ACQ_ResourceState.ACQ_RESOURCE_STATE_IDLE, "RunTime", "60"));
            // Device 1 tells 42 while running and 60 when it goes idle, and nothing is told for
            // device 2.
            Assert.Equal(new[] { "1: 42", "1: 60" }, told);
        }

        [Fact]
        public void ResetInjectorAsksTheRunStateAndViewPlateAssignmentShowsTheAnsweredPlates()
        {
            var provider = new TELBEZOPlugInProvider();
            var plugin = image.Plugin<TELBEZODashboardPlugin>(provider, "CTCPAL_1");
            var requests = new List<string>();
            ((INotifyProvider)plugin).NotifyProvider_UnifiedRequestResponse += (s, e) => requests.Add(e.DeviceNumber + " " + e.XmlData);
            DataSource plates = null;
            // The plates data source reaches the test as the NotifyGUI command data.
            plugin.NotifyGUI += (s, e) => plates = (DataSource)e.CommandData;

            plugin.TurnOn();
            // Type.EmptyTypes picks the private parameterless overload.
            typeof(TELBEZODashboardPlugin).GetMethod("ProcessViewPlateAssignment", BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(plugin, null);
            // Each request is recorded as device number and request name: TurnOn asks for
            // RunState, then the private method asks for ViewPlateAssignment.
            Assert.Equal(new[] { "1 RunState", "1 ViewPlateAssignment" }, requests);

            // The device's answer: one row a plate (plate, stack, tray, type, rows, columns); rows of another length are left out.
            provider.ReturnedRequestResponse(1, "<ViewPlateAssignment><Row><c>1</c><c>Stack1</c><c>Tray1</c><c>96 well</c><c>8</c><c>12</c></Row>" +
                "<Row><c>2</c><c>Stack1</c></Row></ViewPlateAssignment>");
            try
            {
                // As the view does: the plates become the source of the window's list.
                new TELBEZOPlateAssignment(plates);
                // The constructor that takes the data source keeps it in the static mDataSource,
                // and a parameterless instance then lists it, giving only the six-column row.
                var row = Assert.Single(new TELBEZOPlateAssignment());
                Assert.Equal(new[] { "1", "Stack1", "Tray1", "96 well", "8", "12" }, new[] { row.PlateNumber, row.StackName, row.TrayName, row.PlateType, row.Rows, row.Columns });
            }
            finally
            {
                // mDataSource is static, so it is cleared here to keep these plates out of later
                // tests.
                TELBEZOPlateAssignment.mDataSource = null;
            }
        }
    }
}
