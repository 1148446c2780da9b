/*
 * These tests drive a dynamic MRM editor form through reflection, because its type and most
 * members are non-public. The form is created with Activator, its fields are read with
 * TestUtil.Get, and its methods are invoked through Call. Each test first makes a customer home
 * with an instr/default folder. It then writes a method built from Segment and Method into a
 * method folder and calls PopulateTable. That call fills the editor's DataSet with a row per scan
 * element, each with its average dwell, plus rows of named statistics. Other tests cover the
 * settling delay read from hardware parameters, splitting into several methods and saving them,
 * merging another method, options kept between editors, layout, compound name tags, and the
 * environment's version reading.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Agilent.MassSpectrometry.QQQ.UI;
using Tests.P004;
using Xunit;
using EditorData = Agilent.MassSpectrometry.QQQ.UI.DataSet;

namespace Tests.P058
{
    /// <summary>The dynamic MRM editor (an internal form) as its host would drive it, on methods made in a customer home.</summary>
    public class DMRMEditorTests
    {
        /// <summary>
        /// Wide enough to reach private, internal and static members.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// The assembly of the public interface, used to load the internal types by full name.
        /// </summary>
        static readonly Assembly Ui = typeof(IDMRMEditor).Assembly;

        /// <summary>A new customer home with its instr/default folder (where the editor keeps its settings).</summary>
        static string NewHome()
        {
            // The returned home path is extended by plain string concatenation, and the
            // environment test expects CustomerHome to equal it.
            string home = QqqMethodFiles.NewCustomerHome();
            Directory.CreateDirectory(home + "instr/default");
            return home;
        }

        /// <summary>
        /// Builds one DynamicMRM scan segment holding a single primary transition. It is scheduled
        /// at rt with a 1 min window and a 500 ms cycle, so it is active from rt - 0.5 to rt + 0.5
        /// min. Fragmentor, collision energy and resolutions are fixed.
        /// </summary>
        static string Segment(int index, string name, double ms1, double ms2, double rt)
        {
            return "<scanSegment><index>" + index + "</index><scanType>DynamicMRM</scanType><isTriggeredMRM>false</isTriggeredMRM>" +
                "<numtMRMRepeats>0</numtMRMRepeats><ionPolarity>Positive</ionPolarity><scheduledTime>" + rt + "</scheduledTime>" +
                "<timeWindow>1</timeWindow><scheduledSetting>MinCycleTime=500</scheduledSetting><scanElements><scanElement>" +
                "<compoundName>" + name + "</compoundName><compoundGroup>G</compoundGroup><isISTD>false</isISTD><ms1Res>Unit</ms1Res>" +
                "<ms2Res>Unit</ms2Res><ms1LowMz>" + ms1 + "</ms1LowMz><ms2LowMz>" + ms2 + "</ms2LowMz><isPrimaryMRM>true</isPrimaryMRM>" +
                "<isTriggerMRM>false</isTriggerMRM><fragmentor>90</fragmentor><collisionEnergy>10</collisionEnergy><cellAccVoltage>4</cellAccVoltage>" +
                "<triggerMRMInfo><triggerMRMThreshold>0</triggerMRMThreshold><triggerEntranceDelayTime>0</triggerEntranceDelayTime>" +
                "<triggerDelayTime>0</triggerDelayTime><triggerWindow>0</triggerWindow></triggerMRMInfo></scanElement></scanElements></scanSegment>";
        }

        /// <summary>
        /// Puts all segments into a single time segment.
        /// </summary>
        static string Method(params string[] segments)
        {
            return "<MSAcqMethod><timeSegments><timeSegment><index>1</index><scanSegments>" + string.Join("", segments) +
                "</scanSegments></timeSegment></timeSegments></MSAcqMethod>";
        }

        /// <summary>A at 2.0 and B at 2.2 min overlap (1 min windows), C at 6 min stands alone.</summary>
        static readonly string ThreeCompounds = Method(Segment(1, "A", 100, 50, 2), Segment(2, "B", 200, 80, 2.2), Segment(3, "C", 300, 90, 6));

        static Form NewEditor()
        {
            // The form's constructor takes one bool, and false is passed here.
            return (Form)Activator.CreateInstance(Ui.GetType("Agilent.MassSpectrometry.QQQ.UI.DMRMEditorForm"), new object[] { false });
        }

        static object Call(object target, string name, params object[] args)
        {
            // The overload is chosen by the arguments' runtime types, so no argument may be null.
            // TargetInvocationException is unwrapped so that failures show the editor's own
            // exception.
            try { return target.GetType().GetMethod(name, All, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        static object Option(Form editor, string name, object value)
        {
            // Enum options may be given by member name and are parsed. Other values are set as
            // given, so their type must match the property, as with int 2 versus double 7.0.
            object options = TestUtil.Get(editor, "dmrmOptions");
            PropertyInfo property = options.GetType().GetProperty(name);
            property.SetValue(options, value is string && property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, (string)value) : value);
            return options;
        }

        static EditorData Data(Form editor) { return (EditorData)TestUtil.Get(editor, "dataSet"); }

        static double AverageDwell(Form editor, string compound)
        {
            // Single fails if the compound has more or fewer than one transition row.
            return Data(editor).DynamicMRMMethod.Rows.Cast<EditorData.DynamicMRMMethodRow>().Single(r => r.CompoundName == compound).AverageDwell;
        }

        [Fact]
        public void PopulateTable_SchedulesTheMethodsTransitions()
        {
            NewHome();
            using (Form editor = NewEditor())
            {
                // This overload takes a method folder path. Another takes an XmlDocument, as used
                // in AddCompounds.
                Assert.True((bool)Call(editor, "PopulateTable", QqqMethodFiles.NewMethodFolder(ThreeCompounds)));

                Assert.Equal(3, Data(editor).DynamicMRMMethod.Count);
                // Statistic names map to their value text. The first value is 3, one per
                // transition, and 2 appears because A and B overlap.
                var statistics = Data(editor).DynamicMRMStatistics.Rows.Cast<System.Data.DataRow>().ToDictionary(r => (string)r["Name"], r => (string)r["Value"]);
                Assert.Equal("3", statistics.Values.First());
                Assert.Contains("2", statistics.Values);
                // A is alone from 1.5 to 1.7 min and shares the 500 ms cycle with B up to 2.5 min; each step costs the
                // quadrupoles' default 3.5 ms settling delay.
                Assert.Equal((496.5 + 246.5) / 2, AverageDwell(editor, "A"), 6);
                Assert.Equal(496.5, AverageDwell(editor, "C"), 6);
            }
        }

        [Fact]
        public void ViewDMRM_OpensTheEditorWhoseStatisticsGiveTheDwellAndCycleTimesInMilliseconds()
        {
            NewHome();
            string method = QqqMethodFiles.NewMethodFolder(ThreeCompounds);
            // ViewDMRM does not return until the editor closes. A timer on the UI thread therefore
            // reads the statistics grid meanwhile and presses Cancel.
            IDMRMEditor host = new DMRMEditor { FAIMSSupported = false };
            System.Collections.Generic.Dictionary<string, string> statistics = null;
            using (var timer = new Timer { Interval = 100 })
            {
                // The user reads the statistics of the open editor, then closes it.
                timer.Tick += (s, e) =>
                {
                    Form editor = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DMRMEditorForm" && f.Visible);
                    // The statistics != null guard makes the timer read the grid once and ignore
                    // later ticks.
                    if (editor == null || statistics != null)
                        return;
                    var grid = (Infragistics.Win.UltraWinGrid.UltraGrid)TestUtil.Get(editor, "ultraGridStatistics");
                    statistics = grid.Rows.ToDictionary(r => r.Cells["Name"].Text, r => r.Cells["Value"].Text);
                    ((Button)TestUtil.Get(editor, "btnCancel")).PerformClick();
                };
                timer.Start();
                // Closing with Cancel makes ViewDMRM return an empty string.
                Assert.Equal("", host.ViewDMRM(method, method));
            }
            // Two compounds share the 500 ms cycle at most (246.5 ms each), C has it alone (496.5 ms); cutting the
            // shortest dwell to the 5 ms allowed would leave 500 - 2 * 241.5 ms.
            Assert.Equal(246.5, double.Parse(statistics["Minimum dwell time (msec):"]));
            Assert.Equal(496.5, double.Parse(statistics["Maximum dwell time (msec):"]));
            Assert.Equal(17.0, double.Parse(statistics["Minimum cycle time (msec):"]));
        }

        [Fact]
        public void SettlingDelay_ComesFromTheInstrumentsHardwareParameters()
        {
            string home = NewHome();
            // The device driver file names the hardware parameter file that the settling delay is
            // read from.
            File.WriteAllText(home + "instr/default/qqqdevicedriver.xml", "<QQQDeviceDriver><hwParamFile>hw.xml</hwParamFile></QQQDeviceDriver>");
            // Builds hardware parameters with the same offset and zero gain, upward and downward,
            // for both ms1 and ms2.
            Func<int, string> madly = offset => "<QQQHWParams><MADLY>" + string.Concat(new[] { "ms1", "ms2" }.Select(q => "<" + q + ">" +
                "<upwards><offset>" + offset + "</offset><gain>0</gain></upwards><downwards><offset>" + offset + "</offset><gain>0</gain></downwards></" + q + ">")) +
                "</MADLY></QQQHWParams>";
            // An offset of 1000 microseconds gives a 1 ms delay. A then dwells 500 - 1 = 499 ms
            // alone and 250 - 1 = 249 ms while shared.
            File.WriteAllText(home + "instr/default/hw.xml", madly(1000));
            try
            {
                using (Form editor = NewEditor())
                {
                    Call(editor, "PopulateTable", QqqMethodFiles.NewMethodFolder(ThreeCompounds));
                    Assert.Equal((499.0 + 249.0) / 2, AverageDwell(editor, "A"), 6);
                }
            }
            finally
            {
                // The coefficients are kept for the process: back to the defaults.
                File.WriteAllText(home + "instr/default/hw.xml", madly(3500));
                // Reloading with offset 3500 restores the 3.5 ms delay the other tests expect.
                Ui.GetType("Agilent.MassSpectrometry.QQQ.UI.QQQMADLY").GetMethod("Load").Invoke(null, null);
            }
        }

        [Fact]
        public void SettlingDelay_TakesAFractionalGain()
        {
            string home = NewHome();
            File.WriteAllText(home + "instr/default/qqqdevicedriver.xml", "<QQQDeviceDriver><hwParamFile>hw.xml</hwParamFile></QQQDeviceDriver>");
            Func<string, string> madly = gain => "<QQQHWParams><MADLY>" + string.Concat(new[] { "ms1", "ms2" }.Select(q => "<" + q + ">" +
                "<upwards><offset>3500</offset><gain>" + gain + "</gain></upwards><downwards><offset>3500</offset><gain>" + gain + "</gain></downwards></" + q + ">")) +
                "</MADLY></QQQHWParams>";
            // Calculate is called directly here, so Load is invoked by hand to read the new gain
            // first.
            Type qqqMadly = Ui.GetType("Agilent.MassSpectrometry.QQQ.UI.QQQMADLY");
            File.WriteAllText(home + "instr/default/hw.xml", madly("0.5"));
            try
            {
                qqqMadly.GetMethod("Load").Invoke(null, null);
                // ms1 goes 100 to 200, ms2 stays: 3500 + 0.5 * 100 microseconds.
                Assert.Equal(3.55, (double)qqqMadly.GetMethod("Calculate").Invoke(null, new object[] { 100.0, 200.0, 50.0, 50.0 }), 6);
            }
            finally
            {
                // The coefficients are kept for the process: back to the defaults.
                File.WriteAllText(home + "instr/default/hw.xml", madly("0"));
                qqqMadly.GetMethod("Load").Invoke(null, null);
            }
        }

        [Fact]
        public void SplitEqually_KeepsHeavyAndLightTogether_AndSavesEachMethod()
        {
            string home = NewHome();
            // Two Pep_Light transitions and one Pep_Heavy all sit at 2 min. X is at 3 min and Y at
            // 4 min.
            string method = QqqMethodFiles.NewMethodFolder(Method(Segment(1, "Pep_Light", 500, 100, 2), Segment(2, "Pep_Light", 500, 200, 2),
                Segment(3, "Pep_Heavy", 505, 105, 2), Segment(4, "X", 300, 50, 3), Segment(5, "Y", 310, 60, 4)));
            string output = Path.Combine(home, "split");
            Directory.CreateDirectory(output);
            using (Form editor = NewEditor())
            using (var timer = new Timer { Interval = 100 })
            {
                // The editor is set to split equally into two methods written under the output
                // folder.
                Option(editor, "IsSplitMethod", true);
                Option(editor, "SplitType", "splitType_EquallyTo");
                Option(editor, "NumberofNewMethods", 2);
                Option(editor, "SplitMethodPath", output);
                editor.GetType().GetProperty("MethodPath").SetValue(editor, method);
                Call(editor, "PopulateTable", method);

                var methodOf = Data(editor).DynamicMRMMethod.Rows.Cast<EditorData.DynamicMRMMethodRow>().ToLookup(r => r.MethodID, r => r.CompoundName);
                // Light and heavy forms of the peptide stay together in method 1 with Y. X is
                // alone in method 2, so the split methods need not hold equal row counts.
                Assert.Equal(new[] { "Pep_Light", "Pep_Light", "Pep_Heavy", "Y" }, methodOf[1]);
                Assert.Equal(new[] { "X" }, methodOf[2]);

                // The user closes the summary message.
                timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != editor).ToList()) f.Close(); };
                timer.Start();
                // SaveMethods shows a summary message, and the timer closes every other open form
                // so the call can return.
                Assert.True((bool)TestUtil.Call(editor, "SaveMethods"));
            }
            var second = new XmlDocument();
            // Each split method is saved as its own M_Split_Method_00n.m folder holding 192_1.xml.
            second.Load(Path.Combine(output, "M_Split_Method_002.m", "192_1.xml"));
            Assert.Equal("X", second.SelectSingleNode("//compoundName").InnerText);
            // Splitting on the tag yields one more piece than there are tags, so method 1 holds 4
            // compound names.
            Assert.Equal(4, File.ReadAllText(Path.Combine(output, "M_Split_Method_001.m", "192_1.xml")).Split(new[] { "<compoundName>" }, StringSplitOptions.None).Length - 1);

            // The same split on a system whose decimal separator is a comma.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma, and the same grouping must still come
            // out, with X alone in method 2.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                using (Form editor = NewEditor())
                {
                    Option(editor, "IsSplitMethod", true);
                    Option(editor, "SplitType", "splitType_EquallyTo");
                    Option(editor, "NumberofNewMethods", 2);
                    Call(editor, "PopulateTable", method);
                    Assert.Equal(new[] { "X" }, Data(editor).DynamicMRMMethod.Rows.Cast<EditorData.DynamicMRMMethodRow>().Where(r => r.MethodID == 2).Select(r => r.CompoundName));
                }
            }
            finally
            {
                // Restores the thread culture so later tests on this thread read numbers as
                // before.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SplitMethod_TheRowMenuMovesTheSelectedRowToAnotherSplitMethod()
        {
            NewHome();
            using (Form editor = NewEditor())
            {
                Option(editor, "IsSplitMethod", true);
                Option(editor, "SplitType", "splitType_EquallyTo");
                Option(editor, "NumberofNewMethods", 2);
                Call(editor, "PopulateTable", QqqMethodFiles.NewMethodFolder(ThreeCompounds));
                // The form is shown so the grid creates its rows before they are read.
                editor.Show();
                var grid = (Infragistics.Win.UltraWinGrid.UltraGrid)TestUtil.Get(editor, "ultraGridScanSegments");
                grid.Refresh();
                // Equal splitting puts A and C in method 1 and B in method 2. The grid lists
                // method 1's rows.
                Assert.Equal(new[] { "A", "C" }, grid.Rows.Select(r => r.Cells["CompoundName"].Text));

                // The user selects A and right-clicks it: the menu offers the other split method, with its MRMs.
                grid.Rows[0].Selected = true;
                // The row height is approximated. A y of one and a half rows lands on the first
                // data row below the header.
                int rowHeight = grid.Font.Height + 6;
                // OnMouseDown is invoked directly to raise the right click that builds the row's
                // context menu.
                TestUtil.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 30, rowHeight * 3 / 2, 0));
                ToolStripItem move = grid.ContextMenuStrip.Items.Cast<ToolStripItem>().Single();
                Assert.Equal("Split Method 2 (MRMs = 1)", move.Text);
                move.PerformClick();

                // After the move A belongs to method 2, and the first statistic of method 1 drops
                // to 1, as only C is left.
                Assert.Equal(2, Data(editor).DynamicMRMMethod.Rows.Cast<EditorData.DynamicMRMMethodRow>().Single(r => r.CompoundName == "A").MethodID);
                Assert.Equal("1", (string)Data(editor).DynamicMRMStatistics.Rows[0]["Value"]);
                editor.Close();
            }
        }

        [Fact]
        public void AddCompounds_MergesAnotherMethod_WithoutRepeats()
        {
            NewHome();
            using (Form editor = NewEditor())
            {
                Call(editor, "PopulateTable", QqqMethodFiles.NewMethodFolder(ThreeCompounds));
                var other = new XmlDocument();
                other.LoadXml(Method(Segment(1, "C", 300, 90, 6), Segment(2, "D", 400, 95, 8)));

                // CombineXML takes the loaded method's XML text, the other document and a
                // Hashtable. The repeated C is dropped and D is appended as segment index 4.
                var combined = (XmlDocument)Call(editor, "CombineXML", (string)TestUtil.Get(editor, "_qqqMethod"), other, new Hashtable());
                Call(editor, "PopulateTable", combined);

                Assert.Equal(new[] { "A", "B", "C", "D" }, Data(editor).DynamicMRMMethod.Rows.Cast<EditorData.DynamicMRMMethodRow>().Select(r => r.CompoundName));
                Assert.Equal("4", combined.SelectNodes("//scanSegment/index")[3].InnerText);
            }
        }

        [Fact]
        public void Options_SavedOnClosing_AreTheNextEditorsStart()
        {
            NewHome();
            using (Form editor = NewEditor())
            {
                // Closing the editor stores these options. The next editor must start with 7 in
                // the dwell box and index 2 in the split combo.
                Option(editor, "SplitType", "splitType_MinDwellTime");
                Option(editor, "MinimumDwellTime", 7.0);
                editor.Show();
                editor.Close();
            }
            using (Form editor = NewEditor())
            {
                Assert.Equal("7", ((Control)TestUtil.Get(editor, "txtMinDwell")).Text);
                Assert.Equal(2, ((ComboBox)TestUtil.Get(editor, "cmbSplitBy")).SelectedIndex);
            }
        }

        [Fact]
        public void TheBottomButtonsAreInsideTheWindow()
        {
            NewHome();
            using (Form editor = NewEditor())
            {
                editor.Show();
                // DoEvents lets the shown form lay out its controls before their bounds are
                // measured.
                Application.DoEvents();
                var panel = (Control)TestUtil.Get(editor, "pnlBottom");
                foreach (string name in new[] { "btnSplitMethod", "btnAddCompounds", "btnResetDefault", "btnCancel" })
                {
                    var button = (Button)TestUtil.Get(editor, name);
                    System.Drawing.Rectangle shown = button.RectangleToScreen(button.ClientRectangle);
                    // Each button's screen rectangle must lie inside both the bottom panel and the
                    // form's client area.
                    Assert.True(panel.RectangleToScreen(panel.ClientRectangle).Contains(shown) && editor.RectangleToScreen(editor.ClientRectangle).Contains(shown), name);
                }
                editor.Close();
            }
        }

        [Fact]
        public void StatisticsGrid_ShowsNamesAndValuesWithoutHeaders_TheErrorOnlyAsTheRowsToolTip()
        {
            NewHome();
            using (Form editor = NewEditor())
            {
                // A maximum of 1 concurrent MRM is exceeded by the overlap of A and B, which makes
                // 2.
                Option(editor, "MaximumConcurrentMRMs", 1);
                Call(editor, "PopulateTable", QqqMethodFiles.NewMethodFolder(ThreeCompounds));
                editor.Show();
                var grid = (Infragistics.Win.UltraWinGrid.UltraGrid)TestUtil.Get(editor, "ultraGridStatistics");
                grid.Refresh();

                // What is drawn along the first row, from the grid's top left corner across.
                var drawn = Enumerable.Range(0, grid.ClientSize.Width).Select(x => grid.DisplayLayout.UIElement.ElementFromPoint(new System.Drawing.Point(x, 2)))
                    .Where(e => e != null).Distinct().ToList();
                Assert.Equal(new[] { "Name", "Value" }, drawn.Select(e => (e as Infragistics.Win.UltraWinGrid.CellUIElement)?.Cell.Column.Key ?? e.GetType().Name));
                // Exactly one statistics row carries a tooltip. It holds the error while its value
                // cell still reads 2.
                var concurrent = grid.Rows.Single(r => r.ToolTipText != null);
                Assert.Equal("Concurrent MRMs should be at most 1!", concurrent.ToolTipText);
                Assert.Equal("2", concurrent.Cells["Value"].Text);
                editor.Close();
            }
        }

        [Fact]
        public void CompoundName_RemovingATag_CutsThatWholeTagAndKeepsANameWithoutIt()
        {
            // ISTD and Group are nested classes of CompoundNamingConventions, each with a static
            // Remove taking the compound name.
            Func<string, string, string> remove = (cls, name) => (string)Ui.GetType("Agilent.MassSpectrometry.QQQ.UI.CompoundNamingConventions+" + cls).GetMethod("Remove").Invoke(null, new object[] { name });

            // Only the whole istd tag is cut, and the group tag is kept. A name without the tag
            // comes back unchanged.
            Assert.Equal("Codeine<g:Opiates>", remove("ISTD", "Codeine<istd:D3-Codeine><g:Opiates>"));
            Assert.Equal("Codeine<g:Opiates>", remove("ISTD", "Codeine<g:Opiates>"));
            Assert.Equal("Codeine<istd:D3-Codeine>", remove("Group", "Codeine<istd:D3-Codeine>"));
        }

        [Fact]
        public void Environment_ReadsTheInstalledQuantVersion()
        {
            string home = NewHome();
            TestUtil.SetRegistry(@"SOFTWARE\Agilent\MassHunter\Workstation\Quant\Version", "Release", "B.03.02");
            // The true argument lets Activator use the type's non-public constructor.
            var environment = (IEnvironment)Activator.CreateInstance(Ui.GetType("Agilent.MassSpectrometry.QQQ.UI.MSEnvironmentObject"), true);

            Assert.Equal(home, environment.CustomerHome);
            // The release string B.03.02 is expected as one packed integer: 1 shifted left by 24,
            // plus 3 shifted left by 10, plus 2.
            Assert.Equal((1 << 24) + (3 << 10) + 2, environment.QuantVersion);
        }
    }
}
