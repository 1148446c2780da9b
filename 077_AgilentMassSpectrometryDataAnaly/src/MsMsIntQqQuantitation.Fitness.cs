/*
 * Estimates a straight-line baseline under each detected peak, then re-trims the peak's start and
 * end against that line and measures its areas, corrected height, width at half height and flank
 * spikes. FitnessQqQ calls FitnessDVZ with an empty banned list. FitnessDVZ first masks peaks,
 * spike apexes and banned ranges. It then splits the remaining points into at most seglimit
 * baseline segments and takes pooled and per-segment statistics and line fits, which may replace
 * the class fields sd and bl. Each peak at least filter_width wide, taken in retention order
 * through RTptr, is then fitted from its nearest flanking segments and integrated. Results go back
 * into peaklist, spikelist, Amp and the running totals.
 */
using System;
using Microsoft.VisualBasic;

namespace Agilent.MassSpectrometry.DataAnalysis {
    public partial class MsMsIntQqQuantitation {
        /// <summary>
        /// The QqQ and GC/MS integrators' form of FitnessDVZ: they keep no banned regions, so the
        /// whole chromatogram outside peaks and spikes is baseline. rt_vent_loc is handed on for
        /// the callers' sake only; the solvent vent region is already left out of their peak lists.
        /// </summary>
        private void FitnessQqQ(ref double[] Amp, ref MsMsIntPeak[] peaklist, ref MsMsIntSpike[] spikelist, ref int spikecount, ref int seglimit, ref double baseline_only_sd, ref int analysis_pass, ref int bl_seg_length, ref double[] totals, ref double deltaT, ref int sd_seg_length, ref bool b_adjust_sd_slope, ref bool b_no_bl_found, ref int rt_vent_loc) {
            // A one-slot array with bannedcount 0 means the banned-region masking loop in
            // FitnessDVZ never runs, so only peaks and spikes are masked.
            var bannedlist = new MsMSIntBanned[1];
            int bannedcount = 0;
            // Every other argument is passed on by reference, so the updates FitnessDVZ makes
            // reach this method's caller.
            FitnessDVZ(ref Amp, ref peaklist, ref spikelist, ref spikecount, ref bannedlist, ref bannedcount, ref seglimit, ref baseline_only_sd, ref analysis_pass, ref bl_seg_length, ref totals, ref deltaT, ref sd_seg_length, ref b_adjust_sd_slope, ref b_no_bl_found);
        }

