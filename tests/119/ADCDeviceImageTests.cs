using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Agilent.MassSpectrometry.LCMSAcquisition.ADCDevImg;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.SCICDeviceImageConfig;
using Agilent.RapidControl;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.Voyager.DashboardPluginSupport;
using AgtVoyAcgEngLib;
using INSTIFACETYPELIBLib;
using Xunit;

namespace Tests.P119
{
    /// <summary>
    /// The device plug-ins of the status dashboard (066, 112, 119) below their WPF views, fed by the engine stand-in. A
    /// plug-in's constructor first makes its WPF resource dictionary, which Mono cannot load (no PresentationFramework): a
    /// plug-in is made here as its constructor makes it less that step, and handed to its provider as the provider's
    /// SetConfigSettings does. The acquisition home (registry) holds the shipped device image configuration.
    /// </summary>
    public sealed class DeviceImage : IDisposable
    {
        readonly string home = TestUtil.TempDir();
        readonly AgtVoyAcqEngClass engine = new AgtVoyAcqEngClass();

        /// <summary>The device image configuration as the plug-ins name it in the acquisition home.</summary>
        public string ConfigFile { get { return Path.Combine(home + "/", @"Configuration\system\SCICDeviceImageConfig.xml"); } }

        public DeviceImage()
        {
            string acqKey = (string)typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals").GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null);
            TestUtil.SetRegistry(acqKey, "Home", home);
            TestUtil.WriteBoth(ConfigFile, File.ReadAllText(Shipped()));
        }

        public void Dispose() { Directory.Delete(home, true); }

        static string Shipped([CallerFilePath] string self = "")
        {
            return Path.Combine(Path.GetDirectoryName(self), "../../119_Agilent/config/Configuration/system/SCICDeviceImageConfig.xml");
        }

        /// <summary>A device's status as the engine reports it once told these actuals (ready, no error, with this run state).</summary>
        public string Status(string device, ACQ_ResourceState runState, params string[] namesAndValues)
        {
            var told = new List<string> { "RunState", ((int)runState).ToString() };
            told.AddRange(namesAndValues);
            Array names = told.Where((x, i) => i % 2 == 0).ToArray(), values = told.Where((x, i) => i % 2 == 1).ToArray();
            engine.SetDeviceResourceProperty(device, "status", ref names, ref values);
            string status = null;
            engine.GetDeviceStatus(device, ref status);
            return status;
        }

        /// <summary>The plug-in of a device, with its device ID and configuration section, as device number 1 of the provider.</summary>
        public T Plugin<T>(object provider, string device) where T : DashboardPluginBase
        {
            var plugin = (T)FormatterServices.GetUninitializedObject(typeof(T));
            typeof(DashboardPluginBase).GetConstructor(Type.EmptyTypes).Invoke(plugin, null);
            plugin.DeviceId = device;
            plugin.DeviceNumber = 1;
            plugin.DeviceImageConfigXMLParser = new DeviceImageConfigXMLParser(ConfigFile, device);
            ((IDictionary)TestUtil.Get(provider, "_plugins"))[1] = plugin;
            return plugin;
        }
    }

    [Collection("Registry")]
    public class ADCDeviceImageTests : IDisposable
    {
        readonly DeviceImage image = new DeviceImage();

        public void Dispose() { image.Dispose(); }

        [Fact]
        public void ProviderTakesDevicesOnlyWhileConfiguringAndStatusesOnlyAfter()
        {
            var provider = new ADCPlugInProvider();
            var early = Assert.Throws<RCControlException>(() => provider.SetConfigSettings(1, "<Config />"));
            Assert.Equal(RCControlException.RCActions.TerminateDevice, early.Action);
            Assert.IsType<InvalidOperationException>(early.InnerException);

            provider.BeginConfiguration();
            Assert.Throws<InvalidOperationException>(() => provider.SetDeviceStatus(1, "<Actual />"));
            Assert.IsType<InvalidOperationException>(Assert.Throws<RCControlException>(() => provider.UpdateConfigSettings(1, "<Config />")).InnerException);
            provider.EndConfiguration();
            Assert.IsType<InvalidOperationException>(Assert.Throws<RCControlException>(() => provider.SetConfigSettings(1, "<Config />")).InnerException);
            Assert.Empty(provider.GetPlugIns());
        }

        [Fact]
        public void StatusShowsTheStateAndReportsTheRunTimeUntilTheRunEnds()
        {
            var provider = new ADCPlugInProvider();
            var plugin = image.Plugin<ADCDashboardPlugin>(provider, "ADC_1");
            var runtimes = new List<RuntimeChangedEventArgs>();
            plugin.PluginRuntimeChangedEvent += (s, e) => runtimes.Add(e.RuntimeEventArgs);
            provider.EndConfiguration();

            provider.SetDeviceStatus(1, image.Status("ADC_1", ACQ_ResourceState.ACQ_RESOURCE_STATE_RUNNING, "RunTime", "2.5", "StopTime", "10"));
            Assert.Equal(EDeviceRunStates.Run, ((IRCStatusDashboardPlugIn)plugin).StatusBarInformation.DeviceStates.RunState);
            provider.SetDeviceStatus(1, image.Status("ADC_1", ACQ_ResourceState.ACQ_RESOURCE_STATE_RUNNING, "RunTime", "0"));
            provider.SetDeviceStatus(1, image.Status("ADC_1", ACQ_ResourceState.ACQ_RESOURCE_STATE_IDLE, "RunTime", "3"));
            provider.SetDeviceStatus(1, image.Status("ADC_1", ACQ_ResourceState.ACQ_RESOURCE_STATE_IDLE, "RunTime", "0"));

            // While running: total and elapsed from the RunTime actual (a total of 0.1 at 0), then one report as the run ends.
            Assert.Equal(new[] { "2.5/2.5", "0.1/0", "3/3" }, runtimes.ConvertAll(r => r.TimeToComplete + "/" + r.ElapsedTime));
            Assert.All(runtimes, r => Assert.Equal("ADC_1", r.DeviceName));
            Assert.Equal(EDeviceRunStates.Stop, ((IRCStatusDashboardPlugIn)plugin).StatusBarInformation.DeviceStates.RunState);
        }

        [Fact]
        public void OnAndStandbySendTheirControlActionToTheDevice()
        {
            var provider = new ADCPlugInProvider();
            var plugin = image.Plugin<ADCDashboardPlugin>(provider, "ADC_1");
            var sent = new List<string>();
            ((INotifyProvider)plugin).NotifyProvider_UnifiedDirectControl += (s, e) => sent.Add(e.DeviceNumber + " " + e.XmlData);

            plugin.TurnOn();
            plugin.StandBy();
            Assert.Equal(new[] { "1 <ControlXML><On /></ControlXML>", "1 <ControlXML><Standby /></ControlXML>" }, sent);
        }
    }
}
