/*
 * Tests of a chromatogram integrator. Each test builds a synthetic trace, one point a second, of
 * Gaussian peaks on a noisy baseline. It passes the trace by ref to one of the integrator's entry
 * points, along with empty peak, spike, summary and error slots. It then checks the kept-peak
 * count, the baseline, and each peak's apex time and net area against the Gaussian drawn. Other
 * cases check the input guards: too few points, bad limit windows for the two-trace learner, and
 * malformed key-value parameter text.
 */
using System;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace Tests.P077
{
    public class MsMsIntQqQuantitationTests
    {
        /// <summary>
        /// Width of every peak Chromatogram draws; AssertPeak uses the same value to predict the
        /// expected area, so changing it moves both together.
        /// </summary>
        const double Sigma = 3.0;

        /// <summary>A 1-based chromatogram (row 0 holds the count): Gaussian peaks (sigma 3 s) on a noisy baseline of 100, one point a second.</summary>
        static double[,] Chromatogram(int points, int seed, params double[] centreAndHeight)
        {
            // A fixed seed makes the noise repeat, so the expected counts, times and areas stay
            // stable for each test's seed.
            var noise = new Random(seed);
            // Column 0 is the time in seconds and column 1 the intensity; data rows run from 1 to
            // points, so the array has points + 1 rows.
            var data = new double[points + 1, 2];
            data[0, 0] = points;
            for (int i = 1; i <= points; i++)
            {
                // Uniform noise of plus or minus 5 around 100, which is why the baseline check
                // accepts 95 to 105.
                double y = 100 + (noise.NextDouble() - 0.5) * 10;
                // Values are read in pairs, centre then height, so the list must hold an even
                // count; each pair adds one peak to every point.
                for (int k = 0; k < centreAndHeight.Length; k += 2)
                    y += centreAndHeight[k + 1] * Math.Exp(-0.5 * Math.Pow((i - centreAndHeight[k]) / Sigma, 2));
                data[i, 0] = i;
                data[i, 1] = y;
            }
            return data;
        }

        /// <summary>
        /// A peak passes only if it was kept, its apex lies within half a second (half a point) of
        /// the drawn centre, and its net area is within 5% of the Gaussian's.
        /// </summary>
        static void AssertPeak(MsMsIntPeak peak, double centre, double height)
        {
            Assert.Equal(MsMsIntJudgement.kept, peak.judgement);
            Assert.InRange(peak.retentiontime, centre - 0.5, centre + 0.5);
            // The area of a Gaussian is height * sigma * sqrt(2 pi).
            double area = height * Sigma * Math.Sqrt(2 * Math.PI);
            // Example: height 5000 gives 5000 * 3 * 2.5066 = 37599, so the net area must fall
            // between 35719 and 39479.
            Assert.InRange(peak.posarea - peak.negarea, area * 0.95, area * 1.05);
        }

        [Fact]
        public void MsMsIntFindsAndIntegratesEachPeakOfAChromatogram()
        {
            // Peaks at 40 s and 100 s are 20 sigma apart, so their areas don't overlap; 150 points
            // clears the 64-point minimum.
            var data = Chromatogram(150, 1, 40, 5000, 100, 2000);
            MsMsIntPeak[] peaks = null; MsMsIntSpike[] spikes = null;
            var summary = new MsMsIntSummary(); string name = "trace"; var error = SordidError.None;

            // All results come back through the ref arguments: peaks and spikes are allocated by
            // the call, and summary and error are filled in.
            new MsMsIntQqQuantitation().MsMsInt(ref data, ref peaks, ref summary, ref name, ref spikes, ref error);

            Assert.Equal(SordidError.None, error);
            Assert.Equal(2, summary.kept);
            Assert.InRange(summary.bl, 95, 105);
            AssertPeak(peaks[0], 40, 5000);
            AssertPeak(peaks[1], 100, 2000);
        }

        [Fact]
        public void ASoiledPeakIsNotSplitIntoShoulders()
        {
            // A broad peak (sigma 4 s) at 60 s with a shoulder at 72 s, and one-point dips of 1500 at 54 and 57 s.
            var data = Chromatogram(150, 1, 72, 1500);
            // Adds the broad peak of sigma 4 over the shoulder drawn above; the conditional
            // subtracts 1500 only at points 54 and 57.
            for (int i = 1; i <= 150; i++)
                data[i, 1] += 5000 * Math.Exp(-0.5 * Math.Pow((i - 60) / 4.0, 2)) - (i == 54 || i == 57 ? 1500 : 0);
            MsMsIntPeak[] peaks = null; MsMsIntSpike[] spikes = null;
            var summary = new MsMsIntSummary(); string name = "trace"; var error = SordidError.None;

            new MsMsIntQqQuantitation().MsMsInt(ref data, ref peaks, ref summary, ref name, ref spikes, ref error);

            // The dips mark the peak soiled, yet it stays one peak: nothing is merged into it, and
            // it ends at 82 s, past the shoulder.
            Assert.True(peaks[0].soiled);
            Assert.Equal(0, peaks[0].merged);
            Assert.Equal(82, peaks[0].latestloc);
            Assert.Equal(1, summary.kept);
        }

        [Fact]
        public void FewerThan64PointsHaltWithoutAPeakList()
        {
            // 63 points is one short of the minimum the test's name gives.
            var data = Chromatogram(63, 1, 30, 5000);
            MsMsIntPeak[] peaks = null; MsMsIntSpike[] spikes = null;
            var summary = new MsMsIntSummary(); string name = "trace"; var error = SordidError.None;

            new MsMsIntQqQuantitation().MsMsInt(ref data, ref peaks, ref summary, ref name, ref spikes, ref error);

            Assert.Equal(SordidError.NotEnoughPoints, error);
            // On this halt the peak list stays null and the first summary message names the stop.
            Assert.Null(peaks);
            Assert.Equal("msmsint terminating at startup", summary.messages[0]);
        }

        [Fact]
        public void MsMsBaseIntegratesALongChromatogram()
        {
            // A 300-point trace with peaks at 80 s and 200 s, checked the same way as MsMsInt's.
            var data = Chromatogram(300, 2, 80, 5000, 200, 2000);
            MsMsIntPeak[] peaks = null; MsMsIntSpike[] spikes = null;
            var summary = new MsMsIntSummary(); string name = "trace"; var error = SordidError.None;

            new MsMsIntQqQuantitation().MsMsBase(ref data, ref peaks, ref summary, ref name, ref spikes, ref error);

            Assert.Equal(SordidError.None, error);
            Assert.Equal(2, summary.kept);
            AssertPeak(peaks[0], 80, 5000);
            AssertPeak(peaks[1], 200, 2000);
        }

        [Fact]
        public void MsMsBaseKeepsANarrowPeakAmongRegularSpikes()
        {
            // A sharp peak (sigma 1 s) at 250 s, and a one-point spike of +3000 every 10 s away from it.
            var noise = new Random(1);
            // Built by hand because Chromatogram fixes sigma at 3; here the exponent has no
            // divisor, so the peak's sigma is 1 s.
            var data = new double[501, 2];
            data[0, 0] = 500;
            for (int i = 1; i <= 500; i++)
            {
                data[i, 0] = i;
                data[i, 1] = 100 + (noise.NextDouble() - 0.5) * 10 + 50000 * Math.Exp(-0.5 * Math.Pow(i - 250, 2));
                // i % 10 == 3 puts spikes at 3, 13, 23 and so on; the 20 s exclusion drops 233,
                // 243, 253 and 263 but keeps 223 and 273.
                if (i % 10 == 3 && Math.Abs(i - 250) > 20)
                    data[i, 1] += 3000;
            }
            MsMsIntPeak[] peaks = null; MsMsIntSpike[] spikes = null;
            var summary = new MsMsIntSummary(); string name = "trace"; var error = SordidError.None;

            new MsMsIntQqQuantitation().MsMsBase(ref data, ref peaks, ref summary, ref name, ref spikes, ref error);

            Assert.Equal(SordidError.None, error);
            // Only the narrow peak is kept, so none of the +3000 one-point spikes counts as a
            // peak.
            Assert.Equal(1, summary.kept);
            Assert.InRange(peaks[0].retentiontime, 249.5, 250.5);
        }

        [Fact]
        public void GcMsIntegratorsAndThePlaylandHarness()
        {
            var q = new MsMsIntQqQuantitation();
            // A vent window from 0 to 0 and the scan flags, shared by ref across all three calls
            // in the loop.
            double ventStart = 0, ventEnd = 0; bool sim = false, scan = true;
            // The same seeded trace and expectations run through each GC entry point; Playland
            // takes no error argument, so only the summary and peaks are checked.
            foreach (string way in new[] { "GcMsInt", "GCMsBase", "Playland" })
            {
                var data = Chromatogram(300, 3, 80, 5000, 200, 2000);
                MsMsIntPeak[] peaks = null; MsMsIntSpike[] spikes = null;
                var summary = new MsMsIntSummary(); string name = "trace"; var error = SordidError.None;
                if (way == "GcMsInt") q.GcMsInt(ref data, ref peaks, ref summary, ref name, ref spikes, ref ventStart, ref ventEnd, ref sim, ref scan, ref error);
                else if (way == "GCMsBase") q.GCMsBase(ref data, ref peaks, ref summary, ref name, ref spikes, ref ventStart, ref ventEnd, ref sim, ref scan, ref error);
                else q.Playland(ref data, ref peaks, ref summary, ref name, ref spikes, ref ventStart, ref ventEnd, ref sim, ref scan);

                Assert.Equal(2, summary.kept);
                AssertPeak(peaks[0], 80, 5000);
                AssertPeak(peaks[1], 200, 2000);
            }

            // Playland still halts at startup with 64 points, one more than the MsMsInt case that
            // stopped.
            var shortData = Chromatogram(64, 3, 30, 5000);
            MsMsIntPeak[] none = null; MsMsIntSpike[] noSpikes = null;
            var stopped = new MsMsIntSummary(); string file = "trace";
            q.Playland(ref shortData, ref none, ref stopped, ref file, ref noSpikes, ref ventStart, ref ventEnd, ref sim, ref scan);
            Assert.Equal("playland terminating at startup", stopped.messages[0]);
        }

        [Fact]
        public void OneStopLearnsTheParametersOfATargetFromItsTwoTraces()
        {
            var a = Chromatogram(150, 4, 60, 5000);
            var b = Chromatogram(150, 5, 62, 3000);
            // Elements 1 and 2 hold the lower and upper limits of each trace's window; the cases
            // below vary only those.
            var limitsA = new double[] { 0, 0.5, 1.5 };
            var limitsB = new double[] { 0, 0.5, 1.5 };
            var summary = new MsMsIntSummary(); string nameA = "a", nameB = "b";
            var learned = new MsMsClairvoyance();

            new MsMsIntQqQuantitation().MsMsOneStop(ref a, ref b, ref limitsA, ref limitsB, ref summary, ref nameA, ref nameB, ref learned);

            // On success the second summary message reads "no errors"; on failure the messages are
            // exactly the two lines checked below.
            Assert.Equal("no errors", summary.messages[1]);
            // The corrected heights must land within 200 of the drawn heights, 5000 and 3000.
            Assert.InRange(learned.hi_correctedht, 4800, 5200);
            Assert.InRange(learned.lo_correctedht, 2800, 3200);

            // Limits between the points, one a second: each label lands on the first point that reaches its limit.
            limitsA = new double[] { 0, 0.86, 1.51 };
            limitsB = new double[] { 0, 0.51, 1.09 };
            new MsMsIntQqQuantitation().MsMsOneStop(ref a, ref b, ref limitsA, ref limitsB, ref summary, ref nameA, ref nameB, ref learned);
            // Expected order: trace A's start and end, then trace B's start and end, each a whole
            // second.
            Assert.Equal(new double[] { 52, 91, 30, 66 }, new[] { learned.hi_startingtime, learned.hi_endingtime, learned.lo_startingtime, learned.lo_endingtime });

            // An inverted window for trace B is input check 32.
            limitsB = new double[] { 0, 1.5, 0.5 };
            new MsMsIntQqQuantitation().MsMsOneStop(ref a, ref b, ref limitsA, ref limitsB, ref summary, ref nameA, ref nameB, ref learned);
            Assert.Equal(new[] { "msmsOneStop FAILS", "wrongness = 32" }, summary.messages);

            // A window without its upper limit is input check 8.
            limitsB = new double[] { 0, 0.5 };
            new MsMsIntQqQuantitation().MsMsOneStop(ref a, ref b, ref limitsA, ref limitsB, ref summary, ref nameA, ref nameB, ref learned);
            Assert.Equal(new[] { "msmsOneStop FAILS", "wrongness = 8" }, summary.messages);
        }

        [Fact]
        public void ClaireParametersAreParsedFromKeyValuePairsAndGuideTheIntegration()
        {
            var q = new MsMsIntQqQuantitation();
            // After fw:5 the keys take the values 1 to 22 in order and END closes the list, so
            // each assertion shows one key landing in its field.
            string text = "fw:5,hfs:1,lfs:2,hrs:3,lrs:4,hfhp:5,lfhp:6,hrhp:7,lrhp:8,hmis:9,hmie:10,lmis:11,lmie:12,"
                + "hch:13,hwh:14,hs:15,he:16,lch:17,lwh:18,ls:19,le:20,hbaa:21,lbaa:22,END";
            var parsed = new MsMsClairvoyance();
            q.NewInitClaireData(ref text, ref parsed);
            Assert.Equal(5, parsed.filter_width);
            Assert.Equal(15, parsed.hi_startingtime);
            Assert.Equal(20, parsed.lo_endingtime);
            Assert.Equal(21, parsed.hi_bl_at_apex);
            Assert.Equal(22, parsed.lo_bl_at_apex);
            q.InitClaireData(ref text);

            // Substring(4) drops only "fw:5", so the width alone changes and the comma and other
            // pairs stay.
            string zeroWidth = "fw:0" + text.Substring(4);
            Assert.Equal("fw: negative or 0", Assert.Throws<Exception>(() => q.NewInitClaireData(ref zeroWidth, ref parsed)).Message);
            // Only two pairs and no END, which InitClaireData rejects with an exception.
            string tooFew = "fw:5,hfs:1";
            Assert.Throws<Exception>(() => q.InitClaireData(ref tooFew));

            var data = Chromatogram(150, 6, 40, 5000, 100, 2000);
            MsMsIntPeak[] peaks = null; MsMsIntSpike[] spikes = null;
            var summary = new MsMsIntSummary(); string name = "trace"; var error = SordidError.None;
            // parsed is filled again from the full text after the failing calls, before it guides
            // MsMsClaire.
            q.NewInitClaireData(ref text, ref parsed);
            q.MsMsClaire(ref data, ref peaks, ref summary, ref name, ref spikes, ref parsed, ref error);
            Assert.Equal(SordidError.None, error);
            Assert.Equal(2, summary.kept);
            AssertPeak(peaks[0], 40, 5000);
        }
    }
}
