/*
 * Finds baseline stretches in the signal held in Amp, using the caller's ascending array sorted
 * and the Amp index that pointer gives for each sorted slot. Fit_Hist maps a band of amplitudes to
 * the Amp indices whose values fall in it, groups those indices into contiguous runs, and sorts
 * the runs by length. Each run is then handled longest first: it is fitted with LSF, described by
 * StatMe, tested on its moments and outlier counts, possibly trimmed at one end and retested, and
 * handed to SaveEntireBLSegment, which records accepted regions in bl_region and GC_Baseline.
 * Qualifying cregion entries are screened and saved the same way. The marked points then give the
 * baseline count, mean and noise returned through the ref parameters.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public partial class MsMsIntQqQuantitation
    {
        /// <summary>
        /// Expects sorted to hold amplitudes in ascending order from slot 1, with at least maxCount
        /// + 1 slots, and pointer to map each sorted slot back to its Amp index. avg_baseline,
        /// bl_total_count and sd_from_baseline are written only on the path where at least one
        /// region is saved. Every early exit leaves them as passed in. bl_reg_index is read on
        /// entry as the number of regions already in bl_region. It is handed to SaveEntireBLSegment
        /// on every save and afterwards read as the count of filled bl_region slots.
        /// </summary>
        public void Fit_Hist(ref double[] sorted, ref bool b_QQQ_const_bl, ref double linear_start, ref double linear_end, ref double linear_range, ref double avg_baseline, ref int bl_total_count, ref int bl_reg_index, ref double sd_from_baseline, ref double maxAmp, ref int hist_offset)
        {
            int[] segment;
            int[] order;
            // contig[k].start is the first Amp index of run k and contig[k].length is its point
            // count. Slot 0 is never filled, in line with the 1-based layout used throughout.
            MsMsIntQqQuantitation.contigbl[] contig;
            double[] xs;
            double[] ys;
            string[] parts;
            string message;
            // inRun is true while the current run already owns a contig slot, so later adjacent
            // pairs only update that slot's length instead of opening a new one.
            bool inRun = false;
            // saved is reset for every examined region and passed by ref to each
            // SaveEntireBLSegment call. The test near the end of the region loop reads it to avoid
            // running the last fallback for a region already handled.
            bool saved = false;
            // intercept, slope, rSquared and fitStd receive every LSF result in turn. The outlier
            // loops read intercept and slope directly, so each refit has to run before the recount
            // that depends on it.
            double intercept = 0.0;
            double slope = 0.0;
            double rSquared = 0.0;
            double fitStd = 0.0;
            double largestDeviation = 0.0;
            double predicted = 0.0;
            double deviation = 0.0;
            // initialCurt, initialSkew and initialPctSd stay 0.0 unless the outlier-handling
            // branch is entered, and only code inside that branch reads them.
            double initialCurt = 0.0;
            double initialSkew = 0.0;
            double initialPctSd = 0.0;
            // oneSd, twoSd and threeSd count residuals beyond 1, 2 and 3 region stddevs. Each
            // recount sets all three back to zero first.
            int oneSd = 0;
            int twoSd = 0;
            int threeSd = 0;
            int initialOutliers = 0;
            int offset = 0;
            // trimCount is the number of points the larger trims remove. It is derived from the
            // region's count at the moment of trimming, so it is recomputed before the second
            // trim.
            int trimCount = 0;
            int fitCount = 0;
            // upper is reused as the inclusive bound of most loops in this method, so each loop
            // sets it immediately before it starts.
            int upper = 0;
            int i;
            // index and endIndex are 1-based positions in sorted that bound the amplitude band.
            // endIndex stays 0 unless one of the branches below sets it.
            int index = 0;
            int endIndex = 0;
            // Locate linear_start among the ascending amplitudes. A miss returns the bitwise
            // complement of the insertion point, so negating it gives the insertion point plus
            // one. That lines up with the 1-based indexing the rest of this method uses.
            index = Array.BinarySearch<double>(sorted, linear_start);
            // A hit at slot 0 or 1 skips the walk below and keeps the position BinarySearch
            // returned.
            if (index < 0)
            {
                // For example, if linear_start lies between sorted[4] and sorted[5], the insertion
                // point is 5. BinarySearch returns its complement, -6, and index becomes 6.
                index = checked(0 - index);
            }
            else if (index > 1)
            {
                // On a hit, BinarySearch may land on any one of several equal values, so walk back
                // to the first copy of linear_start. That way every point at the lower amplitude
                // bound joins the segment.
                for (i = index; i >= 1; i = checked(i - 1))
                {
                    // The first test is made at the hit itself, which equals linear_start, so the
                    // loop always steps back at least once. If every slot down to 1 also equals
                    // linear_start, the loop ends with i at 0 and the start becomes slot 1.
                    if (sorted[i] < linear_start)
                    {
                        break;
                    }
                }
                // Move the start only if the walk actually found earlier duplicates. Otherwise
                // keep the index BinarySearch returned.
                if (checked(i + 1) < index)
                {
                    // For example, a hit at 7 with copies of linear_start in slots 5 to 7 stops
                    // the walk at slot 4, which holds a smaller value, so index becomes 5.
                    index = checked(i + 1);
                }
            }
            // A positive linear_range means a band of amplitudes was given, so its upper end is
            // located in the same way as the start.
            if (linear_range > 0.0)
            {
                // When linear_range is not positive and b_QQQ_const_bl is false, neither branch
                // here runs. endIndex then stays 0, the band is empty and the method returns
                // further down.
                endIndex = Array.BinarySearch<double>(sorted, linear_end);
                if (endIndex < 0)
                {
                    // A miss again gives the insertion point plus one. For linear_end between
                    // sorted[9] and sorted[10], the insertion point is 10, BinarySearch returns
                    // -11, and endIndex becomes 11.
                    endIndex = checked(0 - endIndex);
                }
                else if (endIndex < this.maxCount)
                {
                    // The forward walk runs only for a hit below maxCount. A hit at maxCount or
                    // beyond keeps the position BinarySearch returned.
                    upper = this.maxCount;
                    // Walk forward over copies of linear_end so that every point at the upper
                    // bound is kept. The loop reads up to sorted[maxCount], so sorted must have at
                    // least maxCount + 1 slots.
                    for (i = endIndex; i <= upper; i = checked(i + 1))
                    {
                        // The first slot tested is the hit itself, so the loop always steps past
                        // it. i stops on the first value above linear_end, or ends at maxCount + 1
                        // if no such value comes before that bound.
                        if (sorted[i] > linear_end)
                        {
                            break;
                        }
                    }
                    if (checked(i - 1) > endIndex)
                    {
                        // For example, a hit at 20 with copies of linear_end in slots 20 to 22
                        // stops the walk at 23, so endIndex becomes 22.
                        endIndex = checked(i - 1);
                    }
                }
            }
            else if (b_QQQ_const_bl)
            {
                // This branch runs only when no positive band width was given. endIndex becomes
                // the number of leading sorted values at or below linear_start, while index keeps
                // the position found above.
                upper = this.maxCount;
                for (endIndex = 1; endIndex <= upper; endIndex = checked(endIndex + 1))
                {
                    if (sorted[endIndex] > linear_start)
                    {
                        // For example, if sorted[1..300] are at or below linear_start and
                        // sorted[301] is above it, the loop stops at 301 and steps back, so
                        // endIndex is 300.
                        endIndex = checked(endIndex - 1);
                        break;
                    }
                }
                // A constant baseline is reported as detected only when it covers more than a
                // fifth of the run. For example, with maxCount 1000 more than 200 points must sit
                // at the constant level. Both branches only log; processing goes on either way.
                if (endIndex > (this.maxCount / 5.0))
                {
                    this.DebugWrite(1);
                    parts = new string[6];
                    parts[0] = "Constant QQQ-like baseline detected: ";
                    parts[1] = Conversions.ToString(endIndex);
                    parts[2] = "  points at amplitude: ";
                    parts[3] = Strings.Format(linear_start, "0.00");
                    parts[4] = "   % baseline: ";
                    // The share of the run is printed with two decimals. For example, 300 points
                    // out of a maxCount of 1000 prints as 30.00.
                    parts[5] = Strings.Format(100.0 * endIndex / this.maxCount, "0.00");
                    message = string.Concat(parts);
                    this.DebugWrite(1, message);
                }
                else
                {
                    this.DebugWrite(1);
                    parts = new string[6];
                    parts[0] = "TOO FEW QQQ-like baseline detected: ";
                    parts[1] = Conversions.ToString(endIndex);
                    parts[2] = "  points at amplitude: ";
                    parts[3] = Strings.Format(linear_start, "0.00");
                    parts[4] = "   % baseline: ";
                    parts[5] = Strings.Format(100.0 * endIndex / this.maxCount, "0.00");
                    message = string.Concat(parts);
                    this.DebugWrite(1, message);
                }
            }
            // Normal case: copy the Amp indices for the chosen amplitude band into segment
            // starting at slot 1. Slot 0 stays zero, and the extra trailing slot also stays zero.
            if ((endIndex > index) && !b_QQQ_const_bl)
            {
                // For example, index 6 and endIndex 10 give a 6-slot array. pointer[6..9] fill
                // slots 1 to 4, and slot 5 stays zero beside slot 0.
                segment = new int[checked(endIndex - index + 1 + 1)];
                // Array.Copy takes endIndex - index entries starting at pointer[index]. The source
                // range is therefore index to endIndex - 1, and the entry at endIndex itself is
                // not copied.
                Array.Copy(this.pointer, index, segment, 1, checked(endIndex - index));
            }
            else
            {
                // With an empty band and no constant baseline there is nothing to fit, so return
                // with every ref output untouched.
                if (!b_QQQ_const_bl)
                {
                    // This return comes before hist_offset, contig, lregion or bl_region are
                    // touched, so class state is left exactly as it was on entry.
                    return;
                }
                // Constant baseline: take the first endIndex Amp indices from pointer, which are
                // the points at or below linear_start.
                segment = new int[checked(endIndex + 1 + 1)];
                // pointer[1..endIndex] fill slots 1 to endIndex. As in the normal case, slot 0 and
                // the last slot stay zero.
                Array.Copy(this.pointer, 1, segment, 1, endIndex);
            }
            // Runs are scanned starting at position hist_offset. If that skips more than a third
            // of the candidates, the rest is not trusted as baseline and the method stops without
            // any baseline output.
            if (hist_offset > (Information.UBound(segment, 1) / 3.0))
            {
                // UBound(segment) is the candidate count plus one. For example, 30 candidates give
                // 31, so any hist_offset of 11 or more, being above 31 / 3, ends up here.
                message = "hist_offset from solvent_vent too large, exiting Fit_Hist()";
                this.DebugWrite(1, message);
                this.DebugWrite(1);
            }
            else
            {
                // Sorting the Amp indices into time order makes consecutive indices adjacent in
                // the array, which is how contiguous stretches are detected below. The zero slots
                // sort to the front.
                Array.Sort<int>(segment);
                // contig is 1-based, starts with room for 5 runs and grows 5 at a time.
                contig = new MsMsIntQqQuantitation.contigbl[6];
                // segmentCapacity is the number of usable contig slots. It is one less than the
                // array length, because slot 0 is never filled.
                int segmentCapacity = 5;
                int segmentCount = 0;
                // runStart begins at the entry where the scan starts and moves only when an index
                // gap is seen. A run recorded later therefore reports the index where its
                // adjacency began.
                int runStart = segment[hist_offset];
                int runLength = 0;
                // upper stops one short of the last slot, so segment[p + 1] always stays inside
                // the array.
                upper = checked(Information.UBound(segment, 1) - 1);
                // Scan neighbouring pairs. An index step of exactly 1 extends the current run, a
                // larger step starts a new run, and equal indices leave the run as it is.
                for (int p = hist_offset; p <= upper; p = checked(p + 1))
                {
                    // For example, with mCx01 at 3 and indices 40, 41, 42, 43, 50 scanned from
                    // runStart 40, the pairs give lengths 2, 3 and 4. The run is recorded once it
                    // reaches 3, with start 40, and ends with length 4. The step to 50 then starts
                    // a new run at 50.
                    if (segment[checked(p + 1)] == checked(segment[p] + 1))
                    {
                        // The first adjacent pair covers two points, so the length jumps from 0 to
                        // 2 on that pair.
                        if (runLength == 0)
                        {
                            runLength = checked(runLength + 1);
                        }
                        runLength = checked(runLength + 1);
                        // A run is recorded only once it reaches mCx01 points. From then on its
                        // length keeps tracking runLength until the run breaks.
                        if ((runLength >= this.mCx01) && !inRun)
                        {
                            segmentCount = checked(segmentCount + 1);
                            // When the run count passes capacity, contig grows by 5. For example,
                            // the sixth run raises capacity to 10 and the array to 11 slots, and
                            // CopyArray carries the existing entries over.
                            if (segmentCount > segmentCapacity)
                            {
                                segmentCapacity = checked(segmentCapacity + 5);
                                contig = (MsMsIntQqQuantitation.contigbl[])Utils.CopyArray(contig, new MsMsIntQqQuantitation.contigbl[checked(segmentCapacity + 1)]);
                            }
                            // start is the index where the run began, not where it reached mCx01,
                            // so the recorded run includes its first points.
                            contig[segmentCount].start = runStart;
                            inRun = true;
                        }
                        if (inRun)
                        {
                            // length is rewritten on every adjacent pair, so when a gap ends the
                            // run the slot already holds its full length.
                            contig[segmentCount].length = runLength;
                        }
                    }
                    else if (segment[checked(p + 1)] > checked(segment[p] + 1))
                    {
                        // A gap in the index restarts the run at the next index and clears inRun,
                        // so the next qualifying run gets a new contig slot.
                        runStart = segment[checked(p + 1)];
                        runLength = 0;
                        inRun = false;
                    }
                }
                // With no run of at least mCx01 consecutive points there is no baseline candidate.
                // The method exits before bl_region or any outputs are touched.
                if (segmentCount == 0)
                {
                    message = "no viable baseline segments found, exiting Fit_Hist()";
                    this.DebugWrite(1, message);
                    this.DebugWrite(1);
                }
                else
                {
                    // Trim contig to exactly segmentCount entries (plus the unused slot 0). Later
                    // loops rely on UBound(contig) matching the run count.
                    contig = (MsMsIntQqQuantitation.contigbl[])Utils.CopyArray(contig, new MsMsIntQqQuantitation.contigbl[checked(segmentCount + 1)]);
                    // totalLength is the number of points over all recorded runs. The pooled fit
                    // and the xs and ys buffers below are sized from it.
                    int totalLength = 0;
                    for (int s = 1; s <= segmentCount; s = checked(s + 1))
                    {
                        totalLength = checked(totalLength + contig[s].length);
                    }
                    // Both buffers carry a spare slot 0 so the points can be stored from slot 1,
                    // as the 1-based LSF call expects.
                    xs = new double[checked(totalLength + 1)];
                    ys = new double[checked(totalLength + 1)];
                    // segmentCapacity now holds the exact run count. The region loop below walks
                    // this many sorted entries.
                    segmentCapacity = segmentCount;
                    if (this.gotdebug)
                    {
                        parts = new string[6];
                        parts[0] = "concluding segment finding: ";
                        parts[1] = Conversions.ToString(segmentCount);
                        parts[2] = "  segments containing: ";
                        parts[3] = Conversions.ToString(totalLength);
                        parts[4] = "  points;     % possible BL: ";
                        // The "0" format rounds to a whole percent, so 537 points out of 1000
                        // prints as 54.
                        parts[5] = Strings.Format(100.0 * totalLength / this.maxCount, "0");
                        message = string.Concat(parts);
                        this.DebugWrite(1, message);
                    }
                    // filled is a single counter shared across all runs, so the runs are packed
                    // back to back in xs and ys in ascending index order.
                    int filled = 0;
                    // The pooled fit over all runs is made only for non-constant baselines. A
                    // constant baseline has nothing to fit, and its slope is fixed at zero further
                    // down.
                    if (!b_QQQ_const_bl)
                    {
                        for (int s = 1; s <= segmentCount; s = checked(s + 1))
                        {
                            int first = contig[s].start;
                            // For example, a run with start 40 and length 4 adds Amp[40..43] at x
                            // values 40 to 43.
                            upper = checked(contig[s].start + contig[s].length - 1);
                            for (int u = first; u <= upper; u = checked(u + 1))
                            {
                                // After the outer loop, filled equals totalLength, which is the
                                // point count handed to the pooled LSF call.
                                filled = checked(filled + 1);
                                // x is the Amp index itself, so the fitted slope is in amplitude
                                // per point.
                                xs[filled] = u;
                                ys[filled] = this.Amp[u];
                            }
                        }
                        // This pooled fit sets intercept and slope. These are reused later only if
                        // a region is not refitted, and every region path below refits before they
                        // are read.
                        this.LSF(ref xs, ref ys, ref totalLength, ref intercept, ref slope, ref rSquared, ref fitStd);
                        if (this.gotdebug)
                        {
                            this.DebugWrite(1);
                            parts = new string[5];
                            parts[0] = "Decompose flat amplitudes [";
                            parts[1] = Strings.Format(linear_start, "0.00");
                            parts[2] = " : ";
                            parts[3] = Strings.Format(linear_end, "0.00");
                            parts[4] = "] from run histogram into contiguous segments in LREGION()";
                            message = string.Concat(parts);
                            this.DebugWrite(1, message);
                            parts = new string[9];
                            parts[0] = Conversions.ToString(segmentCount);
                            parts[1] = " contiguous segs;  total len: ";
                            parts[2] = Conversions.ToString(totalLength);
                            parts[3] = "   slope: ";
                            parts[4] = Strings.Format(slope, "0.000000");
                            parts[5] = "   intercept: ";
                            parts[6] = Strings.Format(intercept, "0.000");
                            parts[7] = "   r^2: ";
                            parts[8] = Strings.Format(rSquared, "0.0000");
                            message = string.Concat(parts);
                            this.DebugWrite(1, message);
                            this.DebugWrite(1);
                            message = "find contiguous flat segments across data space in time order by Amp() index";
                            this.DebugWrite(1, message);
                        }
                    }
                    // segment is reused here as the sort key, which is each run's length. order
                    // carries the run number along so contig can be looked up after sorting.
                    segment = new int[checked(segmentCount + 1)];
                    order = new int[checked(segmentCount + 1)];
                    for (int t = 1; t <= segmentCount; t = checked(t + 1))
                    {
                        segment[t] = contig[t].length;
                        order[t] = t;
                        if (this.gotdebug)
                        {
                            parts = new string[10];
                            parts[0] = " nregs: ";
                            parts[1] = Conversions.ToString(t);
                            parts[2] = "   length: ";
                            parts[3] = Conversions.ToString(contig[t].length);
                            parts[4] = "   index in Amp(): ";
                            parts[5] = Conversions.ToString(contig[t].start);
                            parts[6] = "  range (min): ";
                            // RT divided by pts_per_min is shown as minutes in the log.
                            parts[7] = Strings.Format(this.RT[contig[t].start] / this.pts_per_min, "0.000");
                            parts[8] = " : ";
                            parts[9] = Strings.Format(this.RT[checked(contig[t].start + contig[t].length - 1)] / this.pts_per_min, "0.000");
                            message = string.Concat(parts);
                            this.DebugWrite(1, message);
                        }
                    }
                    // This sort is ascending by length and includes slot 0 (length 0, order 0).
                    // Slot 0 therefore stays first, and the longest run ends up at index
                    // segmentCount.
                    Array.Sort<int, int>(segment, order);
                    if (this.gotdebug)
                    {
                        message = "segments sorted by LENGTH";
                        this.DebugWrite(1, message);
                        // The loop covers the whole order array, slot 0 included. The test below
                        // skips slot 0, which the sort left pointing at the unused entry.
                        for (int n = 0; n < order.Length; n = checked(n + 1))
                        {
                            // t is a run number. Because the sort is ascending, this log lists
                            // runs from shortest to longest.
                            int t = order[n];
                            // order[0] still points to the unused slot 0 after the sort, so it is
                            // skipped.
                            if (t > 0)
                            {
                                parts = new string[10];
                                parts[0] = " nregs: ";
                                parts[1] = Conversions.ToString(t);
                                parts[2] = "   length: ";
                                parts[3] = Conversions.ToString(contig[t].length);
                                parts[4] = "   index in Amp(): ";
                                parts[5] = Conversions.ToString(contig[t].start);
                                parts[6] = "  range (min): ";
                                parts[7] = Strings.Format(this.RT[contig[t].start] / this.pts_per_min, "0.000");
                                parts[8] = " : ";
                                parts[9] = Strings.Format(this.RT[checked(contig[t].start + contig[t].length - 1)] / this.pts_per_min, "0.000");
                                message = string.Concat(parts);
                                this.DebugWrite(1, message);
                            }
                        }
                    }
                    // bl_region is created fresh only when no regions were entered before.
                    // Otherwise it is enlarged by 5, keeping regions from an earlier call.
                    if (bl_reg_index == 0)
                    {
                        // A fresh array gives slots 0 to 5, with slot 0 unused by the 1-based
                        // code.
                        this.bl_region = new MsMsIntQqQuantitation.Statistics[6];
                    }
                    else
                    {
                        // For example, with 3 regions already present the array becomes 9 slots
                        // long. Slots 1 to 3 keep their regions and slots 4 to 8 are free.
                        this.bl_region = (MsMsIntQqQuantitation.Statistics[])Utils.CopyArray(this.bl_region, new MsMsIntQqQuantitation.Statistics[checked(bl_reg_index + 5 + 1)]);
                    }
                    // For example, 8 runs set lregionCapacity to 10 and lregion to 11 slots, while
                    // 3 runs keep the capacity at 5.
                    int lregionCapacity = 5;
                    // Give lregion at least the run count plus two spare slots, so that most
                    // inputs never need the grow step inside the loop.
                    if (segmentCapacity > lregionCapacity)
                    {
                        lregionCapacity = checked(segmentCapacity + 2);
                    }
                    // lregion is created anew on every call that reaches this point. Unlike
                    // bl_region, it therefore keeps no entries from an earlier call.
                    this.lregion = new MsMsIntQqQuantitation.Statistics[checked(lregionCapacity + 1)];
                    if (this.gotdebug)
                    {
                        this.DebugWrite(1);
                        message = "trial baseline segments (8 pts, minimum or 1% maxCount) from flat portions of ENTIRE histogram";
                        this.DebugWrite(1, message);
                        this.DebugWrite(1);
                    }
                    // regionNo numbers the regions examined in lregion. Runs skipped by the length
                    // check below get no number.
                    int regionNo = 0;
                    // enteredCount is passed by ref to every SaveEntireBLSegment call. It is later
                    // rebuilt from bl_region counts before being logged.
                    int enteredCount = 0;
                    // Runs are visited from longest to shortest, so the longest flat stretch is
                    // judged and saved first. This matters for the stddev comparison against
                    // already saved regions.
                    for (int t = segmentCapacity; t >= 1; t = checked(t - 1))
                    {
                        // A run shorter than mCx01 should not reach here, because runs are only
                        // recorded from that length. The check still guards the fit against too
                        // few points.
                        if (contig[order[t]].length < this.mCx01)
                        {
                            if (this.gotdebug)
                            {
                                message = "SKIPPING contig region starting: " + Conversions.ToString(contig[order[t]].start) + "  TOO few points: " + Conversions.ToString(contig[order[t]].length);
                                this.DebugWrite(1, message);
                            }
                            continue;
                        }
                        // regionNo advances only for runs that pass the length check, so the
                        // lregion slots stay packed. order[t] names the contig run behind each
                        // slot.
                        regionNo = checked(regionNo + 1);
                        // lr_count always equals the number of regions examined so far. The final
                        // resize of lregion uses it.
                        this.lr_count = regionNo;
                        saved = false;
                        if (this.lr_count > lregionCapacity)
                        {
                            lregionCapacity = checked(lregionCapacity + 5);
                            this.lregion = (MsMsIntQqQuantitation.Statistics[])Utils.CopyArray(this.lregion, new MsMsIntQqQuantitation.Statistics[checked(lregionCapacity + 1)]);
                        }
                        // Min and max sentinels are set before StatMe so the extremes are found
                        // from the region's own points.
                        this.lregion[regionNo].maximum = -5E+30;
                        this.lregion[regionNo].minimum = 5E+30;
                        this.lregion[regionNo].count = contig[order[t]].length;
                        this.lregion[regionNo].segBegin = contig[order[t]].start;
                        // For example, segBegin 40 with count 4 gives segEnd 43. Every later trim
                        // moves segBegin, segEnd and count together, so count stays equal to
                        // segEnd - segBegin + 1.
                        this.lregion[regionNo].segEnd = checked(this.lregion[regionNo].segBegin + this.lregion[regionNo].count - 1);
                        // StatMe fills mean, stddev, pctsd, skew, curt, minimum, maximum and their
                        // locations for lregion[regionNo] over Amp[segBegin..segEnd].
                        this.StatMe(ref this.Amp, ref this.lregion, ref this.lregion[regionNo].segBegin, ref this.lregion[regionNo].segEnd, ref regionNo, ref this.lregion[regionNo].count);
                        if (this.gotdebug)
                        {
                            parts = new string[20];
                            parts[0] = "LREGION";
                            parts[1] = Conversions.ToString(regionNo);
                            parts[2] = " ";
                            parts[3] = Conversions.ToString(this.lregion[regionNo].segBegin);
                            parts[4] = " : ";
                            parts[5] = Conversions.ToString(this.lregion[regionNo].segEnd);
                            parts[6] = "  min: ";
                            parts[7] = Strings.Format(this.lregion[regionNo].minimum, "0");
                            parts[8] = "  max: ";
                            parts[9] = Strings.Format(this.lregion[regionNo].maximum, "0");
                            parts[10] = "  mean: ";
                            parts[11] = Strings.Format(this.lregion[regionNo].mean, "0.0");
                            parts[12] = "  sd: ";
                            parts[13] = Strings.Format(this.lregion[regionNo].stddev, "0.00");
                            parts[14] = "  %sd: ";
                            parts[15] = Strings.Format(this.lregion[regionNo].pctsd, "0.00");
                            parts[16] = " skew: ";
                            parts[17] = Strings.Format(this.lregion[regionNo].skew, "0.00");
                            parts[18] = " curt: ";
                            parts[19] = Strings.Format(this.lregion[regionNo].curt, "0.00");
                            message = string.Concat(parts);
                            this.DebugWrite(1, message);
                        }
                        // Only the non-constant path fits a line here. The constant path writes a
                        // fixed model instead, and both then go through the same acceptance tests
                        // below.
                        if (!b_QQQ_const_bl)
                        {
                            // ys[1..count] holds Amp[segBegin..segEnd] and xs holds the matching
                            // Amp indices. Slot 0 of both stays unused, following the 1-based
                            // convention.
                            xs = new double[checked(this.lregion[regionNo].count + 1)];
                            ys = new double[checked(this.lregion[regionNo].count + 1)];
                            Array.Copy(this.Amp, this.lregion[regionNo].segBegin, ys, 1, this.lregion[regionNo].count);
                            upper = checked(this.lregion[regionNo].count - 1);
                            for (int u = 0; u <= upper; u = checked(u + 1))
                            {
                                checked
                                {
                                    xs[u + 1] = this.lregion[regionNo].segBegin + u;
                                }
                            }
                            // fitCount is a separate copy of the region's count, and that copy is
                            // what goes to LSF by ref.
                            fitCount = this.lregion[regionNo].count;
                            // The x values are Amp indices, so the fitted intercept is the line's
                            // value at index 0, not at segBegin. The outlier loops evaluate the
                            // line at the same index-based x.
                            this.LSF(ref xs, ref ys, ref fitCount, ref intercept, ref slope, ref rSquared, ref fitStd);
                            // The fit is stored on the region itself, so the slope, intercept, r^2
                            // and fit error stay with its statistics in lregion.
                            this.lregion[regionNo].slope = slope;
                            this.lregion[regionNo].intercept = intercept;
                            this.lregion[regionNo].rr = rSquared;
                            this.lregion[regionNo].fitstd = fitStd;
                            if (this.gotdebug)
                            {
                                parts = new string[12];
                                parts[0] = "fit";
                                parts[1] = Conversions.ToString(regionNo);
                                parts[2] = " ";
                                parts[3] = Strings.Format(this.RT[this.lregion[regionNo].segBegin] / this.pts_per_min, "0.000");
                                parts[4] = " : ";
                                parts[5] = Strings.Format(this.RT[this.lregion[regionNo].segEnd] / this.pts_per_min, "0.000");
                                parts[6] = "  slope: ";
                                parts[7] = Strings.Format(this.lregion[regionNo].slope, "0.000000");
                                parts[8] = "  int: ";
                                parts[9] = Strings.Format(this.lregion[regionNo].intercept, "0.0000");
                                parts[10] = "  r^2: ";
                                parts[11] = Strings.Format(this.lregion[regionNo].rr, "0.0000");
                                message = string.Concat(parts);
                                this.DebugWrite(1, message);
                            }
                        }
                        else
                        {
                            // A constant baseline is modelled as a flat line at linear_start, with
                            // zero slope, zero r^2 and zero fit error.
                            this.lregion[regionNo].slope = 0.0;
                            this.lregion[regionNo].intercept = linear_start;
                            this.lregion[regionNo].rr = 0.0;
                            this.lregion[regionNo].fitstd = 0.0;
                            if (this.gotdebug)
                            {
                                parts = new string[12];
                                parts[0] = "ConstQQQbase";
                                parts[1] = Conversions.ToString(regionNo);
                                parts[2] = " ";
                                parts[3] = Strings.Format(this.RT[this.lregion[regionNo].segBegin] / this.pts_per_min, "0.000");
                                parts[4] = " : ";
                                parts[5] = Strings.Format(this.RT[this.lregion[regionNo].segEnd] / this.pts_per_min, "0.000");
                                parts[6] = "  slope: ";
                                parts[7] = Strings.Format(this.lregion[regionNo].slope, "0.000000");
                                parts[8] = "  int: ";
                                parts[9] = Strings.Format(this.lregion[regionNo].intercept, "0.0000");
                                parts[10] = "  r^2: ";
                                parts[11] = Strings.Format(this.lregion[regionNo].rr, "0.0000");
                                message = string.Concat(parts);
                                this.DebugWrite(1, message);
                            }
                        }
                        // Fast accept: the distribution looks close to normal (|skew| < 1, |curt|
                        // < 1) and the scatter is below 15% of the mean. A region like this is
                        // saved without any outlier counting.
                        if ((Math.Abs(this.lregion[regionNo].skew) < 1.0) && (Math.Abs(this.lregion[regionNo].curt) < 1.0) && (this.lregion[regionNo].pctsd < 15.0))
                        {
                            // The whole lregion array goes to SaveEntireBLSegment with regionNo
                            // selecting the entry. The continue skips every other test for this
                            // region.
                            this.SaveEntireBLSegment(ref this.lregion, ref regionNo, ref this.bl_region, ref bl_reg_index, ref enteredCount, ref this.bl_slope_max, ref this.bl_slope_min, ref this.GC_Baseline, ref this.bl_region_id, ref saved);
                            continue;
                        }
                        // Count the residuals from the fitted line in nested bands. A point beyond
                        // 3 sd also counts in the >2 and >1 tallies, so oneSd >= twoSd >= threeSd
                        // always holds.
                        oneSd = 0;
                        // The recount starts from zero for each region, so counts from the
                        // previous region never carry over.
                        twoSd = 0;
                        threeSd = 0;
                        // Point k sits at Amp index segBegin + k - 1, so k + offset gives the same
                        // x used in the fit.
                        offset = checked(this.lregion[regionNo].segBegin - 1);
                        // largestDeviation is raised only by residuals above 1 stddev, so it stays
                        // 0.0 when every point lies within 1 stddev of the line.
                        largestDeviation = 0.0;
                        upper = this.lregion[regionNo].count;
                        // ys[k] holds the amplitude at Amp index segBegin + k - 1, as it was
                        // filled for the fit above.
                        for (int k = 1; k <= upper; k = checked(k + 1))
                        {
                            // For example, with segBegin 40 the offset is 39, and k = 1 evaluates
                            // the line at x = 40, the same x at which ys[1] entered the fit.
                            predicted = intercept + (slope * checked(k + offset));
                            deviation = Math.Abs(ys[k] - predicted);
                            // The bands use the region's amplitude stddev from StatMe, not the fit
                            // residual stddev.
                            if (deviation > (3.0 * this.lregion[regionNo].stddev))
                            {
                                // For example, with stddev 2, a residual of 7 counts in all three
                                // tallies, a residual of 5 counts in the >2 and >1 tallies, and a
                                // residual of 3 counts only in the >1 tally.
                                if (deviation > largestDeviation)
                                {
                                    largestDeviation = deviation;
                                }
                                oneSd = checked(oneSd + 1);
                                twoSd = checked(twoSd + 1);
                                threeSd = checked(threeSd + 1);
                            }
                            else if (deviation > (2.0 * this.lregion[regionNo].stddev))
                            {
                                if (deviation > largestDeviation)
                                {
                                    largestDeviation = deviation;
                                }
                                twoSd = checked(twoSd + 1);
                                oneSd = checked(oneSd + 1);
                            }
                            else if (deviation > this.lregion[regionNo].stddev)
                            {
                                if (deviation > largestDeviation)
                                {
                                    largestDeviation = deviation;
                                }
                                oneSd = checked(oneSd + 1);
                            }
                        }
                        // The first >3 sd count is kept so that a trimmed retry is accepted only
                        // if it lowers it.
                        initialOutliers = threeSd;
                        // This log shows the observed band counts next to the counts expected for
                        // a normal distribution of the same size.
                        if (this.gotdebug)
                        {
                            parts = new string[22];
                            parts[0] = "fit";
                            parts[1] = Conversions.ToString(regionNo);
                            parts[2] = " ";
                            parts[3] = Strings.Format(this.RT[this.lregion[regionNo].segBegin] / this.pts_per_min, "0.000");
                            parts[4] = " : ";
                            parts[5] = Strings.Format(this.RT[this.lregion[regionNo].segEnd] / this.pts_per_min, "0.000");
                            parts[6] = "  largest_deviation: ";
                            parts[7] = Strings.Format(largestDeviation, "0.0000");
                            parts[8] = "  count: ";
                            parts[9] = Conversions.ToString(this.lregion[regionNo].count);
                            parts[10] = "   >1 sd:  ";
                            parts[11] = Conversions.ToString(oneSd);
                            parts[12] = "   >2 sd:  ";
                            parts[13] = Conversions.ToString(twoSd);
                            parts[14] = "   >3 sd:  ";
                            parts[15] = Conversions.ToString(threeSd);
                            // The CR LF pair puts the expected counts on a new log line below the
                            // observed ones.
                            parts[16] = "\r\nfor NORMAL distribution expect:      >1 sd:  ";
                            // The logged expectations are count/3, count/20 and count/400. For 400
                            // points that gives about 133, 20 and 1.
                            parts[17] = Conversions.ToString(checked((int)Math.Round(this.lregion[regionNo].count / 3.0)));
                            parts[18] = "   >2 sd:  ";
                            parts[19] = Conversions.ToString(checked((int)Math.Round(this.lregion[regionNo].count / 20.0)));
                            parts[20] = "   >3 sd:  ";
                            parts[21] = Conversions.ToString(checked((int)Math.Round(this.lregion[regionNo].count / 400.0)));
                            message = string.Concat(parts);
                            this.DebugWrite(1, message);
                        }
                        // Enter the outlier handling when the shape or scatter is off, or when the
                        // amplitude band is wider than 0.5% of maxAmp. Otherwise only the plain
                        // acceptance test in the else-if below applies.
                        if ((Math.Abs(this.lregion[regionNo].skew) > 1.0) | (Math.Abs(this.lregion[regionNo].curt) > 1.0) | (linear_range > (maxAmp / 200.0)) | (Math.Abs(this.lregion[regionNo].pctsd) > 15.0))
                        {
                            // Snapshot the moments before any trim. Each retry must beat these
                            // values to be accepted.
                            initialCurt = this.lregion[regionNo].curt;
                            initialSkew = this.lregion[regionNo].skew;
                            initialPctSd = this.lregion[regionNo].pctsd;
                            // Trimming is tried only when there are more >3 sd points than a small
                            // allowance. With 600 points the allowance is 1 + round(3) = 4, so at
                            // least 5 are needed.
                            if ((threeSd > 1) && (threeSd > checked(1 + (int)Math.Round(this.lregion[regionNo].count / 200.0))))
                            {
                                // Trimming is considered here. Both the high-side and low-side
                                // trim paths below end the region's pass with a continue.
                                if (this.gotdebug)
                                {
                                    parts = new string[8];
                                    parts[0] = "SUSPECT POINTS: ";
                                    parts[1] = Conversions.ToString(oneSd);
                                    parts[2] = " >1 StdDev   ";
                                    parts[3] = Conversions.ToString(twoSd);
                                    parts[4] = " >2 StdDev   ";
                                    parts[5] = Conversions.ToString(threeSd);
                                    parts[6] = " >3 StdDev  from total count: ";
                                    parts[7] = Conversions.ToString(this.lregion[regionNo].count);
                                    message = string.Concat(parts);
                                    this.DebugWrite(1, message);
                                }
                                // Trim only a moderate number of outliers, below 5 + count/30 (25
                                // for 600 points), and only while enough points remain above mCx01
                                // afterwards.
                                if (checked((threeSd < 5 + (int)Math.Round(this.lregion[regionNo].count / 30.0)) && (this.mCx01 + threeSd + 1 < this.lregion[regionNo].count) && (threeSd > 1 + (int)Math.Round(this.lregion[regionNo].count / 200.0))))
                                {
                                    // The maximum lies further from the mean than the minimum
                                    // does, so the outliers are high points and the high end is
                                    // trimmed.
                                    if ((this.lregion[regionNo].maximum - this.lregion[regionNo].mean) > (this.lregion[regionNo].mean - this.lregion[regionNo].minimum))
                                    {
                                        // Trim a tenth of the region, at least 4 points. For
                                        // example, 30 points trims 4 and 120 points trims 12.
                                        trimCount = this.lregion[regionNo].count / 10;
                                        // The division is integer division. For example, 45 points
                                        // give 4 and 120 points give 12.
                                        if (trimCount <= 4)
                                        {
                                            trimCount = 4;
                                        }
                                        // Trim the rear only if the peak value sits within
                                        // trimCount of the end and enough points stay. Otherwise
                                        // the front is tried in the same way.
                                        if (checked((this.lregion[regionNo].maxloc >= this.lregion[regionNo].segEnd - trimCount) && (this.lregion[regionNo].count > this.mCx01 + threeSd + trimCount)))
                                        {
                                            // For example, a region 40..159 with 120 points and
                                            // trimCount 12 becomes 40..147 with 108 points. The
                                            // min and max sentinels are reset so StatMe finds the
                                            // new extremes.
                                            this.lregion[regionNo].segEnd = checked(this.lregion[regionNo].segEnd - trimCount);
                                            this.lregion[regionNo].count = checked(this.lregion[regionNo].count - trimCount);
                                            this.lregion[regionNo].minimum = 5E+50;
                                            this.lregion[regionNo].maximum = -5E+50;
                                            if (this.gotdebug)
                                            {
                                                message = "trim " + Conversions.ToString(trimCount) + "  maximum pts from rear and retry";
                                                this.DebugWrite(1, message);
                                            }
                                        }
                                        else if (checked((this.lregion[regionNo].maxloc <= this.lregion[regionNo].segBegin + trimCount) && (this.lregion[regionNo].count > this.mCx01 + threeSd + trimCount)))
                                        {
                                            // The front trim moves segBegin up by trimCount and
                                            // keeps segEnd, so the same count rule holds. For
                                            // 40..159 and a trim of 12, the region becomes
                                            // 52..159.
                                            this.lregion[regionNo].segBegin = checked(this.lregion[regionNo].segBegin + trimCount);
                                            this.lregion[regionNo].count = checked(this.lregion[regionNo].count - trimCount);
                                            this.lregion[regionNo].minimum = 5E+50;
                                            this.lregion[regionNo].maximum = -5E+50;
                                            if (this.gotdebug)
                                            {
                                                message = "trim " + Conversions.ToString(trimCount) + "  maximum pts from start and retry";
                                                this.DebugWrite(1, message);
                                            }
                                        }
                                        // If neither trim branch applied, the span is unchanged
                                        // and the statistics and fit below are recomputed over the
                                        // same points.
                                        this.StatMe(ref this.Amp, ref this.lregion, ref this.lregion[regionNo].segBegin, ref this.lregion[regionNo].segEnd, ref regionNo, ref this.lregion[regionNo].count);
                                        if (this.gotdebug)
                                        {
                                            parts = new string[20];
                                            parts[0] = "LREGION";
                                            parts[1] = Conversions.ToString(regionNo);
                                            parts[2] = " ";
                                            parts[3] = Conversions.ToString(this.lregion[regionNo].segBegin);
                                            parts[4] = " : ";
                                            parts[5] = Conversions.ToString(this.lregion[regionNo].segEnd);
                                            parts[6] = "  min: ";
                                            parts[7] = Strings.Format(this.lregion[regionNo].minimum, "0");
                                            parts[8] = "  max: ";
                                            parts[9] = Strings.Format(this.lregion[regionNo].maximum, "0");
                                            parts[10] = "  mean: ";
                                            parts[11] = Strings.Format(this.lregion[regionNo].mean, "0.0");
                                            parts[12] = "  sd: ";
                                            parts[13] = Strings.Format(this.lregion[regionNo].stddev, "0.00");
                                            parts[14] = "  %sd: ";
                                            parts[15] = Strings.Format(this.lregion[regionNo].pctsd, "0.00");
                                            parts[16] = " skew: ";
                                            parts[17] = Strings.Format(this.lregion[regionNo].skew, "0.00");
                                            parts[18] = " curt: ";
                                            parts[19] = Strings.Format(this.lregion[regionNo].curt, "0.00");
                                            message = string.Concat(parts);
                                            this.DebugWrite(1, message);
                                        }
                                        // xs and ys are rebuilt for the trimmed span, because the
                                        // earlier buffers still cover the old span and the recount
                                        // indexes ys by position.
                                        xs = new double[checked(this.lregion[regionNo].count + 1)];
                                        ys = new double[checked(this.lregion[regionNo].count + 1)];
                                        Array.Copy(this.Amp, this.lregion[regionNo].segBegin, ys, 1, this.lregion[regionNo].count);
                                        upper = checked(this.lregion[regionNo].count - 1);
                                        for (int u = 0; u <= upper; u = checked(u + 1))
                                        {
                                            checked
                                            {
                                                xs[u + 1] = this.lregion[regionNo].segBegin + u;
                                            }
                                        }
                                        // The refit replaces intercept and slope, so the recount
                                        // that follows measures residuals from the trimmed
                                        // region's own line.
                                        fitCount = this.lregion[regionNo].count;
                                        this.LSF(ref xs, ref ys, ref fitCount, ref intercept, ref slope, ref rSquared, ref fitStd);
                                        this.lregion[regionNo].slope = slope;
                                        this.lregion[regionNo].intercept = intercept;
                                        this.lregion[regionNo].rr = rSquared;
                                        this.lregion[regionNo].fitstd = fitStd;
                                        if (this.gotdebug)
                                        {
                                            parts = new string[12];
                                            parts[0] = "fit";
                                            parts[1] = Conversions.ToString(regionNo);
                                            parts[2] = " ";
                                            parts[3] = Strings.Format(this.RT[this.lregion[regionNo].segBegin] / this.pts_per_min, "0.000");
                                            parts[4] = " : ";
                                            parts[5] = Strings.Format(this.RT[this.lregion[regionNo].segEnd] / this.pts_per_min, "0.000");
                                            parts[6] = "  slope: ";
                                            parts[7] = Strings.Format(this.lregion[regionNo].slope, "0.000000");
                                            parts[8] = "  int: ";
                                            parts[9] = Strings.Format(this.lregion[regionNo].intercept, "0.0000");
                                            parts[10] = "  r^2: ";
                                            parts[11] = Strings.Format(this.lregion[regionNo].rr, "0.0000");
                                            message = string.Concat(parts);
                                            this.DebugWrite(1, message);
                                        }
                                        // Recount the outlier bands against the refitted line and
                                        // the new stddev.
                                        oneSd = 0;
                                        twoSd = 0;
                                        threeSd = 0;
                                        offset = checked(this.lregion[regionNo].segBegin - 1);
                                        largestDeviation = 0.0;
                                        upper = this.lregion[regionNo].count;
                                        for (int k = 1; k <= upper; k = checked(k + 1))
                                        {
                                            predicted = intercept + (slope * checked(k + offset));
                                            deviation = Math.Abs(ys[k] - predicted);
                                            if (deviation > (3.0 * this.lregion[regionNo].stddev))
                                            {
                                                if (deviation > largestDeviation)
                                                {
                                                    largestDeviation = deviation;
                                                }
                                                oneSd = checked(oneSd + 1);
                                                twoSd = checked(twoSd + 1);
                                                threeSd = checked(threeSd + 1);
                                            }
                                            else if (deviation > (2.0 * this.lregion[regionNo].stddev))
                                            {
                                                if (deviation > largestDeviation)
                                                {
                                                    largestDeviation = deviation;
                                                }
                                                twoSd = checked(twoSd + 1);
                                                oneSd = checked(oneSd + 1);
                                            }
                                            else if (deviation > this.lregion[regionNo].stddev)
                                            {
                                                if (deviation > largestDeviation)
                                                {
                                                    largestDeviation = deviation;
                                                }
                                                oneSd = checked(oneSd + 1);
                                            }
                                        }
                                        if (this.gotdebug)
                                        {
                                            parts = new string[22];
                                            parts[0] = "fit";
                                            parts[1] = Conversions.ToString(regionNo);
                                            parts[2] = " ";
                                            parts[3] = Strings.Format(this.RT[this.lregion[regionNo].segBegin] / this.pts_per_min, "0.000");
                                            parts[4] = " : ";
                                            parts[5] = Strings.Format(this.RT[this.lregion[regionNo].segEnd] / this.pts_per_min, "0.000");
                                            parts[6] = "  largest_deviation: ";
                                            parts[7] = Strings.Format(largestDeviation, "0.0000");
                                            parts[8] = "  count: ";
                                            parts[9] = Conversions.ToString(this.lregion[regionNo].count);
                                            parts[10] = "   >1 sd:  ";
                                            parts[11] = Conversions.ToString(oneSd);
                                            parts[12] = "   >2 sd:  ";
                                            parts[13] = Conversions.ToString(twoSd);
                                            parts[14] = "   >3 sd:  ";
                                            parts[15] = Conversions.ToString(threeSd);
                                            parts[16] = "\r\nfor NORMAL distribution expect:      >1 sd:  ";
                                            parts[17] = Conversions.ToString(checked((int)Math.Round(this.lregion[regionNo].count / 3.0)));
                                            parts[18] = "   >2 sd:  ";
                                            parts[19] = Conversions.ToString(checked((int)Math.Round(this.lregion[regionNo].count / 20.0)));
                                            parts[20] = "   >3 sd:  ";
                                            parts[21] = Conversions.ToString(checked((int)Math.Round(this.lregion[regionNo].count / 400.0)));
                                            message = string.Concat(parts);
                                            this.DebugWrite(1, message);
                                        }
                                        // Accept the first trim only if every measure improved:
                                        // fewer >3 sd points than before and at most 3 +
                                        // count/100, lower %sd, and smaller skew and curt that
                                        // also stay under 2 and 3.5.
                                        if ((threeSd <= checked((int)Math.Round(3.0 + (this.lregion[regionNo].count / 100.0)))) && (threeSd < initialOutliers) && (this.lregion[regionNo].pctsd < initialPctSd) && (Math.Abs(this.lregion[regionNo].skew) < 2.0) && (Math.Abs(this.lregion[regionNo].skew) < Math.Abs(initialSkew)) && (Math.Abs(this.lregion[regionNo].curt) < 3.5) && (Math.Abs(this.lregion[regionNo].curt) < Math.Abs(initialCurt)))
                                        {
                                            // Saving happens only when every improvement test
                                            // passes. The continue skips the second trim and all
                                            // later tests.
                                            this.SaveEntireBLSegment(ref this.lregion, ref regionNo, ref this.bl_region, ref bl_reg_index, ref enteredCount, ref this.bl_slope_max, ref this.bl_slope_min, ref this.GC_Baseline, ref this.bl_region_id, ref saved);
                                            continue;
                                        }
                                        // Give up when a second trim would leave too few points
                                        // above mCx01 plus the outliers.
                                        if (checked(this.mCx01 + threeSd + 4) >= this.lregion[regionNo].count)
                                        {
                                            // For example, with mCx01 at 8 and 3 remaining
                                            // outliers, a region of 15 or fewer points is
                                            // abandoned here.
                                            message = "WHOOPS: trimming max but still have outliers, too few points remain so abandon this bl region";
                                            this.DebugWrite(1, message);
                                            continue;
                                        }
                                        // A second trim of high points makes sense only while the
                                        // high side is still the longer tail.
                                        if (!((this.lregion[regionNo].maximum - this.lregion[regionNo].mean) > (this.lregion[regionNo].mean - this.lregion[regionNo].minimum)))
                                        {
                                            // Once the low side has become the longer tail, a
                                            // second high-side trim is not tried and the region is
                                            // dropped.
                                            message = "WHOOPS: trimming max pts doesn't get outliers minimzed, abandon this bl region";
                                            this.DebugWrite(1, message);
                                            continue;
                                        }
                                        // trimCount is worked out again from the reduced count.
                                        trimCount = this.lregion[regionNo].count / 10;
                                        if (trimCount <= 4)
                                        {
                                            trimCount = 4;
                                        }
                                        // The second trim takes trimCount - 1 from the end that
                                        // holds the maximum and 1 from the other end. That removes
                                        // trimCount points in total, so count stays equal to
                                        // segEnd - segBegin + 1.
                                        if (checked((this.lregion[regionNo].maxloc >= this.lregion[regionNo].segEnd - trimCount) && (this.lregion[regionNo].count > this.mCx01 + threeSd + trimCount)))
                                        {
                                            // For example, with trimCount 10 the end moves in by
                                            // 9, the start moves in by 1, and count drops by 10.
                                            this.lregion[regionNo].segEnd = checked(this.lregion[regionNo].segEnd - (trimCount - 1));
                                            this.lregion[regionNo].count = checked(this.lregion[regionNo].count - trimCount);
                                            this.lregion[regionNo].segBegin = checked(this.lregion[regionNo].segBegin + 1);
                                            this.lregion[regionNo].minimum = 5E+50;
                                            this.lregion[regionNo].maximum = -5E+50;
                                            if (this.gotdebug)
                                            {
                                                message = "2nd try: trim " + Conversions.ToString(checked(trimCount - 1)) + "   maximum pts from rear + 1 from start";
                                                this.DebugWrite(1, message);
                                            }
                                        }
                                        else if (this.lregion[regionNo].maxloc <= checked(this.lregion[regionNo].segBegin + trimCount))
                                        {
                                            // This branch is reached only after the checks above,
                                            // which already require count to exceed mCx01 +
                                            // threeSd + 4. Its own test looks only at where the
                                            // maximum sits.
                                            this.lregion[regionNo].segBegin = checked(this.lregion[regionNo].segBegin + (trimCount - 1));
                                            this.lregion[regionNo].count = checked(this.lregion[regionNo].count - trimCount);
                                            this.lregion[regionNo].segEnd = checked(this.lregion[regionNo].segEnd - 1);
                                            this.lregion[regionNo].minimum = 5E+50;
                                            this.lregion[regionNo].maximum = -5E+50;
                                            if (this.gotdebug)
                                            {
                                                message = "2nd try: trim " + Conversions.ToString(checked(trimCount - 1)) + "   maximum pts from start + 1 from rear";
                                                this.DebugWrite(1, message);
                                            }
                                        }
                                        else
                                        {
                                            // The maximum lies in the interior, away from both
                                            // ends, and single-end trimming cannot remove it, so
                                            // the region is dropped.
                                            message = "WHOOPS: must split into 2 subregions to deal with outliers, aborting this region";
                                            this.DebugWrite(1, message);
                                            continue;
                                        }
                                        // StatMe runs again over the span after the second trim.
                                        // The refit and recount that follow give the figures for
                                        // the final acceptance test.
                                        this.StatMe(ref this.Amp, ref this.lregion, ref this.lregion[regionNo].segBegin, ref this.lregion[regionNo].segEnd, ref regionNo, ref this.lregion[regionNo].count);
                                        if (this.gotdebug)
                                        {
                                            parts = new string[20];
                                            parts[0] = "LREGION";
                                            parts[1] = Conversions.ToString(regionNo);
                                            parts[2] = " ";
                                            parts[3] = Conversions.ToString(this.lregion[regionNo].segBegin);
                                            parts[4] = " : ";
                                            parts[5] = Conversions.ToString(this.lregion[regionNo].segEnd);
                                            parts[6] = "  min: ";
                                            parts[7] = Strings.Format(this.lregion[regionNo].minimum, "0");
                                            parts[8] = "  max: ";
                                            parts[9] = Strings.Format(this.lregion[regionNo].maximum, "0");
                                            parts[10] = "  mean: ";
                                            parts[11] = Strings.Format(this.lregion[regionNo].mean, "0.0");
                                            parts[12] = "  sd: ";
                                            parts[13] = Strings.Format(this.lregion[regionNo].stddev, "0.00");
                                            parts[14] = "  %sd: ";
                                            parts[15] = Strings.Format(this.lregion[regionNo].pctsd, "0.00");
                                            parts[16] = " skew: ";
                                            parts[17] = Strings.Format(this.lregion[regionNo].skew, "0.00");
                                            parts[18] = " curt: ";
                                            parts[19] = Strings.Format(this.lregion[regionNo].curt, "0.00");
                                            message = string.Concat(parts);
                                            this.DebugWrite(1, message);
                                        }
                                        xs = new double[checked(this.lregion[regionNo].count + 1)];
                                        ys = new double[checked(this.lregion[regionNo].count + 1)];
                                        Array.Copy(this.Amp, this.lregion[regionNo].segBegin, ys, 1, this.lregion[regionNo].count);
                                        upper = checked(this.lregion[regionNo].count - 1);
                                        for (int u = 0; u <= upper; u = checked(u + 1))
                                        {
                                            checked
                                            {
                                                xs[u + 1] = this.lregion[regionNo].segBegin + u;
                                            }
                                        }
                                        fitCount = this.lregion[regionNo].count;
                                        this.LSF(ref xs, ref ys, ref fitCount, ref intercept, ref slope, ref rSquared, ref fitStd);
                                        this.lregion[regionNo].slope = slope;
                                        this.lregion[regionNo].intercept = intercept;
                                        this.lregion[regionNo].rr = rSquared;
                                        this.lregion[regionNo].fitstd = fitStd;
                                        if (this.gotdebug)
                                        {
                                            parts = new string[12];
                                            parts[0] = "fit";
                                            parts[1] = Conversions.ToString(regionNo);
                                            parts[2] = " ";
                                            parts[3] = Strings.Format(this.RT[this.lregion[regionNo].segBegin] / this.pts_per_min, "0.000");
                                            parts[4] = " : ";
                                            parts[5] = Strings.Format(this.RT[this.lregion[regionNo].segEnd] / this.pts_per_min, "0.000");
                                            parts[6] = "  slope: ";
                                            parts[7] = Strings.Format(this.lregion[regionNo].slope, "0.000000");
                                            parts[8] = "  int: ";
                                            parts[9] = Strings.Format(this.lregion[regionNo].intercept, "0.0000");
                                            parts[10] = "  r^2: ";
                                            parts[11] = Strings.Format(this.lregion[regionNo].rr, "0.0000");
                                            message = string.Concat(parts);
                                            this.DebugWrite(1, message);
                                        }
                                        oneSd = 0;
                                        twoSd = 0;
                                        threeSd = 0;
                                        offset = checked(this.lregion[regionNo].segBegin - 1);
                                        largestDeviation = 0.0;
                                        upper = this.lregion[regionNo].count;
                                        for (int k = 1; k <= upper; k = checked(k + 1))
                                        {
                                            predicted = intercept + (slope * checked(k + offset));
                                            deviation = Math.Abs(ys[k] - predicted);
                                            if (deviation > (3.0 * this.lregion[regionNo].stddev))
                                            {
                                                if (deviation > largestDeviation)
                                                {
                                                    largestDeviation = deviation;
                                                }
                                                oneSd = checked(oneSd + 1);
                                                twoSd = checked(twoSd + 1);
                                                threeSd = checked(threeSd + 1);
                                            }
                                            else if (deviation > (2.0 * this.lregion[regionNo].stddev))
                                            {
                                                if (deviation > largestDeviation)
                                                {
                                                    largestDeviation = deviation;
                                                }
                                                twoSd = checked(twoSd + 1);
                                                oneSd = checked(oneSd + 1);
                                            }
                                            else if (deviation > this.lregion[regionNo].stddev)
                                            {
                                                if (deviation > largestDeviation)
                                                {
                                                    largestDeviation = deviation;
                                                }
                                                oneSd = checked(oneSd + 1);
                                            }
                                        }
                                        if (this.gotdebug)
                                        {
                                            parts = new string[22];
                                            parts[0] = "fit";
                                            parts[1] = Conversions.ToString(regionNo);
                                            parts[2] = " ";
                                            parts[3] = Strings.Format(this.RT[this.lregion[regionNo].segBegin] / this.pts_per_min, "0.000");
                                            parts[4] = " : ";
                                            parts[5] = Strings.Format(this.RT[this.lregion[regionNo].segEnd] / this.pts_per_min, "0.000");
                                            parts[6] = "  largest_deviation: ";
                                            parts[7] = Strings.Format(largestDeviation, "0.0000");
                                            parts[8] = "  count: ";
                                            parts[9] = Conversions.ToString(this.lregion[regionNo].count);
                                            parts[10] = "   >1 sd:  ";
                                            parts[11] = Conversions.ToString(oneSd);
                                            parts[12] = "   >2 sd:  ";
                                            parts[13] = Conversions.ToString(twoSd);
                                            parts[14] = "   >3 sd:  ";
                                            parts[15] = Conversions.ToString(threeSd);
                                            parts[16] = "\r\nfor NORMAL distribution expect:      >1 sd:  ";
                                            parts[17] = Conversions.ToString(checked((int)Math.Round(this.lregion[regionNo].count / 3.0)));
                                            parts[18] = "   >2 sd:  ";
                                            parts[19] = Conversions.ToString(checked((int)Math.Round(this.lregion[regionNo].count / 20.0)));
                                            parts[20] = "   >3 sd:  ";
                                            parts[21] = Conversions.ToString(checked((int)Math.Round(this.lregion[regionNo].count / 400.0)));
                                            message = string.Concat(parts);
                                            this.DebugWrite(1, message);
                                        }
                                        // The second retry uses the same tests as the first, but
                                        // with a looser curtosis limit of 5.
                                        bool improved = (threeSd <= checked((int)Math.Round(3.0 + (this.lregion[regionNo].count / 100.0)))) && (threeSd < initialOutliers) && (this.lregion[regionNo].pctsd < initialPctSd) && (Math.Abs(this.lregion[regionNo].skew) < 2.0) && (Math.Abs(this.lregion[regionNo].skew) < Math.Abs(initialSkew)) && (Math.Abs(this.lregion[regionNo].curt) < 5.0) && (Math.Abs(this.lregion[regionNo].curt) < Math.Abs(initialCurt));
                                        // A long (more than 300 points), low-noise (stddev below
                                        // 10), moderately skewed region is also accepted when
                                        // hist_offset exceeds 100, even if it did not improve.
                                        bool largeQuietRegion = (hist_offset > 100) && (this.lregion[regionNo].stddev < 10.0) && (Math.Abs(this.lregion[regionNo].skew) < 2.0) && (this.lregion[regionNo].count > 300);
                                        // Either the trims reduced every measure enough, or the
                                        // region is long, quiet and only moderately skewed. In
                                        // both cases it is saved and the loop moves on.
                                        if (improved || largeQuietRegion)
                                        {
                                            this.SaveEntireBLSegment(ref this.lregion, ref regionNo, ref this.bl_region, ref bl_reg_index, ref enteredCount, ref this.bl_slope_max, ref this.bl_slope_min, ref this.GC_Baseline, ref this.bl_region_id, ref saved);
                                            continue;
                                        }
                                        // Two trims have now been tried without passing either
                                        // test, so the region is dropped without saving.
                                        message = "WHOOPS: 2nd try trimming still has too many outliers, abandon this bl region";
                                        this.DebugWrite(1, message);
                                        continue;
                                    }
                                    // Low-side outliers: only a minimum sitting exactly at an end
                                    // of the region is trimmed, and then by 2 points. A minimum
                                    // inside the region cannot be handled this way.
                                    if (this.lregion[regionNo].minloc == this.lregion[regionNo].segEnd)
                                    {
                                        // This path is taken when the maximum lies no further from
                                        // the mean than the minimum does. For example, a region
                                        // 40..159 with its minimum at 159 becomes 40..157 with 118
                                        // points.
                                        this.lregion[regionNo].segEnd = checked(this.lregion[regionNo].segEnd - 2);
                                        this.lregion[regionNo].count = checked(this.lregion[regionNo].count - 2);
                                        this.lregion[regionNo].minimum = 5E+50;
                                        this.lregion[regionNo].maximum = -5E+50;
                                        if (this.gotdebug)
                                        {
                                            message = "trim2 minimum pts from rear and retry";
                                            this.DebugWrite(1, message);
                                        }
                                    }
                                    else if (this.lregion[regionNo].minloc == this.lregion[regionNo].segBegin)
                                    {
                                        // For example, a region 40..159 with its minimum at 40
                                        // becomes 42..159 with 118 points.
                                        this.lregion[regionNo].segBegin = checked(this.lregion[regionNo].segBegin + 2);
                                        this.lregion[regionNo].count = checked(this.lregion[regionNo].count - 2);
                                        this.lregion[regionNo].minimum = 5E+50;
                                        this.lregion[regionNo].maximum = -5E+50;
                                        if (this.gotdebug)
                                        {
                                            message = "trim2 minimum pts from start and retry";
                                            this.DebugWrite(1, message);
                                        }
                                    }
                                    else
                                    {
                                        // The minimum lies inside the region, so neither 2-point
                                        // end trim applies and the region is dropped.
                                        message = "WHOOPS: must split into 2 subregions to deal with outliers, aborting this region";
                                        this.DebugWrite(1, message);
                                        continue;
                                    }
                                    // Statistics, fit and band counts are recomputed over the
                                    // 2-point-trimmed span before the acceptance test below.
                                    this.StatMe(ref this.Amp, ref this.lregion, ref this.lregion[regionNo].segBegin, ref this.lregion[regionNo].segEnd, ref regionNo, ref this.lregion[regionNo].count);
                                    if (this.gotdebug)
                                    {
                                        parts = new string[20];
                                        parts[0] = "LREGION";
                                        parts[1] = Conversions.ToString(regionNo);
                                        parts[2] = " ";
                                        parts[3] = Conversions.ToString(this.lregion[regionNo].segBegin);
                                        parts[4] = " : ";
                                        parts[5] = Conversions.ToString(this.lregion[regionNo].segEnd);
                                        parts[6] = "  min: ";
                                        parts[7] = Strings.Format(this.lregion[regionNo].minimum, "0");
                                        parts[8] = "  max: ";
                                        parts[9] = Strings.Format(this.lregion[regionNo].maximum, "0");
                                        parts[10] = "  mean: ";
                                        parts[11] = Strings.Format(this.lregion[regionNo].mean, "0.0");
                                        parts[12] = "  sd: ";
                                        parts[13] = Strings.Format(this.lregion[regionNo].stddev, "0.00");
                                        parts[14] = "  %sd: ";
                                        parts[15] = Strings.Format(this.lregion[regionNo].pctsd, "0.00");
                                        parts[16] = " skew: ";
                                        parts[17] = Strings.Format(this.lregion[regionNo].skew, "0.00");
                                        parts[18] = " curt: ";
                                        parts[19] = Strings.Format(this.lregion[regionNo].curt, "0.00");
                                        message = string.Concat(parts);
                                        this.DebugWrite(1, message);
                                    }
                                    xs = new double[checked(this.lregion[regionNo].count + 1)];
                                    ys = new double[checked(this.lregion[regionNo].count + 1)];
                                    Array.Copy(this.Amp, this.lregion[regionNo].segBegin, ys, 1, this.lregion[regionNo].count);
                                    upper = checked(this.lregion[regionNo].count - 1);
                                    for (int u = 0; u <= upper; u = checked(u + 1))
                                    {
                                        checked
                                        {
                                            xs[u + 1] = this.lregion[regionNo].segBegin + u;
                                        }
                                    }
                                    fitCount = this.lregion[regionNo].count;
                                    this.LSF(ref xs, ref ys, ref fitCount, ref intercept, ref slope, ref rSquared, ref fitStd);
                                    this.lregion[regionNo].slope = slope;
                                    this.lregion[regionNo].intercept = intercept;
                                    this.lregion[regionNo].rr = rSquared;
                                    this.lregion[regionNo].fitstd = fitStd;
                                    if (this.gotdebug)
                                    {
                                        parts = new string[12];
                                        parts[0] = "fit";
                                        parts[1] = Conversions.ToString(regionNo);
                                        parts[2] = " ";
                                        parts[3] = Strings.Format(this.RT[this.lregion[regionNo].segBegin] / this.pts_per_min, "0.000");
                                        parts[4] = " : ";
                                        parts[5] = Strings.Format(this.RT[this.lregion[regionNo].segEnd] / this.pts_per_min, "0.000");
                                        parts[6] = "  slope: ";
                                        parts[7] = Strings.Format(this.lregion[regionNo].slope, "0.000000");
                                        parts[8] = "  int: ";
                                        parts[9] = Strings.Format(this.lregion[regionNo].intercept, "0.0000");
                                        parts[10] = "  r^2: ";
                                        parts[11] = Strings.Format(this.lregion[regionNo].rr, "0.0000");
                                        message = string.Concat(parts);
                                        this.DebugWrite(1, message);
                                    }
                                    oneSd = 0;
                                    twoSd = 0;
                                    threeSd = 0;
                                    offset = checked(this.lregion[regionNo].segBegin - 1);
                                    largestDeviation = 0.0;
                                    upper = this.lregion[regionNo].count;
                                    for (int k = 1; k <= upper; k = checked(k + 1))
                                    {
                                        predicted = intercept + (slope * checked(k + offset));
                                        deviation = Math.Abs(ys[k] - predicted);
                                        if (deviation > (3.0 * this.lregion[regionNo].stddev))
                                        {
                                            if (deviation > largestDeviation)
                                            {
                                                largestDeviation = deviation;
                                            }
                                            oneSd = checked(oneSd + 1);
                                            twoSd = checked(twoSd + 1);
                                            threeSd = checked(threeSd + 1);
                                        }
                                        else if (deviation > (2.0 * this.lregion[regionNo].stddev))
                                        {
                                            if (deviation > largestDeviation)
                                            {
                                                largestDeviation = deviation;
                                            }
                                            twoSd = checked(twoSd + 1);
                                            oneSd = checked(oneSd + 1);
                                        }
                                        else if (deviation > this.lregion[regionNo].stddev)
                                        {
                                            if (deviation > largestDeviation)
                                            {
                                                largestDeviation = deviation;
                                            }
                                            oneSd = checked(oneSd + 1);
                                        }
                                    }
                                    if (this.gotdebug)
                                    {
                                        parts = new string[22];
                                        parts[0] = "fit";
                                        parts[1] = Conversions.ToString(regionNo);
                                        parts[2] = " ";
                                        parts[3] = Strings.Format(this.RT[this.lregion[regionNo].segBegin] / this.pts_per_min, "0.000");
                                        parts[4] = " : ";
                                        parts[5] = Strings.Format(this.RT[this.lregion[regionNo].segEnd] / this.pts_per_min, "0.000");
                                        parts[6] = "  largest_deviation: ";
                                        parts[7] = Strings.Format(largestDeviation, "0.0000");
                                        parts[8] = "  count: ";
                                        parts[9] = Conversions.ToString(this.lregion[regionNo].count);
                                        parts[10] = "   >1 sd:  ";
                                        parts[11] = Conversions.ToString(oneSd);
                                        parts[12] = "   >2 sd:  ";
                                        parts[13] = Conversions.ToString(twoSd);
                                        parts[14] = "   >3 sd:  ";
                                        parts[15] = Conversions.ToString(threeSd);
                                        parts[16] = "\r\nfor NORMAL distribution expect:      >1 sd:  ";
                                        parts[17] = Conversions.ToString(checked((int)Math.Round(this.lregion[regionNo].count / 3.0)));
                                        parts[18] = "   >2 sd:  ";
                                        parts[19] = Conversions.ToString(checked((int)Math.Round(this.lregion[regionNo].count / 20.0)));
                                        parts[20] = "   >3 sd:  ";
                                        parts[21] = Conversions.ToString(checked((int)Math.Round(this.lregion[regionNo].count / 400.0)));
                                        message = string.Concat(parts);
                                        this.DebugWrite(1, message);
                                    }
                                    // After the 2-point trim, accept when >3 sd points are fewer
                                    // than 2 or at most count/200, and |skew| and |curt| are under
                                    // 1.5.
                                    if (((threeSd < 2) | (threeSd <= checked((int)Math.Round(this.lregion[regionNo].count / 200.0)))) && (Math.Abs(this.lregion[regionNo].skew) < 1.5) && (Math.Abs(this.lregion[regionNo].curt) < 1.5))
                                    {
                                        // For example, 600 points pass with up to 3 residuals
                                        // beyond 3 stddevs, provided both |skew| and |curt| are
                                        // below 1.5.
                                        this.SaveEntireBLSegment(ref this.lregion, ref regionNo, ref this.bl_region, ref bl_reg_index, ref enteredCount, ref this.bl_slope_max, ref this.bl_slope_min, ref this.GC_Baseline, ref this.bl_region_id, ref saved);
                                        continue;
                                    }
                                    // An abandoned region keeps its lregion slot with the trimmed
                                    // statistics. Only saves add entries to bl_region.
                                    message = "WHOOPS: trimming 2 max pts doesn't get outliers below 2, abandon this bl region";
                                    this.DebugWrite(1, message);
                                    continue;
                                }
                                // Too few >3 sd points to trim. Accept if the tails are within
                                // limits: >3 sd at most count/200 and >2 sd at most count/15. For
                                // 600 points that is 3 and 40.
                                if (checked((threeSd <= (int)Math.Round(this.lregion[regionNo].count / 200.0)) && (twoSd <= (int)Math.Round(this.lregion[regionNo].count / 15.0))))
                                {
                                    // This test is reached when the trim preconditions above fail,
                                    // for instance 25 or more >3 sd points in a 600-point region,
                                    // or too few points left after a trim.
                                    this.SaveEntireBLSegment(ref this.lregion, ref regionNo, ref this.bl_region, ref bl_reg_index, ref enteredCount, ref this.bl_slope_max, ref this.bl_slope_min, ref this.GC_Baseline, ref this.bl_region_id, ref saved);
                                    continue;
                                }
                                // The region had too many points in the outer bands to keep
                                // untrimmed, so it is dropped.
                                message = "WHOOPS: too many outliers or region too small, abandon this bl region";
                                this.DebugWrite(1, message);
                                continue;
                            }
                            // Few outliers. The region must also span at least pts_per_min/20
                            // points, for example 30 points at 600 points per minute.
                            if (checked(((threeSd < 2) | (threeSd <= 1 + (int)Math.Round(this.lregion[regionNo].count / 200.0))) && (this.lregion[regionNo].count >= (int)Math.Round(this.pts_per_min / 20.0))))
                            {
                                // No >3 sd points and near-normal curtosis: accept as it is.
                                if ((threeSd == 0) && (Math.Abs(this.lregion[regionNo].curt) <= 1.25))
                                {
                                    // No continue follows this save. The saved test after this
                                    // branch ends the region's pass. If the count or outlier test
                                    // above fails, nothing is saved here and the region goes on to
                                    // the last fallback.
                                    this.SaveEntireBLSegment(ref this.lregion, ref regionNo, ref this.bl_region, ref bl_reg_index, ref enteredCount, ref this.bl_slope_max, ref this.bl_slope_min, ref this.GC_Baseline, ref this.bl_region_id, ref saved);
                                }
                                else if ((threeSd > 0) | (Math.Abs(this.lregion[regionNo].curt) > 1.25))
                                {
                                    // The else-if above covers every case the zero-outlier test
                                    // rejects. closeEnough records whether a saved region's stddev
                                    // was close enough to accept this one.
                                    bool closeEnough = false;
                                    // A noisier region is still accepted if its stddev is within
                                    // 1.2 times that of any region already saved. Longer regions
                                    // are handled first, so they set this reference.
                                    if ((regionNo > 1) && (bl_reg_index > 0))
                                    {
                                        // Only regions already in bl_region are compared, whether
                                        // saved during this call or an earlier one. regionNo > 1
                                        // keeps the first examined region out of this test.
                                        upper = bl_reg_index;
                                        for (int u = 1; u <= upper; u = checked(u + 1))
                                        {
                                            // For example, a saved region with stddev 5 gives a
                                            // threshold of 6, so this region is accepted with
                                            // stddev 5.8 but not with 6.2.
                                            if ((1.2 * this.bl_region[u].stddev) >= this.lregion[regionNo].stddev)
                                            {
                                                if (this.gotdebug)
                                                {
                                                    parts = new string[5];
                                                    parts[0] = "accept lregion[ ";
                                                    parts[1] = Conversions.ToString(regionNo);
                                                    parts[2] = " ] 'cause close enuf to stddev of bl_region[ ";
                                                    parts[3] = Conversions.ToString(u);
                                                    parts[4] = " ]";
                                                    message = string.Concat(parts);
                                                    this.DebugWrite(1, message);
                                                }
                                                this.SaveEntireBLSegment(ref this.lregion, ref regionNo, ref this.bl_region, ref bl_reg_index, ref enteredCount, ref this.bl_slope_max, ref this.bl_slope_min, ref this.GC_Baseline, ref this.bl_region_id, ref saved);
                                                closeEnough = true;
                                                // The loop stops at the first saved region that
                                                // qualifies, so this region is saved at most once
                                                // here.
                                                break;
                                            }
                                        }
                                    }
                                    // When no saved region was close enough, the tail-balance
                                    // tests below decide instead.
                                    if (closeEnough)
                                    {
                                        continue;
                                    }
                                    // Skewed high: the distance from max to mean exceeds 1.2 times
                                    // the distance from mean to min. For example, 12 against 8
                                    // gives 1.5. The positive check on the denominator keeps the
                                    // ratio finite.
                                    if (((this.lregion[regionNo].maximum - this.lregion[regionNo].mean) > (this.lregion[regionNo].mean - this.lregion[regionNo].minimum)) && ((this.lregion[regionNo].mean - this.lregion[regionNo].minimum) > 0.0) && (((this.lregion[regionNo].maximum - this.lregion[regionNo].mean) / (this.lregion[regionNo].mean - this.lregion[regionNo].minimum)) > 1.2))
                                    {
                                        // High points are trimmed from the rear only when the fit
                                        // rises (slope above 0.5) and the maximum sits at or near
                                        // the end. A falling fit trims the front in the same way.
                                        if ((this.lregion[regionNo].maxloc == this.lregion[regionNo].segEnd) && (this.lregion[regionNo].slope > 0.5))
                                        {
                                            // For example, a rising region 40..159 with its
                                            // maximum at 159 becomes 40..157 with 118 points.
                                            this.lregion[regionNo].segEnd = checked(this.lregion[regionNo].segEnd - 2);
                                            this.lregion[regionNo].count = checked(this.lregion[regionNo].count - 2);
                                            this.lregion[regionNo].minimum = 5E+50;
                                            this.lregion[regionNo].maximum = -5E+50;
                                            if (this.gotdebug)
                                            {
                                                message = "trim2 maximum pts from rear and retry";
                                                this.DebugWrite(1, message);
                                            }
                                        }
                                        else if (checked((this.lregion[regionNo].maxloc >= this.lregion[regionNo].segEnd - 4) && (this.lregion[regionNo].count > this.mCx01 + threeSd + 4)) && (this.lregion[regionNo].slope > 0.5))
                                        {
                                            // The 4-point rear trim applies when the maximum lies
                                            // in the last five positions, the fit rises, and more
                                            // than mCx01 + threeSd + 4 points remain.
                                            this.lregion[regionNo].segEnd = checked(this.lregion[regionNo].segEnd - 4);
                                            this.lregion[regionNo].count = checked(this.lregion[regionNo].count - 4);
                                            this.lregion[regionNo].minimum = 5E+50;
                                            this.lregion[regionNo].maximum = -5E+50;
                                            if (this.gotdebug)
                                            {
                                                message = "trim4 maximum pts from rear and retry";
                                                this.DebugWrite(1, message);
                                            }
                                        }
                                        else if ((this.lregion[regionNo].maxloc == this.lregion[regionNo].segBegin) && (this.lregion[regionNo].slope < -0.5))
                                        {
                                            // For a falling fit with the maximum at the first
                                            // point, two points are cut from the start. For
                                            // example, 40..159 becomes 42..159.
                                            this.lregion[regionNo].segBegin = checked(this.lregion[regionNo].segBegin + 2);
                                            this.lregion[regionNo].count = checked(this.lregion[regionNo].count - 2);
                                            this.lregion[regionNo].minimum = 5E+50;
                                            this.lregion[regionNo].maximum = -5E+50;
                                            if (this.gotdebug)
                                            {
                                                message = "trim2 maximum pts from start and retry";
                                                this.DebugWrite(1, message);
                                            }
                                        }
                                        else if (checked((this.lregion[regionNo].maxloc <= this.lregion[regionNo].segBegin + 4) && (this.lregion[regionNo].count > this.mCx01 + threeSd + 4)) && (this.lregion[regionNo].slope < -0.5))
                                        {
                                            // The 4-point front trim mirrors the rear case. For
                                            // example, a falling region 40..159 with its maximum
                                            // at 42 becomes 44..159.
                                            this.lregion[regionNo].segBegin = checked(this.lregion[regionNo].segBegin + 4);
                                            this.lregion[regionNo].count = checked(this.lregion[regionNo].count - 4);
                                            this.lregion[regionNo].minimum = 5E+50;
                                            this.lregion[regionNo].maximum = -5E+50;
                                            if (this.gotdebug)
                                            {
                                                message = "trim4 maximum pts from start and retry";
                                                this.DebugWrite(1, message);
                                            }
                                        }
                                        else
                                        {
                                            if (this.gotdebug)
                                            {
                                                message = "take region anyway despite trim failure";
                                                this.DebugWrite(1, message);
                                            }
                                            // The region is saved as it stands, untrimmed, when
                                            // its slope or the position of its maximum fits none
                                            // of the trim cases.
                                            this.SaveEntireBLSegment(ref this.lregion, ref regionNo, ref this.bl_region, ref bl_reg_index, ref enteredCount, ref this.bl_slope_max, ref this.bl_slope_min, ref this.GC_Baseline, ref this.bl_region_id, ref saved);
                                            continue;
                                        }
                                        // StatMe recomputes the moments over the trimmed span, and
                                        // the test below compares them with the values snapshotted
                                        // before any trim.
                                        this.StatMe(ref this.Amp, ref this.lregion, ref this.lregion[regionNo].segBegin, ref this.lregion[regionNo].segEnd, ref regionNo, ref this.lregion[regionNo].count);
                                        if (this.gotdebug)
                                        {
                                            parts = new string[20];
                                            parts[0] = "LREGION";
                                            parts[1] = Conversions.ToString(regionNo);
                                            parts[2] = " ";
                                            parts[3] = Conversions.ToString(this.lregion[regionNo].segBegin);
                                            parts[4] = " : ";
                                            parts[5] = Conversions.ToString(this.lregion[regionNo].segEnd);
                                            parts[6] = "  min: ";
                                            parts[7] = Strings.Format(this.lregion[regionNo].minimum, "0");
                                            parts[8] = "  max: ";
                                            parts[9] = Strings.Format(this.lregion[regionNo].maximum, "0");
                                            parts[10] = "  mean: ";
                                            parts[11] = Strings.Format(this.lregion[regionNo].mean, "0.0");
                                            parts[12] = "  sd: ";
                                            parts[13] = Strings.Format(this.lregion[regionNo].stddev, "0.00");
                                            parts[14] = "  %sd: ";
                                            parts[15] = Strings.Format(this.lregion[regionNo].pctsd, "0.00");
                                            parts[16] = " skew: ";
                                            parts[17] = Strings.Format(this.lregion[regionNo].skew, "0.00");
                                            parts[18] = " curt: ";
                                            parts[19] = Strings.Format(this.lregion[regionNo].curt, "0.00");
                                            message = string.Concat(parts);
                                            this.DebugWrite(1, message);
                                        }
                                        xs = new double[checked(this.lregion[regionNo].count + 1)];
                                        ys = new double[checked(this.lregion[regionNo].count + 1)];
                                        Array.Copy(this.Amp, this.lregion[regionNo].segBegin, ys, 1, this.lregion[regionNo].count);
                                        upper = checked(this.lregion[regionNo].count - 1);
                                        for (int u = 0; u <= upper; u = checked(u + 1))
                                        {
                                            checked
                                            {
                                                xs[u + 1] = this.lregion[regionNo].segBegin + u;
                                            }
                                        }
                                        fitCount = this.lregion[regionNo].count;
                                        this.LSF(ref xs, ref ys, ref fitCount, ref intercept, ref slope, ref rSquared, ref fitStd);
                                        this.lregion[regionNo].slope = slope;
                                        this.lregion[regionNo].intercept = intercept;
                                        this.lregion[regionNo].rr = rSquared;
                                        this.lregion[regionNo].fitstd = fitStd;
                                        if (this.gotdebug)
                                        {
                                            parts = new string[12];
                                            parts[0] = "fit";
                                            parts[1] = Conversions.ToString(regionNo);
                                            parts[2] = " ";
                                            parts[3] = Strings.Format(this.RT[this.lregion[regionNo].segBegin] / this.pts_per_min, "0.000");
                                            parts[4] = " : ";
                                            parts[5] = Strings.Format(this.RT[this.lregion[regionNo].segEnd] / this.pts_per_min, "0.000");
                                            parts[6] = "  slope: ";
                                            parts[7] = Strings.Format(this.lregion[regionNo].slope, "0.000000");
                                            parts[8] = "  int: ";
                                            parts[9] = Strings.Format(this.lregion[regionNo].intercept, "0.0000");
                                            parts[10] = "  r^2: ";
                                            parts[11] = Strings.Format(this.lregion[regionNo].rr, "0.0000");
                                            message = string.Concat(parts);
                                            this.DebugWrite(1, message);
                                        }
                                        // After the trim, accept if curtosis is under 1.5 and %sd
                                        // has not grown beyond 1.5 times the first value.
                                        // Otherwise the region is dropped.
                                        if ((Math.Abs(this.lregion[regionNo].curt) < 1.5) && (this.lregion[regionNo].pctsd < (1.5 * initialPctSd)))
                                        {
                                            // For example, a region that began with %sd 10 must
                                            // end below 15, with |curt| under 1.5, to be saved
                                            // here.
                                            if (this.gotdebug)
                                            {
                                                message = "trim succeeds";
                                                this.DebugWrite(1, message);
                                            }
                                            this.SaveEntireBLSegment(ref this.lregion, ref regionNo, ref this.bl_region, ref bl_reg_index, ref enteredCount, ref this.bl_slope_max, ref this.bl_slope_min, ref this.GC_Baseline, ref this.bl_region_id, ref saved);
                                        }
                                        // A region that fails this test is dropped. Its lregion
                                        // slot keeps the trimmed statistics and fit.
                                        continue;
                                    }
                                    // Tails are roughly balanced (ratio at most 1.2), so the
                                    // region is accepted. If mean equals minimum, it is dropped.
                                    if (((this.lregion[regionNo].mean - this.lregion[regionNo].minimum) > 0.0) && (((this.lregion[regionNo].maximum - this.lregion[regionNo].mean) / (this.lregion[regionNo].mean - this.lregion[regionNo].minimum)) <= 1.2))
                                    {
                                        // For example, a max - mean of 9 against a mean - min of 8
                                        // gives 1.125, so the region is saved.
                                        this.SaveEntireBLSegment(ref this.lregion, ref regionNo, ref this.bl_region, ref bl_reg_index, ref enteredCount, ref this.bl_slope_max, ref this.bl_slope_min, ref this.GC_Baseline, ref this.bl_region_id, ref saved);
                                    }
                                    // When the tails are unbalanced but no trim case was tried, or
                                    // mean equals minimum, the region ends here without a save.
                                    continue;
                                }
                            }
                        }
                        else if (checked((Math.Abs(this.lregion[regionNo].skew) < 1.0) && (Math.Abs(this.lregion[regionNo].curt) < 1.0) && (twoSd < (int)Math.Round(this.lregion[regionNo].count / 15.0)) && (threeSd < (int)Math.Round(this.lregion[regionNo].count / 200.0))))
                        {
                            // For example, 600 points need fewer than 40 residuals beyond 2
                            // stddevs and fewer than 3 beyond 3 stddevs to be saved here.
                            if (this.gotdebug)
                            {
                                message = "reasonable distribution >2 & >3 sigma values";
                                this.DebugWrite(1, message);
                            }
                            this.SaveEntireBLSegment(ref this.lregion, ref regionNo, ref this.bl_region, ref bl_reg_index, ref enteredCount, ref this.bl_slope_max, ref this.bl_slope_min, ref this.GC_Baseline, ref this.bl_region_id, ref saved);
                        }
                        // saved is cleared at the start of each region and set by
                        // SaveEntireBLSegment. It stops the fallback below from saving the same
                        // region twice.
                        if (saved)
                        {
                            // Every path that saved this region stops here, so the fallback below
                            // never saves it a second time.
                            continue;
                        }
                        // Last fallback: accept moderately non-normal shapes when the largest
                        // residual is under 40% of the band width and the max-min span is under
                        // 60% of it.
                        if ((Math.Abs(this.lregion[regionNo].skew) < 4.0) && (Math.Abs(this.lregion[regionNo].curt) < 12.5) && (Math.Abs(this.lregion[regionNo].skew * this.lregion[regionNo].curt) < 50.0) && (largestDeviation < (0.4 * linear_range)) && ((this.lregion[regionNo].maximum - this.lregion[regionNo].minimum) < (0.6 * linear_range)))
                        {
                            // For example, with linear_range 50, the largest residual must be
                            // under 20 and max - min under 30. Skew 3 with curt 12 passes, because
                            // the product 36 is under 50.
                            this.SaveEntireBLSegment(ref this.lregion, ref regionNo, ref this.bl_region, ref bl_reg_index, ref enteredCount, ref this.bl_slope_max, ref this.bl_slope_min, ref this.GC_Baseline, ref this.bl_region_id, ref saved);
                        }
                        else if (this.gotdebug)
                        {
                            // The failure line reports oneSd as its first number, followed by the
                            // region number.
                            parts = new string[5];
                            parts[0] = "FAILED ";
                            parts[1] = Conversions.ToString(oneSd);
                            parts[2] = "  lregion";
                            parts[3] = Conversions.ToString(regionNo);
                            parts[4] = "  points NOT entered to GC_Baseline array;  bad skew or curt or %sd";
                            message = string.Concat(parts);
                            this.DebugWrite(1, message);
                            this.DebugWrite(1);
                        }
                    }
                    // Second source of baseline: cregion statistics. These are used only when the
                    // first cregion covers more than 1/17 of the run and region has at least 16
                    // slots.
                    if ((this.cregion[1].count > (this.maxCount / 17.0)) && (Information.UBound(this.region, 1) >= 16))
                    {
                        // This method only reads cregion's statistics and sets its pctflat field.
                        // Entries run from 1 to the array's upper bound.
                        int cregionCount = Information.UBound(this.cregion, 1);
                        // The four work arrays share cregion's 1-based layout. Slot 0 of stdDevs
                        // and pctSds stays 0.0, with index 0.
                        double[] stdDevs = new double[checked(cregionCount + 1)];
                        int[] indices = new int[checked(cregionCount + 1)];
                        double[] pctSds = new double[checked(cregionCount + 1)];
                        int[] chosen = new int[checked(cregionCount + 1)];
                        int chosenCount = 0;
                        double limit;
                        // Each pass counts the cregion's points already marked as baseline, then
                        // loads its stddev and %sd into the arrays used for selection.
                        for (int t = 1; t <= cregionCount; t = checked(t + 1))
                        {
                            int flatCount = 0;
                            upper = this.cregion[t].segEnd;
                            for (int u = this.cregion[t].segBegin; u <= upper; u = checked(u + 1))
                            {
                                // GC_Baseline already holds the marks made by the saves above, so
                                // pctflat reflects this call's accepted regions as well as any
                                // marked earlier.
                                if (this.GC_Baseline[u])
                                {
                                    flatCount = checked(flatCount + 1);
                                }
                            }
                            // pctflat is the share of each cregion already marked as baseline. For
                            // example, 30 of 120 points gives 25.
                            this.cregion[t].pctflat = 100.0 * flatCount / this.cregion[t].count;
                            pctSds[t] = this.cregion[t].pctsd;
                            stdDevs[t] = this.cregion[t].stddev;
                            indices[t] = t;
                        }
                        // Sort by stddev and keep regions below twice the smallest one. Selection
                        // starts at s = 2, so the lowest-stddev region is not added in this pass.
                        Array.Sort<double, int>(stdDevs, indices);
                        // Slot 0 holds 0.0 with index 0, so with non-negative stddevs it stays
                        // first and stdDevs[1] is the smallest region stddev. For example, a
                        // smallest stddev of 3 gives a limit of 6.
                        limit = stdDevs[1] * 2.0;
                        for (int s = 2; s <= cregionCount; s = checked(s + 1))
                        {
                            // The values are sorted ascending, so the first one at or above the
                            // limit ends the selection.
                            if (!(stdDevs[s] < limit))
                            {
                                break;
                            }
                            chosenCount = checked(chosenCount + 1);
                            chosen[chosenCount] = indices[s];
                        }
                        // If no region passes on stddev, fall back to %sd, this time starting at s
                        // = 1.
                        if (chosenCount < 1)
                        {
                            // indices is reset because the stddev sort reordered it. pctSds was
                            // never sorted, so its values still line up with their cregion
                            // numbers.
                            chosenCount = 0;
                            for (int s = 1; s <= cregionCount; s = checked(s + 1))
                            {
                                indices[s] = s;
                            }
                            Array.Sort<double, int>(pctSds, indices);
                            // For example, a smallest %sd of 1.5 gives a limit of 3. Every cregion
                            // below 3 is chosen, the smallest included.
                            limit = pctSds[1] * 2.0;
                            for (int s = 1; s <= cregionCount; s = checked(s + 1))
                            {
                                if (!(pctSds[s] < limit))
                                {
                                    break;
                                }
                                chosenCount = checked(chosenCount + 1);
                                chosen[chosenCount] = indices[s];
                            }
                        }
                        // Trim chosen to the selected count so UBound gives the loop bound.
                        chosen = (int[])Utils.CopyArray(chosen, new int[checked(chosenCount + 1)]);
                        // lastChosen equals chosenCount after the resize. When no region was
                        // chosen the loop below does not run.
                        int lastChosen = Information.UBound(chosen, 1);
                        for (int c = 1; c <= lastChosen; c = checked(c + 1))
                        {
                            int chosenRegion = chosen[c];
                            // ys gets one slot per cregion point plus slot 0. It is filled from
                            // Amp starting at segBegin, so ys[k] is the amplitude at segBegin + k
                            // - 1.
                            ys = new double[checked(this.cregion[chosenRegion].count + 1)];
                            if (this.gotdebug)
                            {
                                parts = new string[20];
                                parts[0] = "CREGION: ";
                                parts[1] = Conversions.ToString(chosenRegion);
                                parts[2] = "   ";
                                parts[3] = Conversions.ToString(this.cregion[chosenRegion].segBegin);
                                parts[4] = " : ";
                                parts[5] = Conversions.ToString(this.cregion[chosenRegion].segEnd);
                                parts[6] = "  min: ";
                                parts[7] = Strings.Format(this.cregion[chosenRegion].minimum, "0");
                                parts[8] = "  max: ";
                                parts[9] = Strings.Format(this.cregion[chosenRegion].maximum, "0");
                                parts[10] = "  mean: ";
                                parts[11] = Strings.Format(this.cregion[chosenRegion].mean, "0.0");
                                parts[12] = "  sd: ";
                                parts[13] = Strings.Format(this.cregion[chosenRegion].stddev, "0.00");
                                parts[14] = "  %sd: ";
                                parts[15] = Strings.Format(this.cregion[chosenRegion].pctsd, "0.00");
                                parts[16] = " skew: ";
                                parts[17] = Strings.Format(this.cregion[chosenRegion].skew, "0.00");
                                parts[18] = " curt: ";
                                parts[19] = Strings.Format(this.cregion[chosenRegion].curt, "0.00");
                                message = string.Concat(parts);
                                this.DebugWrite(1, message);
                            }
                            Array.Copy(this.Amp, this.cregion[chosenRegion].segBegin, ys, 1, this.cregion[chosenRegion].count);
                            if (this.gotdebug)
                            {
                                parts = new string[10];
                                parts[0] = "Cregion fit ";
                                parts[1] = Strings.Format(this.RT[this.cregion[chosenRegion].segBegin] / this.pts_per_min, "0.000");
                                parts[2] = " : ";
                                parts[3] = Strings.Format(this.RT[this.cregion[chosenRegion].segEnd] / this.pts_per_min, "0.000");
                                parts[4] = "  slope: ";
                                parts[5] = Strings.Format(this.cregion[chosenRegion].slope, "0.000000");
                                parts[6] = "  int: ";
                                parts[7] = Strings.Format(this.cregion[chosenRegion].intercept, "0.0000");
                                parts[8] = "  r^2: ";
                                parts[9] = Strings.Format(this.cregion[chosenRegion].rr, "0.0000");
                                message = string.Concat(parts);
                                this.DebugWrite(1, message);
                            }
                            oneSd = 0;
                            twoSd = 0;
                            threeSd = 0;
                            // offset lines k up with the Amp index, as in the lregion recounts.
                            // For example, segBegin 200 makes k = 1 evaluate the line at x = 200.
                            offset = checked(this.cregion[chosenRegion].segBegin - 1);
                            largestDeviation = 0.0;
                            // The cregion's stored fit is used here. No new fit is made for it.
                            intercept = this.cregion[chosenRegion].intercept;
                            slope = this.cregion[chosenRegion].slope;
                            upper = this.cregion[chosenRegion].count;
                            for (int k = 1; k <= upper; k = checked(k + 1))
                            {
                                predicted = intercept + (slope * checked(k + offset));
                                deviation = Math.Abs(ys[k] - predicted);
                                // The bands use the cregion's own stored stddev. The tallies are
                                // nested in the same way as for lregions.
                                if (deviation > (3.0 * this.cregion[chosenRegion].stddev))
                                {
                                    if (deviation > largestDeviation)
                                    {
                                        largestDeviation = deviation;
                                    }
                                    oneSd = checked(oneSd + 1);
                                    twoSd = checked(twoSd + 1);
                                    threeSd = checked(threeSd + 1);
                                }
                                else if (deviation > (2.0 * this.cregion[chosenRegion].stddev))
                                {
                                    if (deviation > largestDeviation)
                                    {
                                        largestDeviation = deviation;
                                    }
                                    twoSd = checked(twoSd + 1);
                                    oneSd = checked(oneSd + 1);
                                }
                                else if (deviation > this.cregion[chosenRegion].stddev)
                                {
                                    if (deviation > largestDeviation)
                                    {
                                        largestDeviation = deviation;
                                    }
                                    oneSd = checked(oneSd + 1);
                                }
                            }
                            if (this.gotdebug)
                            {
                                parts = new string[22];
                                parts[0] = "fit";
                                parts[1] = Conversions.ToString(chosenRegion);
                                parts[2] = " ";
                                parts[3] = Strings.Format(this.RT[this.cregion[chosenRegion].segBegin] / this.pts_per_min, "0.000");
                                parts[4] = " : ";
                                parts[5] = Strings.Format(this.RT[this.cregion[chosenRegion].segEnd] / this.pts_per_min, "0.000");
                                parts[6] = "  largest_deviation: ";
                                parts[7] = Strings.Format(largestDeviation, "0.0000");
                                parts[8] = "  count: ";
                                parts[9] = Conversions.ToString(this.cregion[chosenRegion].count);
                                parts[10] = "   >1 sd:  ";
                                parts[11] = Conversions.ToString(oneSd);
                                parts[12] = "   >2 sd:  ";
                                parts[13] = Conversions.ToString(twoSd);
                                parts[14] = "   >3 sd:  ";
                                parts[15] = Conversions.ToString(threeSd);
                                parts[16] = "\r\nfor NORMAL distribution expect:      >1 sd:  ";
                                parts[17] = Conversions.ToString(checked((int)Math.Round(this.cregion[chosenRegion].count / 3.0)));
                                parts[18] = "   >2 sd:  ";
                                parts[19] = Conversions.ToString(checked((int)Math.Round(this.cregion[chosenRegion].count / 20.0)));
                                parts[20] = "   >3 sd:  ";
                                parts[21] = Conversions.ToString(checked((int)Math.Round(this.cregion[chosenRegion].count / 400.0)));
                                message = string.Concat(parts);
                                this.DebugWrite(1, message);
                            }
                            // A cregion is saved when |curt| and |skew| are under 2 and the >3 sd
                            // count is under 3 + count/200.
                            if ((Math.Abs(this.cregion[chosenRegion].curt) < 2.0) && (Math.Abs(this.cregion[chosenRegion].skew) < 2.0) && (threeSd < checked(3 + (int)Math.Round(this.cregion[chosenRegion].count / 200.0))))
                            {
                                // For example, a 600-point cregion passes with up to 5 residuals
                                // beyond 3 stddevs, provided |curt| and |skew| are below 2.
                                if (this.gotdebug)
                                {
                                    message = "Cregion moments OK";
                                    this.DebugWrite(1, message);
                                }
                                // The same save routine receives the cregion array and
                                // chosenRegion in place of lregion and regionNo.
                                this.SaveEntireBLSegment(ref this.cregion, ref chosenRegion, ref this.bl_region, ref bl_reg_index, ref enteredCount, ref this.bl_slope_max, ref this.bl_slope_min, ref this.GC_Baseline, ref this.bl_region_id, ref saved);
                            }
                        }
                    }
                    // Shrink both arrays to their used length plus one spare slot.
                    this.lregion = (MsMsIntQqQuantitation.Statistics[])Utils.CopyArray(this.lregion, new MsMsIntQqQuantitation.Statistics[checked(this.lr_count + 1 + 1)]);
                    // For example, with 7 examined regions lregion becomes 9 slots long, and with
                    // 4 saved regions bl_region becomes 6.
                    this.bl_region = (MsMsIntQqQuantitation.Statistics[])Utils.CopyArray(this.bl_region, new MsMsIntQqQuantitation.Statistics[checked(bl_reg_index + 1 + 1)]);
                    // With no saved region, nothing below runs and the baseline outputs keep their
                    // incoming values.
                    if (bl_reg_index > 0)
                    {
                        // Across gaps in RT wider than 1.5 times the average spacing, both
                        // neighbouring points are marked as baseline whenever either one was not.
                        // These points add to bl_total_count without belonging to a region.
                        if (this.b_thresh_amputate)
                        {
                            // Pairs run from 1 to maxCount - 1 so that t + 1 stays within the run.
                            upper = checked(this.maxCount - 1);
                            for (int t = 1; t <= upper; t = checked(t + 1))
                            {
                                if (!this.GC_Baseline[t] || !this.GC_Baseline[checked(t + 1)])
                                {
                                    // For example, with avg_delta 0.5 a step in RT larger than
                                    // 0.75 marks both of its points.
                                    if ((this.RT[checked(t + 1)] - this.RT[t]) > (1.5 * this.avg_delta))
                                    {
                                        this.GC_Baseline[t] = true;
                                        this.GC_Baseline[checked(t + 1)] = true;
                                    }
                                }
                            }
                        }
                        // Find the region with the lowest minimum. Its value and location are only
                        // logged.
                        int[] regionOrder = new int[checked(bl_reg_index + 1)];
                        double[] minima = new double[checked(bl_reg_index + 1)];
                        enteredCount = 0;
                        upper = bl_reg_index;
                        for (int t = 1; t <= upper; t = checked(t + 1))
                        {
                            minima[t] = this.bl_region[t].minimum;
                            regionOrder[t] = t;
                            // enteredCount is recomputed from the saved regions so it can be
                            // compared with the points marked in GC_Baseline.
                            enteredCount = checked(enteredCount + this.bl_region[t].count);
                        }
                        // Slot 0 holds 0.0 with region number 0. With non-negative minima it stays
                        // first, so minima[1] is the lowest region minimum.
                        Array.Sort<double, int>(minima, regionOrder);
                        double minValue = minima[1];
                        // minLocation is the minloc of that region, as recorded by StatMe for the
                        // saved statistics.
                        int minLocation = this.bl_region[regionOrder[1]].minloc;
                        if (this.gotdebug)
                        {
                            parts = new string[10];
                            parts[0] = "Entered ";
                            parts[1] = Conversions.ToString(enteredCount);
                            parts[2] = "  region points to GC_Baseline()    minval: ";
                            parts[3] = Strings.Format(minValue, "0");
                            parts[4] = "   minloc: ";
                            parts[5] = Conversions.ToString(minLocation);
                            parts[6] = "   max_slope: ";
                            parts[7] = Strings.Format(this.bl_slope_max, "0.000000");
                            parts[8] = "   min_slope: ";
                            parts[9] = Strings.Format(this.bl_slope_min, "0.000000");
                            message = string.Concat(parts);
                            this.DebugWrite(1, message);
                        }
                        // sorted_bl_regions lists bl_region numbers in time order by segBegin, for
                        // later use elsewhere in the class.
                        this.sorted_bl_regions = new int[checked(bl_reg_index + 1)];
                        // begins holds segBegin as doubles so that Array.Sort<double, int> can
                        // reorder sorted_bl_regions with it as the key.
                        double[] begins = new double[checked(bl_reg_index + 1)];
                        upper = bl_reg_index;
                        for (int t = 1; t <= upper; t = checked(t + 1))
                        {
                            this.sorted_bl_regions[t] = t;
                            begins[t] = this.bl_region[t].segBegin;
                        }
                        Array.Sort<double, int>(begins, this.sorted_bl_regions);
                        // Both outputs are rebuilt from scratch over the full run. They count
                        // every marked point, including those from cregions, gap marking and
                        // earlier calls.
                        bl_total_count = 0;
                        avg_baseline = 0.0;
                        upper = this.maxCount;
                        for (int t = 1; t <= upper; t = checked(t + 1))
                        {
                            // avg_baseline holds the sum of marked amplitudes at this point. It
                            // becomes a mean only after the coverage test below.
                            if (this.GC_Baseline[t])
                            {
                                bl_total_count = checked(bl_total_count + 1);
                                avg_baseline = avg_baseline + this.Amp[t];
                            }
                        }
                        if (this.gotdebug && (bl_total_count > enteredCount))
                        {
                            // The difference counts marked points not covered by any saved
                            // region's count, such as those added across RT gaps.
                            message = "  Baseline points NOT from regions:  " + Conversions.ToString(checked(bl_total_count - enteredCount));
                            this.DebugWrite(1, message);
                        }
                        // An average is reported only when baseline covers at least a fifth of the
                        // run, for example 200 of 1000 points. Otherwise avg_baseline is 0 and
                        // b_baseline_available keeps its earlier value.
                        if (bl_total_count >= (this.maxCount / 5.0))
                        {
                            // For example, 250 marked points with maxCount 1000 pass the 200-point
                            // floor, and the sum is divided by 250.
                            avg_baseline = avg_baseline / bl_total_count;
                            this.b_baseline_available = true;
                        }
                        else
                        {
                            // Below the floor the sum is discarded, and callers see 0.0 rather
                            // than a partial mean.
                            avg_baseline = 0.0;
                        }
                        // The global noise and fit are computed only for non-constant baselines.
                        // In the constant case sd_from_baseline keeps its incoming value.
                        if (!b_QQQ_const_bl)
                        {
                            // Both buffers have bl_total_count + 1 slots, matching the number of
                            // marked points counted above.
                            xs = new double[checked(bl_total_count + 1)];
                            ys = new double[checked(bl_total_count + 1)];
                            int pointCount = 0;
                            upper = this.maxCount;
                            for (int t = 1; t <= upper; t = checked(t + 1))
                            {
                                if (this.GC_Baseline[t])
                                {
                                    pointCount = checked(pointCount + 1);
                                    // xs gets the Amp index and ys the amplitude, packed without
                                    // gaps, so pointCount ends equal to bl_total_count.
                                    xs[pointCount] = t;
                                    ys[pointCount] = this.Amp[t];
                                }
                            }
                            // overall[1] describes all baseline points packed together into
                            // ys[1..pointCount]. StatMe gives the global noise, sd_from_baseline,
                            // from it.
                            MsMsIntQqQuantitation.Statistics[] overall = new MsMsIntQqQuantitation.Statistics[2];
                            // overall is local, so its single entry in slot 1 describes the packed
                            // ys rather than a span of Amp.
                            overall[1].segBegin = 1;
                            overall[1].segEnd = pointCount;
                            overall[1].count = bl_total_count;
                            overall[1].maximum = -5E+50;
                            overall[1].minimum = 5E+50;
                            int statBegin = 1;
                            int statIndex = 1;
                            // StatMe is given ys and the local array with begin 1 and end
                            // pointCount, the same calling pattern used for Amp and lregion above.
                            this.StatMe(ref ys, ref overall, ref statBegin, ref pointCount, ref statIndex, ref pointCount);
                            // This global stddev is the first value of sd_from_baseline. It may be
                            // lowered by the count-weighted value below.
                            sd_from_baseline = overall[1].stddev;
                            // This fit over every baseline point is only logged. It overwrites the
                            // local intercept and slope, which are not used again afterwards.
                            this.LSF(ref xs, ref ys, ref bl_total_count, ref intercept, ref slope, ref rSquared, ref fitStd);
                            if (this.gotdebug)
                            {
                                parts = new string[16];
                                parts[0] = "after histogram/LRegion    GC_Baseline() points: ";
                                parts[1] = Conversions.ToString(bl_total_count);
                                parts[2] = "\r\n  avg_baseline: ";
                                parts[3] = Strings.Format(avg_baseline, "0.000");
                                parts[4] = "  sd_from_bl: ";
                                parts[5] = Strings.Format(sd_from_baseline, "0.000");
                                parts[6] = "  %sd_from_bl: ";
                                parts[7] = Strings.Format(overall[1].pctsd, "0.0");
                                parts[8] = "  %BASELINE: ";
                                parts[9] = Conversions.ToString(checked((int)Math.Round(100.0 * bl_total_count / this.maxCount)));
                                parts[10] = "\r\n  slope:       ";
                                parts[11] = Strings.Format(slope, "0.000000");
                                parts[12] = "  intercept:   ";
                                parts[13] = Strings.Format(intercept, "0.00");
                                parts[14] = "  r^2:         ";
                                parts[15] = Strings.Format(rSquared, "0.00000");
                                message = string.Concat(parts);
                                this.DebugWrite(1, message);
                                // The max and min start beyond any real intercept, so the first
                                // region replaces each of them.
                                double weightedIntercept = 0.0;
                                double maxIntercept = -1E+50;
                                double minIntercept = 1E+50;
                                // The intercept summary reads lregion[1..bl_reg_index], which
                                // holds examined regions rather than saved ones, and only when
                                // that many exist. It is debug output only.
                                if (bl_reg_index <= Information.UBound(this.lregion, 1))
                                {
                                    upper = bl_reg_index;
                                    for (int t = 1; t <= upper; t = checked(t + 1))
                                    {
                                        if (this.lregion[t].intercept > maxIntercept)
                                        {
                                            maxIntercept = this.lregion[t].intercept;
                                        }
                                        if (this.lregion[t].intercept < minIntercept)
                                        {
                                            minIntercept = this.lregion[t].intercept;
                                        }
                                        // Each intercept is weighted by its lregion count. The sum
                                        // is later divided by bl_total_count.
                                        weightedIntercept += this.lregion[t].intercept * this.lregion[t].count;
                                    }
                                    if (bl_total_count > 0)
                                    {
                                        // For example, intercepts 10 and 20 with counts 100 and
                                        // 300 give a sum of 7000, which becomes 17.5 when
                                        // bl_total_count is 400.
                                        weightedIntercept /= bl_total_count;
                                    }
                                    parts = new string[8];
                                    parts[0] = "Min fitted intercept: ";
                                    parts[1] = Strings.Format(minIntercept, "0.00");
                                    parts[2] = "  Max fitted intercept: ";
                                    parts[3] = Strings.Format(maxIntercept, "0.00");
                                    parts[4] = "  Weighted intercept: ";
                                    parts[5] = Strings.Format(weightedIntercept, "0.00");
                                    parts[6] = "  all fits intercept: ";
                                    parts[7] = Strings.Format(intercept, "0.00");
                                    message = string.Concat(parts);
                                    this.DebugWrite(1, message);
                                }
                            }
                        }
                        // countSum and weightedSd collect the count-weighted stddev over regions
                        // with at least 2 * mCx01 points.
                        double countSum = 0.0;
                        double weightedSd = 0.0;
                        upper = bl_reg_index;
                        for (int t = 1; t <= upper; t = checked(t + 1))
                        {
                            if (!b_QQQ_const_bl)
                            {
                                // The message is built for every region in the non-constant path,
                                // but is written only when debug output is on.
                                parts = new string[20];
                                parts[0] = "bl_region";
                                parts[1] = Conversions.ToString(t);
                                parts[2] = " ";
                                parts[3] = Conversions.ToString(this.bl_region[t].segBegin);
                                parts[4] = ":";
                                parts[5] = Conversions.ToString(this.bl_region[t].segEnd);
                                parts[6] = "  min: ";
                                parts[7] = Strings.Format(this.bl_region[t].minimum, "0");
                                parts[8] = "  max: ";
                                parts[9] = Strings.Format(this.bl_region[t].maximum, "0");
                                parts[10] = "  mean: ";
                                parts[11] = Strings.Format(this.bl_region[t].mean, "0.0");
                                parts[12] = "  sd: ";
                                parts[13] = Strings.Format(this.bl_region[t].stddev, "0.00");
                                parts[14] = "  %sd: ";
                                parts[15] = Strings.Format(this.bl_region[t].pctsd, "0.00");
                                parts[16] = " skew: ";
                                parts[17] = Strings.Format(this.bl_region[t].skew, "0.000");
                                parts[18] = " curt: ";
                                parts[19] = Strings.Format(this.bl_region[t].curt, "0.000");
                                message = string.Concat(parts);
                                if (this.gotdebug)
                                {
                                    this.DebugWrite(1, message);
                                }
                                // Only regions with at least 2 * mCx01 points feed the
                                // count-weighted stddev. This accumulation happens in the
                                // non-constant branch, whether or not debug output is on.
                                if (this.bl_region[t].count >= checked(2 * this.mCx01))
                                {
                                    // For example, regions of 100 points with sd 4 and 300 points
                                    // with sd 2 give countSum 400 and a weighted sum of 1000, so
                                    // the average is 2.5.
                                    countSum += this.bl_region[t].count;
                                    weightedSd += this.bl_region[t].count * this.bl_region[t].stddev;
                                    message = " accumulate sd: " + Strings.Format(this.bl_region[t].stddev, "0.000") + "   counts: " + Conversions.ToString(this.bl_region[t].count);
                                    if (this.gotdebug)
                                    {
                                        this.DebugWrite(1, message);
                                    }
                                }
                            }
                            else if (this.gotdebug && b_QQQ_const_bl)
                            {
                                // In the constant case only the span and the region's minimum,
                                // logged as the constant level, are shown.
                                parts = new string[8];
                                parts[0] = "QQQ_CONST bl_region";
                                parts[1] = Conversions.ToString(t);
                                parts[2] = " ";
                                parts[3] = Conversions.ToString(this.bl_region[t].segBegin);
                                parts[4] = ":";
                                parts[5] = Conversions.ToString(this.bl_region[t].segEnd);
                                parts[6] = "  const: ";
                                parts[7] = Strings.Format(this.bl_region[t].minimum, "0");
                                message = string.Concat(parts);
                                this.DebugWrite(1, message);
                            }
                        }
                        // The count-weighted segment stddev replaces sd_from_baseline only if it
                        // is lower. Pooling several regions can raise the global value through
                        // level differences between them.
                        if ((countSum > 0.0) && (weightedSd > 0.0))
                        {
                            // The weighted sum becomes a count-weighted mean stddev over the
                            // regions that met the size rule.
                            weightedSd /= countSum;
                            // The value is replaced only downward, so sd_from_baseline never rises
                            // in this step.
                            if (weightedSd < sd_from_baseline)
                            {
                                if (this.gotdebug)
                                {
                                    message = " REPLACE global StatMe sd_from_baseline: " + Strings.Format(sd_from_baseline, "0.000") + "   WITH weighted segment avg: " + Strings.Format(weightedSd, "0.000");
                                    this.DebugWrite(1, message);
                                }
                                // The weighted value becomes the reported noise, and callers see
                                // it through the ref parameter.
                                sd_from_baseline = weightedSd;
                            }
                        }
                        if (this.gotdebug)
                        {
                            this.DebugWrite(1);
                        }
                    }
                }
            }
        }
    }
}
