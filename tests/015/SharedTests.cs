/*
 * Tests the optimizer's shared helpers. MethodImporter reads the QqqMethod file of a .m folder for
 * its scan type and its MRM transitions. SharedGlobals computes formula masses and handles
 * strings, shortcut keys, project types, column defaults and grid setup. Two grid creation filters
 * draw check boxes, one in a column header and one on merged cells. Method builds method folders
 * on disk, Grid binds a DataTable to a grid on a form, and Click sends a left mouse-down inside a
 * check box's rectangle. Each grid is drawn to a bitmap first, so its UI elements exist before
 * they are looked up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.Optimator.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ColumnHeader = Infragistics.Win.UltraWinGrid.ColumnHeader;
using Xunit;

namespace Tests.P015
{
    public class SharedTests
    {
        /// <summary>A method folder NAME.m holding a 192_1.xml of one segment of the scan type with the transitions.</summary>
        static string Method(string dir, string name, string scanType, params string[] compounds)
        {
            // Transition i gets ms1LowMz 300+i, ms2LowMz 150+i and collision energy 10+i, so the
            // second compound reads 301, 151 and 11. The fragmentor is always 120.
            string elements = string.Concat(compounds.Select((c, i) => "<scanElement><compoundName>" + c + "</compoundName><ms1LowMz>" + (300 + i)
                + "</ms1LowMz><ms2LowMz>" + (150 + i) + "</ms2LowMz><fragmentor>120</fragmentor><collisionEnergy>" + (10 + i) + "</collisionEnergy></scanElement>"));
            string folder = Path.Combine(dir, name + ".m");
            // The scan type is written exactly as given, so case variants can be tested.
            TestUtil.Write(Path.Combine(folder, "192_1.xml"), "<QqqMethod><timeSegments><timeSegment><scanSegments><scanSegment><scanType>" + scanType
                + "</scanType><scanElements>" + elements + "</scanElements></scanSegment></scanSegments></timeSegment></timeSegments></QqqMethod>");
            return folder;
        }

        [Fact]
        public void ReadsTheScanTypeOfAMethod()
        {
            string dir = TestUtil.TempDir();
            // Here dynamicmrm is read as DynamicMRM, and a folder with no method file gives None.
            Assert.Equal(METHOD_SCANTYPE.DynamicMRM, MethodImporter.GetMethodScanType(Method(dir, "A", "dynamicmrm", "X")));
            Assert.Equal(METHOD_SCANTYPE.MS1Scan, MethodImporter.GetMethodScanType(Method(dir, "B", "MS1Scan")));
            Assert.Equal(METHOD_SCANTYPE.None, MethodImporter.GetMethodScanType(Path.Combine(dir, "missing.m")));
        }

        [Fact]
        public void ImportsTheTransitionsOfTheMrmMethods()
        {
            string dir = TestUtil.TempDir();
            var methods = new List<string> { Method(dir, "A", "MRM", "Caffeine", "Caffeine"), Method(dir, "B", "MS2Scan", "Other") };
            string xml;
            // Only method A is MRM, so the count is 1 and B's MS2Scan transition is left out.
            Assert.Equal(1, new MethodImporter().GetMRMTrasitionsFromMethods(methods, out xml));
            var read = new DataSet();
            read.ReadXml(new StringReader(xml));
            DataTable info = read.Tables["CompoundInfo"];
            // There are two rows for A's two Caffeine transitions. Row 1 is the second, so it
            // gives precursor 301 and energy 11 under the Method pattern.
            Assert.Equal(2, info.Rows.Count);
            Assert.Equal("Caffeine", info.Rows[1]["CompoundName"]);
            Assert.Equal("301", info.Rows[1]["PrecursorIon"]);
            Assert.Equal("11", info.Rows[1]["CollisionEnergy"]);
            // MethodName holds the full folder path, and IsPrimaryMRM comes back as the text
            // "True" for the first row.
            Assert.Equal(methods[0], info.Rows[0]["MethodName"]);
            Assert.Equal("True", info.Rows[0]["IsPrimaryMRM"]);
        }

        [Fact]
        public void ATransitionWithoutVoltageOrTriggerTagsTakesNoneFromTheOneBefore()
        {
            string folder = Path.Combine(TestUtil.TempDir(), "T.m");
            string common = "<ms1LowMz>300</ms1LowMz><ms2LowMz>150</ms2LowMz><fragmentor>120</fragmentor><collisionEnergy>10</collisionEnergy>";
            // A carries cellAccVoltage 7 and a trigger delay, while B has neither tag.
            TestUtil.Write(Path.Combine(folder, "192_1.xml"), "<QqqMethod><timeSegments><timeSegment><scanSegments><scanSegment><scanType>MRM</scanType><scanElements>"
                + "<scanElement><compoundName>A</compoundName>" + common + "<cellAccVoltage>7</cellAccVoltage><triggerMRMInfo><triggerDelayTime>0.5</triggerDelayTime></triggerMRMInfo></scanElement>"
                + "<scanElement><compoundName>B</compoundName>" + common + "</scanElement></scanElements></scanSegment></scanSegments></timeSegment></timeSegments></QqqMethod>");
            string xml;
            Assert.Equal(1, new MethodImporter().GetMRMTrasitionsFromMethods(new List<string> { folder }, out xml));
            var read = new DataSet();
            read.ReadXml(new StringReader(xml));
            DataRow b = read.Tables["CompoundInfo"].Rows[1];
            Assert.Equal("7", read.Tables["CompoundInfo"].Rows[0]["CellAcceleratorVoltage"]);
            // B's missing voltage comes out as DBNull and its trigger delay as an empty string;
            // neither is copied from A.
            Assert.Equal(DBNull.Value, b["CellAcceleratorVoltage"]);
            Assert.Equal(string.Empty, b["TriggerDelayTime"]);
        }

        [Fact]
        public void CalculatesTheMassOfAFormula()
        {
            // Surrounding spaces are ignored, and the second argument sets the decimals kept,
            // giving 180.06 at 2 and -18.011 at 3. A leading minus gives a negative mass, and an
            // unknown element such as Xx gives 0.
            Assert.Equal(180.06, SharedGlobals.CalculateMass(" C6H12O6 ", 2));
            Assert.Equal(-18.011, SharedGlobals.CalculateMass("-H2O", 3));
            Assert.Equal(0, SharedGlobals.CalculateMass("C6Xx", 2));
            // ValidateFormula rejects both blank text and unknown elements.
            Assert.True(SharedGlobals.ValidateFormula("C6H12O6"));
            Assert.False(SharedGlobals.ValidateFormula(" "));
            Assert.False(SharedGlobals.ValidateFormula("C6Xx"));
        }

        /// <summary>A grid shown on a form, bound to rows of (CompoundName, Formula, Select).</summary>
        static UltraGrid Grid(Form form, params object[][] rows)
        {
            var table = new DataTable();
            table.Columns.Add("CompoundName");
            table.Columns.Add("Formula");
            table.Columns.Add("Select", typeof(bool));
            foreach (object[] row in rows)
                table.Rows.Add(row);
            var grid = new UltraGrid { Dock = DockStyle.Fill, DataSource = table };
            form.Controls.Add(grid);
            // Binding here creates the band and columns that the tests read from DisplayLayout.
            grid.DataBind();
            return grid;
        }

        static void Click(UltraGrid grid, Rectangle box)
        {
            // OnMouseDown is protected, so it is invoked by reflection two pixels inside the box's
            // top-left corner, so the hit lands on the check box element.
            TestUtil.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, box.X + 2, box.Y + 2, 0));
        }

        [Fact]
        public void HeaderCheckBoxShowsAndSetsTheColumn()
        {
            using (var form = new Form())
            {
                UltraGrid grid = Grid(form, new object[] { "A", "H2O", true }, new object[] { "B", "CO2", false });
                var filter = new CheckBoxOnHeader();
                grid.CreationFilter = filter;
                ColumnHeader header = grid.DisplayLayout.Bands[0].Columns["Select"].Header;
                // The header is set Unchecked, yet after drawing the box is expected to show
                // Indeterminate while the column holds one true and one false.
                filter.AddCheckBoxToHeader(header, CheckState.Unchecked);
                CheckState clicked = CheckState.Indeterminate;
                filter.CheckBoxClicked += (s, e) => clicked = e.CurrentCheckState;
                // Drawing builds the UI elements, so the check box element can be found under the
                // header.
                grid.DrawToBitmap(new Bitmap(400, 100), new Rectangle(0, 0, 400, 100));

                var box = (CheckBoxUIElement)header.GetUIElement().GetDescendant(typeof(CheckBoxUIElement));
                Assert.Equal(CheckState.Indeterminate, box.CheckState);
                // One click checks the box: the event reports Checked, every row's Select becomes
                // true and the header's Tag records Checked.
                Click(grid, box.Rect);
                Assert.Equal(CheckState.Checked, clicked);
                Assert.True(grid.Rows.All(r => (bool)r.Cells["Select"].Value));
                Assert.Equal(CheckState.Checked, header.Tag);
                // SetCheckState returns true and updates the drawn box as well.
                Assert.True(filter.SetCheckState(header, CheckState.Unchecked));
                Assert.Equal(CheckState.Unchecked, box.CheckState);
            }
        }

        [Fact]
        public void MergedCellsOfACompoundGetOneCheckBox()
        {
            using (var form = new Form())
            {
                // The rows are A/H2O twice, then A/CO2, then B/CO2.
                UltraGrid grid = Grid(form, new object[] { "A", "H2O", false }, new object[] { "A", "H2O", false }, new object[] { "A", "CO2", false }, new object[] { "B", "CO2", false });
                var evaluator = new CustomMergedCellEvaluator();
                UltraGridColumn name = grid.DisplayLayout.Bands[0].Columns["CompoundName"], formula = grid.DisplayLayout.Bands[0].Columns["Formula"];
                // A single evaluator decides merging for both columns.
                name.MergedCellEvaluator = formula.MergedCellEvaluator = evaluator;
                var filter = new UICreationFilter();
                filter.AddColumnForMergingCheckboxCells(name);
                filter.AddColumnForMergingCheckboxCells(formula);
                grid.CreationFilter = filter;
                UltraGridCell clicked = null;
                filter.MergedCellsCheckBoxClicked += (s, e) => clicked = e.CurrentCheckState == CheckState.Checked ? e.Cell : null;
                grid.DrawToBitmap(new Bitmap(400, 120), new Rectangle(0, 0, 400, 120));

                // Compound A over three rows and B; the formula H2O of A over two rows, CO2 of A and CO2 of B apart.
                Assert.Equal(new[] { "A", "B" }, filter.m_mapForMergeCellCheckBox.Keys.Where(c => c.Column == name).Select(c => c.Text));
                Assert.Equal(new[] { 0, 2, 3 }, filter.m_mapForMergeCellCheckBox.Keys.Where(c => c.Column == formula).Select(c => c.Row.Index));
                // Equal CO2 text in rows 2 and 3 is not merged, because the compounds differ.
                Assert.False(evaluator.ShouldCellsBeMerged(grid.Rows[2], grid.Rows[3], formula));

                UltraGridCell single = grid.Rows[3].Cells["CompoundName"];
                // Row 3's compound cell is a group on its own. Clicking its box raises the event
                // with that same cell and stores Checked in the merge map.
                Click(grid, filter.m_mapForCheckBoxUIElement[single].Rect);
                Assert.Same(single, clicked);
                Assert.Equal(CheckState.Checked, filter.m_mapForMergeCellCheckBox[single]);
            }
        }

        [Fact]
        public void GridAndListHelpers()
        {
            // The input " a, b,a,," yields "a" and " b": the empty items and the repeated a are
            // gone.
            Assert.Equal(new[] { "a", " b" }, SharedGlobals.SplitString(" a, b,a,,", ',', true));
            // Parts are joined with plus signs, and an unknown part such as Nonsense is ignored.
            Assert.Equal(Keys.Control | Keys.A, SharedGlobals.GetShortcutKey("Control + A+Nonsense"));
            Assert.Equal(OPTIMIZER_APPMODE.PEPTIDE, SharedGlobals.GetProjectType("peptide"));
            // GetProjectType maps text to the enum and back, and the unknown text Study ends up
            // printing as None.
            Assert.Equal("None", SharedGlobals.GetProjectType(SharedGlobals.GetProjectType("Study")));

            var table = new DataTable();
            table.Columns.Add("Name", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Count", typeof(int)).AllowDBNull = false;
            DataView view = table.DefaultView;
            // After AssignDefaultValues, a bare new row holds "" in the string column and 0 in the
            // int column instead of failing on null.
            SharedGlobals.AssignDefaultValues(ref view);
            DataRow row = table.Rows.Add();
            Assert.Equal("", row["Name"]);
            Assert.Equal(0, row["Count"]);

            using (var form = new Form())
            {
                UltraGrid grid = Grid(form, new object[] { "A", "H2O", true }, new object[] { "B", "CO2", false });
                // Both rows of the single band are counted.
                Assert.Equal(2, SharedGlobals.GetAllRowsFromAllBands(ref grid).Count);
                SharedGlobals.SetDefaultGridAppearace(ref grid);
                // After the default appearance is set, even the bool Select column aligns its
                // cells to the left.
                Assert.Equal(HAlign.Left, grid.DisplayLayout.Bands[0].Columns["Select"].CellAppearance.TextHAlign);
            }
        }
    }
}
