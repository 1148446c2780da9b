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
            static readonly Type G = Type.GetType("Agilent.MSAcquisition.MapFileGenerator.Globals, MapFileGenerator", true);
            public readonly string Home = TestUtil.TempDir();
            public readonly Form Form;
            public readonly List<string> Messages = new List<string>();
            readonly Timer answer = new Timer { Interval = 50 };

            public Generator()
            {
                TestUtil.SetRegistry(Const("CUSTOMERHOMEKEY"), Const("CUSTOMERHOME"), Home);
                TestUtil.SetRegistry(Const("PICARDHOMEKEY"), Const("HOME"), Home);
                string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../100_AgilentMSAcquisitionMapFileGener/config/configuration/system/default");
                foreach (string f in new[] { "MapGen_Config.xml", "WklsColumns.xml" })
                    TestUtil.Write(Path.Combine(Home, "configuration/system/default", f), File.ReadAllText(Path.Combine(shipped, f)));
                TestUtil.Write(Path.Combine(Home, "worklist_import/Samples.csv"), "Vial,Name\r\n1,A\r\n");
                // message boxes are answered OK, their text kept
                answer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => (f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "AboutMapFileGenerator") && f.Visible);
                    if (box == null)
                        return;
                    Messages.Add(box.GetType().Name == "MessageBoxForm" ? (string)TestUtil.Get(box, "msgbox_text") : box.Controls["info"].Text);
                    box.DialogResult = DialogResult.OK;
                };
                answer.Start();
                Form = (Form)Activator.CreateInstance(Type.GetType("Agilent.MSAcquisition.MapFileGenerator.MidaRel, MapFileGenerator", true));
                Form.Show();
                Application.DoEvents();
            }

            static string Const(string name) { return (string)G.GetField(name).GetValue(null); }

            public DataSet Maps { get { return (DataSet)TestUtil.Get(Form, "m_MapDS"); } }

            public UltraToolbarsManager Toolbars { get { return (UltraToolbarsManager)TestUtil.Get(Form, "ultraToolbarsManager1"); } }

            public object Call(string name, params object[] args) { return TestUtil.Call(Form, name, args); }

            /// <summary>Chooses the example input file and its first worksheet, then adds a row for each of its columns.</summary>
            public void RowsFromExampleFile()
            {
                ((ComboBox)TestUtil.Get(Form, "cboExImportFile")).Text = "Samples.csv";
                Application.DoEvents();
                Click("Rows from Input File");
            }

            public void Click(string tool) { Call("ultraToolbarsManager1_ToolClick", Toolbars, new ToolClickEventArgs(Toolbars.Tools[tool])); }

            public static string Resource(string name)
            {
                return (string)Type.GetType("Agilent.MSAcquisition.MapFileGenerator.Properties.Resources, MapFileGenerator", true)
                    .GetProperty(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
            }

            public void Dispose()
            {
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
            string map = Path.Combine(Path.GetTempPath(), "m" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                using (var g = new Generator())
                {
                    g.RowsFromExampleFile();
                    DataTable rows = g.Maps.Tables["SampleList"];
                    Assert.Equal(new[] { "Vial", "Name" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["InputColumn"]));
                    foreach (DataRow r in rows.Rows)
                    {
                        r["FieldType"] = "User Defined";
                        r["MapColumn"] = r["DisplayName"] = "My " + r["InputColumn"];
                    }
                    Assert.True((bool)g.Call("SaveMapFile", map));
                    Assert.Empty(g.Messages);
                }
                Assert.Contains("<InputColumn>Vial</InputColumn>", File.ReadAllText(map));
                using (var g = new Generator())
                {
                    g.Call("OpenExistingMapFile", map);
                    Assert.Equal(new[] { "My Vial", "My Name" }, g.Maps.Tables["SampleList"].Rows.Cast<DataRow>().Select(r => (string)r["MapColumn"]));
                }
            }
            finally
            {
                File.Delete(map);
            }
        }

        [Fact]
        public void AMappingWithoutItsMapColumnIsNotSaved()
        {
            using (var g = new Generator())
            {
                g.RowsFromExampleFile();
                foreach (DataRow r in g.Maps.Tables["SampleList"].Rows)
                    r["FieldType"] = "User Defined";
                Assert.False((bool)g.Call("ValidateMappings"));
                Assert.Equal(new[] { Generator.Resource("IDS_MAP_COLUMN_CANNOT_BE_EMPTY") }, g.Messages);
            }
        }

        [Fact]
        public void AboutShowsTheProgramsNameAndVersion()
        {
            using (var g = new Generator())
            {
                g.Click("About Map File Generator");
                Assert.StartsWith(Generator.Resource("IDS_STR_MAPFILE_GENERATOR"), Assert.Single(g.Messages));
            }
        }
    }
}
