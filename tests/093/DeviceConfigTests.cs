using System;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.DriverStorageInterfaces;
using Agilent.RapidControl.UI.ConfigInterfaces;
using Xunit;

namespace Tests.P093
{
    /// <summary>A driver's configuration control as the module type names it: a text box holding the settings XML.</summary>
    public class ConfigPanel : UserControl, IRCUIConfigControl, IRCUIConfigModifyState, IRCDriverDataEventsIF
    {
        public readonly TextBox Box = new TextBox();
        public bool ReadOnlyMode;
        string loaded;

        public ConfigPanel() { Controls.Add(Box); }

        public void SetConfigSettings(string s) { Box.Text = loaded = s; }
        public void GetConfigSettings(out string s) { s = Box.Text; }
        public bool ValidateConfigSettings() { return Box.Text.StartsWith("<"); }
        public void ShowHelp() { }
        public void SetReadOnlyMode(bool readOnly) { ReadOnlyMode = readOnly; }
        public bool IsDirty() { return Box.Text != loaded; }

        public event RequestDriverDataEventHandler RequestDriverData;
        public event StoreDriverDataEventHandler StoreDriverData;
        public event UnlockDriverDataEventHandler UnlockDriverData;

        /// <summary>Asks the host to keep the driver's data, as a driver does when its settings are applied.</summary>
        public void Keep(string text) { StoreDriverData("Pump", new Options(), new Data { DriverData = text }, 1); }

        class Data : IRCDriverData { public string DriverData { get; set; } }
        class Options : IRCDriverDataOptions { public int Scope { get { return 0; } } public EDriverDataMode Mode { get { return EDriverDataMode.DDM_READWRITE; } } }
    }

    public class DeviceConfigTests
    {
        static IVoyModule Module(string id, string name, string display, int ordinal)
        {
            return new VoyModule { DevID = id, DevName = name, DisplayName = display, OrdinalNumber = ordinal, ConfigXML = "<" + id + "/>", isRCDevice = true };
        }

        static IVoyModuleType Type(string name, int priority)
        {
            return new RCModuleType { Name = name, DisplayName = name, Priority = priority.ToString(), ConfigIFAsm = typeof(ConfigPanel).Assembly.Location, ConfigUIObj = typeof(ConfigPanel).FullName };
        }

        static IVoyModule[] Modules() { return new[] { Module("Pump_2", "Pump", "Right pump", 2), Module("ALS_1", "ALS", "Sampler", 1), Module("Pump_1", "Pump", "Left pump", 1) }; }
        static IVoyModuleType[] Types() { return new[] { Type("Pump", 2), Type("ALS", 1), Type("Pump", 2) }; }

        static TabControl Tabs(Control config) { return (TabControl)TestUtil.Get(config, "tabDevice"); }
        static ConfigPanel Panel(TabPage page) { return (ConfigPanel)((Control)TestUtil.Get(page.Controls[0], "devicePanel")).Controls[0]; }

        // Devices are grouped by name in the order they come, each group by ordinal number.
        [Fact]
        public void Initialize_LoadsEachDevicesPlugInInOrder_AndReturnsTheEditedSettings()
        {
            using (var form = new Form())
            using (var config = new DeviceConfig())
            {
                form.Controls.Add(config);
                config.Initialize(Modules(), Types());
                var tabs = Tabs(config);
                Assert.Equal(new[] { "Left pump", "Right pump", "Sampler" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                ConfigPanel right = Panel(tabs.TabPages[1]);
                Assert.Equal("<Pump_2/>", right.Box.Text);
                Assert.True(right.ReadOnlyMode);
                Assert.True(config.IsValid);

                right.Box.Text = "<Pump_2 flow='1'/>";
                var updated = config.GetUpdatedModules();
                Assert.Equal("<Pump_2 flow='1'/>", updated.Single(m => m.DevID == "Pump_2").ConfigXML);
                right.Box.Text = "bad";
                Assert.False(config.IsValid);
            }
        }

        [Fact]
        public void RightArrow_SwapsTheDeviceWithItsNeighbourAndTheirOrdinals()
        {
            using (var form = new Form())
            using (var config = new DeviceConfig())
            {
                form.Controls.Add(config);
                config.Initialize(Modules(), Types());
                form.Show();
                var tabs = Tabs(config);
                tabs.SelectedIndex = 0;
                var left = (DeviceConfigControl)tabs.TabPages[0].Controls[0];
                ((Button)TestUtil.Get(left, "btnRight")).PerformClick();
                // The moved device stays selected (the tab pages trade places too; Mono's tab collection does that swap its own way).
                Assert.Equal("Left pump", tabs.SelectedTab.Text);
                var ordinals = config.GetUpdatedModules().ToDictionary(m => m.DevID, m => m.OrdinalNumber);
                Assert.Equal(2, ordinals["Pump_1"]);
                Assert.Equal(1, ordinals["Pump_2"]);
            }
        }

        [Fact]
        public void ShowDeviceConfiguration_ReturnsTheModulesOnOk_AndNothingOnCancel()
        {
            foreach (string button in new[] { "btnOk", "btnCancel" })
            using (var dialog = new DeviceConfigUI())
            {
                dialog.Initialize(Modules(), Types());
                dialog.Shown += (s, e) => ((Button)TestUtil.Get(dialog, button)).PerformClick();
                IVoyModule[] modules;
                bool ok = dialog.ShowDeviceConfiguration(out modules);
                Assert.Equal(button == "btnOk", ok);
                Assert.Equal(button == "btnOk" ? 3 : 0, modules == null ? 0 : modules.Length);
            }
        }

        [Fact]
        public void DriverDataThePlugInKeeps_GoesToTheDataStore()
        {
            using (var form = new Form())
            using (var config = new DeviceConfig())
            {
                form.Controls.Add(config);
                config.Initialize(Modules(), Types());
                // No store is served to this process, so the store's own error comes back to the driver.
                var e = Assert.ThrowsAny<Exception>(() => Panel(Tabs(config).TabPages[0]).Keep("<data/>"));
                Assert.Contains("TormeZa", e.GetType().FullName + e.StackTrace);
            }
        }
    }
}
