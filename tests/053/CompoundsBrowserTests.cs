/*
 * Drives the compounds browser end to end on a throwaway home folder. The constructor fills that
 * home with an optimizer database, the shipped schemas and the browser's settings. Each test
 * builds a browser object in offline mode and calls ImportRecords, which shows a modal form.
 * WhileBrowser runs two WinForms timers inside that modal loop: one acts on the form once its
 * compound table is loaded, and one answers every message box or dialog on the way. The form is
 * then closed so ImportRecords returns, and the test asserts on the returned XML, the grid's text
 * or the saved files. Private members are reached by reflection, and Dispose clears the browser's
 * static settings document.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.Optimator.CompoundsBrowser;
using Agilent.MassSpectrometry.Optimator.Shared;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Tests.P053
{
    /// <summary>
    /// xUnit does not run tests of the same named collection in parallel, so these tests never
    /// overlap on the browser's statics or on the user settings file.
    /// </summary>
    [Collection("Registry")]
    public class CompoundsBrowserTests : IDisposable
    {
        /// <summary>
        /// Paths are built from this value by plain concatenation ("Databases/Optimizer"), so it
        /// must end with a folder separator.
        /// </summary>
        readonly string home;

        /// <summary>The optimizer's homes (063) holding the optimizer database of 056's tests as the default one.</summary>
        public CompoundsBrowserTests()
        {
            // The folder of tables whose files are copied into the database folder after the
            // shipped ones.
            string tables = P056.OptimizerDatabase.Create();
            home = P063.OptimizerHomes.Create();
            // The browser spells the customer home's configuration folder with a capital: a link made outside the runtime (as 063's homes do).
            using (var link = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ln", "-s configuration \"" + home + "Configuration\"") { UseShellExecute = false }))
                link.WaitForExit();
            // Every browser in these tests reads and saves the database here, and several tests
            // rewrite or move files in it.
            string db = home + "Databases/Optimizer";
            Directory.CreateDirectory(db);
            // GetDirectories with a prefix pattern and [0] take the first matching folder; with no
            // match this throws and no test runs.
            var schemas = new DirectoryInfo(Root());
            // The shipped database files are copied first and the tables second, both with
            // overwrite on, so a table file with the same name as a shipped one replaces it.
            foreach (string file in Directory.GetFiles(Path.Combine(schemas.GetDirectories("068_*")[0].FullName, "config/Databases/Optimizer")).Concat(Directory.GetFiles(tables)))
                File.Copy(file, Path.Combine(db, Path.GetFileName(file)), true);
            // The browser's settings and column captions in the customer home's configuration, and the schema of the records handed
            // back from the install home (the same folder here), as the part ships them.
            foreach (string file in new[] { "OptCompoundBrowserConfig.xml", "OptMapping.csv" })
                File.Copy(Path.Combine(schemas.GetDirectories("053_*")[0].FullName, "config/Configuration/Optimizer/" + file), home + "configuration/Optimizer/" + file);
            // Copied without overwrite, so the copy throws if the home already holds this schema.
            File.Copy(Path.Combine(schemas.GetDirectories("053_*")[0].FullName, "config/Schemas/QQQ/Optimizer/CompoundsBrowser.xsd"), home + "Schemas/QQQ/Optimizer/CompoundsBrowser.xsd");
        }

        /// <summary>The project's root (this file's folder's parent's parent, where it was compiled).</summary>
        static string Root([System.Runtime.CompilerServices.CallerFilePath] string file = "") { return Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(file))); }

        /// <summary>
        /// Tests that edit the settings file need the next browser to read it again instead of the
        /// document an earlier test left loaded. The type and field are found by name, so a rename
        /// makes this throw when each test ends.
        /// </summary>
        public void Dispose()
        {
            // The settings file is kept loaded in a static of the browser.
            typeof(CyveRo).Assembly.GetType("Agilent.MassSpectrometry.Optimator.CompoundsBrowser.CompoundsBrowserUI")
                .GetField("m_xmlDocConfigFile", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
        }

        /// <summary>
        /// The text of each message box answered by the answer timer, in the order the boxes
        /// appeared; tests check that a confirmation was asked.
        /// </summary>
        readonly System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>();

        /// <summary>Drives a dialog (not a message box) that the browser opens; null: answered as a message box.</summary>
        Action<Form> dialog;

        /// <summary>Runs the call while the browser it opens, once loaded, is driven by the action (the browser is closed after it;
        /// the action asserts nothing, as the browser's own catch would take the failure); each message box on the way is noted
        /// and answered Yes.</summary>
        T WhileBrowser<T>(Func<T> call, Action<Form> action)
        {
            // Two timers: the answers go on while the action waits for a message box it opened.
            var answer = new Timer { Interval = 100 };
            // Each tick handles at most one box; a box that closes lets the next one be picked up
            // 100 ms later.
            answer.Tick += (s, e) =>
            {
                // Application.OpenForms lists forms in the order they opened, so LastOrDefault
                // takes the most recently opened modal form that is not the browser.
                Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f.GetType().Name != "CompoundsBrowserUI");
                if (box == null) return;
                // A form carrying the private field msgbox_text is treated as a message box; any
                // other form is a dialog.
                var text = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                // With no dialog driver set, a dialog is answered like a message box and noted by
                // its caption.
                if (text == null && dialog != null)
                {
                    // The driver is called on every tick while its dialog is still open, so it
                    // must close the dialog or keep calls harmless.
                    dialog(box);
                    return;
                }
                // For example, the delete confirmation is noted as "Are you sure you want to
                // delete the selected record(s)?".
                messages.Add(text == null ? box.Text : (string)text.GetValue(box));
                // Setting DialogResult on a modal form ends its ShowDialog, so the code that
                // opened the box carries on as if Yes were clicked.
                box.DialogResult = DialogResult.Yes;
            };
            // The drive timer is separate from the answer timer because the action often blocks in
            // a box it opened; the answer timer keeps ticking inside that nested loop.
            var drive = new Timer { Interval = 100 };
            drive.Tick += (s, e) =>
            {
                // Once loaded: the compound table has been read (its filter noted).
                Form browser = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && f.GetType().Name == "CompoundsBrowserUI");
                // Before the table is read, the private filter field is still null and the tick
                // simply waits for the next one.
                if (browser == null || TestUtil.Get(browser, "m_lastRefreshFilter") == null) return;
                // Stopped before the action runs, so a modal box opened by the action cannot let
                // this tick fire again and start a second action.
                drive.Stop();
                // The form is closed even when the action throws, so ImportRecords always returns.
                // The Visible check skips closing when the action has already closed the form, as
                // the import buttons do.
                try { action(browser); } finally { if (browser.Visible) browser.Close(); }
            };
            answer.Start();
            drive.Start();
            // The call runs the browser's modal loop on this thread, and both timers tick inside
            // it. Disposing them afterwards keeps them from ticking into the next test. If the
            // form never loads, the call never returns.
            try { return call(); } finally { answer.Dispose(); drive.Dispose(); }
        }

        /// <summary>
        /// Reads a private grid field of the form by its name; the cast throws if the field holds
        /// something else.
        /// </summary>
        static UltraGrid Grid(Form form, string name) { return (UltraGrid)TestUtil.Get(form, name); }

        /// <summary>Clicks a row's transition box (presses and lets go of the left button on its place).</summary>
        static void Check(UltraGrid grid, int row)
        {
            // Refreshing first makes the grid lay out its elements, so the cell's UI element and
            // rectangle exist before they are read.
            grid.Refresh();
            System.Drawing.Rectangle place = grid.Rows[row].Cells["ProdIonRowSelector"].GetUIElement().Rect;
            // The point is the cell's centre, offset by the grid's scroll position. For example, a
            // rectangle at X 40 with width 20 and no scroll gives X 50.
            var at = new MouseEventArgs(MouseButtons.Left, 1, place.X + place.Width / 2 + grid.AutoScrollPosition.X, place.Y + place.Height / 2 + grid.AutoScrollPosition.Y, 0);
            // The protected mouse handlers are called directly, as a press followed by a release
            // at one point, which the grid takes as a click on the box.
            TestUtil.Call(grid, "OnMouseDown", at);
            TestUtil.Call(grid, "OnMouseUp", at);
        }

        /// <summary>
        /// Each row becomes "name productIon". A row without a product ion keeps the trailing
        /// space, as in "Theophylline ".
        /// </summary>
        static string[] Names(UltraGrid grid) { return grid.Rows.Select(r => r.Cells["CompoundName"].Text + " " + r.Cells["ProductIon"].Text).ToArray(); }

        /// <summary>
        /// Tests that delete rows or save use READWRITE; the others use READONLY.
        /// </summary>
        ICyveRo Browser(COMPOUNDS_BROWSER_MODE mode)
        {
            ICyveRo browser = new CyveRo();
            browser.SetOptimatorMode(OPTIMATOR_MODE.OFFLINE);
            browser.SetBrowserMode(mode);
            return browser;
        }

        /// <summary>
        /// Reads any private field of the form by name and casts it; a wrong type or name throws.
        /// </summary>
        static T Control<T>(Form form, string name) { return (T)TestUtil.Get(form, name); }

        [Fact]
        public void ImportRecordsReturnsTheCheckedTransitionsAndTheDeletedOnes()
        {
            // The same browser object is kept so its deleted records can be read after
            // ImportRecords returns.
            ICyveRo browser = Browser(COMPOUNDS_BROWSER_MODE.READWRITE);
            string[] shown = null;
            string xml = WhileBrowser(() => browser.ImportRecords(), form =>
            {
                UltraGrid summary = Grid(form, "ultraGridSummaryView");
                // Taken before any change: the three rows as first loaded.
                shown = Names(summary);
                // Row 2 is Theophylline; the delete asks for confirmation, which the answer timer
                // notes and answers Yes.
                summary.Rows[2].Selected = true;
                TestUtil.Call(form, "DeleteSummaryTableRows");
                // After the delete only two rows remain, so row 1 is Caffeine 110, the only row
                // ticked.
                Check(summary, 1);
                TestUtil.Call(form, "btnImport_Click", null, EventArgs.Empty);
            });
            Assert.Equal(new[] { "Caffeine 138", "Caffeine 110", "Theophylline " }, shown);
            Assert.Contains("Are you sure you want to delete the selected record(s)?", messages);
            var records = System.Xml.Linq.XDocument.Parse(xml).Root.Elements("Compound").ToList();
            // Only the ticked transition comes back, with its collision energy.
            Assert.Equal(new[] { "Caffeine 110 28" }, records.Select(r => r.Element("CompoundName").Value + " " + r.Element("ProductIon").Value + " " + r.Element("CollisionEnergy").Value));
            var deleted = System.Xml.Linq.XDocument.Parse(browser.GetDeletedRecords()).Root.Elements().ToList();
            // The deleted Theophylline row is reported by its compound ID, separately from the
            // imported records.
            Assert.Equal(new[] { "C2" }, deleted.Select(r => r.Element("CompoundID").Value));
        }

        [Fact]
        public void ARowClickedOnItsRowSelectorIsDeletedByDeleteRows()
        {
            string[] left = null;
            WhileBrowser(() => Browser(COMPOUNDS_BROWSER_MODE.READWRITE).ImportRecords(), form =>
            {
                UltraGrid summary = Grid(form, "ultraGridSummaryView");
                summary.Refresh();
                // A click at the left edge of the second row, then Edit > Delete Rows.
                var at = new MouseEventArgs(MouseButtons.Left, 1, 3, summary.Rows[1].Cells["CompoundName"].GetUIElement().Rect.Y + 3 + summary.AutoScrollPosition.Y, 0);
                TestUtil.Call(summary, "OnMouseDown", at);
                TestUtil.Call(summary, "OnMouseUp", at);
                // The delete action is performed with the grid as the form's active control.
                form.ActiveControl = summary;
                Menu(form, "DELETE_ROW");
                left = Names(summary);
            });
            Assert.Contains("Are you sure you want to delete the selected record(s)?", messages);
            // Row 1 (Caffeine 110) is gone after the confirmation is answered Yes.
            Assert.Equal(new[] { "Caffeine 138", "Theophylline " }, left);
        }

        [Fact]
        public void TwoTransitionsTickedByAClickOnTheirBoxesAreImported()
        {
            string ticked = null;
            string xml = WhileBrowser(() => Browser(COMPOUNDS_BROWSER_MODE.READONLY).ImportRecords(), form =>
            {
                UltraGrid summary = Grid(form, "ultraGridSummaryView");
                Check(summary, 0);
                Check(summary, 1);
                // A selector cell's text reads "True" or "False", one value per row in grid order.
                ticked = string.Join(",", summary.Rows.Select(r => r.Cells["ProdIonRowSelector"].Text));
                TestUtil.Call(form, "btnImport_Click", null, EventArgs.Empty);
            });
            // Rows 0 and 1 are ticked, and Theophylline's row stays unticked.
            Assert.Equal("True,True,False", ticked);
            Assert.Equal(new[] { "Caffeine 138", "Caffeine 110" }, System.Xml.Linq.XDocument.Parse(xml).Root.Elements("Compound").Select(r => r.Element("CompoundName").Value + " " + r.Element("ProductIon").Value));
        }

        [Fact]
        public void SelectTransitionsShowsItsTicksAtOnceAndImportsThem()
        {
            string drawn = null;
            string xml = WhileBrowser(() => Browser(COMPOUNDS_BROWSER_MODE.READONLY).ImportRecords(), form =>
            {
                UltraGrid summary = Grid(form, "ultraGridSummaryView");
                // Painting once before the handler is attached keeps the handler from seeing the
                // ticks as they were before the button.
                summary.Refresh();
                // The ticks as the grid draws them next: Caffeine's transitions are its primary ones.
                summary.Paint += (s, e) => drawn = string.Join(",", summary.Rows.Select(r => r.Cells["ProdIonRowSelector"].Text));
                Control<RadioButton>(form, "rdoSelectPrimaryTransitions").Checked = true;
                TestUtil.Call(form, "btnSelectTransitions_Click", null, EventArgs.Empty);
                // Update makes the grid paint its invalidated area now, within this call, so the
                // Paint handler runs before the import.
                summary.Update();
                TestUtil.Call(form, "btnImport_Click", null, EventArgs.Empty);
            });
            Assert.Equal("True,True,False", drawn);
            Assert.Equal(new[] { "Caffeine 138", "Caffeine 110" }, System.Xml.Linq.XDocument.Parse(xml).Root.Elements("Compound").Select(r => r.Element("CompoundName").Value + " " + r.Element("ProductIon").Value));
        }

        [Fact]
        public void TheFilterShowsTheCompoundsOfThePolarity()
        {
            string[] negative = null, positive = null;
            WhileBrowser(() => Browser(COMPOUNDS_BROWSER_MODE.READONLY).ImportRecords(), form =>
            {
                // Both the general filter switch and the polarity switch are turned on.
                Control<CheckBox>(form, "ckEnableFilter").Checked = true;
                Control<CheckBox>(form, "ckPolarity").Checked = true;
                ComboBox polarity = Control<ComboBox>(form, "cmbPolarity");
                // The item is picked by its displayed text, so the test does not depend on the
                // item's type or position; First throws if no item reads "Negative".
                polarity.SelectedItem = polarity.Items.Cast<object>().First(i => i.ToString() == "Negative");
                // Each refresh reloads the grid with the current filter before its names are read.
                TestUtil.Call(form, "btnRefresh_Click", null, EventArgs.Empty);
                negative = Names(Grid(form, "ultraGridSummaryView"));
                polarity.SelectedItem = polarity.Items.Cast<object>().First(i => i.ToString() == "Positive");
                TestUtil.Call(form, "btnRefresh_Click", null, EventArgs.Empty);
                positive = Names(Grid(form, "ultraGridSummaryView"));
            });
            // No compound in the database is negative.
            Assert.Empty(negative);
            // Theophylline's row does not appear under Positive, so the filter drops it.
            Assert.Equal(new[] { "Caffeine 138", "Caffeine 110" }, positive);
        }

        [Fact]
        public void TheSearchAndFiltersAreKeptForTheNextBrowser()
        {
            // A second method, listed before "ESI pos"; the peptide projects (P1's) offered.
            File.WriteAllText(home + "Databases/Optimizer/QQQOptMethod.xml", P056.OptimizerDatabase.Methods.Replace("</QQQOptMethod>",
                "<Method><ProjectMethodID>M2</ProjectMethodID><ProjectName>P2</ProjectName><MethodName>APCI neg</MethodName></Method></QQQOptMethod>"));
            string settings = home + "configuration/Optimizer/OptCompoundBrowserConfig.xml";
            // Adds a peptide project type after the empty method name element; if that exact text
            // is absent, the settings file stays unchanged.
            File.WriteAllText(settings, File.ReadAllText(settings).Replace("<MethodName />", "<MethodName /><ProjectType>Peptide</ProjectType>"));
            string chosen = null;
            WhileBrowser(() => Browser(COMPOUNDS_BROWSER_MODE.READONLY).ImportRecords(), form =>
            {
                Control<RichTextBox>(form, "txtSearchText").Text = "Caffeine";
                Control<CheckBox>(form, "ckMatchExactWord").Checked = true;
                Control<CheckBox>(form, "ckEnableFilter").Checked = true;
                Control<CheckBox>(form, "ckMethod").Checked = true;
                // Items of the method and project combos are picked by their text.
                Control<UltraCombo>(form, "ultraComboMethod").SelectedItem = "ESI pos";
                Control<CheckBox>(form, "ckProjectName").Checked = true;
                Control<UltraCombo>(form, "ultraComboProjectName").SelectedItem = "P1";
                TestUtil.Call(form, "btnRefresh_Click", null, EventArgs.Empty);
                // The combos' text and the rows shown after the refresh, in the same layout the
                // second browser is read in.
                chosen = Control<UltraCombo>(form, "ultraComboMethod").Text + " " + Control<UltraCombo>(form, "ultraComboProjectName").Text + ": "
                    + string.Join(",", Names(Grid(form, "ultraGridSummaryView")));
            });
            string restored = null;
            // A second browser in the same test: Dispose has not run in between, so the browser's
            // static settings document is the one the first browser left.
            WhileBrowser(() => Browser(COMPOUNDS_BROWSER_MODE.READONLY).ImportRecords(), form =>
            {
                restored = Control<RichTextBox>(form, "txtSearchText").Text + " " + Control<CheckBox>(form, "ckMatchExactWord").Checked + " "
                    + Control<CheckBox>(form, "ckEnableFilter").Checked + " " + Control<UltraCombo>(form, "ultraComboMethod").Text + " "
                    + Control<UltraCombo>(form, "ultraComboProjectName").Text + ": " + string.Join(",", Names(Grid(form, "ultraGridSummaryView")));
            });
            Assert.Equal("ESI pos P1: Caffeine 138,Caffeine 110", chosen);
            // For example, restored reads "Caffeine True True ESI pos P1: Caffeine 138,Caffeine
            // 110", matching the first browser's choices.
            Assert.Equal("Caffeine True True " + chosen, restored);
        }

        [Fact]
        public void ANumberSearchedMatchesTheRowsOfItsWholeUnit()
        {
            // The precursor ion (195.1) searched as 195.5: the rows are shown, and the term is not marked as not found.
            string settings = home + "configuration/Optimizer/OptCompoundBrowserConfig.xml";
            // PrecursorIon is both added to the searchable columns and selected as the searched
            // one; each Replace depends on the exact element text in the shipped settings.
            File.WriteAllText(settings, File.ReadAllText(settings).Replace("<GridSearchColumn>", "<GridSearchColumn>PrecursorIon,")
                .Replace("<SelectedSearchColumns />", "<SelectedSearchColumns>PrecursorIon</SelectedSearchColumns>"));
            string found = null;
            System.Drawing.Color marked = System.Drawing.Color.Empty;
            WhileBrowser(() => Browser(COMPOUNDS_BROWSER_MODE.READONLY).ImportRecords(), form =>
            {
                RichTextBox search = Control<RichTextBox>(form, "txtSearchText");
                search.Text = "195.5";
                TestUtil.Call(form, "btnRefresh_Click", null, EventArgs.Empty);
                found = string.Join(",", Names(Grid(form, "ultraGridSummaryView")));
                // SelectionColor reports the colour of the whole selection, so selecting all of
                // the term reads its mark.
                search.Select(0, search.Text.Length);
                marked = search.SelectionColor;
            });
            Assert.Equal("Caffeine 138,Caffeine 110", found);
            // Black means the term was not marked as not found.
            Assert.Equal(System.Drawing.Color.Black.ToArgb(), marked.ToArgb());
        }

        [Fact]
        public void WithAMultiValueColumnSearchedFirstOnlyTheTermNotFoundIsMarked()
        {
            // The group name (a multi-value column, listed before it) and the method name searched for a method and a term no row holds.
            string settings = home + "configuration/Optimizer/OptCompoundBrowserConfig.xml";
            // GroupName comes before MethodName in the selected list, which is the order under
            // test.
            File.WriteAllText(settings, File.ReadAllText(settings).Replace("<SelectedSearchColumns />", "<SelectedSearchColumns>GroupName,MethodName</SelectedSearchColumns>"));
            int[] marked = null;
            WhileBrowser(() => Browser(COMPOUNDS_BROWSER_MODE.READONLY).ImportRecords(), form =>
            {
                RichTextBox search = Control<RichTextBox>(form, "txtSearchText");
                // One term per line. "ESI" sits at 0 to 2, the line break at 3, and "Nothing" at 4
                // to 10.
                search.Text = "ESI\nNothing";
                TestUtil.Call(form, "btnRefresh_Click", null, EventArgs.Empty);
                // The first two characters of each term are read: index 0 for "ESI" and index 4
                // for "Nothing".
                marked = new[] { 0, 4 }.Select(i => { search.Select(i, 2); return search.SelectionColor.ToArgb(); }).ToArray();
            });
            // The term that matches stays black; only the term that no row holds turns red.
            Assert.Equal(new[] { System.Drawing.Color.Black.ToArgb(), System.Drawing.Color.Red.ToArgb() }, marked);
        }

        [Fact]
        public void ATermSearchedInATrueOrFalseColumnTooFindsItsRowsAndIsMarkedWhenNotFound()
        {
            string settings = home + "configuration/Optimizer/OptCompoundBrowserConfig.xml";
            // IsPrimaryMRM is made searchable and searched together with the compound name.
            File.WriteAllText(settings, File.ReadAllText(settings).Replace("<GridSearchColumn>", "<GridSearchColumn>IsPrimaryMRM,")
                .Replace("<SelectedSearchColumns />", "<SelectedSearchColumns>CompoundName,IsPrimaryMRM</SelectedSearchColumns>"));
            string found = null;
            int marked = 0;
            WhileBrowser(() => Browser(COMPOUNDS_BROWSER_MODE.READONLY).ImportRecords(), form =>
            {
                // Caffeine's rows are primary transitions (IsPrimaryMRM true); Theophylline's row has no value there.
                RichTextBox search = Control<RichTextBox>(form, "txtSearchText");
                search.Text = "Theophylline";
                // Found through the compound name even though its IsPrimaryMRM cell is empty.
                TestUtil.Call(form, "btnRefresh_Click", null, EventArgs.Empty);
                found = string.Join(",", Names(Grid(form, "ultraGridSummaryView")));
                search.Text = "Caffeine\nNothing";
                TestUtil.Call(form, "btnRefresh_Click", null, EventArgs.Empty);
                // "Caffeine" fills 0 to 7 and the line break is 8, so "Nothing" starts at 9 and is
                // 7 characters long.
                search.Select(9, 7);
                marked = search.SelectionColor.ToArgb();
            });
            Assert.Equal("Theophylline ", found);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), marked);
        }

        [Fact]
        public void TheImportListHandsBackTheCompoundsCollected()
        {
            int listed = 0;
            string xml = WhileBrowser(() => Browser(COMPOUNDS_BROWSER_MODE.READONLY).ImportRecords(), form =>
            {
                // Only row 0 (Caffeine 138) is ticked before the rows are added to the import
                // list.
                Check(Grid(form, "ultraGridSummaryView"), 0);
                TestUtil.Call(form, "btnAddToImportList_Click", null, EventArgs.Empty);
                listed = Grid(form, "ultraGridImportList").Rows.Count;
                // Imports from the import list table rather than from the summary grid.
                TestUtil.Call(form, "btnImportFrImportListTable_Click", null, EventArgs.Empty);
            });
            Assert.Equal(1, listed);
            Assert.Equal(new[] { "Caffeine 138" }, System.Xml.Linq.XDocument.Parse(xml).Root.Elements("Compound").Select(r => r.Element("CompoundName").Value + " " + r.Element("ProductIon").Value));
        }

        [Fact]
        public void DeletionsAreSavedToTheDatabaseAndTheMassFollowsTheFormula()
        {
            string mass = null;
            WhileBrowser(() => Browser(COMPOUNDS_BROWSER_MODE.READWRITE).ImportRecords(), form =>
            {
                UltraGrid summary = Grid(form, "ultraGridSummaryView");
                // Row 2 is Theophylline, the row whose formula is set.
                UltraGridCell formula = summary.Rows[2].Cells["Formula"];
                formula.Value = "C7H8N4O2";
                // The private static helper is called directly with the formula cell and the mass
                // cell, as the grid's edit handling would call it.
                form.GetType().GetMethod("AutoFillMassCell", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(null, new object[] { formula, summary.Rows[2].Cells["NominalMass"] });
                mass = summary.Rows[2].Cells["NominalMass"].Text;
                // Row 1 is Caffeine 110, deleted after the confirmation is answered Yes and then
                // saved.
                summary.Rows[1].Selected = true;
                TestUtil.Call(form, "DeleteSummaryTableRows");
                TestUtil.Call(form, "SaveCurrentDatabase");
            });
            Assert.Equal("180.06", mass);
            string saved = File.ReadAllText(home + "Databases/Optimizer/QQQOptMSMSResults.xml");
            // The file is read after the browser has closed, so it holds what SaveCurrentDatabase
            // wrote.
            Assert.Contains("<ProductIon>138</ProductIon>", saved);
            Assert.DoesNotContain("<ProductIon>110</ProductIon>", saved);
        }

        [Fact]
        public void AFailedSaveOnClosingKeepsTheBrowserOpen()
        {
            string db = home + "Databases/Optimizer";
            bool closes = true;
            WhileBrowser(() => Browser(COMPOUNDS_BROWSER_MODE.READWRITE).ImportRecords(), form =>
            {
                Grid(form, "ultraGridSummaryView").Rows[1].Selected = true;
                TestUtil.Call(form, "DeleteSummaryTableRows");
                // The database's folder out of reach while the deletion is saved.
                Directory.Move(db, db + ".away");
                // The folder is put back in finally, so the closing done by WhileBrowser and the
                // file checks that follow find the database again.
                try { closes = (bool)TestUtil.Call(form, "CloseApp"); }
                finally { Directory.Move(db + ".away", db); }
            });
            // CloseApp returning false is how the form reports that it stays open.
            Assert.False(closes);
        }

        [Fact]
        public void AnotherDatabaseIsOpenedAndMadeTheDefault()
        {
            string other = Path.Combine(TestUtil.TempDir(), "other");
            Directory.CreateDirectory(other);
            // A full copy, so the other database has every table the browser opens.
            foreach (string file in Directory.GetFiles(home + "Databases/Optimizer"))
                File.Copy(file, Path.Combine(other, Path.GetFileName(file)));
            // Only the compounds table is replaced: one compound with ID C1. The copied result
            // records keyed by C1 now show under this name.
            File.WriteAllText(Path.Combine(other, "QQQOptCompounds.xml"), "<QQQOptCompounds><Compound><CompoundID>C1</CompoundID><CompoundName>Paraxanthine</CompoundName></Compound></QQQOptCompounds>");
            string[] shown = null;
            bool opened = false;
            ICyveRo browser = Browser(COMPOUNDS_BROWSER_MODE.READONLY);
            WhileBrowser(() => browser.ImportRecords(), form =>
            {
                // Returns whether the database could be opened; the two refreshes then reload both
                // grids from it.
                opened = (bool)TestUtil.Call(form, "OpenDatabase", other);
                TestUtil.Call(form, "RefreshCompoundTable");
                TestUtil.Call(form, "RefreshSummaryTable");
                shown = Names(Grid(form, "ultraGridSummaryView"));
                var menu = (System.Collections.Generic.Dictionary<string, ToolStripMenuItem>)TestUtil.Get(form, "m_mapMainMenuItems");
                // The menu item is ticked first, which is the state its click handler runs with.
                menu["SET_DEFAULT_DATABASE"].Checked = true;
                TestUtil.Call(form, "menuItem_SetDefaultDatabase_Click", null, EventArgs.Empty);
            });
            Assert.True(opened);
            Assert.Contains("Paraxanthine 138", shown);
            // The default path is read from the browser object after its form has closed.
            Assert.Equal(other, browser.DefaultDatabasePath);
        }

        [Fact]
        public void TheColumnsChosenInTheSelectorAreShown()
        {
            string offered = null;
            // The column selector is a dialog, not a message box, so the answer timer hands it to
            // this driver.
            dialog = selector =>
            {
                UltraGrid list = Grid(selector, "ultraGridValueList");
                // Lists the values left unticked, in the selector's order, before anything is
                // changed.
                offered = string.Join(",", list.Rows.Where(r => (CheckState)r.Cells["RowSelector"].Value == CheckState.Unchecked).Select(r => r.Cells["Value"].Text));
                // Sequence is unticked before OK is pressed.
                list.Rows.First(r => r.Cells["Value"].Text == "Sequence").Cells["RowSelector"].Value = CheckState.Unchecked;
                TestUtil.Call(selector, "btnOK_Click", null, EventArgs.Empty);
            };
            string[] hidden = null;
            WhileBrowser(() => Browser(COMPOUNDS_BROWSER_MODE.READONLY).ImportRecords(), form =>
            {
                // Opens the selector modally from inside the drive tick; the answer timer closes
                // it through the driver, and then the grid's columns are read.
                TestUtil.Call(form, "ShowHideColumns");
                // Of the three columns checked, only the ones hidden after the selector are kept.
                hidden = Grid(form, "ultraGridSummaryView").DisplayLayout.Bands[0].Columns.Where(c => new[] { "CompoundName", "Formula", "ProductIon" }.Contains(c.Key) && c.Hidden).Select(c => c.Key).ToArray();
            });
            // The offered columns not shown, by the captions of the shipped mapping.
            Assert.Equal("Accelerator Voltage,Date Optimized,Instrument Model,Ion Source", offered);
            Assert.Equal(new[] { "Formula" }, hidden);
        }

        /// <summary>Does a menu item's action (as menuItem_Click does).</summary>
        static void Menu(Form form, string item)
        {
            // The context menu items are a private nested enum. Enum.Parse takes the item's name,
            // so an unknown name throws ArgumentException.
            Type items = form.GetType().GetNestedType("CONTEXT_MENU_ITEMS", System.Reflection.BindingFlags.NonPublic);
            TestUtil.Call(form, "PerformAction", Enum.Parse(items, item));
        }

        [Fact]
        public void CopiedRowsAndCutTextAreOnTheClipboardAndPasted()
        {
            string copied = null, cut = null, pasted = null;
            WhileBrowser(() => Browser(COMPOUNDS_BROWSER_MODE.READWRITE).ImportRecords(), form =>
            {
                UltraGrid summary = Grid(form, "ultraGridSummaryView");
                // Row 1 is Caffeine 110, the only row copied.
                summary.Rows[1].Selected = true;
                // COPY acts on the active control, so the grid is made active here and the search
                // box later.
                form.ActiveControl = summary;
                Menu(form, "COPY");
                copied = Clipboard.GetText();
                RichTextBox search = Control<RichTextBox>(form, "txtSearchText");
                search.Text = "Theophylline";
                form.ActiveControl = search;
                search.SelectAll();
                Menu(form, "CUT");
                // The clipboard's text, a bar, then what is left in the box: "Theophylline|" after
                // the cut.
                cut = Clipboard.GetText() + "|" + search.Text;
                // Pastes back into the search box, which is still the active control.
                Menu(form, "PASTE");
                pasted = search.Text;
            });
            Assert.Contains("Caffeine", copied);
            Assert.Contains("110", copied);
            Assert.DoesNotContain("138", copied);
            Assert.Equal("Theophylline|", cut);
            Assert.Equal("Theophylline", pasted);
        }

        [Fact]
        public void SaveAsCopiesTheDatabaseAndOpensTheCopy()
        {
            string copy = Path.Combine(TestUtil.TempDir(), "copy");
            // The dialog driver receives the file dialog's form; the FileDialog object itself is
            // held in that form's private owner field.
            dialog = save =>
            {
                // The file dialog's name box and Save button, held by the dialog behind the form.
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                // Field names are looked up at run time, so any other name makes this throw inside
                // the timer.
                object owner = save.GetType().GetField("owner", flags).GetValue(save);
                ((Control)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(owner)).Text = copy;
                ((Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(owner)).PerformClick();
            };
            string shown = null;
            ICyveRo browser = Browser(COMPOUNDS_BROWSER_MODE.READWRITE);
            // Mono's file dialog keeps its place and last folder in the user's settings (written by a finalizer): put back, unwritten.
            string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".mono/mwf_config");
            // The user's own settings are kept so they can be written back once the test has run.
            string kept = File.Exists(settings) ? File.ReadAllText(settings) : null;
            try
            {
                WhileBrowser(() => browser.ImportRecords(), form =>
                {
                    Menu(form, "SAVEAS_DATABASE");
                    shown = (string)Control<Label>(form, "lblCurrentDatabasePath").Tag;
                });
            }
            finally
            {
                // Stopping the finalizer of the shared settings instance keeps it from writing the
                // file later, after it has been restored.
                GC.SuppressFinalize(typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetField("Instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null));
                // With no settings file before the test, the file the dialog left is deleted;
                // otherwise the earlier text is written back.
                if (kept == null) File.Delete(settings); else File.WriteAllText(settings, kept);
            }
            // The copy holds the results table, so the whole database folder was saved under the
            // new name.
            Assert.True(File.Exists(Path.Combine(copy, "QQQOptMSMSResults.xml")));
            Assert.Equal(copy, shown);
            // Saving the copy also made it the browser's default database.
            Assert.Equal(copy, browser.DefaultDatabasePath);
        }
    }
}
