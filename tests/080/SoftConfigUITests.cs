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
        public readonly TextBox Box = new TextBox();
        public bool ReadOnlyMode;
        string loaded;

        public OnlineConfigPanel() { Controls.Add(Box); }

        public void SetConfigSettings(string s) { Box.Text = loaded = s; }
        public void GetConfigSettings(out string s) { s = Box.Text; }
        public bool ValidateConfigSettings() { return Box.Text.StartsWith("<"); }
        public void ShowHelp() { }
        public void SetReadOnlyMode(bool readOnly) { ReadOnlyMode = readOnly; }
        public bool IsDirty() { return Box.Text != loaded; }
    }

    [Collection("Registry")]
    public class SoftConfigUITests : IDisposable
    {
        // The home key path is read from a built part's constant (part 068).
        static readonly string Key = (string)typeof(Agilent.MassSpectrometry.Optimator.DataAccessManager.TallalorDataAccessManager).Assembly
            .GetType("Agilent.MassSpectrometry.Optimator.DataAccessManager.Globals").GetField("AGTOPT_AGILENT_MASSHUNTER").GetValue(null);
        const string UI = "Agilent.MassSpectrometry.LCMSAcquisition.PelviVo.SoftConfigUI";
        readonly string dir = TestUtil.TempDir();
        readonly AgtVoyEngLauncherClass launcher = new AgtVoyEngLauncherClass();

        /// <summary>An instrument of an RC pump, whose module type names this assembly's control for online configuration, and an MS.</summary>
        public SoftConfigUITests()
        {
            TestUtil.SetRegistry(Key, "CustomerHome", dir);
            TestUtil.SetRegistry(Key + @"\Workstation\Acq", "Home", dir);
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes><DeviceModuleType><Name>Pump</Name><ModuleType>" +
                "<Name>Pump</Name><Priority>1</Priority><isSampler>false</isSampler><NoInjectionSupported>false</NoInjectionSupported><Technique>LC</Technique>" +
                "<OnlineConfigUIObj>" + typeof(OnlineConfigPanel).FullName + "</OnlineConfigUIObj><OnlineConfigUIAsm>" + typeof(OnlineConfigPanel).Assembly.Location + "</OnlineConfigUIAsm>" +
                "</ModuleType></DeviceModuleType></DeviceModuleTypes></instrType></InstrTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes><DeviceType><Name>QTOF</Name><Technique>MS</Technique><Priority>10</Priority>" +
                "<isSampler>false</isSampler><NoInjectionSupported>false</NoInjectionSupported></DeviceType></DeviceTypes></AllSCICDeviceTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName><DisplayName>LC Pump</DisplayName><ConfigXML>&lt;p/&gt;</ConfigXML><isRCDevice>true</isRCDevice></VoyModule>" +
                "<VoyModule><DevID>QTOF_MS_1</DevID><DevName>QTOF</DevName><isRCDevice>false</isRCDevice></VoyModule></VoyModuleList></instrDevice>" +
                "<instrumentInfo><isVirtual>false</isVirtual></instrumentInfo></InstrConfig>");
        }

        public void Dispose()
        {
            launcher.ShutdownEngines(1);
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().FullName == UI).ToArray())
                f.Dispose();
        }

        static OnlineConfigPanel Panel(TabPage page) { return (OnlineConfigPanel)page.Controls[0].Controls[0]; }

        // The console creates the menu plug-in from the assembly file and class name of its menu configuration, asks its menu, then
        // opens it; a device's changed settings go to the acquisition engine on OK.
        [Fact]
        public void AsTheConsolesMenuPlugIn_ItLoadsEachDevicesControl_AndSendsTheChangedSettingsToTheEngine()
        {
            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Console.appconfig")).Root;
            XElement row = config.Elements("Menu").Single(m => (string)m.Element("MenuId") == "SoftConfigUI");
            Assert.Contains(config.Elements("SupportedMenu"), m => (string)m.Element("MenuId") == "SoftConfigUI" && (string)m.Element("ParentMenuId") == "Tool");
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (string)row.Element("AssemblyName"));
            var ui = (Form)Activator.CreateInstanceFrom(exe, (string)row.Element("ClassName")).Unwrap();
            IMenuInfo menu = ((IVoyMenuInfoProvider)ui).GetMenuInfo("SoftConfigUI", "Console");
            Assert.Equal("Device Configuration...", menu.DisplayName);
            Assert.ThrowsAny<Exception>(() => ((IVoyMenuInfoProvider)ui).GetMenuInfo("ColumnSetup", "Console"));

            object engine = null;
            launcher.GetEngine("AcqEng", ref engine);
            ui.Show();
            var tabs = (TabControl)TestUtil.Get(ui, "tabDevices");
            Assert.Equal(new[] { "LC Pump" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
            OnlineConfigPanel pump = Panel(tabs.TabPages[0]);
            Assert.Equal("<p/>", pump.Box.Text);
            Assert.False(pump.ReadOnlyMode);

            var dirty = (List<string>)TestUtil.Call(ui, "GetDirtyDevices");
            Assert.Empty(dirty);
            pump.Box.Text = "<p flow='1'/>";
            Assert.Equal(new[] { "Pump_1" }, (List<string>)TestUtil.Call(ui, "GetDirtyDevices"));

            TestUtil.Call(ui, "btnOk_Click", ui, EventArgs.Empty);
            var told = (Dictionary<string, string>)TestUtil.Get(engine, "configSettings");
            Assert.Equal("<p flow='1'/>", told["Pump_1"]);
            Assert.True(ui.IsDisposed || !ui.Visible);
        }

        // While a worklist runs, the dialog opens read-only: each control is told so, and OK sends nothing.
        [Fact]
        public void InvokeMenuAction_WhileARunIsOn_OpensTheDialogReadOnly()
        {
            object engine = null, wkls = null;
            launcher.GetEngine("AcqEng", ref engine);
            launcher.GetEngine("WklsEng", ref wkls);
            ((AgtVoyWklsEngLib.IAgtVoyWklsEng)wkls).RunWorklist(new object());
            var ui = (IVoyMenuInvoker)Activator.CreateInstanceFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PelviVo.exe"), UI).Unwrap();
            bool readOnly = false;
            EventHandler idle = null;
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
            try { ui.InvokeMenuAction("SoftConfigUI", "Console"); }
            finally { Application.Idle -= idle; ((AgtVoyWklsEngLib.IAgtVoyWklsEng)wkls).AbortExecution(); }
            Assert.True(readOnly);
            Assert.False(((Dictionary<string, string>)TestUtil.Get(engine, "configSettings")).ContainsKey("Pump_1"));
        }

        // Started on its own, the program shows the same dialog as its main window.
        [Fact]
        public void Main_ShowsTheDeviceConfigurationWindow()
        {
            string[] shown = null;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName == UI && f.Visible);
                if (form == null) return;
                Application.Idle -= idle;
                shown = ((TabControl)TestUtil.Get(form, "tabDevices")).TabPages.Cast<TabPage>().Select(p => form.Text + ": " + p.Text).ToArray();
                form.Close();
            };
            Application.Idle += idle;
            try { typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelviVo.SoftConfigUI).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelviVo.Program").GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null); }
            finally { Application.Idle -= idle; }
            Assert.Equal(new[] { "Device Configuration: LC Pump" }, shown);
        }
    }
}
