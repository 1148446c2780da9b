/*
 * Separates flat baseline stretches of the chromatogram in Amp from peaks and records them. The 16
 * candidate regions are ranked by relative noise, and the quieter ones are joined into runs of
 * neighbouring regions. Each run, longest first, is described by StatMe and fitted by LSF, then
 * passed through a cascade of shape and outlier tests that may trim or split it before
 * SaveEntireBLSegment stores it. The work happens in shared fields: lregion holds this call's
 * trial segments, bl_region and GC_Baseline carry results from earlier calls, and lr_count,
 * sorted_bl_regions and b_baseline_available are left for other code. All arrays are 1-based, and
 * Amp and GC_Baseline are read at every index from 1 to maxCount.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public partial class MsMsIntQqQuantitation
    {
        /// <summary>
        /// Picks baseline stretches of Amp from the 16 candidate regions in cregion, which is
        /// 1-based with slot 0 unused. Each long-enough run of quiet regions is fitted, checked for
        /// outliers, then accepted whole, trimmed, split or dropped. Accepted segments go through
        /// SaveEntireBLSegment, which updates bl_region, bl_reg_index, GC_Baseline and the slope
        /// bounds. avg_baseline, bl_total_count and sd_from_baseline are written only when at least
        /// one segment is accepted; otherwise they keep the caller's values.
        /// </summary>
        public void Fit_Chrom(ref MsMsIntQqQuantitation.Statistics[] cregion, ref double avg_baseline, ref int bl_total_count, ref int bl_reg_index, ref double sd_from_baseline, ref double maxAmp, ref int hist_offset)
        {
            // intercept, slope, rSquared and fitStd are shared outputs of every LSF call, so they
            // always describe the most recent fit. Each residual loop reads intercept and slope
            // straight after its own fit, so no other fit may run in between.
            double fitStd = default;
            int pointCount = default, lregionCapacity = default;
            double intercept = default, slope = default, rSquared = default;
            int splitIndex = default;
            bool segmentSaved;
            bool[] isNoisy;
            bool inContig;
            double minValue;
            int minLocation, contigCapacity;
            contigbl[] contigs;
            int[] contigOrder;
            double[] xValues, yValues, residuals;
            int indexOffset, over1Sd, over2Sd, over3Sd, region;
            // index starts as the number of candidate regions and sizes the 17-slot arrays below.
            // Later it is reused as a plain loop counter.
            int index = 16;
            xValues = new double[index + 1];
            int pos;
            double maxIntercept, minIntercept;
            double bestRatio;
            int step, contigCount;
            int[] noiseOrder;
            double origCurt;
            int origOutliers;
            double origPctSd, origSkew;
            int tenth, trimWidth;
            string msg;
            double weightedIntercept;
            Statistics[] subRegions;
            // order and noiseOrder start as the identity map 1..16 in the loop below. Slot 0 of
            // every array here keeps its default.
            int[] order = new int[index + 1];
            yValues = new double[index + 1];
            noiseOrder = new int[index + 1];
            isNoisy = new bool[index + 1];
            double[] sortKeys;
            double fitted, deviation, largestDev, sdLimit;
            int fitCount, statFirst, statLast, statIndex;
            int strictPass, loosePass;
            // cregion[0] is never read. Every region from 1 to 16 must be filled by the caller.
            for (region = 1; region <= index; region++)
            {
                xValues[region] = cregion[region].slope;
                order[region] = region;
                // Noise measure is the region's stddev relative to its minimum. The + 1 keeps the
                // divisor non-zero when the minimum is 0. For example, stddev 5 with minimum 99
                // gives 0.05.
                yValues[region] = cregion[region].stddev / (cregion[region].minimum + 1d);
                noiseOrder[region] = region;
            }
            // Both index arrays are permuted together with their keys, so order and noiseOrder map
            // sorted positions back to region numbers.
            Area_Sort(ref index, ref xValues, ref order);
            Area_Sort(ref index, ref yValues, ref noiseOrder);
            // bestRatio starts at 1, so only a pair whose upper value is strictly larger can be
            // chosen. Equal neighbours never produce a split.
            bestRatio = 1d;
            // Finds the largest jump between neighbouring sorted noise values, looking only from
            // the 8th position up. At least half of the 16 regions are therefore always treated as
            // quiet when a jump is found. For example, sorted values ... 0.05, 0.06, 0.18 give
            // ratio 3 at the last pair, so splitIndex is that pair's lower position.
            for (region = 8; region <= index - 1; region++)
            {
                // A noise value of 0 followed by a positive one gives an infinite ratio, so that
                // pair wins. Two zeros give NaN, which never passes the > test. With equal ratios
                // the lowest pair is kept, because a later equal value is not strictly greater.
                if (yValues[region + 1] / yValues[region] > bestRatio)
                {
                    bestRatio = yValues[region + 1] / yValues[region];
                    splitIndex = region;
                }
            }
            // Everything from splitIndex upward is marked noisy, including the lower member of the
            // jumping pair. If no ratio exceeds 1, splitIndex stays 0 and every region is marked
            // noisy, which leaves contigCount at 0.
            for (region = splitIndex; region <= index; region++)
            {
                // isNoisy is indexed by region number, not by sorted position, so the contig loop
                // below can compare regions that are neighbours in the chromatogram.
                isNoisy[noiseOrder[region]] = true;
            }
            // contigs starts with 5 usable slots plus the unused slot 0, and the loop grows it as
            // more runs open.
            contigs = new contigbl[6];
            contigCapacity = 5;
            contigCount = 0;
            inContig = false;
            // A run only starts when two neighbouring regions are both quiet, so an isolated quiet
            // region never becomes a contig. Runs are joined by region number, which assumes
            // regions follow each other in Amp so start plus length covers consecutive points.
            for (region = 2; region <= index; region++)
            {
                // For example, with regions 3, 4 and 5 quiet and 6 noisy, the pair (3,4) opens a
                // run covering 3..4. The pair (4,5) extends it to 3..5, and the pair (5,6) closes
                // it.
                if (!isNoisy[region] && !isNoisy[region - 1])
                {
                    if (!inContig)
                    {
                        contigCount = contigCount + 1;
                        // Capacity grows in steps of 5. The array keeps one extra slot because
                        // index 0 is unused.
                        if (contigCount > contigCapacity)
                        {
                            contigCapacity = contigCapacity + 5;
                            contigs = (contigbl[])Utils.CopyArray(contigs, new contigbl[contigCapacity + 1]);
                        }
                        // start_rgn and end_rgn record region numbers, while start holds the Amp
                        // index of the run's first point.
                        contigs[contigCount].start_rgn = region - 1;
                        contigs[contigCount].end_rgn = region;
                        contigs[contigCount].start = cregion[region - 1].segBegin;
                        // The first region's count is added once, when the run opens. The block
                        // below then adds the current region, so each region in the run is counted
                        // exactly once. This relies on the new contig slot's length starting at 0.
                        contigs[contigCount].length = contigs[contigCount].length + cregion[region - 1].count;
                        inContig = true;
                    }
                    // Always true here when the run has just opened, so the opening pair gets its
                    // second region added in the same pass.
                    if (inContig)
                    {
                        contigs[contigCount].length = contigs[contigCount].length + cregion[region].count;
                        contigs[contigCount].end_rgn = region;
                    }
                }
                else if (isNoisy[region] || isNoisy[region - 1])
                {
                    // This branch's test is the exact complement of the one above, so any noisy
                    // region in the pair closes the run. The next quiet pair then opens a new
                    // contig.
                    inContig = false;
                }
            }
            // With no contiguous quiet run, nothing below runs, and the ref outputs are left as
            // the caller passed them.
            if (contigCount == 0)
            {
                if (gotdebug)
                {
                    msg = "no viable baseline segments found, exiting Fit_Chrom()";
                    DebugWrite(1, msg);
                    DebugWrite(1);
                }
            }
            else
            {
                // Shrinks to exactly contigCount usable slots, so contigCapacity below equals the
                // number of contigs.
                contigs = (contigbl[])Utils.CopyArray(contigs, new contigbl[contigCount + 1]);
                // pointCount is still at its default of 0 here. It becomes the total length of all
                // contigs and sizes the arrays for the combined fit.
                for (region = 1; region <= contigCount; region++)
                {
                    pointCount = pointCount + contigs[region].length;
                }
                // Both arrays are replaced by ones sized for every quiet point, with slot 0 unused
                // as before.
                xValues = new double[pointCount + 1];
                yValues = new double[pointCount + 1];
                contigCapacity = contigCount;
                if (gotdebug)
                {
                    msg = "concluding segment finding: " + Conversions.ToString(contigCount) + "  segments containing: " + Conversions.ToString(pointCount) + "  points;     % possible BL: " + Strings.Format(100 * pointCount / (double)maxCount, "0");
                    DebugWrite(1, msg);
                }
                // step is the running 1-based position in xValues and yValues as the contigs are
                // copied one after another, and it ends equal to pointCount.
                step = 0;
                for (region = 1; region <= contigCount; region++)
                {
                    // The inclusive end is start + length - 1. For example, a contig starting at
                    // 200 with length 50 adds Amp indices 200 to 249.
                    for (pos = contigs[region].start; pos <= contigs[region].start + contigs[region].length - 1; pos++)
                    {
                        step = step + 1;
                        xValues[step] = pos;
                        yValues[step] = Amp[pos];
                    }
                }
                // This fit over all quiet points is only reported in the debug text. Its intercept
                // and slope are overwritten by the per-segment fits that follow.
                LSF(ref xValues, ref yValues, ref pointCount, ref intercept, ref slope, ref rSquared, ref fitStd);
                if (gotdebug)
                {
                    DebugWrite(1);
                    msg = "Decompose quietest chrom segments contiguous segments in LREGION()";
                    DebugWrite(1, msg);
                    msg = Conversions.ToString(contigCount) + " contiguous segs;  total len: " + Conversions.ToString(pointCount) + "   slope: " + Strings.Format(slope, "0.000000") + "   intercept: " + Strings.Format(intercept, "0.000") + "   r^2: " + Strings.Format(rSquared, "0.0000");
                    DebugWrite(1, msg);
                    DebugWrite(1);
                    msg = "find contiguous flat segments across data space in time order by Amp() index";
                    DebugWrite(1, msg);
                }
                // order is reused with contig lengths as its keys. contigOrder holds contig
                // numbers 1..contigCount, which are permuted along with the keys.
                order = new int[contigCount + 1];
                contigOrder = new int[contigCount + 1];
                // From here index is only a counter, and its starting value of 16 is no longer
                // needed.
                for (index = 1; index <= contigCount; index++)
                {
                    // Contigs of equal length can come out in either order after the sort, because
                    // Array.Sort does not keep the input order of equal keys.
                    order[index] = contigs[index].length;
                    contigOrder[index] = index;
                    if (gotdebug)
                    {
                        // RT is read at the contig's first and last Amp positions and divided by
                        // pts_per_min for the debug range.
                        msg = " nregs: " + Conversions.ToString(index) + "   length: " + Conversions.ToString(contigs[index].length) + "   index in Amp(): " + Conversions.ToString(contigs[index].start) + "  range (min): " + Strings.Format(RT[contigs[index].start] / pts_per_min, "0.000") + " : " + Strings.Format(RT[contigs[index].start + contigs[index].length - 1] / pts_per_min, "0.000");
                        DebugWrite(1, msg);
                    }
                }
                // Sorts ascending by length, and the 0 key in slot 0 stays at the front. Walking
                // index from contigCapacity down to 1 therefore handles the longest contigs first.
                Array.Sort(order, contigOrder);
                if (gotdebug)
                {
                    msg = "segments sorted by LENGTH";
                    DebugWrite(1, msg);
                    // contigOrder includes slot 0, which carries the placeholder number 0 through
                    // the sort.
                    foreach (int sortedIndex in contigOrder)
                    {
                        // Slot 0 is a placeholder carried through the sort and has no contig
                        // behind it.
                        if (sortedIndex > 0)
                        {
                            msg = " nregs: " + Conversions.ToString(sortedIndex) + "   length: " + Conversions.ToString(contigs[sortedIndex].length) + "   index in Amp(): " + Conversions.ToString(contigs[sortedIndex].start) + "  range (min): " + Strings.Format(RT[contigs[sortedIndex].start] / pts_per_min, "0.000") + " : " + Strings.Format(RT[contigs[sortedIndex].start + contigs[sortedIndex].length - 1] / pts_per_min, "0.000");
                            DebugWrite(1, msg);
                        }
                    }
                }
                // bl_region keeps room for 5 more segments beyond those already saved by earlier
                // calls, and it is grown or shrunk again at the end.
                if (bl_reg_index == 0)
                {
                    bl_region = new Statistics[6];
                }
                else
                {
                    bl_region = (Statistics[])Utils.CopyArray(bl_region, new Statistics[bl_reg_index + 5 + 1]);
                }
                // lregionCapacity is a local that is still 0 on every call, so this always sets it
                // to 5 before the adjustment below.
                if (lregionCapacity == 0)
                {
                    lregionCapacity = 5;
                }
                // lregion gets two spare slots beyond the contig count. The loop still grows it by
                // 5 if region ever exceeds the capacity.
                if (contigCapacity > lregionCapacity)
                {
                    // For example, 7 contigs give a capacity of 9, so lregion gets 10 slots
                    // including slot 0.
                    lregionCapacity = contigCapacity + 2;
                }
                // lregion is made new on every call, so trial segments from a previous call are
                // not kept.
                lregion = new Statistics[lregionCapacity + 1];
                if (gotdebug)
                {
                    DebugWrite(1);
                    msg = "trial baseline segments (8 pts, minimum or 1% maxCount) from flat portions of CHROMATOGRAM";
                    DebugWrite(1, msg);
                    DebugWrite(1);
                }
                // region now counts lregion slots in use. pointCount is reset because every
                // SaveEntireBLSegment call below receives it by reference.
                region = 0;
                pointCount = 0;
                // Longest contig first, so the earliest segments saved, against which later ones
                // are compared by stddev, come from the longest flat stretches.
                for (index = contigCapacity; index >= 1; index--)
                {
                    // Contigs shorter than mCx01 points are not fitted and do not take an lregion
                    // slot.
                    if (contigs[contigOrder[index]].length < mCx01)
                    {
                        if (gotdebug)
                        {
                            msg = "SKIPPING contig region starting: " + Conversions.ToString(contigs[contigOrder[index]].start) + "  TOO few points: " + Conversions.ToString(contigs[contigOrder[index]].length);
                            DebugWrite(1, msg);
                        }
                        continue;
                    }
                    // region advances only for contigs long enough to fit, so lregion slots stay
                    // packed even when some contigs are skipped.
                    region = region + 1;
                    // lr_count tracks the highest lregion slot used. It sets the final size of
                    // lregion after the loop.
                    lr_count = region;
                    segmentSaved = false;
                    if (lr_count > lregionCapacity)
                    {
                        lregionCapacity = lregionCapacity + 5;
                        lregion = (Statistics[])Utils.CopyArray(lregion, new Statistics[lregionCapacity + 1]);
                    }
                    // Starting values for the running min and max, placed before StatMe fills the
                    // region's statistics.
                    lregion[region].maximum = -5e+30;
                    lregion[region].minimum = 5e+30;
                    // A contig starting at 1000 with length 80 gives segBegin 1000 and the
                    // inclusive segEnd 1079.
                    lregion[region].count = contigs[contigOrder[index]].length;
                    lregion[region].segBegin = contigs[contigOrder[index]].start;
                    lregion[region].segEnd = lregion[region].segBegin + lregion[region].count - 1;
                    // Everything below reads this slot's mean, stddev, pctsd, skew, curt, minloc
                    // and maxloc, so the statistics must be computed here before any test.
                    StatMe(ref Amp, ref lregion, ref lregion[region].segBegin, ref lregion[region].segEnd, ref region, ref lregion[region].count);
                    if (gotdebug)
                    {
                        msg = "LREGION" + Conversions.ToString(region) + " " + Conversions.ToString(lregion[region].segBegin) + " : " + Conversions.ToString(lregion[region].segEnd) + "  min: " + Strings.Format(lregion[region].minimum, "0") + "  max: " + Strings.Format(lregion[region].maximum, "0") + "  mean: " + Strings.Format(lregion[region].mean, "0.0") + "  sd: " + Strings.Format(lregion[region].stddev, "0.00") + "  %sd: " + Strings.Format(lregion[region].pctsd, "0.00") + " skew: " + Strings.Format(lregion[region].skew, "0.00") + " curt: " + Strings.Format(lregion[region].curt, "0.00");
                        DebugWrite(1, msg);
                    }
                    // Arrays are 1-based: slot 0 stays unused and point k of the segment sits at
                    // index k.
                    xValues = new double[lregion[region].count + 1];
                    // residuals has the same 1-based size, so residual k belongs to the Amp point
                    // segBegin + k - 1.
                    yValues = new double[lregion[region].count + 1];
                    residuals = new double[lregion[region].count + 1];
                    // Copies count Amp values starting at segBegin into yValues from slot 1,
                    // lining up with the x positions filled below.
                    Array.Copy(Amp, lregion[region].segBegin, yValues, 1, lregion[region].count);
                    for (pos = 0; pos <= lregion[region].count - 1; pos++)
                    {
                        // x is the absolute Amp index, so the fitted intercept refers to Amp index
                        // 0 and not to the segment start.
                        xValues[pos + 1] = lregion[region].segBegin + pos;
                    }
                    fitCount = lregion[region].count;
                    // LSF gets a local copy of the count, so nothing it does to that argument can
                    // change lregion[region].count.
                    LSF(ref xValues, ref yValues, ref fitCount, ref intercept, ref slope, ref rSquared, ref fitStd);
                    // The fit is kept on the segment's slot. The residual loop below uses the
                    // intercept and slope locals directly rather than reading them back.
                    lregion[region].slope = slope;
                    lregion[region].intercept = intercept;
                    lregion[region].rr = rSquared;
                    lregion[region].fitstd = fitStd;
                    if (gotdebug)
                    {
                        msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[lregion[region].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[lregion[region].segEnd] / pts_per_min, "0.000") + "  slope: " + Strings.Format(lregion[region].slope, "0.000000") + "  int: " + Strings.Format(lregion[region].intercept, "0.0000") + "  r^2: " + Strings.Format(lregion[region].rr, "0.0000");
                        DebugWrite(1, msg);
                    }
                    // First acceptance: a segment with |skew| and |curt| under 1, or |skew| under
                    // 0.8 with |curt| under 1.8, and %sd under 15 is taken whole with no outlier
                    // check.
                    if ((Math.Abs(lregion[region].skew) < 1d && Math.Abs(lregion[region].curt) < 1d && lregion[region].pctsd < 15d)
                        || (Math.Abs(lregion[region].skew) < 0.8d && Math.Abs(lregion[region].curt) < 1.8d && lregion[region].pctsd < 15d))
                    {
                        // Passes lregion with region as the slot to save. segmentSaved comes back
                        // through its ref argument and is checked near the end of the loop.
                        SaveEntireBLSegment(ref lregion, ref region, ref bl_region, ref bl_reg_index, ref pointCount, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref segmentSaved);
                        continue;
                    }
                    // over1Sd is cleared here, and the other two counters just before the outlier
                    // loop, so all three start from 0 for this segment.
                    over1Sd = 0;
                    indexOffset = lregion[region].segBegin - 1;
                    for (step = 1; step <= lregion[region].count; step++)
                    {
                        // step + indexOffset equals segBegin + step - 1, the same absolute x used
                        // in the fit.
                        fitted = intercept + slope * (step + indexOffset);
                        // Absolute residuals from the segment's own line. Their spread is used
                        // below as a second, detrended noise estimate.
                        residuals[step] = Math.Abs(yValues[step] - fitted);
                    }
                    // A fresh two-slot array lets slot 1 hold the statistics of the absolute
                    // residuals without touching lregion.
                    subRegions = new Statistics[2];
                    subRegions[1].maximum = -5e+30;
                    subRegions[1].minimum = 5e+30;
                    subRegions[1].count = lregion[region].count;
                    // These Amp indices appear in the debug text. The range handed to StatMe comes
                    // from statFirst and statLast, which index residuals from 1 to count.
                    subRegions[1].segBegin = lregion[region].segBegin;
                    subRegions[1].segEnd = lregion[region].segEnd;
                    statFirst = 1;
                    // UBound of residuals equals count, so StatMe covers residual slots 1 to
                    // count.
                    statLast = Information.UBound(residuals, 1);
                    statIndex = 1;
                    // The residual statistics land in subRegions[1], and their mean and stddev are
                    // the reference for the outlier count below.
                    StatMe(ref residuals, ref subRegions, ref statFirst, ref statLast, ref statIndex, ref subRegions[1].count);
                    if (gotdebug)
                    {
                        msg = "flattened REGION" + Conversions.ToString(region) + " " + Conversions.ToString(subRegions[1].segBegin) + " : " + Conversions.ToString(subRegions[1].segEnd) + "  min: " + Strings.Format(subRegions[1].minimum, "0") + "  max: " + Strings.Format(subRegions[1].maximum, "0") + "  mean: " + Strings.Format(subRegions[1].mean, "0.0") + "  sd: " + Strings.Format(subRegions[1].stddev, "0.00") + "  %sd: " + Strings.Format(subRegions[1].pctsd, "0.00") + " skew: " + Strings.Format(subRegions[1].skew, "0.00") + " curt: " + Strings.Format(subRegions[1].curt, "0.00");
                        DebugWrite(1, msg);
                    }
                    // The counters and largestDev restart at 0 for this segment's first outlier
                    // count.
                    over2Sd = 0;
                    over3Sd = 0;
                    largestDev = 0d;
                    // Outliers are judged against the smaller of the raw stddev and the residual
                    // stddev. A sloped segment is therefore not excused by the spread its slope
                    // adds to the raw values.
                    sdLimit = lregion[region].stddev;
                    // For example, raw stddev 12 on a steep segment with residual stddev 4 gives
                    // sdLimit 4, so a residual more than 12 from the mean residual counts beyond 3
                    // sd.
                    if (subRegions[1].stddev < sdLimit)
                    {
                        sdLimit = subRegions[1].stddev;
                    }
                    // This first count measures how far each absolute residual lies from the mean
                    // absolute residual. Every later recount measures a point's plain distance
                    // from its fitted line against a raw stddev instead.
                    for (step = 1; step <= lregion[region].count; step++)
                    {
                        // Tiers are cumulative: a point beyond 3 sd also counts in the >2 and >1
                        // tallies, so over1Sd >= over2Sd >= over3Sd.
                        deviation = Math.Abs(residuals[step] - subRegions[1].mean);
                        // A point exactly on a boundary goes to the lower tier, because each test
                        // is strict. For example, with sdLimit 2 a deviation of 6 counts only
                        // toward >2 and >1.
                        if (deviation > 3d * sdLimit)
                        {
                            // largestDev is only ever written into debug messages and takes no
                            // part in any acceptance test.
                            if (deviation > largestDev)
                            {
                                largestDev = deviation;
                            }
                            over1Sd = over1Sd + 1;
                            over2Sd = over2Sd + 1;
                            over3Sd = over3Sd + 1;
                        }
                        else if (deviation > 2d * sdLimit)
                        {
                            if (deviation > largestDev)
                            {
                                largestDev = deviation;
                            }
                            over2Sd = over2Sd + 1;
                            over1Sd = over1Sd + 1;
                        }
                        else if (deviation > sdLimit)
                        {
                            if (deviation > largestDev)
                            {
                                largestDev = deviation;
                            }
                            over1Sd = over1Sd + 1;
                        }
                    }
                    // The outlier count before any trimming. Retries must beat it to be accepted.
                    origOutliers = over3Sd;
                    if (gotdebug)
                    {
                        msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[lregion[region].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[lregion[region].segEnd] / pts_per_min, "0.000") + "  largest_deviation: " + Strings.Format(largestDev, "0.0000") + "  count: " + Conversions.ToString(lregion[region].count) + "   >1 sd:  " + Conversions.ToString(over1Sd) + "   >2 sd:  " + Conversions.ToString(over2Sd) + "   >3 sd:  " + Conversions.ToString(over3Sd) + "\r\nfor NORMAL distribution expect:      >1 sd:  " + Conversions.ToString((int)Math.Round(lregion[region].count / 3d)) + "   >2 sd:  " + Conversions.ToString((int)Math.Round(lregion[region].count / 20d)) + "   >3 sd:  " + Conversions.ToString((int)Math.Round(lregion[region].count / 400d));
                        DebugWrite(1, msg);
                    }
                    // Entered when skew, curt or %sd is outside the first-pass limits. Otherwise
                    // the milder test after this block decides.
                    if (Math.Abs(lregion[region].skew) > 1d | Math.Abs(lregion[region].curt) > 1d | Math.Abs(lregion[region].pctsd) > 15d)
                    {
                        // Shape values before trimming. Trimmed or split pieces are compared
                        // against these.
                        origCurt = lregion[region].curt;
                        // The shape block's tests use > where the first acceptance used <, so a
                        // value exactly on a limit falls between them. For example, skew exactly 1
                        // with curt 0.5 and %sd 10 fails the first acceptance and does not enter
                        // this block. The else branch after it also needs |skew| under 1, so only
                        // the lenient test at the end of the loop can save such a segment.
                        origSkew = lregion[region].skew;
                        origPctSd = lregion[region].pctsd;
                        // There are too many 3-sigma points when the count exceeds 1 + count /
                        // 200. For example, 400 points allow up to 3, so a 4th triggers trimming.
                        if (over3Sd > 1 && over3Sd > 1 + (int)Math.Round(lregion[region].count / 200d))
                        {
                            // Math.Round rounds halves to even, which shifts the threshold at some
                            // counts. 100 points give 0.5, rounded to 0, so 2 outliers already
                            // exceed 1 + 0. 300 points give 1.5, rounded to 2, so 3 are allowed.
                            if (gotdebug)
                            {
                                msg = "SUSPECT POINTS: " + Conversions.ToString(over1Sd) + " >1 StdDev   " + Conversions.ToString(over2Sd) + " >2 StdDev   " + Conversions.ToString(over3Sd) + " >3 StdDev  from total count: " + Conversions.ToString(lregion[region].count);
                                DebugWrite(1, msg);
                            }
                            // Trimming is tried only when outliers are few (under 5 + count / 30,
                            // which is 15 for 300 points) and enough points would remain above
                            // mCx01 after removing them.
                            if (over3Sd < 5 + (int)Math.Round(lregion[region].count / 30d) && mCx01 + over3Sd + 1 < lregion[region].count && over3Sd > 1 + (int)Math.Round(lregion[region].count / 200d))
                            {
                                // Maximum farther from the mean than the minimum means the
                                // outliers are high points, so the points around the maximum are
                                // removed.
                                if (lregion[region].maximum - lregion[region].mean > lregion[region].mean - lregion[region].minimum)
                                {
                                    // Trim width is a tenth of the segment, never fewer than 4
                                    // points. For example, 250 points give 25 and 30 points give
                                    // 4.
                                    tenth = lregion[region].count / 10;
                                    if (tenth > 4)
                                    {
                                        step = tenth;
                                    }
                                    else
                                    {
                                        step = 4;
                                    }
                                    trimWidth = step;
                                    // The maximum sits within the trim width of the end, and
                                    // enough points stay after trimming, so the rear is cut off.
                                    if (lregion[region].maxloc >= lregion[region].segEnd - step && lregion[region].count > mCx01 + over3Sd + step)
                                    {
                                        // For example, segBegin 100 and count 250 give segEnd 349
                                        // and step 25. A maximum at 340 satisfies maxloc >= 324,
                                        // so, provided more than mCx01 + over3Sd + 25 points
                                        // exist, the range becomes 100 to 324.
                                        lregion[region].segEnd = lregion[region].segEnd - step;
                                        // count drops by exactly step, so it stays equal to segEnd
                                        // - segBegin + 1. The example above leaves 225.
                                        lregion[region].count = lregion[region].count - step;
                                        // Min and max are reset before the next StatMe. The retry
                                        // block further down recomputes statistics for the
                                        // shortened range.
                                        lregion[region].minimum = 5e+50;
                                        lregion[region].maximum = -5e+50;
                                        if (gotdebug)
                                        {
                                            msg = "trim " + Conversions.ToString(step) + "  maximum pts from rear and retry";
                                            DebugWrite(1, msg);
                                        }
                                    }
                                    else if (lregion[region].maxloc <= lregion[region].segBegin + step && lregion[region].count > mCx01 + over3Sd + step)
                                    {
                                        // Mirror of the rear case, used when the maximum sits
                                        // within step points of the start. With segBegin 100 and
                                        // step 25, a maximum at 110 moves the start to 125. When
                                        // the maximum is within step of both ends, the rear test
                                        // wins because it is checked first.
                                        lregion[region].segBegin = lregion[region].segBegin + step;
                                        lregion[region].count = lregion[region].count - step;
                                        lregion[region].minimum = 5e+50;
                                        lregion[region].maximum = -5e+50;
                                        if (gotdebug)
                                        {
                                            msg = "trim " + Conversions.ToString(step) + "  maximum pts from start and retry";
                                            DebugWrite(1, msg);
                                        }
                                    }
                                    else
                                    {
                                        // The maximum lies inside the segment, so the segment is
                                        // split around it. Slots 2 and 3 of subRegions hold the
                                        // front and rear pieces, and slot 1 still holds the
                                        // residual statistics.
                                        subRegions = (Statistics[])Utils.CopyArray(subRegions, new Statistics[4]);
                                        // The front piece ends one trim width before the maximum.
                                        // It is kept only if it is longer than 2 * mCx01 points.
                                        if (lregion[region].maxloc - step - lregion[region].segBegin > 2 * mCx01)
                                        {
                                            // The two pieces leave out a window around the
                                            // maximum. The front ends at maxloc - step and the
                                            // rear starts at maxloc + step, so 2 * step - 1 points
                                            // are dropped. For example, maxloc 200 and step 25
                                            // drop Amp indices 176 to 224.
                                            subRegions[2].maximum = -5e+30;
                                            subRegions[2].minimum = 5e+30;
                                            // For example, segBegin 100 and maxloc 200 with step
                                            // 25 give a front piece from 100 to 175 of 76 points,
                                            // which is kept only when 75 exceeds 2 * mCx01.
                                            subRegions[2].segBegin = lregion[region].segBegin;
                                            subRegions[2].segEnd = lregion[region].maxloc - step;
                                            // Inclusive range, so count is segEnd - segBegin + 1.
                                            subRegions[2].count = subRegions[2].segEnd - subRegions[2].segBegin + 1;
                                            if (gotdebug)
                                            {
                                                msg = "FRONT split segment: " + Conversions.ToString(region) + "  chopping out: " + Conversions.ToString(step) + "  points   Starting: " + Conversions.ToString(subRegions[2].segBegin) + "  Ending: " + Conversions.ToString(subRegions[2].segEnd);
                                                DebugWrite(1, msg);
                                            }
                                            // statIndex picks slot 2 of subRegions, whose
                                            // statistics the tests below read.
                                            statIndex = 2;
                                            StatMe(ref Amp, ref subRegions, ref subRegions[2].segBegin, ref subRegions[2].segEnd, ref statIndex, ref subRegions[2].count);
                                            if (gotdebug)
                                            {
                                                msg = "FRONT SPLIT" + Conversions.ToString(region) + " " + Conversions.ToString(subRegions[2].segBegin) + " : " + Conversions.ToString(subRegions[2].segEnd) + "  min: " + Strings.Format(subRegions[2].minimum, "0") + "  max: " + Strings.Format(subRegions[2].maximum, "0") + "  mean: " + Strings.Format(subRegions[2].mean, "0.0") + "  sd: " + Strings.Format(subRegions[2].stddev, "0.00") + "  %sd: " + Strings.Format(subRegions[2].pctsd, "0.00") + " skew: " + Strings.Format(subRegions[2].skew, "0.00") + " curt: " + Strings.Format(subRegions[2].curt, "0.00");
                                                DebugWrite(1, msg);
                                            }
                                            // Fresh 1-based arrays replace the whole segment's
                                            // copies. yValues now holds only the front piece, and
                                            // the residual loop reads it right after the fit.
                                            xValues = new double[subRegions[2].count + 1];
                                            yValues = new double[subRegions[2].count + 1];
                                            Array.Copy(Amp, subRegions[2].segBegin, yValues, 1, subRegions[2].count);
                                            for (pos = 0; pos <= subRegions[2].count - 1; pos++)
                                            {
                                                xValues[pos + 1] = subRegions[2].segBegin + pos;
                                            }
                                            // As with the whole segment, LSF receives a copy of
                                            // the count, so subRegions[2].count keeps its value.
                                            fitCount = subRegions[2].count;
                                            LSF(ref xValues, ref yValues, ref fitCount, ref intercept, ref slope, ref rSquared, ref fitStd);
                                            subRegions[2].slope = slope;
                                            subRegions[2].intercept = intercept;
                                            subRegions[2].rr = rSquared;
                                            subRegions[2].fitstd = fitStd;
                                            if (gotdebug)
                                            {
                                                msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[subRegions[2].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[subRegions[2].segEnd] / pts_per_min, "0.000") + "  slope: " + Strings.Format(subRegions[2].slope, "0.000000") + "  int: " + Strings.Format(subRegions[2].intercept, "0.0000") + "  r^2: " + Strings.Format(subRegions[2].rr, "0.0000");
                                                DebugWrite(1, msg);
                                            }
                                            // Counters restart for the front piece. Only its
                                            // over3Sd and pctsd decide whether it is saved.
                                            over1Sd = 0;
                                            over2Sd = 0;
                                            over3Sd = 0;
                                            indexOffset = subRegions[2].segBegin - 1;
                                            largestDev = 0d;
                                            // step is reused here as the point counter and ends at
                                            // count + 1, so the trim width it held is lost until
                                            // it is restored from trimWidth.
                                            for (step = 1; step <= subRegions[2].count; step++)
                                            {
                                                fitted = intercept + slope * (step + indexOffset);
                                                // Here the deviation is the plain distance of each
                                                // point from the piece's own line. It is tested
                                                // against the piece's raw stddev, not against the
                                                // smaller residual spread used for the whole
                                                // segment.
                                                deviation = Math.Abs(yValues[step] - fitted);
                                                if (deviation > 3d * subRegions[2].stddev)
                                                {
                                                    if (deviation > largestDev)
                                                    {
                                                        largestDev = deviation;
                                                    }
                                                    over1Sd = over1Sd + 1;
                                                    over2Sd = over2Sd + 1;
                                                    over3Sd = over3Sd + 1;
                                                }
                                                else if (deviation > 2d * subRegions[2].stddev)
                                                {
                                                    if (deviation > largestDev)
                                                    {
                                                        largestDev = deviation;
                                                    }
                                                    over2Sd = over2Sd + 1;
                                                    over1Sd = over1Sd + 1;
                                                }
                                                else if (deviation > subRegions[2].stddev)
                                                {
                                                    if (deviation > largestDev)
                                                    {
                                                        largestDev = deviation;
                                                    }
                                                    over1Sd = over1Sd + 1;
                                                }
                                            }
                                            if (gotdebug)
                                            {
                                                msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[subRegions[2].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[subRegions[2].segEnd] / pts_per_min, "0.000") + "  largest_deviation: " + Strings.Format(largestDev, "0.0000") + "  count: " + Conversions.ToString(subRegions[2].count) + "   >1 sd:  " + Conversions.ToString(over1Sd) + "   >2 sd:  " + Conversions.ToString(over2Sd) + "   >3 sd:  " + Conversions.ToString(over3Sd) + "\r\nfor NORMAL distribution expect:      >1 sd:  " + Conversions.ToString((int)Math.Round(subRegions[2].count / 3d)) + "   >2 sd:  " + Conversions.ToString((int)Math.Round(subRegions[2].count / 20d)) + "   >3 sd:  " + Conversions.ToString((int)Math.Round(subRegions[2].count / 400d));
                                                DebugWrite(1, msg);
                                            }
                                            // A split piece is accepted if its 3-sigma outliers do
                                            // not exceed count / 400 + 1 and its %sd is below the
                                            // unsplit segment's. Both pieces can be saved
                                            // independently.
                                            if (over3Sd <= (int)Math.Round(subRegions[2].count / 400d) + 1 && subRegions[2].pctsd < origPctSd)
                                            {
                                                // Slot 2 is saved through the same call used for
                                                // whole segments, with statIndex naming the slot.
                                                statIndex = 2;
                                                SaveEntireBLSegment(ref subRegions, ref statIndex, ref bl_region, ref bl_reg_index, ref pointCount, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref segmentSaved);
                                            }
                                            else if (gotdebug)
                                            {
                                                msg = "insufficient improvement in FRONT SPLIT sd & outliers to rescue";
                                                DebugWrite(1, msg);
                                            }
                                        }
                                        // The rear piece starts one trim width after the maximum.
                                        // If that leaves 2 * mCx01 points or fewer, the region
                                        // ends here, keeping only a front piece if one was saved.
                                        if (lregion[region].segEnd - trimWidth - lregion[region].maxloc <= 2 * mCx01)
                                        {
                                            continue;
                                        }
                                        // step was reused as the loop counter of the front-split
                                        // residual scan, so the trim width is restored from
                                        // trimWidth before the rear split is placed.
                                        step = trimWidth;
                                        // For example, maxloc 200, step 25 and segEnd 349 give a
                                        // rear piece from 225 to 349 of 125 points. The test above
                                        // passed because 349 - 25 - 200 = 124 exceeds 2 * mCx01.
                                        subRegions[3].maximum = -5e+30;
                                        subRegions[3].minimum = 5e+30;
                                        subRegions[3].segBegin = lregion[region].maxloc + step;
                                        subRegions[3].segEnd = lregion[region].segEnd;
                                        subRegions[3].count = subRegions[3].segEnd - subRegions[3].segBegin + 1;
                                        if (gotdebug)
                                        {
                                            msg = "REAR split segment: " + Conversions.ToString(region) + "  chopping out: " + Conversions.ToString(step) + "  points   Starting: " + Conversions.ToString(subRegions[3].segBegin) + "  Ending: " + Conversions.ToString(subRegions[3].segEnd);
                                            DebugWrite(1, msg);
                                        }
                                        // statIndex now names slot 3, so the rear piece gets
                                        // statistics of its own, apart from the front piece in
                                        // slot 2.
                                        statIndex = 3;
                                        StatMe(ref Amp, ref subRegions, ref subRegions[3].segBegin, ref subRegions[3].segEnd, ref statIndex, ref subRegions[3].count);
                                        if (gotdebug)
                                        {
                                            msg = "REAR SPLIT" + Conversions.ToString(region) + " " + Conversions.ToString(subRegions[3].segBegin) + " : " + Conversions.ToString(subRegions[3].segEnd) + "  min: " + Strings.Format(subRegions[3].minimum, "0") + "  max: " + Strings.Format(subRegions[3].maximum, "0") + "  mean: " + Strings.Format(subRegions[3].mean, "0.0") + "  sd: " + Strings.Format(subRegions[3].stddev, "0.00") + "  %sd: " + Strings.Format(subRegions[3].pctsd, "0.00") + " skew: " + Strings.Format(subRegions[3].skew, "0.00") + " curt: " + Strings.Format(subRegions[3].curt, "0.00");
                                            DebugWrite(1, msg);
                                        }
                                        // yValues is replaced by the rear piece, so the residual
                                        // loop below reads only the rear values.
                                        xValues = new double[subRegions[3].count + 1];
                                        yValues = new double[subRegions[3].count + 1];
                                        Array.Copy(Amp, subRegions[3].segBegin, yValues, 1, subRegions[3].count);
                                        for (pos = 0; pos <= subRegions[3].count - 1; pos++)
                                        {
                                            xValues[pos + 1] = subRegions[3].segBegin + pos;
                                        }
                                        fitCount = subRegions[3].count;
                                        LSF(ref xValues, ref yValues, ref fitCount, ref intercept, ref slope, ref rSquared, ref fitStd);
                                        subRegions[3].slope = slope;
                                        subRegions[3].intercept = intercept;
                                        subRegions[3].rr = rSquared;
                                        subRegions[3].fitstd = fitStd;
                                        if (gotdebug)
                                        {
                                            msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[subRegions[3].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[subRegions[3].segEnd] / pts_per_min, "0.000") + "  slope: " + Strings.Format(subRegions[3].slope, "0.000000") + "  int: " + Strings.Format(subRegions[3].intercept, "0.0000") + "  r^2: " + Strings.Format(subRegions[3].rr, "0.0000");
                                            DebugWrite(1, msg);
                                        }
                                        // Counters are cleared again so the rear piece is judged
                                        // on its own outliers, not on the front piece's tally.
                                        over1Sd = 0;
                                        over2Sd = 0;
                                        over3Sd = 0;
                                        indexOffset = subRegions[3].segBegin - 1;
                                        largestDev = 0d;
                                        for (step = 1; step <= subRegions[3].count; step++)
                                        {
                                            fitted = intercept + slope * (step + indexOffset);
                                            // Same raw-distance test as for the front piece, this
                                            // time against subRegions[3].stddev.
                                            deviation = Math.Abs(yValues[step] - fitted);
                                            if (deviation > 3d * subRegions[3].stddev)
                                            {
                                                if (deviation > largestDev)
                                                {
                                                    largestDev = deviation;
                                                }
                                                over1Sd = over1Sd + 1;
                                                over2Sd = over2Sd + 1;
                                                over3Sd = over3Sd + 1;
                                            }
                                            else if (deviation > 2d * subRegions[3].stddev)
                                            {
                                                if (deviation > largestDev)
                                                {
                                                    largestDev = deviation;
                                                }
                                                over2Sd = over2Sd + 1;
                                                over1Sd = over1Sd + 1;
                                            }
                                            else if (deviation > subRegions[3].stddev)
                                            {
                                                if (deviation > largestDev)
                                                {
                                                    largestDev = deviation;
                                                }
                                                over1Sd = over1Sd + 1;
                                            }
                                        }
                                        if (gotdebug)
                                        {
                                            msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[subRegions[3].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[subRegions[3].segEnd] / pts_per_min, "0.000") + "  largest_deviation: " + Strings.Format(largestDev, "0.0000") + "  count: " + Conversions.ToString(subRegions[3].count) + "   >1 sd:  " + Conversions.ToString(over1Sd) + "   >2 sd:  " + Conversions.ToString(over2Sd) + "   >3 sd:  " + Conversions.ToString(over3Sd) + "\r\nfor NORMAL distribution expect:      >1 sd:  " + Conversions.ToString((int)Math.Round(subRegions[3].count / 3d)) + "   >2 sd:  " + Conversions.ToString((int)Math.Round(subRegions[3].count / 20d)) + "   >3 sd:  " + Conversions.ToString((int)Math.Round(subRegions[3].count / 400d));
                                            DebugWrite(1, msg);
                                        }
                                        // The rear piece is judged by the same rule as the front,
                                        // against the unsplit segment's %sd. For example, 125
                                        // points allow round(0.3125) + 1 = 1 outlier beyond 3 sd.
                                        if (over3Sd <= (int)Math.Round(subRegions[3].count / 400d) + 1 && subRegions[3].pctsd < origPctSd)
                                        {
                                            statIndex = 3;
                                            SaveEntireBLSegment(ref subRegions, ref statIndex, ref bl_region, ref bl_reg_index, ref pointCount, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref segmentSaved);
                                        }
                                        else if (gotdebug)
                                        {
                                            msg = "insufficient improvement in REAR SPLIT sd & outliers to rescue";
                                            DebugWrite(1, msg);
                                        }
                                        // The unsplit segment is never saved once a split is
                                        // tried; only pieces that pass can be.
                                        continue;
                                    }
                                    // Reached after a front or rear trim. Statistics and the line
                                    // are recomputed on the shortened range.
                                    StatMe(ref Amp, ref lregion, ref lregion[region].segBegin, ref lregion[region].segEnd, ref region, ref lregion[region].count);
                                    if (gotdebug)
                                    {
                                        msg = "LREGION" + Conversions.ToString(region) + " " + Conversions.ToString(lregion[region].segBegin) + " : " + Conversions.ToString(lregion[region].segEnd) + "  min: " + Strings.Format(lregion[region].minimum, "0") + "  max: " + Strings.Format(lregion[region].maximum, "0") + "  mean: " + Strings.Format(lregion[region].mean, "0.0") + "  sd: " + Strings.Format(lregion[region].stddev, "0.00") + "  %sd: " + Strings.Format(lregion[region].pctsd, "0.00") + " skew: " + Strings.Format(lregion[region].skew, "0.00") + " curt: " + Strings.Format(lregion[region].curt, "0.00");
                                        DebugWrite(1, msg);
                                    }
                                    // The shortened range is copied afresh, because yValues still
                                    // holds the untrimmed segment.
                                    xValues = new double[lregion[region].count + 1];
                                    yValues = new double[lregion[region].count + 1];
                                    Array.Copy(Amp, lregion[region].segBegin, yValues, 1, lregion[region].count);
                                    for (pos = 0; pos <= lregion[region].count - 1; pos++)
                                    {
                                        xValues[pos + 1] = lregion[region].segBegin + pos;
                                    }
                                    fitCount = lregion[region].count;
                                    LSF(ref xValues, ref yValues, ref fitCount, ref intercept, ref slope, ref rSquared, ref fitStd);
                                    lregion[region].slope = slope;
                                    lregion[region].intercept = intercept;
                                    lregion[region].rr = rSquared;
                                    lregion[region].fitstd = fitStd;
                                    if (gotdebug)
                                    {
                                        msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[lregion[region].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[lregion[region].segEnd] / pts_per_min, "0.000") + "  slope: " + Strings.Format(lregion[region].slope, "0.000000") + "  int: " + Strings.Format(lregion[region].intercept, "0.0000") + "  r^2: " + Strings.Format(lregion[region].rr, "0.0000");
                                        DebugWrite(1, msg);
                                    }
                                    // The counters now describe the trimmed segment. over3Sd is
                                    // then compared with origOutliers, the count from before the
                                    // trim.
                                    over1Sd = 0;
                                    over2Sd = 0;
                                    over3Sd = 0;
                                    indexOffset = lregion[region].segBegin - 1;
                                    largestDev = 0d;
                                    for (step = 1; step <= lregion[region].count; step++)
                                    {
                                        fitted = intercept + slope * (step + indexOffset);
                                        deviation = Math.Abs(yValues[step] - fitted);
                                        // From here on, outliers are tested against the segment's
                                        // own raw stddev after the trim, not against the smaller
                                        // sdLimit used for the first count.
                                        if (deviation > 3d * lregion[region].stddev)
                                        {
                                            if (deviation > largestDev)
                                            {
                                                largestDev = deviation;
                                            }
                                            over1Sd = over1Sd + 1;
                                            over2Sd = over2Sd + 1;
                                            over3Sd = over3Sd + 1;
                                        }
                                        else if (deviation > 2d * lregion[region].stddev)
                                        {
                                            if (deviation > largestDev)
                                            {
                                                largestDev = deviation;
                                            }
                                            over2Sd = over2Sd + 1;
                                            over1Sd = over1Sd + 1;
                                        }
                                        else if (deviation > lregion[region].stddev)
                                        {
                                            if (deviation > largestDev)
                                            {
                                                largestDev = deviation;
                                            }
                                            over1Sd = over1Sd + 1;
                                        }
                                    }
                                    if (gotdebug)
                                    {
                                        msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[lregion[region].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[lregion[region].segEnd] / pts_per_min, "0.000") + "  largest_deviation: " + Strings.Format(largestDev, "0.0000") + "  count: " + Conversions.ToString(lregion[region].count) + "   >1 sd:  " + Conversions.ToString(over1Sd) + "   >2 sd:  " + Conversions.ToString(over2Sd) + "   >3 sd:  " + Conversions.ToString(over3Sd) + "\r\nfor NORMAL distribution expect:      >1 sd:  " + Conversions.ToString((int)Math.Round(lregion[region].count / 3d)) + "   >2 sd:  " + Conversions.ToString((int)Math.Round(lregion[region].count / 20d)) + "   >3 sd:  " + Conversions.ToString((int)Math.Round(lregion[region].count / 400d));
                                        DebugWrite(1, msg);
                                    }
                                    // Accepts the trimmed segment only if it improved on every
                                    // original measure (outliers, %sd, |skew|, |curt|) and stays
                                    // within absolute limits. Outliers must not exceed 3 + count /
                                    // 100, |skew| must be under 2 and |curt| under 3.5.
                                    if (over3Sd <= (int)Math.Round(3d + lregion[region].count / 100d) && over3Sd < origOutliers && lregion[region].pctsd < origPctSd && Math.Abs(lregion[region].skew) < 2d && Math.Abs(lregion[region].skew) < Math.Abs(origSkew) && Math.Abs(lregion[region].curt) < 3.5d && Math.Abs(lregion[region].curt) < Math.Abs(origCurt))
                                    {
                                        // For example, 225 points allow round(5.25) = 5 outliers
                                        // beyond 3 sd. A segment that had 6 before trimming and
                                        // has 5 now passes that part of the test.
                                        SaveEntireBLSegment(ref lregion, ref region, ref bl_region, ref bl_reg_index, ref pointCount, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref segmentSaved);
                                        continue;
                                    }
                                    // A second, larger trim is tried only if more than mCx01 +
                                    // outliers + 4 points remain.
                                    if (mCx01 + over3Sd + 4 < lregion[region].count)
                                    {
                                        // The high side is checked again with the trimmed
                                        // segment's statistics. If the low side now dominates, no
                                        // second trim is made and the segment is dropped at the
                                        // message below.
                                        if (lregion[region].maximum - lregion[region].mean > lregion[region].mean - lregion[region].minimum)
                                        {
                                            // The second width is a tenth of the already shortened
                                            // count. For example, 225 points give 22 after a first
                                            // trim of 25.
                                            tenth = lregion[region].count / 10;
                                            if (tenth > 4)
                                            {
                                                step = tenth;
                                            }
                                            else
                                            {
                                                step = 4;
                                            }
                                            // maxloc is read again here, after the StatMe call on
                                            // the trimmed range, so the position of the current
                                            // maximum decides which end loses step - 1 points.
                                            if (lregion[region].maxloc >= lregion[region].segEnd - step && lregion[region].count > mCx01 + over3Sd + step)
                                            {
                                                // Second try removes step points in total: step - 1
                                                // from the rear and 1 from the front. For example,
                                                // with count 120 and step 12, segEnd moves back 11,
                                                // segBegin moves forward 1, and count drops by 12.
                                                lregion[region].segEnd = lregion[region].segEnd - (step - 1);
                                                lregion[region].count = lregion[region].count - step;
                                                lregion[region].segBegin = lregion[region].segBegin + 1;
                                                lregion[region].minimum = 5e+50;
                                                lregion[region].maximum = -5e+50;
                                                if (gotdebug)
                                                {
                                                    msg = "2nd try: trim " + Conversions.ToString(step - 1) + "   maximum pts from rear + 1 from start";
                                                    DebugWrite(1, msg);
                                                }
                                            }
                                            else if (lregion[region].maxloc <= lregion[region].segBegin + step)
                                            {
                                                // Mirror of the rear case: step - 1 points come off
                                                // the front and 1 off the rear, so count still drops
                                                // by exactly step.
                                                lregion[region].segBegin = lregion[region].segBegin + (step - 1);
                                                lregion[region].count = lregion[region].count - step;
                                                lregion[region].segEnd = lregion[region].segEnd - 1;
                                                lregion[region].minimum = 5e+50;
                                                lregion[region].maximum = -5e+50;
                                                if (gotdebug)
                                                {
                                                    msg = "2nd try: trim " + Conversions.ToString(step - 1) + "   maximum pts from start + 1 from rear";
                                                    DebugWrite(1, msg);
                                                }
                                            }
                                            else
                                            {
                                                // These WHOOPS messages are written even when
                                                // gotdebug is false.
                                                msg = "WHOOPS: must split into 2 subregions to deal with outliers, aborting this region";
                                                DebugWrite(1, msg);
                                                continue;
                                            }
                                            // Statistics are recomputed a third time, on the range
                                            // left after both trims.
                                            StatMe(ref Amp, ref lregion, ref lregion[region].segBegin, ref lregion[region].segEnd, ref region, ref lregion[region].count);
                                            if (gotdebug)
                                            {
                                                msg = "LREGION" + Conversions.ToString(region) + " " + Conversions.ToString(lregion[region].segBegin) + " : " + Conversions.ToString(lregion[region].segEnd) + "  min: " + Strings.Format(lregion[region].minimum, "0") + "  max: " + Strings.Format(lregion[region].maximum, "0") + "  mean: " + Strings.Format(lregion[region].mean, "0.0") + "  sd: " + Strings.Format(lregion[region].stddev, "0.00") + "  %sd: " + Strings.Format(lregion[region].pctsd, "0.00") + " skew: " + Strings.Format(lregion[region].skew, "0.00") + " curt: " + Strings.Format(lregion[region].curt, "0.00");
                                                DebugWrite(1, msg);
                                            }
                                            // The Amp copy and x positions are rebuilt for the
                                            // twice-trimmed range before the fit that the outlier
                                            // loop below depends on.
                                            xValues = new double[lregion[region].count + 1];
                                            yValues = new double[lregion[region].count + 1];
                                            Array.Copy(Amp, lregion[region].segBegin, yValues, 1, lregion[region].count);
                                            for (pos = 0; pos <= lregion[region].count - 1; pos++)
                                            {
                                                xValues[pos + 1] = lregion[region].segBegin + pos;
                                            }
                                            fitCount = lregion[region].count;
                                            LSF(ref xValues, ref yValues, ref fitCount, ref intercept, ref slope, ref rSquared, ref fitStd);
                                            lregion[region].slope = slope;
                                            lregion[region].intercept = intercept;
                                            lregion[region].rr = rSquared;
                                            lregion[region].fitstd = fitStd;
                                            if (gotdebug)
                                            {
                                                msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[lregion[region].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[lregion[region].segEnd] / pts_per_min, "0.000") + "  slope: " + Strings.Format(lregion[region].slope, "0.000000") + "  int: " + Strings.Format(lregion[region].intercept, "0.0000") + "  r^2: " + Strings.Format(lregion[region].rr, "0.0000");
                                                DebugWrite(1, msg);
                                            }
                                            // Counters restart, so the test below judges only the
                                            // twice-trimmed segment against origOutliers and the
                                            // other values taken before any trim.
                                            over1Sd = 0;
                                            over2Sd = 0;
                                            over3Sd = 0;
                                            indexOffset = lregion[region].segBegin - 1;
                                            largestDev = 0d;
                                            for (step = 1; step <= lregion[region].count; step++)
                                            {
                                                fitted = intercept + slope * (step + indexOffset);
                                                deviation = Math.Abs(yValues[step] - fitted);
                                                if (deviation > 3d * lregion[region].stddev)
                                                {
                                                    if (deviation > largestDev)
                                                    {
                                                        largestDev = deviation;
                                                    }
                                                    over1Sd = over1Sd + 1;
                                                    over2Sd = over2Sd + 1;
                                                    over3Sd = over3Sd + 1;
                                                }
                                                else if (deviation > 2d * lregion[region].stddev)
                                                {
                                                    if (deviation > largestDev)
                                                    {
                                                        largestDev = deviation;
                                                    }
                                                    over2Sd = over2Sd + 1;
                                                    over1Sd = over1Sd + 1;
                                                }
                                                else if (deviation > lregion[region].stddev)
                                                {
                                                    if (deviation > largestDev)
                                                    {
                                                        largestDev = deviation;
                                                    }
                                                    over1Sd = over1Sd + 1;
                                                }
                                            }
                                            if (gotdebug)
                                            {
                                                msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[lregion[region].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[lregion[region].segEnd] / pts_per_min, "0.000") + "  largest_deviation: " + Strings.Format(largestDev, "0.0000") + "  count: " + Conversions.ToString(lregion[region].count) + "   >1 sd:  " + Conversions.ToString(over1Sd) + "   >2 sd:  " + Conversions.ToString(over2Sd) + "   >3 sd:  " + Conversions.ToString(over3Sd) + "\r\nfor NORMAL distribution expect:      >1 sd:  " + Conversions.ToString((int)Math.Round(lregion[region].count / 3d)) + "   >2 sd:  " + Conversions.ToString((int)Math.Round(lregion[region].count / 20d)) + "   >3 sd:  " + Conversions.ToString((int)Math.Round(lregion[region].count / 400d));
                                                DebugWrite(1, msg);
                                            }
                                            // Same test as the first retry, but the kurtosis limit
                                            // is relaxed from 3.5 to 5.
                                            if (over3Sd <= (int)Math.Round(3d + lregion[region].count / 100d) && over3Sd < origOutliers && lregion[region].pctsd < origPctSd && Math.Abs(lregion[region].skew) < 2d && Math.Abs(lregion[region].skew) < Math.Abs(origSkew) && Math.Abs(lregion[region].curt) < 5d && Math.Abs(lregion[region].curt) < Math.Abs(origCurt))
                                            {
                                                // Both results are kept as 0 or 1 ints so they can
                                                // be combined with a bitwise OR below.
                                                strictPass = 1;
                                            }
                                            else
                                            {
                                                strictPass = 0;
                                            }
                                            // Alternative acceptance for long, low-noise segments
                                            // when hist_offset exceeds 100. It needs more than 300
                                            // points, stddev under 10 and |skew| under 2, whatever
                                            // the outlier count.
                                            if (hist_offset > 100 && lregion[region].stddev < 10d && Math.Abs(lregion[region].skew) < 2d && lregion[region].count > 300)
                                            {
                                                // For example, with hist_offset 150, a 400-point
                                                // segment with stddev 8 and skew 1.5 passes here
                                                // even if it has 10 outliers beyond 3 sd.
                                                loosePass = 1;
                                            }
                                            else
                                            {
                                                loosePass = 0;
                                            }
                                            // Bitwise OR of two 0/1 flags; either pass is enough.
                                            if ((strictPass | loosePass) != 0)
                                            {
                                                // Saved through the same call as untrimmed segments,
                                                // so the stored range is the twice-trimmed one.
                                                SaveEntireBLSegment(ref lregion, ref region, ref bl_region, ref bl_reg_index, ref pointCount, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref segmentSaved);
                                                continue;
                                            }
                                            // Neither pass succeeded, so the segment is not saved
                                            // and the loop moves to the next contig.
                                            msg = "WHOOPS: 2nd try trimming still has too many outliers, abandon this bl region";
                                            DebugWrite(1, msg);
                                            continue;
                                        }
                                        // Reached when, after the first trim, the maximum no
                                        // longer lies farther from the mean than the minimum. The
                                        // segment is then dropped instead of being trimmed on the
                                        // low side.
                                        msg = "WHOOPS: trimming max pts doesn't get outliers minimzed, abandon this bl region";
                                        DebugWrite(1, msg);
                                        continue;
                                    }
                                    // Reached when the first trim fails its test and no more than
                                    // mCx01 + over3Sd + 4 points remain, too few for a second
                                    // trim.
                                    msg = "WHOOPS: trimming max but still have outliers, too few points remain so abandon this bl region";
                                    DebugWrite(1, msg);
                                    continue;
                                }
                                // Here the low side dominates. Only 2 points are trimmed, and only
                                // when the minimum sits exactly on a segment end.
                                if (lregion[region].minloc == lregion[region].segEnd)
                                {
                                    // For example, a segment from 100 to 349 with its minimum at
                                    // 349 becomes 100 to 347 with 248 points. The minimum and its
                                    // neighbour are cut.
                                    lregion[region].segEnd = lregion[region].segEnd - 2;
                                    lregion[region].count = lregion[region].count - 2;
                                    lregion[region].minimum = 5e+50;
                                    lregion[region].maximum = -5e+50;
                                    if (gotdebug)
                                    {
                                        msg = "trim2 minimum pts from rear and retry";
                                        DebugWrite(1, msg);
                                    }
                                }
                                else if (lregion[region].minloc == lregion[region].segBegin)
                                {
                                    // With the minimum at 100, the range from 100 to 349 becomes
                                    // 102 to 349.
                                    lregion[region].segBegin = lregion[region].segBegin + 2;
                                    lregion[region].count = lregion[region].count - 2;
                                    lregion[region].minimum = 5e+50;
                                    lregion[region].maximum = -5e+50;
                                    if (gotdebug)
                                    {
                                        msg = "trim2 minimum pts from start and retry";
                                        DebugWrite(1, msg);
                                    }
                                }
                                else
                                {
                                    // The minimum lies inside the segment, where a 2-point trim
                                    // from an end cannot remove it, so the segment is dropped.
                                    msg = "WHOOPS: must split into 2 subregions to deal with outliers, aborting this region";
                                    DebugWrite(1, msg);
                                    continue;
                                }
                                // Recomputes the statistics for the range left after the 2-point
                                // trim. The acceptance test below reads this slot's skew and curt.
                                StatMe(ref Amp, ref lregion, ref lregion[region].segBegin, ref lregion[region].segEnd, ref region, ref lregion[region].count);
                                if (gotdebug)
                                {
                                    msg = "LREGION" + Conversions.ToString(region) + " " + Conversions.ToString(lregion[region].segBegin) + " : " + Conversions.ToString(lregion[region].segEnd) + "  min: " + Strings.Format(lregion[region].minimum, "0") + "  max: " + Strings.Format(lregion[region].maximum, "0") + "  mean: " + Strings.Format(lregion[region].mean, "0.0") + "  sd: " + Strings.Format(lregion[region].stddev, "0.00") + "  %sd: " + Strings.Format(lregion[region].pctsd, "0.00") + " skew: " + Strings.Format(lregion[region].skew, "0.00") + " curt: " + Strings.Format(lregion[region].curt, "0.00");
                                    DebugWrite(1, msg);
                                }
                                xValues = new double[lregion[region].count + 1];
                                yValues = new double[lregion[region].count + 1];
                                Array.Copy(Amp, lregion[region].segBegin, yValues, 1, lregion[region].count);
                                for (pos = 0; pos <= lregion[region].count - 1; pos++)
                                {
                                    xValues[pos + 1] = lregion[region].segBegin + pos;
                                }
                                fitCount = lregion[region].count;
                                LSF(ref xValues, ref yValues, ref fitCount, ref intercept, ref slope, ref rSquared, ref fitStd);
                                lregion[region].slope = slope;
                                lregion[region].intercept = intercept;
                                lregion[region].rr = rSquared;
                                lregion[region].fitstd = fitStd;
                                if (gotdebug)
                                {
                                    msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[lregion[region].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[lregion[region].segEnd] / pts_per_min, "0.000") + "  slope: " + Strings.Format(lregion[region].slope, "0.000000") + "  int: " + Strings.Format(lregion[region].intercept, "0.0000") + "  r^2: " + Strings.Format(lregion[region].rr, "0.0000");
                                    DebugWrite(1, msg);
                                }
                                // Counters restart for the trimmed segment. Unlike the high-side
                                // path, the acceptance below does not compare with origOutliers.
                                over1Sd = 0;
                                over2Sd = 0;
                                over3Sd = 0;
                                indexOffset = lregion[region].segBegin - 1;
                                largestDev = 0d;
                                for (step = 1; step <= lregion[region].count; step++)
                                {
                                    fitted = intercept + slope * (step + indexOffset);
                                    deviation = Math.Abs(yValues[step] - fitted);
                                    if (deviation > 3d * lregion[region].stddev)
                                    {
                                        if (deviation > largestDev)
                                        {
                                            largestDev = deviation;
                                        }
                                        over1Sd = over1Sd + 1;
                                        over2Sd = over2Sd + 1;
                                        over3Sd = over3Sd + 1;
                                    }
                                    else if (deviation > 2d * lregion[region].stddev)
                                    {
                                        if (deviation > largestDev)
                                        {
                                            largestDev = deviation;
                                        }
                                        over2Sd = over2Sd + 1;
                                        over1Sd = over1Sd + 1;
                                    }
                                    else if (deviation > lregion[region].stddev)
                                    {
                                        if (deviation > largestDev)
                                        {
                                            largestDev = deviation;
                                        }
                                        over1Sd = over1Sd + 1;
                                    }
                                }
                                if (gotdebug)
                                {
                                    msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[lregion[region].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[lregion[region].segEnd] / pts_per_min, "0.000") + "  largest_deviation: " + Strings.Format(largestDev, "0.0000") + "  count: " + Conversions.ToString(lregion[region].count) + "   >1 sd:  " + Conversions.ToString(over1Sd) + "   >2 sd:  " + Conversions.ToString(over2Sd) + "   >3 sd:  " + Conversions.ToString(over3Sd) + "\r\nfor NORMAL distribution expect:      >1 sd:  " + Conversions.ToString((int)Math.Round(lregion[region].count / 3d)) + "   >2 sd:  " + Conversions.ToString((int)Math.Round(lregion[region].count / 20d)) + "   >3 sd:  " + Conversions.ToString((int)Math.Round(lregion[region].count / 400d));
                                    DebugWrite(1, msg);
                                }
                                // Operator precedence matters here: && binds tighter than |, so
                                // over3Sd < 2 alone is enough to accept. The skew and curt limits
                                // only apply to the branch with the count / 200 threshold.
                                if (over3Sd < 2 | over3Sd <= (int)Math.Round(lregion[region].count / 200d) && Math.Abs(lregion[region].skew) < 1.5d && Math.Abs(lregion[region].curt) < 1.5d)
                                {
                                    // For example, 600 points give round(3) = 3, so 3 outliers
                                    // beyond 3 sd pass only when |skew| and |curt| are both under
                                    // 1.5. A single outlier passes with any shape.
                                    SaveEntireBLSegment(ref lregion, ref region, ref bl_region, ref bl_reg_index, ref pointCount, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref segmentSaved);
                                    continue;
                                }
                                // Reached when 2 or more outliers remain and either they exceed
                                // round(count / 200) or |skew| or |curt| is 1.5 or more.
                                msg = "WHOOPS: trimming 2 max pts doesn't get outliers below 2, abandon this bl region";
                                DebugWrite(1, msg);
                                continue;
                            }
                            // Reached when 3-sigma outliers are at or below the threshold above.
                            // The shape was already judged poor, so it also needs >2-sigma points
                            // at no more than count / 15.
                            if (over3Sd <= (int)Math.Round(lregion[region].count / 200d) && over2Sd <= (int)Math.Round(lregion[region].count / 15d))
                            {
                                // For example, 300 points allow round(1.5) = 2 outliers beyond 3
                                // sd and round(20) = 20 beyond 2 sd. 100 points allow round(0.5) =
                                // 0, so any 3-sigma point drops a 100-point segment here.
                                SaveEntireBLSegment(ref lregion, ref region, ref bl_region, ref bl_reg_index, ref pointCount, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref segmentSaved);
                                continue;
                            }
                            // The outlier counts are above those limits, so the segment is dropped
                            // without any trim.
                            msg = "WHOOPS: too many outliers or region too small, abandon this bl region";
                            DebugWrite(1, msg);
                            continue;
                        }
                        // Same precedence as above: over3Sd < 2 accepts without the length check.
                        // The pts_per_min / 20 length requirement only guards the count / 200
                        // branch. If this test fails, control falls through to the lenient shape
                        // test near the end of the loop.
                        if (over3Sd < 2 | over3Sd <= 1 + (int)Math.Round(lregion[region].count / 200d) && lregion[region].count >= (int)Math.Round(pts_per_min / 20d))
                        {
                            // The two branches are complements, so exactly one runs.
                            if (over3Sd == 0 && Math.Abs(lregion[region].curt) <= 1.25)
                            {
                                // Reaching here needs over3Sd under 2, or within 1 + count / 200
                                // with at least round(pts_per_min / 20) points; for example,
                                // pts_per_min 600 requires 30. This save has no continue of its
                                // own, so control runs to the end of the shape block and leaves
                                // through the segmentSaved check.
                                SaveEntireBLSegment(ref lregion, ref region, ref bl_region, ref bl_reg_index, ref pointCount, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref segmentSaved);
                            }
                            else if (over3Sd > 0 | Math.Abs(lregion[region].curt) > 1.25)
                            {
                                // This branch runs when there is any 3-sigma outlier or |curt|
                                // above 1.25. Every path inside it ends in continue, either after
                                // a save or after the segment is dropped.
                                bool acceptedBySd = false;
                                // A noisier-shaped segment is still accepted if its stddev is at
                                // most 1.2 times that of any segment already saved. For example, a
                                // saved stddev of 10 admits up to 12. This can only apply after a
                                // longer contig has been saved.
                                if (region > 1 && bl_reg_index > 0)
                                {
                                    // bl_region can include segments saved by earlier calls,
                                    // because bl_reg_index is never reset here and bl_region is
                                    // only regrown, not made new, when it is above 0. The first
                                    // close match ends the search, so the segment is saved at most
                                    // once.
                                    for (pos = 1; pos <= bl_reg_index; pos++)
                                    {
                                        if (1.2 * bl_region[pos].stddev >= lregion[region].stddev)
                                        {
                                            if (gotdebug)
                                            {
                                                msg = "accept lregion[ " + Conversions.ToString(region) + " ] 'cause close enuf to stddev of bl_region[ " + Conversions.ToString(pos) + " ]";
                                                DebugWrite(1, msg);
                                            }
                                            SaveEntireBLSegment(ref lregion, ref region, ref bl_region, ref bl_reg_index, ref pointCount, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref segmentSaved);
                                            acceptedBySd = true;
                                            break;
                                        }
                                    }
                                }
                                if (acceptedBySd)
                                {
                                    // The segment was saved by the stddev comparison, so none of
                                    // the trims below are tried.
                                    continue;
                                }
                                // The ratio test needs mean > minimum to avoid dividing by zero. A
                                // high side more than 1.2 times the low side counts as a peak to
                                // be trimmed.
                                if (lregion[region].maximum - lregion[region].mean > lregion[region].mean - lregion[region].minimum && lregion[region].mean - lregion[region].minimum > 0d && (lregion[region].maximum - lregion[region].mean) / (lregion[region].mean - lregion[region].minimum) > 1.2d)
                                {
                                    // Rear trims need a rising fit (slope > 0.5) and front trims a
                                    // falling one (slope < -0.5), so the maximum lies in the
                                    // direction the line is heading.
                                    if (lregion[region].maxloc == lregion[region].segEnd && lregion[region].slope > 0.5d)
                                    {
                                        // For example, a rising segment (slope 0.8) from 100 to
                                        // 349 with its maximum exactly at 349 becomes 100 to 347.
                                        lregion[region].segEnd = lregion[region].segEnd - 2;
                                        lregion[region].count = lregion[region].count - 2;
                                        lregion[region].minimum = 5e+50;
                                        lregion[region].maximum = -5e+50;
                                        if (gotdebug)
                                        {
                                            msg = "trim2 maximum pts from rear and retry";
                                            DebugWrite(1, msg);
                                        }
                                    }
                                    else if (lregion[region].maxloc >= lregion[region].segEnd - 4 && lregion[region].count > mCx01 + over3Sd + 4 && lregion[region].slope > 0.5d)
                                    {
                                        // For example, with segEnd 349 a maximum at 345 to 348
                                        // triggers a 4-point trim to end at 345, provided more
                                        // than mCx01 + over3Sd + 4 points remain.
                                        lregion[region].segEnd = lregion[region].segEnd - 4;
                                        lregion[region].count = lregion[region].count - 4;
                                        lregion[region].minimum = 5e+50;
                                        lregion[region].maximum = -5e+50;
                                        if (gotdebug)
                                        {
                                            msg = "trim4 maximum pts from rear and retry";
                                            DebugWrite(1, msg);
                                        }
                                    }
                                    else if (lregion[region].maxloc == lregion[region].segBegin && lregion[region].slope < -0.5d)
                                    {
                                        // The front cases mirror the rear ones and need a falling
                                        // fit. A maximum at the start with a flat or rising fit
                                        // matches none of the four trims and goes to the split.
                                        lregion[region].segBegin = lregion[region].segBegin + 2;
                                        lregion[region].count = lregion[region].count - 2;
                                        lregion[region].minimum = 5e+50;
                                        lregion[region].maximum = -5e+50;
                                        if (gotdebug)
                                        {
                                            msg = "trim2 maximum pts from start and retry";
                                            DebugWrite(1, msg);
                                        }
                                    }
                                    else if (lregion[region].maxloc <= lregion[region].segBegin + 4 && lregion[region].count > mCx01 + over3Sd + 4 && lregion[region].slope < -0.5d)
                                    {
                                        // For example, segBegin 100 with the maximum at 101 to 104
                                        // moves the start to 104.
                                        lregion[region].segBegin = lregion[region].segBegin + 4;
                                        lregion[region].count = lregion[region].count - 4;
                                        lregion[region].minimum = 5e+50;
                                        lregion[region].maximum = -5e+50;
                                        if (gotdebug)
                                        {
                                            msg = "trim4 maximum pts from start and retry";
                                            DebugWrite(1, msg);
                                        }
                                    }
                                    else
                                    {
                                        // This split repeats the earlier front/rear split but uses
                                        // the current segment statistics. origPctSd still holds
                                        // the value captured before any trimming.
                                        subRegions = (Statistics[])Utils.CopyArray(subRegions, new Statistics[4]);
                                        // lregion[region] has not been trimmed on this path, so
                                        // the width is a tenth of the full contig length, never
                                        // under 4 points.
                                        tenth = lregion[region].count / 10;
                                        if (tenth > 4)
                                        {
                                            step = tenth;
                                        }
                                        else
                                        {
                                            step = 4;
                                        }
                                        trimWidth = step;
                                        // For example, segBegin 100, maxloc 300 and step 30 give a
                                        // front piece from 100 to 270 of 171 points, which is kept
                                        // when 170 exceeds 2 * mCx01.
                                        if (lregion[region].maxloc - step - lregion[region].segBegin > 2 * mCx01)
                                        {
                                            subRegions[2].maximum = -5e+30;
                                            subRegions[2].minimum = 5e+30;
                                            subRegions[2].segBegin = lregion[region].segBegin;
                                            subRegions[2].segEnd = lregion[region].maxloc - step;
                                            subRegions[2].count = subRegions[2].segEnd - subRegions[2].segBegin + 1;
                                            if (gotdebug)
                                            {
                                                msg = "FRONT split segment: " + Conversions.ToString(region) + "  chopping out: " + Conversions.ToString(step) + "  points   Starting: " + Conversions.ToString(subRegions[2].segBegin) + "  Ending: " + Conversions.ToString(subRegions[2].segEnd);
                                                DebugWrite(1, msg);
                                            }
                                            statIndex = 2;
                                            StatMe(ref Amp, ref subRegions, ref subRegions[2].segBegin, ref subRegions[2].segEnd, ref statIndex, ref subRegions[2].count);
                                            if (gotdebug)
                                            {
                                                msg = "FRONT SPLIT" + Conversions.ToString(region) + " " + Conversions.ToString(subRegions[2].segBegin) + " : " + Conversions.ToString(subRegions[2].segEnd) + "  min: " + Strings.Format(subRegions[2].minimum, "0") + "  max: " + Strings.Format(subRegions[2].maximum, "0") + "  mean: " + Strings.Format(subRegions[2].mean, "0.0") + "  sd: " + Strings.Format(subRegions[2].stddev, "0.00") + "  %sd: " + Strings.Format(subRegions[2].pctsd, "0.00") + " skew: " + Strings.Format(subRegions[2].skew, "0.00") + " curt: " + Strings.Format(subRegions[2].curt, "0.00");
                                                DebugWrite(1, msg);
                                            }
                                            xValues = new double[subRegions[2].count + 1];
                                            yValues = new double[subRegions[2].count + 1];
                                            Array.Copy(Amp, subRegions[2].segBegin, yValues, 1, subRegions[2].count);
                                            for (pos = 0; pos <= subRegions[2].count - 1; pos++)
                                            {
                                                xValues[pos + 1] = subRegions[2].segBegin + pos;
                                            }
                                            fitCount = subRegions[2].count;
                                            LSF(ref xValues, ref yValues, ref fitCount, ref intercept, ref slope, ref rSquared, ref fitStd);
                                            subRegions[2].slope = slope;
                                            subRegions[2].intercept = intercept;
                                            subRegions[2].rr = rSquared;
                                            subRegions[2].fitstd = fitStd;
                                            if (gotdebug)
                                            {
                                                msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[subRegions[2].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[subRegions[2].segEnd] / pts_per_min, "0.000") + "  slope: " + Strings.Format(subRegions[2].slope, "0.000000") + "  int: " + Strings.Format(subRegions[2].intercept, "0.0000") + "  r^2: " + Strings.Format(subRegions[2].rr, "0.0000");
                                                DebugWrite(1, msg);
                                            }
                                            // Counters restart for this front piece. They last
                                            // held the whole segment's tally.
                                            over1Sd = 0;
                                            over2Sd = 0;
                                            over3Sd = 0;
                                            indexOffset = subRegions[2].segBegin - 1;
                                            largestDev = 0d;
                                            for (step = 1; step <= subRegions[2].count; step++)
                                            {
                                                fitted = intercept + slope * (step + indexOffset);
                                                deviation = Math.Abs(yValues[step] - fitted);
                                                if (deviation > 3d * subRegions[2].stddev)
                                                {
                                                    if (deviation > largestDev)
                                                    {
                                                        largestDev = deviation;
                                                    }
                                                    over1Sd = over1Sd + 1;
                                                    over2Sd = over2Sd + 1;
                                                    over3Sd = over3Sd + 1;
                                                }
                                                else if (deviation > 2d * subRegions[2].stddev)
                                                {
                                                    if (deviation > largestDev)
                                                    {
                                                        largestDev = deviation;
                                                    }
                                                    over2Sd = over2Sd + 1;
                                                    over1Sd = over1Sd + 1;
                                                }
                                                else if (deviation > subRegions[2].stddev)
                                                {
                                                    if (deviation > largestDev)
                                                    {
                                                        largestDev = deviation;
                                                    }
                                                    over1Sd = over1Sd + 1;
                                                }
                                            }
                                            if (gotdebug)
                                            {
                                                msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[subRegions[2].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[subRegions[2].segEnd] / pts_per_min, "0.000") + "  largest_deviation: " + Strings.Format(largestDev, "0.0000") + "  count: " + Conversions.ToString(subRegions[2].count) + "   >1 sd:  " + Conversions.ToString(over1Sd) + "   >2 sd:  " + Conversions.ToString(over2Sd) + "   >3 sd:  " + Conversions.ToString(over3Sd) + "\r\nfor NORMAL distribution expect:      >1 sd:  " + Conversions.ToString((int)Math.Round(subRegions[2].count / 3d)) + "   >2 sd:  " + Conversions.ToString((int)Math.Round(subRegions[2].count / 20d)) + "   >3 sd:  " + Conversions.ToString((int)Math.Round(subRegions[2].count / 400d));
                                                DebugWrite(1, msg);
                                            }
                                            // For example, a 171-point front piece allows
                                            // round(0.4275) + 1 = 1 outlier beyond 3 sd. Its %sd
                                            // must also beat origPctSd, which here is the whole
                                            // untrimmed segment's value.
                                            if (over3Sd <= (int)Math.Round(subRegions[2].count / 400d) + 1 && subRegions[2].pctsd < origPctSd)
                                            {
                                                statIndex = 2;
                                                SaveEntireBLSegment(ref subRegions, ref statIndex, ref bl_region, ref bl_reg_index, ref pointCount, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref segmentSaved);
                                            }
                                            else if (gotdebug)
                                            {
                                                msg = "insufficient improvement in FRONT SPLIT sd & outliers to rescue";
                                                DebugWrite(1, msg);
                                            }
                                        }
                                        // For example, segEnd 399, maxloc 300 and width 30 leave
                                        // 69, so a rear piece is made only if 69 exceeds 2 *
                                        // mCx01.
                                        if (lregion[region].segEnd - trimWidth - lregion[region].maxloc <= 2 * mCx01)
                                        {
                                            continue;
                                        }
                                        step = trimWidth;
                                        subRegions[3].maximum = -5e+30;
                                        subRegions[3].minimum = 5e+30;
                                        subRegions[3].segBegin = lregion[region].maxloc + step;
                                        subRegions[3].segEnd = lregion[region].segEnd;
                                        subRegions[3].count = subRegions[3].segEnd - subRegions[3].segBegin + 1;
                                        if (gotdebug)
                                        {
                                            msg = "REAR split segment: " + Conversions.ToString(region) + "  chopping out: " + Conversions.ToString(step) + "  points   Starting: " + Conversions.ToString(subRegions[3].segBegin) + "  Ending: " + Conversions.ToString(subRegions[3].segEnd);
                                            DebugWrite(1, msg);
                                        }
                                        statIndex = 3;
                                        // statIndex 3 names the rear slot, both for StatMe and for
                                        // the save below.
                                        StatMe(ref Amp, ref subRegions, ref subRegions[3].segBegin, ref subRegions[3].segEnd, ref statIndex, ref subRegions[3].count);
                                        if (gotdebug)
                                        {
                                            msg = "REAR SPLIT" + Conversions.ToString(region) + " " + Conversions.ToString(subRegions[3].segBegin) + " : " + Conversions.ToString(subRegions[3].segEnd) + "  min: " + Strings.Format(subRegions[3].minimum, "0") + "  max: " + Strings.Format(subRegions[3].maximum, "0") + "  mean: " + Strings.Format(subRegions[3].mean, "0.0") + "  sd: " + Strings.Format(subRegions[3].stddev, "0.00") + "  %sd: " + Strings.Format(subRegions[3].pctsd, "0.00") + " skew: " + Strings.Format(subRegions[3].skew, "0.00") + " curt: " + Strings.Format(subRegions[3].curt, "0.00");
                                            DebugWrite(1, msg);
                                        }
                                        xValues = new double[subRegions[3].count + 1];
                                        yValues = new double[subRegions[3].count + 1];
                                        Array.Copy(Amp, subRegions[3].segBegin, yValues, 1, subRegions[3].count);
                                        for (pos = 0; pos <= subRegions[3].count - 1; pos++)
                                        {
                                            xValues[pos + 1] = subRegions[3].segBegin + pos;
                                        }
                                        fitCount = subRegions[3].count;
                                        LSF(ref xValues, ref yValues, ref fitCount, ref intercept, ref slope, ref rSquared, ref fitStd);
                                        subRegions[3].slope = slope;
                                        subRegions[3].intercept = intercept;
                                        subRegions[3].rr = rSquared;
                                        subRegions[3].fitstd = fitStd;
                                        if (gotdebug)
                                        {
                                            msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[subRegions[3].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[subRegions[3].segEnd] / pts_per_min, "0.000") + "  slope: " + Strings.Format(subRegions[3].slope, "0.000000") + "  int: " + Strings.Format(subRegions[3].intercept, "0.0000") + "  r^2: " + Strings.Format(subRegions[3].rr, "0.0000");
                                            DebugWrite(1, msg);
                                        }
                                        // Counters restart so the rear piece is judged only on its
                                        // own points.
                                        over1Sd = 0;
                                        over2Sd = 0;
                                        over3Sd = 0;
                                        indexOffset = subRegions[3].segBegin - 1;
                                        largestDev = 0d;
                                        for (step = 1; step <= subRegions[3].count; step++)
                                        {
                                            fitted = intercept + slope * (step + indexOffset);
                                            deviation = Math.Abs(yValues[step] - fitted);
                                            if (deviation > 3d * subRegions[3].stddev)
                                            {
                                                if (deviation > largestDev)
                                                {
                                                    largestDev = deviation;
                                                }
                                                over1Sd = over1Sd + 1;
                                                over2Sd = over2Sd + 1;
                                                over3Sd = over3Sd + 1;
                                            }
                                            else if (deviation > 2d * subRegions[3].stddev)
                                            {
                                                if (deviation > largestDev)
                                                {
                                                    largestDev = deviation;
                                                }
                                                over2Sd = over2Sd + 1;
                                                over1Sd = over1Sd + 1;
                                            }
                                            else if (deviation > subRegions[3].stddev)
                                            {
                                                if (deviation > largestDev)
                                                {
                                                    largestDev = deviation;
                                                }
                                                over1Sd = over1Sd + 1;
                                            }
                                        }
                                        if (gotdebug)
                                        {
                                            msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[subRegions[3].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[subRegions[3].segEnd] / pts_per_min, "0.000") + "  largest_deviation: " + Strings.Format(largestDev, "0.0000") + "  count: " + Conversions.ToString(subRegions[3].count) + "   >1 sd:  " + Conversions.ToString(over1Sd) + "   >2 sd:  " + Conversions.ToString(over2Sd) + "   >3 sd:  " + Conversions.ToString(over3Sd) + "\r\nfor NORMAL distribution expect:      >1 sd:  " + Conversions.ToString((int)Math.Round(subRegions[3].count / 3d)) + "   >2 sd:  " + Conversions.ToString((int)Math.Round(subRegions[3].count / 20d)) + "   >3 sd:  " + Conversions.ToString((int)Math.Round(subRegions[3].count / 400d));
                                            DebugWrite(1, msg);
                                        }
                                        // For example, a 100-point rear piece allows round(0.25) +
                                        // 1 = 1 outlier beyond 3 sd.
                                        if (over3Sd <= (int)Math.Round(subRegions[3].count / 400d) + 1 && subRegions[3].pctsd < origPctSd)
                                        {
                                            statIndex = 3;
                                            SaveEntireBLSegment(ref subRegions, ref statIndex, ref bl_region, ref bl_reg_index, ref pointCount, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref segmentSaved);
                                        }
                                        else if (gotdebug)
                                        {
                                            msg = "insufficient improvement in REAR SPLIT sd & outliers to rescue";
                                            DebugWrite(1, msg);
                                        }
                                        // Ends this contig. If neither piece passed, nothing from
                                        // it is saved.
                                        continue;
                                    }
                                    // Reached only after one of the 2- or 4-point trims, so the
                                    // statistics and the fit are redone for the shortened range.
                                    StatMe(ref Amp, ref lregion, ref lregion[region].segBegin, ref lregion[region].segEnd, ref region, ref lregion[region].count);
                                    if (gotdebug)
                                    {
                                        msg = "LREGION" + Conversions.ToString(region) + " " + Conversions.ToString(lregion[region].segBegin) + " : " + Conversions.ToString(lregion[region].segEnd) + "  min: " + Strings.Format(lregion[region].minimum, "0") + "  max: " + Strings.Format(lregion[region].maximum, "0") + "  mean: " + Strings.Format(lregion[region].mean, "0.0") + "  sd: " + Strings.Format(lregion[region].stddev, "0.00") + "  %sd: " + Strings.Format(lregion[region].pctsd, "0.00") + " skew: " + Strings.Format(lregion[region].skew, "0.00") + " curt: " + Strings.Format(lregion[region].curt, "0.00");
                                        DebugWrite(1, msg);
                                    }
                                    xValues = new double[lregion[region].count + 1];
                                    yValues = new double[lregion[region].count + 1];
                                    Array.Copy(Amp, lregion[region].segBegin, yValues, 1, lregion[region].count);
                                    for (pos = 0; pos <= lregion[region].count - 1; pos++)
                                    {
                                        xValues[pos + 1] = lregion[region].segBegin + pos;
                                    }
                                    fitCount = lregion[region].count;
                                    LSF(ref xValues, ref yValues, ref fitCount, ref intercept, ref slope, ref rSquared, ref fitStd);
                                    lregion[region].slope = slope;
                                    lregion[region].intercept = intercept;
                                    lregion[region].rr = rSquared;
                                    lregion[region].fitstd = fitStd;
                                    if (gotdebug)
                                    {
                                        msg = "fit" + Conversions.ToString(region) + " " + Strings.Format(RT[lregion[region].segBegin] / pts_per_min, "0.000") + " : " + Strings.Format(RT[lregion[region].segEnd] / pts_per_min, "0.000") + "  slope: " + Strings.Format(lregion[region].slope, "0.000000") + "  int: " + Strings.Format(lregion[region].intercept, "0.0000") + "  r^2: " + Strings.Format(lregion[region].rr, "0.0000");
                                        DebugWrite(1, msg);
                                    }
                                    // After a 2- or 4-point trim, the segment is kept only if
                                    // |curt| is under 1.5 and %sd stays under 1.5 times the
                                    // original. Otherwise it is dropped without a message.
                                    if (!(Math.Abs(lregion[region].curt) < 1.5d) || !(lregion[region].pctsd < 1.5 * origPctSd))
                                    {
                                        continue;
                                    }
                                    if (gotdebug)
                                    {
                                        msg = "trim succeeds";
                                        DebugWrite(1, msg);
                                    }
                                    // For example, origPctSd 12 allows a %sd up to just under 18,
                                    // so a trim can be accepted even though %sd rose.
                                    SaveEntireBLSegment(ref lregion, ref region, ref bl_region, ref bl_reg_index, ref pointCount, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref segmentSaved);
                                    continue;
                                }
                                // No dominant high side: the segment is kept when the high-to-low
                                // spread ratio is at most 1.2 and the mean is above the minimum.
                                if (!(lregion[region].mean - lregion[region].minimum > 0d) || !((lregion[region].maximum - lregion[region].mean) / (lregion[region].mean - lregion[region].minimum) <= 1.2d))
                                {
                                    // A segment whose mean equals its minimum fails the first test
                                    // and is dropped without dividing. For example, max 115, mean
                                    // 110 and min 100 give 5 / 10 = 0.5, and the segment is saved.
                                    continue;
                                }
                                SaveEntireBLSegment(ref lregion, ref region, ref bl_region, ref bl_reg_index, ref pointCount, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref segmentSaved);
                                continue;
                            }
                        }
                    }
                    else if (Math.Abs(lregion[region].skew) < 1d && Math.Abs(lregion[region].curt) < 1d && over2Sd < (int)Math.Round(lregion[region].count / 15d) && over3Sd < (int)Math.Round(lregion[region].count / 200d))
                    {
                        // This branch runs when no value crossed the shape block's limits yet the
                        // first acceptance failed, as with a value exactly on a limit. It saves
                        // only when |skew| and |curt| are under 1 and both outlier counts are
                        // strictly below their rounded limits. For example, 300 points need at
                        // most 19 beyond 2 sd and at most 1 beyond 3 sd.
                        if (gotdebug)
                        {
                            msg = "reasonable distribution >2 & >3 sigma values";
                            DebugWrite(1, msg);
                        }
                        SaveEntireBLSegment(ref lregion, ref region, ref bl_region, ref bl_reg_index, ref pointCount, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref segmentSaved);
                    }
                    // Any save in this iteration, including a saved split piece, skips the lenient
                    // test below.
                    if (segmentSaved)
                    {
                        continue;
                    }
                    // Last-chance acceptance with wide limits. For example, skew 3 and curt 10
                    // give a product of 30 and pass, while skew 3.9 and curt 12.9 fail on curt.
                    if (Math.Abs(lregion[region].skew) < 4d && Math.Abs(lregion[region].curt) < 12.5d && Math.Abs(lregion[region].skew * lregion[region].curt) < 50d)
                    {
                        // Only paths that end without continue get this far: the shape block when
                        // its over3Sd test fails, or the boundary branch above when it does not
                        // save.
                        SaveEntireBLSegment(ref lregion, ref region, ref bl_region, ref bl_reg_index, ref pointCount, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref segmentSaved);
                    }
                    else if (gotdebug)
                    {
                        // over1Sd here is from whichever outlier count ran last for this segment.
                        msg = "FAILED " + Conversions.ToString(over1Sd) + "  lregion" + Conversions.ToString(region) + "  points NOT entered to GC_Baseline array;  bad skew or curt or %sd";
                        DebugWrite(1, msg);
                        DebugWrite(1);
                    }
                }
                // Trims both arrays to the slots in use plus one spare.
                lregion = (Statistics[])Utils.CopyArray(lregion, new Statistics[lr_count + 1 + 1]);
                // lr_count is assigned only inside the contig loop. When every contig was too
                // short, it still holds its value from before this call, and lregion is sized from
                // that.
                bl_region = (Statistics[])Utils.CopyArray(bl_region, new Statistics[bl_reg_index + 1 + 1]);
                // The test uses the running bl_reg_index, which includes segments saved by earlier
                // calls. The summary below therefore also runs when this call saved none but
                // earlier ones did.
                if (bl_reg_index > 0)
                {
                    // pointCount is recounted here as the total length of all saved segments, for
                    // the debug report.
                    order = new int[bl_reg_index + 1];
                    sortKeys = new double[bl_reg_index + 1];
                    pointCount = 0;
                    for (index = 1; index <= bl_reg_index; index++)
                    {
                        order[index] = index;
                        // Keys are segment minima, sorted together with order, so order[1] names
                        // the segment read as having the lowest minimum.
                        sortKeys[index] = bl_region[index].minimum;
                        pointCount = pointCount + bl_region[index].count;
                    }
                    // Sorts by segment minimum so slot 1 is read as the lowest baseline minimum.
                    // It is used only in the debug report.
                    Array.Sort(sortKeys, order);
                    minValue = sortKeys[1];
                    // minValue and minLocation feed only the debug message below.
                    minLocation = bl_region[order[1]].minloc;
                    if (gotdebug)
                    {
                        msg = "Entered " + Conversions.ToString(pointCount) + "  points to GC_Baseline()    minval: " + Strings.Format(minValue, "0") + "   minloc: " + Conversions.ToString(minLocation) + "   max_slope: " + Strings.Format(bl_slope_max, "0.000000") + "   min_slope: " + Strings.Format(bl_slope_min, "0.000000");
                        DebugWrite(1, msg);
                    }
                    // sorted_bl_regions lists saved segments in time order by start index, for use
                    // outside this method.
                    sorted_bl_regions = new int[bl_reg_index + 1];
                    sortKeys = new double[bl_reg_index + 1];
                    for (index = 1; index <= bl_reg_index; index++)
                    {
                        sorted_bl_regions[index] = index;
                        sortKeys[index] = bl_region[index].segBegin;
                    }
                    Array.Sort(sortKeys, sorted_bl_regions);
                    bl_total_count = 0;
                    avg_baseline = 0d;
                    // Baseline points are those flagged in GC_Baseline, which includes flags set
                    // by any earlier call.
                    for (index = 1; index <= maxCount; index++)
                    {
                        // avg_baseline first holds the sum of the flagged Amp values and becomes
                        // their mean below.
                        if (GC_Baseline[index])
                        {
                            bl_total_count = bl_total_count + 1;
                            avg_baseline = avg_baseline + Amp[index];
                        }
                    }
                    // The average is published only when at least a third of all points are
                    // baseline. For example, 3000 points need 1000. Otherwise avg_baseline is 0
                    // and b_baseline_available is left unchanged.
                    if (bl_total_count >= maxCount / 3d)
                    {
                        avg_baseline = avg_baseline / bl_total_count;
                        // b_baseline_available is only ever set to true in this method, never
                        // cleared.
                        b_baseline_available = true;
                    }
                    else
                    {
                        avg_baseline = 0d;
                    }
                    // Baseline points are packed into 1-based arrays, with x as the Amp index, so
                    // one fit and one StatMe cover them all.
                    xValues = new double[bl_total_count + 1];
                    yValues = new double[bl_total_count + 1];
                    // pos counts packed points and ends equal to bl_total_count, because both
                    // loops test the same flags.
                    pos = 0;
                    for (index = 1; index <= maxCount; index++)
                    {
                        if (GC_Baseline[index])
                        {
                            pos = pos + 1;
                            xValues[pos] = index;
                            // x is the Amp index, so the fit below uses the same coordinates as
                            // the per-segment fits.
                            yValues[pos] = Amp[index];
                        }
                    }
                    // Slot 1 of a fresh subRegions array now describes the packed baseline points.
                    // Its segBegin and segEnd are positions in yValues, not Amp indices.
                    subRegions = new Statistics[2];
                    subRegions[1].segBegin = 1;
                    subRegions[1].segEnd = pos;
                    subRegions[1].count = bl_total_count;
                    subRegions[1].maximum = -5e+50;
                    subRegions[1].minimum = 5e+50;
                    statFirst = 1;
                    statIndex = 1;
                    // pos equals bl_total_count here and serves as both the last index and the
                    // count.
                    StatMe(ref yValues, ref subRegions, ref statFirst, ref pos, ref statIndex, ref pos);
                    // The spread of all baseline points about their mean. A sloping baseline
                    // therefore inflates it.
                    sd_from_baseline = subRegions[1].stddev;
                    // The intercept and slope of this fit appear only in debug messages.
                    // sd_from_baseline comes from StatMe above, not from this fit.
                    LSF(ref xValues, ref yValues, ref bl_total_count, ref intercept, ref slope, ref rSquared, ref fitStd);
                    if (gotdebug)
                    {
                        msg = "after fit_chrom   GC_Baseline() points: " + Conversions.ToString(bl_total_count) + "\r\n  avg_baseline: " + Strings.Format(avg_baseline, "0.000") + "  sd_from_bl: " + Strings.Format(sd_from_baseline, "0.000") + "  %sd_from_bl: " + Strings.Format(subRegions[1].pctsd, "0.0") + "  %BASELINE: " + Conversions.ToString((int)Math.Round(100d * bl_total_count / maxCount)) + "\r\n  slope:       " + Strings.Format(slope, "0.000000") + "  intercept:   " + Strings.Format(intercept, "0.00") + "  r^2:         " + Strings.Format(rSquared, "0.00000");
                        DebugWrite(1, msg);
                        // The intercept summary is computed only when gotdebug is set and is
                        // written only to the debug output.
                        weightedIntercept = 0d;
                        maxIntercept = -1e+50;
                        minIntercept = 1e+50;
                        // The bound check keeps the loop from reading past the end of lregion,
                        // which was sized from lr_count above.
                        if (bl_reg_index <= Information.UBound(lregion, 1))
                        {
                            for (index = 1; index <= bl_reg_index; index++)
                            {
                                if (lregion[index].intercept > maxIntercept)
                                {
                                    maxIntercept = lregion[index].intercept;
                                }
                                if (lregion[index].intercept < minIntercept)
                                {
                                    minIntercept = lregion[index].intercept;
                                }
                                // For example, intercepts 100 over 200 points and 110 over 100
                                // points sum to 31000.
                                weightedIntercept += lregion[index].intercept * lregion[index].count;
                            }
                            if (bl_total_count > 0)
                            {
                                // The divisor is bl_total_count, the number of flagged points, not
                                // the sum of the counts added above. With 300 flagged points the
                                // example gives 103.33.
                                weightedIntercept /= bl_total_count;
                            }
                            msg = "Min fitted intercept: " + Strings.Format(minIntercept, "0.00") + "  Max fitted intercept: " + Strings.Format(maxIntercept, "0.00") + "  Weighted intercept: " + Strings.Format(weightedIntercept, "0.00") + "  all fits intercept: " + Strings.Format(intercept, "0.00");
                            DebugWrite(1, msg);
                        }
                    }
                    for (index = 1; index <= bl_reg_index; index++)
                    {
                        if (gotdebug)
                        {
                            msg = "bl_region" + Conversions.ToString(index) + " " + Conversions.ToString(bl_region[index].segBegin) + ":" + Conversions.ToString(bl_region[index].segEnd) + "  min: " + Strings.Format(bl_region[index].minimum, "0") + "  max: " + Strings.Format(bl_region[index].maximum, "0") + "  mean: " + Strings.Format(bl_region[index].mean, "0.0") + "  sd: " + Strings.Format(bl_region[index].stddev, "0.00") + "  %sd: " + Strings.Format(bl_region[index].pctsd, "0.00") + " skew: " + Strings.Format(bl_region[index].skew, "0.000") + " curt: " + Strings.Format(bl_region[index].curt, "0.000");
                            DebugWrite(1, msg);
                        }
                        // sd_from_baseline is lowered to a saved region's stddev when baseline
                        // covers over a fifth of the points and that region has at least 2 * mCx01
                        // points.
                        if (bl_total_count > maxCount / 5d && bl_region[index].count >= 2 * mCx01 && bl_region[index].stddev < sd_from_baseline)
                        {
                            if (gotdebug)
                            {
                                msg = "Replace sd_from_baseline: " + Strings.Format(sd_from_baseline, "0.000") + "  with stddev from bl_region[ " + Conversions.ToString(index) + " ] = " + Strings.Format(bl_region[index].stddev, "0.000");
                                DebugWrite(1, msg);
                            }
                            // Each replacement needs a stddev below the current value, so the loop
                            // ends with the smallest stddev among the qualifying regions. For
                            // example, with maxCount 3000, more than 600 baseline points are
                            // needed before any replacement.
                            sd_from_baseline = bl_region[index].stddev;
                        }
                    }
                    if (gotdebug)
                    {
                        DebugWrite(1);
                    }
                }
            }
        }
    }
}
