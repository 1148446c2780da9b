/*
 * Tests the console's chromatogram pane while it is hosted in a shown form. The constructor points
 * the registry homes at temp folders, turns compliance off and stops the engines. Show loads the
 * pane from PriraTor.dll by type name, initialises it online and wraps it with the realtime plot
 * it hosts. The tests cover the plot's signals, the report XML, permission checks, the saved
 * layout, context-driven enabling and help. Dispose releases the forms and stops the engines
 * again, so each test starts with none running.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.Reporting;
using AgtVoyEngLauncherLib;
using AxREALTIMEPLOTLib;
using Xunit;

namespace Tests.P009
{
    /// <summary>The console's init options for a pane of the Console mode: online.</summary>
    class InitOptions : ITallalorVoyInitOptions
    {
        /// <summary>
        /// Online by default, because Show initialises the pane as it would be in a running
        /// console.
        /// </summary>
        public InstrumentMode InstrumentMode { get; set; } = InstrumentMode.Online;
        public string ApplicationId { get; set; } = "Console";
        public bool IsReadOnly { get; set; }
    }

    /// <summary>The console's context as the pane sees it: the actions it allows, and whether an action may run now.</summary>
    class Context : ITallalorVoyContextInfo
    {
        /// <summary>
        /// With the default empty list no action is allowed, which disables the pane and its menu.
        /// </summary>
        public string[] Allowed = new string[0];
        public bool CanExecute = true;
        /// <summary>
        /// Records every action passed to CanExecuteAction, so a test can see which permission the
        /// pane checked.
        /// </summary>
        public List<string> Asked = new List<string>();
        public string Name => "Test";
        public string DisplayName => Name;
        public string[] AllowedAction => Allowed;
        public string[] SupportedPanes => new string[0];
        public object ComplianceObject { get; set; }
        public object SecurityObject { get; set; }
        /// <summary>
        /// Gives an empty reason when the action is permitted and "denied" otherwise.
        /// </summary>
        public bool CanExecuteAction(string action, out string reason) { Asked.Add(action); reason = CanExecute ? "" : "denied"; return CanExecute; }
        public IContextActionInfo GetActionInfo(string id) => null;
        public bool IsAllowedAction(string id) => Allowed.Contains(id);
        public bool IsAllowedPane(string id) => true;
    }

    /// <summary>Report options and their report, as the report manager's options dialog hands them to the console.</summary>
    class Options : IReportOptions, IRdlReport
    {
        public ReportOutput ReportOutputOption { get; set; }
        public string DestinationFilePath { get; set; }
        public IRdlReportTemplate SelectedReportTemplate { get; set; }
        public string XmlSourceFilePath { get; set; }
        /// <summary>
        /// Returns itself, because this one class implements both the options and the report.
        /// </summary>
        public IRdlReport AssociatedReport => this;
        public string DisplayTitle { get; set; }
        public string Name => "ChromatogramTest";
        public string DefaultTemplateFile { get; set; }
        public IReportOptionsControl GetReportOptionControl() => null;
        public IRdlReportTemplate[] GetReportTemplates() => null;
        public string ConfigFolderPath => null;
        public string DefaultReportOutputFolder => null;
        public string ReportOptionsUIHelpId => null;
        public bool DisplayOnTop => false;
    }

    [Collection("Registry")]
    public class ChromatogramPaneTests : IDisposable
    {
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        readonly string acqKey = (string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), baseKey = (string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null);
        // The key as part 062 spells it: Mono keeps one value cache per spelling of a key in a process.
        static readonly string configKey = (string)typeof(Agilent.MassSpectrometry.Optimator.DataAccessManager.TallalorDataAccessManager).Assembly
            .GetType("Agilent.MassSpectrometry.Optimator.DataAccessManager.Globals").GetField("AGTOPT_AGILENT_MASSHUNTER").GetValue(null);
        /// <summary>
        /// Separate temp folders for the install home and the customer home, where the layout and
        /// the instrument configuration are written.
        /// </summary>
        readonly string install = TestUtil.TempDir(), customer = TestUtil.TempDir();
        readonly List<Form> forms = new List<Form>();

        public ChromatogramPaneTests()
        {
            TestUtil.SetRegistry(acqKey, "Home", install);
            // Compliance is set off in the acquisition key before any pane is created.
            TestUtil.SetRegistry(acqKey, "ComplianceOn", 0);
            TestUtil.SetRegistry(baseKey, "CustomerHome", customer);
            TestUtil.SetRegistry(configKey, "CustomerHome", customer);
            // Engines are shut down before each test and again in Dispose.
            new AgtVoyEngLauncherClass().ShutdownEngines(1);
        }

        public void Dispose()
        {
            forms.ForEach(f => f.Dispose());
            new AgtVoyEngLauncherClass().ShutdownEngines(1);
        }

        /// <summary>Creates the pane as the console's pane line names it, docks it in a shown window and initialises it.</summary>
        ChromatogramPane Show()
        {
            // Loads the pane type from the DLL by path and unwraps the created object into the
            // control.
            var pane = (Control)Activator.CreateInstanceFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PriraTor.dll"),
                "Agilent.MassSpectrometry.LCMSAcquisition.PriraTor.ChromatogramPaneControl").Unwrap();
            var form = new Form();
            forms.Add(form);
            form.Controls.Add(pane);
            // The pane is docked in a shown form before Init runs.
            form.Show();
            ((ITallalorVoyConsolePane)pane).Init(new InitOptions());
            // Processes the messages queued by Init before any test inspects the plot.
            Application.DoEvents();
            return new ChromatogramPane(pane);
        }

        /// <summary>The pane and the plot control it hosts.</summary>
        class ChromatogramPane
        {
            public readonly Control Control;
            public readonly RealtimePlotControl Plot;
            public ChromatogramPane(Control pane)
            {
                Control = pane;
                // The pane must host exactly one AxRealtimePlot; GetOcx gives the plot control
                // wrapped inside it.
                Plot = (RealtimePlotControl)pane.Controls.OfType<AxRealtimePlot>().Single().GetOcx();
            }
            public ITallalorVoyConsolePane Pane => (ITallalorVoyConsolePane)Control;
        }

        [Fact]
        public void InitConnectsThePlotToTheEnginesChromatograms()
        {
            ChromatogramPane pane = Show();
            // The engine's buffer holds a spectrum and a total ion chromatogram: the plot shows the chromatogram only.
            Assert.Equal(new[] { "MS (2)" }, pane.Plot.SignalTitles);
            Assert.Equal(16711680, pane.Plot[0]);
            Assert.Equal(Color.FromArgb(96, 1, 126).ToArgb(), pane.Plot[7]);
            Assert.Equal(REALTIMEPLOTLib.E_VIEW_STYLE.E_SINGLE_SIGNAL_VIEW, pane.Plot.ViewStyle);
            Assert.Null(pane.Plot.ContextMenuStrip);
        }

        [Fact]
        public void ReportXmlHoldsThePlotPictureAndTheDataFileState()
        {
            // Copies the default instrument configuration into the customer home before the report
            // XML is requested.
            TestUtil.WriteBoth(Path.Combine(customer, @"instr\default\", "InstrConfig.xml"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "instr", "default", "InstrConfig.xml")));
            var options = new Options();
            object result;
            string error;
            // GetReportXmlPath fills options.XmlSourceFilePath; if the command fails, its error
            // string becomes the assertion message.
            Assert.True(Show().Pane.ExecuteCommand("GetReportXmlPath", new object[] { new RdlReportManager(), options }, out result, out error), error);

            XDocument xml = XDocument.Load(options.XmlSourceFilePath);
            XElement row = xml.Descendants("RtpPane").Single();
            Assert.Equal("Chromatogram", (string)row.Element("PaneType"));
            Assert.Equal("Data file is not yet acquiring.", (string)xml.Descendants("DataFileName").Single());
            // ImagePath holds a URI, and LocalPath turns it into a file path; the using block
            // releases the file once its size has been checked.
            using (Image picture = Image.FromFile(new Uri((string)row.Element("ImagePath")).LocalPath))
                Assert.Equal(new Size(640, 480), picture.Size);
        }

        [Fact]
        public void GenerateReportNeedsTheContextsPermission()
        {
            ChromatogramPane pane = Show();
            var context = new Context { CanExecute = false };
            ((ITallalorVoyContext)pane.Control).SetContext(context);
            object result;
            string error;
            // Even with permission denied the command returns true, and the context was asked
            // exactly once, with the full action name.
            Assert.True(pane.Pane.ExecuteCommand("ChromatogramPane.GenerateReport", null, out result, out error));
            Assert.Equal(new[] { "ChromatogramPane.GenerateReport" }, context.Asked);
            // The action name without the "ChromatogramPane." prefix is not accepted.
            Assert.False(pane.Pane.ExecuteCommand("GenerateReport", null, out result, out error));
        }

        [Fact]
        public void ClosingSavesThePlotLayoutThatTheNextPaneLoads()
        {
            ChromatogramPane pane = Show();
            // The settings are a two-dimensional array; changes take effect only when they are
            // assigned back through the setter.
            var settings = (Array)pane.Plot.UserConfiguration;
            settings.SetValue("0", 1, 1);
            settings.SetValue("2.5", 1, 2);
            pane.Plot.UserConfiguration = settings;
            // Closing writes ChromatogramPaneLayout.xml under the customer home's
            // AppStore/_default/Console folder.
            Assert.True(pane.Pane.PerformClosingOperations());

            XDocument saved = XDocument.Load(Path.Combine(customer, "AppStore", "_default", "Console", "ChromatogramPaneLayout.xml"));
            Assert.Equal(new[] { "GridSetting", "X-Axis", "Unused3", "Unused4", "Unused5", "Unused6", "Unused7", "Unused8" },
                saved.Descendants("Setting").Select(s => (string)s.Attribute("Key")));
            // A new pane loads that saved file, so the two values set above come back.
            var loaded = (Array)Show().Plot.UserConfiguration;
            Assert.Equal("0", loaded.GetValue(1, 1));
            Assert.Equal("2.5", loaded.GetValue(1, 2));
        }

        [Fact]
        public void ContextDecidesThePaneAndItsContextMenu()
        {
            ChromatogramPane pane = Show();
            var context = (ITallalorVoyContext)pane.Control;
            bool ready;
            string reason;
            // Switching to another context is allowed, and both the return value and ready must be
            // true.
            Assert.True(context.ReadyToSwitch(new Context(), out ready, out reason) && ready);

            // An empty allowed list disables the pane and leaves the plot without a context menu.
            context.SetContext(new Context());
            Assert.False(pane.Control.Enabled);
            Assert.Null(pane.Plot.ContextMenuStrip);
            // EnableContextMenu on its own brings back the menu but leaves the pane disabled.
            context.SetContext(new Context { Allowed = new[] { "ChromatogramPane.EnableContextMenu" } });
            Assert.False(pane.Control.Enabled);
            Assert.NotNull(pane.Plot.ContextMenuStrip);
            // With EnablePane allowed the pane is enabled, and the test still expects the plot to
            // have a context menu.
            context.SetContext(new Context { Allowed = new[] { "ChromatogramPane.EnablePane" } });
            Assert.True(pane.Control.Enabled);
            Assert.NotNull(pane.Plot.ContextMenuStrip);
            // A missing context leaves the pane as it was.
            context.SetContext(null);
            Assert.True(pane.Control.Enabled);
        }

        [Fact]
        public void HelpOpensTheAcquisitionHelpFileOrSaysItIsMissing()
        {
            ChromatogramPane pane = Show();
            // The expected help file path comes from PelriBex, the same source the plot's HelpFile
            // is compared against.
            string helpFile = new PelriBex().GetAcqHelpFile();
            Assert.Equal(1009, pane.Plot.HelpID);
            Assert.Equal(helpFile, pane.Plot.HelpFile);

            // Without the help file a message says so: close it, so that the test goes on.
            var shown = new List<string>();
            // Every 500 ms the timer closes any modal form and records its title; without it the
            // missing-file message would block the test.
            var guard = new Timer { Interval = 500 };
            guard.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => { shown.Add(f.Text); f.Close(); });
            guard.Start();
            try
            {
                var missing = new HelpEventArgs(Point.Empty);
                // OnHelpRequested is protected, so TestUtil.Call invokes it by name.
                TestUtil.Call(pane.Control, "OnHelpRequested", missing);
                Assert.True(missing.Handled);
                // Exactly one message, titled "Chromatogram", was shown and then closed.
                Assert.Equal(new[] { "Chromatogram" }, shown);
            }
            finally { guard.Dispose(); }
        }
    }
}
