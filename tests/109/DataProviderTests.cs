/*
 * Tests the data provider against optimizer databases built by OptimizerDatabase.Create, which
 * comes from the fixture in Tests.P056. GetProjectList filters the projects by type flags.
 * GetProjectInfo reads one project's settings, and OptimizerProjectInfo.Copy carries those
 * settings into a new project.
 */
using System.Collections.Generic;
using System.Data;
using Agilent.MassSpectrometry.Optimator;
using Agilent.MassSpectrometry.Optimator.DataSourceManager;
using Agilent.MassSpectrometry.Optimator.Shared;
using Tests.P056;
using Xunit;

namespace Tests.P109
{
    public class DataProviderTests
    {
        [Fact]
        public void ListsTheProjectsOfATypeAndKeepsTheSessionDatabase()
        {
            // Two databases are made so the session can point at one while the provider reads the
            // other; the last assert shows the provider leaves the session's path alone.
            string db = OptimizerDatabase.Create(), other = OptimizerDatabase.Create();
            ITallalorDataSourceManager session = new TallalorDataSourceManager();
            Assert.True(session.SetDatabasePath(other));
            IDataProvider provider = new DataProvider();

            // The types are flags: NORMAL or PEPTIDE gives P1 and P3, STUDY gives only P2, and ALL
            // gives all three; an empty path gives an empty list and no exception.
            Assert.Equal(new[] { "P1", "P3" }, provider.GetProjectList(OPTIMIZER_PROJECT_TYPE.NORMAL | OPTIMIZER_PROJECT_TYPE.PEPTIDE, db));
            Assert.Equal(new[] { "P2" }, provider.GetProjectList(OPTIMIZER_PROJECT_TYPE.STUDY, db));
            Assert.Equal(new[] { "P1", "P2", "P3" }, provider.GetProjectList(OPTIMIZER_PROJECT_TYPE.ALL, db));
            Assert.Empty(provider.GetProjectList(OPTIMIZER_PROJECT_TYPE.ALL, ""));
            Assert.Equal(other, session.GetDatabasePath());
        }

        [Fact]
        public void RecordsOfATableAreNotProvided()
        {
            // The code says so: "Interface method is not yet implemented".
            Assert.Null(((IDataProvider)new DataProvider()).GetRecordsFromDatabase(OPTIMIZER_DATABASE_TABLE.COMPOUND, new TallalorFilterClause(), OptimizerDatabase.Create()));
        }

        [Fact]
        public void ReadsAProjectAndCopiesIt()
        {
            string db = OptimizerDatabase.Create();
            IDataProvider provider = new DataProvider();
            // An unknown project name gives null rather than an empty info.
            Assert.Null(provider.GetProjectInfo("NoSuchProject", db));
            IOptimizerProjectInfo info = provider.GetProjectInfo("P1", db);

            Assert.Equal(OPTIMIZER_PROJECT_TYPE.PEPTIDE, info.ProjectType);
            Assert.Equal(new[] { "+H" }, info.PositiveAdducts);
            Assert.Equal(new[] { "-H" }, info.NegativeAdducts);
            Assert.Equal(new[] { 1f, 2f }, info.ChargeStates);
            List<float> masses;
            List<Range> ranges;
            // Excluded precursors come back split into single masses and mass ranges.
            info.GetExcludePrecursorMasses(out masses, out ranges);
            Assert.Equal(new[] { 150f }, masses);
            Assert.Equal(250f, ranges[0].To);
            Assert.Equal(new[] { "H2O" }, info.NeutralLosses);
            Assert.Equal(500, info.PrecursorMinIonAbundance);
            Assert.Equal(160f, info.FragmentorRange.To);
            float slope, intercept;
            bool useFormula;
            info.GetCEFormula(out slope, out intercept, out useFormula);
            Assert.True(useFormula);
            Assert.Equal(0.03f, slope);
            Assert.Equal(50, info.OptimizationDwellTime);
            Assert.Equal("/data/out", info.OptimizerDataOutputPath);
            Assert.Equal(4, info.TransitionsTobeStored);
            Assert.Equal("ESI pos", info.Methods.Rows[0]["MethodName"]);

            // Compounds are given a row and ReOptimizeCompounds is set before copying, so the copy
            // shows which parts travel with it.
            info.Compounds = new DataTable();
            info.Compounds.Columns.Add("CompoundName");
            info.Compounds.Rows.Add("Caffeine");
            info.ReOptimizeCompounds = true;
            IOptimizerProjectInfo copy = new OptimizerProjectInfo("P9", db);
            // The copy keeps its own name, P9, and takes the flag and the adducts; Methods arrives
            // with the same columns but no rows, and no compound rows are copied.
            Assert.True(OptimizerProjectInfo.Copy(ref info, ref copy, true));
            Assert.Equal("P9", copy.ProjectName);
            Assert.True(copy.ReOptimizeCompounds);
            Assert.Equal(new[] { "+H" }, copy.PositiveAdducts);
            Assert.Equal(0, copy.Methods.Rows.Count);
            Assert.Equal(info.Methods.Columns.Count, copy.Methods.Columns.Count);
            Assert.Equal(0, copy.Compounds.Rows.Count);
        }
    }
}
