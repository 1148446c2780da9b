/*
 * Drives the actuals pane the way the console does. Each test points the acquisition home and
 * customer home registry values at fresh temp folders, writes an instrument configuration with an
 * LC pump and a Q-TOF, and obtains the acquisition engine from the launcher. A test may seed the
 * saved selection file, then create the pane and show it in a form. It calls private poll and
 * event handlers by reflection and checks grid rows, colors, saved XML, the update timer and help
 * mappings. Modal dialogs are handled by a timer that finds the open modal form while the blocking
 * call runs, and Dispose closes the forms and restores the two saved registry values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.Actual;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.SelriTra;
using AgtVoyAcgEngLib;
using AgtVoyEngLauncherLib;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Xunit;

namespace Tests.P102
{
    /// <summary>
    /// Init options handed to the pane; the tests set only ApplicationId.
    /// </summary>
    class Options : ITallalorVoyInitOptions
    {
        public InstrumentMode InstrumentMode { get; set; }
        public string ApplicationId { get; set; }
        public bool IsReadOnly { get; set; }
    }

    /// <summary>
    /// Command information for Execute; the tests set only CommandID.
    /// </summary>
    class Command : IVoyCommandInfo
    {
        public string CommandID { get; set; }
        public string CommandOwner { get; set; }
        public object[] Parameters { get; set; }
        public string Requester { get; set; }
    }

    /// <summary>
    /// Tests in the Registry collection never run in parallel with each other, which matters
    /// because they rewrite shared registry values.
    /// </summary>
    [Collection("Registry")]
    public class ActualsPaneTests : IDisposable
    {
        /// <summary>
        /// G is the Globals type of the PelriBex assembly, looked up by name; its static fields
        /// give the registry key paths used below.
        /// </summary>
        static readonly Type G = typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        /// <summary>
        /// Field initializers run before the constructor, so both keys are available when it writes
        /// the registry.
        /// </summary>
        readonly string acqKey = (string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), baseKey = (string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null);
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own install and
        /// customer folders.
        /// </summary>
        readonly string install = TestUtil.TempDir(), customer = TestUtil.TempDir();
        /// <summary>
        /// Registry values held before the test, kept for Dispose; a null value means nothing is
        /// restored.
        /// </summary>
        readonly object oldHome, oldCustomer;
        readonly List<Form> forms = new List<Form>();
        readonly IAgtVoyAcqEng engine;

        public ActualsPaneTests()
        {
            oldHome = TestUtil.SetRegistry(acqKey, "Home", install);
            oldCustomer = TestUtil.SetRegistry(baseKey, "CustomerHome", customer);
            // and under the key as part 062 spells it (it finds the instrument configuration): Mono keeps one value cache per spelling.
            TestUtil.SetRegistry((string)typeof(Agilent.MassSpectrometry.Optimator.DataAccessManager.TallalorDataAccessManager).Assembly
                .GetType("Agilent.MassSpectrometry.Optimator.DataAccessManager.Globals").GetField("AGTOPT_AGILENT_MASSHUNTER").GetValue(null), "CustomerHome", customer);
            // The configured instrument: an LC pump and a Q-TOF; the acquisition engine runs.
            TestUtil.WriteBoth(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName><DisplayName>LC Pump</DisplayName></VoyModule>" +
                "<VoyModule><DevID>QTOF_MS_1</DevID><DevName>QTOF</DevName><DisplayName>Q-TOF MS</DisplayName><isRCDevice>false</isRCDevice></VoyModule>" +
                "</VoyModuleList></instrDevice></InstrConfig>");
            // SavedFile lives in this appstore folder, which must exist before Save writes into
            // it.
            Directory.CreateDirectory(Path.Combine(customer, "appstore"));
            object o = null;
            // The launcher returns the engine through a ref object, which is cast to the engine
            // interface; tests later feed device readings through it.
            new AgtVoyEngLauncherClass().GetEngine("AcqEng", ref o);
            engine = (IAgtVoyAcqEng)o;
        }

        public void Dispose()
        {
            forms.ForEach(f => f.Dispose());
            if (oldHome != null) TestUtil.SetRegistry(acqKey, "Home", oldHome);
            if (oldCustomer != null) TestUtil.SetRegistry(baseKey, "CustomerHome", oldCustomer);
        }

        string SavedFile { get { return Path.Combine(customer, "appstore", "ActualPaneData.xml"); } }

        /// <summary>Saves a selection of actuals (device, actual, upper limit or null) as the pane keeps it.</summary>
        void Save(params object[] rows)
        {
            var ds = new DSActuals();
            // Rows come in triples of device id, actual id and upper limit; for example
            // Save("Pump_1", "Pressure", 10) makes one row with UniqueId Pump_1: Pressure, Sort 0
            // and UpperLimit 10.
            for (int i = 0; i < rows.Length; i += 3)
            {
                var row = ds.Actuals.NewActualsRow();
                row.DeviceId = (string)rows[i];
                row.ActualId = row.DisplayName = (string)rows[i + 1];
                row.UniqueId = row.DeviceId + ": " + row.ActualId;
                row.ForeColor = row.ValueForeColor = Color.Black.ToArgb();
                row.BackColor = row.ValueBackColor = Color.White.ToArgb();
                // Sort takes the index where each triple starts (0, 3, 6 and so on), which keeps
                // the order in which the rows were passed.
                row.Sort = i;
                row.AllowLimit = true;
                // A null limit leaves UpperLimit unset rather than zero; Convert.ToDecimal accepts
                // the boxed ints the tests pass.
                if (rows[i + 2] != null) row.UpperLimit = Convert.ToDecimal(rows[i + 2]);
                ds.Actuals.AddActualsRow(row);
            }
            ds.WriteXml(SavedFile);
        }

        /// <summary>Creates the pane as the console does (by assembly file and class from its pane line), inits it and shows it.</summary>
        ActualsPaneControl Pane()
        {
            // Unwrap yields the object itself because CreateInstanceFrom creates it in the current
            // domain.
            var pane = (ActualsPaneControl)Activator.CreateInstanceFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelriTra.dll"),
                "Agilent.MassSpectrometry.LCMSAcquisition.SelriTra.ActualsPaneControl").Unwrap();
            ((ITallalorVoyConsolePane)pane).Init(new Options { ApplicationId = "Console" });
            var form = new Form();
            forms.Add(form);
            form.Controls.Add(pane);
            // Showing the form and processing pending messages once lets the pane finish setting
            // up before the test inspects it.
            form.Show();
            Application.DoEvents();
            return pane;
        }

        static UltraGrid Grid(Control owner, string name) { return (UltraGrid)TestUtil.Get(owner, name); }

        /// <summary>
        /// Each row is rendered as Parameter = Value, the format the assertions compare, for
        /// example LC Pump: Pressure = 0.0 bar.
        /// </summary>
        static string[] Shown(UltraGrid grid) { return grid.Rows.Select(r => r.Cells["Parameter"].Value + " = " + r.Cells["Value"].Value).ToArray(); }

        /// <summary>Runs the action on the modal form that opens while the call runs (it must close it), and returns the call's result.</summary>
        static T WhileModal<T>(Func<T> call, Action<Form> action)
        {
            // A WinForms timer ticks through the message loop that the modal dialog runs, so the
            // tick reaches the dialog while call is blocked showing it.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The last visible modal form is taken as the dialog; ticks before it opens return
                // without doing anything.
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (modal == null) return;
                // Stopped before acting so that another tick can't start a second action while
                // this one runs.
                timer.Stop();
                // Closing the dialog if it is still open lets call return, even when action
                // throws.
                try { action(modal); } finally { if (modal.Visible) modal.Close(); }
            };
            timer.Start();
            try { return call(); } finally { timer.Dispose(); }
        }

        [Fact]
        public void PollShowsTheEngineReadingsAndMarksValuesOutOfLimits()
        {
            // The pump's solvent B reads 1.5 (above its limit of 1), its pressure reads idle; an actual of a module no
            // longer configured is dropped from the saved selection.
            Save("Pump_1", "SolventB", 1, "Pump_1", "Pressure", 10, "ALS_1", "Temperature", null);
            // The engine takes parallel arrays of ids and values by ref; here SolventB gets 1.5,
            // above its saved limit of 1.
            Array ids = new[] { "SolventB" }, values = new object[] { 1.5 };
            engine.SetDeviceResourceProperty("Pump_1", "status", ref ids, ref values);

            ActualsPaneControl pane = Pane();
            // Calling the private poll by reflection runs one poll immediately; the cast makes the
            // null a single argument instead of a null argument array.
            TestUtil.Call(pane, "PollActuals", (object)null);

            UltraGrid grid = Grid(pane, "gridActuals");
            Assert.Equal(new[] { "LC Pump: SolventB = 1.5 %", "LC Pump: Pressure = 0.0 bar" }, Shown(grid));
            // MistyRose marks the value outside its limit, while the value within its limit keeps
            // a white background.
            Assert.Equal(new[] { Color.MistyRose.ToArgb(), Color.White.ToArgb() }, grid.Rows.Select(r => r.Cells["Value"].Appearance.BackColor.ToArgb()));
        }

        [Fact]
        public void AnActualGoneForOneDeviceStaysSelectedForAnother()
        {
            // The Q-TOF has no Pressure actual; the pump's Pressure stays in the selection.
            Save("QTOF_MS_1", "Pressure", null, "Pump_1", "Pressure", null);
            ActualsPaneControl pane = Pane();
            TestUtil.Call(pane, "PollActuals", (object)null);
            Assert.Equal(new[] { "LC Pump: Pressure = 0.0 bar" }, Shown(Grid(pane, "gridActuals")));
        }

        [Fact]
        public void AnUnreadableSavedSelectionStartsEmptyAndPolls()
        {
            // The saved file holds text that isn't XML; Init must not fail because of it.
            File.WriteAllText(SavedFile, "not a selection");
            ActualsPaneControl pane = Pane();
            Assert.Empty(Grid(pane, "gridActuals").Rows);
            // The update timer exists, so polling was set up despite the bad file.
            Assert.NotNull(TestUtil.Get(pane, "_tmrValueUpdater"));
        }

        [Fact]
        public void SetupDialogAddsTheChosenActualsInTheOrderShown()
        {
            ActualsPaneControl pane = Pane();
            // seen collects enabled states from inside the dialog so they are asserted after it
            // closes.
            var seen = new List<bool>();
            bool done = WhileModal(() => pane.ShowActualsSetup(), dlg =>
            {
                var tree = (UltraTree)TestUtil.Get(dlg, "treeDevice");
                TextBox lower = (TextBox)TestUtil.Get(dlg, "txtLowerLimit"), upper = (TextBox)TestUtil.Get(dlg, "txtUpperLimit");
                // The pump's flow and pressure, then the Q-TOF's gas temperature, which is moved to the top.
                foreach (UltraTreeNode node in tree.Nodes.First(n => n.Key == "Pump_1").Nodes.Where(n => n.Text != "SolventB"))
                    tree.SelectedNodes.Add(node);
                // Private click handlers are called by reflection with a null sender and empty
                // arguments, as a click would call them.
                TestUtil.Call(dlg, "btnAdd_Click", null, EventArgs.Empty);
                UltraTreeNode gasTemp = tree.Nodes.First(n => n.Key == "QTOF_MS_1").Nodes.First(n => n.Text == "GasTemp");
                tree.SelectedNodes.Add(gasTemp);
                TestUtil.Call(dlg, "btnAdd_Click", null, EventArgs.Empty);
                // Read right after adding; false means an actual already added can't be picked
                // again.
                seen.Add(gasTemp.Enabled);
                // Moves the selected actual to the top, giving the order GasTemp, Flow, Pressure
                // that the grid shows.
                TestUtil.Call(dlg, "btnMoveTop_Click", null, EventArgs.Empty);
                // Its upper limit is 300; a lower limit above it is refused until cleared.
                upper.Text = "300";
                // A lower limit of 400 against an upper limit of 300 should disable OK; clearing
                // the lower limit should enable it again.
                lower.Text = "400";
                seen.Add(((Button)TestUtil.Get(dlg, "btnOk")).Enabled);
                lower.Text = "";
                seen.Add(((Button)TestUtil.Get(dlg, "btnOk")).Enabled);
                // OK commits the selection, so ShowActualsSetup returns true.
                TestUtil.Call(dlg, "btnOk_Click", null, EventArgs.Empty);
            });
            // One poll fills in values for the newly added rows.
            TestUtil.Call(pane, "PollActuals", (object)null);

            Assert.True(done);
            // The added actual can't be added again; OK is refused while the limits are wrong.
            Assert.Equal(new[] { false, false, true }, seen);
            Assert.Equal(new[] { "Q-TOF MS: GasTemp = 325 \u00B0C", "LC Pump: Flow = 0.000 mL/min", "LC Pump: Pressure = 0.0 bar" }, Shown(Grid(pane, "gridActuals")));
            // _dtActuals is the pane's private data set, read to check the limits that were
            // stored.
            var gas = ((DSActuals)TestUtil.Get(pane, "_dtActuals")).Actuals.Single(r => r.ActualId == "GasTemp");
            Assert.Equal(300m, gas.UpperLimit);
            // An empty lower limit is stored as null, not as zero.
            Assert.True(gas.IsLowerLimitNull());
        }

        [Fact]
        public void ClosingSavesTheSelectionAndWidthsWithoutValuesAndInitRestoresThem()
        {
            Save("QTOF_MS_1", "VCap", null);
            ActualsPaneControl pane = Pane();
            TestUtil.Call(pane, "PollActuals", (object)null);
            // A changed Parameter width is what the saved grid information is checked against.
            Grid(pane, "gridActuals").Rows.Band.Columns["Parameter"].Width = 250;

            // The closing operations write the selection file that is read back below.
            Assert.True(((ITallalorVoyConsolePane)pane).PerformClosingOperations());

            var saved = new DSActuals();
            saved.ReadXml(SavedFile);
            // The polled VCap value is not kept in the file, and a single version row is written.
            Assert.Equal("", saved.Actuals.Single().Value);
            Assert.Single(saved.VersionInfo);
            Assert.Equal(250, saved.GridInfo.Single(r => r.ColumnName == "Parameter").ColumWidth);
            // A second pane reads the same file, restoring the width and the VCap row, whose value
            // stays empty until a poll.
            UltraGrid again = Grid(Pane(), "gridActuals");
            Assert.Equal(250, again.Rows.Band.Columns["Parameter"].Width);
            Assert.Equal(new[] { "Q-TOF MS: VCap = " }, Shown(again));
        }

        [Fact]
        public void SetupCommandOpensTheSelectionAndClosingStopsThePolling()
        {
            ActualsPaneControl pane = Pane();
            string reason, title = null;
            // Execute blocks while the setup dialog is open; the lambda returns 0 only to fit the
            // Func that WhileModal expects.
            WhileModal(() => { pane.Execute(new Command { CommandID = "ActualsPane.Setup" }, false, out reason); return 0; }, f => title = f.Text);
            Assert.Equal("Instrument Parameters Selection", title);
            // The setup command can't be run asynchronously.
            Assert.Throws<NotSupportedException>(() => pane.ExecuteCommandAsynchronously("ActualsPane.Setup", null, out reason));

            Assert.NotNull(TestUtil.Get(pane, "_tmrValueUpdater"));
            // After ClosePane the update timer field reads null.
            pane.ClosePane();
            Assert.Null(TestUtil.Get(pane, "_tmrValueUpdater"));
        }

        [Fact]
        public void HelpIdsComeFromThePaneHelpXmlAndMissingHelpIsReported()
        {
            ActualsPaneControl pane = Pane();
            // The pane itself is mapped to help id 1102 from the pane help XML.
            Assert.Equal("1102", ((Dictionary<Control, string>)TestUtil.Get(pane, "_helpIDMappings"))[pane]);

            // No help file is installed: F1 tells so.
            var e = new HelpEventArgs(Point.Empty);
            string title = null;
            // The handler is called by reflection with the pane as sender; it shows a box titled
            // Instrument Parameters and marks the event handled.
            WhileModal(() => TestUtil.Call(pane, "HelpRequestedEventHandler", pane, e), f => title = f.Text);
            Assert.Equal("Instrument Parameters", title);
            Assert.True(e.Handled);
        }

        [Fact]
        public void ResourceIdConfigurationHidesAndRenamesActuals()
        {
            // Written under the install folder set as Home: Pressure is hidden, and Flow is
            // renamed Flow rate with limits disallowed.
            TestUtil.WriteBoth(Path.Combine(install, "Configuration\\System\\", "Core\\ResourceIDConfig.xml"), "<ResourceIDConfig>" +
                "<Parameter><DeviceName>Pump</DeviceName><ResourceID>Pressure</ResourceID><ResourceName>status</ResourceName><ActualsHidden>true</ActualsHidden></Parameter>" +
                "<Parameter><DeviceName>Pump</DeviceName><ResourceID>Flow</ResourceID><ResourceName>status</ResourceName><DisplayName>Flow rate</DisplayName><ActualsAllowLimit>false</ActualsAllowLimit></Parameter>" +
                "</ResourceIDConfig>");

            // The data provider is used on its own, without a pane, to list the actual items.
            DSActuals.ActualsDataTable items = new ActualsDataProvider().GetActualItems();

            // Pressure is absent, Flow shows as Flow rate, and the remaining actuals keep their
            // order.
            Assert.Equal(new[] { "LC Pump: Flow rate", "LC Pump: SolventB", "Q-TOF MS: GasTemp", "Q-TOF MS: GasFlow", "Q-TOF MS: Nebulizer", "Q-TOF MS: VCap", "Q-TOF MS: TofVacuum" },
                items.Select(r => r.Parameter));
            Assert.Equal(new[] { false, true }, items.Take(2).Select(r => r.AllowLimit));
            // UniqueId is built from the device id and resource id, not from the display name.
            Assert.Equal("Pump_1: Flow", items.First().UniqueId);
        }
    }
}
