/*
 * Drives the sample run pane the way the console does. Each test writes an instrument
 * configuration and a context file under a temp customer home, then builds, initializes and shows
 * the pane on a form. It then works the pane through its private controls, which it reaches by
 * reflection. The constructor points the registry's home values at that folder, copies the column
 * schema and contents template there, takes the worklist engine from the launcher and moves the
 * current directory; Dispose undoes the directory change, disposes the forms and aborts the
 * engine. Answering pumps the message loop while a timer answers dialogs, and Run and RunToItsEnd
 * build on it to enter a sample, click Run and follow the engine.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.Communication;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.DriverStorageInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using AgtVoyEngLauncherLib;
using AgtVoyWklsEngLib;
using Xunit;

namespace Tests.P074
{
    /// <summary>The console's init options as its pane manager hands them to a pane.</summary>
    class InitOptions : ITallalorVoyInitOptions
    {
        /// <summary>
        /// Plain auto-properties the pane reads back; the tests always set Online mode and the
        /// "Console" application id, leaving IsReadOnly at false.
        /// </summary>
        public InstrumentMode InstrumentMode { get; set; }
        public string ApplicationId { get; set; }
        public bool IsReadOnly { get; set; }
    }

    /// <summary>The process interface of the test catalog's RC sampler (and, for the device columns, its configuration
    /// interface, which offers no sample columns): any vial of plate P1 is valid.</summary>
    public class Sampler : IRCProcessIFAutosampler, IRCProcessIFControl, IRCDriverDataEventsIF
    {
        public event RequestDriverDataEventHandler RequestDriverData;
        public event StoreDriverDataEventHandler StoreDriverData;
        public event UnlockDriverDataEventHandler UnlockDriverData;
        /// <summary>
        /// Settings and status are accepted and dropped, so whatever the engine sends, only the two
        /// validations below decide the sampler's answers.
        /// </summary>
        public void SetConfigSettings(string configSettings) { }
        public void SetDeviceStatus(string deviceStatusXml) { }
        /// <summary>
        /// The device id is ignored: "P1-A1" passes with an empty error, while "Z9" gets "no such
        /// vial: Z9" and false.
        /// </summary>
        public bool ValidateVial(string deviceId, string vial, out string errorString)
        {
            errorString = vial.StartsWith("P1-") ? string.Empty : "no such vial: " + vial;
            // The result is derived from the error text, so the bool and the message can never
            // disagree.
            return errorString.Length == 0;
        }
        /// <summary>
        /// Every volume and vial passes here, so only the vial check can make a sample position
        /// invalid.
        /// </summary>
        public bool ValidateInjectionVolume(string deviceId, double volume, string vial, out string errorString)
        {
            errorString = string.Empty;
            return true;
        }
    }

    [Collection("Registry")]
    public partial class SampleRunPaneTests : IDisposable
    {
        /// <summary>
        /// The internal Globals type of the PelriBex assembly, reached by reflection; the
        /// constructor reads the acquisition registry key from it.
        /// </summary>
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        /// <summary>
        /// Public and private instance members both, so Field and the method lookups reach private
        /// controls such as txtSampleName or the private ValidateSamplePosition.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// home ends in "/" so the tests build paths under it by plain concatenation; cwd keeps the
        /// starting directory for Dispose.
        /// </summary>
        readonly string home = TestUtil.TempDir() + "/", cwd = Environment.CurrentDirectory;
        /// <summary>
        /// Every form Pane shows, disposed in Dispose; Answering also counts them as already seen,
        /// so the pane's own form is never taken for a dialog.
        /// </summary>
        readonly List<Form> forms = new List<Form>();
        /// <summary>
        /// The worklist engine the pane sends samples to; the tests read the current sample and
        /// IsRunning from it.
        /// </summary>
        readonly IAgtVoyWklsEng engine;

        public SampleRunPaneTests()
        {
            // The key ends in \Workstation\Acq; cutting that suffix gives its parent, where
            // CustomerHome is set. For example "X\Workstation\Acq" becomes "X".
            string acq = (string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null);
            TestUtil.SetRegistry(acq.Substring(0, acq.Length - @"\Workstation\Acq".Length), "CustomerHome", home);
            TestUtil.SetRegistry(acq, "Home", home);
            // The schema is written under both "default" and "Default", so a reader using either
            // casing finds it on a case-sensitive file system.
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schemas/default/wklst_column.xsd"));
            TestUtil.Write(home + "schemas/default/wklst_column.xsd", schema);
            TestUtil.Write(home + "schemas/Default/wklst_column.xsd", schema);
            // The data file's contents template the sample data manager (067) copies into each data file.
            TestUtil.WriteBoth(Path.Combine(new PelriBex().GetSchemasCoreFolder(), "Contents_Example.xml"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schemas/core/Contents_Example.xml")));
            // The launcher returns the engine through a ref object, which is then cast to the
            // worklist interface.
            object e = null;
            new AgtVoyEngLauncherClass().GetEngine("WklsEng", ref e);
            engine = (IAgtVoyWklsEng)e;
            // Relative paths, including backslash paths the platform does not treat as rooted
            // (appstore\SampleInfo.xml, C:\Data), resolve under the temp home from here on.
            Environment.CurrentDirectory = home;
        }

        public void Dispose()
        {
            // The directory is restored and the forms (and the panes on them) disposed before the
            // engine is aborted, so no sample a test started is left executing.
            Environment.CurrentDirectory = cwd;
            foreach (Form f in forms)
                f.Dispose();
            engine.AbortExecution();
        }

        /// <summary>An instrument of a pump (its process interface the test sampler's, or the one given), and an RC sampler when asked (no run
        /// without injection), and a Q-TOF MS when asked.</summary>
        void Instrument(bool withSampler, bool withMS = false, Type pump = null)
        {
            // Configuration and process interface entries that both name the test Sampler type in
            // this test assembly; the ALS module uses them unchanged.
            string asm = "<ConfigIFAsm>" + typeof(Sampler).Assembly.Location + "</ConfigIFAsm><ConfigIFObj>" + typeof(Sampler).FullName + "</ConfigIFObj>" +
                "<ProcessIFAsm>" + typeof(Sampler).Assembly.Location + "</ProcessIFAsm><ProcessIFObj>" + typeof(Sampler).FullName + "</ProcessIFObj>";
            // Without a given type the pump's process interface is the test Sampler too.
            pump = pump ?? typeof(Sampler);
            // For the pump, the Replace calls swap only the ProcessIFAsm and ProcessIFObj values
            // for the given type's, so its configuration interface stays the Sampler's. The ALS is
            // marked as the sampler with NoInjectionSupported false.
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes>" +
                "<DeviceModuleType><Name>Pump</Name><ModuleType><Name>Pump</Name><Priority>2</Priority><isSampler>false</isSampler><Technique>LC</Technique>" +
                asm.Replace(typeof(Sampler).Assembly.Location + "</ProcessIFAsm>", pump.Assembly.Location + "</ProcessIFAsm>").Replace(typeof(Sampler).FullName + "</ProcessIFObj>", pump.FullName + "</ProcessIFObj>") +
                "</ModuleType></DeviceModuleType>" +
                "<DeviceModuleType><Name>ALS</Name><ModuleType><Name>ALS</Name><Priority>1</Priority><isSampler>true</isSampler><NoInjectionSupported>false</NoInjectionSupported><Technique>LC</Technique>" + asm + "</ModuleType></DeviceModuleType>" +
                "</DeviceModuleTypes></instrType></InstrTypes>");
            // The SCIC device types hold the Q-TOF entry only when withMS is set; otherwise the
            // list is empty.
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes>" + (withMS ? "<DeviceType><ModelNumber>QTOF</ModelNumber>" +
                "<Name>QTOF</Name><Technique>MS</Technique><SetpointIMOTypeID>442</SetpointIMOTypeID><isSampler>false</isSampler></DeviceType>" : "") + "</DeviceTypes></AllSCICDeviceTypes>");
            // Pump_1 is always configured; ALS_1 is added only with a sampler, and QTOF_MS_1 (not
            // an RC device) only with the MS.
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName><isRCDevice>true</isRCDevice></VoyModule>" +
                (withSampler ? "<VoyModule><DevID>ALS_1</DevID><DevName>ALS</DevName><DisplayName>Sampler</DisplayName><isRCDevice>true</isRCDevice></VoyModule>" : "") +
                (withMS ? "<VoyModule><DevID>QTOF_MS_1</DevID><DevName>QTOF</DevName><OrdinalNumber>1</OrdinalNumber><isRCDevice>false</isRCDevice></VoyModule>" : "") +
                "</VoyModuleList></instrDevice><instrumentInfo><DevConfigs /><isVirtual>false</isVirtual></instrumentInfo></InstrConfig>");
        }

        /// <summary>The console's context of the shipped kind: the pane, its run action and the console's stop, owned by the pane.</summary>
        ITallalorVoyContextInfo Context()
        {
            string file = home + "contexts.xml";
            // One default Acquisition context that supports SampleRunPane, with the pane owning an
            // asynchronous RunSample and a synchronous Console.Stop.
            File.WriteAllText(file, "<DSContextInfo><Context><ContextID>Acquisition</ContextID><DisplayName>Acquisition</DisplayName><IsDefault>true</IsDefault></Context>" +
                "<SupportedPane><ContextID>Acquisition</ContextID><PaneID>SampleRunPane</PaneID></SupportedPane>" +
                "<Action><ContextID>Acquisition</ContextID><ActionID>SampleRunPane.RunSample</ActionID><OwnerID>SampleRunPane</OwnerID><IsAsynchronous>true</IsAsynchronous></Action>" +
                "<Action><ContextID>Acquisition</ContextID><ActionID>Console.Stop</ActionID><OwnerID>SampleRunPane</OwnerID><IsAsynchronous>false</IsAsynchronous></Action></DSContextInfo>");
            // Only one context is defined, so the first one returned is the one from this file.
            return new ContextInfoProvider().GetAvailableContext(new[] { file }, new ComplianceHandler())[0];
        }

        /// <summary>The pane as the console makes it: created, named, initialized, its commands routed to their owner, given the context, loaded, shown.</summary>
        SampleRunControl Pane(bool withSampler = false, bool withMS = false, Type pump = null)
        {
            // The configuration files are written before Init, because Init reads them;
            // AFailedInitReachesTheConsole shows Init throwing without them.
            Instrument(withSampler, withMS, pump);
            var pane = new SampleRunControl();
            ITallalorVoyConsolePane console = pane;
            console.PaneID = "SampleRunPane";
            console.Init(new InitOptions { InstrumentMode = InstrumentMode.Online, ApplicationId = "Console" });
            // This handler stands in for the console: every command the pane requests is run
            // straight back on the pane, synchronously, and reported as accepted.
            pane.RequestExecution += (IVoyCommandInfo c, out string reason) => { pane.Execute(c, false, out reason); return true; };
            pane.SetContext(Context());
            console.PerformLoadingOperations(null);
            var form = new Form { Size = new System.Drawing.Size(440, 680) };
            forms.Add(form);
            pane.Dock = DockStyle.Fill;
            form.Controls.Add(pane);
            // Showing the form and pumping events lets the pane's load and layout handlers run
            // before the test touches its controls.
            form.Show();
            Application.DoEvents();
            return pane;
        }

        /// <summary>
        /// Looks the field up on the runtime type of o, so it also works on dialogs handed to
        /// Answering; the value is cast to T.
        /// </summary>
        static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, All).GetValue(o); }

        // The pane's next session loads what is kept; a data file without a folder (the column's default) as the name alone, with an empty path.
        [Fact]
        public void SampleInformationIsKeptInTheAppstoreAndLoadedByTheNextPane()
        {
            Instrument(false);
            var manager = new SampleInfoManager(new PelriBex());
            manager.Initialize();
            // The value is saved with the "SYSTEM" type and "8" as given; SaveSampleInfo writes it
            // to appstore\SampleInfo.xml under the home.
            manager.AddOrUpdateSampleInfoField("Sample Name", "Blank 7", "SYSTEM", "8", false);
            manager.AddOrUpdateSampleInfoField("Data File", "Sample.d", "SYSTEM", "8", false);
            manager.SaveSampleInfo();

            Assert.Contains("Blank 7", File.ReadAllText(home + @"appstore\SampleInfo.xml"));
            var again = new SampleInfoManager(new PelriBex());
            again.Initialize();
            Assert.Equal("Blank 7", again.GetColumnValue(InfoType.SampleInfo, "Sample Name"));
            // A new pane loads the kept sample information; "Sample.d" has no folder, so it shows
            // as the name alone.
            var pane = Pane();
            Assert.Equal("Sample.d", Field<TextBox>(pane, "txtSampleDataFileName").Text);
            Assert.Equal("", Field<TextBox>(pane, "txtSampleDataPath").Text);
        }

        // A custom column's parameter is found under the key the grid and the hidden columns give it (its name in the sample info),
        // both when just added and when loaded by the next session, so its value is checked against its own custom column.
        [Fact]
        public void ACustomColumnIsFoundByItsKeyAddedAndLoaded()
        {
            Instrument(false);
            // The custom column configuration defines two columns, Lot and Batch; only Batch is
            // given a value.
            TestUtil.WriteBoth(home + @"configuration\wklst_column\a.xml", "<WklstColumns><WklstColumn><Name>Lot</Name></WklstColumn><WklstColumn><Name>Batch</Name></WklstColumn></WklstColumns>");
            var manager = new SampleInfoManager(new PelriBex());
            manager.Initialize();
            manager.AddOrUpdateSampleInfoField("Batch", "7", "CUSTOM", "8", false);
            // The manager stores the field under a key longer than "Batch"; this finds the one
            // Field name that starts with "Batch" but is not exactly "Batch".
            string key = System.Xml.Linq.XElement.Parse(manager.SampleInfoXml).Elements("Field").Select(f => (string)f.Element("Name")).Single(n => n.StartsWith("Batch") && n != "Batch");
            Assert.Equal("Batch", manager.GetCustomColumnName(key));
            manager.SaveSampleInfo();

            var again = new SampleInfoManager(new PelriBex());
            again.Initialize();
            Assert.Contains(key, again.GetHiddenColumns());
            Assert.Equal("Batch", again.GetCustomColumnName(key));
        }

        [Fact]
        public void NoInjectionNeedsTheSamplersLicence()
        {
            var pane = Pane(true);
            var position = Field<ComboBox>(pane, "cbSamplePosition");
            position.Text = "P1-A1";
            // With the test sampler, "P1-A1" is a valid vial, so the private parameterless check
            // passes.
            Assert.True((bool)typeof(SampleRunControl).GetMethod("ValidateSamplePosition", All, null, Type.EmptyTypes, null).Invoke(pane, null));

            position.Text = "No Injection";
            // "No Injection" fails because the ALS is configured with NoInjectionSupported false;
            // the error provider then holds the licence message for this combo box.
            Assert.False((bool)typeof(SampleRunControl).GetMethod("ValidateSamplePosition", All, null, Type.EmptyTypes, null).Invoke(pane, null));
            var errors = Field<ITallalorVoyErrorProvider>(pane, "m_agtVoyErrorProvider");
            Assert.Equal("The sampler has no valid licence for running without injection.", errors.GetError(NotificationType.Error, position));
        }

        // A manual run kept from the last session: the next pane does not check the sample position typed in.
        [Fact]
        public void AStoredManualRunLeavesTheSamplePositionUnchecked()
        {
            Instrument(true);
            var manager = new SampleInfoManager(new PelriBex());
            manager.Initialize();
            // RunType "1" is kept through SaveRunExecInfo, so the next pane starts with that
            // stored run type.
            manager.UpdateColumnValue("RunType", "1");
            manager.SaveRunExecInfo();
            var pane = Pane(true);
            var position = Field<ComboBox>(pane, "cbSamplePosition");
            // "Z9" would fail the test sampler's vial check with "no such vial: Z9", so that text
            // being absent shows no check took place.
            position.Text = "Z9";
            Assert.DoesNotContain("Z9", Field<ITallalorVoyErrorProvider>(pane, "m_agtVoyErrorProvider").GetError(NotificationType.Error, position));
        }

        // Without an instrument configuration Init fails, and tells the console so.
        [Fact]
        public void AFailedInitReachesTheConsole()
        {
            // No Instrument call here, so the fresh temp home holds no configuration files for
            // Init to read.
            using (var pane = new SampleRunControl())
                Assert.ThrowsAny<Exception>(() => ((ITallalorVoyConsolePane)pane).Init(new InitOptions { InstrumentMode = InstrumentMode.Online, ApplicationId = "Console" }));
        }

        [Fact]
        public void ConsoleCommandsAndMenuReachThePane()
        {
            var pane = Pane();
            ITallalorVoyConsolePane console = pane;
            IMenuInfo[] menu;
            console.GetCurrentMenu(out menu);
            // The pane's menu includes its own stop entry, listed under the pane-qualified name.
            Assert.Contains(menu, m => m.Name == "SampleRunPane.Stop");

            var info = new CommandInfo { CommandID = "WorklistPane.RunWorklist" };
            // While the worklist pane's run is executing the Run button is disabled, and READY
            // enables it again.
            pane.NotifyExecutionState(info, new CommandState { ExecutionState = ExecutionState.COMMAND_STATE_EXEC });
            Assert.False(Field<ToolStripButton>(pane, "tsbSampleRun").Enabled);
            pane.NotifyExecutionState(info, new CommandState { ExecutionState = ExecutionState.COMMAND_STATE_READY });
            Assert.True(Field<ToolStripButton>(pane, "tsbSampleRun").Enabled);

            object result;
            string error;
            // A console command with one bool argument that sets the pane's m_noEventMessages
            // flag.
            Assert.True(console.ExecuteCommand("NoEventMessages", new object[] { true }, out result, out error));
            Assert.True(Field<bool>(pane, "m_noEventMessages"));
        }

        /// <summary>Does what the user does; a dialog it opens is handed to <paramref name="answer"/>, each message box is read
        /// and closed (Mono's box keeps its text in msgbox_text, the error dialog in m_MsgText).</summary>
        List<string> Answering(Action act, Action<Form> answer = null)
        {
            var texts = new List<string>();
            // Forms present before act, the test's own among them, are never treated as dialogs.
            var seen = new List<Form>(forms);
            // A Windows Forms timer ticks on the UI thread while any message loop runs, including
            // the modal loop of a dialog act opens, so act may block in a dialog and still be
            // answered.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // A snapshot is taken, because closing a box changes Application.OpenForms
                    // while the loop runs.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !seen.Contains(f)).ToList())
                    {
                        // Any new form that is neither a message box nor the error dialog goes
                        // once to answer and is then marked seen, so a later tick does not answer
                        // it again.
                        if (box.GetType().Name != "MessageBoxForm" && !(box is SyvaTiaErrorDialog))
                        {
                            seen.Add(box);
                            answer(box);
                            continue;
                        }
                        // Each message box is read from its private text field, then closed, which
                        // ends its modal loop.
                        texts.Add(box is SyvaTiaErrorDialog ? ((RichTextBox)TestUtil.Get(box, "m_MsgText")).Text : (string)TestUtil.Get(box, "msgbox_text"));
                        box.Close();
                    }
                };
                timer.Start();
                act();
                // After act returns, about 200 ms more of pumping catches boxes that open late,
                // such as those raised by engine events.
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
            }
            return texts;
        }

        /// <summary>The sample entered (its data folder a drive path, rooted here as the sample data manager needs) and Run clicked.</summary>
        List<string> Run(SampleRunControl pane, string name = "Blank7")
        {
            // Concatenated onto home, so the data folder lives under the temp home; the same
            // string goes into txtSampleDataPath below.
            Directory.CreateDirectory(home + @"C:\Data");
            Field<TextBox>(pane, "txtSampleName").Text = "Blank 7";
            Field<ComboBox>(pane, "cbSamplePosition").Text = "P1-A1";
            Field<ComboBox>(pane, "cbInjectionVol").Text = "5";
            Field<TextBox>(pane, "txtSampleDataFileName").Text = name;
            Field<TextBox>(pane, "txtSampleDataPath").Text = home + @"C:\Data";
            // The click is passed as the action, so any message it raises is collected; an empty
            // list means the run was accepted without a message.
            return Answering(Field<ToolStripButton>(pane, "tsbSampleRun").PerformClick);
        }

        [Fact]
        public void RunSendsTheSampleToTheWorklistEngine()
        {
            var pane = Pane(true);
            // Handler added after Pane, so only the states of this run are recorded.
            var states = new List<ExecutionState>();
            pane.ExecutionStateChanged += (c, s) => states.Add(s.ExecutionState);
            Assert.False(Field<GroupBox>(pane, "gbAcquisitionStatus").Visible);

            Assert.Empty(Run(pane));
            object id;
            string info;
            // The engine's current sample XML carries the name, position and data path the pane
            // sent.
            engine.GetCurrentAcquisitionSampleInfo2(out id, out info);
            Assert.Contains("Blank 7", info);
            Assert.Contains("P1-A1", info);
            Assert.Contains(@"C:\Data", info);
            // The engine's start event, from its own thread, shows the acquisition status; the pane is locked while it runs.
            Assert.Equal(new[] { ExecutionState.EXECUTION_STARTING, ExecutionState.EXECUTION_STARTING }, states.ToArray());
            Assert.True(Field<GroupBox>(pane, "gbAcquisitionStatus").Visible);
            Assert.Equal("A sample run is in progress.", Field<Label>(pane, "lblAcqStatus").Text);
            Assert.False(Field<ToolStripButton>(pane, "tsbSampleRun").Enabled);
            Assert.True(Field<ToolStripButton>(pane, "tsbSampleStop").Enabled);
            Assert.False(Field<TextBox>(pane, "txtSampleName").Enabled);
        }

        [Fact]
        public void StopAbortsTheRunningSample()
        {
            var pane = Pane(true);
            // The sample is started first so that Stop has a running sample to abort.
            Run(pane);
            var states = new List<ExecutionState>();
            pane.ExecutionStateChanged += (c, s) => states.Add(s.ExecutionState);

            Assert.Equal(new[] { "Worklist run aborted by user." }, Answering(Field<ToolStripButton>(pane, "tsbSampleStop").PerformClick));
            Assert.False(engine.IsRunning());
            // The stop gives two state changes, NotExecuting then EXECUTION_COMPLETED, and the
            // pane unlocks its controls again.
            Assert.Equal(new[] { ExecutionState.NotExecuting, ExecutionState.EXECUTION_COMPLETED }, states.ToArray());
            Assert.False(Field<GroupBox>(pane, "gbAcquisitionStatus").Visible);
            Assert.True(Field<ToolStripButton>(pane, "tsbSampleRun").Enabled);
            Assert.False(Field<ToolStripButton>(pane, "tsbSampleStop").Enabled);
            Assert.True(Field<TextBox>(pane, "txtSampleName").Enabled);
        }

        /// <summary>Runs a sample to its end (15 s at most): the run over, its data file made and Run enabled again.</summary>
        string RunToItsEnd(SampleRunControl pane, string name)
        {
            Assert.Empty(Run(pane, name));
            object id;
            string info;
            engine.GetCurrentAcquisitionSampleInfo2(out id, out info);
            // The info is XML of Field elements; this takes the Value of the one whose Name is
            // "Data File", the folder the run writes.
            string dataFile = System.Xml.Linq.XElement.Parse(info).Elements("Field").Single(f => (string)f.Element("Name") == "Data File").Element("Value").Value;
            var clock = Stopwatch.StartNew();
            // Pumping events while waiting lets the engine's end-of-run event reach the pane; the
            // loop gives up after 15 s.
            while (engine.IsRunning() && clock.Elapsed.TotalSeconds < 15)
                Answering(() => { });
            Answering(() => { }); // the run's end reaching the pane
            Assert.False(engine.IsRunning());
            // A finished run leaves an AcqData folder inside its data file; the path is the
            // assertion message on failure.
            Assert.True(Directory.Exists(Path.Combine(dataFile, "AcqData")), dataFile);
            Assert.True(Field<ToolStripButton>(pane, "tsbSampleRun").Enabled, "run enabled");
            Assert.False(Field<GroupBox>(pane, "gbAcquisitionStatus").Visible);
            return dataFile;
        }

        [Fact]
        public void SamplesRunToTheirEndOnTheLCModulesAloneForTheirMethodsTime()
        {
            // The pump's process interface is the LC driver's, not the test sampler, so the run's
            // length comes from the pump's method.
            var pane = Pane(true, pump: typeof(Agilent.LCDrivers.RapidControl.Pump.ProcessIF));
            object acqEng = null;
            new AgtVoyEngLauncherClass().GetEngine("AcqEng", ref acqEng);
            var types = new[] { (int)Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.MethodType.eMethod };
            // The method applied to the engine: the pump stops after 0.02 min.
            ((AgtVoyAcgEngLib.AgtVoyAcqEngClass)acqEng).DownloadMethodSettings(new[] { "Pump_1" }, types,
                new[] { "<Settings><Key ID=\"StopTime_Mode\" Type=\"String\">Set</Key><Key ID=\"StopTime_Time\" Type=\"Double\">0.02</Key></Settings>" });
            // The finally clears the pump's method settings again, so the short stop time does not
            // stay applied to the engine after this test.
            try
            {
                RunToItsEnd(pane, "Blank1");
                RunToItsEnd(pane, "Blank3");
            }
            finally
            {
                ((AgtVoyAcgEngLib.AgtVoyAcqEngClass)acqEng).DownloadMethodSettings(new[] { "Pump_1" }, types, new[] { "" });
            }
        }

        [Fact]
        public void SamplesRunToTheirEndOnTheConfiguredMSAndStopAbortsOne()
        {
            var pane = Pane(true, true);
            object acqEng = null;
            new AgtVoyEngLauncherClass().GetEngine("AcqEng", ref acqEng);
            // Two samples run to their end one after the other, so the pane is ready again after
            // each one.
            foreach (string name in new[] { "Blank1", "Blank3" })
                RunToItsEnd(pane, name);
            // The third sample is left running so that Stop has one to abort.
            Assert.Equal(new string[0], Run(pane, "Blank5"));
            Assert.True(engine.IsRunning(), "third running");
            Assert.Equal(new[] { "Worklist run aborted by user." }, Answering(Field<ToolStripButton>(pane, "tsbSampleStop").PerformClick));
            Assert.False(engine.IsRunning());
            Assert.True(Field<ToolStripButton>(pane, "tsbSampleRun").Enabled);
        }

        [Fact]
        public void AQQQMethodsSampleIsAcquiredIntoItsDataFileHoldingTheMethod()
        {
            var pane = Pane(true);
            object acqEng = null;
            new AgtVoyEngLauncherClass().GetEngine("AcqEng", ref acqEng);
            ((AgtVoyAcgEngLib.AgtVoyAcqEngClass)acqEng).GetSCICDDIMO("443_1"); // the QQQ handed out, as to the console's panes
            string method = home + "methods/Q.m";
            TestUtil.Write(method + "/192_1.xml", "<Method><scanSegment><index>1</index><dwell>5</dwell></scanSegment></Method>");
            // The method is set on the pane's own sample info manager, so the next Run sends it
            // with the sample.
            Field<SampleInfoManager>(pane, "m_sampleInfoManager").AddOrUpdateSampleInfoField("Method", method, "SYSTEM", "8", false);
            // The acquired data file holds a copy of the method folder, including its 192_1.xml,
            // under AcqData.
            Assert.True(File.Exists(Path.Combine(RunToItsEnd(pane, "Q1"), "AcqData/Q.m/192_1.xml")));
        }

        [Fact]
        public void StopEndsAQQQSampleWhoseDataFileKeepsTheStoppedState()
        {
            var pane = Pane(true);
            object acqEng = null;
            new AgtVoyEngLauncherClass().GetEngine("AcqEng", ref acqEng);
            var qqq = (QqQInstrument.QqQDDIMO)((AgtVoyAcgEngLib.AgtVoyAcqEngClass)acqEng).GetSCICDDIMO("443_1");
            // True while the QQQ's actual run state reads ACQRS_RUN.
            Func<bool> acquiring = () => Equals(qqq.Get("actual.ndr[RunState]", "VARIANT", 0), (int)INSTIFACETYPELIBLib.ACQ_ResourceState.ACQRS_RUN);
            string method = home + "methods/Q.m";
            TestUtil.Write(method + "/192_1.xml", "<Method><scanSegment><index>1</index><dwell>5</dwell></scanSegment></Method>");
            Field<SampleInfoManager>(pane, "m_sampleInfoManager").AddOrUpdateSampleInfoField("Method", method, "SYSTEM", "8", false);
            Assert.Empty(Run(pane, "Q2"));
            object id;
            string info;
            engine.GetCurrentAcquisitionSampleInfo2(out id, out info);
            string data = System.Xml.Linq.XElement.Parse(info).Elements("Field").Single(f => (string)f.Element("Name") == "Data File").Element("Value").Value;
            var clock = Stopwatch.StartNew();
            // Events are pumped until the QQQ reports it is acquiring, for up to 10 s, so Stop
            // hits a running acquisition.
            while (!acquiring() && clock.Elapsed.TotalSeconds < 10)
                Answering(() => { });
            // Stop: the user reads the pane's message, closing it once the QQQ no longer acquires.
            string told = null;
            clock.Restart();
            // The stop message box stays open until the QQQ has stopped acquiring, and only then
            // is it closed with its text and the seconds since the restart.
            using (var timer = new Timer { Interval = 20 })
            {
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                    if (box != null && !acquiring())
                    {
                        told = (string)TestUtil.Get(box, "msgbox_text") + " after " + clock.Elapsed.TotalSeconds.ToString("0") + " s";
                        box.Close();
                    }
                };
                timer.Start();
                // PerformClick returns only after the message box closes, so told is set by the
                // time the using block ends.
                Field<ToolStripButton>(pane, "tsbSampleStop").PerformClick();
            }
            // Rounded to whole seconds, "0 s" means the QQQ stopped within half a second of the
            // click.
            Assert.Equal("Worklist run aborted by user. after 0 s", told);
            Answering(() => { });
            // The data file's Contents.xml keeps AcqStatus "1" after the stop.
            Assert.Equal("1", System.Xml.Linq.XDocument.Load(data + "/AcqData/Contents.xml").Root.Element("AcqStatus").Value);
        }

        [Fact]
        public void TheConsolesStopSampleRunEntryAbortsTheRunningSampleInTheShippedContext()
        {
            var pane = Pane(true, true);
            // The console runs a pane's menu entry as the action of that name its context defines (the shipped contexts).
            var context = new ContextInfoProvider().GetAvailableContext(new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../022_AgilentMassSpectrometryLCMSAcqui/config/Configuration/System/Core/contexts.xml") }, new ComplianceHandler())[0];
            // Replaces the test context set by Pane, so the stop entry is looked up in the shipped
            // actions.
            pane.SetContext(context);
            Assert.Empty(Run(pane));
            Assert.True(engine.IsRunning());
            // The menu entry SampleRunPane.Stop must exist as an action in the shipped context.
            IContextActionInfo stop = context.GetActionInfo("SampleRunPane.Stop");
            Assert.NotNull(stop);
            string reason = null;
            // Executed as the console would, with the action's owner, its asynchronous flag and
            // "Console" as the requester.
            Assert.Equal(new[] { "Worklist run aborted by user." }, Answering(() => pane.Execute(new CommandInfo { CommandID = stop.ActionID,
                CommandOwner = stop.OwnerID, Requester = "Console" }, stop.IsASynchronous, out reason)));
            Assert.False(engine.IsRunning());
        }

        /// <summary>Shows the sample's first hidden column again through the Add dialog; returns its name.</summary>
        string ShowHiddenColumn(SampleRunControl pane)
        {
            string hidden = null;
            // The Add dialog's list offers the hidden columns; the first one is selected and
            // confirmed, and its Key is returned.
            Assert.Empty(Answering(Field<Button>(pane, "btnAddColumn").PerformClick, dialog =>
            {
                var list = Field<ListBox>(dialog, "lbColumnType");
                var column = list.Items.OfType<ColumnInfo>().First();
                hidden = column.Key;
                list.SelectedItem = column;
                Field<Button>(dialog, "btnOk").PerformClick();
            }));
            return hidden;
        }

        [Fact]
        public void SampleColumnsAreAddedOrderedAndDeleted()
        {
            var pane = Pane();
            var grid = Field<Infragistics.Win.UltraWinGrid.UltraGrid>(pane, "ultraGridSampleView");
            var info = Field<SampleInfoManager>(pane, "m_sampleInfoManager");
            // Row count before adding, so new rows are found by their index from here.
            int rows = grid.Rows.Count;
            // A hidden column of the sample shown again, then a column of the user's.
            string hidden = ShowHiddenColumn(pane);
            Assert.DoesNotContain(hidden, info.GetHiddenColumns());
            Assert.Empty(Answering(Field<Button>(pane, "btnAddColumn").PerformClick, dialog =>
            {
                Field<TextBox>(dialog, "txtColumnName").Text = "Operator";
                Field<TextBox>(dialog, "txtColumnValue").Text = "Ann";
                Field<Button>(dialog, "btnOk").PerformClick();
            }));
            // A column of the user's is kept in the sample info XML with its display name and
            // value.
            Assert.Contains("<DisplayName>Operator</DisplayName><Value>Ann</Value>", info.SampleInfoXml);
            // The shown hidden column and then the user's column are appended after the earlier
            // rows, in that order.
            Assert.Equal(new object[] { hidden, "Operator" }, grid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>().Skip(rows).Select(r => r.Cells["Name"].Value));

            var shown = grid.Rows[rows];
            // With the user's column active, Up moves it above the shown hidden column, so that
            // column moves down to index rows + 1.
            grid.ActiveRow = grid.Rows[rows + 1];
            Field<Button>(pane, "btnUp").PerformClick();
            Assert.Equal(rows + 1, shown.Index);

            // Deleting the selected shown column removes its row and puts it back among the hidden
            // columns.
            shown.Selected = true;
            Assert.Empty(Answering(Field<Button>(pane, "btnDeleteColumn").PerformClick));
            Assert.Equal(rows + 1, grid.Rows.Count);
            Assert.Contains(hidden, info.GetHiddenColumns());
        }

        [Fact]
        public void BrowsePutsTheChosenFolderInTheDataPath()
        {
            var pane = Pane();
            // Created relative to the current directory, the temp home, when the path is not
            // rooted.
            Directory.CreateDirectory(@"C:\Data");
            string opened = null;
            // Mono's folder dialog: its form's owner is the dialog; the folder is chosen and the form confirmed as its OK button does.
            Answering(Field<Button>(pane, "btnBrowse").PerformClick, form =>
            {
                // The dialog's form keeps the FolderBrowserDialog in its private owner field;
                // setting selectedPath and OK does what the OK button does.
                var dialog = (FolderBrowserDialog)form.GetType().GetField("owner", All).GetValue(form);
                opened = dialog.SelectedPath;
                typeof(FolderBrowserDialog).GetField("selectedPath", All).SetValue(dialog, @"C:\Data");
                form.DialogResult = DialogResult.OK;
            });
            // The dialog opens on the default acquisition data path.
            Assert.Equal(new PelriBex().GetDefaultAcqDataPath(), opened);
            Assert.Equal(@"C:\Data", Field<TextBox>(pane, "txtSampleDataPath").Text);
            // The chosen folder exists, so the data path has no error.
            Assert.Equal("", Field<ITallalorVoyErrorProvider>(pane, "m_agtVoyErrorProvider").GetError(NotificationType.Error, Field<TextBox>(pane, "txtSampleDataPath")));
        }

        [Fact]
        public void ACellButtonPicksADataAnalysisMethod()
        {
            var pane = Pane();
            // A method folder DA.m with a DaMethod folder inside it, which the file dialog below
            // lists.
            Directory.CreateDirectory(home + "methods/DA.m/DaMethod");
            var grid = Field<Infragistics.Win.UltraWinGrid.UltraGrid>(pane, "ultraGridSampleView");
            var row = grid.Rows[0];
            grid.ActiveRow = row;
            // The cell button of the first row opens the method file dialog; DA.m is selected in
            // its list, the file click handler runs, and Open is pressed.
            Assert.Empty(Answering(() => grid.PerformCellButtonClick(row.Cells["Parameter Value"]), dialog =>
            {
                var files = (Control)TestUtil.Get(dialog, "m_FileDlg");
                var list = (ListView)TestUtil.Get(files, "tallalorFileDirListViewUC1");
                list.Items.Cast<ListViewItem>().First(i => i.Text == "DA.m").Selected = true;
                TestUtil.Call(list, "OnFileClick");
                ((Button)TestUtil.Get(files, "btnOpen")).PerformClick();
            }));
            // The cell then holds the full path of the chosen method folder.
            Assert.Equal(home + "methods/DA.m", row.Cells["Parameter Value"].Value);
        }
    }
}
