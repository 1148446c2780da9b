/*
 * These tests exercise a data source manager that works on a folder of XML table files. They cover
 * opening and validating the folder, copying it, reading its read-only flag, building filtered
 * views of each table, saving view edits back into the files, and a summary that joins compounds,
 * methods and results. Each test creates a fresh database with OptimizerDatabase.Create and points
 * a new manager at it with SetDatabasePath before asking for any view. Filters are built from
 * clauses whose strings are fed to DataTable.Select. That is why string values carry their own
 * single quotes and IN lists their own parentheses.
 */
using System.Data;
using System.IO;
using System.Linq;
using Agilent.MassSpectrometry.Optimator.DataSourceManager;
using Xunit;

namespace Tests.P056
{
    public class DataSourceManagerTests
    {
        /// <summary>
        /// Builds a filter with one clause. The first clause of a filter is added with NONE, and
        /// later clauses name AND or OR, as FilterClausesNestAndEscape shows.
        /// </summary>
        static ITallalorFilterClause Filter(string field, OperatorType op, string value)
        {
            ITallalorFilterClause filter = new TallalorFilterClause();
            filter.AddFilter(field, op, value, ClauseCombinationOperator.NONE);
            return filter;
        }

        [Fact]
        public void OpensChecksAndCopiesADatabase()
        {
            string db = OptimizerDatabase.Create();
            ITallalorDataSourceManager manager = new TallalorDataSourceManager();
            // SetDatabasePath returns true here. Further down it returns false for a folder that
            // fails validation and for an empty path.
            Assert.True(manager.SetDatabasePath(db));
            Assert.Equal(db, manager.GetDatabasePath());
            // The freshly created folder reads as writable. The flag follows
            // QQQOptDatabaseConfig.xml, as the rewrite of that file further down shows.
            Assert.False(manager.IsReadOnlyDatabase());

            string copy = Path.Combine(TestUtil.TempDir(), "copy");
            Assert.True(manager.CopyDatabase(db, copy));
            // The copy must hold all 11 QQQOpt table files of the source folder.
            Assert.Equal(11, Directory.GetFiles(copy, "QQQOpt*.xml").Length);
            // The flag is checked after SetDatabasePath reopens the copy, so it reflects the
            // rewritten config file.
            File.WriteAllText(Path.Combine(copy, "QQQOptDatabaseConfig.xml"), "<Config><ReadOnly>true</ReadOnly></Config>");
            Assert.True(manager.SetDatabasePath(copy));
            Assert.True(manager.IsReadOnlyDatabase());

            // The adducts file is made malformed XML with an unclosed element. Both
            // ValidateDatabase and SetDatabasePath must then reject the folder.
            File.WriteAllText(Path.Combine(copy, "QQQOptAdducts.xml"), "<QQQOptAdducts><Adduct>");
            Assert.False(manager.ValidateDatabase(copy));
            Assert.False(manager.SetDatabasePath(copy));
            Assert.False(manager.SetDatabasePath(""));
            // Failed SetDatabasePath calls leave the manager on the last path that opened, the
            // copy.
            Assert.Equal(copy, manager.GetDatabasePath());
        }

        [Fact]
        public void ViewsAreFilteredAndSavedBack()
        {
            string db = OptimizerDatabase.Create();
            ITallalorDataSourceManager manager = new TallalorDataSourceManager();
            Assert.True(manager.SetDatabasePath(db));

            // Only the two positive adducts pass the filter, and they are expected in this order.
            Assert.Equal(new[] { "+H", "+Na" }, manager.GetAdductsView(Filter("Polarity", OperatorType.EQUAL, "'Positive'")).GetDataView().Cast<DataRowView>().Select(r => r["AdductName"]));
            Assert.Equal(2, manager.GetExclusionView(Filter("ExclusionID", OperatorType.IN, "('1','2')")).GetDataView().Count);
            Assert.Equal(2, manager.GetCompoundsView(new TallalorFilterClause()).GetDataView().Count);
            Assert.Equal("ESI pos", manager.GetMethodView(new TallalorFilterClause()).GetDataView()[0]["MethodName"]);
            // The created database holds no fragmentor or collision energy ramp rows, so both ramp
            // views are empty.
            Assert.Equal(0, manager.GetFragmentorRampView(new TallalorFilterClause()).GetDataView().Count);
            Assert.Equal(0, manager.GetCollisionEnergyRampView(new TallalorFilterClause()).GetDataView().Count);

            // Edit, add and delete rows of the project view, then save them into the database file.
            ITallalorDataViewerObject projects = manager.GetProjectView(Filter("ProjectType", OperatorType.NOT_EQUAL, "'Study'"));
            DataView view = projects.GetDataView();
            Assert.Equal(new[] { "P1" }, view.Cast<DataRowView>().Select(r => r["ProjectName"]));
            // This edits the existing P1 row. AddNew followed by EndEdit commits P4 as a new row,
            // so Save has both a change and an addition to write.
            view[0]["CETo"] = 60.0;
            DataRowView added = view.AddNew();
            added["ProjectName"] = "P4";
            added["ProjectType"] = "Peptide";
            added.EndEdit();
            Assert.True(projects.Save());
            // Save writes into QQQOptProject.xml in the database folder, so the added row shows up
            // in that file's text.
            Assert.Contains("<ProjectName>P4</ProjectName>", File.ReadAllText(Path.Combine(db, "QQQOptProject.xml")));

            // Unsaved edits go on Refresh; another filter takes other rows.
            projects.GetDataView()[0]["CETo"] = 1.0;
            // Refresh rereads the table and returns the view. The unsaved 1.0 is dropped and the
            // saved 60.0 comes back.
            Assert.Equal(60.0, projects.Refresh().Cast<DataRowView>().Single(r => (string)r["ProjectName"] == "P1")["CETo"]);
            Assert.Equal(new[] { "P2" }, manager.GetProjectView(Filter("ProjectType", OperatorType.EQUAL, "'Study'")).GetDataView().Cast<DataRowView>().Select(r => r["ProjectName"]));
            // A fresh view filtered on P4 finds the row saved above. Deleting it and saving
            // removes it from the file.
            projects = manager.GetProjectView(Filter("ProjectName", OperatorType.EQUAL, "'P4'"));
            projects.GetDataView()[0].Delete();
            Assert.True(projects.Save());
            Assert.DoesNotContain("P4", File.ReadAllText(Path.Combine(db, "QQQOptProject.xml")));
        }

