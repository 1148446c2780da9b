using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Agilent.MassSpectrometry.Optimator.Optimizer;
using Agilent.MassSpectrometry.Optimator.Shared;
using Xunit;

namespace Tests.P063
{
    /// <summary>
    /// The optimizer engine as its callers (the input wizard, the browser) start it: initialized offline on homes made in
    /// temp folders, a compound list made here, then the run, its control and its results. Offline no QQQ instrument stands
    /// behind the acquisition engine, so a run ends where the first method would be acquired; online the QQQ stand-in acquires.
    /// </summary>
    [Collection("Registry")]
    public class OptimizerTests
    {
        /// <summary>Runs Optimize (or the ion breakdown profile) to its end; returns the status events, in order.</summary>
        static List<OptimatorStatus> Run(Optimizer optimizer, bool ionBreakdownProfile, Action<Optimizer, OptimatorStatus> onStatus = null, int seconds = 30)
        {
            var events = new List<OptimatorStatus>();
            optimizer.OptimatorStatusEvent += (sender, e) =>
            {
                lock (events) events.Add(e.pStatus);
                if (onStatus != null) onStatus(optimizer, e.pStatus);
            };
            if (ionBreakdownProfile) optimizer.IonBreakdownProfile(); else optimizer.Optimize();
            for (int i = 0; i < seconds * 10 && (optimizer.IsOptimizationRunning || events.Count == 0); i++) Thread.Sleep(100);
            Assert.False(optimizer.IsOptimizationRunning);
            lock (events) return events.ToList();
        }

        /// <summary>The phase 1 method of the run: its scan segments as (precursor, fragmentor).</summary>
        static string[] PhaseOneSegments(string home)
        {
            string method = Directory.GetDirectories(home + "out", "Caffeine_Template_P1.m", SearchOption.AllDirectories).Single();
            var doc = new XmlDocument();
            doc.Load(Path.Combine(method, "192_1.xml"));
            return doc.SelectNodes("//scanSegment/scanElements/scanElement").Cast<XmlNode>()
                .Select(e => e["compoundName"].InnerText + " " + e["ms2LowMz"].InnerText + " " + e["fragmentor"].InnerText).ToArray();
        }

        [Fact]
        public void InitOfflineReadsTheConfigurationAndHomesAndInitOnlineReachesTheQQQDriver()
        {
            string home;
            Optimizer optimizer = OptimizerHomes.Offline(out home);
            Assert.Equal(10, optimizer.MaxFragmentorSteps);
            Assert.Equal(12, optimizer.MaxCESteps);
            IOptVoyagerAdapter adapter = optimizer.GetVoyagerAdapter();
            Assert.Equal("G6460A", adapter.MSModel);
            Assert.Equal(home, adapter.VoyagerCustomerHome);
            Assert.False(adapter.EnginesRunning);

            // Online, the engines start and the instrument configuration is read: Init needs a QQQ in it, whose driver gives the ranges.
            var online = new Optimizer();
            Assert.Throws<OptimizerException>(() => online.Init(OPTIMIZER_APPMODE.NONE));
            Assert.Null(TestUtil.Get(online.GetVoyagerAdapter(), "pDriver"));
            OptimizerHomes.AddQQQ(home);
            online.Init(OPTIMIZER_APPMODE.NONE);
            adapter = online.GetVoyagerAdapter();
            Assert.True(adapter.EnginesRunning);
            Assert.Equal(1400, adapter.InstrumentMassRange.high);
            Assert.Equal(400, adapter.GetParamRange(AGTQQQSHAREDTYPESLib.MSParameterType.PARAM_FRAGMENTOR).high);
            // its disposal releases the engines it holds (managed stand-ins, not COM wrappers, here)
            online.Dispose();
            new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().ShutdownEngines(1);
        }

