/*
 * Drives the source optimizer's main form and helpers against a home folder shared by the whole
 * class, plus a work folder for each test. The fixture's folder gets the registry keys, a worklist
 * template, an empty last-setting file, an instrument and a program copied in as the study
 * manager; each test gets a new MainForm. Rows fills the form's parameter grid through
 * MainFormAccessor, Template writes a method folder with chosen source values, and Value reads one
 * back. Dispose waits for study manager processes, empties the study engine of this test's
 * studies, and removes the saved setting file and the work folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using TelriVio;
using WinFormGrid;
using Xunit;

namespace Tests.P081
{
    /// <summary>One home folder for the class: Mono keeps a registry key's values per spelling in a process, so every test points the keys at the same folder.</summary>
    public sealed class OptimizerHome : IDisposable
    {
        /// <summary>
        /// Created once per class and deleted after the class's last test.
        /// </summary>
        public readonly string Dir = TestUtil.TempDir();
        public void Dispose() { Directory.Delete(Dir, true); }
    }

    [Collection("Registry")]
    public class SourceOptimizerTests : IDisposable, IClassFixture<OptimizerHome>
    {
        /// <summary>
        /// The Globals type is reached by name, and its constants are read with Const.
        /// </summary>
        static readonly Type Globals = typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        static string Const(string name) { return (string)Globals.GetField(name).GetValue(null); }
        /// <summary>
        /// home is shared by the class; work is new for each test, so Dispose can pick out this
        /// test's studies by path.
        /// </summary>
        readonly string home, work = TestUtil.TempDir();
        readonly MainForm form;

        /// <summary>
        /// Points the acquisition and customer homes at a temp folder (under each spelling of the keys the code uses),
        /// with the worklist template, an empty last-setting file, a QQQ instrument and a study manager program in it.
        /// </summary>
        public SourceOptimizerTests(OptimizerHome fixture)
        {
            home = fixture.Dir;
            string baseKey = Const("MASSHUNTERBASEREGKEY");
            // The base key is used with its trailing slash as it stands.
            TestUtil.SetRegistry(baseKey, "CustomerHome", home + "/");
            // Writes the same value again under an upper-case "SOFTWARE" prefix, with trailing
            // backslashes trimmed.
            TestUtil.SetRegistry("SOFTWARE" + baseKey.Substring("SOFTWARE".Length).TrimEnd('\\'), "CustomerHome", home + "/");
            TestUtil.SetRegistry(Const("MASSHUNTER_WORKSTATION_ACQ"), "Home", home);
            // Assumes the base key ends with a backslash, so "Workstation\Acq" joins directly onto
            // it.
            TestUtil.SetRegistry(baseKey + @"Workstation\Acq", "Home", home);
            TestUtil.Write(Path.Combine(home, "Worklist Templates/default.wkt"), "<Worklist><ExecutionInfo /></Worklist>");
            // A setting file holding only a newline, so LoadSetting finds it but gets no rows.
            TestUtil.Write(Path.Combine(home, "Configuration/Optimizer/SourceOpt.txt"), "\n");
            // The path mixes separators, and WriteBoth writes it.
            TestUtil.WriteBoth(home + @"/instr\default\InstrConfig.xml", "<InstrConfig><instrDevice><VoyModuleList><VoyModule><DevID>MS_1</DevID>" +
                "<DevName>MSQQQ</DevName><ModelNumber>6460</ModelNumber></VoyModule></VoyModuleList></instrDevice><instrumentInfo><isVirtual>true</isVirtual></instrumentInfo></InstrConfig>");
            // A program that ends at once stands for the study manager started from <Home>/bin.
            Directory.CreateDirectory(Path.Combine(home, "bin"));
            // Overwrite is true because the shared home already holds the copy from an earlier
            // test.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "resetProcs.exe"), Path.Combine(home, "bin", "AgtStudyManager.exe"), true);
            form = new MainForm();
        }

        public void Dispose()
        {
            form.Dispose();
            // The study manager a test started ends before the next test looks for a running one.
            foreach (var manager in System.Diagnostics.Process.GetProcessesByName("AgtStudyManager"))
                try { manager.WaitForExit(10000); } catch (InvalidOperationException) { }
            // The engine outlives the test: its queue is stopped and the studies put in it are taken out.
            ITallalorStudyEng engine = StudyEngine();
            // Stops the queue at the current study before the queue is read.
            engine.StopStudyQueue(EnumQueueStopType.QUEUESTOP_CURRENT_STUDY);
            // The ref arrays are filled by the engine; the same pair is reused for completed
            // studies.
            Array ids = null, paths = null;
            engine.GetStudyQueue(ref ids, ref paths);
            // Only studies whose path lies under this test's work folder are deleted; all other
            // queued studies stay.
            for (int i = 0; i < ids.Length; i++)
                if (paths.GetValue(i).ToString().Contains(work))
                    engine.DeleteStudy(ids.GetValue(i).ToString());
            engine.GetCompletedStudies(ref ids, ref paths);
            for (int i = 0; i < ids.Length; i++)
                if (paths.GetValue(i).ToString().Contains(work))
                    engine.DeleteCompletedStudy(ids.GetValue(i).ToString());
            // The shared home keeps no saved optimizer configuration between tests.
            File.Delete(Path.Combine(home, @"Configuration/Optimizer/SourceOptConfig.opt"));
            Directory.Delete(work, true);
        }

        /// <summary>The study engine the program got from the launcher when it first reached the engines.</summary>
        static ITallalorStudyEng StudyEngine()
        {
            // Calls the static GetEngineManager on a type reached by name, and returns the study
            // engine it holds.
            object manager = typeof(MainForm).Assembly.GetType("WinFormGrid.VoyEngineManager").GetMethod("GetEngineManager").Invoke(null, null);
            return (ITallalorStudyEng)TestUtil.Call(manager, "GetStudyEngine");
        }

        /// <summary>An ESI method folder whose 192_1.xml holds the source parameters with these values.</summary>
        string Template(double gasTemp, double sheathTemp, double sheathFlow)
        {
            string method = Path.Combine(work, "Tune.m");
            // Writes each parameter with the same value for both polarities; DGasFlow is always
            // 10.
            string Param(string id, double v) => "<sourceParameter><id>" + id + "</id><posPolarityValue>" + v + "</posPolarityValue><negPolarityValue>" + v + "</negPolarityValue></sourceParameter>";
            TestUtil.Write(Path.Combine(method, "192_1.xml"), "<MSAcqMethod><version>2</version><ionSource>ESI</ionSource><timeSegments><timeSegment>" +
                "<sourceParameters>" + Param("DGasHeater", gasTemp) + Param("DGasFlow", 10) + Param("SheathGasHeater", sheathTemp) + Param("SheathGasFlow", sheathFlow) +
                "</sourceParameters><scanSegments><scanSegment><scanType>MRM</scanType></scanSegment></scanSegments></timeSegment></timeSegments></MSAcqMethod>");
            // Returns the method folder, not the XML file inside it.
            return method;
        }

        static string Value(string method, string id)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(method, "192_1.xml"));
            // Reads only the positive-polarity value of the source parameter with that id.
            return doc.SelectSingleNode("//sourceParameter[id='" + id + "']/posPolarityValue").InnerText;
        }

        void Rows(params ParamSettingInfo[] rows)
        {
            // The grid is passed by ref through a local.
            var grid = form.gridParams;
            MainFormAccessor.ParameterListToGridView(rows.ToList(), ref grid);
        }

        /// <summary>
        /// Every row is checked and has two repeats; the wait defaults to 0.
        /// </summary>
        static ParamSettingInfo Row(string type, string start, string end, string step, double wait = 0) =>
            new ParamSettingInfo { bChecked = true, sType = type, sRepeats = "2", dWait = wait, sStartVal = start, sEndVal = end, sSteps = step };

        [Fact]
        public void RunMakesOneMethodPerValueAWorklistOfThemAndStartsTheStudy()
        {
            form.LoadSetting();
            form.txtTemplateMethod.Text = Template(300, 350, 11);
            string project = Path.Combine(work, "Proj");
            form.txtProjectDir.Text = project;
            form.txtSampleName.Text = "Mix";
            // 250 to 300 in steps of 50 gives two values, so two methods.
            Rows(Row("Gas Temp", "250", "300", "50", wait: 1));

            string message = form.RunOptimization();

            Assert.Equal("250", Value(Path.Combine(project, "methods", "Tune_DGasHeater_250.m"), "DGasHeater"));
            Assert.Equal("300", Value(Path.Combine(project, "methods", "Tune_DGasHeater_300.m"), "DGasHeater"));
            // Per method: load it and wait (2 scripts), two replicates; then the quantitation script.
            var worklist = System.Xml.Linq.XDocument.Load(Path.Combine(project, "system", "Worklist.wkl")).Root;
            // Two methods times two replicates gives four samples.
            Assert.Equal(4, worklist.Elements("Sample").Count());
            Assert.Contains(worklist.Elements("Sample"), s => s.Element("Data_x0020_File").Value.EndsWith("Tune_DGasHeater_300-2.d"));
            // Each method needs 2 scripts and 2 replicates, 4 jobs; two methods make 8, and the
            // quantitation script makes 9.
            Assert.Contains("9 jobs", message);
            Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.IAgtStudyInfoRW study = new Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.AgtStudyInfoRW();
            study.LoadStudy(project);
            string count;
            study.GetStudyInfoField("SampleCount", out count);
            Assert.Equal("9", count);
            // Running the optimization also started the study queue.
            Assert.Equal(EnumQueueStatus.QUEUESTATUS_RUNNING, StudyEngine().QueueStatus);
        }
        [Fact]
        public void SavedSettingIsReloadedAsTheLastSettingWithTheTemplatesScanTypeAndVersion()
        {
            form.LoadSetting();
            form.txtTemplateMethod.Text = Template(300, 350, 11);
            form.txtProjectDir.Text = Path.Combine(work, "Proj");
            // A Gas Flow row starting at 5.5 with a 1.5 wait, and a Nebulizer row with no wait.
            Rows(Row("Gas Flow", "5.5", "9", "2", wait: 1.5), Row("Nebulizer", "20", "40", "10"));
            form.SaveSetting();

            // A new form reads back what SaveSetting wrote.
            using (var reopened = new MainForm())
            {
                reopened.LoadSetting();
                List<ParamSettingInfo> rows;
                MainFormAccessor.GridViewToParameterList(out rows, reopened.gridParams);
                // The Gas Flow start of 5.5 comes back as "5", and the Nebulizer's missing wait
                // comes back as 0.
                Assert.Equal(new[] { "Gas Flow:5:9:2:1.5", "Nebulizer:20:40:10:0" }, rows.Select(r => r.sType + ":" + r.sStartVal + ":" + r.sEndVal + ":" + r.sSteps + ":" + r.dWait));
                Assert.Equal(form.txtTemplateMethod.Text, reopened.txtTemplateMethod.Text);
            }
            // The scan type and version come from the template's 192_1.xml: MRM and 2.
            Assert.Equal("MRM", MainFormAccessor.GetMethodScanType(form.txtTemplateMethod.Text));
            Assert.Equal(2, MainFormAccessor.GetMethodVersion(form.txtTemplateMethod.Text));
        }

        [Fact]
        public void ParameterRowsAndSheathGasLimitsAreValidated()
        {
            string error;
            Assert.True(Validator.ValidateItem(eValidateType.eParameterSetting, Row("Gas Temp", "250", "350", "50"), out error));
            // An end value below the start value is refused with the message below.
            Assert.False(Validator.ValidateItem(eValidateType.eParameterSetting, Row("Gas Temp", "300", "250", "50"), out error));
            Assert.Equal("End Value should be equal or greater than Start Value. ", error);
            // An end of 70 is above the Nebulizer's maximum of 60.
            Assert.False(Validator.ValidateItem(eValidateType.eParameterSetting, Row("Nebulizer", "20", "70", "10"), out error));
            Assert.Contains("maximum number for Nebulizer is 60", error);
            // A project path containing '|' is refused.
            Assert.False(Validator.ValidateItem(eValidateType.eSameProjectNmae, Path.Combine(work, "a|b"), out error));
            // A sheath gas flow of 5 needs at least 250 degrees; the method has 200.
            Assert.False(Validator.ValidateSGF(Template(300, 200, 11), new List<string> { "2", "5" }, out error));
            // The message names the flow range that the temperature limit applies to.
            Assert.Contains("between 4.5 and 5.49", error);
        }

        [Fact]
        public void SheathGasFlowMethodsLowerTheSheathGasTemperatureToTheFlowsLimit()
        {
            string methods = Path.Combine(work, "methods");
            Directory.CreateDirectory(methods);
            // The suffix "_4" names the generated method Tune_4.m. BOTH updates both polarities.
            var flow = new ParamInfo { sName = "SheathGasFlow", sPofix = "_4", PosValue = 4, NegValue = 4, updateParity = ParamInfo.EParity.BOTH };
            new MethodGenerator(false).CreateMethodsFromTemplateMethod(Template(300, 275, 11), methods, new List<ParamInfo> { flow });
            Assert.Equal("4", Value(Path.Combine(methods, "Tune_4.m"), "SheathGasFlow"));
            // The template's sheath gas temperature of 275 is lowered to 200 for a flow of 4.
            Assert.Equal("200", Value(Path.Combine(methods, "Tune_4.m"), "SheathGasHeater"));
        }

        [Fact]
        public void SubmittedWorklistIsQueuedAsAStudyWithItsPlate()
        {
            string study = Path.Combine(work, "Study");
            TestUtil.Write(Path.Combine(study, "system", "Worklist.wkl"), "<Worklist />");
            var accessor = new VoyStudyManagerAccessor();
            // A location of "P2-B3" is stored as the plate "P2" alone.
            accessor.SetSamplePlateLocation("P2-B3");
            accessor.SubmitWorklistToStudyManager(study, Path.Combine(study, "system", "Worklist.wkl"), 3);

            // The submitted worklist's folder now exists as a study.
            Assert.True(accessor.IsStudyExisted(study));
            Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.IAgtStudyInfoRW info = new Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.AgtStudyInfoRW();
            info.LoadStudy(study);
            string plate;
            info.GetStudyInfoField("PlateLocation", out plate);
            Assert.Equal("P2", plate);
        }
    }
}