        [Fact]
        public void RowsAnotherViewRemovedAreSkippedOnSave()
        {
            // Each entry names a table. Three-element entries are result tables written below,
            // carrying optional extra XML and the name of their value element. Two-element entries
            // give the column this view edits.
            foreach (string[] t in new[] { new[] { "MSFragmentor", "", "Fragmentor" }, new[] { "MSMSCollisionEnergy", "<ProductIon>138</ProductIon>", "CollisionEnergy" },
                new[] { "Adducts", "AdductName" }, new[] { "Exclusions", "ExclusionName" }, new[] { "Method", "MethodName" }, new[] { "Project", "ProjectType" } })
            {
                string db = OptimizerDatabase.Create();
                // An extra method M2 is added so the method table has at least two rows to delete
                // below.
                if (t[0] == "Method")
                    File.WriteAllText(Path.Combine(db, "QQQOptMethod.xml"), OptimizerDatabase.Methods.Replace("</QQQOptMethod>", "<Method><ProjectMethodID>M2</ProjectMethodID></Method></QQQOptMethod>"));
                // Result tables are rewritten with two rows that differ only in the value element
                // (10 and 20). Both rows share compound C1, method M1, precursor 195.1 and
                // Abundance 5.
                if (t.Length == 3)
                    File.WriteAllText(Path.Combine(db, "QQQOpt" + t[0] + ".xml"), "<QQQOpt" + t[0] + ">" + string.Concat(new[] { 10, 20 }.Select(v => string.Format(
                        "<{0}><CompoundID>C1</CompoundID><ProjectMethodID>M1</ProjectMethodID><PrecursorIon>195.1</PrecursorIon>{1}<{2}>{3}</{2}><Abundance>5</Abundance></{0}>", t[0], t[1], t[2], v))) + "</QQQOpt" + t[0] + ">");
                // Two managers on the same folder stand for two views open at the same time.
                ITallalorDataSourceManager mine = new TallalorDataSourceManager(), other = new TallalorDataSourceManager();
                Assert.True(mine.SetDatabasePath(db) && other.SetDatabasePath(db));
                ITallalorFilterClause f = new TallalorFilterClause();
                // Picks the view getter by table name. Any name not matched earlier falls through
                // to the project view.
                System.Func<ITallalorDataSourceManager, ITallalorDataViewerObject> open = m => t[0] == "MSFragmentor" ? m.GetFragmentorRampView(f) : t[0] == "MSMSCollisionEnergy"
                    ? m.GetCollisionEnergyRampView(f) : t[0] == "Adducts" ? m.GetAdductsView(f) : t[0] == "Exclusions" ? m.GetExclusionView(f) : t[0] == "Method" ? m.GetMethodView(f) : m.GetProjectView(f);
                ITallalorDataViewerObject view = open(mine), otherView = open(other);

                // Another view removes the first two rows and saves; this one then edits the first and deletes the second.
                otherView.GetDataView()[1].Delete();
                otherView.GetDataView()[0].Delete();
                Assert.True(otherView.Save());
                // The edit goes into Abundance for result tables and into the named column
                // otherwise.
                view.GetDataView()[0][t.Length == 3 ? "Abundance" : t[1]] = 7.0;
                view.GetDataView()[1].Delete();
                Assert.True(view.Save());
                // Both rows were removed by the other view, so the edited row must not be written
                // back. Result tables then hold no Abundance element, and other tables hold no
                // ">7<" text.
                Assert.DoesNotContain(t.Length == 3 ? "<Abundance>" : ">7<", File.ReadAllText(Path.Combine(db, "QQQOpt" + t[0] + ".xml")));
            }
        }

