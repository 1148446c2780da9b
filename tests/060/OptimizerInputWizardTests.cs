/*
 * Loads the optimizer input page by full type name from its DLL beside the test binaries and
 * drives it through the wizard-page interface. It calls Initialize with a data accessor, then
 * ReadData, Validate or Output, and always Release and Dispose in finally. Load fills the
 * accessor's study info (name S1, with study and creator paths in a temp folder) and a
 * one-compound list before Initialize, so the page starts with them. Each test builds the
 * optimizer homes with or without a QQQ, which decides whether the page's adaptor comes up.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions;
using Agilent.MSAcquisition.MelviVan;
using Tests.P056;
using Tests.P063;
using Xunit;

namespace Tests.P060
{
    /// <summary>Plays the study wizard (090): loads the optimizer page from its assembly by class name, as the wizard's
    /// page configuration names it, and hands it the study data, with the optimizer's homes (063's test homes) in temp folders.</summary>
    public class OptimizerInputWizardTests : IDisposable
    {
        /// <summary>
        /// This temp folder is both the study path and the study creator path, so the study's S1
        /// folder lives under it.
        /// </summary>
        readonly string dir = TestUtil.TempDir();

        /// <summary>
        /// xUnit creates a new instance for every test, so this runs after each one.
        /// </summary>
        public void Dispose() { TestUtil.RestoreRegistry(); }

        /// <summary>
        /// This overload is for tests that never read the study info back.
        /// </summary>
        IAgtStudyWizardPage Load(out UserControl control) { IAgtStudyDataAccessor accessor; return Load(out control, out accessor); }

        IAgtStudyWizardPage Load(out UserControl control, out IAgtStudyDataAccessor accessor)
        {
            accessor = new AgtStudyDataAccessor();
            // The accessor fills this ref string with its current StudyInfo XML, which is parsed,
            // edited and stored back as a string.
            string xml = "";
            accessor.Get("StudyInfo", ref xml);
            IAgtStudyInfoRW info = new AgtStudyInfoRW();
            info.LoadStudyXML(xml);
            info.SetStudyInfoField("StudyType", "StudyWizard");
            info.SetStudyInfoField("StudyName", "S1");
            info.SetStudyInfoField("StudyPath", dir);
            info.SetStudyInfoField("StudyCreatorPath", dir);
            info.GetStudyXML(out xml);
            accessor.Set("StudyInfo", xml);
            // The starting compound list holds one compound with both a formula and a nominal
            // mass.
            accessor.Set("StudyCompoundList", "<CompoundList><Compound><CompoundName>Caffeine</CompoundName><Formula>C8H10N4O2</Formula><NominalMass>194.08</NominalMass><SamplePosition>P1-A1</SamplePosition></Compound></CompoundList>");
            // Unwrap yields the page object itself, which must be both a UserControl and an
            // IAgtStudyWizardPage.
            control = (UserControl)Activator.CreateInstanceFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OptimizerInputWizard.dll"),
                "Agilent.MassSpectrometry.Optimator.OptimizerInputWizard").Unwrap();
            var page = (IAgtStudyWizardPage)control;
            // The accessor goes in by ref, and the page keeps using it; the Output test reads the
            // page's changes back through the same accessor.
            page.Initialize(ref accessor);
            return page;
        }

        [Fact]
        public void WithoutTheQQQTheExecutorFailsAndThePageRefusesItsEmptyEntries()
        {
            // These homes are created without AddQQQ, so no QQQ is configured.
            OptimizerHomes.Create();
            UserControl control;
            IAgtStudyWizardPage page = Load(out control);
            try
            {
                string error;
                // ReadData succeeds even with no adaptor; if it fails, its error text becomes the
                // assert message.
                Assert.True(page.ReadData(out error), error);
                // The page starts the executor online: with no QQQ driver the optimizer's Init throws and the page is left unset.
                Assert.Null(TestUtil.Get(control, "m_pVoyagerAdaptor"));
                // With the adaptor unset, the page's entries stay empty and Validate refuses them.
                bool valid = page.Validate(out error);
                Assert.False(valid);
            }
            finally
            {
                page.Release();
                control.Dispose();
            }
        }

        [Fact]
        public void ACompoundGivenByMassAloneBesideOneWithAFormulaIsValid()
        {
            // AddQQQ on the fresh homes gives the page a QQQ, so its adaptor starts.
            OptimizerHomes.AddQQQ(OptimizerHomes.Create());
            UserControl control;
            IAgtStudyWizardPage page = Load(out control);
            try
            {
                ((System.Xml.XmlDocument)TestUtil.Get(control, "m_pCompoundListInfo")).LoadXml("<CompoundList>" +
                    "<Compound><CompoundName>Caffeine</CompoundName><Formula>C8H10N4O2</Formula><NominalMass>194.08</NominalMass></Compound>" +
                    "<Compound><CompoundName>Theophylline</CompoundName><NominalMass>180.06</NominalMass></Compound></CompoundList>");
                // ValidateCompoundList takes one out parameter, which the reflective call writes
                // into args[0]: the list of problems, which must be empty here.
                var args = new object[1];
                Assert.True((bool)TestUtil.Call(control, "ValidateCompoundList", args));
                Assert.Empty((System.Collections.Generic.List<string>)args[0]);
            }
            finally
            {
                page.Release();
                control.Dispose();
            }
        }

        [Fact]
        public void OutputWritesTheStudysOptimizationInputForTheChosenProjectAndMethod()
        {
            // The home path is joined by plain concatenation below, so it must end with a
            // separator.
            string error, db = OptimizerDatabase.Create(), home = OptimizerHomes.Create();
            OptimizerHomes.AddQQQ(home);
            // The database's table schemas (068's) in the customer home.
            Directory.CreateDirectory(home + "Databases/Optimizer");
            // The database's schema files are copied from a folder two levels above the test
            // binaries into the home's Databases/Optimizer.
            foreach (string xsd in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../068_AgilentMassSpectrometryOptimator/config/Databases/Optimizer")))
                File.Copy(xsd, home + "Databases/Optimizer/" + Path.GetFileName(xsd));
            // P1's method is the template method of the homes.
            File.WriteAllText(Path.Combine(db, "QQQOptMethod.xml"), OptimizerDatabase.Methods.Replace("ESI pos", home + "methods/Template.m"));
            UserControl control;
            IAgtStudyDataAccessor accessor;
            IAgtStudyWizardPage page = Load(out control, out accessor);
            try
            {
                Assert.NotNull(TestUtil.Get(control, "m_pVoyagerAdaptor"));
                // The user picks the database, its project P1 and P1's positive method.
                var database = (TextBox)TestUtil.Get(control, "txtOptDatabase");
                database.Text = db;
                // Setting Text raises no Leave event, so the handler is called directly to make
                // the page read the database and fill its project list.
                TestUtil.Call(control, "txtOptDatabase_Leave", database, EventArgs.Empty);
                var project = (ComboBox)TestUtil.Get(control, "cmbOptProject");
                project.SelectedIndex = project.Items.IndexOf("P1");
                var method = (ComboBox)TestUtil.Get(control, "cmbOptPosMethod");
                method.SelectedIndex = 1;
                Assert.True(page.ReadData(out error), error);
                // Output writes into S1/system under the study path, so that folder is created
                // first.
                Directory.CreateDirectory(Path.Combine(dir, "S1/system"));
                Assert.True(page.Output(out error), error);
                // The study's optimization input (the executor's, 055), and its OPTIMIZATION operation.
                string output = File.ReadAllText(Path.Combine(dir, "S1/system/OptimizationInfo.xml"));
                Assert.Contains("<ProjectName>P1</ProjectName>", output);
                Assert.Contains("<MethodName>" + home + "methods/Template.m</MethodName>", output);
                Assert.Contains("<CompoundName>Caffeine</CompoundName>", output);
                // StudyInfo is read back through the accessor that Initialize received; Output has
                // added the OPTIMIZATION operation to it.
                string info = "";
                accessor.Get("StudyInfo", ref info);
                Assert.Contains("OPTIMIZATION", info);
            }
            finally
            {
                page.Release();
                control.Dispose();
            }
        }
    }
}
