/*
 * Splits one detected peak, the peaklist entry at the field peakcount, into a main peak plus
 * shoulder peaks when the amplitude trace Amp shows extra valleys and apexes on its flanks. It
 * first derives a half height and a noise floor from the peak's own heights and the field sd. It
 * then returns early, setting flags, for peaks that are narrow, spiky or soiled. For the rest it
 * slides a seven-point window outward from the apex on each side, collecting valley-apex pairs
 * into mPile (left) and rPile (right). Unless more than 16 shoulders are found or too little room
 * would remain in peaklist, it trims main_peak to its first valleys, appends one entry per
 * shoulder with interpolated times, links them through previouspk and nextpk, and calls
 * AdjacentPeaks once.
 */
#pragma warning disable IDE1006, IDE0044, RS0016, RS0041, CA1416
using System;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public partial class MsMsIntQqQuantitation
    {
        /// <summary>
        /// Amp and RT share slice indexes, and deltaT serves as the time per slice in the
        /// interpolations below; bl is a baseline level. lm_count and rm_count return the completed
        /// left and right shoulders, and cleave_lo, cleave_hi and cleaved return the peak's
        /// original bounds and point count. main_peak is the entry whose bounds are trimmed. The
        /// peak examined is read through the field peakcount, which grows by one for each appended
        /// shoulder.
        /// </summary>
        private void CleavageDVZ(ref double[] Amp, ref double[] RT, ref MsMsIntPeak[] peaklist, ref int lm_count, ref int rm_count, ref int main_peak, ref double deltaT, ref int cleave_lo, ref int cleave_hi, ref int cleaved, ref double bl)
        {
            int i;
            double half, amax, lo1_2, pigstick;
            int low, hi;
            bool peakseam = false;
            bool lm, rm;
            int lm_pk, rm_pk;
            int loc = 0, spike_lt, spike_rt;
            double spike_lf, spike_rf;
            int lsc, rsc, adjust;
            double amp1, amp2, aprx_half;
            double baseval = default, flank_l, flank_r;
            int prev_pk = 0, next_pk = 0;
            int loc_max, loc_min, center_pt, leftflag, rightflag;
            // Number of extra slots added each time a pile array grows.
            const int MAXN = 20;
            // Holds the seven-point window in rts[1] to rts[7] with rts[4] as its centre; slot 0
            // is unused.
            double[] rts = new double[8];
            double hold, tmpd;
            int pile_ct;

            // Entries start at index 1. Each entry holds a valley (mvaloc, mvalht) on the side
            // nearer the main apex, a shoulder apex (mapexloc, mapexht) and a termination
            // (mtermloc, mtermht) on the outer side.
            Mergedpkstruct[] mPile = new Mergedpkstruct[6];
            Mergedpkstruct[] rPile = new Mergedpkstruct[6];

            //// Subroutine to assign cleavage locations to the current and adjacent peak(s)

            // Initial calculations
            hold = (peaklist[peakcount].earliestht + peaklist[peakcount].latestht) / 2.0;

            // Half height based upon average of both endpoints, and max height
            amax = peaklist[peakcount].maxht - hold;
            // Example: earliestht 10, latestht 30 and maxht 220 give hold 20, amax 200 and half
            // 120, midway between the mean endpoint height and the top.
            half = amax / 2.0 + hold;

            // lo1_2 is the lower of the baseline and the mean endpoint height. In both shoulder
            // scans a shoulder apex must rise at least pigstick above it to be kept.
            if (bl < hold)
            {
                lo1_2 = bl;
            }
            else
            {
                lo1_2 = hold;
            }

            // pigstick is the larger of six noise deviations and one thirty-third of amax. With sd
            // 2 and amax 200 the two values are 12 and about 6.06, so pigstick is 12.
            if (6 * sd > amax / 33.0)
            {
                pigstick = 6 * sd;
            }
            else
            {
                pigstick = amax / 33.0;
            }

            // Starting counts for the number of merged peaks
            lm_count = 0;
            rm_count = 0;

            // pile_ct counts shoulders actually appended to peaklist, and decides at the end
            // whether AdjacentPeaks runs.
            pile_ct = 0;

            // These three outputs keep the peak's original bounds and size; nothing below changes
            // them, even when main_peak is trimmed.
            cleaved = peaklist[peakcount].totalpts;
            cleave_lo = peaklist[peakcount].earliestloc;
            cleave_hi = peaklist[peakcount].latestloc;

            // Points from the start to the apex and from the apex to the end. Each side is
            // searched for shoulders only when its count exceeds 1.5 times the half-height width.
            lsc = peaklist[peakcount].maxloc - peaklist[peakcount].earliestloc;
            rsc = peaklist[peakcount].latestloc - peaklist[peakcount].maxloc;

            adjust = 0;

            // Without at least 4 points and both half-height distances, no spike or shoulder
            // search happens. The counts then stay zero, but the count and room checks further
            // down still run and can flag the peak.
            if (cleaved >= 4 && peaklist[peakcount].beforeh2 > 0 && peaklist[peakcount].afterh2 > 0)
            {
                // adjust is the half-height width in slices, the sum of the distances from the
                // apex to the half-height crossing on each side.
                adjust = peaklist[peakcount].beforeh2 + peaklist[peakcount].afterh2;

                low = cleave_lo;
                hi = cleave_hi;
                loc = peaklist[peakcount].maxloc;
                flank_l = peaklist[peakcount].earliestht;
                flank_r = peaklist[peakcount].latestht;
                next_pk = peaklist[peakcount].nextpk;
                prev_pk = peaklist[peakcount].previouspk;
                // Always true here, since both distances were required to be positive.
                if (adjust > 0)
                {
                    // Too narrow?
                    //  'Narrow' = 3 or less than 1 * HH above or below peak  (Spikes typically get by)
                    if (cleaved <= 3 * adjust)
                    {
                        // Example: 12 points with adjust 4 counts as narrow. The flag takes effect
                        // only after the spike tests, so a narrow peak can still be marked spiky
                        // or soiled first.
                        peakseam = true;
                    }
                    //  Spikes
                    spike_lf = 0;
                    spike_lt = 0;
                    // The left scan runs only when the left flank ends below half height or the
                    // apex lies more than 3 slices after low.
                    if (flank_l < half || (loc - low) > 3)
                    {
                        // Each i tests whether Amp[i+1] is a dip more than 2 sd below both of its
                        // neighbours. The depth measured from the left neighbour adds to spike_lf.
                        // Stopping at loc-2 keeps i+2 at or before the apex.
                        for (i = low; i <= loc - 2; i++)
                        {
                            // A leveling off of descent is required, to help avoid
                            //   cutting of peak tail.  Excludes all Trons.
                            if (Amp[i] > 2.0 * sd + Amp[i + 1]
                                && Amp[i + 2] > 2.0 * sd + Amp[i + 1])
                            {
                                spike_lf = spike_lf + Amp[i] - Amp[i + 1];
                                spike_lt = spike_lt + 1;
                            }
                        }
                    }

                    spike_rf = 0;
                    spike_rt = 0;
                    if (flank_r < half || (hi - loc) > 3)
                    {
                        // Each i tests whether Amp[i+1] rises more than 2 sd above both of its
                        // neighbours, adding the rise from Amp[i] to spike_rf. The loop end keeps
                        // i+2 within hi.
                        for (i = loc + 1; i <= hi - 2; i++)
                        {
                            // A leveling off of ascent is required.  Excludes all Trons. sd
                            if (Amp[i] < Amp[i + 1] - 2.0 * sd
                                && Amp[i + 2] < Amp[i + 1] - 2.0 * sd)
                            {
                                spike_rf = spike_rf + Amp[i + 1] - Amp[i];
                                spike_rt = spike_rt + 1;
                            }
                        }
                    }
                    // A spiky peak needs at least two events in total, with a summed size over 4
                    // sd and over 1.333 times half, rounded to a whole number. With half 120 that
                    // threshold is 160.
                    if ((spike_lt + spike_rt) > 1
                        && (spike_lf + spike_rf) > 4 * sd // Reduces Tron questions
                        && (spike_lf + spike_rf) > (long)System.Math.Round(1.333 * half))
                    {  // These are meant to uncover significant spike(s)
                        // The peak is only flagged here. Its bounds stay untouched and lm_count
                        // and rm_count stay zero, so the caller sees no shoulders.
                        peaklist[peakcount].spiky = true;
                        const string FORMAT = "0.00";
                        string toPrint = "max: " + loc + "  Cleavage sets spiky " +
                                         " frt_ct: " + spike_lt +
                                         "  rear_ct: " + spike_rt +
                                         "  frt_sum: " + (spike_lf).ToString(FORMAT) +
                                         "  rear_sum: " + (spike_rf).ToString(FORMAT) +
                                         "  aprx_half: " + half.ToString(FORMAT);
                        DebugWrite(1);
                        DebugWrite(1, toPrint);
                        DebugWrite(1);
                        return;
                    }
                    // A smaller spike total, above the larger of 6 sd and half/5, marks the peak
                    // soiled, and a soiled peak is not split either.
                    if (spike_lt + spike_rt > 1)
                    {
                        // hold is reused as the soiled threshold, the larger of 6 sd and half/5.
                        // With sd 2 and half 120 it is 24.
                        if (6 * sd > half / 5.0)
                        {
                            hold = 6 * sd;
                        }
                        else
                        {
                            hold = half / 5.0;
                        }

                        if ((spike_lf + spike_rf) > hold)
                        {
                            peaklist[peakcount].soiled = true;
                            if (gotdebug)
                            {
                                const string FORMAT = "0.00";
                                string toPrint = "max: " + loc + "  Cleavage sets soiled " +
                                                 " frt_ct: " + spike_lt +
                                                 "  rear_ct: " + spike_rt +
                                                 "  frt_sum: " + (spike_lf).ToString(FORMAT) +
                                                 "  rear_sum: " + (spike_rf).ToString(FORMAT) +
                                                 "  aprox_half: " + half.ToString(FORMAT);
                                DebugWrite(1);
                                DebugWrite(1, toPrint);
                                DebugWrite(1);
                            }
                            return;
                        }
                    }
                    // Narrow peaks that passed the spike tests stop here without a shoulder
                    // search.
                    if (peakseam)
                    {
                        return;
                    }

                    // Shoulders
                    if (lsc > 1.5 * adjust)
                    {
                        // lm is true while a valley has been opened and is waiting for its apex.
                        // lm_pk indexes the newest opened mPile entry; opened entries can
                        // outnumber completed ones, which lm_count counts.
                        lm = false;
                        lm_pk = 0;
                        // The scan starts half a width left of the apex and walks down to half a
                        // width inside low, using integer division (adjust 5 gives 2). The window
                        // reaches three slices either side of center_pt, so Amp must be valid that
                        // far, which extends below low when adjust/2 is under 3.
                        int xs = loc - adjust / 2;
                        int zs = low + adjust / 2;

                        for (center_pt = xs; center_pt >= zs; center_pt += -1)
                        {

                            // Extract pattern
                            for (i = 1; i <= 7; i++)
                            {
                                // rts[1] to rts[7] take Amp[center_pt-3] to Amp[center_pt+3].
                                rts[i] = Amp[center_pt - 4 + i];
                            }

                            // Calculate the highest and lowest points of the pattern.
                            hold = -1e30;
                            tmpd = 1e30;
                            loc_max = -1;
                            loc_min = -1;
                            rightflag = 0;
                            leftflag = 0;
                            // Strict comparisons keep the first index on ties, so a centre that
                            // only equals an earlier point is not taken as the maximum or minimum.
                            for (i = 1; i <= 7; i++)
                            {
                                if (rts[i] > hold)
                                {
                                    hold = rts[i];
                                    loc_max = i;
                                }
                                if (rts[i] < tmpd)
                                {
                                    tmpd = rts[i];
                                    loc_min = i;
                                }
                            }

                            // Despite the names, rightflag marks the centre as the window minimum
                            // (a valley) and leftflag marks it as the window maximum (an apex).
                            if (loc_min == 4) rightflag = 1;
                            if (loc_max == 4) leftflag = 1;

                            // An open valley is closed by a sharp apex. baseval is four times the
                            // centre minus slices 3 and 5 and both ends, and it must exceed 2 sd,
                            // with both ends no more than sd/2 above the centre. Example: window
                            // 5,7,9,10,9,7,5 gives 40-9-9-5-5 = 12.
                            if (lm && leftflag == 1)
                            {
                                baseval = 4 * rts[4] - rts[5] - rts[3] - rts[1] - rts[7];
                                if (baseval > 2 * sd && rts[7] <= (rts[4] + sd / 2) && rts[1] <= (rts[4] + sd / 2))
                                {
                                    lm = false;
                                    // UBound gives the last valid index, 5 before any growth.
                                    if (lm_pk > 0 && lm_pk <= Microsoft.VisualBasic.Information.UBound(mPile, 1))
                                    {
                                        // An apex less than pigstick above lo1_2 does not count.
                                        // The entry's valley is cleared and lm_pk steps back, so
                                        // the next valley reuses the slot. continue skips the
                                        // valley test, which cannot pass at a window maximum
                                        // anyway.
                                        if (rts[4] - lo1_2 < pigstick)
                                        {
                                            mPile[lm_pk].mvalht = 0;
                                            mPile[lm_pk].mvaloc = 0;
                                            lm_pk += -1;
                                            continue;
                                        }
                                        // The entry is now complete. Setting merged to 2 on the
                                        // examined peak records that it has left shoulders, and
                                        // lm_count counts only completed entries.
                                        mPile[lm_pk].mpeaknumber = main_peak;
                                        mPile[lm_pk].mapexloc = center_pt;
                                        mPile[lm_pk].mapexht = rts[4];
                                        peaklist[peakcount].merged = 2;
                                        lm_count = lm_count + 1;
                                    }
                                }
                            }

                            // A new valley opens only at a window minimum whose two window ends
                            // both stand at least sd/4 above the centre.
                            if (!lm && rightflag == 1)
                            {
                                if (rts[7] >= rts[4] + sd / 4 && rts[1] >= rts[4] + sd / 4)
                                {
                                    lm_pk = lm_pk + 1;
                                    // The array grows once lm_pk reaches UBound. Six elements
                                    // (UBound 5) become 26 (UBound 25), and CopyArray keeps the
                                    // existing entries.
                                    if (lm_pk >= Microsoft.VisualBasic.Information.UBound(mPile, 1))
                                    {
                                        mPile = (Mergedpkstruct[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(mPile, new Mergedpkstruct[Microsoft.VisualBasic.Information.UBound(mPile, 1) + MAXN + 1]);
                                    }
                                    lm = true;
                                    mPile[lm_pk].mvaloc = center_pt;
                                    mPile[lm_pk].mvalht = rts[4];
                                    // Because the scan moves outward, the previous entry's outer
                                    // end is this new valley, unless that end was already set.
                                    if (lm_pk > 1)
                                    {
                                        if (0 == mPile[lm_pk - 1].mtermloc)
                                        {
                                            mPile[lm_pk - 1].mtermloc = center_pt;
                                            mPile[lm_pk - 1].mtermht = rts[4];
                                        }
                                    }
                                }
                            }
                        }

                        //Update termination of the last shoulder
                        if (lm_pk > 0 && 0 == mPile[lm_pk].mtermloc)
                        {
                            // The outermost opened entry ends at the search start, with the left
                            // flank height.
                            mPile[lm_pk].mtermloc = low;
                            mPile[lm_pk].mtermht = flank_l;
                        }

                    }

                    // Shoulders
                    if (rsc > 1.5 * adjust)
                    {
                        // Mirrors the left search, walking upward from half a width right of the
                        // apex to half a width inside hi. rPile entries are therefore ordered from
                        // the apex outward.
                        rm = false;
                        rm_pk = 0;
                        for (center_pt = loc + adjust / 2; center_pt <= hi - adjust / 2; center_pt++)
                        {

                            // Extract pattern
                            for (i = 1; i <= 7; i++)
                            {
                                rts[i] = Amp[center_pt - 4 + i];
                            }

                            // Calculate the highest and lowest points of the pattern.
                            hold = -1e30;
                            tmpd = 1e30;
                            loc_max = -1;
                            loc_min = -1;
                            rightflag = 0;
                            leftflag = 0;
                            for (i = 1; i <= 7; i++)
                            {
                                if (rts[i] > hold)
                                {
                                    hold = rts[i];
                                    loc_max = i;
                                }
                                if (rts[i] < tmpd)
                                {
                                    tmpd = rts[i];
                                    loc_min = i;
                                }
                            }

                            if (loc_min == 4) rightflag = 1;
                            if (loc_max == 4) leftflag = 1;

                            if (rm && leftflag == 1)
                            {
                                baseval = 4 * rts[4] - rts[5] - rts[3] - rts[1] - rts[7];
                                if (baseval > 2 * sd && rts[7] <= (rts[4] + sd / 2) && rts[1] <= (rts[4] + sd / 2))
                                {
                                    rm = false;
                                    if (rm_pk > 0 && rm_pk <= Microsoft.VisualBasic.Information.UBound(rPile, 1))
                                    {
                                        if (rts[4] - lo1_2 < pigstick)
                                        {
                                            rPile[rm_pk].mvalht = 0;
                                            rPile[rm_pk].mvaloc = 0;
                                            rm_pk += -1;
                                            continue;
                                        }
                                        rPile[rm_pk].mpeaknumber = main_peak;
                                        rPile[rm_pk].mapexloc = center_pt;
                                        rPile[rm_pk].mapexht = rts[4];
                                        // merged ends as 1 for right shoulders only, 2 for left
                                        // only and 3 for both. The left side has already run, so a
                                        // 2 becomes 3 here.
                                        if (peaklist[peakcount].merged == 0)
                                        {
                                            peaklist[peakcount].merged = 1;
                                        }
                                        else if (peaklist[peakcount].merged == 2)
                                        {
                                            peaklist[peakcount].merged = 3;
                                        }
                                        rm_count = rm_count + 1;
                                    }
                                }
                            }

                            if (!rm && rightflag == 1)
                            {
                                if (rts[7] >= rts[4] + sd / 4 && rts[1] >= rts[4] + sd / 4)
                                {
                                    rm_pk = rm_pk + 1;
                                    // Same growth rule as the left pile: 6 slots become 26.
                                    if (rm_pk >= Microsoft.VisualBasic.Information.UBound(rPile, 1))
                                    {
                                        rPile =
                                            (Mergedpkstruct[])
                                                Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(rPile,
                                                    new Mergedpkstruct[Microsoft.VisualBasic.Information.UBound(rPile, 1) + MAXN + 1]);
                                    }
                                    rm = true;
                                    rPile[rm_pk].mvaloc = center_pt;
                                    rPile[rm_pk].mvalht = rts[4];
                                    if (rm_pk > 1)
                                    {
                                        if (0 == rPile[rm_pk - 1].mtermloc)
                                        {
                                            rPile[rm_pk - 1].mtermloc = center_pt;
                                            rPile[rm_pk - 1].mtermht = rts[4];
                                        }
                                    }
                                }
                            }

                        } //loopmax


                        //' Update termination of the last shoulder
                        if (rm_pk > 0)
                        {
                            // The outermost right entry ends at the search end, with the right
                            // flank height.
                            if (rPile[rm_pk].mtermloc == 0)
                            {
                                rPile[rm_pk].mtermloc = hi;
                                rPile[rm_pk].mtermht = flank_r;
                            }
                        }
                    } //Shoulders
                }
            }


            // More than 16 completed shoulders flags the peak soiled and spiky, and nothing is
            // cleaved. The return sits inside the debug block, but the cleaving work lives in the
            // final else, so the method ends either way.
            if (lm_count + rm_count > 16)
            {
                // This is needed to prevent a hang
                peaklist[peakcount].soiled = true;
                peaklist[peakcount].spiky = true;
                if (gotdebug)
                {
                    string toPrint = "TOO MANY (>16) total merges  lm: " + lm_count +
                                        "  rm: " + rm_count +
                                        "  earliestloc: " + cleave_lo +
                                        "  latestloc: " + cleave_hi +
                                        "  exit without cleaving";
                    DebugWrite(1);
                    DebugWrite(1, toPrint);
                    DebugWrite(1);
                    return;
                }
            }
            else if (maxpeaks - peakcount - lm_count - rm_count < 5)
            {
                // This is needed to prevent a hang
                peaklist[peakcount].soiled = true;
                // The room check requires at least 5 peaklist slots to remain after appending
                // every shoulder. Example: maxpeaks 100, peakcount 90 and 3+3 shoulders leave 4,
                // so the peak is flagged and not cleaved. This check also runs for peaks that were
                // never searched.
                peaklist[peakcount].spiky = true;
                if (gotdebug)
                {
                    string toPrint = "Not enough room left after cleaving " +
                                        "   lm: " + lm_count +
                                        "  rm: " + rm_count +
                                        "  earliestloc: " + cleave_lo +
                                        "  latestloc: " + cleave_hi +
                                        "  exit without cleaving";
                    DebugWrite(1);
                    DebugWrite(1, toPrint);
                    DebugWrite(1);
                    return;
                }
            }
            else
            {

                // Left side shoulders
                if (lm_count > 0 && peakcount < maxpeaks)
                {
                    // Update primary peak
                    peaklist[main_peak].earliestloc = mPile[1].mvaloc;
                    // The main peak now starts at the innermost left valley, mPile[1]. Its start
                    // time is read straight from RT, without interpolation.
                    peaklist[main_peak].startingtime = RT[peaklist[main_peak].earliestloc];
                    peaklist[main_peak].earliestht = mPile[1].mvalht;
                    // When the first entry has an apex, previouspk points at main_peak+1, the slot
                    // the first left shoulder takes when main_peak equals peakcount.
                    if (mPile[1].mapexloc > 0 && mPile[1].mapexht > 0)
                    {
                        peaklist[main_peak].previouspk = main_peak + 1;
                    }
                    // Replaces the old left side with the span from valley to apex. Example:
                    // totalpts 40, earliest 100, loc 115 (lsc 15) and mvaloc 108 give 40-15+7 =
                    // 32.
                    peaklist[main_peak].totalpts = peaklist[main_peak].totalpts -
                                                    lsc + loc - mPile[1].mvaloc;

                    // Caps the count at the pile's last valid index.
                    if (lm_count > Microsoft.VisualBasic.Information.UBound(mPile, 1)) lm_count = Microsoft.VisualBasic.Information.UBound(mPile, 1);

                    for (i = 1; i <= lm_count; i++)
                    {
                        // Each completed shoulder is appended at the next peakcount slot, taken
                        // from mPile[1] upward, so the nearest shoulder comes first.
                        peakcount = peakcount + 1;
                        pile_ct = pile_ct + 1;
                        peaklist[peakcount].maxht = mPile[i].mapexht;
                        peaklist[peakcount].maxloc = mPile[i].mapexloc;
                        // A left shoulder runs from its outer termination to its inner valley,
                        // counted inclusively. mtermloc 95 and mvaloc 108 give 14 points.
                        peaklist[peakcount].totalpts = mPile[i].mvaloc - mPile[i].mtermloc + 1;
                        peaklist[peakcount].latestloc = mPile[i].mvaloc;
                        peaklist[peakcount].latestht = mPile[i].mvalht;
                        peaklist[peakcount].earliestloc = mPile[i].mtermloc;
                        peaklist[peakcount].earliestht = mPile[i].mtermht;

                        // Calculate half width at 50% of ODPL range
                        half = bl + .5 * (peaklist[peakcount].maxht - bl);
                        // This half height is measured from the baseline bl rather than the
                        // endpoints. Walking from the apex toward the start, the first sample at
                        // or below it sets beforeh2; the zero guard keeps that first hit, and the
                        // value stays 0 if none is found.
                        for (center_pt = peaklist[peakcount].maxloc - 1; center_pt >= peaklist[peakcount].earliestloc; center_pt += -1)
                        {
                            if (peaklist[peakcount].beforeh2 == 0)
                            {
                                if (Amp[center_pt] <= half)
                                {
                                    peaklist[peakcount].beforeh2 = peaklist[peakcount].maxloc - center_pt;
                                }
                            }
                        }
                        // The same search toward the end sets afterh2.
                        for (center_pt = peaklist[peakcount].maxloc + 1; center_pt <= peaklist[peakcount].latestloc; center_pt++)
                        {
                            if (peaklist[peakcount].afterh2 == 0)
                            {
                                if (Amp[center_pt] <= half)
                                {
                                    peaklist[peakcount].afterh2 = center_pt - peaklist[peakcount].maxloc;
                                }
                            }
                        }

                        // Adjust retention time
                        amp1 = Amp[peaklist[peakcount].maxloc];
                        // Fits a parabola through the apex and its two neighbours: amp1 is the
                        // centre, amp2 the right neighbour and tmpd the left neighbour.
                        amp2 = Amp[peaklist[peakcount].maxloc + 1];
                        tmpd = Amp[peaklist[peakcount].maxloc - 1];
                        peakseam = false;
                        // After the swap, amp2 is always the higher neighbour. peakseam then means
                        // the higher neighbour lies on the left, so the offset is negative.
                        if (amp2 < tmpd)
                        {
                            // If line is out of left parabola line, switch to right instead
                            hold = amp2;
                            amp2 = tmpd;
                            tmpd = hold;
                            peakseam = true;
                        }
                        if ((amp1 > amp2) && (amp2 >= tmpd))
                        {
                            // This gives the parabola vertex as an offset in time. Example: amp1
                            // 10, amp2 8, tmpd 4 and deltaT 0.1 give 0.1*4/(2*8) = 0.025, an
                            // rt_offset of 0.25 slices.
                            aprx_half = deltaT * (amp2 - tmpd) / (2 * (2 * amp1 - amp2 - tmpd));
                            if (peakseam)
                            {
                                peaklist[peakcount].rt_offset = -aprx_half / deltaT;
                                peaklist[peakcount].retentiontime = RT[peaklist[peakcount].maxloc] - aprx_half;
                            }
                            else
                            {
                                peaklist[peakcount].rt_offset = aprx_half / deltaT;
                                peaklist[peakcount].retentiontime = RT[peaklist[peakcount].maxloc] + aprx_half;
                            }
                        }
                        else if ((amp1 == amp2) && (amp1 > tmpd))
                        {
                            // A flat top shared with the higher neighbour puts the apex half a
                            // slice toward that neighbour.
                            if (peakseam)
                            {
                                peaklist[peakcount].rt_offset = -0.5;
                                peaklist[peakcount].retentiontime = RT[peaklist[peakcount].maxloc] - deltaT / 2;
                            }
                            else
                            {
                                peaklist[peakcount].rt_offset = 0.5;
                                peaklist[peakcount].retentiontime = RT[peaklist[peakcount].maxloc] + deltaT / 2;
                            }
                        }
                        else if (amp1 == tmpd)
                        {
                            // When the centre equals the lower neighbour, retentiontime is the
                            // plain RT and rt_offset is left as it was. Any other combination
                            // leaves retentiontime unchanged.
                            peaklist[peakcount].retentiontime = RT[peaklist[peakcount].maxloc];
                        }
                        // The start time is not interpolated.
                        peaklist[peakcount].startingtime = RT[peaklist[peakcount].earliestloc];

                        // The left shoulder ends at a valley, so this parabola is fitted around a
                        // minimum to refine endingtime.
                        amp1 = Amp[peaklist[peakcount].latestloc];
                        amp2 = Amp[peaklist[peakcount].latestloc + 1];
                        tmpd = Amp[peaklist[peakcount].latestloc - 1];
                        peakseam = false;
                        // After the swap, amp2 is the higher neighbour. Without a swap the lower
                        // neighbour lies on the left, and the minimum falls before latestloc.
                        if (amp2 < tmpd)
                        {
                            hold = amp2;  // If line is out of right parabola line, switch to left instead
                            amp2 = tmpd;
                            tmpd = hold;
                            peakseam = true;
                        }
                        if ((amp1 < amp2) && (amp2 >= tmpd))
                        {
                            // Example: valley 2, left 3, right 7 give deltaT*4/(2*(10-4)) =
                            // deltaT/3, so endingtime is RT minus a third of a slice.
                            aprx_half = deltaT * (amp2 - tmpd) / (2 * (amp2 + tmpd - 2 * amp1));
                            if (peakseam)
                            {
                                peaklist[peakcount].latestsliceoffset = aprx_half / deltaT;
                                peaklist[peakcount].endingtime = RT[peaklist[peakcount].latestloc] + aprx_half;
                            }
                            else
                            {
                                peaklist[peakcount].latestsliceoffset = -aprx_half / deltaT;
                                peaklist[peakcount].endingtime = RT[peaklist[peakcount].latestloc] - aprx_half;
                            }
                        }
                        else if ((amp2 == tmpd) && (amp1 < tmpd))
                        {
                            // Equal neighbours above the valley give a half-slice offset.
                            if (peakseam)
                            {
                                peaklist[peakcount].latestsliceoffset = 0.5f;
                                peaklist[peakcount].endingtime = RT[peaklist[peakcount].latestloc] - deltaT / 2;
                            }
                            else
                            {
                                peaklist[peakcount].latestsliceoffset = 0.5f;
                                peaklist[peakcount].endingtime = RT[peaklist[peakcount].latestloc] + deltaT / 2;
                            }
                        }
                        else if (amp1 == tmpd)
                        {
                            peaklist[peakcount].endingtime = RT[peaklist[peakcount].latestloc];
                        }
                        // nextpk points at the slot appended just before this one, back toward the
                        // main peak. Inner shoulders link previouspk to the next outward shoulder
                        // and get merged 3; the outermost links to the original previous peak and
                        // gets merged 1.
                        peaklist[peakcount].nextpk = peakcount - 1;
                        if (i < lm_count)
                        {
                            peaklist[peakcount].previouspk = peakcount + 1;
                            peaklist[peakcount].merged = 3;
                        }
                        else
                        {
                            peaklist[peakcount].previouspk = prev_pk;
                            peaklist[peakcount].merged = 1;
                        }
                    }

                }

                // Right side shoulders
                if (rm_count > 0 && peakcount < maxpeaks)
                {
                    // Update primary peak
                    peaklist[main_peak].latestloc = rPile[1].mvaloc;
                    // The main peak now ends at the innermost right valley, with its time read
                    // straight from RT.
                    peaklist[main_peak].endingtime = RT[peaklist[main_peak].latestloc];
                    peaklist[main_peak].latestht = rPile[1].mvalht;
                    if (rPile[1].mapexloc > 0 && rPile[1].mapexht > 0)
                    {
                        // nextpk points at peakcount+1, the slot the first right shoulder takes
                        // after any left shoulders were appended.
                        peaklist[main_peak].nextpk = peakcount + 1;
                    }
                    // Example: totalpts 32, rsc 10, loc 115 and mvaloc 121 give 32-10+121-1-115 =
                    // 27.
                    peaklist[main_peak].totalpts = peaklist[main_peak].totalpts - rsc + rPile[1].mvaloc - 1 - loc;

                    // Caps the count at rPile's last valid index.
                    if (rm_count > Microsoft.VisualBasic.Information.UBound(rPile, 1)) rm_count = Microsoft.VisualBasic.Information.UBound(rPile, 1);

                    for (i = 1; i <= rm_count; i++)
                    {
                        peakcount = peakcount + 1;
                        pile_ct = pile_ct + 1;
                        peaklist[peakcount].maxht = rPile[i].mapexht;
                        peaklist[peakcount].maxloc = rPile[i].mapexloc;
                        // A right shoulder runs from its inner valley to its outer termination,
                        // and totalpts is their difference. mvaloc 121 and mtermloc 135 give 14.
                        peaklist[peakcount].totalpts = rPile[i].mtermloc - rPile[i].mvaloc;
                        peaklist[peakcount].latestloc = rPile[i].mtermloc;
                        peaklist[peakcount].latestht = rPile[i].mtermht;
                        peaklist[peakcount].earliestloc = rPile[i].mvaloc;
                        peaklist[peakcount].earliestht = rPile[i].mvalht;

                        // Calculate half width at 50% of ODPL range
                        half = bl + .5 * (peaklist[peakcount].maxht - bl);
                        // Same baseline-based half-height search as for left shoulders, setting
                        // beforeh2 from the first sample at or below half.
                        for (center_pt = peaklist[peakcount].maxloc - 1; center_pt >= peaklist[peakcount].earliestloc; center_pt += -1)
                        {
                            if (peaklist[peakcount].beforeh2 == 0)
                            {
                                if (Amp[center_pt] <= half)
                                {
                                    peaklist[peakcount].beforeh2 = peaklist[peakcount].maxloc - center_pt;
                                }
                            }
                        }
                        // Sets afterh2 from the first sample at or below half after the apex.
                        for (center_pt = peaklist[peakcount].maxloc + 1; center_pt <= peaklist[peakcount].latestloc; center_pt++)
                        {
                            if (peaklist[peakcount].afterh2 == 0)
                            {
                                if (Amp[center_pt] <= half)
                                {
                                    peaklist[peakcount].afterh2 = center_pt - peaklist[peakcount].maxloc;
                                }
                            }
                        }

                        // Adjust retention time
                        amp1 = Amp[peaklist[peakcount].maxloc];
                        // Same three-point parabola around the apex as for left shoulders.
                        amp2 = Amp[peaklist[peakcount].maxloc + 1];
                        tmpd = Amp[peaklist[peakcount].maxloc - 1];
                        peakseam = false;
                        if (amp2 < tmpd)
                        {
                            hold = amp2;  // If line is out of left parabola line, switch to right instead
                            amp2 = tmpd;
                            tmpd = hold;
                            peakseam = true;
                        }
                        if ((amp1 > amp2) && (amp2 >= tmpd))
                        {
                            // Vertex offset, as in the left-shoulder example.
                            aprx_half = deltaT * (amp2 - tmpd) / (2 * (2 * amp1 - amp2 - tmpd));
                            if (peakseam)
                            {
                                peaklist[peakcount].rt_offset = -aprx_half / deltaT;
                                peaklist[peakcount].retentiontime = RT[peaklist[peakcount].maxloc] - aprx_half;
                            }
                            else
                            {
                                peaklist[peakcount].rt_offset = aprx_half / deltaT;
                                peaklist[peakcount].retentiontime = RT[peaklist[peakcount].maxloc] + aprx_half;
                            }
                        }
                        else if ((amp1 == amp2) && (amp1 > tmpd))
                        {
                            // A flat top puts the apex half a slice toward the higher neighbour.
                            if (peakseam)
                            {
                                peaklist[peakcount].rt_offset = -0.5;
                                peaklist[peakcount].retentiontime = RT[peaklist[peakcount].maxloc] - deltaT / 2;
                            }
                            else
                            {
                                peaklist[peakcount].rt_offset = 0.5;
                                peaklist[peakcount].retentiontime = RT[peaklist[peakcount].maxloc] + deltaT / 2;
                            }
                        }
                        else if (amp1 == tmpd)
                        {
                            peaklist[peakcount].retentiontime = RT[peaklist[peakcount].maxloc];
                        }
                        // Right-shoulder start and end times come straight from RT, without
                        // interpolation at either end.
                        peaklist[peakcount].startingtime = RT[peaklist[peakcount].earliestloc];
                        peaklist[peakcount].endingtime = RT[peaklist[peakcount].latestloc];

                        // The first right shoulder links back to main_peak, and later ones to the
                        // slot before them.
                        if (i == 1)
                        {
                            peaklist[peakcount].previouspk = main_peak;
                        }
                        else
                        {
                            peaklist[peakcount].previouspk = peakcount - 1;
                        }
                        // Inner right shoulders link forward and get merged 3. The outermost
                        // inherits the original next peak and gets merged 2.
                        if (i < rm_count)
                        {
                            peaklist[peakcount].nextpk = peakcount + 1;
                            peaklist[peakcount].merged = 3;
                        }
                        else
                        {
                            peaklist[peakcount].nextpk = next_pk;
                            peaklist[peakcount].merged = 2;
                        }
                    }

                }

                // AdjacentPeaks runs once, and only when at least one shoulder was appended on
                // either side.
                if (pile_ct > 0)
                {
                    AdjacentPeaks();
                }

            }
        }

    }
}
