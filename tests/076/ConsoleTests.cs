using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Microsoft.Win32;
using Xunit;
using H = Tests.P076.ConsoleHost;

namespace Tests.P076
{
    /// <summary>The console as a user starts it: its Main runs in a domain of its own (see ConsoleHost); the static
    /// methods below run in that domain, on the console's UI thread.</summary>
    [Collection("Registry")]
    public class ConsoleTests
    {
        static object Form(string name) { return H.Field<object>(H.Console, name); }
        static ToolStripItem Status(Form f, string name) { return H.Field<ToolStrip>(f, "statusToolStrip").Items[name]; }
        static void Menu(Form f, string id) { TestUtil.Call(H.Field<object>(f, "m_appMenuMgr"), "InvokeMenuAction", id, "Console"); }

        static void Shown() { H.OnUi(f => f.Text); }

        [Fact]
        public void OnlyOneConsoleRunsAtATime()
        {
            Type app = Type.GetType("Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio.MainProgram+SingletonApp, AgtMassHunterAcquisition");
            Func<bool> first = () => (bool)app.GetMethod("IsFirstInstance", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            var held = new ManualResetEvent(false);
            var done = new ManualResetEvent(false);
            var other = new Thread(() => { using (var m = new Mutex(true, "SingletonApp Mutex")) { held.Set(); done.WaitOne(); m.ReleaseMutex(); } });
            other.Start();
            held.WaitOne();
            Assert.False(first());
            done.Set();
            other.Join();
            Assert.True(first());
            ((Mutex)app.GetField("m_Mutex", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).ReleaseMutex();
        }

        static void Engines()
        {
            H.OnUi(f =>
            {
                var acq = (AgtVoyAcgEngLib.IAgtVoyAcqEng)H.Field<object>(f, "m_AcqEng");
                bool rc = false, pt = false;
                acq.LoadMethod((string)H.Arg, true, ref rc, ref pt);
                string method = Status(f, "lblMethodInfo").Text.EndsWith("Test.m") + "";
                ((TelriVio.ITallalorStudyEng)H.Field<object>(f, "m_studyEng")).Lock = true;
                return method + "|" + (H.Field<object>(f, "m_WklsEng") is AgtVoyWklsEngLib.IAgtVoyWklsEng) + "|" + H.Field<ToolStripComboBox>(f, "comboContext").Enabled;
            });
        }

        [Fact]
        public void StartGetsTheEnginesAndFollowsTheirNotifications()
        {
            string method = Path.Combine(TestUtil.TempDir(), "Test.m");
            Directory.CreateDirectory(method);
            using (var host = new H(""))
            {
                Assert.Equal("Data Acquisition", host.WaitFor(Shown));
                Assert.Equal("True|True|False", host.Call(Engines, method));
            }
        }

        static void PaneState()
        {
            H.OnUi(f =>
            {
                ITallalorVoyInitOptions o = TestPane.Options;
                var dock = H.Field<Infragistics.Win.UltraWinDock.UltraDockManager>(H.Field<object>(f, "m_layoutManager"), "m_UltraDockManager");
                return o.InstrumentMode + "|" + o.ApplicationId + "|" + o.IsReadOnly + "|" + dock.ControlPanes["MethodPane"].IsVisible + "|" +
                    ((ToolStripMenuItem)f.MainMenuStrip.Items["MethodPane"]).DropDownItems[0].Text;
            });
        }

        [Fact]
        public void ConfiguredPanesAreCreatedInitializedDockedAndGetTheirMenus()
        {
            using (var host = new H(H.Pane("MethodPane"), false, null, "Console", "/ReadOnly"))
            {
                host.WaitFor(Shown);
                Assert.Equal("Online|Console|True|True|Act", host.Call(PaneState));
            }
        }
        static void RunTool()
        {
            H.OnUi(f => { ((ToolStripMenuItem)f.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "External Tools")).DropDownItems[0].PerformClick(); return "clicked"; });
        }

        [Fact]
        public void CustomMenuFilesAddMenusThatRunTheirTools()
        {
            string tools = TestUtil.TempDir(), ran = Path.Combine(tools, "ran.txt");
            File.WriteAllText(Path.Combine(tools, "tool.sh"), "#!/bin/sh\necho \"$@\" > " + ran + "\n");
            using (var chmod = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chmod", "+x " + Path.Combine(tools, "tool.sh")) { UseShellExecute = false }))
                chmod.WaitForExit();
            using (var k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ConsoleTestTools"))
                k.SetValue("ToolDir", tools);
            using (var host = new H("", false, h => TestUtil.Write(h.Customer + "/Configuration/System/Console/CustomMenus/Tools.xml",
                "<CustomMenu><MainMenu>External Tools</MainMenu><MenuItem><ID>1</ID><DisplayName>Run it</DisplayName>" +
                @"<ProgramRegistryKey>HKEY_LOCAL_MACHINE\SOFTWARE\ConsoleTestTools\ToolDir</ProgramRegistryKey><ProgramPath>tool.sh</ProgramPath>" +
                "<ProgramParameters>a b</ProgramParameters><Asynchronous>true</Asynchronous><TimeOut>5000</TimeOut></MenuItem></CustomMenu>")))
            {
                host.WaitFor(Shown);
                host.Call(RunTool);
                for (int i = 0; i < 100 && !File.Exists(ran); i++) Thread.Sleep(100);
                Assert.Equal("a b", File.ReadAllText(ran).Trim());
            }
        }

        static void LockAndSave()
        {
            H.OnUi(f =>
            {
                Menu(f, "LockPane");
                Menu(f, "SaveLayout");
                TestUtil.Call(H.Field<object>(f, "m_settingsManager"), "SaveConsoleSettings");
                return "saved";
            });
        }

        [Fact]
        public void LayoutAndConsoleSettingsAreSavedPerContext()
        {
            using (var host = new H(H.Pane("MethodPane"), false, h => Directory.CreateDirectory(h.Customer + "/Contexts/Acquisition")))
            {
                host.WaitFor(Shown);
                host.Call(LockAndSave);
                var layout = System.Xml.Linq.XElement.Load(Path.Combine(host.Customer, "Contexts/Acquisition/Default.lyt"));
                Assert.Equal("MethodPane DockedRight false", string.Join(";", layout.Elements("Pane").Select(p => p.Attribute("Key").Value + " " + p.Attribute("Location").Value + " " + p.Attribute("Closed").Value)));
                var settings = System.Xml.Linq.XElement.Load(Path.Combine(host.Customer, "appstore/_default/Console/AppSettings.xml"));
                Func<string, string> value = key => settings.Elements("Setting").First(e => (string)e.Attribute("Key") == key).Element("Value").Value;
                Assert.Equal(new[] { "True", "Acquisition", "Acquisition:Default.lyt" }, new[] { value("LockPanes"), value("LastContext"), value("LastLayout") });
            }
        }

        static void SetReport() { TestPane.ReportXml = (string)H.Arg; }
        static void AskReport() { H.OnUi(f => f.BeginInvoke(new Action(() => Menu(f, "RTPReport"))) != null); }
        static void ChoosePdf()
        {
            string pdf = (string)H.Arg;
            // After the dialog has loaded its persisted choices: PDF output to the test's file, then OK.
            H.OnDialog("ReportOptionsUI", d => d.BeginInvoke(new Action(() =>
            {
                H.Field<RadioButton>(d, "rdoPdfFile").Checked = true;
                H.Field<TextBox>(d, "txtPdfFile").Text = pdf;
                H.Field<Button>(d, "btnOk").PerformClick();
            })));
        }

        [Fact]
        public void RealTimePlotReportIsMadeFromTheReportPanes()
        {
            string pdf = Path.Combine(TestUtil.TempDir(), "rtp.pdf");
            using (var host = new H(H.Pane("SpectrumPane")))
            {
                host.WaitFor(Shown);
                host.Call(SetReport, "<RTP><HeaderInfo><MethodName>m1.m</MethodName><DataFileName>d1.d</DataFileName><InstrumentName>LC-MS 7</InstrumentName></HeaderInfo>" +
                    "<RtpPane><PaneId>1</PaneId><PaneType>Spectrum</PaneType><Title>MS</Title><ImagePath>file:///p.png</ImagePath></RtpPane></RTP>");
                host.Call(AskReport);
                Assert.NotNull(host.WaitFor(ChoosePdf, pdf));
                for (int i = 0; i < 900 && !File.Exists(pdf); i++) Thread.Sleep(100);
                Thread.Sleep(500);
                Assert.Contains("(LC-MS 7  m1.m  d1.d)", File.ReadAllText(pdf));
            }
        }

        static void SignIn()
        {
            H.OnDialog("LoginDialog", d => d.BeginInvoke(new Action(() =>
            {
                H.Field<ComboBox>(d, "comboUserName").Text = "root";
                H.Field<TextBox>(d, "txtPassword").Text = "rootpw";
                H.Field<Button>(d, "btnOK").PerformClick();
            })));
        }
        static void Unlock() { H.OnDialog("LockDialog", d => H.Click(d, "btnUnlock")); }
        static void Lock() { H.OnUi(f => f.BeginInvoke(new Action(() => Menu(f, "LockSession"))) != null); }
        static void ComplianceMenus() { H.OnUi(f => string.Join(",", new[] { "LockSession", "AuditTrail" }.Select(m => ((ToolStripMenuItem)f.MainMenuStrip.Items["File"]).DropDownItems.Cast<ToolStripItem>().Concat(((ToolStripMenuItem)f.MainMenuStrip.Items["Tool"]).DropDownItems.Cast<ToolStripItem>()).First(i => i.Name == m).Available))); }
        static void Dialogs() { H.Result(string.Join(",", Application.OpenForms.Cast<Form>().Where(f => f.Visible).Select(f => f.GetType().Name))); }

        [Fact]
        public void WithComplianceOnTheConsoleOpensOnlyAfterSignInAndLocksTheSession()
        {
            using (var host = new H("", true, h =>
            {
                // The sign-in reads the role map at <Home>\configuration\system\default (checked by that name, loaded as a URL).
                TestUtil.WriteBoth(h.Install + @"\configuration\system\default\CommandRoleMap.xml", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../106_AgilentMSAcquisitionCompliance/config/CommandRoleMap.xml")));
                TestUtil.Write(h.Install + "/accounts", "root:rootpw\n");
                Environment.SetEnvironmentVariable("LOGON_ACCOUNTS_FILE", h.Install + "/accounts");
            }))
            {
                Assert.NotNull(host.WaitFor(SignIn));
                Assert.Equal("Data Acquisition", host.WaitFor(Shown));
                Assert.Equal("True,True", host.Call(ComplianceMenus));
                host.Call(Lock);
                Assert.NotNull(host.WaitFor(Unlock));
                Assert.NotNull(host.WaitFor(SignIn));
                Thread.Sleep(1000);
                Assert.Equal("AppConsoleForm", host.Call(Dialogs));
            }
        }

        static void LogbookAndAuditTrail()
        {
            H.OnUi(f =>
            {
                H.Field<ToolStripButton>(f, "tsbShowLogBook").PerformClick();
                Menu(f, "AuditTrail");
                return TestPane.Executed;
            });
        }

        [Fact]
        public void ToolsStartTheLogbookViewerAndTheMethodAuditTrail()
        {
            using (var host = new H(H.Pane("MethodPane")))
            {
                host.WaitFor(Shown);
                Assert.Equal("MethodPane.LaunchAuditTrail", host.Call(LogbookAndAuditTrail));
                string viewer = null;
                for (int i = 0; i < 100 && viewer == null; i++, Thread.Sleep(100))
                    viewer = Directory.GetDirectories("/proc").Where(d => File.Exists(d + "/cmdline")).FirstOrDefault(d => { try { return File.ReadAllText(d + "/cmdline").Contains("SystemLogbookViewer.exe"); } catch (IOException) { return false; } });
                Assert.NotNull(viewer);
                System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(viewer))).Kill();
            }
        }

        static void OpenDiskSettings() { H.OnUi(f => f.BeginInvoke(new Action(() => TestUtil.Call(H.Field<object>(f, "m_statusBarMgr"), "lblDiskInfo_DoubleClick", null, EventArgs.Empty))) != null); }
        static void ChooseDisk()
        {
            // After the dialog has loaded the current settings: drive "/", 1 GB, then OK.
            H.OnDialog("DiskSettings", d => d.BeginInvoke(new Action(() =>
            {
                H.Field<ComboBox>(d, "cbDrivesList").SelectedItem = "/";
                H.Field<NumericUpDown>(d, "numThreshold").Value = 1;
                H.Field<Button>(d, "btnOK").PerformClick();
            })));
        }
        static void DiskClosed() { H.Result(Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "DiskSettings") ? null : "closed"); }
        static void SaveDisk() { H.OnUi(f => { TestUtil.Call(H.Field<object>(f, "m_statusBarMgr"), "SaveDiskSettings"); return Status(f, "lblDiskInfo").Text; }); }

        [Fact]
        public void DiskSettingsChooseTheDriveTheStatusBarShows()
        {
            using (var host = new H(""))
            {
                host.WaitFor(Shown);
                host.Call(OpenDiskSettings);
                Assert.NotNull(host.WaitFor(ChooseDisk));
                Assert.NotNull(host.WaitFor(DiskClosed));
                Assert.Matches(@"^/ \d+\.\d\d GB free$", host.Call(SaveDisk));
                var disk = System.Xml.Linq.XElement.Load(Path.Combine(host.Customer, "appstore/_default/Console/DiskSettings.xml"));
                Assert.Equal("/ 1", string.Join(" ", disk.Descendants("Value").Select(v => v.Value)));
            }
        }
    }
}
