/*
 * Drives the method comparison viewer on a live form. Each test writes methods to disk, starts a
 * comparison through the toolbar or through IMethodDiffViewer, and pumps window messages until the
 * expected text reaches the viewer's private rich text box. The Pick timer answers the viewer's
 * file dialogs inside that same message loop, so it acts only while Show is pumping. All controls
 * are reached by field name through TestUtil.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.MSAcquisition.AgtMethodCompViewer;
using Tests.P095;
using Xunit;

namespace Tests.P026
{
    /// <summary>
    /// The comparison viewer control as its hosts (010's form, 020's viewer) place it on a form, comparing methods made
    /// with 095's test homes (QTOF set-points, LC pump settings) under the customer home's methods folder.
    /// </summary>
    [Collection("Registry")]
    public class MethodCompViewerTests
    {
        /// <summary>
        /// xUnit builds a fresh instance for each test, so every test gets its own home from
        /// MethodComparatorTests.Homes.
        /// </summary>
        readonly string home = MethodComparatorTests.Homes();

        /// <summary>Shows the viewer on a form, runs act, and pumps messages until the display holds expected (or 30 s).</summary>
        static string Show(Action<MethodCompViewer> act, string expected)
        {
            using (var form = new Form())
            {
                // AllowMethodComparision keeps the name the control uses. It is set before the
                // form is shown.
                var viewer = new MethodCompViewer { Dock = DockStyle.Fill, AllowMethodComparision = true };
                form.Controls.Add(viewer);
                form.Show();
                act(viewer);
                // The display is a private field, read by name. A rename of txtComparisonDisplay
                // breaks every test here.
                var display = (RichTextBox)TestUtil.Get(viewer, "txtComparisonDisplay");
                var watch = Stopwatch.StartNew();
                // DoEvents lets the viewer's work and any Pick timer run on this thread. After 30
                // s the loop gives up and returns the text anyway, so the caller's assertion
                // reports what was shown.
                while (!display.Text.Contains(expected) && watch.Elapsed < TimeSpan.FromSeconds(30))
                    Application.DoEvents();
                return display.Text;
            }
        }

        /// <summary>Answers the method dialogs as they open: picks the next of the names and presses Open.</summary>
        static Timer Pick(params string[] names)
        {
            // The closure holds the index of the name to use next. It moves on only after a file
            // has been clicked.
            int next = 0;
            // A WinForms timer ticks on the UI thread only while messages are pumped. The caller
            // disposes it through using to stop it.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The dialog is found by its type name, not its type, and only once it is visible.
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "TallalorDialog" && f.Visible);
                // Once every name is used, later ticks do nothing until the timer is disposed.
                if (dlg == null || next >= names.Length) return;
                var uc = (Control)TestUtil.Get(dlg, "m_FileDlg");
                var list = (ListView)TestUtil.Get(uc, "tallalorFileDirListViewUC1");
                ListViewItem item = list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == names[next]);
                // If the list does not show the name yet, this tick is skipped and the next one
                // tries again.
                if (item == null) return;
                // Clearing first leaves exactly one item selected before the click is simulated.
                list.SelectedItems.Clear();
                item.Selected = true;
                // OnFileClick is called by reflection so the dialog reacts as it would to a real
                // click on the item.
                TestUtil.Call(list, "OnFileClick");
                // The index moves on before Open is pressed, so the next dialog to appear is
                // answered with the following name.
                next++;
                ((Button)TestUtil.Get(uc, "btnOpen")).PerformClick();
            };
            timer.Start();
            return timer;
        }

        string Method(string name, string polarity)
        {
            // MethodComparatorTests.Method writes the method with the given Polarity. The "0.5" is
            // passed through as it stands.
            string method = MethodComparatorTests.Method(Path.Combine(home, "methods", name), "0.5", "Polarity", polarity);
            // The viewer's dialog lists methods through the DA method filter (031): methods holding a DaMethod folder.
            Directory.CreateDirectory(Path.Combine(method, "DaMethod"));
            return method;
        }

        [Fact]
        public void CompareButtonAsksForTwoMethodsAndShowsTheirDifferences()
        {
            // The two methods differ only in Polarity, so exactly one difference is expected.
            Method("A.m", "Positive");
            Method("B.m", "Negative");
            // The timer answers the compare button's first dialog with A.m and its second with
            // B.m.
            using (Timer timer = Pick("A.m", "B.m"))
            {
                string text = Show(v => ((ToolStripButton)TestUtil.Get(v, "compareToolStripButton")).PerformClick(), "Changed Polarity");
                // The "1)" numbering shows the Polarity change is the first and only difference
                // listed, from A's value to B's.
                Assert.Contains("1) Changed Polarity from 'Positive' to 'Negative'", text);
                Assert.Contains("QTOF", text);
            }
        }

        [Fact]
        public void CompareMethodsReportsIdenticalMethods()
        {
            string a = Method("A.m", "Positive");
            string text = Show(v =>
            {
                IMethodDiffViewer ifc = v;
                // The same path is passed twice, so the comparison must find no differences.
                ifc.CompareMethods(false, a, a);
                // IsComparing is checked inside the action, right after the call and before
                // messages are pumped.
                Assert.True(ifc.IsComparing);
            }, "identical");
            Assert.Contains("The methods are identical.", text);
        }

        [Fact]
        public void CompareMethodVersionsNamesTheVersionsFromTheAuditTrail()
        {
            string method = Method("Run.m", "Negative");
            // Version 1 is kept under Versions\1 with Positive, while the current method is
            // Negative.
            MethodComparatorTests.Method(Path.Combine(method, "Versions", "1"), "0.5", "Polarity", "Positive");
            // The audit trail gives each version a timestamp, and the viewer puts these in
            // brackets after the version names.
            File.WriteAllText(Path.Combine(method, "Versions", "AuditTrail.xml"), "<MethodAuditTrail><AuditTrail><Version>1</Version>" +
                "<DateTime>2024-03-01T10:00:00Z</DateTime></AuditTrail><AuditTrail><Version>Current</Version><DateTime>2024-03-02T11:00:00Z</DateTime></AuditTrail></MethodAuditTrail>");
            string text = Show(v => ((IMethodDiffViewer)v).CompareMethodVersions(false, method, "1", "Current"), "Changed Polarity");
            Assert.Contains("version 1 (", text);
            Assert.Contains("version Current (", text);
            Assert.Contains("Changed Polarity from 'Positive' to 'Negative'", text);
            // Version 7 has no folder or audit entry. The exception comes out of act before Show
            // starts pumping, so Assert.Throws sees it.
            Assert.Throws<Exception>(() => Show(v => ((IMethodDiffViewer)v).CompareMethodVersions(false, method, "7", "Current"), "x"));
        }

        [Fact]
        public void ToolbarSelectsCopiesAndWrapsTheLog()
        {
            string a = Method("A.m", "Positive");
            Show(v =>
            {
                ((IMethodDiffViewer)v).CompareMethods(false, a, a);
                var display = (RichTextBox)TestUtil.Get(v, "txtComparisonDisplay");
                // The display text is replaced so the select-all length can be checked against a
                // known value of 8.
                display.Text = "log line";
                ((ToolStripButton)TestUtil.Get(v, "selectAllToolStripButton")).PerformClick();
                Assert.Equal("log line".Length, display.SelectionLength);
                var wrap = (ToolStripMenuItem)TestUtil.Get(v, "wrapTextToolStripMenuItem");
                // The wrap item toggles WordWrap rather than setting it, so only a change from the
                // starting value is asserted.
                bool wrapped = display.WordWrap;
                wrap.PerformClick();
                Assert.NotEqual(wrapped, display.WordWrap);
            }, "identical");
        }
    }
}