        /// <summary>
        /// Arrays are used from index 1. Row 0 of segint and segstat holds all baseline points
        /// pooled, and rows 1..loc1 hold the individual segments. Besides its parameters, the
        /// method reads and writes class fields such as peakcount, maxCount, sd, bl and RTptr. It
        /// also changes Amp wherever it flattens a spike.
        /// </summary>
        private void FitnessDVZ(ref double[] Amp, ref MsMsIntPeak[] peaklist, ref MsMsIntSpike[] spikelist, ref int spikecount, ref MsMSIntBanned[] bannedlist, ref int bannedcount, ref int seglimit, ref double baseline_only_sd, ref int analysis_pass, ref int bl_seg_length, ref double[] totals, ref double deltaT, ref int sd_seg_length, ref bool b_adjust_sd_slope, ref bool b_no_bl_found) {
            double rr = 0, y = 0, rrslope = 0, rrint = 0, minslope = 0, bestrr = 0, bestfitsd = 0;
            int i, j, k, m, w = 0, v = 0, rrbestindex = 0;
            double[] newx, newy, frontx = null, fronty = null, coeffs;
            double ml, wmeansd;
            int minloc, macc, edit, loc1, at, af, an, seglentotal;
            int loc = 0, kk = 0, reclen = 0, firstpt = 0, lastpt = 0, blipup = 0, blipdown = 0, regdeg;
            int index1, index2, frontstart, frontend, rearstart, rearend;
            int segstart = 1, segindex = 0;
            // minimum is the mask value: any point of Baseline equal to it is left out of the
            // baseline segments.
            double val = 0, hnt = 0, minimum = -9.9e20;
            double stebas = 0, encbas = 0, blval = 0, whotop = 0, width = 0, yfit = 0, xa = 0, bslope = 0;
            double posarea, negarea, frontarea, backarea;
            bool myleft, myright, flat, skip;
            // fitslopes keeps the slope of each candidate fit at indices 1..5 for the debug
            // report; index 0 is unused.
            double[] fitslopes = new double[6];
            string my_debg;

            // With no peaks nothing is fitted, and sd, bl, totals and the ref values are left as
            // they are.
            if (peakcount < 1) {
                return;
            }

            // Baseline starts as a copy of Amp over 1..maxCount and only the copy is masked, so
            // Amp keeps the data used by the later per-segment fits.
            var Baseline = new double[maxCount + 1];
            newx = new double[maxCount + 1];
            newy = new double[maxCount + 1];
            // segint[s,0] is a segment's point count, segint[s,1] its first point index and
            // segint[s,2] its last point index.
            int[,] segint = new int[seglimit + 1, 3];
            // segstat rows match segint rows: row 0 pooled, rows 1..loc1 per segment.
            var segstat = new Statistics[seglimit + 1];

            ///// save orginal area values temporarily destroyed by peak flagging 
            for (i = 1; i <= maxCount; i++) {
                Baseline[i] = Amp[i];
            }

            //// flag fitted peaks out of the segment analysis by assigning an impossible height
            for (i = 1; i <= peakcount; i++) {
                // Every point from earliestloc to latestloc inclusive is masked, so a peak's own
                // points can never become baseline.
                at = peaklist[i].earliestloc;
                af = peaklist[i].latestloc;
                for (k = at; k <= af; k++) {
                    Baseline[k] = minimum;
                }
            }

            ///// flag detected spikes out of the segment analysis by assigning an impossible height
            if (spikecount > 0) {
                for (i = 1; i <= spikecount; i++) {
                    // Only the apex point of each spike is masked, and only for entries up to
                    // maxspikes, because spikecount can exceed maxspikes while entries beyond it
                    // are never written.
                    if (i <= maxspikes) {
                        k = spikelist[i].maxloc;
                        Baseline[k] = minimum;
                    }
                }
            }

            ///// flag banned regions out of the segment analysis by assigning an impossible height
            if (bannedcount > 0) {
                for (i = 1; i <= bannedcount; i++) {
                    at = bannedlist[i].banstart;
                    af = bannedlist[i].banend;
                    for (k = at; k <= af; k++) {
                        Baseline[k] = minimum;
                    }
                }
            }

            //// Scan for baseline regions
            at = 0;
            // an counts baseline points, edit is the length of the current run, and loc1 is the
            // segment slot in use (0 before the first run). at only counts masked points here and
            // is reused later as a peak start.
            an = 0;
            edit = 0;
            loc1 = 0;
            for (w = 1; w <= maxCount; w++) {
                if (Baseline[w] != minimum) {
                    //  each new baseline point
                    an += 1;
                    // edit == 0 marks the first point of a new run of unmasked points.
                    if (edit == 0) {
                        if (loc1 <= seglimit) {
                            // A new slot is opened only when the current one holds at least 8
                            // points, or when none is open yet; otherwise this run overwrites the
                            // short previous one. Once loc1 reaches seglimit, the last slot is
                            // reused; it was emptied when the previous run ended.
                            if (loc1 < seglimit & (segint[loc1, 0] >= 8 | loc1 == 0)) {
                                loc1 += 1;
                            }
                            if (loc1 > 0) {
                                segint[loc1, 1] = w;
                            }
                        }
                    }
                    // Each point of the run extends the current slot's length and end, while
                    // newx/newy collect every baseline point for the pooled statistics.
                    edit += 1;
                    if (loc1 > 0) {
                        segint[loc1, 0] = edit;
                        segint[loc1, 2] = w;
                        newx[an] = w;
                        newy[an] = Baseline[w];
                    }
                } else {
                    //  found a flagged (non-baseline) point adjacent to a baseline point
                    at += 1;
                    edit = 0;
                    // When all slots are full, the shortest segment (the first one on ties) is
                    // dropped so that the last slot is free for the next run. For example, with
                    // seglimit 3 and lengths 20, 9 and 15, row 2 is dropped, row 3's data moves
                    // into it and row 3 is cleared. Rows therefore need not stay in time order,
                    // and the flanking search below works by distance.
                    if (loc1 >= seglimit) {
                        int mintot = maxCount, growing_seg = -1;
                        for (i = 1; i <= seglimit; i++) {
                            if (segint[i, 0] < mintot) {
                                mintot = segint[i, 0];
                                growing_seg = i;
                            }
                        }
                        if (growing_seg == seglimit) {
                            for (k = 0; k <= 2; k++) {
                                segint[seglimit, k] = 0;
                            }
                        } else if (growing_seg > 0 & growing_seg < seglimit) {
                            for (k = 0; k <= 2; k++) {
                                segint[growing_seg, k] = segint[seglimit, k];
                                segint[seglimit, k] = 0;
                            }
                        }
                    }
                }
            }
            // A trailing run shorter than 8 points is discarded, which matches the 8-point guard
            // on the per-segment fits below.
            if (8 > segint[loc1, 0]) {
                segint[loc1, 0] = 0;
                segint[loc1, 1] = 0;
                segint[loc1, 2] = 0;
                loc1 -= 1;
            }
            // Trims newx/newy to the an baseline points found and keeps their contents; index 0
            // stays unused.
            newx = (double[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(newx, new double[an + 1]);
            newy = (double[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(newy, new double[an + 1]);

            //// special case - global statistics on all valid points
            segint[0, 0] = an;
            segint[0, 1] = 0;
            segint[0, 2] = 0;
            // Seeds the maximum and minimum of every row with extreme values before any statistics
            // are taken.
            for (i = 0; i <= seglimit; i++) {
                segstat[i].maximum = -1e15;
                segstat[i].minimum = 1e15;
            }
            StatMe(ref newy, ref segstat, ref segstart, ref an, ref segindex, ref an);   //  global baseline point statistics
            // baseline_only_sd starts as the pooled spread of all unmasked points; the refinement
            // below may lower it.
            baseline_only_sd = segstat[0].stddev;
            // The pooled line fit is only tried when the points vary. A zero spread leaves slope,
            // intercept, rr and fitstd at their prior values.
            if (segstat[0].stddev > 0) {
                LSF(ref newx, ref newy, ref an, ref rrint, ref rrslope, ref rr, ref y);
                segstat[0].slope = rrslope;
                segstat[0].intercept = rrint;
                segstat[0].rr = rr;
                segstat[0].fitstd = y;
            }
            //// run thru baseline segments and calc statistics
            for (i = 1; i <= loc1; i++) {
                //// global statistics per segment of baseline region
                StatMe(ref Amp, ref segstat, ref segint[i, 1], ref segint[i, 2], ref i, ref segint[i, 0]);

                ////  collate baseline points comprising an individual segment
                newx = new double[segint[i, 0] + 1];
                newy = new double[segint[i, 0] + 1];
                // Because a segment holds only unmasked points, the values read from Amp here are
                // the same ones Baseline held.
                for (m = 1; m <= segint[i, 0]; m++) {
                    newx[m] = segint[i, 1] - 1 + m;
                    newy[m] = Amp[(int)System.Math.Round(newx[m])];
                }
                // Segments of at least 8 points with nonzero spread get a least-squares line. A
                // constant segment takes its mean as intercept instead.
                if (segint[i, 0] >= 8 & segstat[i].stddev > 0) {
                    LSF(ref newx, ref newy, ref segint[i, 0], ref rrint, ref rrslope, ref rr, ref y);
                    segstat[i].slope = rrslope;
                    segstat[i].intercept = rrint;
                    segstat[i].rr = rr;
                    segstat[i].fitstd = y;
                } else if (segint[i, 0] >= 8 && segstat[i].stddev == 0) {
                    segstat[i].intercept = segstat[i].mean;
                }
            }

            /////  decide on a single baseline model for whole chromatogram
            if (gotdebug) {
                DebugWrite(1, " ");
                DebugWrite(1, Microsoft.VisualBasic.DateAndTime.DateString + "  " + Microsoft.VisualBasic.DateAndTime.TimeString);
                DebugWrite(1, " PASS " + analysis_pass.ToString() + " Fitness results for baseline segments ");
                DebugWrite(1, " ");
            }
            // Walks the rows for the debug report; the sd refinement runs only in the i == 0 pass.
            for (i = 0; i <= loc1; i++) {
                if (gotdebug) {
                    my_debg = "seg: " + i.ToString() + "  len: " + segint[i, 0].ToString() + " : " + 
                        segint[i, 1] + " : " + segint[i, 2] + "  sd: " + Strings.Format(segstat[i].stddev, "0.00000") + 
                        "  Y = " + Strings.Format(segstat[i].slope, "0.0000E+0") + " X + " + 
                        Strings.Format(segstat[i].intercept, "0.0000E+0") + " ; R^2 = " + 
                        Strings.Format(segstat[i].rr, "0.0000") + "  fitsd: " + Strings.Format(segstat[i].fitstd, "0.0000E+0");
                    DebugWrite(1, my_debg);
                }

                ///  refine sdev for very long runs of contiguous baseline points
                if (loc1 > 3 & i == 0) {
                    var tempint = new int[loc1 + 1];
                    // Baseline is no longer needed as a mask and is reused as the sort key array;
                    // it is reallocated only if it is smaller than loc1.
                    if (Microsoft.VisualBasic.Information.UBound(Baseline, 1) < loc1) {
                        Baseline = new double[loc1 + 1];
                    }
                    seglentotal = 0;
                    wmeansd = 0;
                    //// generate WEIGHTED AVERAGE of deviation within n segments
                    for (k = 1; k <= loc1; k++) {
                        j = segint[k, 0];
                        Baseline[k] = j;
                        tempint[k] = k;
                        seglentotal = seglentotal + j;
                        wmeansd += j * segstat[k].stddev;
                    }
                    if (seglentotal > 0) {
                        wmeansd = wmeansd / seglentotal;
                    } else {
                        // -1 flags that the segments hold no points, and it blocks the
                        // baseline_only_sd update below.
                        wmeansd = -1;
                    }
                    if (gotdebug) {
                        my_debg = "Weighted mean sd: " + Strings.Format(wmeansd, "0.000") + "from segments totaling: "
                            + seglentotal.ToString();
                        DebugWrite(1, my_debg);                        
                    }

                    //// pick the three segments with largest duration
                    Area_Sort(ref loc1, ref Baseline, ref tempint);

                    //// merge deviations from those three segments if they total >10% of the chromatogram
                    j = 0;
                    for (k = loc1 - 2; k <= loc1; k++) {
                        j = (int)System.Math.Round(Baseline[k]) + j;
                    }
                    // Merging happens only when those three segments cover more than a tenth of
                    // all baseline points or more than a twelfth of the chromatogram. For example,
                    // with 500 baseline points in 1200 scans, lengths 40 + 30 + 20 = 90 exceed 50
                    // and qualify.
                    if (j > (segint[0, 0] / 10.0) | j > (maxCount / 12.0)) {
                        val = 0;
                        edit = 0;
                        for (k = loc1 - 2; k <= loc1; k++) {
                            // Only segments quieter than the pooled sd are counted, so noisy
                            // segments cannot raise the estimate.
                            if (segstat[tempint[k]].stddev < segstat[0].stddev) {
                                ///  merge smaller deviations from the three large regions to get sdev
                                val = segstat[tempint[k]].stddev + val;
                                edit = edit + 1;
                            }
                        }
                        // At least two quieter segments are needed. For example, a pooled sd of
                        // 3.0 and segment sds of 1.0, 1.5 and 4.0 give val = 1.25, which then
                        // replaces the pooled sd.
                        if (edit > 1) {
                            val = val / edit;
                            if (segstat[0].stddev > val) {
                                // The message is built before the assignment so that it still
                                // reports the old sd.
                                my_debg = "Replaced seg0 sd: " + Strings.Format(segstat[0].stddev, "0.000") + "  with largest regions average: " + 
                                    Strings.Format(val, "0.000") + "  from: " + edit.ToString() + "  regions";
                                segstat[0].stddev = val;
                                if (gotdebug) {
                                    DebugWrite(1, my_debg);
                                }
                            }
                            // baseline_only_sd is lowered only when the pooled sd equals val and
                            // twice the weighted mean is still below it. It becomes twice the
                            // larger of wmeansd and val. For example, wmeansd 1.4, val 1.25 and
                            // baseline_only_sd 3.0 give 2.8.
                            if (wmeansd > 0 & 2 * wmeansd < baseline_only_sd & segstat[0].stddev == val) {
                                if (wmeansd > val) {
                                    baseline_only_sd = wmeansd * 2;
                                } else {
                                    baseline_only_sd = val * 2;
                                }
                                if (gotdebug) {
                                    my_debg = "replaced baseline_only_sd with: " + Strings.Format(baseline_only_sd, "0.000");
                                    DebugWrite(1, my_debg);
                                }
                            }
                        }
                    }
                }
            }

            //// globals - special case
            i = 0;
            // sd_seg_length is the number of baseline points behind the current class field sd. sd
            // is replaced only when this call found more such points, so a call that finds fewer
            // keeps the earlier estimate.
            if (segint[i, 0] > sd_seg_length) {
                sd_seg_length = segint[i, 0];
                // Built before sd is overwritten so that the message reports the old value.
                my_debg = "\r\nReplace old sd: " + Strings.Format(sd, "0.000") + "  with global sd: "
                         + Strings.Format(segstat[0].stddev, "0.000") + "  from non-peak segment: " + sd_seg_length;
                sd = segstat[0].stddev;
                b_adjust_sd_slope = true;
                if (gotdebug) {
                    DebugWrite(1, my_debg);
                }
            }
            // bl is replaced in the same way under bl_seg_length. With a rising pooled fit, bl is
            // the line evaluated at x equal to the baseline point count: intercept 100, slope 0.05
            // and 600 points give 130. Otherwise bl is the intercept alone.
            if (segint[i, 0] > bl_seg_length) {
                bl_seg_length = segint[i, 0];
                ml = bl;
                if (segstat[0].slope > 0) {
                    bl = segstat[0].intercept + segint[i, 0] * segstat[0].slope;
                } else {
                    bl = segstat[0].intercept;
                }
                b_adjust_sd_slope = true;
                my_debg = "\r\nReplace previous SORT Median baseline: " + Strings.Format(ml, "0.000") + " with: "
                         + Strings.Format(bl, "0.000") + "  from non-peak segment: " + bl_seg_length;
                if (gotdebug) {
                    DebugWrite(1, my_debg);
                }
            }

            // With no segment left, no local baselines can be fitted; sd and bl may already have
            // been updated above.
            if (loc1 < 1) {
                b_no_bl_found = true;
                return;
            }

            // totals sums over the measured peaks: [0] net area, [1] point count, [2] half-height
            // width in points, [3] corrected height and [4] front-to-back area ratio.
            totals[0] = 0;
            totals[1] = 0;
            totals[4] = 0;
            totals[3] = 0;
            totals[2] = 0;
            if (gotdebug) {
                my_debg = "\r\n PRELIMINARY List of Detected Peak Events in RT Order \r\n";
                DebugWrite(1, my_debg);
            }

            for (v = 1; v <= peakcount; v++) {
                // RTptr gives peaklist indices in retention order, so peaks handled earlier in
                // this loop already carry their trimmed bounds when a neighbour reads them.
                i = RTptr[v];
                at = peaklist[i].earliestloc;
                af = peaklist[i].latestloc;
                index1 = -1;
                index2 = -1;
                frontstart = -1;
                frontend = -1;
                rearstart = -1;
                rearend = -1;
                macc = maxCount;
                minloc = maxCount;
                // m is made even for splitting into halves: odd counts above 8 drop by one and odd
                // counts below 8 rise by one, so 9 becomes 8, 7 becomes 8 and 11 becomes 10.
                m = peaklist[i].totalpts;
                if ((m % 2) > 0) {
                    if (m > 8) {
                        m -= 1;
                    } else if (m < 8) {
                        m += 1;
                    }
                }
                // Peaks narrower than filter_width get no baseline ranges, no areas and no share
                // of the totals in this call.
                if (m < filter_width) {
                    if (gotdebug) {
                        my_debg = "Detection failure on PASS: " + analysis_pass.ToString() + " ; peak " + 
                            i.ToString() + " is unrealistically narrow!     width = " + m.ToString();
                        DebugWrite(1, my_debg);
                    }
                    continue;
                }
                k = peaklist[i].maxloc;

                ///// find closest flanking baseline end points
                for (j = 1; j <= loc1; j++) {
                    if (at - segint[j, 2] > 0 & at - segint[j, 2] < macc) {
                        macc = at - segint[j, 2];
                        index1 = j;
                    }
                    if (segint[j, 1] - af > 0 & segint[j, 1] - af < minloc) {
                        minloc = segint[j, 1] - af;
                        index2 = j;
                    }
                }

                //  Normal Case - regression on shortened spans to get baseline
                if (index1 > 0 & index2 > 0) {
                    // When either flanking segment is shorter than m, m is cut to the shorter one
                    // and then made even again, so that both flanks can supply m points.
                    if (segint[index1, 0] < m | segint[index2, 0] < m) {
                        if (segint[index1, 0] < segint[index2, 0]) {
                            m = segint[index1, 0];
                        } else {
                            m = segint[index2, 0];
                        }
                    }
                    if ((m % 2) > 0) {
                        if (m > 8) {
                            m -= 1;
                        } else if (m < 8) {
                            m += 1;
                        }
                    }
                    // Five candidate baselines are fitted, and the one with the smallest absolute
                    // slope wins, with ties keeping the earlier candidate. Each candidate after
                    // the first rearranges the newx/newy left by the previous one, so their order
                    // matters.
                    minslope = 1e20;
                    fitslopes = new double[6];
                    for (kk = 1; kk <= 5; kk++) {
                        // Whole: the last m points of the front segment, also saved in
                        // frontx/fronty, followed by the first m points of the rear segment, 2m
                        // points in all. For example, m = 8 with a front segment ending at 100 and
                        // a rear segment starting at 140 uses points 93..100 and 140..147.
                        if (kk == 1) {
                            newx = new double[2 * m + 1];
                            newy = new double[2 * m + 1];
                            frontx = new double[m + 1 + 1];
                            fronty = new double[m + 1 + 1];
                            an = 1;
                            for (j = segint[index1, 2] - m + 1; j <= segint[index1, 2]; j++) {
                                frontx[an] = j;
                                fronty[an] = Amp[j];
                                newx[an] = j;
                                newy[an] = Amp[j];
                                an += 1;
                            }
                            for (j = segint[index2, 1]; j <= segint[index2, 1] + m - 1; j++) {
                                newx[an] = j;
                                newy[an] = Amp[j];
                                an += 1;
                            }
                            an -= 1;
                        }
                        // OutOut: slots 1..m/2 keep the outer front half, and slots m/2+1..m take
                        // the outer rear half from slots 3m/2+1..2m. In the example this gives
                        // 93..96 and 144..147.
                        if (kk == 2) {
                            for (j = m / 2 + 1; j <= m; j++) {
                                newx[j] = newx[j + m];
                                newy[j] = newy[j + m];
                            }
                            an = m;
                        } else if (kk == 3) {
                            for (j = m / 2 + 1; j <= m; j++) {
                                newx[j] = newx[j + m / 2];
                                newy[j] = newy[j + m / 2];
                            }
                            an = m;
                        } else if (kk == 4) {
                            for (j = 1; j <= m / 2; j++) {
                                newx[j] = frontx[j + m / 2];
                                newy[j] = fronty[j + m / 2];
                            }
                            an = m;
                        } else if (kk == 5) {
                            for (j = m / 2 + 1; j <= m; j++) {
                                newx[j] = newx[j + m];
                                newy[j] = newy[j + m];
                            }
                            an = m;
                        }
                        // A constant point set gets slope 0 and its own value as intercept,
                        // without a call to LSF.
                        flat = true;
                        for (j = 1; j <= an; j++) {
                            if (newy[j] != newy[1]) {
                                flat = false;
                                break;
                            }
                        }
                        if (flat) {
                            fitslopes[kk] = 0;
                            rrint = newy[1];
                            rrslope = 0;
                            rr = 0;
                            y = 0;
                        } else {
                            LSF(ref newx, ref newy, ref an, ref rrint, ref rrslope, ref rr, ref y);
                            fitslopes[kk] = rrslope;
                        }
                        // minslope starts at 1e20, so the first candidate is always taken.
                        if (System.Math.Abs(rrslope) < System.Math.Abs(minslope)) {
                            minslope = rrslope;
                            peaklist[i].fitslope = rrslope;
                            peaklist[i].fitintercept = rrint;
                            rrbestindex = kk;
                            bestrr = rr;
                            bestfitsd = y;
                            frontstart = (int)System.Math.Round(newx[1]);
                            // For the m-point candidates, the first half of the slots is the front
                            // range and the second half the rear range. For Whole, an = 2m, so the
                            // split falls at m.
                            if (kk > 1) {
                                frontend = (int)System.Math.Round(newx[m / 2]);
                                rearstart = (int)System.Math.Round(newx[m / 2 + 1]);
                                rearend = (int)System.Math.Round(newx[m]);
                            } else if (kk == 1) {
                                frontend = (int)System.Math.Round(newx[an / 2]);
                                rearstart = (int)System.Math.Round(newx[an / 2 + 1]);
                                rearend = (int)System.Math.Round(newx[an]);
                            }
                        }
                    }
                } else if (index1 > 0 & index2 <= 0 | index1 <= 0 & index2 > 0) {
                    //  Deaf Case -  project end with peak when only one flanking segment exists
                    minslope = 1e20;
                    fitslopes = new double[6];
                    // The deaf case has three candidates, so fitslopes[4] and fitslopes[5] stay 0
                    // in the debug report.
                    for (kk = 1; kk <= 3; kk++) {
                        // Here m is the peak's full point count on every pass, neither evened nor
                        // capped.
                        m = peaklist[i].totalpts;
                        // Whole: up to 2m points of the single flanking segment next to the peak,
                        // clamped to that segment's ends.
                        if (kk == 1) {
                            newx = new double[2 * m + 1];
                            newy = new double[2 * m + 1];
                            if (index1 > 0) {
                                firstpt = segint[index1, 2] - 2 * m + 1;
                                if (firstpt < segint[index1, 1]) {
                                    firstpt = segint[index1, 1];
                                }
                                lastpt = segint[index1, 2];
                            } else if (index2 > 0) {
                                firstpt = segint[index2, 1];
                                lastpt = segint[index2, 1] + 2 * m - 1;
                                if (lastpt > segint[index2, 2]) {
                                    lastpt = segint[index2, 2];
                                }
                            }
                            an = 1;
                            for (j = firstpt; j <= lastpt; j++) {
                                newx[an] = j;
                                newy[an] = Amp[j];
                                an += 1;
                            }
                            an -= 1;
                        } else if (kk == 2) {
                            reclen = an;
                            an = System.Math.Min(m, reclen);
                        } else if (kk == 3) {
                            an = 1;
                            for (j = reclen - m + 1; j <= reclen; j++) {
                                if (j > 0) {
                                    newx[an] = newx[j];
                                    newy[an] = newy[j];
                                    an += 1;
                                }
                            }
                            an -= 1;
                        }
                        flat = true;
                        for (j = 1; j <= an; j++) {
                            if (newy[j] != newy[1]) {
                                flat = false;
                                break;
                            }
                        }
                        if (flat) {
                            fitslopes[kk] = 0;
                            rrint = newy[1];
                            rrslope = 0;
                            rr = 0;
                            y = 0;
                        } else {
                            LSF(ref newx, ref newy, ref an, ref rrint, ref rrslope, ref rr, ref y);
                            fitslopes[kk] = rrslope;
                        }
                        if (System.Math.Abs(rrslope) < System.Math.Abs(minslope)) {
                            minslope = rrslope;
                            peaklist[i].fitslope = rrslope;
                            peaklist[i].fitintercept = rrint;
                            // Only the side that has a segment gets a range; the other side keeps
                            // -1.
                            if (index1 < 0 & index2 > 0) {
                                rearstart = (int)System.Math.Round(newx[1]);
                                rearend = (int)System.Math.Round(newx[System.Math.Min(m, an)]);
                            } else if (index1 > 0 & index2 < 0) {
                                frontstart = (int)System.Math.Round(newx[1]);
                                frontend = (int)System.Math.Round(newx[an]);
                            }
                            rrbestindex = kk;
                            bestrr = rr;
                            bestfitsd = y;
                        }
                    }
                }

                if (gotdebug) {
                    my_debg = "fit_slopes  best: " + rrbestindex.ToString() + "   Whole: " + Strings.Format(fitslopes[1], "0.0000")
                         + "   OutOut: " + Strings.Format(fitslopes[2], "0.0000") + "   OutIn: " + Strings.Format(fitslopes[3], "0.0000") 
                         + "   InIn: " + Strings.Format(fitslopes[4], "0.0000") + "   InOut: " + Strings.Format(fitslopes[5], "0.0000");
                    DebugWrite(1);
                    DebugWrite(1, my_debg);
                }

                if (gotdebug) {
                    my_debg = "bl fit peak: " + i.ToString() + "  front: " + frontstart.ToString() + ":" + frontend.ToString() + "  rear: " 
                        + rearstart.ToString() + ":" + rearend.ToString() + "  Y = " + Strings.Format(peaklist[i].fitslope, "0.0000E+0") + " X + "
                        + Strings.Format(peaklist[i].fitintercept, "0.0000E+0") + " ; R^2 = " + Strings.Format(bestrr, "0.0000") + "  fitsd: " + 
                        Strings.Format(bestfitsd, "0.0000E+0");
                    DebugWrite(1, my_debg);
                }
                // When no flanking segment exists, all four ranges are stored as -1 and the peak's
                // existing fitslope and fitintercept are used below.
                peaklist[i].base1start = frontstart;
                peaklist[i].base1end = frontend;
                peaklist[i].base2start = rearstart;
                peaklist[i].base2end = rearend;

                //// local peak model begins here
                posarea = 0;
                negarea = 0;
                frontarea = 0;
                backarea = 0;

                k = peaklist[i].maxloc;
                rrslope = peaklist[i].fitslope;
                rrint = peaklist[i].fitintercept;

                //// SECTION 1 - DECIDE ON DIAGNOSIS OF THE PEAK SYMMETRY POINTS.   ^^^^^^   POST  BASELINE CORRECTION POSSIBILITIES

                stebas = Amp[at] - ((double)at * rrslope + rrint);
                encbas = Amp[af] - ((double)af * rrslope + rrint);

                myleft = true;
                myright = true;

                // merged 3 locks both ends, 2 locks the start and 1 locks the end against outward
                // extension; inward trimming below still applies.
                if (peaklist[i].merged > 0) {
                    if (peaklist[i].merged == 3) {
                        myleft = false;
                        myright = false;
                    } else if (peaklist[i].merged == 2) {
                        myleft = false;
                    } else if (peaklist[i].merged == 1) {
                        myright = false;
                    }
                }

                ///// i) look near front for "bell" start - if found adjust
                if (stebas < 0) {
                    //// if h is <0 then amp part of front is fitted
                    for (loc = (at + 1); loc <= k - 1; loc++) {
                        if (Amp[loc] >= loc * rrslope + rrint) {
                            break;
                        }
                    }
                    blval = loc * rrslope + rrint;
                    //// if h is <0, look for point closest to 0.
                    if (Amp[loc] == blval) {
                        peaklist[i].earliestht = Amp[loc];
                        peaklist[i].earliestloc = loc;
                        at = loc;
                        peaklist[i].startingtime = RT[loc];
                    } else if (Amp[loc] > blval) {
                        // The crossing is interpolated between loc-1 and loc against the mean of
                        // the line at both points. For example, Amp values 4 and 12 with the line
                        // at 6 give val = (6 - 4) / (12 - 4) = 0.25. The start time is then
                        // RT[loc-1] + 0.25*deltaT, and the start point stays at loc-1.
                        blval = blval / 2 + ((loc - 1) * rrslope + rrint) / 2;
                        val = (blval - Amp[loc - 1]) / (Amp[loc] - Amp[loc - 1]);
                        peaklist[i].startingtime = RT[loc - 1] + val * deltaT;
                        peaklist[i].earliestht = blval;
                        // The start index snaps to whichever of loc-1 and loc the crossing is
                        // nearer. When loc is the point right after the old start, it moves only
                        // for val above 0.5.
                        if (loc > (peaklist[i].earliestloc + 1)) {
                            if (val >= 0.5) {
                                peaklist[i].earliestloc = loc;
                            } else {
                                peaklist[i].earliestloc = loc - 1;
                            }
                            at = peaklist[i].earliestloc;
                        } else if (loc == (peaklist[i].earliestloc + 1) & val > 0.5) {
                            peaklist[i].earliestloc = loc;
                            at = loc;
                        }
                    }
                } else if (stebas > (sd / 2) & myleft) {
                    //// if h is > 0 then height part of front is fitted
                    //// if h is > 0, look for baseline that is between 2 neighbors if not loc in loc-1
                    if (peaklist[i].previouspk > 0) {
                        macc = (2 + peaklist[peaklist[i].previouspk].latestloc);
                        if (peaklist[peaklist[i].previouspk].base2end > 0 & (2 + peaklist[peaklist[i].previouspk].base2end) > macc) {
                            macc = (2 + peaklist[peaklist[i].previouspk].base2end);
                        }
                    } else {
                        macc = filter_width;
                    }
                    if (macc < (at - peaklist[i].totalpts / 4)) {
                        macc = (at - peaklist[i].totalpts / 4);
                    }
                    skip = false;
                    // The limit is kept at or above filter_width. The search is skipped when the
                    // limit lies after at, or when it is below filter_width and at is not beyond
                    // filter_width.
                    if (macc < filter_width & filter_width < at) {
                        macc = filter_width;
                    } else if (macc > at | macc < filter_width) {
                        skip = true;
                    }
                    if (!skip) {
                        for (loc = (at - 1); loc >= macc; loc += -1) {
                            if (Amp[loc] <= loc * rrslope + rrint) {
                                break;
                            }
                        }
                        blval = loc * rrslope + rrint;
                        // The start becomes the point just after the crossing, and base1end is
                        // pulled back so that the front baseline range ends before the new start.
                        if (Amp[loc] <= blval & Amp[loc + 1] >= blval) {
                            peaklist[i].earliestht = Amp[loc + 1];
                            peaklist[i].earliestloc = loc + 1;
                            at = loc + 1;
                            if (at <= peaklist[i].base1end) {
                                peaklist[i].base1end = at - 1;
                            }
                            peaklist[i].startingtime = RT[loc + 1];
                        } else if (Amp[loc] > blval & loc == macc) {
                            at = loc;
                            peaklist[i].earliestht = Amp[loc];
                            if (at <= peaklist[i].base1end) {
                                peaklist[i].base1end = at - 1;
                            }
                            peaklist[i].earliestloc = at;
                            peaklist[i].startingtime = RT[loc];
                        }
                    }
                }
                ///// iii) look near back for inflection that indicates symmetry point
                if (encbas < 0) {
                    //// if h is <0 then amp part of front is fitted
                    for (loc = (af - 1); loc >= k + 1; loc += -1) {
                        //// get nearest symmetry point that is in or closest to the baseline
                        if (Amp[loc] >= loc * rrslope + rrint) {
                            break;
                        }
                    }
                    blval = loc * rrslope + rrint;
                    if (Amp[loc] == blval) {
                        peaklist[i].latestht = Amp[loc];
                        peaklist[i].latestloc = loc;
                        af = loc;
                        peaklist[i].endingtime = RT[loc];
                    } else if (Amp[loc] > blval) {
                        // Interpolates between loc and loc+1 against the mean line value at both
                        // points. For example, Amp values 12 and 4 with the line at 6 give val =
                        // (6 - 12) / (4 - 12) = 0.75, so the end time is RT[loc] + 0.75*deltaT.
                        // The end point snaps to loc+1 when loc is more than one point before the
                        // old end.
                        blval = blval / 2 + ((loc + 1) * rrslope + rrint) / 2;
                        val = (blval - Amp[loc]) / (Amp[loc + 1] - Amp[loc]);
                        peaklist[i].endingtime = RT[loc] + val * deltaT;
                        peaklist[i].latestht = blval;
                        if (loc < (peaklist[i].latestloc - 1)) {
                            if (val >= 0.5) {
                                peaklist[i].latestloc = loc + 1;
                            } else {
                                peaklist[i].latestloc = loc;
                            }
                            af = peaklist[i].latestloc;
                        } else if (loc == (peaklist[i].latestloc - 1) & val < 0.5) {
                            peaklist[i].latestloc = loc;
                            af = loc;
                        }
                    }
                } else if (encbas > (sd / 2) & myright) {
                    //// if h is > 0 then height part of front is fitted
                    //// if h is > 0, look for baseline that is between 2 neighbors if not loc in loc-1
                    if (peaklist[i].nextpk > 0) {
                        kk = (peaklist[peaklist[i].nextpk].earliestloc - 2);
                        if (peaklist[peaklist[i].nextpk].base1start > 0 & (peaklist[peaklist[i].nextpk].base1start - 2) < kk) {
                            kk = (peaklist[peaklist[i].nextpk].base1start - 2);
                        }
                    } else {
                        kk = (maxCount - filter_width);
                    }
                    if (kk > af + (int)System.Math.Round(peaklist[i].totalpts / 2.5)) {
                        kk = af + (int)System.Math.Round(peaklist[i].totalpts / 2.5);
                    }
                    skip = false;
                    // The limit is kept at or below maxCount - filter_width, and the search is
                    // skipped when the limit lies before af.
                    if (kk > maxCount - filter_width & af < maxCount - filter_width) {
                        kk = maxCount - filter_width;
                    } else if (kk < af) {
                        skip = true;
                    }

                    if (!skip) {
                        for (loc = (af + 1); loc <= kk; loc++) {
                            if (Amp[loc] <= loc * rrslope + rrint) {
                                break;
                            }
                        }
                        blval = loc * rrslope + rrint;
                        // The end becomes the point just before the crossing, and base2start is
                        // pushed past it.
                        if (Amp[loc] <= blval & Amp[loc - 1] >= blval) {
                            peaklist[i].latestht = Amp[loc - 1];
                            peaklist[i].latestloc = loc - 1;
                            af = loc - 1;
                            if (af >= peaklist[i].base2start) {
                                peaklist[i].base2start = af + 1;
                            }
                            peaklist[i].endingtime = RT[loc - 1];
                        } else if (Amp[loc] > blval & loc == kk) {
                            af = loc;
                            peaklist[i].latestht = Amp[loc];
                            if (af >= peaklist[i].base2start) {
                                peaklist[i].base2start = af + 1;
                            }
                            peaklist[i].latestloc = af;
                            peaklist[i].endingtime = RT[loc];
                        }
                    }
                }
                blval = 0;
                //// get back the original number of points in the peak
                peaklist[i].totalpts = (1 + peaklist[i].latestloc - peaklist[i].earliestloc);

                for (j = at; j <= af; j++) {
                    blval = j * rrslope + rrint;
                    //  simpson's rule incorporating variations in time between scans!
                    val = (RT[j + 1] - RT[j - 1]) / 2;
                    // The start point counts half when the left side is merged (merged 2 or 3) and
                    // in full otherwise. An unmerged start adds to frontarea only when it lies
                    // above the line.
                    if (j == at) {
                        if (peaklist[i].merged >= 2) {
                            frontarea = frontarea + (Amp[j] - blval) / 2 * val;
                            if (Amp[j] > blval) {
                                posarea = posarea + (Amp[j] - blval) / 2 * val;
                            } else if (Amp[j] < blval) {
                                negarea = negarea + (blval - Amp[j]) / 2 * val;
                            }
                        } else {
                            if (Amp[j] > blval) {
                                frontarea = frontarea + (Amp[j] - blval) * val;
                            }
                            if (Amp[j] > blval) {
                                posarea = posarea + (Amp[j] - blval) * val;
                            } else if (Amp[j] < blval) {
                                negarea = negarea + (blval - Amp[j]) * val;
                            }
                        }
                    }
                    // The end point counts half when the right side is merged (merged 1 or 3).
                    if (j == af) {
                        if (peaklist[i].merged == 1 | peaklist[i].merged == 3) {
                            backarea = backarea + val * (Amp[j] - blval) / 2;
                            if (Amp[j] > blval) {
                                posarea = posarea + val * (Amp[j] - blval) / 2;
                            } else if (Amp[j] < blval) {
                                negarea = negarea + val * (blval - Amp[j]) / 2;
                            }
                        } else {
                            if (Amp[j] > blval) {
                                backarea = backarea + (Amp[j] - blval) * val;
                            }
                            if (Amp[j] > blval) {
                                posarea = posarea + (Amp[j] - blval) * val;
                            } else if (Amp[j] < blval) {
                                negarea = negarea + (blval - Amp[j]) * val;
                            }
                        }
                    }
                    if (j == k) {
                        //// instead of height, use fitted point as representative by subtracting fitted value
                        whotop = Amp[j] - blval;
                        peaklist[i].correctedht = whotop;

                        // The apex slice is split between front and back by rt_offset: rt_offset
                        // 0.1 puts 40% in front and 60% behind. The apex's positive or negative
                        // area comes from the interior-point step below.
                        frontarea = frontarea + val * (Amp[j] - blval) * (0.5 - peaklist[i].rt_offset);
                        backarea = backarea + val * (Amp[j] - blval) * (0.5 + peaklist[i].rt_offset);

                        // -1 marks that no width at half height has been found.
                        hnt = -1;

                        // yfit is the half-height level in raw units: half the corrected apex
                        // height plus the baseline at the apex.
                        yfit = whotop / 2 + blval;
                        //// search for spikes and flag for quantitation
                        if (!peaklist[i].spiky) {
                            if (!peaklist[i].soiled) {
                                // On the rising side this looks for dips, where point w+1 lies
                                // more than 2 sd below both neighbours; stebas sums their depth
                                // against the left neighbour.
                                if (Amp[at] < yfit | (k - at) > 3) {
                                    //// try for baseline blips up from baseline
                                    stebas = 0;
                                    blipup = 0;
                                    for (w = at; w <= k - 2; w++) {
                                        if (Amp[w] > 2 * sd + Amp[w + 1] & Amp[w + 2] > 2 * sd + Amp[w + 1]) {
                                            stebas = stebas + Amp[w] - Amp[w + 1];
                                            blipup = blipup + 1;
                                        }
                                    }
                                }
                                // On the falling side this looks for bumps, where point w+1 lies
                                // more than 2 sd above both neighbours; encbas sums their height
                                // above the left neighbour.
                                if (Amp[af] < yfit | (af - k) > 3) {
                                    //// try for baseline bipps down from baseline if not already found
                                    encbas = 0;
                                    blipdown = 0;
                                    for (w = k + 1; w <= af - 2; w++) {
                                        if (Amp[w] < Amp[w + 1] - 2 * sd & Amp[w + 2] < Amp[w + 1] - 2 * sd) {
                                            encbas = encbas + Amp[w + 1] - Amp[w];
                                            blipdown = blipdown + 1;
                                        }
                                    }
                                }
                                // With more than one such feature, and a summed size above both 4
                                // sd and half of yfit, a quadratic is fitted to the seven points
                                // k-3..k+3. An rr below 0.5 marks the peak soiled.
                                if (blipup + blipdown > 1 & stebas + encbas > 4 * sd & stebas + encbas > (yfit / 2)) {
                                    //// estimate left skewness at peak
                                    newx = new double[8];
                                    newy = new double[8];
                                    coeffs = new double[4];
                                    loc = 0;
                                    for (w = k - 3; w <= k + 3; w++) {
                                        loc = loc + 1;
                                        newx[loc] = w;
                                        newy[loc] = Amp[w];
                                    }
                                    regdeg = 2;
                                    regresspoly(ref newx, ref newy, ref loc, ref coeffs, ref regdeg, ref rr, ref j);
                                    if (rr < 0.5) {
                                        peaklist[i].soiled = true;
                                    }
                                }
                            }
                            // The width at half height is tried only when both ends lie below
                            // yfit. The point closest to yfit on each flank is taken, the first
                            // one on ties.
                            if (Amp[at] < yfit & Amp[af] < yfit) {
                                //// assume blips up from baseline do not exist - define spikes ascending on either side of max
                                blipup = -1;
                                stebas = 9.9e30;
                                for (w = at; w <= k; w++) {
                                    //// if we find an actual intersection - great.... if not get the closest points in width
                                    if (System.Math.Abs(Amp[w] - yfit) < stebas) {
                                        blipup = w;
                                        stebas = System.Math.Abs(Amp[w] - yfit);
                                    }
                                }

                                if (blipup >= at) {
                                    //// assume blips up from baseline do not exist - define spikes descending on either side of max
                                    blipdown = -1;
                                    encbas = 9.9e30;
                                    for (w = k; w <= af; w++) {
                                        //// if we find an actual intersection - great.... if not get the closest points in width
                                        if (System.Math.Abs(Amp[w] - yfit) < encbas) {
                                            blipdown = w;
                                            encbas = System.Math.Abs(Amp[w] - yfit);
                                        }
                                    }

                                    // Both closest points must lie strictly inside their flank.
                                    if (blipdown >= k && blipup > at & blipup < k & blipdown < af & blipdown > k) {
                                        //// estimate the asc side using points flanking the minimum - 1
                                        newx = new double[4];
                                        newy = new double[4];
                                        reclen = 1;
                                        for (w = blipup - 1; w <= blipup + 1; w++) {
                                            newx[reclen] = w;
                                            newy[reclen] = Amp[w];
                                            reclen = reclen + 1;
                                        }
                                        reclen = reclen - 1;
                                        // A line through the three points around the rising
                                        // crossing, which must be strictly increasing, gives the x
                                        // where it reaches yfit, and that x must fall within those
                                        // three points. The falling side is handled the same way
                                        // with a strictly decreasing triple.
                                        if (newy[1] < newy[2] & newy[2] < newy[3]) {
                                            LSF(ref newx, ref newy, ref reclen, ref xa, ref bslope, ref rr, ref y);
                                            stebas = (yfit - xa) / bslope;
                                            if (!(stebas < newx[1] | stebas > newx[3])) {
                                                ///  estimate the des side using points flanking the minimum - 1
                                                newx = new double[4];
                                                newy = new double[4];
                                                reclen = 1;
                                                for (w = blipdown - 1; w <= blipdown + 1; w++) {
                                                    newx[reclen] = w;
                                                    newy[reclen] = Amp[w];
                                                    reclen = reclen + 1;
                                                }
                                                reclen = reclen - 1;

                                                if (newy[1] > newy[2] & newy[2] > newy[3]) {
                                                    LSF(ref newx, ref newy, ref reclen, ref xa, ref bslope, ref rr, ref y);
                                                    encbas = (yfit - xa) / bslope;
                                                    if (!(encbas < newx[1] | encbas > newx[3])) {
                                                        // hnt is the width at half height in points:
                                                        // crossings at 102.4 and 109.9 give 7.5.
                                                        hnt = encbas - stebas;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The spike search runs for soiled peaks too, but not for spiky ones.
                        if (!peaklist[i].spiky) {
                            //// find spikes on the rising side of the peak
                            for (w = k; w >= (at + 2); w += -1) {
                                if (Amp[w] + sd < Amp[w - 1] & Amp[w - 2] < Amp[w - 1] & Amp[w] > (Amp[w - 2] + sd)) {
                                    newx = new double[5];
                                    newy = new double[5];
                                    reclen = 1;
                                    for (loc = (w + 1); loc >= (w - 3); loc += -1) {
                                        if (loc != (w - 1)) {
                                            newx[reclen] = loc;
                                            newy[reclen] = Amp[loc];
                                            reclen = reclen + 1;
                                        }
                                    }
                                    reclen = reclen - 1;
                                    LSF(ref newx, ref newy, ref reclen, ref xa, ref bslope, ref rr, ref y);
                                    if (rr > 0.5 && Amp[w - 1] > (5 * sd + (Amp[w] + Amp[w - 2]) / 2)) {
                                        // spikecount grows for every spike found, but entries are
                                        // written only while it is within maxspikes.
                                        spikecount = spikecount + 1;
                                        if (spikecount <= maxspikes) {
                                            spikelist[spikecount].maxht = Amp[w - 1];
                                            spikelist[spikecount].maxloc = w - 1;
                                        }
                                        // The spike is flattened in Amp to the mean of its
                                        // neighbours, which also changes the caller's data.
                                        Amp[w - 1] = (Amp[w - 2] + Amp[w]) / 2;
                                        if (spikecount <= maxspikes) {
                                            spikelist[spikecount].corrht = Amp[w - 1];
                                            // Rising-side points before k have already been
                                            // summed, so the excess is taken back out of frontarea
                                            // and posarea, using the apex point's val as time
                                            // width. Falling-side spikes lie after k and are
                                            // flattened before the loop reaches them, so they need
                                            // no such correction.
                                            y = (spikelist[spikecount].maxht - spikelist[spikecount].corrht) * val;
                                            frontarea = frontarea - y;
                                            posarea = posarea - y;
                                        }
                                    }
                                }
                            }

                            //// find spikes on the decending side
                            for (w = k; w <= (af - 2); w++) {
                                // Falling-side mirror: point w+1 lies above both w and w+2, with w
                                // more than sd above w+2, and the neighbours w-1, w, w+2 and w+3
                                // are fitted.
                                if (Amp[w] + sd < Amp[w + 1] & Amp[w + 2] < Amp[w + 1] & Amp[w] > (Amp[w + 2] + sd)) {
                                    newx = new double[5];
                                    newy = new double[5];
                                    reclen = 1;
                                    for (loc = (w - 1); loc <= (w + 3); loc++) {
                                        if (loc != (w + 1)) {
                                            newx[reclen] = loc;
                                            newy[reclen] = Amp[loc];
                                            reclen = reclen + 1;
                                        }
                                    }
                                    reclen = reclen - 1;
                                    LSF(ref newx, ref newy, ref reclen, ref xa, ref bslope, ref rr, ref y);
                                    if (rr > 0.5 && Amp[w + 1] > (5 * sd + (Amp[w] + Amp[w + 2]) / 2)) {
                                        spikecount = spikecount + 1;
                                        if (spikecount <= maxspikes) {
                                            spikelist[spikecount].maxht = Amp[w + 1];
                                            spikelist[spikecount].maxloc = w + 1;
                                        }
                                        Amp[w + 1] = (Amp[w] + Amp[w + 2]) / 2;
                                        if (spikecount <= maxspikes) {
                                            spikelist[spikecount].corrht = Amp[w + 1];
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //// special case - add to area points not contributing to apex flank fixing or blip area assessment
                    if (j < k & j > at) {
                        frontarea = frontarea + val * (Amp[j] - blval);
                    } else if (j > k & j < af) {
                        backarea = backarea + val * (Amp[j] - blval);
                    }
                    if (j > at & j < af) {
                        if (Amp[j] > blval) {
                            posarea = posarea + val * (Amp[j] - blval);
                        } else if (Amp[j] < blval) {
                            negarea = negarea + val * (blval - Amp[j]);
                        }
                    }
                }

                peaklist[i].posarea = posarea;
                peaklist[i].negarea = negarea;
                peaklist[i].frontarea = frontarea;
                peaklist[i].backarea = backarea;
                // The stored width is hnt multiplied by avg_delta; -1 is kept when no width was
                // found.
                if (hnt < 0) {
                    peaklist[i].interpolated_width_at_half_height = -1;
                } else {
                    peaklist[i].interpolated_width_at_half_height = hnt * avg_delta;
                }

                //// Calculate the tailing ratio
                if (peaklist[i].backarea != 0) {
                    width = System.Math.Abs(peaklist[i].frontarea / peaklist[i].backarea);
                }
                //// Blips or spurs along peak flanks get corrected here!!
                if (spikecount > 0) {
                    encbas = 0;
                    for (j = 1; j <= spikecount; j++) {
                        if (j <= maxspikes) {
                            if (spikelist[j].maxloc >= at & spikelist[j].maxloc <= af) {
                                encbas = encbas + spikelist[j].maxht - spikelist[j].corrht;
                            }
                            if (encbas > 0) {
                                peaklist[i].spikehtpct = encbas * 100 / peaklist[i].correctedht;
                            }
                        }
                    }
                }
                // Only hnt values above 0 add to totals[2].
                totals[0] = totals[0] + posarea - negarea;
                totals[3] = totals[3] + whotop;
                totals[1] = totals[1] + peaklist[i].totalpts;
                if (hnt > 0) {
                    totals[2] = totals[2] + hnt;
                }
                totals[4] = totals[4] + width;
                // signal_offset records the class field minamp_offset with each measured peak.
                peaklist[i].signal_offset = minamp_offset;
                if (gotdebug) {
                    // val is reused here only to print posarea.
                    val = peaklist[i].posarea;
                    my_debg = "Pk: " + i.ToString() + " apex: " + Strings.Format(peaklist[i].maxloc, "0") + " RT: " + 
                        Strings.Format(peaklist[i].retentiontime, "0.000") + " cor_ht: " + Strings.Format(whotop, "0") + 
                        " F2B: " + Strings.Format(width, "0.00") + " pts: " + Strings.Format(peaklist[i].totalpts, "0") + 
                        " w1/2: " + Strings.Format(peaklist[i].interpolated_width_at_half_height, "0.00") + "  " + 
                        Strings.Format(peaklist[i].earliestloc, "0") + "-" + Strings.Format(peaklist[i].latestloc, "0") + " [" 
                        + Strings.Format(peaklist[i].startingtime, "0.000") + ":" + Strings.Format(peaklist[i].endingtime, "0.000") + 
                        "]  -ar: "+Strings.Format(peaklist[i].negarea, "0.00") + " AREA: " + Strings.Format(val, "0.00");
                    DebugWrite(1, my_debg);
                }
            }
        }

    }
}
