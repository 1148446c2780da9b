/*
 * Tests the spectrum pane control hosted in a Windows Forms form. Each test points the acquisition
 * home and two customer-home registry values at fresh temporary folders and starts the acquisition
 * engine. Show then writes the technique's instrument file and plot list and loads the pane from
 * its assembly file. Plots are read from the pane's private ControlsList, and Context and Options
 * are handed to its context and report commands. Dispose disposes the forms and restores the
 * registry values that existed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.Reporting;
using AgtVoyEngLauncherLib;
using evvaNiaOcx;
using Xunit;

namespace Tests.P039
{
    /// <summary>The console's context as the pane sees it: enables the pane or not, lets actions run or not, records what it is asked.</summary>
    class Context : ITallalorVoyContextInfo
    {
        /// <summary>
        /// Public fields that the tests set to refuse the pane or its actions.
        /// </summary>
        public bool EnablePane = true, CanExecute = true;
        public List<string> Asked = new List<string>();
        public string Name => "Test";
        public string DisplayName => Name;
        public string[] AllowedAction => new string[0];
        public string[] SupportedPanes => new string[0];
        public object ComplianceObject { get; set; }
        public object SecurityObject { get; set; }
        /// <summary>
        /// Records every action asked about; a refusal gives the reason "denied".
        /// </summary>
        public bool CanExecuteAction(string action, out string reason) { Asked.Add(action); reason = CanExecute ? "" : "denied"; return CanExecute; }
        public IContextActionInfo GetActionInfo(string id) => null;
        /// <summary>
        /// Only SpectrumPane.EnablePane consults EnablePane; every other action is allowed.
        /// </summary>
        public bool IsAllowedAction(string id) => id != "SpectrumPane.EnablePane" || EnablePane;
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
        /// The options object is also its own report, so one instance serves as both.
        /// </summary>
        public IRdlReport AssociatedReport => this;
        public string DisplayTitle { get; set; }
        public string Name => "SpectrumTest";
        public string DefaultTemplateFile { get; set; }
        /// <summary>
        /// No options control, templates or folders; the pane's report command fills in
        /// XmlSourceFilePath.
        /// </summary>
        public IReportOptionsControl GetReportOptionControl() => null;
        public IRdlReportTemplate[] GetReportTemplates() => null;
        public string ConfigFolderPath => null;
        public string DefaultReportOutputFolder => null;
        public string ReportOptionsUIHelpId => null;
        public bool DisplayOnTop => false;
    }

    [Collection("Registry")]
    public class SpectrumPaneTests : IDisposable
    {
        /// <summary>
        /// Three plot settings, ending with four decimal places; the tests pass it once per plot
        /// wanted.
        /// </summary>
        const string Typed4 = "<SpectrumType>SPT_SPECTRUM</SpectrumType><StreamType>ERTC_STREAM_BASIC</StreamType><DecimalPrecision>4</DecimalPrecision>";
        /// <summary>
        /// Found by name in PelriBex's assembly through reflection, so that its key-name fields can
        /// be read below.
        /// </summary>
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        /// <summary>
        /// A private static relative path that uses backslashes as separators.
        /// </summary>
        static readonly string InstrFile = (string)typeof(PelriBex).GetField("DefaultInstrumentConfigFilePath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        /// <summary>
        /// Registry key names read by reflection from the public fields of G.
        /// </summary>
        readonly string acqKey = (string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), baseKey = (string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null);
        // The key as part 062 spells it: Mono keeps one value cache per spelling of a key in a process.
        static readonly string configKey = (string)typeof(Agilent.MassSpectrometry.Optimator.DataAccessManager.TallalorDataAccessManager).Assembly
            .GetType("Agilent.MassSpectrometry.Optimator.DataAccessManager.Globals").GetField("AGTOPT_AGILENT_MASSHUNTER").GetValue(null);
        /// <summary>
        /// The previous values, which Dispose puts back only when they are non-null.
        /// </summary>
        readonly object oldHome, oldCustomer, oldConfigCustomer;
        /// <summary>
        /// Fresh install and customer folders for each test instance.
        /// </summary>
        readonly string install = TestUtil.TempDir(), customer = TestUtil.TempDir();
        readonly List<Form> forms = new List<Form>();

        public SpectrumPaneTests()
        {
            oldHome = TestUtil.SetRegistry(acqKey, "Home", install);
            oldCustomer = TestUtil.SetRegistry(baseKey, "CustomerHome", customer);
            oldConfigCustomer = TestUtil.SetRegistry(configKey, "CustomerHome", customer);
            // Every test starts with the engine running; the signal-buffer test stops it and
            // starts it again.
            Engine(true);
        }

        public void Dispose()
        {
            // Forms are disposed before the registry is restored, disposing the panes they host.
            forms.ForEach(f => f.Dispose());
            if (oldHome != null) TestUtil.SetRegistry(acqKey, "Home", oldHome);
            if (oldCustomer != null) TestUtil.SetRegistry(baseKey, "CustomerHome", oldCustomer);
            if (oldConfigCustomer != null) TestUtil.SetRegistry(configKey, "CustomerHome", oldConfigCustomer);
        }

        /// <summary>Starts the acquisition engine (the launcher then reports it running) or shuts the engines down.</summary>
        static void Engine(bool running)
        {
            var launcher = new AgtVoyEngLauncherClass();
            object engine = null;
            // The launcher reports the engine running once GetEngine has been asked for it.
            if (running) launcher.GetEngine("AcqEng", ref engine); else launcher.ShutdownEngines(1);
        }

        /// <summary>Configures the technique and the folder's plot list, then creates the pane as the console's pane line names it and shows it.</summary>
        SpectrumPaneControl Show(string technique, string folder, params string[] plots)
        {
            // The folder is created from the slash form of the relative path, so that it names
            // real folders on this platform.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(customer, InstrFile.Replace('\\', '/'))));
            // The instrument file names the configured technique.
            File.WriteAllText(Path.Combine(customer, InstrFile), "<Application_Keys><Key><Name>ConfiguredMSDevice</Name><Value>" + technique + "</Value></Key></Application_Keys>");
            // The plot list lives under install/Config/<folder>.
            string dir = Path.Combine(install, "Config", folder);
            Directory.CreateDirectory(dir);
            // Each plot string becomes the inner XML of one SpectrumPlot element, in the order
            // given.
            File.WriteAllText(Path.Combine(dir, "SpectrumConfig.xml"), "<C><MSTechnique>" + folder + "</MSTechnique>" + string.Concat(plots.Select(p => "<SpectrumPlot>" + p + "</SpectrumPlot>")) + "</C>");
            // The pane is created from the assembly file in bin, and the handle is unwrapped.
            var pane = (SpectrumPaneControl)Activator.CreateInstanceFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AgtVoySpectrumPane.dll"),
                "Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane.SpectrumPaneControl").Unwrap();
            var form = new Form();
            forms.Add(form);
            form.Controls.Add(pane);
            // A failed load shows a message box: close it, so that the test fails instead of waiting.
            var guard = new Timer { Interval = 3000 };
            guard.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
            guard.Start();
            form.Show();
            // DoEvents runs the pending messages, so the pane's load happens before the timer is
            // disposed and the pane is returned.
            Application.DoEvents();
            guard.Dispose();
            return pane;
        }

        /// <summary>
        /// ControlsList is read by reflection as an IDictionary whose values are the plots.
        /// </summary>
        static SpectrumPlot[] Plots(SpectrumPaneControl pane) { return ((IDictionary)TestUtil.Get(pane, "ControlsList")).Values.Cast<SpectrumPlot>().ToArray(); }

        [Fact]
        public void LoadBuildsThePlotsOfTheConfiguredTechnique()
        {
            // A plot without a setting takes the previous plot's; two plots are docked.
            SpectrumPaneControl pane = Show("QTOF", "QTOF", Typed4, "<DecimalPrecision>2</DecimalPrecision>");
            // The first plot has 4 decimal places, and the second, which sets only precision 2,
            // keeps the rest from the first.
            Assert.Equal(new[] { 4, 2 }, Plots(pane).Select(p => p.DecimalPrecision));
            // The docking layout exists only when the technique has its own plot folder.
            Assert.NotNull(TestUtil.Get(pane, "m_PaneLayout"));

            // Another technique takes the core folder's plot, hosted in the pane itself.
            pane = Show("LC", "Core", Typed4);
            // The core folder gives a single plot with no layout, placed as a control of the pane
            // itself.
            Assert.Single(Plots(pane));
            Assert.Null(TestUtil.Get(pane, "m_PaneLayout"));
            Assert.Contains(pane.Controls.Cast<Control>(), c => c is AxevvaNia.AxSpectrumPlot);
        }

        [Fact]
        public void InitSignalBufferConnectsThePlotsToTheRunningEngine()
        {
            // With the engines shut down before Show, the plot loads disabled.
            Engine(false);
            SpectrumPaneControl pane = Show("QTOF", "QTOF", Typed4);
            SpectrumPlot plot = Plots(pane).Single();
            Assert.False(plot.EnablePlot);

            Engine(true);
            // The private InitSignalBuffer, called with true once the engine runs again, enables
            // the plot and sets its x range to 100–1000.
            TestUtil.Call(pane, "InitSignalBuffer", true);
            Assert.True(plot.EnablePlot);
            Assert.Equal(100, plot.XMin, 3);
            Assert.Equal(1000, plot.XMax, 3);
        }

        [Fact]
        public void SelectingALinePeakZoomsTheOtherPlots()
        {
            SpectrumPlot[] plots = Plots(Show("TOF", "TOF", Typed4, Typed4));
            // Selecting the peak at 622.029 in the first plot must zoom the second plot to a range
            // that holds it and is 1 to 100 wide.
            plots[0].SelectPeak(1, 1, 622.029);
            Assert.InRange(622.029, plots[1].XMin, plots[1].XMax);
            Assert.InRange(plots[1].XMax - plots[1].XMin, 1, 100);
        }

        [Fact]
        public void ReportXmlHoldsThePlotPicturesAndTitles()
        {
            // The default InstrConfig.xml from bin is copied into the customer home under the
            // backslash-joined relative path.
            TestUtil.WriteBoth(Path.Combine(customer, @"instr\default\", "InstrConfig.xml"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "instr", "default", "InstrConfig.xml")));
            var options = new Options();
            object result;
            string error;
            // The command must return true; error is the failure message. It fills
            // options.XmlSourceFilePath with the report XML file.
            Assert.True(((ITallalorVoyConsolePane)Show("LC", "Core", Typed4)).ExecuteCommand("GetReportXmlPath", new object[] { new RdlReportManager(), options }, out result, out error), error);

            XDocument xml = XDocument.Load(options.XmlSourceFilePath);
            // Exactly one RtpPane row, for the single core plot.
            XElement row = xml.Descendants("RtpPane").Single();
            Assert.Equal("MS (1)", (string)row.Element("Title"));
            Assert.Contains("peaks 622.0500", (string)row.Element("Details"));
            Assert.Equal("Data file is not yet acquiring.", (string)xml.Descendants("DataFileName").Single());
            // ImagePath is a URI; LocalPath turns it into a file path, and the picture must be 640
            // pixels wide.
            using (Image picture = Image.FromFile(new Uri((string)row.Element("ImagePath")).LocalPath))
                Assert.Equal(640, picture.Width);
        }

        [Fact]
        public void GenerateReportNeedsTheContextsPermission()
        {
            SpectrumPaneControl pane = Show("LC", "Core", Typed4);
            // A context that refuses every action.
            var context = new Context { CanExecute = false };
            ((ITallalorVoyContext)pane).SetContext(context);
            object result;
            string error;
            // The command still returns true when refused; what is checked is that the context was
            // asked exactly once, for SpectrumPane.GenerateReport.
            Assert.True(((ITallalorVoyConsolePane)pane).ExecuteCommand("GenerateReport", null, out result, out error));
            Assert.Equal(new[] { "SpectrumPane.GenerateReport" }, context.Asked);
        }

        [Fact]
        public void ClosingSavesTheDockLayoutToTheCustomerHome()
        {
            // The layout is saved in the customer home. The root element's text is itself XML,
            // parsed again to count one Pane per plot.
            string saved = Path.Combine(customer, "SpectrumConfig.xml");
            Assert.True(((ITallalorVoyConsolePane)Show("QTOF", "QTOF", Typed4, Typed4)).PerformClosingOperations());
            Assert.Equal(2, XElement.Parse(XDocument.Load(saved).Root.Value).Elements("Pane").Count());

            // The core configuration saves no layout.
            File.Delete(saved);
            // Closing the core configuration returns true but writes no layout file.
            Assert.True(((ITallalorVoyConsolePane)Show("LC", "Core", Typed4)).PerformClosingOperations());
            Assert.False(File.Exists(saved));
        }

        [Fact]
        public void ContextDecidesWhetherThePaneIsEnabled()
        {
            // Made directly rather than through Show, so it has no form and no plot configuration.
            var pane = new SpectrumPaneControl();
            var context = (ITallalorVoyContext)pane;
            bool ready;
            string reason;
            // ReadyToSwitch must both return true and set ready.
            Assert.True(context.ReadyToSwitch(new Context(), out ready, out reason) && ready);
            context.SetContext(new Context { EnablePane = false });
            // Refusing SpectrumPane.EnablePane disables the pane; a context that allows it enables
            // the pane again.
            Assert.False(pane.Enabled);
            context.SetContext(new Context());
            Assert.True(pane.Enabled);
            // A null context throws TallalorVoyException.
            Assert.Throws<TallalorVoyException>(() => context.SetContext(null));
        }
    }
}
