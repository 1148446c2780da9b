/*
 * Drives the console in a driver process of its own and checks what a user would see. Each test
 * starts it through H with a pane list, an optional setup callback on the host's homes and Main
 * arguments. The test then sends the static methods below, which run in the console's domain and
 * answer one string, often several values joined by "|", ";" or ",". Commands that open a modal
 * dialog are queued with BeginInvoke so the callback can return; a later WaitFor answers the
 * dialog. TestPane's statics, shared in that domain, record the options and commands the panes
 * received.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Infragistics.Win.UltraWinDock;
using Xunit;
using H = Tests.P076.ConsoleHost;

namespace Tests.P076
{
    /// <summary>The console as a user starts it: its Main runs in a process of its own (see ConsoleHost); the static
    /// methods below run in that process, in the console's domain.</summary>
    [Collection("Registry")]
    public class ConsoleTests
    {
        static object Form(string name) { return H.Field<object>(H.Console, name); }
        /// <summary>
        /// Items are looked up by their Name key; the collection's string indexer gives null for an
        /// unknown name, so a wrong name fails here with a null reference on the caller's next
        /// member access.
        /// </summary>
        static ToolStripItem Status(Form f, string name) { return H.Field<ToolStrip>(f, "statusToolStrip").Items[name]; }
        /// <summary>
        /// Runs a command by its id through the menu manager's own dispatch, the path a menu click
        /// takes, without opening any menu.
        /// </summary>
        static void Menu(Form f, string id) { TestUtil.Call(H.Field<object>(f, "m_appMenuMgr"), "InvokeMenuAction", id, "Console"); }

        /// <summary>
        /// The form's caption is the answer; tests wait for "Data Acquisition" as the sign that the
        /// main window is up.
        /// </summary>
        static void Shown() { H.OnUi(f => f.Text); }

        /// <summary>In the console's domain: the text of the shown message box, which is then answered OK (null while none is shown).</summary>
        static void Notice()
        {
            // Matched by type name and Visible, so a box that has been answered and hidden is not
            // picked up again on the next poll.
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
            H.Result(box == null ? null : box.Invoke(new Func<object>(() =>
            {
                // The OK is queued rather than set here, so the text is read and this Invoke
                // returns before the box's modal loop ends.
                box.BeginInvoke(new Action(() => box.DialogResult = DialogResult.OK));
                return H.Field<string>(box, "msgbox_text");
            })));
        }

        [Fact]
        public void OnlyOneConsoleRunsAtATime()
        {
            // The empty pane list starts the console with no extra panes; only the second start
            // below matters.
            using (var host = new H(""))
            {
                Assert.Equal("Data Acquisition", host.WaitFor(Shown));
                // A second console started in the same process (Mono's named mutexes hold within a process): a notice, then the process ends.
                host.Start("Console");
                // The expected text comes from the console's own non-public resource property, so
                // the test follows the resource rather than a copy of its wording.
                string notice = (string)Type.GetType("Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio.Properties.Resources, AgtMassHunterAcquisition").GetProperty("IDS_STR_MUTEX", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                Assert.Equal(notice, host.WaitFor(Notice));
                // Polls for at most 100 × 100 ms, that is 10 s, for the driver process to end.
                for (int i = 0; i < 100 && !host.Ended; i++) Thread.Sleep(100);
                Assert.True(host.Ended);
            }
        }

        static void Engines()
        {
            H.OnUi(f =>
            {
                var acq = (AgtVoyAcgEngLib.IAgtVoyAcqEng)H.Field<object>(f, "m_AcqEng");
                bool rc = false, pt = false;
                // The method path comes from the test's argument; the two flags passed by
                // reference are not read afterwards.
                acq.LoadMethod((string)H.Arg, true, ref rc, ref pt);
                // Only the suffix is checked, so it does not matter whether the label shows the
                // full path; + "" turns the bool into "True" or "False".
                string method = Status(f, "lblMethodInfo").Text.EndsWith("Test.m") + "";
                ((TelriVio.ITallalorStudyEng)H.Field<object>(f, "m_studyEng")).Lock = true;
                // The engine's change event reaches the console through its message loop, after the call.
                Application.DoEvents();
                // Three fields: the method shows in the status bar, the worklist engine is
                // present, and the context box is enabled (expected disabled once the study is
                // locked).
                return method + "|" + (H.Field<object>(f, "m_WklsEng") is AgtVoyWklsEngLib.IAgtVoyWklsEng) + "|" + H.Field<ToolStripComboBox>(f, "comboContext").Enabled;
            });
        }

        [Fact]
        public void StartGetsTheEnginesAndFollowsTheirNotifications()
        {
            string method = Path.Combine(TestUtil.TempDir(), "Test.m");
            // The method is made as a directory named Test.m, and that directory's path is what
            // LoadMethod receives.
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
                // TestPane.Options holds the init options the configured pane was given by the
                // console.
                ITallalorVoyInitOptions o = TestPane.Options;
                var dock = Dock(f);
                // Expected "Online|Console|True|True|Act": mode, the application id from the first
                // Main argument, read-only from "/ReadOnly", the pane docked and visible, and the
                // pane's first menu entry.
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
            // The menu is found by its text because it comes from the custom menu file; its first
            // entry is the file's only MenuItem.
            H.OnUi(f => { ((ToolStripMenuItem)f.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "External Tools")).DropDownItems[0].PerformClick(); return "clicked"; });
        }

        [Fact]
        public void CustomMenuFilesAddMenusThatRunTheirTools()
        {
            string tools = TestUtil.TempDir(), ran = Path.Combine(tools, "ran.txt");
            // The script writes its arguments, space-joined by "$@", into ran.txt, so the file
            // shows what the console passed.
            File.WriteAllText(Path.Combine(tools, "tool.sh"), "#!/bin/sh\necho \"$@\" > " + ran + "\n");
            // The script must be executable before the console runs it; the test waits for chmod
            // to exit first.
            using (var chmod = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chmod", "+x " + Path.Combine(tools, "tool.sh")) { UseShellExecute = false }))
                chmod.WaitForExit();
            // The registry value ToolDir holds the tools directory; the menu's ProgramRegistryKey
            // names that value, so the program resolves to that directory plus tool.sh, called
            // with "a b".
            using (var host = new H("", false, h => { h.Values.Add(Tuple.Create(@"SOFTWARE\ConsoleTestTools", "ToolDir", (object)tools)); TestUtil.Write(h.Customer + "/Configuration/System/Console/CustomMenus/Tools.xml",
                "<CustomMenu><MainMenu>External Tools</MainMenu><MenuItem><ID>1</ID><DisplayName>Run it</DisplayName>" +
                @"<ProgramRegistryKey>HKEY_LOCAL_MACHINE\SOFTWARE\ConsoleTestTools\ToolDir</ProgramRegistryKey><ProgramPath>tool.sh</ProgramPath>" +
                "<ProgramParameters>a b</ProgramParameters><Asynchronous>true</Asynchronous><TimeOut>5000</TimeOut></MenuItem></CustomMenu>"); }))
            {
                host.WaitFor(Shown);
                host.Call(RunTool);
                // The tool runs asynchronously, so its output is polled for up to 10 s.
                for (int i = 0; i < 100 && !File.Exists(ran); i++) Thread.Sleep(100);
                Assert.Equal("a b", File.ReadAllText(ran).Trim());
            }
        }

        static void LockAndSave()
        {
            H.OnUi(f =>
            {
                // Panes are locked before saving, so the saved settings carry LockPanes as True.
                Menu(f, "LockPane");
                Menu(f, "SaveLayout");
                // Settings are saved directly through the settings manager, so the files exist
                // before the asserts read them.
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
                // The layout goes under the Acquisition context's folder, which the setup callback
                // created.
                var layout = System.Xml.Linq.XElement.Load(Path.Combine(host.Customer, "Contexts/Acquisition/Default.lyt"));
                // One entry per pane, "Key Location Closed"; only MethodPane, docked right and not
                // closed, is expected.
                Assert.Equal("MethodPane DockedRight false", string.Join(";", layout.Elements("Pane").Select(p => p.Attribute("Key").Value + " " + p.Attribute("Location").Value + " " + p.Attribute("Closed").Value)));
                var settings = System.Xml.Linq.XElement.Load(Path.Combine(host.Customer, "appstore/_default/Console/AppSettings.xml"));
                // First throws if a key is absent, so a missing setting fails the test rather than
                // comparing null.
                Func<string, string> value = key => settings.Elements("Setting").First(e => (string)e.Attribute("Key") == key).Element("Value").Value;
                // LastLayout joins context and file name with a colon, e.g.
                // "Acquisition:Default.lyt".
                Assert.Equal(new[] { "True", "Acquisition", "Acquisition:Default.lyt" }, new[] { value("LockPanes"), value("LastContext"), value("LastLayout") });
            }
        }

        [Fact]
        public void ASettingsFileCutShortIsWrittenAgainAtTheStart()
        {
            string file = null;
            // The file stops in the middle of a value, so it is not well-formed XML.
            using (var host = new H("", false, h => TestUtil.Write(file = h.Customer + "/appstore/_default/Console/AppSettings.xml",
                "<ApplicationSettings><Version>1.0</Version><Setting Key=\"LockPanes\"><Value>Tr")))
            {
                host.WaitFor(Shown);
                // XElement.Load throws on the cut file, so loading it now shows the console wrote
                // it again at start, keeping Version 1.0.
                Assert.Equal("1.0", (string)System.Xml.Linq.XElement.Load(file).Element("Version"));
            }
        }

        /// <summary>
        /// The XML is what the report panes hand out as their report content.
        /// </summary>
        static void SetReport() { TestPane.ReportXml = (string)H.Arg; }
        /// <summary>
        /// Queued because the report command opens a modal dialog; the comparison with null only
        /// gives the answer a non-null value ("True").
        /// </summary>
        static void AskReport() { H.OnUi(f => f.BeginInvoke(new Action(() => Menu(f, "RTPReport"))) != null); }
        static void ChoosePdf()
        {
            // Read before the dialog callback is queued, while "arg" still holds this call's
            // value.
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
                // The header fields are expected in the PDF as "(LC-MS 7  m1.m  d1.d)", separated
                // by two spaces.
                host.Call(SetReport, "<RTP><HeaderInfo><MethodName>m1.m</MethodName><DataFileName>d1.d</DataFileName><InstrumentName>LC-MS 7</InstrumentName></HeaderInfo>" +
                    "<RtpPane><PaneId>1</PaneId><PaneType>Spectrum</PaneType><Title>MS</Title><ImagePath>file:///p.png</ImagePath></RtpPane></RTP>");
                host.Call(AskReport);
                Assert.NotNull(host.WaitFor(ChoosePdf, pdf));
                // Waits up to 900 × 100 ms, 90 s, for the file to appear, then 500 ms more so its
                // writing can finish before it is read.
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
                // The name and password match the single "root:rootpw" line the test writes to the
                // accounts file.
                H.Field<Button>(d, "btnOK").PerformClick();
            })));
        }
        /// <summary>
        /// Answers the lock dialog through its Unlock button; a sign-in dialog follows.
        /// </summary>
        static void Unlock() { H.OnDialog("LockDialog", d => H.Click(d, "btnUnlock")); }
        /// <summary>
        /// Queued because locking shows a modal dialog.
        /// </summary>
        static void Lock() { H.OnUi(f => f.BeginInvoke(new Action(() => Menu(f, "LockSession"))) != null); }
        /// <summary>
        /// Each id is looked for among both the File and Tool drop-downs; First throws if one is
        /// absent, and Available gives each item's own setting rather than whether its menu is
        /// open.
        /// </summary>
        static void ComplianceMenus() { H.OnUi(f => string.Join(",", new[] { "LockSession", "AuditTrail" }.Select(m => ((ToolStripMenuItem)f.MainMenuStrip.Items["File"]).DropDownItems.Cast<ToolStripItem>().Concat(((ToolStripMenuItem)f.MainMenuStrip.Items["Tool"]).DropDownItems.Cast<ToolStripItem>()).First(i => i.Name == m).Available))); }
        /// <summary>
        /// Type names of all visible forms, comma-joined.
        /// </summary>
        static void Dialogs() { H.Result(string.Join(",", Application.OpenForms.Cast<Form>().Where(f => f.Visible).Select(f => f.GetType().Name))); }

        [Fact]
        public void WithComplianceOnTheConsoleOpensOnlyAfterSignInAndLocksTheSession()
        {
            using (var host = new H("", true, h =>
            {
                // The sign-in reads the role map at <Home>\configuration\system\default (checked by that name, loaded as a URL).
                TestUtil.WriteBoth(h.Install + @"\configuration\system\default\CommandRoleMap.xml", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../106_AgilentMSAcquisitionCompliance/config/CommandRoleMap.xml")));
                // One "user:password" line; LOGON_ACCOUNTS_FILE below points the console's
                // environment at it.
                TestUtil.Write(h.Install + "/accounts", "root:rootpw\n");
                h.Environment["LOGON_ACCOUNTS_FILE"] = h.Install + "/accounts";
            }))
            {
                // With this setup the sign-in dialog comes before the main window is shown.
                Assert.NotNull(host.WaitFor(SignIn));
                Assert.Equal("Data Acquisition", host.WaitFor(Shown));
                // Both compliance commands, lock session and audit trail, are expected to be
                // available.
                Assert.Equal("True,True", host.Call(ComplianceMenus));
                host.Call(Lock);
                Assert.NotNull(host.WaitFor(Unlock));
                // Unlocking asks for the sign-in again, which is answered the same way.
                Assert.NotNull(host.WaitFor(SignIn));
                // A second's wait lets the closed dialogs go away, so only the main form should be
                // listed.
                Thread.Sleep(1000);
                Assert.Equal("AppConsoleForm", host.Call(Dialogs));
            }
        }

        static void LogbookAndAuditTrail()
        {
            H.OnUi(f =>
            {
                // The logbook button starts a separate process; the audit trail command reaches
                // the method pane, which TestPane records as "MethodPane.LaunchAuditTrail".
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
                // Scans /proc for a command line naming the viewer, for up to 10 s; a process may
                // end between listing and reading, so IOException counts as no match.
                for (int i = 0; i < 100 && viewer == null; i++, Thread.Sleep(100))
                    viewer = Directory.GetDirectories("/proc").Where(d => File.Exists(d + "/cmdline")).FirstOrDefault(d => { try { return File.ReadAllText(d + "/cmdline").Contains("SystemLogbookViewer.exe"); } catch (IOException) { return false; } });
                Assert.NotNull(viewer);
                // The /proc directory name is the process id; the viewer is killed so it does not
                // outlive the test.
                System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(viewer))).Kill();
            }
        }

        /// <summary>
        /// Calls the status bar's double-click handler directly, queued because it shows the modal
        /// settings dialog.
        /// </summary>
        static void OpenDiskSettings() { H.OnUi(f => f.BeginInvoke(new Action(() => TestUtil.Call(H.Field<object>(f, "m_statusBarMgr"), "lblDiskInfo_DoubleClick", null, EventArgs.Empty))) != null); }
        static void ChooseDisk()
        {
            // After the dialog has loaded the current settings: drive "/", 1 GB, then OK.
            H.OnDialog("DiskSettings", d => d.BeginInvoke(new Action(() =>
            {
                H.Field<ComboBox>(d, "cbDrivesList").SelectedItem = "/";
                // NumericUpDown takes decimal, so this sets 1 GB as decimal 1.
                H.Field<NumericUpDown>(d, "numThreshold").Value = 1;
                H.Field<Button>(d, "btnOK").PerformClick();
            })));
        }
        /// <summary>The console has taken the dialog's threshold (once the dialog's modal loop has returned).</summary>
        static void Applied() { H.OnUi(f => Equals(H.Field<object>(H.Field<object>(f, "m_statusBarMgr"), "m_diskThreshold"), 1) ? "applied" : null); }
        /// <summary>
        /// The argument is a form type name; the answer stays null while any open form of that name
        /// remains.
        /// </summary>
        static void Closed() { H.OnUi(f => Application.OpenForms.Cast<Form>().Any(d => d.GetType().Name == (string)H.Arg) ? null : "closed"); }
        /// <summary>
        /// Saving first makes DiskSettings.xml exist for the test to read; the answer is the label
        /// text.
        /// </summary>
        static void SaveDisk() { H.OnUi(f => { TestUtil.Call(H.Field<object>(f, "m_statusBarMgr"), "SaveDiskSettings"); return Status(f, "lblDiskInfo").Text; }); }

        [Fact]
        public void DiskSettingsChooseTheDriveTheStatusBarShows()
        {
            using (var host = new H(""))
            {
                host.WaitFor(Shown);
                host.Call(OpenDiskSettings);
                Assert.NotNull(host.WaitFor(ChooseDisk));
                Assert.NotNull(host.WaitFor(Closed, "DiskSettings"));
                Assert.NotNull(host.WaitFor(Applied));
                // The label reads like "/ 12.34 GB free": drive, space, two decimals.
                Assert.Matches(@"^/ \d+\.\d\d GB free$", host.Call(SaveDisk));
                var disk = System.Xml.Linq.XElement.Load(Path.Combine(host.Customer, "appstore/_default/Console/DiskSettings.xml"));
                // All Value elements in document order, drive then threshold, are expected as "/"
                // and "1".
                Assert.Equal("/ 1", string.Join(" ", disk.Descendants("Value").Select(v => v.Value)));
            }
        }

        /// <summary>
        /// The dock manager is reached through two private fields, the form's layout manager and
        /// its dock manager.
        /// </summary>
        static UltraDockManager Dock(Form f) { return H.Field<UltraDockManager>(H.Field<object>(f, "m_layoutManager"), "m_UltraDockManager"); }

        /// <summary>In the console, once it has painted again: each pane's key, dock area and whether it shows, then the shown windows.</summary>
        static void Panes()
        {
            H.OnUi(f =>
            {
                // Refreshing first lets the visibility read below match what the window now shows
                // after the last change.
                f.Refresh();
                // Lists every pane of every dock area as "Key Location Visible", ";"-joined, then
                // "|" and the visible forms.
                return string.Join(";", Dock(f).DockAreas.SelectMany(a => a.Panes.All.OfType<DockableControlPane>().Select(p => p.Key + " " + a.DockedLocation + " " + p.IsVisible))) +
                    "|" + string.Join(",", Application.OpenForms.Cast<Form>().Where(d => d.Visible).Select(d => d.GetType().Name));
            });
        }

        /// <summary>In the console: opens View, then clicks the pane's entry (which ticks or unticks it).</summary>
        static void View()
        {
            H.OnUi(f =>
            {
                var view = (ToolStripMenuItem)f.MainMenuStrip.Items["View"];
                // The drop-down is opened as a user would, the entry clicked, then closed again.
                view.ShowDropDown();
                // Entries are found by Name, which is the pane id given as the argument.
                view.DropDownItems[(string)H.Arg].PerformClick();
                view.HideDropDown();
                return "clicked";
            });
        }

        /// <summary>The console's own panes (Spectrum, part 039; Instrument Parameters, 102) on a Q-TOF: the technique, its spectrum
        /// plots and its (empty) pane list in the homes.</summary>
        const string ShippedPanes = "<Pane><Id>SpectrumPane</Id><DisplayName>Spectrum</DisplayName><Assembly>AgtVoySpectrumPane.dll</Assembly>" +
            "<ClassName>Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane.SpectrumPaneControl</ClassName></Pane><Pane><Id>ActualsPane</Id>" +
            "<DisplayName>Instrument Parameters</DisplayName><Assembly>SelriTra.dll</Assembly><ClassName>Agilent.MassSpectrometry.LCMSAcquisition.SelriTra.ActualsPaneControl</ClassName></Pane>";

        static void QTof(H h)
        {
            // The spectrum configuration is copied from the shipped one, so the spectrum pane has
            // its plots for this technique.
            TestUtil.Write(h.Install + "/Config/QTOF/SpectrumConfig.xml", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../039_AgilentMassSpectrometryLCMSAcqui/config/Config/QTOF/SpectrumConfig.xml")));
            TestUtil.Write(h.Install + "/Configuration/System/QTOF/App_Panelist.xml", "<PaneList/>");
            // InstrumentInfo names QTOF as the configured device, which selects the QTOF folders
            // written above.
            TestUtil.WriteBoth(h.Customer + @"/Instr\default\InstrumentInfo.xml", "<Application_Keys><Key><Name>ConfiguredMSDevice</Name><Value>QTOF</Value></Key></Application_Keys>");
        }

        [Fact]
        public void EachPaneIsHiddenAndShownAgainFromTheViewMenu()
        {
            using (var host = new H(ShippedPanes, false, QTof))
            {
                host.WaitFor(Shown);
                // Both panes start docked right and shown, with only the main form visible.
                Assert.Equal("SpectrumPane DockedRight True;ActualsPane DockedRight True|AppConsoleForm", host.Call(Panes));
                host.Call(View, "SpectrumPane");
                Assert.Equal("SpectrumPane DockedRight False;ActualsPane DockedRight True|AppConsoleForm", host.Call(Panes));
                host.Call(View, "ActualsPane");
                Assert.Equal("SpectrumPane DockedRight False;ActualsPane DockedRight False|AppConsoleForm", host.Call(Panes));
                // Clicking each entry again shows both panes once more, so the two toggles leave
                // the same state as at the start.
                host.Call(View, "SpectrumPane");
                host.Call(View, "ActualsPane");
                Assert.Equal("SpectrumPane DockedRight True;ActualsPane DockedRight True|AppConsoleForm", host.Call(Panes));
            }
        }

        /// <summary>A QQQ configured: the console adds the shipped pane list of that technique to the core panes and shows them.</summary>
        [Fact]
        public void WithAQqqConfiguredTheConsoleShowsItsPanes()
        {
            using (var host = new H(H.Pane("MethodPane"), false, h =>
            {
                TestUtil.Write(h.Install + "/Configuration/System/QQQ/App_Panelist.xml", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    "../../076_AgilentMassSpectrometryLCMSAcqui/config/Configuration/System/QQQ/App_Panelist.xml")));
                // The configured device QQQ selects the QQQ pane list copied above.
                TestUtil.WriteBoth(h.Customer + @"/Instr\default\InstrumentInfo.xml", "<Application_Keys><Key><Name>ConfiguredMSDevice</Name><Value>QQQ</Value></Key></Application_Keys>");
            }))
                Assert.Equal("Console", host.WaitFor(MethodPaneShown));
        }

        /// <summary>
        /// Null until MethodPane exists and is visible, then the application id its options carry,
        /// which tells which mode the console started in.
        /// </summary>
        static void MethodPaneShown() { H.OnUi(f => Dock(f).ControlPanes.Exists("MethodPane") && Dock(f).ControlPanes["MethodPane"].IsVisible ? TestPane.Options.ApplicationId : null); }

        static void Executed() { H.OnUi(f => TestPane.Executed); }

        /// <summary>The offline method editor, as 020's View > Method starts it, shows the method pane with the method it names.</summary>
        [Fact]
        public void TheOfflineMethodEditorShowsTheMethodPaneWithTheMethodItNames()
        {
            // The first Main argument selects the offline method editor; "/Method=" names the
            // method to open.
            using (var host = new H(H.Pane("MethodPane"), false, null, "OfflineMethodEditor", "/Method=\"/data/M1.m\"", "/ReadOnly"))
            {
                Assert.Equal("OfflineMethodEditor", host.WaitFor(MethodPaneShown));
                // The pane received the load command with the path, its quotes removed.
                Assert.Equal("LoadAcquisitionMethod /data/M1.m", host.Call(Executed));
            }
        }

        static void WorklistPaneShown() { H.OnUi(f => Dock(f).ControlPanes.Exists("WorklistPane") && Dock(f).ControlPanes["WorklistPane"].IsVisible ? TestPane.Options.ApplicationId : null); }
        static void WorklistCommand() { H.OnUi(f => { Menu(f, "WorklistPane.Act"); return TestPane.Executed; }); }

        /// <summary>The worklist editor mode shows the worklist pane, and the pane's menu commands reach it.</summary>
        [Fact]
        public void TheWorklistEditorShowsTheWorklistPaneAndRunsItsCommands()
        {
            // The shipped contexts file is installed so the worklist editor's context can be
            // found; "WklstEditor" is the mode argument to Main.
            using (var host = new H(H.Pane("WorklistPane"), false, h => TestUtil.Write(h.Install + "/Configuration/System/Core/contexts.xml", File.ReadAllText(Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory, "../../022_AgilentMassSpectrometryLCMSAcqui/config/Configuration/System/Core/contexts.xml"))), "WklstEditor"))
            {
                Assert.Equal("WklstEditor", host.WaitFor(WorklistPaneShown));
                Assert.Equal("WorklistPane.Act", host.Call(WorklistCommand));
            }
        }

        /// <summary>In the console: the pane ("key side") moves to that side, as a user drags it there.</summary>
        static void Move()
        {
            // The argument is "Key Side", e.g. "MethodPane DockedLeft"; the side is compared with
            // the dock area's DockedLocation name.
            string[] arg = ((string)H.Arg).Split(' ');
            // First throws if no dock area lies on that side; the pane is moved to the area's
            // first position, index 0.
            H.OnUi(f => { Dock(f).ControlPanes[arg[0]].RepositionToGroup(Dock(f).DockAreas.First(a => a.DockedLocation.ToString() == arg[1]), 0); return "moved"; });
        }
        /// <summary>
        /// The save call's own return is used if non-null; otherwise "saved" makes the answer
        /// non-null.
        /// </summary>
        static void SaveSettings() { H.OnUi(f => TestUtil.Call(H.Field<object>(f, "m_settingsManager"), "SaveConsoleSettings") ?? "saved"); }
        // The argument is read before the callback is queued: the domain's "arg" is the next call's by the time it runs.
        static void Ask() { string id = (string)H.Arg; H.OnUi(f => f.BeginInvoke(new Action(() => Menu(f, id))) != null); }
        static void NameLayout()
        {
            // Taken before the dialog callback is queued, for the same reason as in Ask.
            string name = (string)H.Arg;
            H.OnDialog("Layout", d => d.BeginInvoke(new Action(() =>
            {
                // The name is typed, then the box is left (which completes the name), then the button clicked.
                H.Field<ComboBox>(d, "cbLayout").Text = name;
                // Validating the form runs the box's leave handling, which completes the typed
                // name before Save is clicked.
                d.ValidateChildren();
                H.Field<Button>(d, "btnSave").PerformClick();
            })));
        }

        // A layout that fails to load: the panes are put back as they were, the one the context does not support hidden.
        [Fact]
        public void ALayoutThatFailsToLoadPutsThePanesBack()
        {
            // Runs in the test process itself, on a bare form, without the console.
            using (var form = new Form())
            {
                var layout = new Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio.LayoutManager(form);
                var other = new UserControl();
                layout.AddPane(new Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio.LayoutInfo { PaneID = "WorklistPane", PaneControl = new UserControl(), PaneDockedLocation = DockedLocation.DockedLeft });
                layout.AddPane(new Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio.LayoutInfo { PaneID = "OtherPane", PaneControl = other, PaneDockedLocation = DockedLocation.DockedRight });
                form.Show();
                Assert.True(other.Visible);
                string file = Path.Combine(TestUtil.TempDir(), "Bad.lyt");
                // "Nowhere" is not a docked location, so reading this layout fails.
                File.WriteAllText(file, "<DockLayout xmlns:a1=\"http://schemas.microsoft.com/clr/nsassem/Infragistics.Win.UltraWinDock/Infragistics2.Win.UltraWinDock.v1.0\"><Pane Key=\"OtherPane\" Location=\"Nowhere\" /></DockLayout>");
                // LoadLayout reports the failure by returning false, and the assertion after it
                // checks OtherPane's control is no longer visible.
                Assert.False(layout.LoadLayout(file, new Tests.P110.Context()));
                Assert.False(other.Visible);
            }
        }

        [Fact]
        public void LayoutSavedUnderANewNameIsLoadedAgainByLoadLayoutAndAtTheNextStart()
        {
            using (var host = new H(H.Pane("MethodPane") + H.Pane("SpectrumPane"), false, h => Directory.CreateDirectory(h.Customer + "/Contexts/Acquisition")))
            {
                host.WaitFor(Shown);
                host.Call(Move, "MethodPane DockedLeft");
                host.Call(View, "SpectrumPane");
                string saved = host.Call(Panes);
                // The state saved as MyLayout: MethodPane moved left and SpectrumPane hidden.
                Assert.Equal("MethodPane DockedLeft True;SpectrumPane DockedRight False|AppConsoleForm", saved);
                host.Call(Ask, "SaveAsLayout");
                Assert.NotNull(host.WaitFor(NameLayout, "MyLayout"));
                Assert.NotNull(host.WaitFor(Closed, "Layout"));

                // Another layout becomes the current one, then File > Load Layout takes the first again.
                host.Call(Move, "MethodPane DockedRight");
                host.Call(View, "SpectrumPane");
                // A second layout, "Other", is saved so that it becomes the current one.
                host.Call(Ask, "SaveAsLayout");
                Assert.NotNull(host.WaitFor(NameLayout, "Other"));
                Assert.NotNull(host.WaitFor(Closed, "Layout"));
                // Confirms the state changed, so the load below has something to restore.
                Assert.NotEqual(saved, host.Call(Panes));
                host.Call(Ask, "LoadLayout");
                // The load dialog is given the file name with its ".lyt" extension.
                Assert.NotNull(host.WaitFor(NameLayout, "MyLayout.lyt"));
                // The layout loads once the dialog has closed, in the same UI callback.
                string loaded = null;
                // Polls up to 10 s until the panes match the saved state.
                for (int i = 0; i < 100 && (loaded = host.Call(Panes)) != saved; i++) Thread.Sleep(100);
                Assert.Equal(saved, loaded);

                // Settings are saved so the last layout is on disk for the restart.
                host.Call(SaveSettings);
                host.Restart();
                host.WaitFor(Shown);
                // After the restart the console opens with MyLayout's panes again.
                Assert.Equal(saved, host.Call(Panes));
            }
        }
    }
}
