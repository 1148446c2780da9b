/*
 * Drives the optimizer's results object, its report generator and its instrument adapter, mostly
 * through reflection on private members, against optimizer homes built in temp folders.
 * ActiveResults walks the run data's method list to its active compound, sets that compound's CE
 * step count and returns the results object. The two results tests then fill that object with
 * phase 2 ions and ramp arrays before reading the run data's XML and ramps back. The report test
 * runs inside the spreadsheet-program scope from OptimizerHomes and reads the command line and
 * registry values left behind. The online tests copy shipped configuration into a fresh home
 * before Init, and the adapter test goes on to use the adapter after a failed Init.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AGTPICWORKLISTLib;
using Agilent.MassSpectrometry.Optimator.Optimizer;
using Microsoft.Win32;
using Xunit;

namespace Tests.P063
{
    /// <summary>
    /// The results of a compound as phases 2 and 3 leave them (the ramps an instrument would give are set here), the
    /// report, and the adapter's instrument, vial, method and worklist calls, on homes made in temp folders.
    /// </summary>
    [Collection("Registry")]
    public class ResultsAndAdapterTests
    {
        /// <summary>
        /// Current-user registry path whose OPEN, OPEN1 and OPEN2 values are read after the report
        /// runs, to see which add-ins were registered.
        /// </summary>
        const string OfficeOptions = @"Software\Microsoft\Office\14.0\Excel\Options";

        /// <summary>The results of the run's active compound (caffeine in method M1), with 3 CE steps.</summary>
        static OptimizerResults ActiveResults(IOptRunData data)
        {
            // The method list is reset before its active method is taken, and the compound list,
            // reached through that method, is then reset in the same way, so the compound lookup
            // depends on the method lookup before it.
            object methods = TestUtil.Get(data, "m_MethodInfoList");
            TestUtil.Call(methods, "ResetActiveMethodInfo");
            object compounds = OptimizerHomes.Property(TestUtil.Call(methods, "GetActiveMethodInfo"), "Compounds");
            TestUtil.Call(compounds, "ResetActiveCompoundInfo");
            object info = OptimizerHomes.Property(TestUtil.Call(compounds, "GetActiveCompoundInfo"), "CompInfo");
            // cntCESteps is a field on the compound info, set by reflection; 3 matches the three
            // CE steps (10, 20, 30) the tests pass to SetParameter and the three abundance columns
            // after each ion in the ramps.
            info.GetType().GetField("cntCESteps").SetValue(info, 3);
            return data.GetResultsPtr();
        }

        [Fact]
        public void FindOptimumIonsTakesEachIonsBestEnergyAndGetResultsGivesTheRamps()
        {
            string home;
            // Offline also returns the home folder, which ends in a separator because the paths
            // below are built by plain string concatenation.
            IOptRunData data = OptimizerHomes.Offline(out home).GetOptimatorRunDataObject();
            OptimizerResults results = ActiveResults(data);
            string run = home + "out/run";
            // FindOptimumIons writes a log under LogFiles and a results XML under OutputXmls, so
            // both folders are made before it runs.
            Directory.CreateDirectory(run + "/LogFiles");
            Directory.CreateDirectory(run + "/OutputXmls");
            results.OptimatorRunDataDirectory = run;
            results.EnableFineCEOptimization = true;
            // One row of CE steps per product ion: two ions, each stepped at 10, 20 and 30.
            float[,] ceSteps = { { 10, 20, 30 }, { 10, 20, 30 } };
            results.SetParameter(null, null, new float[] { 10, 20, 30 }, ceSteps);
            // Phase 2 results: ions 138.1 and 110.1, both at energy 20, with abundances 450 and
            // 90.
            TestUtil.Call(results, "SetPhase2Results", new[] { 138.1f, 110.1f }, new[] { 20f, 20f }, new long[] { 450, 90 }, 2);
            results.tempArrProductIons = new[] { 138.1f, 110.1f };
            // Each ramp row is the ion followed by its abundance at each CE step, so 138.1 peaks
            // at 500 (CE 20) and 110.1 peaks at 400 (CE 30).
            results.tempArrCERamp = new float[,] { { 138.1f, 100, 500, 300 }, { 110.1f, 50, 80, 400 } };

            Assert.Equal(2, results.FindOptimumIons(2, ceSteps, run));
            float[,] best = (float[,])TestUtil.Get(results, "arrFinalresults");
            // Final results are flattened as ion, best CE and abundance for each row: 138.1 at 20
            // with 500 and 110.1 at 30 with 400. These come from the ramp maxima, not from the
            // phase 2 energies of 20.
            Assert.Equal(new[] { 138.1f, 20, 500, 110.1f, 30, 400 }, best.Cast<float>().ToArray());

            string xml;
            float[,] precursorRamps, productRamps;
            // M1 and C1 are the method and compound that ActiveResults made active.
            data.GetResults("M1", "C1", out xml, out precursorRamps, out productRamps);
            Assert.Contains("<CompoundName>Caffeine</CompoundName>", xml);
            Assert.Null(precursorRamps);
            // Row 0 the CE steps, column 0 the ions.
            Assert.Equal(new[] { 0, 10, 20, 30, 138.1f, 100, 500, 300, 110.1f, 50, 80, 400 }, productRamps.Cast<float>().ToArray());
            // Exactly one results XML matching the compound's template name pattern is written for
            // the run.
            Assert.Single(Directory.GetFiles(run + "/OutputXmls", "Caffeine_Template_*_Results.xml"));
            // The log line is matched as text, so any change to its wording breaks this assertion.
            Assert.Contains("Found Max CE index = 2", File.ReadAllText(run + "/LogFiles/Log_MRM_PHASE.csv"));
        }

        [Fact]
        public void TheEnergiesChosenOnTheIonBreakdownProfileGoToTheResultsAndTheRampsKeepTheirIons()
        {
            string home;
            IOptRunData data = OptimizerHomes.Offline(out home).GetOptimatorRunDataObject();
            OptimizerResults results = ActiveResults(data);
            string run = home + "out/run";
            Directory.CreateDirectory(run + "/LogFiles");
            Directory.CreateDirectory(run + "/OutputXmls");
            results.OptimatorRunDataDirectory = run;
            results.EnableFineCEOptimization = true;
            float[,] ceSteps = { { 10, 20, 30 }, { 10, 20, 30 } };
            results.SetParameter(null, null, new float[] { 10, 20, 30 }, ceSteps);
            TestUtil.Call(results, "SetPhase2Results", new[] { 138.1f, 110.1f }, new[] { 20f, 20f }, new long[] { 450, 90 }, 2);
            results.tempArrProductIons = new[] { 138.1f, 110.1f };
            results.tempArrCERamp = new float[,] { { 138.1f, 100, 500, 300 }, { 110.1f, 50, 80, 400 } };
            // Phase 3 runs first so that arrFinalresults holds the ramp maxima before the profile
            // results replace them.
            results.FindOptimumIons(2, ceSteps, run);

            // As the profile run does: the graph's ions with the energy chosen on it become the results.
            TestUtil.Call(results, "SetIBPResults", new[] { 138.1f, 110.1f }, new[] { 25f, 25f }, new long[] { 500, 400 });
            // Both energies become 25, and the abundances 500 and 400 come from SetIBPResults,
            // overriding the 20 and 30 picked from the ramps.
            Assert.Equal(new[] { 138.1f, 25, 500, 110.1f, 25, 400 }, ((float[,])TestUtil.Get(results, "arrFinalresults")).Cast<float>().ToArray());
            string xml;
            float[,] precursorRamps, productRamps;
            data.GetResults("M1", "C1", out xml, out precursorRamps, out productRamps);
            // SetIBPResults leaves the ramps untouched: the CE header row and the ion rows are the
            // same as in the first test.
            Assert.Equal(new[] { 0, 10, 20, 30, 138.1f, 100, 500, 300, 110.1f, 50, 80, 400 }, productRamps.Cast<float>().ToArray());
        }

        [Fact]
        public void GenerateReportRegistersTheAddInsAndHasTheSpreadsheetProgramPrintTheReport()
        {
            string home;
            Optimizer optimizer = OptimizerHomes.Offline(out home);
            // The spreadsheet-program scope is disposed only after the asserts, so the
            // command-line file and registry values are read while it is still in place.
            using (OptimizerHomes.SpreadsheetProgram())
            {
                object reports = TestUtil.Get(optimizer, "pReports");
                // The property is reached with BindingFlagsAll and set before Init, so the reports
                // folder is created under the home's out folder, as the asserted paths show.
                reports.GetType().GetProperty("ReportsParentDirectory", BindingFlagsAll).SetValue(reports, home + "out");
                TestUtil.Call(reports, "Init");
                // The spreadsheet program (its stand-in) is told to print the reports folder on the report template.
                Assert.Equal(home + "out/Reports", TestUtil.Call(reports, "GenerateReport"));
                // The recorded command line is /p, then the quoted reports folder, then the quoted
                // report template path under the install home, followed by the text "(missing)".
                Assert.Equal("/p \"" + home + "out/Reports\" \"" + TestUtil.Call(optimizer.GetVoyagerAdapter(), "GetMHInstallHome")
                    + "ReportTemplates\\QQQ\\Optimizer\\OptimizerReport.xlt\" (missing)",
                    File.ReadAllText(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Microsoft/Excel/CommandLines.txt").Trim());

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(OfficeOptions))
                {
                    // OPEN keeps other.xla, so the two add-ins land in OPEN1 and OPEN2.
                    Assert.Equal("\"other.xla\"", key.GetValue("OPEN"));
                    Assert.EndsWith("MassHunter Reporting Acq.xlam\"", (string)key.GetValue("OPEN1"));
                    Assert.EndsWith("MassHunter Addin Loader.xla\"", (string)key.GetValue("OPEN2"));
                }
                // The add-in's options: this report's XML and output.
                string options = File.ReadAllText(home + "out/Reports/options.xml");
                // options.xml in the reports folder names the optimizer report XML as its results
                // file.
                Assert.Contains("MHOptimizer_Report.xml</ResultsFullName>", options);
            }
        }

        /// <summary>
        /// Instance members of any visibility; used above to set the reports object's
        /// ReportsParentDirectory.
        /// </summary>
        const System.Reflection.BindingFlags BindingFlagsAll = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;

        [Fact]
        public void OnlineOnTheShippedInstrumentWithoutAQqqTheDriverIsNotAvailable()
        {
            // The shipped config is found two folders above the test binaries, in the 062
            // project's config, so these tests depend on that folder layout.
            string home = OptimizerHomes.Create(), shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../062_AgilentMassSpectrometryLCMSAcqui/config/");
            TestUtil.WriteBoth(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetAllRCDeviceXML(), File.ReadAllText(shipped + "Configuration/System/AllRCDeviceModuleTypes.xml"));
            TestUtil.WriteBoth(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetAllSCICCDeviceXML(), File.ReadAllText(shipped + "Configuration/System/AllSCICDeviceTypes.xml"));
            // Only the shipped InstrConfig.xml is copied, without the QQQ device files, and Init
            // then fails with the driver message.
            File.Copy(shipped + "instr/default/InstrConfig.xml", home + "instr/default/InstrConfig.xml", true);
            var error = Assert.Throws<OptimizerException>(() => new Optimizer().Init(Agilent.MassSpectrometry.Optimator.Shared.OPTIMIZER_APPMODE.NONE));
            // The message is trimmed before comparing because only its text matters, not any
            // surrounding whitespace.
            Assert.Equal("The QQQ driver is not available.", error.Message.Trim());
        }

        [Fact]
        public void OnlineOnTheShippedQqqSetUpTheOptimizerTakesTheSimOverheadTimeOfItsDeviceInformation()
        {
            string home = OptimizerHomes.Create(), shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../062_AgilentMassSpectrometryLCMSAcqui/config/");
            TestUtil.WriteBoth(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetAllRCDeviceXML(), File.ReadAllText(shipped + "Configuration/System/AllRCDeviceModuleTypes.xml"));
            TestUtil.WriteBoth(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetAllSCICCDeviceXML(), File.ReadAllText(shipped + "Configuration/System/AllSCICDeviceTypes.xml"));
            // What tools/setup-registry.sh copies with MS_DEVICE=QQQ.
            foreach (string file in Directory.GetFiles(OptimizerHomes.ShippedQQQ))
                File.Copy(file, home + "instr/default/" + Path.GetFileName(file), true);
            var optimizer = new Optimizer();
            try
            {
                optimizer.Init(Agilent.MassSpectrometry.Optimator.Shared.OPTIMIZER_APPMODE.NONE);
                // A SIM overhead time of 5 is what the run data holds after Init on the shipped
                // QQQ setup.
                Assert.Equal(5f, OptimizerHomes.Property(optimizer.GetOptimatorRunDataObject(), "SIMOverheadTime"));
            }
            finally
            {
                // Dispose and ShutdownEngines run even when Init or the assertion fails, so
                // engines started by Init are shut down before the next test.
                optimizer.Dispose();
                new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().ShutdownEngines(1);
            }
        }

        [Fact]
        public void TheAdapterPutsTheInstrumentInStandbyAndChecksVialsMethodsAndWorklists()
        {
            string home = OptimizerHomes.Create();
            var optimizer = new Optimizer();
            // Init fails in this bare home, yet the adapter is still fetched from the optimizer
            // and used for every call below.
            Assert.Throws<OptimizerException>(() => optimizer.Init(Agilent.MassSpectrometry.Optimator.Shared.OPTIMIZER_APPMODE.NONE));
            IOptVoyagerAdapter adapter = optimizer.GetVoyagerAdapter();

            // Standby goes to the whole instrument as a direct command of the acquisition engine.
            Assert.Equal(true, TestUtil.Call(adapter, "PutInstumentoIntoStandByMode"));
            // The acquisition engine exposes a Commands list of the command strings it was sent,
            // and the standby command is recognised by its element name.
            var commands = (List<string>)TestUtil.Get(TestUtil.Get(adapter, "m_AcqEngine"), "Commands");
            Assert.Contains(commands, c => c.Contains("<Standby"));

            // No sampler is configured: a vial position is taken as given.
            Assert.Equal("P1-A1", adapter.ValidateVialPositionString("P1-A1"));

            METHOD_INFO method;
            // Reading the home's Template.m gives ion mode ESI, polarity Positive and ion source
            // ESI.
            adapter.GetMethodInfo(home + "methods/Template.m", out method);
            Assert.Equal("ESI Positive ESI", method.ionMode + " " + method.polarity + " " + method.ionSource);
            // The same path without the .m extension throws OptimizerException.
            Assert.Throws<OptimizerException>(() => { METHOD_INFO m; adapter.GetMethodInfo(home + "methods/Template", out m); });

            // A multi-compound worklist: each sample group gets its method.
            string worklist = home + "opt.wkl";
            IAgtPicWklDataManager wdm = new AgtPicWklDataManagerClass();
            wdm.Initialize();
            wdm.CreateWorklist("");
            // Two samples are added, one in group G1 and one in group G2, both using old.m.
            foreach (string group in new[] { "G1", "G2" })
            {
                SWkl_SampleInfo sample = wdm.GetSampleInfoDefaultValue();
                sample.m_bstrSampleName = group;
                sample.m_bstrSampleGroup = group;
                sample.m_bstrAcqMethod = "old.m";
                wdm.AddSample(1, ref sample);
            }
            wdm.SaveWorklist(worklist);
            // An empty group-to-method map changes nothing and returns false, while mapping G2 to
            // P3.m returns true and changes only G2's method.
            Assert.False(adapter.UpdateWorklist(worklist, new Dictionary<string, string>()));
            Assert.True(adapter.UpdateWorklist(worklist, new Dictionary<string, string> { { "G2", "P3.m" } }));
            SWkl_WorklistExecutionInfo info;
            // A fresh data manager reloads the saved file, so the check sees what was actually
            // written to disk.
            SWkl_JobData[] jobs = (SWkl_JobData[])new AgtPicWklDataManagerClass().LoadWorklist(worklist, out info).m_pJobDataArray;
            // Each job's first sample method, in job order: G1 keeps old.m and G2 now has P3.m.
            Assert.Equal(new[] { "old.m", "P3.m" }, jobs.Select(j => ((SWkl_SampleInfo[])j.m_pSampleInfo)[0].m_bstrAcqMethod).ToArray());
        }
    }
}
