/*
 * Tests the map file generator's main window, which maps the columns of an example input file to
 * worklist fields for a study type and saves that mapping as XML. The nested Generator sets up
 * each test. It points both registry homes at a temporary folder, copies the shipped
 * MapGen_Config.xml and WklsColumns.xml into it and writes an example CSV. It then starts a timer
 * that answers message boxes and the About box while recording their text, and only after that
 * creates and shows the form. Its helpers drive the form as a user would, through toolbar clicks,
 * grid cell clicks, drop-down picks and typing, mostly by calling private handlers through
 * reflection. The tests check the mapping tables in the form's DataSet, the saved file and its
 * reopening in a fresh window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Tests.P100
{
    /// <summary>
    /// The map file generator's window as its Main creates it, on a customer home made in a temp folder that holds the
    /// shipped study types and worklist columns and an example input file.
    /// </summary>
    [Collection("Registry")]
    public class MapFileGeneratorTests
    {
        sealed class Generator : IDisposable
        {
            /// <summary>
            /// Found by assembly-qualified name; Const reads its static string fields to learn the
            /// registry keys and value names.
            /// </summary>
            static readonly Type G = Type.GetType("Agilent.MSAcquisition.MapFileGenerator.Globals, MapFileGenerator", true);
            /// <summary>
            /// Each Generator has its own home, deleted in Dispose.
            /// </summary>
            public readonly string Home = TestUtil.TempDir();
            public readonly Form Form;
            public readonly List<string> Messages = new List<string>();
            /// <summary>
            /// A WinForms timer, so its Tick runs on the UI thread inside the message loop of
            /// whatever modal box is open.
            /// </summary>
            readonly Timer answer = new Timer { Interval = 50 };

            public Generator()
            {
                // Both the customer home and the PICARDHOMEKEY home point at the same folder.
                TestUtil.SetRegistry(Const("CUSTOMERHOMEKEY"), Const("CUSTOMERHOME"), Home);
                TestUtil.SetRegistry(Const("PICARDHOMEKEY"), Const("HOME"), Home);
                // Relative to the test binaries' folder.
                string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../100_AgilentMSAcquisitionMapFileGener/config/configuration/system/default");
                foreach (string f in new[] { "MapGen_Config.xml", "WklsColumns.xml" })
                    TestUtil.Write(Path.Combine(Home, "configuration/system/default", f), File.ReadAllText(Path.Combine(shipped, f)));
                // Header Vial,Name and one data row, which yield the two rows RowsFromExampleFile
                // adds.
                TestUtil.Write(Path.Combine(Home, "worklist_import/Samples.csv"), "Vial,Name\r\n1,A\r\n");
                // message boxes are answered OK, their text kept
                answer.Tick += (s, e) =>
                {
                    // Only a visible message box or About box is handled; a tick that finds
                    // neither does nothing.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => (f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "AboutMapFileGenerator") && f.Visible);
                    if (box == null)
                        return;
                    // A message box's text comes from its private msgbox_text field, the About
                    // box's from its control named info.
                    Messages.Add(box.GetType().Name == "MessageBoxForm" ? (string)TestUtil.Get(box, "msgbox_text") : box.Controls["info"].Text);
                    // Setting DialogResult on a modal form closes it with OK.
                    box.DialogResult = DialogResult.OK;
                };
                // Started before the form is created, so boxes shown while it loads are answered
                // too.
                answer.Start();
                Form = (Form)Activator.CreateInstance(Type.GetType("Agilent.MSAcquisition.MapFileGenerator.MidaRel, MapFileGenerator", true));
                Form.Show();
                // Pumps pending messages so the form's load work has finished before a test reads
                // its state.
                Application.DoEvents();
            }

            static string Const(string name) { return (string)G.GetField(name).GetValue(null); }

            /// <summary>
            /// m_MapDS holds one DataTable per mapping, named after it, e.g. SampleList.
            /// </summary>
            public DataSet Maps { get { return (DataSet)TestUtil.Get(Form, "m_MapDS"); } }

            public UltraToolbarsManager Toolbars { get { return (UltraToolbarsManager)TestUtil.Get(Form, "ultraToolbarsManager1"); } }

            public object Call(string name, params object[] args) { return TestUtil.Call(Form, name, args); }

            /// <summary>Chooses the example input file and its first worksheet, then adds a row for each of its columns.</summary>
            public void RowsFromExampleFile(string file = "Samples.csv")
            {
                ((ComboBox)TestUtil.Get(Form, "cboExImportFile")).Text = file;
                Application.DoEvents();
                Click("Rows from Input File");
            }

            /// <summary>
            /// Calls the toolbar's private ToolClick handler with the named tool, as a click on it
            /// would.
            /// </summary>
            public void Click(string tool) { Call("ultraToolbarsManager1_ToolClick", Toolbars, new ToolClickEventArgs(Toolbars.Tools[tool])); }

            public static string Resource(string name)
            {
                // The resource properties are static and non-public, hence the binding flags.
                return (string)Type.GetType("Agilent.MSAcquisition.MapFileGenerator.Properties.Resources, MapFileGenerator", true)
                    .GetProperty(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
            }

            /// <summary>The grid of a mapping (its tab).</summary>
            public Infragistics.Win.UltraWinGrid.UltraGrid Grid(string mapping = "SampleList")
            {
                // m_MappingGrids maps each mapping name to its grid; a name not in it throws
                // KeyNotFoundException.
                return ((Dictionary<string, Infragistics.Win.UltraWinGrid.UltraGrid>)TestUtil.Get(Form, "m_MappingGrids"))[mapping];
            }

            /// <summary>Presses and lets go of the left button on a cell's place (a second press: a double click).</summary>
            public void Click(Infragistics.Win.UltraWinGrid.UltraGridCell cell, bool twice = false)
            {
                var grid = Grid();
                // Refresh lays the grid out so the cell's UI element has a current rectangle.
                grid.Refresh();
                System.Drawing.Rectangle place = cell.GetUIElement().Rect;
                // Aims at the cell's centre: a cell at X 100 with width 40 gives 100 + 20 = 120,
                // shifted by AutoScrollPosition. The press and release below then make one click.
                var at = new MouseEventArgs(MouseButtons.Left, 1, place.X + place.Width / 2 + grid.AutoScrollPosition.X, place.Y + place.Height / 2 + grid.AutoScrollPosition.Y, 0);
                TestUtil.Call(grid, "OnMouseDown", at);
                TestUtil.Call(grid, "OnMouseUp", at);
                if (twice)
                    TestUtil.Call(grid, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, at.X, at.Y, 0));
                Application.DoEvents();
            }

            /// <summary>Double-clicks a cell and picks an item of the drop-down that opens over it.</summary>
            public void Pick(Infragistics.Win.UltraWinGrid.UltraGridCell cell, string item)
            {
                Click(cell, true);
                // Exactly one combo box must have opened over the grid, or Single throws.
                ComboBox box = Grid().Controls.OfType<ComboBox>().Single();
                // The item is found by its displayed text; a text not in the list gives index -1.
                box.SelectedIndex = box.Items.Cast<object>().Select(box.GetItemText).ToList().IndexOf(item);
                // Setting SelectedIndex in code doesn't raise SelectionChangeCommitted, so it is
                // raised by hand to commit the pick.
                TestUtil.Call(box, "OnSelectionChangeCommitted", EventArgs.Empty);
                Application.DoEvents();
            }

            /// <summary>Double-clicks a cell, types the text into the box that opens over it and presses Enter.</summary>
            public void TypeIn(Infragistics.Win.UltraWinGrid.UltraGridCell cell, string text)
            {
                Click(cell, true);
                TextBox box = Grid().Controls.OfType<TextBox>().Single();
                box.Text = text;
                // Enter through the private OnKeyDown commits the edit.
                TestUtil.Call(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Application.DoEvents();
            }

            /// <summary>Clicks a cell once and types the text: its first key goes to the grid, the rest into the editor that opens, then Enter.</summary>
            public void KeyIn(Infragistics.Win.UltraWinGrid.UltraGridCell cell, string text)
            {
                Click(cell);
                // For "Blank" the grid receives 'B', which opens the editor, and "lank" then goes
                // in as SelectedText.
                TestUtil.Call(Grid(), "OnKeyPress", new KeyPressEventArgs(text[0]));
                TextBox box = Grid().Controls.OfType<TextBox>().Single();
                box.SelectedText = text.Substring(1);
                TestUtil.Call(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Application.DoEvents();
            }

            public void Dispose()
            {
                // The timer goes first so no tick runs against a disposed form; the folder is
                // deleted last, with its contents.
                answer.Dispose();
                Form.Dispose();
                Directory.Delete(Home, true);
            }
        }

        [Fact]
        public void StartShowsTheFirstStudyTypesMappingsAndAnotherStudyTypeRebuildsThem()
        {
            using (var g = new Generator())
            {
                // At start, only the first study type's mapping exists.
                Assert.Equal(new[] { "SampleList" }, g.Maps.Tables.Cast<DataTable>().Select(t => t.TableName));
                Assert.Contains("InputColumn", g.Maps.Tables["SampleList"].Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                ((ComboBoxTool)g.Toolbars.Tools["StudyType"]).Text = "DDS";
                Assert.Equal(new[] { "SampleList", "CompoundList", "DataValueMapping" }, g.Maps.Tables.Cast<DataTable>().Select(t => t.TableName));
                Assert.Empty(g.Messages);
            }
        }

        [Fact]
        public void RowsFromTheExampleFileAreMappedSavedAndOpenedAgain()
        {
            // A unique file in the temp folder, deleted in finally even when an assert fails.
            string map = Path.Combine(Path.GetTempPath(), "m" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                using (var g = new Generator())
                {
                    // a DDS map: sample rows and compound rows (on the compound tab) from the example file
                    ((ComboBoxTool)g.Toolbars.Tools["StudyType"]).Text = "DDS";
                    g.RowsFromExampleFile();
                    DataTable rows = g.Maps.Tables["SampleList"];
                    // One row per header of the example file, in file order.
                    Assert.Equal(new[] { "Vial", "Name" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["InputColumn"]));
                    foreach (DataRow r in rows.Rows)
                    {
                        // Every row becomes user-defined, with map column and display name "My
                        // Vial" and "My Name".
                        r["FieldType"] = "User Defined";
                        r["MapColumn"] = r["DisplayName"] = "My " + r["InputColumn"];
                    }
                    var tabs = (Infragistics.Win.UltraWinTabControl.UltraTabControl)TestUtil.Get(g.Form, "gridsTabControl");
                    // With the CompoundList tab selected, the same tool fills the compound mapping
                    // instead.
                    tabs.SelectedTab = tabs.Tabs["CompoundList"];
                    g.Click("Rows from Input File");
                    DataTable compounds = g.Maps.Tables["CompoundList"];
                    // Compound rows also come in file order: Vial maps to Sample Position and Name
                    // to Compound Name.
                    compounds.Rows[0]["MapColumn"] = "Sample Position";
                    compounds.Rows[1]["MapColumn"] = "Compound Name";
                    // True means the save succeeded, and no recorded messages means validation
                    // passed without a box.
                    Assert.True((bool)g.Call("SaveMapFile", map));
                    Assert.Empty(g.Messages);
                }
                Assert.Contains("<InputColumn>Vial</InputColumn>", File.ReadAllText(map));
                // A new window reopens the file; DDS is chosen first so all three mappings exist
                // to receive it.
                using (var g = new Generator())
                {
                    ((ComboBoxTool)g.Toolbars.Tools["StudyType"]).Text = "DDS";
                    g.Call("OpenExistingMapFile", map);
                    Assert.Equal(new[] { "My Vial", "My Name" }, g.Maps.Tables["SampleList"].Rows.Cast<DataRow>().Select(r => (string)r["MapColumn"]));
                    Assert.Equal(new[] { "Vial Sample Position", "Name Compound Name" }, g.Maps.Tables["CompoundList"].Rows.Cast<DataRow>().Select(r => r["InputColumn"] + " " + r["MapColumn"]));
                }
            }
            finally
            {
                File.Delete(map);
            }
        }

        [Fact]
        public void MappingsFilledInByClickingAndPickingAreSavedAndOpenedWithTheirTexts()
        {
            string map = Path.Combine(Path.GetTempPath(), "m" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                using (var g = new Generator())
                {
                    // two example files of two rows: the rows made from one, then the other chosen (the category gets its list)
                    foreach (string file in new[] { "Samples.csv", "More.csv" })
                        TestUtil.Write(Path.Combine(g.Home, "worklist_import", file), "Vial,Name\r\n1,A\r\n2,B\r\n");
                    // Refills the example-file list so More.csv, written after the form started,
                    // can be chosen.
                    g.Call("FillExampleFileNameCombo", Path.Combine(g.Home, "worklist_import"), false);
                    g.RowsFromExampleFile();
                    ((ComboBox)TestUtil.Get(g.Form, "cboExImportFile")).Text = "More.csv";
                    Application.DoEvents();
                    var rows = g.Grid().Rows;
                    // a custom parameter picked from its list; a user-defined column typed into a cell clicked once
                    g.Pick(rows[0].Cells["MapCategory"], "SampleList");
                    g.Pick(rows[0].Cells["FieldType"], "Custom Parameter");
                    g.Pick(rows[0].Cells["MapColumn"], "Dilution");
                    g.Pick(rows[1].Cells["FieldType"], "User Defined");
                    // KeyIn clicks once rather than double-clicking, so the first key reaches the
                    // grid.
                    g.KeyIn(rows[1].Cells["MapColumn"], "Blank");
                    // the display name copied from one cell and pasted into the other
                    g.TypeIn(rows[1].Cells["DisplayName"], "Vial place");
                    // A single click selects the typed cell, which enables Copy. The paste into
                    // row 0 then gives both rows "Vial place", as the reopened grid shows.
                    g.Click(rows[1].Cells["DisplayName"]);
                    Assert.True(g.Toolbars.Tools["Copy"].SharedProps.Enabled);
                    g.Click("Copy");
                    g.Click(rows[0].Cells["DisplayName"]);
                    g.Click("Paste");
                    Assert.True((bool)g.Call("SaveMapFile", map));
                    Assert.Empty(g.Messages);
                }
                using (var g = new Generator())
                {
                    g.Call("OpenExistingMapFile", map);
                    // Joins each row's displayed cell texts with spaces in the order InputColumn,
                    // MapCategory, FieldType, MapColumn, DisplayName.
                    Assert.Equal(new[] { "Vial SampleList Custom Parameter Dilution Vial place", "Name SampleList User Defined Blank Vial place" },
                        g.Grid().Rows.Select(r => string.Join(" ", new[] { "InputColumn", "MapCategory", "FieldType", "MapColumn", "DisplayName" }.Select(c => r.Cells[c].Text))));
                }
            }
            finally
            {
                File.Delete(map);
            }
        }

        [Fact]
        public void ASpreadsheetExampleFileOffersItsColumns()
        {
            using (var g = new Generator())
            {
                // a workbook of one sheet, read by the spreadsheet program (its stand-in), whose objects the reader releases
                using (var book = new System.IO.Compression.ZipArchive(File.Create(Path.Combine(g.Home, "worklist_import/Samples.xlsx")), System.IO.Compression.ZipArchiveMode.Create))
                {
                    const string main = "xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"";
                    foreach (var part in new Dictionary<string, string> {
                        { "xl/workbook.xml", "<workbook " + main + " xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>" },
                        { "xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Target=\"worksheets/sheet1.xml\"/></Relationships>" },
                        { "xl/worksheets/sheet1.xml", "<worksheet " + main + "><sheetData><row><c r=\"A1\" t=\"inlineStr\"><is><t>Vial</t></is></c><c r=\"B1\" t=\"inlineStr\"><is><t>Name</t></is></c></row><row><c r=\"A2\"><v>1</v></c><c r=\"B2\" t=\"inlineStr\"><is><t>A</t></is></c></row></sheetData></worksheet>" } })
                        using (var w = new StreamWriter(book.CreateEntry(part.Key).Open()))
                            w.Write(part.Value);
                }
                g.Call("FillExampleFileNameCombo", Path.Combine(g.Home, "worklist_import"), false);
                g.RowsFromExampleFile("Samples.xlsx");
                Assert.Equal(new[] { "Vial", "Name" }, g.Maps.Tables["SampleList"].Rows.Cast<DataRow>().Select(r => (string)r["InputColumn"]));
                Assert.Empty(g.Messages);
            }
        }

        [Fact]
        public void ATextFilesHeaderAfterItsBatchParametersIsRead()
        {
            string file = Path.Combine(TestUtil.TempDir(), "Batch.csv");
            TestUtil.Write(file, "[Batch Parameters]\r\nOperator,Ann\r\n[Batch Start]\r\nVial,Name\r\n1,A\r\n");
            string[] headers;
            // The [Batch Parameters] block is skipped and the line after [Batch Start] is taken as
            // the header; null is passed as the second argument here.
            new Agilent.MSAcquisition.MapFileGenerator.TallalorImportFileReader().GetColumnHeaders(file, null, out headers);
            Assert.Equal(new[] { "Vial", "Name" }, headers);
        }

        [Fact]
        public void AMappingWithoutItsMapColumnIsNotSaved()
        {
            using (var g = new Generator())
            {
                // The study type is left as it starts, so the rows go into SampleList.
                g.RowsFromExampleFile();
                foreach (DataRow r in g.Maps.Tables["SampleList"].Rows)
                    r["FieldType"] = "User Defined";
                // Validation fails with exactly one message, the empty-map-column resource text,
                // which the timer answered.
                Assert.False((bool)g.Call("ValidateMappings"));
                Assert.Equal(new[] { Generator.Resource("IDS_MAP_COLUMN_CANNOT_BE_EMPTY") }, g.Messages);
            }
        }

        [Fact]
        public void AboutShowsTheProgramsNameAndVersion()
        {
            using (var g = new Generator())
            {
                // The timer catches the About box and records its info text, which must begin with
                // the program-name resource.
                g.Click("About Map File Generator");
                Assert.StartsWith(Generator.Resource("IDS_STR_MAPFILE_GENERATOR"), Assert.Single(g.Messages));
            }
        }
    }
}