        /// <summary>Runs the compounds online on the QQQ stand-in (fragmentor 100 to 150, CE 0 to 40), with fine CE optimization on or off.</summary>
        static List<OptimatorStatus> RunOnline(Optimizer optimizer, string home, bool fineCE, out IOptRunData data, string compounds)
        {
            optimizer.Init(OPTIMIZER_APPMODE.NONE);
            data = optimizer.GetOptimatorRunDataObject();
            data.ProjectName = "Caffeine run";
            data.OptimatorDataPath = home + "out";
            data.PolarityMode = IonPolarity.Positive;
            data.SetAdductIons(new float[] { 1.007f }, new float[] { -1.007f });
            data.SetChargeStates(new float[] { 1 });
            data.SetFragmentorRange(100, 150, 10, 0, 0, 0, true);
            data.SetCollisionEnergyRange(0, 40, 10, 0, 0, 0, true);
            data.EnableFineCEOptimization = fineCE;
            data.SetCompoundsInfo("<Compounds>" + compounds + "</Compounds>", OptimizerHomes.Methods(home));
            using (OptimizerHomes.SpreadsheetProgram())
                return Run(optimizer, false, null, 90);
        }

        [Fact]
        public void OptimizeOnlineAcquiresEachPhaseOnTheQQQAndFindsTheBestFragmentorAndCollisionEnergy()
        {
            string home = OptimizerHomes.Create();
            OptimizerHomes.AddQQQ(home);
            var optimizer = new Optimizer();
            try
            {
                // Caffeine's precursor and product ion are known: phase 1 sweeps the fragmentor, phase 3 the collision energy.
                IOptRunData data;
                List<OptimatorStatus> events = RunOnline(optimizer, home, true, out data, OptimizerHomes.Compound("C1", "Caffeine", "C8H10N4O2", "194.08", "195.1")
                    .Replace("<ProductIon />", "<ProductIon>138.1</ProductIon>"));
                // The report, the last step, is handed to the spreadsheet program (its stand-in) before DONE.
                Assert.Equal(new[] { OPTIMATOR_STATUS_TYPE.BEGIN, OPTIMATOR_STATUS_TYPE.NEW_COMPOUND_BEGIN, OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE,
                    OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE, OPTIMATOR_STATUS_TYPE.PROGRESS_UPDATE, OPTIMATOR_STATUS_TYPE.RESULTS_READY,
                    OPTIMATOR_STATUS_TYPE.DONE }, events.Select(e => e.StatusType).ToArray());
                Assert.True(File.Exists(data.ReportLocation + "/MHOptimizer_Report.xml"));

                // The results, keyed by compound and precursor: the QQQ's signal is highest at fragmentor 120 and CE 20.
                string xml;
                float[,] precursorRamps, productRamps;
                data.GetResults("M1", "C1|195.1", out xml, out precursorRamps, out productRamps);
                var result = new XmlDocument();
                result.LoadXml(xml);
                Assert.Equal(new[] { "195.1", "120", "138.1", "20", "1000000" }, new[] { "PrecursorIon", "Fragmentor", "ProductIon", "CollisionEnergy", "Abundance" }
                    .Select(n => result.SelectSingleNode("//Compound/" + n).InnerText).ToArray());
            }
            finally
            {
                new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().ShutdownEngines(1);
            }
        }

