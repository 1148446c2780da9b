using System;
using System.Data;
using System.IO;
using System.Reflection;
using Agilent.MassSpectrometry.Optimator.DataAccessManager;
using Microsoft.Win32;
using Xunit;

namespace Tests.P068
{
    public class DataAccessManagerTests
    {
        static readonly string[] Tables = { "Project", "Compounds", "CompoundsResult", "Adducts", "Exclusions", "MSResults", "MSMSResults", "ProjectCompound", "MSFragmentor", "MSMSCollisionEnergy", "Method" };

        /// <summary>The customer home the manager reads from the registry, with the schema of each table file in it.</summary>
        static string MakeCustomerHome()
        {
            string home = TestUtil.TempDir() + "/";
            Type globals = typeof(TallalorDataAccessManager).Assembly.GetType("Agilent.MassSpectrometry.Optimator.DataAccessManager.Globals");
            string key = (string)globals.GetField("AGTOPT_AGILENT_MASSHUNTER").GetValue(null);
            using (var k = Registry.LocalMachine.CreateSubKey(key)) k.SetValue("CustomerHome", home);
            string schemas = Path.Combine(home, "Databases", "Optimizer");
            Directory.CreateDirectory(schemas);
            foreach (string t in Tables)
            {
                string table = t == "Project" ? "Project" : t + "Table";
                File.WriteAllText(Path.Combine(schemas, "QQQOpt" + t + ".xsd"),
                    "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns:msdata='urn:schemas-microsoft-com:xml-msdata' id='" + t + "DS'>" +
                    "<xs:element name='" + t + "DS' msdata:IsDataSet='true'><xs:complexType><xs:choice maxOccurs='unbounded'>" +
                    "<xs:element name='" + table + "'><xs:complexType><xs:sequence><xs:element name='ProjectName' type='xs:string'/>" +
                    "<xs:element name='CEFrom' type='xs:int' minOccurs='0'/></xs:sequence></xs:complexType></xs:element>" +
                    "</xs:choice></xs:complexType></xs:element></xs:schema>");
            }
            return home;
        }

        [Fact]
        public void OpensATableSavesItBackValidatesAndCopiesTheDatabase()
        {
            MakeCustomerHome();
            string db = TestUtil.TempDir();
            foreach (string t in Tables) File.WriteAllText(Path.Combine(db, "QQQOpt" + t + ".xml"), "<" + t + "DS/>");
            File.WriteAllText(Path.Combine(db, "QQQOptProject.xml"), "<ProjectDS><Project><ProjectName>P1</ProjectName><CEFrom>5</CEFrom></Project></ProjectDS>");
            ITallalorDataAccessManager manager = TallalorDataAccessManager.Instance();
            Assert.True(manager.SetDatabasePath(db));

            ITallalorDataAccessObject project = manager.GetDataAccess("project");
            DataTable table = project.GetDataSet().Tables["Project"];
            Assert.Equal("P1", table.Rows[0]["ProjectName"]);
            Assert.Throws<Exception>(() => project.Save());
            table.Rows.Add("P2", 7);
            Assert.True(project.LockForSave());
            Assert.False(project.LockForSave());
            Assert.True(project.Save());
            project.ReleaseForSave();
            Assert.Contains("<ProjectName>P2</ProjectName>", File.ReadAllText(Path.Combine(db, "QQQOptProject.xml")));

            Assert.Throws<ConstraintException>(() => table.Rows.Add("P2", 1));
            Assert.Throws<ArgumentException>(() => manager.GetDataAccess("NOSUCHTABLE"));

            string copy = Path.Combine(TestUtil.TempDir(), "copy");
            Assert.True(manager.CopyDatabase(db, copy));
            Assert.True(manager.ValidateDatabase(copy));
            Assert.False(manager.CopyDatabase(db, copy));
            File.WriteAllText(Path.Combine(copy, "QQQOptProject.xml"), "<ProjectDS><Project>");
            Assert.False(manager.ValidateDatabase(copy));
        }
    }
}
