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
        readonly string methods = Path.Combine(MethodComparatorTests.Homes(), "methods");
        readonly string run;

        public AuditTrailViewerTests()
        {
            run = MethodComparatorTests.Method(Path.Combine(methods, "Run.m"), null, "Polarity", "Negative", "GasTemp", "350");
            MethodComparatorTests.Method(Path.Combine(run, "Versions", "1"), null, "Polarity", "Positive", "GasTemp", "300");
            MethodComparatorTests.Method(Path.Combine(run, "Versions", "2"), null, "Polarity", "Positive", "GasTemp", "325");
            File.WriteAllText(Path.Combine(run, "Versions", "AuditTrail.xml"), "<MethodAuditTrail>" + Entry("1", "2024-03-01T10:00:00Z", "Created") +
                Entry("2", "2024-03-02T11:00:00Z", "Gas temperature") + Entry("Current", "2024-03-03T12:00:00Z", "Negative mode") + "</MethodAuditTrail>");
            MethodComparatorTests.Method(Path.Combine(methods, "Blank.m"), null);
            Directory.CreateDirectory(Path.Combine(methods, "notes.m"));
        }

        static string Entry(string version, string time, string reason)
        {
            return "<AuditTrail><Version>" + version + "</Version><UserName>LAB\\anna</UserName><DateTime>" + time + "</DateTime><Reason>" + reason + "</Reason></AuditTrail>";
        }

        static void Show(string method, Action<AuditTrailViewer> act)
        {
            using (var viewer = new AuditTrailViewer { Method = method })
            {
                viewer.Show();
                Application.DoEvents();
                act(viewer);
            }
        }

        static TreeView Tree(AuditTrailViewer v) { return (TreeView)TestUtil.Get(v, "objectTreeView"); }

        /// <summary>Clicks a method in the tree (the first one is selected at start, before the grid is bound, so another is
        /// clicked first).</summary>
        static void Select(AuditTrailViewer v, string name)
        {
            TreeNode[] nodes = Tree(v).Nodes[0].Nodes.Cast<TreeNode>().ToArray();
            Tree(v).SelectedNode = nodes.First(n => n.Text != name);
            Tree(v).SelectedNode = nodes.First(n => n.Text == name);
        }

        static UltraGrid Grid(AuditTrailViewer v) { return (UltraGrid)TestUtil.Get(v, "ultraGrid"); }

        static string[] Methods(AuditTrailViewer v) { return Tree(v).Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n).ToArray(); }

        [Fact]
        public void ListsTheAcquisitionMethodsOfTheFolderOrTheOneGiven()
        {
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
                Assert.Equal(new[] { "1", "2", "Current" }, grid.Rows.Select(r => r.Cells["Version"].Text).ToArray());
                Assert.Equal("anna", grid.Rows[0].Cells["UserName"].Text);
                Assert.Equal("Gas temperature", grid.Rows[1].Cells["Reason"].Text);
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
                var display = v.Controls.Find("txtComparisonDisplay", true).OfType<RichTextBox>().Single();
                var watch = Stopwatch.StartNew();
                while (!display.Text.Contains("Gas Temperature") && watch.Elapsed < TimeSpan.FromSeconds(30))
                    Application.DoEvents();
                Assert.Contains("version 2 (", display.Text);
                Assert.Contains("version Current (", display.Text);
                Assert.Contains("Changed Polarity from 'Positive' to 'Negative'", display.Text);
                Assert.Contains("Changed Gas Temperature from 325 to 350", display.Text);
            });
        }
    }
}
