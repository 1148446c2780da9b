using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.UI.MethodInterfaces;
using AgtVoyEngLauncherLib;
using Xunit;

namespace Tests.P120
{
    /// <summary>The console's init options for the method pane: online, Console mode.</summary>
    class InitOptions : ITallalorVoyInitOptions
    {
        public InstrumentMode InstrumentMode { get; set; } = InstrumentMode.Online;
        public string ApplicationId { get; set; } = "Console";
        public bool IsReadOnly { get; set; }
    }

    /// <summary>The console's context: every action allowed (no compliance, no security).</summary>
    class ContextInfo : ITallalorVoyContextInfo
    {
        public string Name { get { return "Default"; } }
        public string DisplayName { get { return Name; } }
        public string[] AllowedAction { get { return new string[0]; } }
        public string[] SupportedPanes { get { return new[] { "MethodPane" }; } }
        public object ComplianceObject { get; set; }
        public object SecurityObject { get; set; }
        public bool CanExecuteAction(string actionName, out string reason) { reason = null; return true; }
        public IContextActionInfo GetActionInfo(string actionID) { return null; }
        public bool IsAllowedAction(string actionId) { return true; }
        public bool IsAllowedPane(string paneId) { return true; }
    }

    /// <summary>A pump's method editor named by the test's device catalog: a control that keeps the settings it is handed.</summary>
    public class FakeMethodUI : UserControl, IRCUIMethodBase, IRCUIMethodModifyState
    {
        public string Config, Settings = "<Method><Flow>1</Flow></Method>";
        public bool Dirty, ReadOnly;
        public event Agilent.RapidControl.Types.DirtyEventHandler DirtyEvent;
        public bool IsDirty() { return Dirty; }
        public void SetReadOnlyMode(bool readOnly) { ReadOnly = readOnly; }
        public void Edit(string settings) { Settings = settings; Dirty = true; DirtyEvent?.Invoke(); }
        public void SetConfigSettings(string s) { Config = s; }
        public void SetMethodSettings(string s) { Settings = s; Dirty = false; }
        public void GetMethodSettings(out string s) { s = Settings; }
        public bool ValidateMethodSettings() { return true; }
        public void ShowHelp() { }
        public event Agilent.RapidControl.Types.LogEntryEventHandler LogEntry { add { } remove { } }
    }

    /// <summary>The pump driver's configuration and method process interfaces: its options, a method's settings, and the default ones.</summary>
    public class FakeDriver : IRCProcessIFMethod, IRCConfigIFBase, IRCConfigOptions
    {
        public void SetConfigSettings(string s) { }
        public void GetDefaultConfigSettings(out string s) { s = "<p/>"; }
        public void GetConfigOptions(out IRCConfigOptions o) { o = this; }
        public void GetDefaultMethodSettings(out string s) { s = "<Method><Flow>0.5</Flow></Method>"; }
        public void SetMethodSettings(string s) { }
        public string UniqueStorageName { get; set; }
        public bool HideExpectedTraceGraph { get; set; }
        public bool EnablePDA { get; set; }
        public bool EnableSEC { get; set; }
        public bool SampleIdentification { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareRevision { get; set; }
        public string ModuleID { get; set; }
        public bool WantPrePostSequencePhases { get { return false; } }
    }

    [Collection("Registry")]
    public class MethodPaneTests : IDisposable
    {
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        readonly string acqKey = (string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), baseKey = (string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null);
        readonly string install = TestUtil.TempDir(), customer = TestUtil.TempDir();
        readonly List<Form> forms = new List<Form>();

        public MethodPaneTests()
        {
            TestUtil.SetRegistry(acqKey, "Home", install);
            TestUtil.SetRegistry(acqKey, "ComplianceOn", 0);
            TestUtil.SetRegistry(baseKey, "CustomerHome", customer);
            TestUtil.SetRegistry(@"SOFTWARE\Agilent\MassHunter", "CustomerHome", customer);
            TestUtil.SetRegistry(@"Software\Agilent\MassHunter\", "CustomerHome", customer); // the spelling the system helper reads
            // An instrument with one pump, whose driver's method editor is the fake above.
            TestUtil.WriteBoth(Path.Combine(install, @"Configuration\System\AllRCDeviceModuleTypes.xml"), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes>" +
                "<DeviceModuleType><Name>Pump</Name><ModuleType><Name>Pump</Name><AutoConfigID>PUMP</AutoConfigID><Priority>2</Priority><isSampler>false</isSampler>" +
                "<Technique>LC</Technique><MethodUIAsm>" + typeof(FakeMethodUI).Assembly.Location + "</MethodUIAsm><MethodUIObj>" + typeof(FakeMethodUI).FullName +
                "</MethodUIObj>" + string.Concat(new[] { "ProcessIF", "ConfigUI" }.Select(k => "<" + k + "Asm>" + typeof(FakeDriver).Assembly.Location + "</" + k + "Asm>")) +
                "<ProcessIFObj>" + typeof(FakeDriver).FullName + "</ProcessIFObj><ConfigIFObj>" + typeof(FakeDriver).FullName + "</ConfigIFObj></ModuleType></DeviceModuleType></DeviceModuleTypes></instrType></InstrTypes>");
            TestUtil.WriteBoth(Path.Combine(customer, @"instr\default\InstrConfig.xml"), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName><ConfigXML>&lt;p/&gt;</ConfigXML></VoyModule></VoyModuleList></instrDevice>" +
                "<instrumentInfo><DevConfigs /><InstrName>Instrument 1</InstrName><InstrID>LCMS</InstrID></instrumentInfo><instrType>LC</instrType></InstrConfig>");
            // The default method a new method starts from (part 120 ships it; found above the test's bin).
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
                foreach (var part in d.GetDirectories("120_*"))
                    TestUtil.WriteBoth(Path.Combine(customer, @"methods\default.m", "info.xml"), File.ReadAllText(Path.Combine(part.FullName, "config/CustomerHome/methods/default.m/info.xml")));
            new AgtVoyEngLauncherClass().ShutdownEngines(1);
        }

        public void Dispose()
        {
            forms.ForEach(f => f.Dispose());
            new AgtVoyEngLauncherClass().ShutdownEngines(1);
        }

        Control Show()
        {
            var pane = (Control)Activator.CreateInstanceFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelmeNix.dll"),
                "Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.AcqMethodPane").Unwrap();
            var form = new Form();
            forms.Add(form);
            form.Controls.Add(pane);
            form.Show();
            ((ITallalorVoyConsolePane)pane).Init(new InitOptions());
            ((ITallalorVoyContext)pane).SetContext(new ContextInfo());
            Application.DoEvents();
            return pane;
        }

        [Fact]
        public void ANewMethodSavedUnderANameIsLoadedBackByTheConsolesCommand()
        {
            var pane = (ITallalorVoyConsolePane)Show();
            object result;
            string error;
            string method = Path.Combine(customer, "methods", "iso.m");
            Assert.True(pane.ExecuteCommand("NewAcquisitionMethod", null, out result, out error), error);
            Assert.True(pane.ExecuteCommand("SaveAcquisitionMethod", new object[] { method }, out result, out error), error);
            Assert.True(File.Exists(Path.Combine(method, "info.xml")), string.Join(",", Directory.GetFileSystemEntries(customer, "*", SearchOption.AllDirectories)));
            Assert.True(pane.ExecuteCommand("MethodPane.LoadMethod", new object[] { method }, out result, out error), error);
        }
    }
}
