/*
 * Exercises the device configuration dialog in three ways: loaded as a menu plug-in the way the
 * console does, opened while a worklist runs, and started through its own Main. The constructor
 * points the registry homes at a temp folder. Through TestUtil.WriteBoth it writes the shipped
 * module catalogue, a one-type MS catalogue, and an instrument with two chip cubes and an MS.
 * OnlineConfigPanel is a small configuration control that the read-only test puts into the
 * catalogue so it can see what the dialog tells it. The tests press OK by calling btnOk_Click
 * through reflection, then read the engine's private configSettings dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.RapidControl.UI.ConfigInterfaces;
using AgtVoyEngLauncherLib;
using Xunit;

namespace Tests.P080
{
    /// <summary>A device's online configuration control as its module type names it: a text box holding the settings XML.</summary>
    public class OnlineConfigPanel : UserControl, IRCUIConfigControl, IRCUIConfigModifyState
    {
        /// <summary>
        /// Public, so a test can change the settings text as a user would.
        /// </summary>
        public readonly TextBox Box = new TextBox();
        /// <summary>
        /// Holds the last value passed to SetReadOnlyMode, read back by the read-only test.
        /// </summary>
        public bool ReadOnlyMode;
        /// <summary>
        /// Text last given by SetConfigSettings. Before any call it is null while the box holds "",
        /// so IsDirty reports true.
        /// </summary>
        string loaded;

        public OnlineConfigPanel() { Controls.Add(Box); }

        public void SetConfigSettings(string s) { Box.Text = loaded = s; }
        public void GetConfigSettings(out string s) { s = Box.Text; }
        /// <summary>
        /// Settings count as valid only when the text starts with '&lt;'; an empty box fails.
        /// </summary>
        public bool ValidateConfigSettings() { return Box.Text.StartsWith("<"); }
        public void ShowHelp() { }
        public void SetReadOnlyMode(bool readOnly) { ReadOnlyMode = readOnly; }
        public bool IsDirty() { return Box.Text != loaded; }
    }

    /// <summary>
    /// Shares the Registry collection, so these tests never run alongside others that change the
    /// same keys.
    /// </summary>
    [Collection("Registry")]
    public class SoftConfigUITests : IDisposable
    {
        // The home key path is read from a built part's constant (part 068).
        static readonly string Key = (string)typeof(Agilent.MassSpectrometry.Optimator.DataAccessManager.TallalorDataAccessManager).Assembly
            .GetType("Agilent.MassSpectrometry.Optimator.DataAccessManager.Globals").GetField("AGTOPT_AGILENT_MASSHUNTER").GetValue(null);
        /// <summary>
        /// Full type name used to find open dialogs and to create the dialog from its program file.
        /// </summary>
        const string UI = "Agilent.MassSpectrometry.LCMSAcquisition.PelviVo.SoftConfigUI";
        readonly string dir = TestUtil.TempDir();
        readonly AgtVoyEngLauncherClass launcher = new AgtVoyEngLauncherClass();
        /// <summary>
        /// Read once from the build output; the read-only test writes a changed copy of it.
        /// </summary>
        static readonly string Catalogue = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../062_AgilentMassSpectrometryLCMSAcqui/config/Configuration/System/AllRCDeviceModuleTypes.xml"));

        /// <summary>An instrument of two chip cubes, whose module type the shipped catalogue gives part 035's online configuration control, and an MS.</summary>
        public SoftConfigUITests()
        {
            // Both CustomerHome and the Workstation\Acq Home under the same key point at the temp
            // folder.
            TestUtil.SetRegistry(Key, "CustomerHome", dir);
            TestUtil.SetRegistry(Key + @"\Workstation\Acq", "Home", dir);
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), Catalogue);
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes><DeviceType><Name>QTOF</Name><Technique>MS</Technique><Priority>10</Priority>" +
                "<isSampler>false</isSampler><NoInjectionSupported>false</NoInjectionSupported></DeviceType></DeviceTypes></AllSCICDeviceTypes>");
            // The two cubes come before the MS, which is not a rapid-control device.
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                Cube(1) + Cube(2) +
                "<VoyModule><DevID>QTOF_MS_1</DevID><DevName>QTOF</DevName><isRCDevice>false</isRCDevice></VoyModule></VoyModuleList></instrDevice>" +
                "<instrumentInfo><isVirtual>false</isVirtual></instrumentInfo></InstrConfig>");
        }

        public void Dispose()
        {
            // Shuts down the engines the launcher started for this test.
            launcher.ShutdownEngines(1);
            // ToArray takes a copy first, because disposing a form removes it from OpenForms while
            // it is being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().FullName == UI).ToArray())
                f.Dispose();
        }

        static string Cube(int n)
        {
            // n sets both the display name and the injection path volume, so cube 2 shows a volume
            // of "2". The settings are escaped so they stay text inside ConfigXML.
            return "<VoyModule><DevID>ChipCube_" + n + "</DevID><DevName>ChipCube</DevName><DisplayName>Chip Cube " + n + "</DisplayName><ConfigXML>" + System.Security.SecurityElement.Escape(
                "<ChipCubeConfig><DisplayName>Chip Cube " + n + "</DisplayName><ModuleType>G4240A</ModuleType><InjectionPathVolume>" + n + "</InjectionPathVolume></ChipCubeConfig>") + "</ConfigXML><isRCDevice>true</isRCDevice></VoyModule>";
        }

        /// <summary>
        /// Expects the control as the first child of the page's first child.
        /// </summary>
        static OnlineConfigPanel Panel(TabPage page) { return (OnlineConfigPanel)page.Controls[0].Controls[0]; }

        // The console creates the menu plug-in from the assembly file and class name of its menu configuration, asks its menu, then
        // opens it; each cube's tab holds part 035's control with the cube's settings (no chip type and no linked pump shown as 035 formats them); on OK a volume outside the control's limits
        // gets the code's message and the dialog stays, a changed one and a chosen chip type go to the acquisition engine, which keeps them in InstrConfig.xml.
        [Fact]
        public void AsTheConsolesMenuPlugIn_ItLoadsEachDevicesControl_AndSendsTheChangedSettingsToTheEngine()
        {
            // The console's configuration in the output folder gives the plug-in's assembly file
            // and class name.
            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Console.appconfig")).Root;
            XElement row = config.Elements("Menu").Single(m => (string)m.Element("MenuId") == "SoftConfigUI");
            Assert.Contains(config.Elements("SupportedMenu"), m => (string)m.Element("MenuId") == "SoftConfigUI" && (string)m.Element("ParentMenuId") == "Tool");
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (string)row.Element("AssemblyName"));
            // CreateInstanceFrom loads the assembly from its file and creates the named class;
            // Unwrap returns the object itself.
            var ui = (Form)Activator.CreateInstanceFrom(exe, (string)row.Element("ClassName")).Unwrap();
            IMenuInfo menu = ((IVoyMenuInfoProvider)ui).GetMenuInfo("SoftConfigUI", "Console");
            Assert.Equal("Device Configuration...", menu.DisplayName);
            // A menu id the plug-in does not offer throws.
            Assert.ThrowsAny<Exception>(() => ((IVoyMenuInfoProvider)ui).GetMenuInfo("ColumnSetup", "Console"));

            object engine = null;
            launcher.GetEngine("AcqEng", ref engine);
            ui.Show();
            var tabs = (TabControl)TestUtil.Get(ui, "tabDevices");
            Assert.Equal(new[] { "Chip Cube 1", "Chip Cube 2" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
            // Each cube's control is enabled once its settings are loaded.
            Assert.All(tabs.TabPages.Cast<TabPage>(), p => Assert.True(p.Controls[0].Controls[0].Enabled)); // each cube's settings loaded
            Control cube = tabs.TabPages[1].Controls[0].Controls[0];
            var volume = (TextBox)TestUtil.Get(cube, "tallalorNumericEditorInjectionPathVolume");
            Assert.Equal("2", volume.Text);
            var chip = (ComboBox)TestUtil.Get(cube, "ultraComboEditorChipIds");
            Assert.True(chip.Enabled); // the cube answers its state as a connected one
            // No chip is chosen yet, and both chip cube combos show "N/A.".
            Assert.Equal(new[] { "", "N/A.", "N/A." }, new[] { chip, (ComboBox)TestUtil.Get(cube, "ultraComboEditorAnalyticalChipCube"), (ComboBox)TestUtil.Get(cube, "ultraComboEditorTrappingChipCube") }.Select(c => c.Text));
            tabs.SelectedIndex = 1;
            // FindStringExact returns -1 when the entry is missing, which would clear the
            // selection instead.
            chip.SelectedIndex = chip.FindStringExact("CHIP-B - Analytical chip");

            // The engine's private field, read by reflection, holds the settings it was sent,
            // keyed by DevID.
            var told = (Dictionary<string, string>)TestUtil.Get(engine, "configSettings");
            var texts = new List<string>();
            // A WinForms timer ticks on the UI thread while the message box runs its modal loop.
            // It records the box's text and closes it; without it btnOk_Click would not return.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (box != null) { texts.Add((string)TestUtil.Get(box, "msgbox_text")); box.DialogResult = DialogResult.OK; }
                };
                timer.Start();
                // 20000 lies outside the volume control's limits.
                volume.Text = "20000";
                TestUtil.Call(ui, "btnOk_Click", ui, EventArgs.Empty);
                Assert.Equal(new[] { "Validation failed. Correct the settings of this device." }, texts);
                Assert.True(ui.Visible);
                // Nothing reached the engine for cube 2 after the failed validation.
                Assert.False(told.ContainsKey("ChipCube_2"));

                // The timer is still running in this block, so any further message box would be
                // closed too.
                volume.Text = "5";
                TestUtil.Call(ui, "btnOk_Click", ui, EventArgs.Empty);
            }
            // Cube 2's new volume and chosen chip both arrive. Cube 1's settings were also sent,
            // with its volume unchanged at 1.
            Assert.Contains("<InjectionPathVolume>5</InjectionPathVolume>", told["ChipCube_2"]);
            Assert.Matches("<ChipTypeID>CHIP-B</ChipTypeID>\\s*<ChipName>Analytical chip</ChipName>\\s*<TypeOfUse>2</TypeOfUse>", told["ChipCube_2"]);
            Assert.Contains("<InjectionPathVolume>1</InjectionPathVolume>", told["ChipCube_1"]);
            Assert.True(ui.IsDisposed || !ui.Visible);
            string saved; // the engine keeps them in the instrument configuration, which the dialog reads when it opens again
            // Reads cube 2's saved settings back from the instrument configuration file.
            new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml()).GetRCConfigXML("ChipCube_2", out saved);
            Assert.Equal(told["ChipCube_2"], saved);
        }

        // While a worklist runs, the dialog opens read-only: each control is told so (this panel stands for the cubes' control), and OK sends nothing.
        [Fact]
        public void InvokeMenuAction_WhileARunIsOn_OpensTheDialogReadOnly()
        {
            // Swaps the cubes' control class and assembly file in the catalogue for
            // OnlineConfigPanel and this test assembly.
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), Catalogue.Replace("Agilent.LCDrivers.RapidControl.ChipCube.SoftConfigUI", typeof(OnlineConfigPanel).FullName)
                .Replace("<OnlineConfigUIAsm>Agilent.LCDrivers.RapidControl.ChipCube.dll", "<OnlineConfigUIAsm>" + typeof(OnlineConfigPanel).Assembly.Location));
            // Starts the acquisition engine first, then the worklist engine, from the same
            // launcher.
            object engine = null, wkls = null;
            launcher.GetEngine("AcqEng", ref engine);
            launcher.GetEngine("WklsEng", ref wkls);
            ((AgtVoyWklsEngLib.IAgtVoyWklsEng)wkls).RunWorklist(new object());
            // Creates the dialog from the program file by its full type name.
            var ui = (IVoyMenuInvoker)Activator.CreateInstanceFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PelviVo.exe"), UI).Unwrap();
            bool readOnly = false;
            EventHandler idle = null;
            // Runs on the first idle while the dialog is visible and unhooks itself first, so it
            // acts once.
            idle = (s, e) =>
            {
                var form = (Form)ui;
                if (!form.Visible) return;
                Application.Idle -= idle;
                readOnly = Panel(((TabControl)TestUtil.Get(form, "tabDevices")).TabPages[0]).ReadOnlyMode;
                Panel(((TabControl)TestUtil.Get(form, "tabDevices")).TabPages[0]).Box.Text = "<changed/>";
                TestUtil.Call(form, "btnOk_Click", form, EventArgs.Empty);
            };
            Application.Idle += idle;
            // The idle handler does its work from inside this call. The finally unhooks it and
            // aborts the worklist even if the call throws.
            try { ui.InvokeMenuAction("SoftConfigUI", "Console"); }
            finally { Application.Idle -= idle; ((AgtVoyWklsEngLib.IAgtVoyWklsEng)wkls).AbortExecution(); }
            Assert.True(readOnly);
            // The panel's text was changed, yet no settings for ChipCube_1 reached the engine.
            Assert.False(((Dictionary<string, string>)TestUtil.Get(engine, "configSettings")).ContainsKey("ChipCube_1"));
        }

        // Started on its own, the program shows the same dialog as its main window.
        [Fact]
        public void Main_ShowsTheDeviceConfigurationWindow()
        {
            string[] shown = null;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                // Waits until the dialog created by Main is shown.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName == UI && f.Visible);
                if (form == null) return;
                Application.Idle -= idle;
                shown = ((TabControl)TestUtil.Get(form, "tabDevices")).TabPages.Cast<TabPage>().Select(p => form.Text + ": " + p.Text).ToArray();
                // Closing the main window ends Main's message loop, so the Invoke below returns.
                form.Close();
            };
            Application.Idle += idle;
            // Main is static and non-public and takes no parameters, so Invoke gets null for both
            // the target and the arguments.
            try { typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelviVo.SoftConfigUI).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelviVo.Program").GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null); }
            finally { Application.Idle -= idle; }
            // The window's title is "Device Configuration", followed by one tab per cube.
            Assert.Equal(new[] { "Device Configuration: Chip Cube 1", "Device Configuration: Chip Cube 2" }, shown);
        }
    }
}