        [Fact]
        public void SummaryJoinsCompoundsMethodsAndResults()
        {
            string db = OptimizerDatabase.Create();
            ITallalorDataSourceManager manager = new TallalorDataSourceManager();
            Assert.True(manager.SetDatabasePath(db));
            // The summary is filtered by project name, a column it joins in from the project
            // table.
            ITallalorDataViewerObject summary = manager.GetCompoundsSummaryResultsView(Filter("ProjectName", OperatorType.EQUAL, "'P1'"));
            // Rows are sorted by compound, then by product ion text, so the asserts below can
            // index them in a fixed order.
            DataRowView[] rows = summary.GetDataView().Cast<DataRowView>().OrderBy(r => r["CompoundName"]).ThenBy(r => r["ProductIon"].ToString()).ToArray();

            // Caffeine's two product ions under its method and precursor; Theophylline, with no results, once.
            Assert.Equal(new[] { "Caffeine", "Caffeine", "Theophylline" }, rows.Select(r => r["CompoundName"]));
            Assert.Equal(new object[] { "110", "138" }, rows.Take(2).Select(r => r["ProductIon"].ToString()));
            Assert.Equal("ESI pos", rows[0]["MethodName"]);
            Assert.Equal("195.1", rows[0]["PrecursorIon"].ToString());
            Assert.Equal("QQQ1", rows[0]["InstrumentID"]);
            // Theophylline has no method or results but still gets a row, with DBNull in the
            // method key.
            Assert.Equal(System.DBNull.Value, rows[2]["ProjectMethodID"]);

            // Refresh asks the compounds view for its tables and the method view for the methods, and rebuilds the summary.
            Assert.Equal(3, summary.Refresh().Count);
            // Project P2 has no compounds, so its summary is empty.
            Assert.Equal(0, manager.GetCompoundsSummaryResultsView(Filter("ProjectName", OperatorType.EQUAL, "'P2'")).GetDataView().Count);
        }

        [Fact]
        public void SummaryEditsAreSavedBack()
        {
            string db = OptimizerDatabase.Create();
            ITallalorDataSourceManager manager = new TallalorDataSourceManager();
            Assert.True(manager.SetDatabasePath(db));
            ITallalorDataViewerObject summary = manager.GetCompoundsSummaryResultsView(Filter("ProjectName", OperatorType.EQUAL, "'P1'"));
            // The edit is made through a joined row, yet Save must write it into
            // QQQOptMSMSResults.xml. The summary therefore maps its result columns back to that
            // table.
            summary.GetDataView().Cast<DataRowView>().Single(r => r["ProductIon"].ToString() == "138")["CollisionEnergy"] = 24;
            Assert.True(summary.Save());
            Assert.Contains("<CollisionEnergy>24</CollisionEnergy>", File.ReadAllText(Path.Combine(db, "QQQOptMSMSResults.xml")));
        }

        [Fact]
        public void FilterClausesNestAndEscape()
        {
            ITallalorFilterClause filter = new TallalorFilterClause();
            Assert.True(filter.IsEmpty());
            // A BETWEEN value carries both bounds joined by AND, as Select syntax expects.
            filter.AddFilter("Mass", OperatorType.BETWEEN, "100 AND 200", ClauseCombinationOperator.NONE);
            ITallalorFilterClause names = new TallalorFilterClause();
            // The middle * must match literally: a*bc passes and aXbc does not. The trailing %
            // stays a wildcard.
            names.AddFilter("Name", OperatorType.LIKE, "'a*b%'", ClauseCombinationOperator.NONE);
            // The doubled single quote is the Select escape for a quote inside a literal, so it
            // matches O'Neil.
            names.AddFilter("Name", OperatorType.IN, "('O''Neil','x')", ClauseCombinationOperator.OR);
            // Nesting adds the inner filter's clauses to the count: 1 + 2 = 3.
            filter.AddFilter(names, ClauseCombinationOperator.AND);
            Assert.Equal(3, filter.GetFilterCount());

            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Mass", typeof(double));
            table.Rows.Add("a*bc", 150.0);
            table.Rows.Add("aXbc", 150.0);
            table.Rows.Add("O'Neil", 199.0);
            table.Rows.Add("x", 250.0);
            // Traced: a*bc at 150 passes; aXbc fails the name test; O'Neil at 199 passes; x at 250
            // fails the mass range.
            Assert.Equal(new[] { "a*bc", "O'Neil" }, table.Select(filter.GetFilterString()).Select(r => r["Name"]));
            filter.ClearFilter();
            // A cleared filter's string selects every row, all 4.
            Assert.Equal(4, table.Select(filter.GetFilterString()).Length);

            // A BETWEEN value without its upper bound fails the column-restricted string too, not reads as "no filter".
            filter.AddFilter("Mass", OperatorType.BETWEEN, "100", ClauseCombinationOperator.NONE);
            Assert.Throws<System.IndexOutOfRangeException>(() => ((TallalorFilterClause)filter).GetFilterString(new System.Collections.Generic.List<string> { "MASS" }));
        }
    }
}