        [Fact]
        public void OptimizeOnlineWithKnownProductIonsAndFineCEOffKeepsTheirEnergiesForEachCompound()
        {
            string home = OptimizerHomes.Create();
            OptimizerHomes.AddQQQ(home);
            var optimizer = new Optimizer();
            try
            {
                IOptRunData data;
                List<OptimatorStatus> events = RunOnline(optimizer, home, false, out data,
                    OptimizerHomes.Compound("C1", "Caffeine", "C8H10N4O2", "194.08", "195.1").Replace("<ProductIon /><CollisionEnergy />", "<ProductIon>138.1</ProductIon><CollisionEnergy>25</CollisionEnergy>")
                    + OptimizerHomes.Compound("C2", "Theophylline", "C7H8N4O2", "180.06", "181.1").Replace("<ProductIon /><CollisionEnergy />", "<ProductIon>124.1</ProductIon><CollisionEnergy>15</CollisionEnergy>"));
                Assert.Equal(OPTIMATOR_STATUS_TYPE.DONE, events.Last().StatusType);
                Assert.Equal(2, events.Count(e => e.StatusType == OPTIMATOR_STATUS_TYPE.RESULTS_READY));
                Assert.True(File.Exists(data.ReportLocation + "/MHOptimizer_Report.xml"));
                string xml;
                float[,] precursorRamps, productRamps;
                data.GetResults("M1", "C2|181.1", out xml, out precursorRamps, out productRamps);
                var result = new XmlDocument();
                result.LoadXml(xml);
                Assert.Equal("181.1 120 124.1 15", string.Join(" ", new[] { "PrecursorIon", "Fragmentor", "ProductIon", "CollisionEnergy" }
                    .Select(n => result.SelectSingleNode("//Compound/" + n).InnerText)));
            }
            finally
            {
                new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().ShutdownEngines(1);
            }
        }

        [Fact]
        public void RunDataDefinesTheSegmentsOfEachCompound()
        {
            string home;
            Optimizer optimizer = OptimizerHomes.Offline(out home);
            IOptRunData data = optimizer.GetOptimatorRunDataObject();
            int segments;
            // Two adducts at six fragmentor steps (the range in five equal intervals).
            Assert.True(data.GetFragCycleTime(home + "methods/Template.m", out segments) > 0);
            Assert.Equal(12, segments);

            // A known precursor and fragmentor need no fragmentor segments.
            string known = OptimizerHomes.Compound("C1", "Caffeine", "C8H10N4O2", "194.08", "195.09", "120");
            data.SetCompoundsInfo("<Compounds>" + known + "</Compounds>", OptimizerHomes.Methods(home));
            data.GetFragCycleTime(home + "methods/Template.m", out segments);
            Assert.Equal(0, segments);
            // A compound of no method fails the list: no run goes on with part of it.
            Assert.Throws<OptimizerException>(() => data.SetCompoundsInfo("<Compounds>" + known + OptimizerHomes.Compound("C2", "Theophylline", "C7H8N4O2", "180.06")
                .Replace("<ProjectMethodID>M1", "<ProjectMethodID>M2") + "</Compounds>", OptimizerHomes.Methods(home)));

            // A fractional abundance (the results write floats) is read with its compound.
            data.SetCompoundsInfo("<Compounds>" + OptimizerHomes.Compound("C1", "Caffeine", "C8H10N4O2", "194.08").Replace("<Abundance />", "<Abundance>1500.5</Abundance>")
                + "</Compounds>", OptimizerHomes.Methods(home));
            data.GetFragCycleTime(home + "methods/Template.m", out segments);
            Assert.Equal(12, segments);
        }

        [Fact]
        public void AFragmentorRangeWhoseLastStepFallsShortByLessThanHalfAVoltGetsNoExtraStep()
        {
            string home;
            IOptRunData data = OptimizerHomes.Offline(out home).GetOptimatorRunDataObject();
            // 80 to 160.3 in five intervals: steps of 16 V; the 0.3 V left over rounds to no further step.
            data.SetFragmentorRange(80, 160.3f, 20, 0, 0, 0, true);
            Assert.Equal(new[] { 80f, 96, 112, 128, 144, 160 }, (float[])TestUtil.Get(data, "arrFragmentorSteps"));
        }

        [Fact]
        public void ValidateScanSegmentsRefusesMoreSegmentsThanTheConfigurationAllows()
        {
            string home, error;
            Assert.True(OptimizerHomes.Offline(out home).ValidateScanSegments(out error));
            Assert.Equal(string.Empty, error);

            Assert.False(OptimizerHomes.Offline(out home, 8).ValidateScanSegments(out error));
            Assert.Equal("Optimization can not proceed. There are more than 8 SIM ions in the resulting optimization method", error);
        }

