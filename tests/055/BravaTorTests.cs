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
        readonly List<string> events = new List<string>();

        public void Dispose() { TestUtil.RestoreRegistry(); }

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

        [Fact]
        public void InitializeHandsOnTheAcquisitionAdapterOfItsOptimizerAndShutdownEndsIt()
        {
            string home, error;
            IBravaTor executor = Start(out home);
            Assert.Equal(home, executor.GetVoyagerAdapter().VoyagerCustomerHome);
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
            // The study as the wizard's page (060) writes it: its parameters, one method and one compound.
            // The study's worklist: one sample of group G1.
            IAgtPicWklDataManager worklist = new AgtPicWklDataManagerClass();
            worklist.Initialize();
            worklist.CreateWorklist("");
            SWkl_SampleInfo sample = worklist.GetSampleInfoDefaultValue();
            sample.m_bstrSampleGroup = "G1";
            worklist.AddSample(1, ref sample);
            worklist.SaveWorklist(home + "study.wkl");
            string input = home + "OptimizationInfo.xml";
            File.WriteAllText(input, "<OptimizationInfo><OptParams><InputFrom>StudySystem</InputFrom><OptimizerDatabasePath>" + db + "</OptimizerDatabasePath>"
                + "<ProjectName>S1</ProjectName><ProjectType>Study</ProjectType><StudyName>S1</StudyName><OptimizerDataOutputPath>" + home + "out</OptimizerDataOutputPath>"
                + "<AcqMethod>" + home + "methods/Template.m</AcqMethod><PositiveAdducts>+H</PositiveAdducts><NegativeAdducts>-H</NegativeAdducts><MinimumScanMassPercent>10</MinimumScanMassPercent><CellAccelVoltage>7</CellAccelVoltage><ChargeState>1</ChargeState>"
                + "<FragmentorFrom>80</FragmentorFrom><FragmentorTo>160</FragmentorTo><CEFrom>10</CEFrom><CETo>30</CETo><SampleIntroductionMethod>ManualInfusion</SampleIntroductionMethod><WorkListPath>" + home + "study.wkl</WorkListPath>"
                + "<Methods><Method><MethodName>" + home + "methods/Template.m</MethodName><Polarity>Positive</Polarity><IonSource>ESI</IonSource><IonMode>ESI</IonMode></Method></Methods>"
                + "<Compounds><Compound><CompoundName>Caffeine</CompoundName><Formula>C8H10N4O2</Formula><NominalMass>194.08</NominalMass><VialNumber>P1-A1</VialNumber><StudyGroups>G1</StudyGroups></Compound></Compounds>"
                + "</OptParams></OptimizationInfo>");
            using (OptimizerHomes.SpreadsheetProgram())
            {
                Assert.True(executor.StartOptimization(input, out error), error);
                for (int i = 0; i < 900 && !events.Exists(e => e.Contains("StudyOperationEnded")); i++) System.Threading.Thread.Sleep(100);
            }
            new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().ShutdownEngines(1);
            Assert.True(events.Last().Contains("Completed"), events.Last());
            Assert.Contains(events, e => e.Contains(">Optimization completed for 50 percent of compounds for method : " + home + "methods/Template.m<"));
            // The group's method, made from the template with the best transitions, is now the sample's method (the stand-in's
            // product-ion scan shows its one peak at the scan's low end, so the compound's transition is the no-result one, 999 > 998).
            string method = home + "out/S1/OptMethods/S1 - G1.m";
            Assert.True(File.Exists(method + "/192_1.xml"));
            SWkl_WorklistExecutionInfo info;
            SWkl_JobData[] jobs = (SWkl_JobData[])new AgtPicWklDataManagerClass().LoadWorklist(home + "study.wkl", out info).m_pJobDataArray;
            Assert.Equal(method, ((SWkl_SampleInfo[])jobs[0].m_pSampleInfo)[0].m_bstrAcqMethod);
        }

        [Fact]
        public void StartOptimizationReadsTheStudyAndRunsItUpToTheAcquisition()
        {
            string home, error;
            IBravaTor executor = Start(out home);
            string db = OptimizerDatabase.Create();
            // The study as the wizard's page (060) writes it: its parameters, one method and one compound.
            string input = home + "OptimizationInfo.xml";
            File.WriteAllText(input, "<OptimizationInfo><OptParams><InputFrom>StudySystem</InputFrom><OptimizerDatabasePath>" + db + "</OptimizerDatabasePath>"
                + "<ProjectName>S1</ProjectName><ProjectType>Study</ProjectType><StudyName>S1</StudyName><OptimizerDataOutputPath>" + home + "out</OptimizerDataOutputPath>"
                + "<AcqMethod>" + home + "methods/Template.m</AcqMethod><PositiveAdducts>+H</PositiveAdducts><NegativeAdducts>-H</NegativeAdducts><MinimumScanMassPercent>10</MinimumScanMassPercent><CellAccelVoltage>7</CellAccelVoltage><ChargeState>1</ChargeState>"
                + "<FragmentorFrom>80</FragmentorFrom><FragmentorTo>160</FragmentorTo><CEFrom>10</CEFrom><CETo>30</CETo><SampleIntroductionMethod>ManualInfusion</SampleIntroductionMethod>"
                + "<Methods><Method><MethodName>" + home + "methods/Template.m</MethodName><Polarity>Positive</Polarity><IonSource>ESI</IonSource><IonMode>ESI</IonMode></Method></Methods>"
                + "<Compounds><Compound><CompoundName>Caffeine</CompoundName><Formula>C8H10N4O2</Formula><NominalMass>194.08</NominalMass><VialNumber>P1-A1</VialNumber></Compound></Compounds>"
                + "</OptParams></OptimizationInfo>");
            Assert.True(executor.StartOptimization(input, out error), error);
            for (int i = 0; i < 300 && !events.Exists(e => e.Contains("StudyOperationEnded")); i++) System.Threading.Thread.Sleep(100);
            // Optimized offline up to the acquisition, which needs the QQQ (the project is saved with a compound's results).
            Assert.Contains("Caffeine", events[1]);
            Assert.Contains("StudyOperationEnded", events[2]);
            Assert.Contains("Phase 1 Optimization failed.", events[2]);
            string run = Directory.GetDirectories(home + "out/S1", "S1_*").Single();
            Assert.Single(Directory.GetDirectories(run, "Caffeine_Template_P1.m", SearchOption.AllDirectories));
            executor.Shutdown(out error);
        }
    }
}
