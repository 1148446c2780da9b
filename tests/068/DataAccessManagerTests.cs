using System;
using System.Data;
using System.IO;
using System.Linq;
using Agilent.MassSpectrometry.Optimator.DataAccessManager;
using Xunit;

namespace Tests.P068
{
    public class DataAccessManagerTests
    {
        /// <summary>The names the callers open the tables by.</summary>
        static readonly string[] Tables = { "Project", "Compound", "CompoundResult", "Adducts", "Exclusion", "MSResults", "MSMSResults", "ProjectCompound", "MSFragmentor", "MSMSCollisionEnergy", "Method" };

        static readonly string Key = (string)typeof(TallalorDataAccessManager).Assembly
            .GetType("Agilent.MassSpectrometry.Optimator.DataAccessManager.Globals").GetField("AGTOPT_AGILENT_MASSHUNTER").GetValue(null);

        /// <summary>The part's shipped schemas (068_*/config/Databases/Optimizer), found above the test's bin.</summary>
        static string ShippedSchemas()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var part = dir.GetDirectories("068_*").FirstOrDefault();
                if (part != null) return Path.Combine(part.FullName, "config/Databases/Optimizer");
            }
            throw new DirectoryNotFoundException("068_*/config");
        }

        [Fact]
        public void WritesAndReadsBackTheTablesOfANewDatabaseWithTheShippedSchemas()
        {
            // The customer home the manager reads from the registry, holding the shipped schemas as setup-registry.sh copies them.
            string home = TestUtil.TempDir() + "/";
            Directory.CreateDirectory(home + "Databases/Optimizer");
            foreach (string xsd in Directory.GetFiles(ShippedSchemas(), "*.xsd"))
                File.Copy(xsd, Path.Combine(home + "Databases/Optimizer", Path.GetFileName(xsd)));
            // (Put back after the test, as every value TestUtil sets.)
            TestUtil.SetRegistry(Key, "CustomerHome", home);
            string db = TestUtil.TempDir();
            ITallalorDataAccessManager manager = TallalorDataAccessManager.Instance();
            Assert.True(manager.SetDatabasePath(db));

            ITallalorDataAccessObject project = manager.GetDataAccess("project");
            DataTable table = project.GetDataSet().Tables["Project"];
            DataRow row = table.NewRow();
            row["ProjectName"] = "P1";
            row["CEFrom"] = 5.5;
            row["FragmentorFineStepChecked"] = true;
            table.Rows.Add(row);
            Assert.Throws<Exception>(() => project.Save());
            Assert.True(project.LockForSave());
            Assert.False(project.LockForSave());
            Assert.True(project.Save());
            project.ReleaseForSave();
            DataRow same = table.NewRow();
            same["ProjectName"] = "P1";
            Assert.Throws<ConstraintException>(() => table.Rows.Add(same));

            // Another name of the table loads it again from the file.
            DataRow read = manager.GetDataAccess("PROJECT").GetDataSet().Tables["Project"].Rows[0];
            Assert.Equal("P1", read["ProjectName"]);
            Assert.Equal(5.5, read["CEFrom"]);
            Assert.Equal(bool.TrueString, read["FragmentorFineStepChecked"].ToString());

            // Every table opens under the name the callers use, with the key the code sets on it.
            foreach (string name in Tables.Skip(1))
            {
                DataTable other = manager.GetDataAccess(name).GetDataSet().Tables[0];
                Assert.NotEmpty(other.PrimaryKey);
                // An empty table file (the data set is named as its file) for the copy below.
                File.WriteAllText(Path.Combine(db, other.DataSet.DataSetName + ".xml"), "<" + other.DataSet.DataSetName + "/>");
            }
            Assert.Throws<ArgumentException>(() => manager.GetDataAccess("NOSUCHTABLE"));

            string copy = Path.Combine(TestUtil.TempDir(), "copy");
            Assert.True(manager.CopyDatabase(db, copy));
            Assert.True(manager.ValidateDatabase(copy));
            Assert.False(manager.CopyDatabase(db, copy));
            File.WriteAllText(Path.Combine(copy, "QQQOptProject.xml"), "<QQQOptProject><Project>");
            Assert.False(manager.ValidateDatabase(copy));
        }
    }
}