        [Fact]
        public void OptimizeBuildsThePhaseOneMethodAndStopsWhereTheInstrumentIsMissing()
        {
            string home;
            Optimizer optimizer = OptimizerHomes.Offline(out home);
            List<OptimatorStatus> events = Run(optimizer, false);

            Assert.Equal(new[] { OPTIMATOR_STATUS_TYPE.BEGIN, OPTIMATOR_STATUS_TYPE.NEW_COMPOUND_BEGIN, OPTIMATOR_STATUS_TYPE.ERROR }, events.Select(e => e.StatusType).ToArray());
            Assert.Equal("Caffeine", events[1].ActiveCompoundName);
            Assert.Contains("Phase 1 Optimization failed.", events[2].ErrorText);
            // The run folder, and the MS2 SIM method of phase 1: each adduct ion of caffeine at each fragmentor step.
            string run = Directory.GetDirectories(home + "out").Single();
            Assert.StartsWith("Caffeine_run_", Path.GetFileName(run));
            Assert.True(Directory.Exists(Path.Combine(run, "DataFiles")) && Directory.Exists(Path.Combine(run, "OutputXmls")));
            string[] segments = PhaseOneSegments(home);
            Assert.Equal(12, segments.Length);
            Assert.Equal("Caffeine 195.087 80", segments[0]);
            Assert.Contains("Caffeine 195.087 160", segments);
            Assert.Contains("Caffeine 217.069 112", segments);
        }

        [Fact]
        public void IonBreakdownProfileRunsTheSameRunAndItsGraphTakesTheChosenEnergy()
        {
            string home;
            Optimizer optimizer = OptimizerHomes.Offline(out home);
            OptimatorStatus last = Run(optimizer, true).Last();
            Assert.Equal(OPTIMATOR_STATUS_TYPE.ERROR, last.StatusType);
            Assert.Equal(12, PhaseOneSegments(home).Length);

            // The graph the profile shows: each product ion's CE ramp; a click on the plot sets the energy of all ions.
            using (var graph = new IBPGraph())
            {
                graph.Init();
                graph.AddSeries(138.1f, 20, 500, new[] { new PointF(10, 100), new PointF(20, 500), new PointF(30, 300) });
                graph.AddSeries(110.1f, 30, 400, new[] { new PointF(10, 50), new PointF(20, 80), new PointF(30, 400) });
                graph.Display();
                float[] mz, ce;
                long[] abundance;
                graph.GetResults(out mz, out ce, out abundance);
                Assert.Equal(new[] { 138.1f, 110.1f }, mz);
                Assert.Equal(new[] { 20f, 30f }, ce);
                graph.ClickPoint = new PointF(24.6f, 0);
                graph.GetResults(out mz, out ce, out abundance);
                Assert.Equal(new[] { 25f, 25f }, ce);
                Assert.Equal(new long[] { 500, 400 }, abundance);
            }
        }

        [Fact]
        public void StopDuringARunReportsStoppedInsteadOfTheError()
        {
            string home;
            Optimizer optimizer = OptimizerHomes.Offline(out home);
            List<OptimatorStatus> events = Run(optimizer, false, (o, status) =>
            {
                if (status.StatusType == OPTIMATOR_STATUS_TYPE.NEW_COMPOUND_BEGIN) o.Stop();
            });
            Assert.Equal(OPTIMATOR_STATUS_TYPE.STOPPED, events.Last().StatusType);

            optimizer = OptimizerHomes.Offline(out home);
            events = Run(optimizer, false, (o, status) =>
            {
                if (status.StatusType == OPTIMATOR_STATUS_TYPE.NEW_COMPOUND_BEGIN) o.Abort();
            });
            Assert.Equal(OPTIMATOR_STATUS_TYPE.STOPPED, events.Last().StatusType);
        }
    }
}
