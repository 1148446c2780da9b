/*
 * Finds the extent, apex time and baseline of one peak in an amplitude trace that has retention
 * times. drop_front and drop_rear test one point on a peak's leading or trailing side. They return
 * false when the point is baseline, too low, too near either end or taken as a valley, with
 * b_front_valley or b_rear_valley set only for a valley, and true otherwise. @base estimates the
 * baseline at one index, either from a known point or by straight-line interpolation between the
 * nearest baseline points on each side, and caches it. SinkQqQ grows peak number peakcount
 * outward, moves each edge to a nearby minimum and interpolates the apex time, then hands
 * non-spiky peaks to Cleavage and clears the peak's points from srtcpy and ptrcpy. All four
 * methods share class state such as bl, sd, minamp, filter_width, lolim and hilim.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    using Microsoft.VisualBasic;
    using Microsoft.Win32;
    using Microsoft.VisualBasic.CompilerServices;

    public partial class MsMsIntQqQuantitation
    {
        /// <summary>
        /// Classifies point k on the leading side of peak i. A false result alone does not separate
        /// a valley from a skipped point, so callers must read b_front_valley with it. k and i are
        /// passed by ref but are not changed.
        /// </summary>
        private bool drop_front(ref int k, ref int i)
        {
            bool functionReturnValue = false;
            // Cleared on every call so that a flag left from an earlier point never carries over.
            b_front_valley = false;
            if (GC_Baseline[k])
                return functionReturnValue;

            if (Amp[k] <= minamp)
                return functionReturnValue;

            // With c as set below, k-c and k+c stay within 0..maxCount; for example filter_width 5
            // gives c 2 and accepts k from 3 to maxCount-3. Points outside this range return false
            // with no valley flag.
            if (k > filter_width / 2 & k < maxCount - filter_width / 2)
            {
                int c = filter_width / 2;
                // filter_width below 2 would give c 0; the clamp makes the window span at least
                // one neighbour on each side.
                if (c < 1)
                    c = 1;
                int temploc;
                // temploc is c points to the right but never past the apex, so the window looks
                // only at this peak's rising side.
                if (k + c <= peaklist[i].maxloc)
                {
                    temploc = k + c;
                }
                else
                {
                    temploc = peaklist[i].maxloc;
                }
                ;
                // A point already recorded in Valley_Points is taken as a valley without further
                // tests.
                if (Valley_Points[k, 0] > 0)
                {
                    b_front_valley = true;
                }
                else if (Amp[k] > Amp[temploc] | Amp[k - c] > Amp[k] | Amp[k - c] >= Amp[temploc])
                {
                    //'special case to treat a saddle point
                    double sumright = 0, sumleft = 0;
                    //'do not want to search too far beyond this point. only go as far as the maxloc
                    var loopTo = c;
                    // Reached when amplitude does not rise strictly from k-c through k to temploc
                    // (a saddle). Sums up to c points on each side of k.
                    for (int m = 1; m <= loopTo; m++)
                    {
                        // Stopping at the apex can leave fewer than c points in the sums, but
                        // always the same number on each side.
                        if (k + m > peaklist[i].maxloc)
                        {
                            break;
                        }

                        sumright = sumright + Amp[k + m];
                        sumleft = sumleft + Amp[k - m];
                    }

                    // Valley when the right side carries no more signal than the left, within sd,
                    // and k is not above its left neighbour.
                    if (sumright <= sumleft + sd & Amp[k] <= Amp[k - 1])
                    {
                        b_front_valley = true;
                    }
                    else if (sumright > sd + 2D * Amp[k] & sumleft > sd + 2d * Amp[k] & Amp[k] < Amp[k - 1] & Amp[k] < Amp[k + 1])
                    {
                        // Second valley case: k is a strict local minimum and each side sum
                        // exceeds sd plus twice Amp[k]; with Amp[k] 10 and sd 5, each sum must be
                        // above 25.
                        b_front_valley = true;
                    }
                    else
                    {
                        // k is more than sd below its left neighbour. It is a valley only if every
                        // point out to k-c is at least sd above it and k is a strict local
                        // minimum.
                        if (Amp[k] + sd < Amp[k - 1])
                        {
                            var loopTo1 = c;
                            for (int m = 1; m <= loopTo1; m++)
                            {
                                if (Amp[k] + sd > Amp[k - m])
                                {
                                    functionReturnValue = true; //no, the peak is dropped
                                    return functionReturnValue;
                                }
                            }

                            if (Amp[k] < Amp[k - 1] & Amp[k] < Amp[k + 1])
                            {
                                b_front_valley = true;
                            }
                            else
                            {
                                functionReturnValue = true;
                            }
                        }
                        else
                        {
                            // k is not clearly below its left neighbour, so it is not a valley.
                            functionReturnValue = true;
                        }
                    }
                }
                else
                {
                    // The window rises strictly from k-c through k to temploc, the plain
                    // leading-edge shape, so no valley test is made.
                    functionReturnValue = true; //no, the peak is dropped
                }
            }

            return functionReturnValue;
        }
        /// <summary>
        /// Mirror of drop_front for point k on the trailing side of peak i. The window runs from
        /// max(k-c, maxloc) through k to k+c, and the side sums stop before going left of maxloc.
        /// b_rear_valley takes the place of b_front_valley, and results follow the same pattern.
        /// </summary>
        private bool drop_rear(ref int k, ref int i)
        {
            bool functionReturnValue = false;
            b_rear_valley = false;
            if (GC_Baseline[k])
                return functionReturnValue;

            if (Amp[k] <= minamp)
                return functionReturnValue;

            if (k > filter_width / 2 & k < maxCount - filter_width / 2)
            {
                int c = filter_width / 2;
                if (c < 1)
                    c = 1;
                int preventOverrun;
                // preventOverrun keeps the window's left end from crossing the apex; checked makes
                // an overflowing k-c throw instead of wrapping.
                if (checked(k - c) >= peaklist[i].maxloc)
                {
                    preventOverrun = k - c;
                }
                else
                {
                    preventOverrun = peaklist[i].maxloc;
                };
                if (Valley_Points[k, 0] > 0)
                {
                    b_rear_valley = true;
                }
                else if (Amp[k] < Amp[k + c] | Amp[preventOverrun] < Amp[k] | Amp[preventOverrun] <= Amp[k + c])
                {
                    //'special case to treat a saddle point
                    double sumright = 0, sumleft = 0;
                    var loopTo = c;
                    // Reached when amplitude does not fall strictly from preventOverrun through k
                    // to k+c.
                    for (int m = 1; m <= loopTo; m++)
                    {
                        if (k - m < peaklist[i].maxloc)
                        {
                            break;
                        }

                        sumleft = sumleft + Amp[k - m];
                        sumright = sumright + Amp[k + m];
                    }

                    // Unlike the front test, k must be strictly below its right neighbour here.
                    if (sumleft <= sumright + sd & Amp[k] < Amp[k + 1])
                    {
                        b_rear_valley = true;
                    }
                    else if (sumleft > sd + 2D * Amp[k] & sumright > sd + 2d * Amp[k] & Amp[k] < Amp[k - 1] & Amp[k] < Amp[k + 1])
                    {
                        b_rear_valley = true;
                    }
                    else
                    {
                        // k is more than sd below its right neighbour; every point out to k+c must
                        // also be at least sd above it for a valley.
                        if (Amp[k] + sd < Amp[k + 1])
                        {
                            var loopTo1 = c;
                            for (int m = 1; m <= loopTo1; m++)
                            {
                                if (Amp[k] + sd > Amp[k + m])
                                {
                                    functionReturnValue = true; //no, the peak is dropped
                                    return functionReturnValue;
                                }
                            }

                            if (Amp[k] < Amp[k - 1] & Amp[k] < Amp[k + 1])
                            {
                                b_rear_valley = true;
                            }
                            else
                            {
                                functionReturnValue = true;
                            }
                        }
                        else
                        {
                            functionReturnValue = true;
                        }
                    }
                }
                else
                {
                    functionReturnValue = true; //no, the peak is dropped
                }
            }

            return functionReturnValue;
        }
        /// <summary>
        /// Returns the baseline amplitude at index i and also stores it in the shared bl and bl_at.
        /// A marked baseline point gives its own amplitude, and a cached index gives
        /// computed_BL[i]. Otherwise the nearest baseline or cached point is found on each side,
        /// lolim and hilim are set to their indices, and the value is interpolated and cached, so
        /// later calls at i take the fast path.
        /// </summary>
        private double @base(ref int i)
        { // computes base amplitude between two baseline points
            double a, b, lo;
            int I1;
            int i1;
            double a_sd, b_sd;
            lo = minamp;
            // -1 means not found; these shared values only get real values in the interpolation
            // branch.
            bl_stddev = -1.0D;
            hilim = -1;
            lolim = -1;

            if (GC_Baseline[i])
            {
                lo = Amp[i];
                bl = lo;
                bl_at = i;
            }
            else if (GC_BL_avail[i])
            {
                lo = computed_BL[i];
                bl = lo;
                bl_at = i;
            }
            else
            {
                a = -1.0D;
                b = -1.0D;
                b_sd = -1.0D;
                i1 = i;
                // Forward search reads index maxCount, so GC_Baseline, GC_BL_avail and computed_BL
                // need at least maxCount+1 entries. If nothing is found, i1 ends at maxCount+1 and
                // b stays -1.
                while (i1 <= maxCount)
                {
                    if (GC_Baseline[i1])
                    {
                        int loopTo = bl_reg_index;
                        // bl_region is searched from index 1 to bl_reg_index; a region that begins
                        // exactly at this baseline point supplies its mean and stddev.
                        for (int I = 1; I <= loopTo; I++)
                        {
                            if (i1 == bl_region[I].segBegin)
                            {
                                b = bl_region[I].mean;
                                b_sd = bl_region[I].stddev;
                                break;
                            }
                        }

                        // A mean that is not positive, or no matching region, falls back to the
                        // raw amplitude at the baseline point; b_sd stays -1 when no region
                        // matched.
                        if (b > 0D)
                        {
                            break;
                        }
                        else
                        {
                            b = Amp[i1];
                            break;
                        }
                    }
                    else if (GC_BL_avail[i1])
                    {
                        b = computed_BL[i1];
                        break;
                    }

                    i1 = i1 + 1;
                }

                // Because i itself is neither baseline nor cached, the forward search ends
                // strictly after i, so hilim > i.
                hilim = i1;
                a = -1.0D;
                a_sd = -1.0D;
                i1 = i;
                // Backward search mirrors the forward one using segEnd. If nothing is found, i1
                // ends at 0 and a stays -1, so lolim < i.
                while (i1 >= 1)
                {
                    if (GC_Baseline[i1])
                    {
                        int loopTo1 = bl_reg_index;
                        for (I1 = 1; I1 <= loopTo1; I1++)
                        {
                            if (i1 == bl_region[I1].segEnd)
                            {
                                a = bl_region[I1].mean;
                                a_sd = bl_region[I1].stddev;
                                break;
                            }
                        }

                        if (a > 0D)
                        {
                            break;
                        }
                        else
                        {
                            a = Amp[i1];
                            break;
                        }
                    }
                    else if (GC_BL_avail[i1])
                    {
                        a = computed_BL[i1];
                        break;
                    }

                    i1 = i1 - 1;
                }

                lolim = i1;
                // A missing side copies the other, giving a flat baseline. If both are missing, a
                // and b are both -1 and the result is -1, which is still cached.
                if (a == -1.0D & b > -1.0D)
                {
                    a = b;
                }

                if (b == -1.0D & a > -1.0D)
                {
                    b = a;
                }

                // Keeps the larger of the two region deviations, or -1 when neither side matched a
                // region.
                if (a_sd >= b_sd)
                {
                    bl_stddev = a_sd;
                }
                else
                {
                    bl_stddev = b_sd;
                }

                // Both formulas describe the same straight line from (lolim, a) to (hilim, b), and
                // hilim - lolim is at least 2, so nothing divides by zero. Example: lolim 10 with
                // a 100 and hilim 20 with b 200 give 100 + 4*100/10 = 140 at i 14.
                if (b > a)
                {
                    lo = a + ((i - i1) * (b - a)) / (hilim - i1);
                }
                else if (a > b)
                {
                    lo = b + ((hilim - i) * (a - b)) / (hilim - i1);
                }
                else if (a == b)
                {
                    lo = a;
                }

                bl = lo;
                bl_at = i;
                GC_BL_avail[i] = true;
                computed_BL[i] = lo;
            }

            return lo;
        }
        private void SinkQqQ(ref int SinkState,
                                       ref double[] Amp, ref double[] RT, ref MsMsIntPeak[] peaklist, ref int lm_count, ref int rm_count, ref int latest_occupied, ref int earliest_occupied,
                                       ref int evalpts, ref double avg_delta, ref int analysis_pass
                                       )
        {
            bool second_deriv_inv = false;
            bool textpts_gone;
            int TextLoc = 0;
            int TextX = 0;
            int TextPts = 0;
            bool swapped;
            double test2;
            int testpts;
            int k;
            int i;
            double NoiseLevel;
            int n;
            double lowamp;
            int lowloc;
            double startht;
            int startloc;
            int spikechk;
            double test1 = 0D;
            double zed = 0D;
            string test3;
            double test;
            double[] xx = new double[5];
            int zeroed;
            double front, rear;
            k = peakcount; // peakcount is a global variable
            // The front search may reach back to the previous peak's last point, but never before
            // earliest_occupied.
            if (peaklist[k].previouspk == 0)
            {
                lolim = earliest_occupied;
            }
            else
            {
                lolim = peaklist[peaklist[k].previouspk].latestloc;
                if (lolim < earliest_occupied)
                {
                    lolim = earliest_occupied;
                }
            }

            double h1, h2, h3;
            // h2 is half height and h3 is 1% height above bl. zed is the height in units of 100
            // sd, and stays 0 when sd is not positive.
            h1 = peaklist[k].maxht;
            h2 = bl + 0.5D * (h1 - bl);
            h3 = bl + 0.01D * (h1 - bl);
            if (sd > 0d)
            {
                zed = (h1 - bl) / (100D * sd);
            }

            // Weaker peaks get a lower threshold for continuing past a dip. Example: height 2000
            // above bl with sd 100 gives zed 0.2 and test 2; zed from 0.25 up to 0.5 gives 3;
            // anything else gives 4.
            test = 4D;
            if (zed > 0D)
            {
                if (zed < 0.25D)
                {
                    test = 2D;
                }
                else if (zed < 0.5D)
                {
                    test = 3D;
                }
            }

            // Starts just above minamp; the rear walk may raise it.
            NoiseLevel = minamp + 1.0D;
            // ******** Front Sink Clause ********
            if (lolim < peaklist[k].earliestloc)
            {
                SinkState = 2;
                int loopTo = lolim;
                // Walks left from the current earliest point, revisiting that point first. Reading
                // Amp[ii-1] means lolim must be at least 1.
                for (var ii = peaklist[k].earliestloc; ii >= loopTo; ii += -1)
                {
                    // A point joins the front while above NoiseLevel and either rising steadily
                    // toward the apex (ii-1 strictly below ii+1) or with DMF(ii) above sd.
                    if (Amp[ii] > NoiseLevel & (Amp[ii] <= Amp[ii + 1] & Amp[ii - 1] <= Amp[ii] & Amp[ii - 1] < Amp[ii + 1] | DMF(ref ii) > sd))
                    {
                        peaklist[k].totalpts = peaklist[k].totalpts + 1;
                        peaklist[k].earliestht = Amp[ii];
                        peaklist[k].earliestloc = ii;
                        // Records, only once, the distance from the apex to the first point at or
                        // below half height; apex 100 and first such point 94 give 6.
                        if (peaklist[k].beforeh2 == 0 & Amp[ii] <= h2)
                        {
                            peaklist[k].beforeh2 = peaklist[k].maxloc - ii;
                        }
                    }
                    else if (DMF(ref ii) > 5D * sd & peaklist[k].beforeh2 > 0 & peaklist[k].maxloc - ii <= filter_width & Amp[ii + 1] > 2.5d * sd & Amp[ii - 1] > 2.5d * sd)
                    {
                        // A large DMF value within filter_width of the apex, after half height was
                        // passed and with both neighbours above 2.5 sd, still joins the front but
                        // marks the peak spiky.
                        peaklist[k].totalpts = peaklist[k].totalpts + 1;
                        peaklist[k].earliestht = Amp[ii];
                        peaklist[k].earliestloc = ii;
                        second_deriv_inv = true;
                        if (peaklist[k].beforeh2 == 0 & Amp[ii] <= h2)
                        {
                            peaklist[k].beforeh2 = peaklist[k].maxloc - ii;
                        }
                    }
                    else
                    {
                        // Otherwise the point is kept only if it is at or above bl and still below
                        // its right neighbour.
                        if (Amp[ii] >= bl & Amp[ii] < Amp[ii + 1])
                        {
                            peaklist[k].totalpts = peaklist[k].totalpts + 1;
                            peaklist[k].earliestht = Amp[ii];
                            peaklist[k].earliestloc = ii;
                        }

                        // The walk stops unless ii is a strict local minimum with DMF above 4 sd,
                        // a three-point mean above test*sd and a peak under 100 sd; getting past
                        // such a dip marks the peak spiky.
                        if (!(DMF(ref ii) > 4D * sd & (Amp[ii - 1] + Amp[ii] + Amp[ii + 1]) / 3D > test * sd & Amp[ii - 1] > Amp[ii] & Amp[ii + 1] > Amp[ii] & zed < 1D))
                        {
                            break;
                        }

                        if (peaklist[k].earliestloc > ii)
                        {
                            peaklist[k].totalpts = peaklist[k].totalpts + 1;
                            peaklist[k].earliestht = Amp[ii];
                            peaklist[k].earliestloc = ii;
                        }

                        second_deriv_inv = true;
                    }
                }
            }

            // Moves the front edge to a lower point nearby. The search half-width uses
            // Conversions.ToInteger, which rounds half to even, so filter_width 5 gives 2 and 7
            // gives 4.
            startloc = peaklist[k].earliestloc;
            startht = peaklist[k].earliestht;
            lowloc = startloc;
            lowamp = startht;
            var loopTo4 = Conversions.ToInteger(filter_width / 2D);
            for (i = 1; i <= loopTo4; i++)
            {
                // Candidates to the right stay before the apex.
                if (startloc + i < peaklist[k].maxloc && Amp[startloc + i] < lowamp)
                {
                    lowamp = Amp[startloc + i];
                    lowloc = startloc + i;
                }

                // Candidates to the left stay at or after lolim and, when there is a previous
                // peak, after its latestloc.
                if (startloc - i >= lolim)
                {
                    if (peaklist[k].previouspk == 0 && Amp[startloc - i] < lowamp)
                    {
                        lowamp = Amp[startloc - i];
                        lowloc = startloc - i;
                    }
                    // Ensure that the previous peak is not overlapped
                    else if (peaklist[k].previouspk > 0 && peaklist[peaklist[k].previouspk].latestloc < startloc - i && Amp[startloc - i] < lowamp)
                    {
                        lowamp = Amp[startloc - i];
                        lowloc = startloc - i;
                    }
                }
            }

            // totalpts changes by the shift: moving the edge from 40 to 38 adds 2, and from 40 to
            // 41 removes 1.
            if (lowloc != startloc && lowloc >= lolim)
            {
                peaklist[k].earliestht = Amp[lowloc];
                peaklist[k].earliestloc = lowloc;
                if (lowloc < startloc)
                {
                    peaklist[k].totalpts = peaklist[k].totalpts + (startloc - lowloc);
                }
                else
                {
                    peaklist[k].totalpts = peaklist[k].totalpts - (lowloc - startloc);
                }
            }

            // After the loop, i is one more than the search half-width, so this compares that
            // value with lolim.
            if (i <= lolim & i > 4)
            {
                peaklist[k].merged = peaklist[k].merged + 2;
            }

            // ******** Rear Sink Clause ********
            testpts = peaklist[k].totalpts - 1;
            // testpts, the front point count less one, is the distance past the apex after which
            // the rear walk tightens its noise level; test2 is the front edge height.
            test2 = peaklist[k].earliestht;
            // The rear limit is the next peak's first point, or latest_occupied for the last peak.
            if (peaklist[k].nextpk == 0)
            {
                hilim = latest_occupied;
            }
            else
            {
                hilim = peaklist[peaklist[k].nextpk].earliestloc;
            }

            if (hilim > peaklist[k].latestloc)
            {
                SinkState = 3;
                spikechk = 0;
                textpts_gone = false;
                int loopTo5 = hilim;
                // Walks right from the current latest point; Amp up to index ii+2 may be read, so
                // that must be valid up to hilim+2.
                for (var ii = peaklist[k].latestloc; ii <= loopTo5; ii++)
                {
                    // The first time the walk passes testpts beyond the apex on a non-spiky peak,
                    // NoiseLevel is raised. It goes to the front edge height capped at bl + 4 sd,
                    // else to sd*zed or sd. Example: bl 50, sd 10 and front edge 120 give 90.
                    if (!second_deriv_inv & !textpts_gone & ii - peaklist[k].maxloc > testpts)
                    {
                        textpts_gone = true;
                        spikechk = 1;
                        if (NoiseLevel < test2)
                        {
                            if (test2 <= 4 * sd + bl)
                                NoiseLevel = test2;
                            else
                            {
                                NoiseLevel = 4d * sd + bl;
                            }
                        }
                        else if (NoiseLevel < sd & zed > 0.1d)
                        {
                            NoiseLevel = sd * zed;
                        }
                        else
                        {
                            NoiseLevel = sd;
                        }
                    }

                    // spikechk counts further multiples of testpts past the apex; at the second,
                    // NoiseLevel becomes at least half of h3.
                    if (spikechk > 0 && !second_deriv_inv && ii - peaklist[k].maxloc > (spikechk + 1) * testpts)
                    {
                        spikechk = spikechk + 1;
                        if (spikechk == 2 && NoiseLevel < h3 / 2D)
                        {
                            NoiseLevel = h3 / 2D;
                        }
                    }

                    if (spikechk > 0 && !second_deriv_inv)
                    {
                        // Compares the two points after ii with the two before; a value above sd
                        // means the signal is rising again. It keeps its last value when not
                        // recomputed.
                        test1 = Amp[ii + 2] + Amp[ii + 1] - Amp[ii - 1] - Amp[ii - 2];
                    }

                    // Mirror of the front test: above NoiseLevel and falling steadily away from
                    // the apex, or DMF above sd.
                    if (Amp[ii] > NoiseLevel & (Amp[ii] >= Amp[ii + 1] & Amp[ii - 1] >= Amp[ii] & Amp[ii - 1] > Amp[ii + 1] | DMF(ref ii) > sd))
                    {
                        // After the noise stage starts, a point below 1% height or a renewed rise
                        // ends the walk. The point is kept only if it is below its left neighbour,
                        // and a rise also increments merged.
                        if (spikechk >= 1 & (Amp[ii] < h3 | test1 > sd))
                        {
                            if (Amp[ii] < Amp[ii - 1])
                            {
                                peaklist[k].totalpts = peaklist[k].totalpts + 1;
                                peaklist[k].latestht = Amp[ii];
                                peaklist[k].latestloc = ii;
                            }

                            if (test1 > sd)
                            {
                                peaklist[k].merged = peaklist[k].merged + 1;
                            }

                            break;
                        }

                        peaklist[k].totalpts = peaklist[k].totalpts + 1;
                        peaklist[k].latestht = Amp[ii];
                        peaklist[k].latestloc = ii;
                        // Rear counterpart of beforeh2, measured from the apex to the right.
                        if (peaklist[k].afterh2 == 0 & Amp[ii] <= h2)
                        {
                            peaklist[k].afterh2 = ii - peaklist[k].maxloc;
                        }
                    }
                    else if (DMF(ref ii) > 5D * sd & peaklist[k].afterh2 > 0 & ii - peaklist[k].maxloc <= filter_width & Amp[ii + 1] > 2.5d * sd & Amp[ii - 1] > 2.5d * sd)
                    {
                        // A large DMF value near the apex after half height joins the rear edge;
                        // unlike the front walk, this does not mark the peak spiky.
                        peaklist[k].totalpts = peaklist[k].totalpts + 1;
                        peaklist[k].latestht = Amp[ii];
                        peaklist[k].latestloc = ii;
                        if (peaklist[k].afterh2 == 0 & Amp[ii] <= h2)
                        {
                            peaklist[k].afterh2 = ii - peaklist[k].maxloc;
                        }
                    }
                    else if (Amp[ii] <= NoiseLevel & (textpts_gone | second_deriv_inv))
                    {
                        // Below NoiseLevel after the noise stage or once spiky: the point is kept
                        // if falling and not below bl, and the walk continues only past a
                        // qualifying dip.
                        if (Amp[ii - 1] >= Amp[ii] & Amp[ii] >= bl)
                        {
                            peaklist[k].totalpts = peaklist[k].totalpts + 1;
                            peaklist[k].latestht = Amp[ii];
                            peaklist[k].latestloc = ii;
                        }

                        if (!(DMF(ref ii) > 4D * sd & (Amp[ii - 1] + Amp[ii] + Amp[ii + 1]) / 3D > test * sd & Amp[ii - 1] > Amp[ii] & Amp[ii + 1] > Amp[ii] & zed < 1D))
                        {
                            break;
                        }

                        if (peaklist[k].latestloc < ii)
                        {
                            peaklist[k].totalpts = peaklist[k].totalpts + 1;
                            peaklist[k].latestht = Amp[ii];
                            peaklist[k].latestloc = ii;
                        }

                        second_deriv_inv = true;
                    }
                    else
                    {
                        // Any other point continues the walk only past a dip, here with a fixed 2
                        // sd threshold on the three-point mean in place of test.
                        if (!(DMF(ref ii) > 4D * sd & (Amp[ii - 1] + Amp[ii] + Amp[ii + 1]) / 3D > 2D * sd & Amp[ii - 1] > Amp[ii] & Amp[ii + 1] > Amp[ii] & zed < 1D))
                        {
                            break;
                        }

                        if (peaklist[k].latestloc < ii)
                        {
                            peaklist[k].totalpts = peaklist[k].totalpts + 1;
                            peaklist[k].latestht = Amp[ii];
                            peaklist[k].latestloc = ii;
                        }

                        second_deriv_inv = true;
                    }
                }
            }

            // Spiky peaks keep their walked edges; the others get the same nearby-minimum
            // refinement at the rear.
            if (second_deriv_inv)
            {
                peaklist[k].spiky = true;
            }
            else
            {
                startloc = peaklist[k].latestloc;
                startht = peaklist[k].latestht;
                lowloc = startloc;
                lowamp = startht;
                var loopTo9 = Conversions.ToInteger(filter_width / 2D);
                for (i = 1; i <= loopTo9; i++)
                {
                    if (startloc - i > peaklist[k].maxloc && Amp[startloc - i] < lowamp)
                    {
                        lowamp = Amp[startloc - i];
                        lowloc = startloc - i;
                    }

                    if (startloc + i <= hilim)
                    {
                        // For the last peak, candidates stay below maxCount; otherwise they stay
                        // before the next peak's earliestloc.
                        if (peaklist[k].nextpk == 0 && startloc + i < maxCount && Amp[startloc + i] < lowamp)
                        {
                            lowamp = Amp[startloc + i];
                            lowloc = startloc + i;
                        }
                        else if (peaklist[k].nextpk > 0 && peaklist[peaklist[k].nextpk].earliestloc > startloc + i && Amp[startloc + i] < lowamp)
                        {
                            lowamp = Amp[startloc + i];
                            lowloc = startloc + i;
                        }
                    }
                }

                if (lowloc != startloc && lowloc <= hilim)
                {
                    peaklist[k].latestht = Amp[lowloc];
                    peaklist[k].latestloc = lowloc;
                    if (lowloc < startloc)
                    {
                        peaklist[k].totalpts = peaklist[k].totalpts - (startloc - lowloc);
                    }
                    else
                    {
                        peaklist[k].totalpts = peaklist[k].totalpts + (lowloc - startloc);
                    }
                }
            }

            // Apex time from three points: xx[1] is the apex, xx[2] the right neighbour and xx[3]
            // the left; xx[4] is scratch and xx[0] is unused.
            xx[1] = Amp[peaklist[k].maxloc];
            xx[2] = Amp[peaklist[k].maxloc + 1];
            xx[3] = Amp[peaklist[k].maxloc - 1];
            // A neighbour higher than the recorded apex gives the apex time outright, the left
            // neighbour on a tie.
            if (xx[2] > xx[1] | xx[3] > xx[1])
            {
                if (xx[3] >= xx[2])
                {
                    peaklist[k].retentiontime = RT[peaklist[k].maxloc - 1];
                }
                else
                {
                    peaklist[k].retentiontime = RT[peaklist[k].maxloc + 1];
                }
            }
            else
            {
                swapped = false;
                // Orders the neighbours so xx[2] is the larger; swapped means the larger one is on
                // the left, so the offset goes leftward.
                if (xx[2] < xx[3])
                {
                    xx[4] = xx[2];
                    xx[2] = xx[3];
                    xx[3] = xx[4];
                    swapped = true;
                }

                if (xx[1] > xx[2] & xx[2] >= xx[3])
                {
                    // Vertex of the parabola through the three points, scaled by avg_delta.
                    // Example: apex 100, right 80, left 60 and avg_delta 0.5 give 0.5*20/(2*60) =
                    // 0.0833, an rt_offset of 0.1667 scans and RT[maxloc] + 0.0833.
                    xx[4] = avg_delta * (xx[2] - xx[3]) / (2D * (2D * xx[1] - xx[2] - xx[3]));
                    if (swapped)
                    {
                        peaklist[k].rt_offset = -xx[4] / avg_delta;
                        peaklist[k].retentiontime = RT[peaklist[k].maxloc] - xx[4];
                    }
                    else
                    {
                        peaklist[k].rt_offset = xx[4] / avg_delta;
                        peaklist[k].retentiontime = RT[peaklist[k].maxloc] + xx[4];
                    }
                }
                else if (xx[1] == xx[2] & xx[1] > xx[3])
                {
                    // When the apex ties with the larger neighbour, the time moves half a scan
                    // toward that neighbour.
                    if (swapped)
                    {
                        peaklist[k].rt_offset = -0.5D;
                        peaklist[k].retentiontime = RT[peaklist[k].maxloc] - avg_delta / 2D;
                    }
                    else
                    {
                        peaklist[k].rt_offset = 0.5D;
                        peaklist[k].retentiontime = RT[peaklist[k].maxloc] + avg_delta / 2D;
                    }
                }
                else if (xx[1] == xx[3])
                {
                    // All three points are equal, so the apex scan time is used unchanged.
                    peaklist[k].retentiontime = RT[peaklist[k].maxloc];
                }
            }

            peaklist[k].startingtime = RT[peaklist[k].earliestloc];
            peaklist[k].endingtime = RT[peaklist[k].latestloc];
            n = k;
            // Spiky peaks supply their own extent for clearing. Other peaks pass TextLoc, TextX
            // and TextPts to Cleavage by reference, starting at 0.
            if (second_deriv_inv)
            {
                TextPts = peaklist[peakcount].totalpts;
                TextLoc = peaklist[peakcount].earliestloc;
                TextX = peaklist[peakcount].latestloc;
            }
            else
            {
                if (peakcount == 1)
                {
                    // One thousandth of the first peak's height, but at least 1.
                    point1test = peaklist[1].maxht / 1000D;
                    if (point1test < 1D)
                    {
                        point1test = 1D;
                    }
                }

                // For peakcount below 4, a peak more than 15 sd above bl qualifies if it is 1.5 to
                // 8 filter widths wide with a front/rear ratio of 0.5 to 2. Its front edge must be
                // below 0.8*bl and its rear edge below bl. bl then moves halfway toward the lower
                // edge: bl 100 with edges 60 and 70 becomes 80.
                if (peakcount < 4 && !second_deriv_inv && peaklist[k].earliestht < 0.8D * bl && peaklist[k].latestht < bl && sd > 0D && (peaklist[k].maxht - bl) / sd > 15D && peaklist[k].totalpts <= 8 * filter_width && peaklist[k].totalpts >= 1.5D * filter_width)
                {
                    front = peaklist[k].maxloc - peaklist[k].earliestloc;
                    rear = peaklist[k].latestloc - peaklist[k].maxloc;
                    if (rear > 0D && front / rear <= 2D && front / rear >= 0.5D)
                    {
                        if (peaklist[k].earliestht <= peaklist[k].latestht)
                        {
                            bl = (bl + peaklist[k].earliestht) / 2D;
                        }
                        else
                        {
                            bl = (bl + peaklist[k].latestht) / 2D;
                        }

                        test3 = "peak#: " + Conversions.ToString(k) + " DECREASED bl to: " + Strings.Format(bl, "0.00");
                        DebugWrite(1, test3);
                    }
                }

                // Set only once per peak, from a positive bl.
                if (0D == peaklist[k].baseline_estimate && bl > 0D)
                {
                    peaklist[k].baseline_estimate = bl;
                }

                Cleavage(ref Amp, ref RT, ref peaklist, ref lm_count, ref rm_count, ref n, ref avg_delta, ref TextLoc, ref TextX, ref TextPts, ref bl);
            }

            zeroed = 0;
            // The shared limits now hold the range to retire, and every index in it is marked in
            // Zeroed_Out.
            lolim = TextLoc;
            hilim = TextX;
            int loopTo6 = hilim;
            for (var ii = lolim; ii <= loopTo6; ii++)
            {
                Zeroed_Out[ii] = true;
            }

            int loopTo7 = maxCount;
            // Scans only the last evalpts+1 entries of ptrcpy and zeroes those pointing into the
            // range, together with their srtcpy values. The scan stops once more than TextPts-2
            // are cleared, e.g. after 9 for TextPts 10.
            for (var ii = maxCount - evalpts; ii <= loopTo7; ii++)
            {
                if (ptrcpy[ii] >= lolim & ptrcpy[ii] <= hilim)
                {
                    srtcpy[ii] = 0D;
                    ptrcpy[ii] = 0;
                    zeroed = zeroed + 1;
                    if (zeroed > TextPts - 2)
                    {
                        SinkState = 0;
                        break;
                    }
                }
            }

            test3 = "peak#: " + Conversions.ToString(n)
                + " maxloc: " + Conversions.ToString(peaklist[n].maxloc)
                + " RT sec: " + Strings.Format(peaklist[n].retentiontime, "0.000")
                + " RT min: " + Strings.Format(peaklist[n].retentiontime / 60D, "0.000")
                + " maxht: " + Conversions.ToString(Conversions.ToLong(peaklist[n].maxht))
                + " starting: " + Conversions.ToString(peaklist[n].earliestloc)
                + " ending: " + Conversions.ToString(peaklist[n].latestloc);
            DebugWrite(1, test3);
            SinkState = 0;
        }
    }
}
