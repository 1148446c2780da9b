/*
 * Opens the audit trail viewer form in the test's own process and checks three things: its method
 * list, its audit trail grid and the text it shows when comparing versions. The constructor builds
 * a methods folder with three entries. Run.m has a current version and saved versions 1 and 2,
 * whose gas temperatures are 350, 300 and 325, plus an AuditTrail.xml. Blank.m has no saved
 * versions. notes.m is a bare directory. Each test calls Show, which opens the viewer, pumps
 * messages once and runs the test's action; meanwhile a timer closes any message box and keeps its
 * text, so the test fails if a box appeared. Tree, Grid and Select reach private controls by
 * reflection through TestUtil.Get, and Compared waits for the comparison text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.MSAcquisition.AgtAuditTrailViewer;
using Infragistics.Win.UltraWinGrid;
using Tests.P095;
using Xunit;

namespace Tests.P020
{
    /// <summary>
    /// The audit trail viewer's window as its Main opens it (Main itself ends its process), on the customer home's methods
    /// folder made with 095's test homes: a method with two saved versions and its audit trail, and a folder without one.
    /// </summary>
    [Collection("Registry")]
    public class AuditTrailViewerTests
    {
        /// <summary>
        /// Every test writes its methods into this folder under the home given by
        /// MethodComparatorTests.Homes(); the pump test takes the folder's parent as that home.
        /// </summary>
        readonly string methods = Path.Combine(MethodComparatorTests.Homes(), "methods");
        /// <summary>
        /// Folder path returned by Method for Run.m; passing it to Show instead of an empty string
        /// limits the tree to this one method.
        /// </summary>
        readonly string run;

        public AuditTrailViewerTests()
        {
            // The current version (Negative, 350) differs from both saved versions, so comparing
            // it with version 2 gives both a polarity change and a gas temperature change.
            run = MethodComparatorTests.Method(Path.Combine(methods, "Run.m"), null, "Polarity", "Negative", "GasTemp", "350");
            // Saved versions live under Versions, in a subfolder named by number; the gas
            // temperature rises from 300 in version 1 to 325 in version 2.
            MethodComparatorTests.Method(Path.Combine(run, "Versions", "1"), null, "Polarity", "Positive", "GasTemp", "300");
            MethodComparatorTests.Method(Path.Combine(run, "Versions", "2"), null, "Polarity", "Positive", "GasTemp", "325");
            // in the order the method pane (120) writes it: the first save's entry renamed to 2, then 1, then the new Current
            File.WriteAllText(Path.Combine(run, "Versions", "AuditTrail.xml"), "<MethodAuditTrail>" + Entry("2", "2024-03-02T11:00:00Z", "Gas temperature") +
                Entry("1", "2024-03-01T10:00:00Z", "Created") + Entry("Current", "2024-03-03T12:00:00Z", "Negative mode") + "</MethodAuditTrail>");
            // A method with no Versions folder or audit trail, which still appears in the list.
            MethodComparatorTests.Method(Path.Combine(methods, "Blank.m"), null);
            // A directory with the .m ending but without the files Method writes; the listing test
            // expects it to be left out.
            Directory.CreateDirectory(Path.Combine(methods, "notes.m"));
        }

        /// <summary>
        /// Builds one AuditTrail element. Every entry uses the same domain-qualified user name, and
        /// the grid test expects only the part after the backslash.
        /// </summary>
        static string Entry(string version, string time, string reason)
        {
            return "<AuditTrail><Version>" + version + "</Version><UserName>LAB\\anna</UserName><DateTime>" + time + "</DateTime><Reason>" + reason + "</Reason></AuditTrail>";
        }

        /// <summary>
        /// The Forms timer ticks on the UI thread, including inside a message box's modal loop. So
        /// a box shown by the viewer is found, its text is stored and it is closed by setting
        /// DialogResult, and the test does not hang. The final Assert.Null runs after the viewer
        /// and timer are disposed.
        /// </summary>
        static void Show(string method, Action<AuditTrailViewer> act)
        {
            // a message box (an error) is closed and its text kept: none is expected
            string message = null;
            using (var answer = new Timer { Interval = 50 })
            using (var viewer = new AuditTrailViewer { Method = method })
            {
                answer.Tick += (s, e) =>
                {
                    // Only a visible form whose type name is MessageBoxForm counts; a tick with no
                    // such form does nothing.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                    if (box == null)
                        return;
                    // The box's private text field is read by reflection and kept for the check
                    // after the action.
                    message = (string)TestUtil.Get(box, "msgbox_text");
                    box.DialogResult = DialogResult.OK;
                };
                answer.Start();
                // Show followed by one DoEvents lets the form load and fill its tree before the
                // action runs.
                viewer.Show();
                Application.DoEvents();
                act(viewer);
            }
            Assert.Null(message);
        }

        /// <summary>
        /// Pumps messages until the comparison box mentions Gas Temperature or 30 seconds pass,
        /// then returns whatever text is there. A timeout therefore shows up as a failed Contains
        /// rather than a hang. Every compared method here changes its gas temperature, so that
        /// phrase marks a finished comparison.
        /// </summary>
        static string Compared(AuditTrailViewer v)
        {
            var display = v.Controls.Find("txtComparisonDisplay", true).OfType<RichTextBox>().Single();
            var watch = Stopwatch.StartNew();
            while (!display.Text.Contains("Gas Temperature") && watch.Elapsed < TimeSpan.FromSeconds(30))
                Application.DoEvents();
            return display.Text;
        }

        static TreeView Tree(AuditTrailViewer v) { return (TreeView)TestUtil.Get(v, "objectTreeView"); }

        /// <summary>Clicks a method in the tree (the first one is selected at start, before the grid is bound, so another is
        /// clicked first).</summary>
        static void Select(AuditTrailViewer v, string name)
        {
            // Only the children of the first root node are considered.
            TreeNode[] nodes = Tree(v).Nodes[0].Nodes.Cast<TreeNode>().ToArray();
            // Reselecting an already selected node raises no selection change. Selecting another
            // method first makes sure the target's selection is a real change, which requires at
            // least two methods in the tree.
            Tree(v).SelectedNode = nodes.First(n => n.Text != name);
            Tree(v).SelectedNode = nodes.First(n => n.Text == name);
        }

        static UltraGrid Grid(AuditTrailViewer v) { return (UltraGrid)TestUtil.Get(v, "ultraGrid"); }

        /// <summary>
        /// The names are sorted, so the assertion does not depend on tree order.
        /// </summary>
        static string[] Methods(AuditTrailViewer v) { return Tree(v).Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n).ToArray(); }

        [Fact]
        public void ListsTheAcquisitionMethodsOfTheFolderOrTheOneGiven()
        {
            // An empty string lists the whole methods folder, which gives Blank.m and Run.m but
            // not notes.m.
            Show("", v => Assert.Equal(new[] { "Blank.m", "Run.m" }, Methods(v)));
            Show(run, v => Assert.Equal(new[] { "Run.m" }, Methods(v)));
        }

        [Fact]
        public void ShowsTheAuditTrailOfTheSelectedMethodWithTheCurrentVersionSelected()
        {
            Show("", v =>
            {
                Select(v, "Run.m");
                UltraGrid grid = Grid(v);
                // The file lists 2, 1, Current, yet the grid shows 1, 2, Current.
                Assert.Equal(new[] { "1", "2", "Current" }, grid.Rows.Select(r => r.Cells["Version"].Text).ToArray());
                // The user cell shows the name without its domain prefix.
                Assert.Equal("anna", grid.Rows[0].Cells["UserName"].Text);
                Assert.Equal("Gas temperature", grid.Rows[1].Cells["Reason"].Text);
                // At start the Current row is the one selected.
                Assert.Equal("Current", grid.Selected.Rows[0].Cells["Version"].Text);
            });
        }

        [Fact]
        public void ComparesTheSelectedVersionWithThePreviousOne()
        {
            Show("", v =>
            {
                Select(v, "Run.m");
                ((ToolStripMenuItem)TestUtil.Get(v, "cmpWithPrevVerMenuItem")).PerformClick();
                // The text names both versions compared, Current and the one before it, which is
                // 2.
                string text = Compared(v);
                Assert.Contains("version 2 (", text);
                Assert.Contains("version Current (", text);
                // Version 2 is Positive at 325 and Current is Negative at 350.
                Assert.Contains("Changed Polarity from 'Positive' to 'Negative'", text);
                Assert.Contains("Changed Gas Temperature from 325 to 350", text);
            });
        }

        [Fact]
        public void ComparesThePumpsFlowOfTwoVersionsAsThePumpsDriverListsIt()
        {
            // the pump's driver stand-in (as 062's catalog names it) in place of 095's test driver; a method saved three times
            var pump = typeof(Agilent.LCDrivers.RapidControl.Pump.ProcessIF);
            // The catalog is read from a forward-slash path and written back through
            // TestUtil.WriteBoth under a backslash path, with the test driver's assembly location
            // and type name swapped for those of the pump's ProcessIF, so the comparison lists
            // Pump_1.xml through that driver.
            string home = Path.GetDirectoryName(methods), catalog = home + "/Configuration/System/AllRCDeviceModuleTypes.xml";
            TestUtil.WriteBoth(home + "/Configuration\\System\\AllRCDeviceModuleTypes.xml", File.ReadAllText(catalog)
                .Replace(typeof(PumpAuditDriver).Assembly.Location, pump.Assembly.Location).Replace(typeof(PumpAuditDriver).FullName, pump.FullName));
            string lc = Path.Combine(methods, "Lc.m");
            // Each triple is folder, flow, gas temperature: Current is 3.5 and 350, version 1 is
            // 1.5 and 300, version 2 is 2.5 and 325.
            foreach (var version in new[] { new[] { lc, "3.5", "350" }, new[] { Path.Combine(lc, "Versions", "1"), "1.5", "300" }, new[] { Path.Combine(lc, "Versions", "2"), "2.5", "325" } })
            {
                MethodComparatorTests.Method(version[0], null, "GasTemp", version[2]);
                // Each version's pump file holds a single Double key named Flow.
                File.WriteAllText(Path.Combine(version[0], "Pump_1.xml"), "<Settings><Key ID=\"Flow\" Type=\"Double\">" + version[1] + "</Key></Settings>");
            }
            File.WriteAllText(Path.Combine(lc, "Versions", "AuditTrail.xml"), "<MethodAuditTrail>" + Entry("2", "2024-03-02T11:00:00Z", "Flow") +
                Entry("1", "2024-03-01T10:00:00Z", "Created") + Entry("Current", "2024-03-03T12:00:00Z", "Flow") + "</MethodAuditTrail>");
            Show("", v =>
            {
                Select(v, "Lc.m");
                ((ToolStripMenuItem)TestUtil.Get(v, "cmpWithPrevVerMenuItem")).PerformClick();
                // Current against version 2 gives 2.5 to 3.5, in the pump driver's wording.
                Assert.Contains("Changed Flow from 2.5 to 3.5", Compared(v));
            });
        }

        [Fact]
        public void ComparesTheCurrentVersionWithVersionTenNotNine()
        {
            // a method saved ten times: the versions are ordered as numbers, so the row above Current is version 10
            string many = MethodComparatorTests.Method(Path.Combine(methods, "Many.m"), null, "GasTemp", "350");
            // Version i gets gas temperature 200 + i, so version 10 is 210 and version 9 is 209.
            string trail = "";
            for (int i = 1; i <= 10; i++)
            {
                MethodComparatorTests.Method(Path.Combine(many, "Versions", i.ToString()), null, "GasTemp", (200 + i).ToString());
                trail += Entry(i.ToString(), "2024-03-01T10:00:00Z", "Save " + i);
            }
            File.WriteAllText(Path.Combine(many, "Versions", "AuditTrail.xml"), "<MethodAuditTrail>" + trail + Entry("Current", "2024-03-03T12:00:00Z", "Now") + "</MethodAuditTrail>");
            Show("", v =>
            {
                Select(v, "Many.m");
                ((ToolStripMenuItem)TestUtil.Get(v, "cmpWithPrevVerMenuItem")).PerformClick();
                // 210 proves version 10 was taken. Ordered as text, "9" would sort last and the
                // result would read 209.
                Assert.Contains("Changed Gas Temperature from 210 to 350", Compared(v));
            });
        }

        [Fact]
        public void ComparesTheSelectedVersionWithAnotherOnePickedInTheGrid()
        {
            Show("", v =>
            {
                Select(v, "Run.m");
                ((ToolStripMenuItem)TestUtil.Get(v, "cmpWithAnotherVerMenuItem")).PerformClick();
                // the user clicks version 1's row selector (the first row)
                UltraGrid grid = Grid(v);
                // Row height is estimated as font height + 6. A y of 1.5 rows lands mid-way down
                // the first data row below a header of the same height, and x = 4 falls on the row
                // selector.
                int rowHeight = grid.Font.Height + 6;
                // Calls the grid's protected OnMouseDown by reflection with a single left click at
                // that point.
                TestUtil.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 4, rowHeight + rowHeight / 2, 0));
                // The picked row becomes the only selected row.
                Assert.Equal("1", grid.Selected.Rows.Single().Cells["Version"].Text);
                string text = Compared(v);
                Assert.Contains("version 1 (", text);
                Assert.Contains("version Current (", text);
                Assert.Contains("Changed Gas Temperature from 300 to 350", text);
            });
        }
    }
}
