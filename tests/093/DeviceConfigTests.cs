/*
 * Hosts the chip cube driver's configuration control, and the shipped pump's, in the device
 * configuration view and its dialog. Module types come from the shipped catalogue beside the test
 * host, and modules are built from the driver's default settings with a display name set into
 * them. Each test initializes the view with a modules array and a matching types array, shows it
 * on a form, and inspects the tabs and panels it builds. Edits made in those panels come back
 * through GetUpdatedModules as new ConfigXML and ordinals.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.RapidControl.ChipCube;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen;
using Xunit;

namespace Tests.P093
{
    public class DeviceConfigTests
    {
        // A module type's entry of the shipped catalogue (the chip cube's is its driver's configuration control, part 035); the driver
        // is loaded beside the program, which here is the test host's folder.
        static IVoyModuleType ChipCube() { return Catalogued("ChipCube"); }

        /// <summary>
        /// Deserialises the catalogue, takes the first instrument type, and picks the single device
        /// module type with this name (throwing on none or several), then its first module type.
        /// </summary>
        static IVoyModuleType Catalogued(string name)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            var types = (InstrTypes)ConfigHelper.xmlToDevieObj(Path.Combine(folder, "Configuration", "System", "AllRCDeviceModuleTypes.xml"), true);
            RCModuleType type = types.instrType[0].DeviceModuleTypes.Single(t => t.Name == name).ModuleType[0];
            // The catalogue holds the configuration assembly path relative to the program folder;
            // joining it with the test host's folder makes it absolute.
            type.ConfigIFAsm = Path.Combine(folder, type.ConfigIFAsm);
            return type;
        }

        // A discovered chip cube: the settings its driver made, with the name the user gave it.
        static IVoyModule Module(string id, string display, int ordinal)
        {
            string xml;
            // The driver's own defaults, so the configuration control receives settings it can
            // parse; SetElementValue then adds or replaces DisplayName in them.
            new ConfigIF().GetDefaultConfigSettings(out xml);
            var settings = XElement.Parse(xml);
            settings.SetElementValue("DisplayName", display);
            return new VoyModule { DevID = id, DevName = "ChipCube", DisplayName = display, OrdinalNumber = ordinal, ConfigXML = settings.ToString(), isRCDevice = true };
        }

        /// <summary>
        /// Given out of ordinal order (2, 3, 1) so the first test can check that the tabs come back
        /// sorted as 1, 2, 3.
        /// </summary>
        static IVoyModule[] Modules() { return new[] { Module("ChipCube_2", "Middle cube", 2), Module("ChipCube_3", "Right cube", 3), Module("ChipCube_1", "Left cube", 1) }; }
        /// <summary>
        /// One type entry per module, in the same order as Modules.
        /// </summary>
        static IVoyModuleType[] Types() { return new[] { ChipCube(), ChipCube(), ChipCube() }; }

        static TabControl Tabs(Control config) { return (TabControl)TestUtil.Get(config, "tabDevice"); }
        /// <summary>
        /// The device's panel is the first child of the devicePanel held by the tab's first
        /// control.
        /// </summary>
        static ConfigUI Panel(TabPage page) { return (ConfigUI)((Control)TestUtil.Get(page.Controls[0], "devicePanel")).Controls[0]; }
        /// <summary>
        /// Reads the name from the settings XML, not the DisplayName property, since that is where
        /// edits made in the panel land.
        /// </summary>
        static string Name(IVoyModule module) { return (string)XElement.Parse(module.ConfigXML).Element("DisplayName"); }

        // Devices are grouped by name in the order they come, each group by ordinal number.
        [Fact]
        public void Initialize_LoadsEachDevicesConfigurationControlInOrder_AndReturnsTheEditedSettings()
        {
            using (var form = new Form())
            using (var config = new DeviceConfig())
            {
                form.Controls.Add(config);
                config.Initialize(Modules(), Types());
                form.Show();
                var tabs = Tabs(config);
                Assert.Equal(new[] { "Left cube", "Middle cube", "Right cube" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                // The second tab holds ordinal 2, the module named "Middle cube".
                var name = (TextBox)TestUtil.Get(Panel(tabs.TabPages[1]), "ultraTextEditorDeviceName");
                Assert.Equal("Middle cube", name.Text);
                Assert.True(config.IsValid);

                tabs.SelectedIndex = 1;
                name.Text = "Cube B";
                var updated = config.GetUpdatedModules();
                // Only the edited module's settings change; the module named "Left cube" keeps its
                // name.
                Assert.Equal("Cube B", Name(updated.Single(m => m.DevID == "ChipCube_2")));
                Assert.Equal("Left cube", Name(updated.Single(m => m.DevID == "ChipCube_1")));
            }
        }

        // The LC module of the shipped instrument configuration (062) beside a discovered chip cube: each type's configuration control.
        [Fact]
        public void Initialize_HostsTheShippedPumpBesideAChipCube_AndReturnsThePumpsEditedSettings()
        {
            // The first module in the shipped configuration whose isRCDevice element is true; the
            // bool cast throws if a module lacks that element.
            XElement shipped = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "instr", "default", "InstrConfig.xml"))
                .Descendants("VoyModule").First(m => (bool)m.Element("isRCDevice"));
            var pump = new VoyModule { DevID = (string)shipped.Element("DevID"), DevName = (string)shipped.Element("DevName"), DisplayName = (string)shipped.Element("DisplayName"),
                                       OrdinalNumber = 1, ConfigXML = (string)shipped.Element("ConfigXML"), isRCDevice = true };
            using (var form = new Form())
            using (var config = new DeviceConfig())
            {
                form.Controls.Add(config);
                // Pump and cube both carry ordinal 1 but have different names, so each forms its
                // own group, and the pump's group comes first as it comes first.
                config.Initialize(new[] { pump, Module("ChipCube_1", "Left cube", 1) }, new[] { Catalogued(pump.DevName), ChipCube() });
                config.Readonly = false;
                form.Show();
                var tabs = Tabs(config);
                Assert.Equal(new[] { pump.DisplayName, "Left cube" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                // The pump's panel shows its settings as a grid whose first column holds the key
                // ID and whose second holds the value.
                var grid = (DataGridView)((Control)TestUtil.Get(tabs.TabPages[0].Controls[0], "devicePanel")).Controls[0].Controls[0];
                grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Capabilities_NumberOfPumpChannelsSupported").Cells[1].Value = "4";
                Assert.True(config.IsValid);

                var settings = XElement.Parse(config.GetUpdatedModules().Single(m => m.DevID == pump.DevID).ConfigXML);
                // The edited cell comes back as the text of the Key element with that ID in the
                // pump's new ConfigXML.
                Assert.Equal("4", settings.Elements("Key").Single(k => (string)k.Attribute("ID") == "Capabilities_NumberOfPumpChannelsSupported").Value);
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
                // Tab 0 holds ordinal 1, the module named "Left cube".
                tabs.SelectedIndex = 0;
                var left = (DeviceConfigControl)tabs.TabPages[0].Controls[0];
                ((Button)TestUtil.Get(left, "btnRight")).PerformClick();
                // The moved device stays selected (the tab pages trade places too; Mono's tab collection does that swap its own way).
                Assert.Equal("Left cube", tabs.SelectedTab.Text);
                // ToDictionary would throw if two modules shared a DevID, so this also shows each
                // module comes back once.
                var ordinals = config.GetUpdatedModules().ToDictionary(m => m.DevID, m => m.OrdinalNumber);
                // Ordinals 1 and 2 have traded places between the two devices.
                Assert.Equal(2, ordinals["ChipCube_1"]);
                Assert.Equal(1, ordinals["ChipCube_2"]);
            }
        }

        [Fact]
        public void ShowDeviceConfiguration_ReturnsTheModulesOnOk_AndNothingOnCancel()
        {
            // A fresh dialog for each button; each iteration's dialog is disposed before the next
            // one is built.
            foreach (string button in new[] { "btnOk", "btnCancel" })
            using (var dialog = new DeviceConfigUI())
            {
                dialog.Initialize(Modules(), Types());
                // The click comes once the dialog is shown, ending the modal call below.
                dialog.Shown += (s, e) => ((Button)TestUtil.Get(dialog, button)).PerformClick();
                IVoyModule[] modules;
                bool ok = dialog.ShowDeviceConfiguration(out modules);
                Assert.Equal(button == "btnOk", ok);
                // Ok hands back all three modules; Cancel hands back none, counted as 0 whether
                // null or empty.
                Assert.Equal(button == "btnOk" ? 3 : 0, modules == null ? 0 : modules.Length);
            }
        }

        [Fact]
        public void DriverDataTheDriverKeeps_GoesToTheDataStore()
        {
            using (var form = new Form())
            using (var config = new DeviceConfig())
            {
                form.Controls.Add(config);
                config.Initialize(Modules(), Types());
                // No store is served to this process, so the store's own error comes back to the driver.
                var storage = (IDriverStorageService)Panel(Tabs(config).TabPages[0]).ServiceProvider.GetService(typeof(IDriverStorageService));
                var e = Assert.ThrowsAny<Exception>(() => storage.Store("ChipTypes", "<data/>", 1, DriverDataMode.Store, DriverDataScope.RequestMachineWide));
                // The failure comes from TormeZa, as its exception type or the stack trace shows.
                Assert.Contains("TormeZa", e.GetType().FullName + e.StackTrace);
            }
        }
    }
}
