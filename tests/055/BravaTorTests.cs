/*
 * Drives the BravaTor executor the way its client does. Each test makes a temporary optimizer home
 * (online ones also get a QQQ) and subscribes to NotifyChanged before Initialize. It then writes a
 * study input file and its worklist, starts the optimization and polls the collected event strings
 * until one contains StudyOperationEnded or the wait runs out. Results are checked in the event
 * texts, in the output folders under the home, in the saved worklist's sample methods and in the
 * optimizer database's XML tables. Registry values set by the helpers are put back after every
 * test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AGTPICWORKLISTLib;
using Agilent.MassSpectrometry.Optimator;
using Tests.P056;
using Tests.P063;
using Xunit;

namespace Tests.P055
{
    /// <summary>Plays the executor's client (the study engine, or 060's page): the COM server 055 on an offline optimizer (063) in temp homes.</summary>
    public class BravaTorTests : IDisposable
    {
        /// <summary>
        /// Holds every NotifyChanged message of the current test in arrival order. Tests look for
        /// StudyOperationEnded and Completed here, and some index into it directly, so the handler
        /// must be attached before the first message.
        /// </summary>
        readonly List<string> events = new List<string>();

        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so the registry is
        /// restored after every test.
        /// </summary>
        public void Dispose() { TestUtil.RestoreRegistry(); }

        /// <summary>
        /// Creates the home, optionally adds the QQQ to it, and subscribes before Initialize so
        /// that no early message is lost. If Initialize reports false, the test fails with the
        /// returned error text.
        /// </summary>
        IBravaTor Start(out string home, bool online = false)
        {
            home = OptimizerHomes.Create();
            if (online) OptimizerHomes.AddQQQ(home);
            var executor = new BravaTor();
            executor.NotifyChanged += msg => { lock (events) events.Add(msg); };
            string error;
            Assert.True(((IBravaTor)executor).Initialize(online, out error), error);
            return executor;
        }

        /// <summary>
        /// Compound fragments that go inside Compound elements; the StudyGroups value ties each one
        /// to the worklist sample of the same group, G1 or G2.
        /// </summary>
        const string Caffeine = "<CompoundName>Caffeine</CompoundName><Formula>C8H10N4O2</Formula><NominalMass>194.08</NominalMass><VialNumber>P1-A1</VialNumber><StudyGroups>G1</StudyGroups>";
        const string Theophylline = "<CompoundName>Theophylline</CompoundName><Formula>C7H8N4O2</Formula><NominalMass>180.06</NominalMass><VialNumber>P1-A2</VialNumber><StudyGroups>G2</StudyGroups>";

        /// <summary>The study as the wizard's page (060) writes it: its parameters, the template method and the compounds (of groups
        /// G1, G2...), and its worklist: one sample a group. Gives the study's file.</summary>
        static string WriteStudy(string home, string db, params string[] compounds)
        {
            // Adds one sample per compound, with sample group G1, G2 and so on by position, so the
            // compound listing StudyGroups Gn matches the nth sample. Compound fragments must
            // therefore be passed in group order.
            IAgtPicWklDataManager worklist = new AgtPicWklDataManagerClass();
            worklist.Initialize();
            worklist.CreateWorklist("");
            for (int group = 1; group <= compounds.Length; group++)
            {
                SWkl_SampleInfo sample = worklist.GetSampleInfoDefaultValue();
                sample.m_bstrSampleGroup = "G" + group;
                worklist.AddSample(1, ref sample);
            }
            worklist.SaveWorklist(home + "study.wkl");
            // Paths are appended to home without a separator, so home is expected to end with one.
            string input = home + "OptimizationInfo.xml";
            File.WriteAllText(input, "<OptimizationInfo><OptParams><InputFrom>StudySystem</InputFrom><OptimizerDatabasePath>" + db + "</OptimizerDatabasePath>"
                + "<ProjectName>S1</ProjectName><ProjectType>Study</ProjectType><StudyName>S1</StudyName><OptimizerDataOutputPath>" + home + "out</OptimizerDataOutputPath>"
                + "<AcqMethod>" + home + "methods/Template.m</AcqMethod><PositiveAdducts>+H</PositiveAdducts><NegativeAdducts>-H</NegativeAdducts><MinimumScanMassPercent>10</MinimumScanMassPercent><CellAccelVoltage>7</CellAccelVoltage><ChargeState>1</ChargeState>"
                + "<FragmentorFrom>80</FragmentorFrom><FragmentorTo>160</FragmentorTo><CEFrom>10</CEFrom><CETo>30</CETo><SampleIntroductionMethod>ManualInfusion</SampleIntroductionMethod><WorkListPath>" + home + "study.wkl</WorkListPath>"
                + "<Methods><Method><MethodName>" + home + "methods/Template.m</MethodName><Polarity>Positive</Polarity><IonSource>ESI</IonSource><IonMode>ESI</IonMode></Method></Methods>"
                + "<Compounds>" + string.Concat(compounds.Select(c => "<Compound>" + c + "</Compound>")) + "</Compounds></OptParams></OptimizationInfo>");
            return input;
        }

        [Fact]
        public void InitializeHandsOnTheAcquisitionAdapterOfItsOptimizerAndShutdownEndsIt()
        {
            string home, error;
            IBravaTor executor = Start(out home);
            Assert.Equal(home, executor.GetVoyagerAdapter().VoyagerCustomerHome);
            // A second Initialize on the same executor must also succeed, and StopOptimization
            // succeeds even though no run was started.
            Assert.True(executor.Initialize(false, out error));
            Assert.True(executor.StopOptimization(out error), error);
            Assert.True(executor.Shutdown(out error), error);
        }

        [Fact]
        public void StartOptimizationOnTheQQQMakesEachSampleGroupsMethodFromTheTemplateAndPutsItInTheWorklist()
        {
            string home, error;
            IBravaTor executor = Start(out home, true);
            string db = OptimizerDatabase.Create();
            string input = WriteStudy(home, db, Caffeine);
            using (OptimizerHomes.SpreadsheetProgram())
            {
                Assert.True(executor.StartOptimization(input, out error), error);
                // Polls every 100 ms for up to 900 rounds, about 90 seconds, then goes on to the
                // assertions even if the end event never came.
                for (int i = 0; i < 900 && !events.Exists(e => e.Contains("StudyOperationEnded")); i++) System.Threading.Thread.Sleep(100);
            }
            // The run's engines are shut down before any assertion can throw and skip this step.
            new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().ShutdownEngines(1);
            // The last event must be the end of the run with a Completed status; its text becomes
            // the failure message.
            Assert.True(events.Last().Contains("Completed"), events.Last());
            // The text is matched exactly, including the template method's full path inside the
            // angle brackets.
            Assert.Contains(events, e => e.Contains(">Optimization completed for 50 percent of compounds for method : " + home + "methods/Template.m<"));
            // The group's method, made from the template with the best transitions, is now the sample's method (the stand-in's
            // product-ion scan shows its one peak at the scan's low end, so the compound's transition is the no-result one, 999 > 998).
            string method = home + "out/S1/OptMethods/S1 - G1.m";
            Assert.True(File.Exists(method + "/192_1.xml"));
            SWkl_WorklistExecutionInfo info;
            // Reloads the worklist from disk so the check reads what the executor wrote; the first
            // job's first sample is the G1 sample.
            SWkl_JobData[] jobs = (SWkl_JobData[])new AgtPicWklDataManagerClass().LoadWorklist(home + "study.wkl", out info).m_pJobDataArray;
            Assert.Equal(method, ((SWkl_SampleInfo[])jobs[0].m_pSampleInfo)[0].m_bstrAcqMethod);
        }

        [Fact]
        public void AStudyOfCompoundsNamingTheirProductIonsStoresBothTransitionsInTheShippedDatabase()
        {
            string home, error;
            IBravaTor executor = Start(out home, true);
            // The default optimizer database as shipped, copied into the customer home as tools/setup-registry.sh does.
            string db = Directory.CreateDirectory(home + "Databases/Optimizer").FullName;
            // Expects the 068_ folder two levels above the base directory; shipped table files
            // overwrite any of the same name.
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../068_AgilentMassSpectrometryOptimator/config/Databases/Optimizer")))
                File.Copy(file, Path.Combine(db, Path.GetFileName(file)), true);
            string input = WriteStudy(home, db, Caffeine + "<PrecursorIon>195.1</PrecursorIon><ProductIon>138.1</ProductIon><CollisionEnergy>25</CollisionEnergy>",
                Theophylline + "<PrecursorIon>181.1</PrecursorIon><ProductIon>124.1</ProductIon><CollisionEnergy>15</CollisionEnergy>");
            using (OptimizerHomes.SpreadsheetProgram())
            {
                Assert.True(executor.StartOptimization(input, out error), error);
                // Two compounds with given ions get twice the wait: 1800 rounds of 100 ms.
                for (int i = 0; i < 1800 && !events.Exists(e => e.Contains("StudyOperationEnded")); i++) System.Threading.Thread.Sleep(100);
            }
            new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().ShutdownEngines(1);
            Assert.True(events.Last().Contains("Completed"), events.Last());
            // Each compound's transition, its given ions with the collision energy (in the study's CE range) and fragmentor found for them.
            var tables = new[] { "Compounds", "MSResults", "MSMSResults" }.ToDictionary(t => t, t => System.Xml.Linq.XDocument.Load(Path.Combine(db, "QQQOpt" + t + ".xml")).Root.Elements().ToList());
            // The three result tables were loaded as lists of row elements keyed by table name,
            // from files named QQQOpt plus that name. Each compound is now checked against them.
            foreach (string[] t in new[] { new[] { "Caffeine", "195.1", "138.1" }, new[] { "Theophylline", "181.1", "124.1" } })
            {
                // Results are keyed by CompoundID, so the ID is first looked up from the
                // compound's name. Single also fails if the name was stored twice.
                string id = tables["Compounds"].Single(c => (string)c.Element("CompoundName") == t[0]).Element("CompoundID").Value;
                Assert.Contains(tables["MSMSResults"], r => (string)r.Element("CompoundID") == id && (string)r.Element("PrecursorIon") == t[1]
                    && (string)r.Element("ProductIon") == t[2] && (double)r.Element("CollisionEnergy") >= 10 && (double)r.Element("CollisionEnergy") <= 30);
                // The fragmentor only has to be at least the study's FragmentorFrom, 80.
                Assert.Contains(tables["MSResults"], r => (string)r.Element("CompoundID") == id && (double)r.Element("Fragmentor") >= 80);
            }
        }

        [Fact]
        public void AStudyReusesOnlyACompoundsOwnStoredResultAndAcquiresTheNewCompound()
        {
            string home, error;
            IBravaTor executor = Start(out home, true);
            // The database holds Caffeine's result for the study's method (195.1 > 138, fragmentor 110, CE 20); Theophylline has none.
            string db = OptimizerDatabase.Create(), addIns = null;
            try
            {
                // Renames the fixture's only method, ESI pos, to the template's path, so that the
                // stored Caffeine result (compound C1, method M1) belongs to the study's method.
                File.WriteAllText(db + "/QQQOptMethod.xml", OptimizerDatabase.Methods.Replace("ESI pos", home + "methods/Template.m"));
                // Replaces the MSMS results with a single Caffeine row for M1 at product ion 138.
                File.WriteAllText(db + "/QQQOptMSMSResults.xml", "<QQQOptMSMSResults><MSMSResult><CompoundID>C1</CompoundID><ProjectMethodID>M1</ProjectMethodID>"
                    + "<PrecursorIon>195.1</PrecursorIon><ProductIon>138</ProductIon><CollisionEnergy>20</CollisionEnergy><Abundance>5000</Abundance></MSMSResult></QQQOptMSMSResults>");
                string input = WriteStudy(home, db, Caffeine, Theophylline);
                using (OptimizerHomes.SpreadsheetProgram())
                {
                    // Captured inside the scope so the finally block can remove the folder this
                    // variable names during the run.
                    addIns = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
                    Assert.True(executor.StartOptimization(input, out error), error);
                    for (int i = 0; i < 900 && !events.Exists(e => e.Contains("StudyOperationEnded")); i++) System.Threading.Thread.Sleep(100);
                }
                Assert.True(events.Last().Contains("Completed"), events.Last());
                // Caffeine is not acquired again: the executor reports it as already optimized in
                // project S1.
                Assert.Contains(events, e => e.Contains("Compound Caffeine of project S1 is already optimized"));
                // Theophylline was acquired and its group's method holds its own transition; Caffeine's group's method holds the stored one.
                Assert.NotEmpty(Directory.GetDirectories(home + "out/S1", "Theophylline_Template_P1.m", SearchOption.AllDirectories));
                Assert.Contains("Theophylline", File.ReadAllText(home + "out/S1/OptMethods/S1 - G2.m/192_1.xml"));
                Assert.Contains("Caffeine", File.ReadAllText(home + "out/S1/OptMethods/S1 - G1.m/192_1.xml"));
            }
            finally
            {
                // Cleanup runs even on failure: first the engines are shut down, then the home,
                // database and add-ins folders are deleted recursively.
                new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().ShutdownEngines(1);
                Directory.Delete(home, true);
                Directory.Delete(db, true);
                if (addIns != null) Directory.Delete(addIns, true);
            }
        }

        [Fact]
        public void StartOptimizationReadsTheStudyAndRunsItUpToTheAcquisition()
        {
            string home, error;
            // Offline: no QQQ is added to the home, so the run stops before acquisition.
            IBravaTor executor = Start(out home);
            string db = OptimizerDatabase.Create();
            // The study as the wizard's page (060) writes it: its parameters, one method and one compound.
            string input = home + "OptimizationInfo.xml";
            // Unlike WriteStudy, this input has no WorkListPath and no StudyGroups.
            File.WriteAllText(input, "<OptimizationInfo><OptParams><InputFrom>StudySystem</InputFrom><OptimizerDatabasePath>" + db + "</OptimizerDatabasePath>"
                + "<ProjectName>S1</ProjectName><ProjectType>Study</ProjectType><StudyName>S1</StudyName><OptimizerDataOutputPath>" + home + "out</OptimizerDataOutputPath>"
                + "<AcqMethod>" + home + "methods/Template.m</AcqMethod><PositiveAdducts>+H</PositiveAdducts><NegativeAdducts>-H</NegativeAdducts><MinimumScanMassPercent>10</MinimumScanMassPercent><CellAccelVoltage>7</CellAccelVoltage><ChargeState>1</ChargeState>"
                + "<FragmentorFrom>80</FragmentorFrom><FragmentorTo>160</FragmentorTo><CEFrom>10</CEFrom><CETo>30</CETo><SampleIntroductionMethod>ManualInfusion</SampleIntroductionMethod>"
                + "<Methods><Method><MethodName>" + home + "methods/Template.m</MethodName><Polarity>Positive</Polarity><IonSource>ESI</IonSource><IonMode>ESI</IonMode></Method></Methods>"
                + "<Compounds><Compound><CompoundName>Caffeine</CompoundName><Formula>C8H10N4O2</Formula><NominalMass>194.08</NominalMass><VialNumber>P1-A1</VialNumber></Compound></Compounds>"
                + "</OptParams></OptimizationInfo>");
            Assert.True(executor.StartOptimization(input, out error), error);
            // Waits at most 300 rounds of 100 ms, about 30 seconds.
            for (int i = 0; i < 300 && !events.Exists(e => e.Contains("StudyOperationEnded")); i++) System.Threading.Thread.Sleep(100);
            // Optimized offline up to the acquisition, which needs the QQQ (the project is saved with a compound's results).
            Assert.Contains("Caffeine", events[1]);
            // Positions are checked exactly: the second message names Caffeine, and the third is
            // the end event carrying the phase 1 failure.
            Assert.Contains("StudyOperationEnded", events[2]);
            Assert.Contains("Phase 1 Optimization failed.", events[2]);
            // Exactly one run folder starting with S1_ must exist, and it holds Caffeine's method
            // made from the template.
            string run = Directory.GetDirectories(home + "out/S1", "S1_*").Single();
            Assert.Single(Directory.GetDirectories(run, "Caffeine_Template_P1.m", SearchOption.AllDirectories));
            executor.Shutdown(out error);
        }

        [Fact]
        public void StartOptimizationRunsForAClientThatTakesNoEvents()
        {
            // No handler is attached before Initialize and StartOptimization, so both must succeed
            // while NotifyChanged has no subscriber.
            string home = OptimizerHomes.Create(), error;
            var executor = new BravaTor();
            Assert.True(((IBravaTor)executor).Initialize(false, out error), error);
            string input = WriteStudy(home, OptimizerDatabase.Create(), Caffeine);
            Assert.True(((IBravaTor)executor).StartOptimization(input, out error), error);
            // Events are taken from here on only to wait for the run's end.
            executor.NotifyChanged += msg => { lock (events) events.Add(msg); };
            // There is no assertion on the outcome; the test passes as long as nothing throws.
            for (int i = 0; i < 300 && !events.Exists(e => e.Contains("StudyOperationEnded")); i++) System.Threading.Thread.Sleep(100);
            ((IBravaTor)executor).Shutdown(out error);
        }
    }
}
