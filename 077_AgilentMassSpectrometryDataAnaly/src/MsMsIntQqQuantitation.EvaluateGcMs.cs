/*
 * Grades the peaks found in one detection pass and decides whether another pass with a wider
 * filter is needed. Each peak is checked for height, area, width, symmetry, merge and spike
 * faults, and the result is packed into a bit code in qualitybits that sorts it into kept, inspect
 * or discarded. Per-pass counts, areas and baseline values go into @params[analysis_pass], and the
 * pass's peaks and spikes are copied into the PASSn arrays. From the second pass on, the passes
 * are compared and the best one's peaks, baseline and retention-time index are restored into the
 * shared fields. When next_pass ends false, Q3summary is filled and, with gotdebug, a per-peak
 * report is printed to file number 1.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public partial class MsMsIntQqQuantitation
    {
        private void EvaluateGcMs(ref double bl, ref int spikecount, ref double baseline_only_sd, ref int analysis_pass, ref double[] totals, ref bool next_pass, ref int bl_seg_length, ref double avg_delta, ref MsMsIntSummary Q3summary, ref bool b_stop_me_now)
        {
            // summary accumulators for kept, inspected and discarded peaks
            double kept_width_base = 0d, inspect_width_base = 0d;
            double kept_area = 0d, kept_ht = 0d, kept_sym = 0d, kept_avg_width = 0d;
            double kept_wtd_width = 0d, width_weight = 0d;
            double inspect_area = 0d, inspect_ht = 0d, inspect_sym = 0d;
            double tossed_area = 0d, tossed_ht = 0d, tossed_sym = 0d, tossed_width_base = 0d;
            double mergeht = 0d;
            int innercount = 0, peaks_with_merges = 0;
            int peaks_concerning = 0, peaks_kept = 0, peaks_tossed = 0;
            // Starts as the full peak count; it is cut down to peaks_kept only when some peak is
            // flagged, and when none is flagged every peak is kept, so the two agree.
            int good_peaks = peakcount;
            int jj, m, k, n, q, qualbits, row, first_kept;
            double ht, sym, area, width_half, front_sig, back_sig, start_bl, end_bl;
            bool htgo, height_low, areago, area_negative, widthgo, width_low, symgo, sym_extreme, mergego, contaminated, problem;
            double[] dtemp;
            string tempStr = "";

            // Cleared first, so a pass requests a rerun only through the no-peak rules or the
            // filter-width rule further down.
            next_pass = false;

            // A stop request skips all grading, recording and rerun rules, but the pass comparison
            // and the summary below still run, with zero kept peaks.
            if (b_stop_me_now)
            {
                good_peaks = 0;
            }
            else
            {
                if (peakcount != 0)
                {
                    if (gotdebug)
                    {
                        // The totals array is read as area in slot 0, base width in slot 1, height
                        // in slot 3 and front-to-back ratio in slot 4, each averaged over all
                        // peaks.
                        tempStr = "\r\n Evaluate ALL " + Conversions.ToString(peakcount) + " Peak Events for PASS " + Conversions.ToString(analysis_pass) + "\r\n";
                        DebugWrite(1, tempStr);
                        tempStr = " Average AREA: " + Strings.Format(totals[0] / peakcount, "0") +
                                  "\r\n Average Height: " + Strings.Format(totals[3] / peakcount, "0") +
                                  "\r\n Average width@base: " + Strings.Format(totals[1] / peakcount, "0.0") +
                                  "\r\n Average F2B: " + Strings.Format(totals[4] / peakcount, "0.00");
                        DebugWrite(1, tempStr);
                        tempStr = "\r\n Possible DISCARDED Peak Events \r\n";
                        DebugWrite(1, tempStr);
                    }

                    // Walks the peaks in retention-time order through RTptr; m is the peak's
                    // storage index in peaklist, jj only its rank.
                    for (jj = 1; jj <= peakcount; jj++)
                    {
                        m = RTptr[jj];
                        htgo = true;
                        height_low = false;
                        areago = true;
                        area_negative = false;
                        widthgo = true;
                        width_low = false;
                        mergego = true;
                        symgo = true;
                        sym_extreme = false;
                        contaminated = false;
                        problem = false;
                        // q collects the fault bits: 1 height, 2 area, 4 width, 8 symmetry, 16
                        // merge, 32 contamination, 64 spiky, 512 thresholded data and 1024 for a
                        // fault that discards the peak.
                        q = 0;

                        ht = peaklist[m].correctedht;
                        if (peaklist[m].merged > 0)
                            // this peak is a result of a merger
                            peaks_with_merges += 1;
                        // The merged code says which side carries a merged neighbour: 1 the late
                        // side, 2 the early side, 3 both, and the edge height above baseline
                        // measures how much of that neighbour remains.
                        if (peaklist[m].merged == 0)
                        {
                            mergeht = 0d;
                        }
                        else if (peaklist[m].merged == 1)
                        {
                            // latest minus baseline
                            mergeht = peaklist[m].latestht - bl;
                        }
                        else if (peaklist[m].merged == 2)
                        {
                            mergeht = peaklist[m].earliestht - bl;
                        }
                        else if (peaklist[m].merged == 3)
                        {
                            // Both edges are lifted above the baseline, so the baseline is taken
                            // off twice: latest minus bl plus earliest minus bl.
                            mergeht = peaklist[m].latestht - 2d * bl + peaklist[m].earliestht;
                        }
                        // Merge height as a percentage of corrected height. Example: ht 1000,
                        // latestht 450, bl 100 and merged 1 give 350, so mergehtpct is 35, which
                        // flags a significant merge below. With no positive merge height the field
                        // keeps its old value.
                        if (mergeht > 0d)
                            peaklist[m].mergehtpct = mergeht * 100d / ht;

                        // Two height tiers against the baseline noise. Example with
                        // baseline_only_sd 50: height 150 is under 200 and only flags bit 1 for
                        // inspection, while height 80 is under 100 and also marks the peak for
                        // discard.
                        if (ht < 4d * baseline_only_sd)
                            htgo = false;
                        if (ht < 2d * baseline_only_sd)
                        {
                            problem = true;
                            height_low = true;
                        }
                        // Positive area must be at least four times the negative area to pass and
                        // at least twice it to avoid discard; area_negative only changes the
                        // message when the negative part is as large as the positive.
                        if (peaklist[m].posarea < 4d * peaklist[m].negarea)
                            areago = false;
                        if (peaklist[m].posarea < 2d * peaklist[m].negarea)
                        {
                            problem = true;
                            if (peaklist[m].negarea >= peaklist[m].posarea)
                                area_negative = true;
                        }
                        // Math.Round rounds halves to even, so the minimum point count for
                        // filter_width 5 is 8 (from 7.5) and for 3 is 4 (from 4.5). A narrower
                        // peak is marked for discard.
                        if (peaklist[m].totalpts < Convert.ToInt32(Math.Round(1.5 * filter_width)))
                        {
                            widthgo = false;
                            width_low = true;
                            problem = true;
                        }
                        // Noise floor for the net area: the spacing times the point count times
                        // the baseline noise. Example: avg_delta 0.01, 40 points and sd 50 need a
                        // net area of at least 20.
                        if (peaklist[m].posarea - peaklist[m].negarea < avg_delta * (peaklist[m].totalpts * baseline_only_sd))
                            // The area of the peak is less than the detector noise
                            areago = false;
                        // A peak with a short side before or after its half-height point and under
                        // 2.5 filter widths of points, or under about two filter widths of points,
                        // only gets the width inspect bit.
                        if ((peaklist[m].beforeh2 < filter_width - 1 | peaklist[m].afterh2 < filter_width - 1) & peaklist[m].totalpts < 2.5 * filter_width)
                            widthgo = false;
                        if (peaklist[m].totalpts < Convert.ToInt32(Math.Round(2d * filter_width)))
                            widthgo = false;
                        // Front-to-back area ratio; with a zero back area the symmetry tests are
                        // skipped and the peak passes them. Outside 0.1 to 10 sets bit 8, and
                        // outside 0.05 to 20 only changes the message text, so symmetry alone
                        // never discards a peak.
                        if (peaklist[m].backarea != 0d)
                        {
                            if (Math.Abs(peaklist[m].frontarea / peaklist[m].backarea) > 10d | Math.Abs(peaklist[m].frontarea / peaklist[m].backarea) < .1d)
                            {
                                // the ratio of the area is outside of our safe range
                                symgo = false;
                            }
                            if (Math.Abs(peaklist[m].frontarea / peaklist[m].backarea) > 20d | Math.Abs(peaklist[m].frontarea / peaklist[m].backarea) < .05d)
                            {
                                // the ratio of the area is well outside of our safe range
                                sym_extreme = true;
                            }
                        }
                        // Over 100 percent the neighbour is taller than the peak, which counts as
                        // contamination and discards it; between 30 and 100 percent the peak is
                        // only held for inspection.
                        if (peaklist[m].mergehtpct > 100d)
                        {
                            mergego = false;
                            contaminated = true;
                            problem = true;
                        }
                        else if (peaklist[m].mergehtpct > 30d)
                        {
                            mergego = false;
                        }
                        // A peak both spiky and soiled is treated as contaminated even with a
                        // small merge height, which through the 1056 code below makes it
                        // discarded.
                        if (peaklist[m].spiky & peaklist[m].soiled)
                        {
                            mergego = false;
                            contaminated = true;
                        }
                        tempStr = " Peak " + Conversions.ToString(m) + " RT: " + Strings.Format(peaklist[m].retentiontime, "0.000") + " maxloc: " + Conversions.ToString(peaklist[m].maxloc) + "  : ";

                        // Any fault that set problem gives the 1024 bit, which alone decides that
                        // the peak is discarded.
                        if (problem)
                        {
                            q += 1024;
                            tempStr += " peak ELIMINATED ";
                        }
                        if (!htgo)
                        {
                            q += 1;
                            if (!height_low)
                            {
                                tempStr += " height inspect  ";
                            }
                            else
                            {
                                tempStr += " height < 2*sd  ";
                            }
                        }
                        if (!areago)
                        {
                            q += 2;
                            if (!area_negative)
                            {
                                tempStr += " area inspect  ";
                            }
                            else
                            {
                                tempStr += " area negative  ";
                            }
                        }
                        if (!widthgo)
                        {
                            q += 4;
                            if (!width_low)
                            {
                                tempStr += " width@base inspect  ";
                            }
                            else
                            {
                                tempStr += " width@base too low  ";
                            }
                        }
                        if (!symgo)
                        {
                            q += 8;
                            if (!sym_extreme)
                            {
                                tempStr += " symmetry inspect  ";
                            }
                            else
                            {
                                tempStr += " symmetry extreme  ";
                            }
                        }
                        // A plain merge adds 16, while contamination adds 1056, that is 1024 plus
                        // 32, so a contaminated peak is discarded even without another fault.
                        if (!mergego & !contaminated)
                        {
                            q += 16;
                            tempStr = tempStr + " significant merge[s]: " + Strings.Format(peaklist[m].mergehtpct, "0.0") + "  % of peakheight";
                        }
                        else if (!mergego & contaminated)
                        {
                            q += 1056;
                            tempStr = tempStr + " peak is CONTAMINATED by merge[s]: " + Strings.Format(peaklist[m].mergehtpct, "0.0") + "  % of peakheight";
                        }
                        // The thresholded flag applies to every peak in the pass, so with it set
                        // no peak can be kept; each one is at least in inspect.
                        if (b_thresh_data)
                        {
                            q += 512;
                            tempStr += " thresholded data ";
                        }
                        if (peaklist[m].spiky)
                        {
                            q += 64;
                            tempStr += "peak is spiky type ";
                        }
                        // A zero code keeps the peak and leaves qualitybits unwritten, so the
                        // later loops can find kept peaks only when that field is already zero.
                        if (q == 0)
                        {
                            // no rules broken
                            peaklist[m].judgement = MsMsIntJudgement.kept;
                            peaks_kept += 1;
                        }
                        else if (q != 0)
                        {
                            peaklist[m].qualitybits = q;
                            // The non-discard bits add up to at most 607, so every code below 1024
                            // lands in inspect and every code from 1024 up lands in discarded.
                            if (q > 0 & q < 1023)
                            {
                                peaks_concerning += 1;
                                peaklist[m].judgement = MsMsIntJudgement.inspect;
                            }
                            else if (q >= 1024)
                            {
                                peaklist[m].judgement = MsMsIntJudgement.discarded;
                                peaks_tossed += 1;
                            }
                        }
                        // The line is written only when longer than 40 characters; the peak header
                        // alone rarely gets that long, so lines with flag text are the ones
                        // normally written.
                        if (Strings.Len(tempStr) > 40 & gotdebug) { DebugWrite(1, tempStr); }
                    }
                    // With any flagged peak, good_peaks ends equal to peaks_kept.
                    if (peaks_tossed > 0 | peaks_concerning > 0)
                    {
                        good_peaks = peakcount - peaks_tossed - peaks_concerning;
                        if (good_peaks != peaks_kept)
                            good_peaks = peaks_kept;
                        if (gotdebug) { DebugWrite(1, "\r\n Single Peak Evaluation REJECTS: " + Conversions.ToString(peaks_tossed) + " Peak Events and has Concerns with " + Conversions.ToString(peaks_concerning) + " Questionable Peak Events"); }
                    }
                    if (good_peaks > 0 | peaks_concerning > 0)
                    {
                        // Second walk over the peaks to build area-weighted summaries for each
                        // judgement group.
                        for (jj = 1; jj <= peakcount; jj++)
                        {
                            m = RTptr[jj];
                            // Only kept peaks with a positive net area count toward the kept sums,
                            // so kept_area cannot be zero when such a peak exists.
                            if (good_peaks > 0 && peaklist[m].qualitybits == 0 && peaklist[m].posarea - peaklist[m].negarea > 0d)
                            {
                                // kept peaks
                                kept_area += peaklist[m].posarea - peaklist[m].negarea;
                                // Sums point count times net area so that dividing by kept_area
                                // gives an area-weighted width at base. Example: 20 points at area
                                // 100 and 40 points at area 300 give 14000 over 400, which is 35.
                                kept_width_base += peaklist[m].totalpts * (peaklist[m].posarea - peaklist[m].negarea);
                                kept_ht += peaklist[m].correctedht;
                                // Peaks whose half-height width interpolation failed carry a width
                                // of zero or less and are left out of both width averages, so
                                // innercount can be smaller than the kept count.
                                if (kept_avg_width >= 0d & peaklist[m].interpolated_width_at_half_height > 0d)
                                {
                                    // NO interpolation fail!
                                    kept_avg_width += peaklist[m].interpolated_width_at_half_height;
                                    innercount += 1;
                                    // Weights each half-height width by net area; width_weight
                                    // collects the matching area sum.
                                    kept_wtd_width += peaklist[m].interpolated_width_at_half_height * (peaklist[m].posarea - peaklist[m].negarea);
                                    width_weight += peaklist[m].posarea - peaklist[m].negarea;
                                }
                                if (peaklist[m].backarea != 0d)
                                    kept_sym += Math.Abs(peaklist[m].frontarea / peaklist[m].backarea);
                            }

                            // peaks to inspect
                            if (peaks_concerning > 0 & peaklist[m].qualitybits < 1024 & peaklist[m].qualitybits > 0)
                            {
                                // Inspect peaks sum their positive area, but the width weights use
                                // net area, so the weighted inspect base width is
                                // net-area-weighted point counts over summed positive area.
                                inspect_area += peaklist[m].posarea;
                                inspect_width_base += peaklist[m].totalpts * (peaklist[m].posarea - peaklist[m].negarea);
                                inspect_ht += peaklist[m].correctedht;
                                if (peaklist[m].backarea != 0d)
                                    inspect_sym += Math.Abs(peaklist[m].frontarea / peaklist[m].backarea);
                            }

                            // discarded peaks
                            if (peaks_tossed > 0 & peaklist[m].qualitybits >= 1024)
                            {
                                // Discarded base widths are summed plainly and only averaged by
                                // count in the debug text.
                                tossed_area += peaklist[m].posarea;
                                tossed_width_base += peaklist[m].totalpts;
                                tossed_ht += peaklist[m].correctedht;
                                if (peaklist[m].backarea != 0d)
                                    tossed_sym += Math.Abs(peaklist[m].frontarea / peaklist[m].backarea);
                            }
                        }
                    }
                    // Each division is guarded, so with no kept or inspect area the width sums
                    // stay as raw totals, which are zero then.
                    if (kept_area > 0d)
                        kept_width_base /= kept_area;
                    if (inspect_area > 0d)
                        inspect_width_base /= inspect_area;
                    // Example: half-height widths 2 and 4 at net areas 100 and 300 give a plain
                    // mean of 3 and a weighted mean of 1400 over 400, which is 3.5. Only the
                    // weighted value feeds the next filter width.
                    if (innercount > 0)
                    {
                        kept_avg_width /= innercount;
                        kept_wtd_width /= width_weight;
                    }

                    if (gotdebug)
                    {
                        if (good_peaks > 0)
                        {
                            // Averages are over good_peaks, but the sums cover only kept peaks
                            // with positive net area, so these figures can differ from the true
                            // mean when a kept peak has zero or negative net area.
                            tempStr = "\r\n Summarize  " + Conversions.ToString(good_peaks) + " KEPT Peaks with no detected Faults\r\n";
                            DebugWrite(1, tempStr);
                            tempStr = " Average Kept AREA: " + Strings.Format(kept_area / good_peaks, "0") +
                                      "\r\n Average Kept Height: " + Strings.Format(kept_ht / good_peaks, "0") +
                                      "\r\n Weighted Kept width@base: " + Strings.Format(kept_width_base, "0.0") +
                                      "\r\n Average Kept wid@0.5ht: " + Strings.Format(kept_avg_width, "0.000") +
                                      "\r\n Weighted Kept wid@0.5ht: " + Strings.Format(kept_wtd_width, "0.000") +
                                      "\r\n Average Kept F2B: " + Strings.Format(kept_sym / good_peaks, "0.00");
                            DebugWrite(1, tempStr);
                        }
                        else if (good_peaks == 0 & peaks_concerning == 0 & analysis_pass < 3)
                        {
                            // Reached when every peak was judged discarded in the first two
                            // passes.
                            tempStr = "No peaks detected on PASS: " + Conversions.ToString(analysis_pass);
                            DebugWrite(1, tempStr);
                        }
                        if (peaks_concerning > 0)
                        {
                            tempStr = "\r\n Summarize  " + Conversions.ToString(peaks_concerning) + " inspect Peaks\r\n";
                            DebugWrite(1, tempStr);
                            tempStr = " Average inspect AREA: " + Strings.Format(inspect_area / peaks_concerning, "0") +
                                      "\r\n Average inspect Height: " + Strings.Format(inspect_ht / peaks_concerning, "0") +
                                      "\r\n Weighted inspect width@base: " + Strings.Format(inspect_width_base, "0.0") +
                                      "\r\n Average inspect F2B: " + Strings.Format(inspect_sym / peaks_concerning, "0.00");
                            DebugWrite(1, tempStr);
                        }
                        if (peaks_tossed > 0)
                        {
                            tempStr = "\r\n Summarize " + Conversions.ToString(peaks_tossed) + " DISCARDED Peak Events\r\n";
                            DebugWrite(1, tempStr);
                            tempStr = " Average discarded AREA: " + Strings.Format(tossed_area / peaks_tossed, "0") +
                                      "\r\n Average discarded Height: " + Strings.Format(tossed_ht / peaks_tossed, "0") +
                                      "\r\n Average discarded width@base: " + Strings.Format(tossed_width_base / peaks_tossed, "0.0") +
                                      "\r\n Average discarded F2B: " + Strings.Format(tossed_sym / peaks_tossed, "0.00");
                            DebugWrite(1, tempStr);
                        }
                    }
                }

                // Decides whether to rerun due to NO peaks being detected.
                if (peakcount == 0)
                {
                    // With no peaks the filter is widened for a retry, up to limits set by the
                    // total point count maxCount.
                    tempStr = "";
                    if (gotdebug)
                    {
                        tempStr = "No peaks detected on PASS: " + Conversions.ToString(analysis_pass);
                        DebugWrite(1, tempStr);
                    }
                    // Later passes retry with three times the filter width stored for this pass,
                    // while the current width is under one 24th of maxCount and the pass number is
                    // under 5.
                    if (analysis_pass > 1)
                    {
                        if (filter_width < maxCount / 24d & analysis_pass < 5 & !b_stop_me_now)
                        {
                            filter_width = 3 * @params[analysis_pass].qp_filter_width;
                            next_pass = true;
                            tempStr = "increasing filter_width to: " + Conversions.ToString(filter_width) + "  after PASS: " + Conversions.ToString(analysis_pass);
                        }
                        else
                        {
                            next_pass = false;
                            tempStr = "Done - unable to increase filter_width beyond: " + Conversions.ToString(filter_width);
                        }
                    }
                    else
                    {
                        // qualbits is used here only to hold the filter width before widening.
                        // Example with maxCount 800: old width 10 and stored width 40 give 120,
                        // which is above 100 while 10 is under about 66.7, so the width is clipped
                        // to 800/8 - 1 = 99 and a rerun is requested.
                        qualbits = filter_width;
                        filter_width = 3 * @params[analysis_pass].qp_filter_width;
                        if (filter_width > maxCount / 8d & qualbits < maxCount / 12d)
                        {
                            filter_width = maxCount / 8 - 1;
                            next_pass = true;
                            tempStr = "Clipped enlarged filter_width to: " + Conversions.ToString(filter_width) + "  after PASS: " + Conversions.ToString(analysis_pass);
                        }
                        else if (filter_width < maxCount / 8d)
                        {
                            // A widened width under one eighth of maxCount is kept as it is and a
                            // rerun is requested.
                            next_pass = true;
                            tempStr = "Increasing filter_width to: " + Conversions.ToString(filter_width) + "  after PASS: " + Conversions.ToString(analysis_pass);
                        }
                        else if (filter_width > maxCount / 8d & qualbits >= maxCount / 12d)
                        {
                            // The old width was already near the limit, so it is restored and no
                            // rerun follows; when the widened width equals exactly one eighth of
                            // maxCount none of the branches applies and next_pass stays false.
                            filter_width = qualbits;
                            next_pass = false;
                            tempStr = "Done - unable to increase filter_width beyond: " + Conversions.ToString(filter_width);
                        }
                    }

                    DebugWrite(1, tempStr);
                }
                else
                {
                    // The outer test already excludes zero, so only a negative count leaves here,
                    // before the pass is recorded, compared or summarised.
                    if (peakcount <= 0)
                        return;

                    // Stores this pass's results so later passes can be compared with it and the
                    // winner restored; the restore also reads qp_peakcount, qp_spikecount and
                    // qp_filter_width, which are not written here.
                    @params[analysis_pass].qp_sd = sd;
                    @params[analysis_pass].qp_bl = bl;
                    @params[analysis_pass].qp_peak_tossed = peaks_tossed;
                    @params[analysis_pass].qp_peak_suspect = peaks_concerning;
                    @params[analysis_pass].qp_peak_kept = good_peaks;
                    @params[analysis_pass].qp_tossed_area = tossed_area;
                    @params[analysis_pass].qp_suspect_area = inspect_area;
                    @params[analysis_pass].qp_kept_area = kept_area;
                    @params[analysis_pass].qp_merged_peaks = peaks_with_merges;
                    @params[analysis_pass].qp_bl_seg_length = bl_seg_length;
                    // The weighted base width is stored only when something was kept, so a pass
                    // with no kept peaks leaves that field as it was.
                    if (good_peaks > 0)
                        @params[analysis_pass].qp_kept_width_base = kept_width_base;

                    // keep a copy of this pass's peaks
                    if (analysis_pass == 1)
                    {
                        // Only the first three passes keep peak copies; each peak goes to the same
                        // storage index m it has in peaklist.
                        for (jj = 1; jj <= peakcount; jj++)
                        {
                            m = RTptr[jj];
                            PASS1Peaks[m] = peaklist[m];
                        }
                        // Utils.CopyArray copies the existing elements into the new array, so this
                        // trims or pads the copy to slots 0 through peakcount with slot 0 unused.
                        PASS1Peaks = (MsMsIntPeak[])Utils.CopyArray((Array)PASS1Peaks, new MsMsIntPeak[peakcount + 1]);
                    }
                    else if (analysis_pass == 2)
                    {
                        for (jj = 1; jj <= peakcount; jj++)
                        {
                            m = RTptr[jj];
                            PASS2Peaks[m] = peaklist[m];
                        }
                        PASS2Peaks = (MsMsIntPeak[])Utils.CopyArray((Array)PASS2Peaks, new MsMsIntPeak[peakcount + 1]);
                    }
                    else if (analysis_pass == 3)
                    {
                        for (jj = 1; jj <= peakcount; jj++)
                        {
                            m = RTptr[jj];
                            PASS3Peaks[m] = peaklist[m];
                        }
                        PASS3Peaks = (MsMsIntPeak[])Utils.CopyArray((Array)PASS3Peaks, new MsMsIntPeak[peakcount + 1]);
                    }

                    // Spike records beyond maxspikes are not saved for the pass and cannot be
                    // restored later.
                    if (spikecount > 0)
                    {
                        for (k = 1; k <= spikecount; k++)
                        {
                            if (k <= maxspikes)
                                PASSNSpikes[analysis_pass, k] = spikelist[k];
                        }
                    }

                    // Figure out what the weighted width at half height
                    // tells us about what the next filter width should be
                    if (good_peaks >= 1 && kept_wtd_width / (2d * avg_delta) >= 2 * filter_width)
                    {
                        // qualbits is reused as the parity of the rounded width; an odd value is
                        // lowered by one so the new filter width is always even.
                        qualbits = Convert.ToInt32(Math.Round(kept_wtd_width / (2d * avg_delta))) % 2;
                        if (qualbits == 0)
                        {
                            filter_width = Convert.ToInt32(Math.Round(kept_wtd_width / (2d * avg_delta)));
                        }
                        else
                        {
                            filter_width = Convert.ToInt32(Math.Round(kept_wtd_width / (2d * avg_delta)) - 1);
                        }
                        next_pass = true;
                        if (gotdebug) { DebugWrite(1, "\r\n Weighted_w0.5: " + Strings.Format(kept_wtd_width, "0.000") + "  Increasing filter width to: " + Conversions.ToString(filter_width) + "   for NEXT PASS"); }
                    }
                }
            }

            // choose the best analysis pass
            if (analysis_pass > 1)
            {
                // Compares every pass so far on kept count, kept area, suspect count and total
                // problem count; ties are detected only between passes 1 and 2.
                bool tie_peak_count = false, tie_suspects = false, tie_sum_problems = false;
                int most_kept_pks = 0;
                double most_kept_area = 0d;
                int pass_most_kept_area = 0, pass_most_kept_pks = 0;
                // Starting values of 20 suspects and 200 problems mean a pass at or above them
                // never wins that measure, and the winning pass index then stays 0.
                int fewest_suspect_pks = 20;
                int pass_fewest_suspect_pks = 0;
                int fewest_sum_problems = 200;
                int pass_fewest_sum_problems = 0;
                // The current pass is taken as the best filter match, so that candidate is always
                // the latest pass and its current filter width.
                int best_filter_pass = analysis_pass;
                int best_filter_width = filter_width;
                int pass_best_analysis;
                // Strict greater-than and less-than comparisons let the earliest pass win when
                // later passes only equal it.
                for (n = 1; n <= analysis_pass; n++)
                {
                    if (@params[n].qp_peak_kept > most_kept_pks)
                    {
                        pass_most_kept_pks = n;
                        most_kept_pks = @params[n].qp_peak_kept;
                    }
                    // A tie flag only means pass 2 equalled pass 1; a tie among passes 3 and up is
                    // not flagged.
                    if (n == 2 && @params[n].qp_peak_kept == @params[1].qp_peak_kept)
                        tie_peak_count = true;
                    if (@params[n].qp_kept_area > most_kept_area)
                    {
                        pass_most_kept_area = n;
                        most_kept_area = @params[n].qp_kept_area;
                    }
                    if (@params[n].qp_peak_suspect < fewest_suspect_pks)
                    {
                        pass_fewest_suspect_pks = n;
                        fewest_suspect_pks = @params[n].qp_peak_suspect;
                    }
                    if (n == 2 && @params[n].qp_peak_suspect == @params[1].qp_peak_suspect)
                        tie_suspects = true;
                    if (@params[n].qp_peak_suspect + @params[n].qp_peak_tossed < fewest_sum_problems)
                    {
                        pass_fewest_sum_problems = n;
                        fewest_sum_problems = @params[n].qp_peak_suspect + @params[n].qp_peak_tossed;
                    }
                    // Flags a problem-count tie only when pass 1 still holds the lowest total
                    // after pass 2 is compared and pass 2 reaches the same total.
                    if (n == 2 && pass_fewest_sum_problems == 1 && fewest_sum_problems == @params[n].qp_peak_suspect + @params[n].qp_peak_tossed)
                        tie_sum_problems = true;
                }
                if (gotdebug)
                {
                    DebugWrite(1, "\r\n most_kept_area: " + Strings.Format(most_kept_area, "0.00") + "  pass: " + Conversions.ToString(pass_most_kept_area) + "\r\n best_filter_match@0.5 " + Strings.Format(best_filter_width, "0") + "  pass: " + Conversions.ToString(best_filter_pass));
                    if (!tie_peak_count)
                    {
                        tempStr = " Most_kept_pks: " + Conversions.ToString(most_kept_pks) + "  pass: " + Conversions.ToString(pass_most_kept_pks);
                    }
                    else
                    {
                        tempStr = " Most_kept_pks: " + Conversions.ToString(most_kept_pks) + "  NO DIFFERENCE ";
                    }

                    DebugWrite(1, tempStr);
                    if (!tie_sum_problems)
                    {
                        tempStr = " fewest_problems: " + Conversions.ToString(fewest_sum_problems) + "  pass: " + Conversions.ToString(pass_fewest_sum_problems);
                    }
                    else
                    {
                        tempStr = " fewest_problems: " + Conversions.ToString(fewest_sum_problems) + "  NO DIFFERENCE ";
                    }

                    DebugWrite(1, tempStr);
                    if (!tie_suspects)
                    {
                        tempStr = " fewest_suspect_pks: " + Conversions.ToString(fewest_suspect_pks) + "  pass: " + Conversions.ToString(pass_fewest_suspect_pks);
                    }
                    else
                    {
                        tempStr = " fewest_suspect_pks: " + Conversions.ToString(fewest_suspect_pks) + "  NO DIFFERENCE ";
                    }

                    DebugWrite(1, tempStr);
                }
                // Pass 1 is the default; the latest pass is chosen whenever the kept or problem
                // measures agree with it or fail to agree with each other.
                pass_best_analysis = 1;
                if (most_kept_pks > 0)
                {
                    // With kept peaks, the latest pass wins when it has the most kept peaks
                    // without a tie or the most kept area; otherwise a pass leading in both kept
                    // count and kept area wins.
                    if ((best_filter_pass == pass_most_kept_pks && !tie_peak_count) | best_filter_pass == pass_most_kept_area)
                    {
                        pass_best_analysis = best_filter_pass;
                        tempStr = " Best analysis: " + Conversions.ToString(pass_best_analysis) + "  best filter match &  at least 1 most_kept OR most area\r\n";
                        DebugWrite(1, tempStr);
                    }
                    else if (!tie_peak_count && pass_most_kept_pks == pass_most_kept_area)
                    {
                        pass_best_analysis = pass_most_kept_pks;
                        tempStr = " Best analysis: " + Conversions.ToString(pass_best_analysis) + "  most kept area &  most kept pks\r\n";
                        if (gotdebug) { DebugWrite(1, tempStr); }
                    }
                    else
                    {
                        pass_best_analysis = best_filter_pass;
                        tempStr = " Best analysis: " + Conversions.ToString(pass_best_analysis) + "  UH-OH, go with best filter match\r\n";
                        if (gotdebug) { DebugWrite(1, tempStr); }
                    }
                }
                else
                {
                    // With no kept peaks anywhere, the latest pass wins when it has the fewest
                    // suspects or the fewest problems without a tie, and failing that a pass
                    // leading both without ties.
                    if ((best_filter_pass == pass_fewest_suspect_pks && !tie_suspects) | (best_filter_pass == pass_fewest_sum_problems && !tie_sum_problems))
                    {
                        pass_best_analysis = best_filter_pass;
                        tempStr = " no kept pks! Best analysis: " + Conversions.ToString(pass_best_analysis) + "  best filter match & fewest problems\r\n";
                        if (gotdebug) { DebugWrite(1, tempStr); }
                    }
                    else if (pass_fewest_suspect_pks == pass_fewest_sum_problems && !tie_sum_problems && !tie_suspects)
                    {
                        pass_best_analysis = pass_fewest_suspect_pks;
                        tempStr = " no kept pks! Best analysis: " + Conversions.ToString(pass_best_analysis) + "  fewest_suspect &  fewest_problems\r\n";
                        if (gotdebug) { DebugWrite(1, tempStr); }
                    }
                    else
                    {
                        pass_best_analysis = best_filter_pass;
                        tempStr = " no kept pks! Best analysis: " + Conversions.ToString(pass_best_analysis) + "  UH-OH, go with best filter match\r\n";
                        if (gotdebug) { DebugWrite(1, tempStr); }
                    }
                }

                // restore the results of the best pass
                if (!next_pass & pass_best_analysis != analysis_pass)
                {
                    // The restore runs only when no rerun is pending and an earlier pass won,
                    // replacing the shared results and the ref baseline values with that pass's
                    // records.
                    peakcount = @params[pass_best_analysis].qp_peakcount;
                    peaks_concerning = @params[pass_best_analysis].qp_peak_suspect;
                    good_peaks = @params[pass_best_analysis].qp_peak_kept;
                    peaks_tossed = @params[pass_best_analysis].qp_peak_tossed;
                    spikecount = @params[pass_best_analysis].qp_spikecount;
                    bl = @params[pass_best_analysis].qp_bl;
                    sd = @params[pass_best_analysis].qp_sd;
                    filter_width = @params[pass_best_analysis].qp_filter_width;
                    bl_seg_length = @params[pass_best_analysis].qp_bl_seg_length;
                    if (spikecount > 0)
                    {
                        // The spike list is rebuilt one slot larger than spikecount because the
                        // arrays are 1-based; slots past maxspikes stay empty.
                        spikelist = new MsMsIntSpike[spikecount + 1];
                        for (k = 1; k <= spikecount; k++)
                        {
                            // Only spikes up to maxspikes were saved for the pass.
                            if (k <= maxspikes)
                                spikelist[k] = PASSNSpikes[pass_best_analysis, k];
                        }
                    }

                    // The peaks are copied in storage order from the winning pass's snapshot,
                    // whose indices run from 1 to that pass's peak count.
                    peaklist = new MsMsIntPeak[peakcount + 1];
                    if (pass_best_analysis == 1)
                    {
                        for (m = 1; m <= peakcount; m++)
                            peaklist[m] = PASS1Peaks[m];
                    }
                    else if (pass_best_analysis == 2)
                    {
                        for (m = 1; m <= peakcount; m++)
                            peaklist[m] = PASS2Peaks[m];
                    }
                    else if (pass_best_analysis == 3)
                    {
                        for (m = 1; m <= peakcount; m++)
                            peaklist[m] = PASS3Peaks[m];
                    }
                    else
                    {
                        // Passes after the third have no snapshot, so pass 1's peaks are used.
                        for (m = 1; m <= peakcount; m++)
                            peaklist[m] = PASS1Peaks[m];
                    }

                    // and re-establish the retention time index
                    RTptr = new int[peakcount + 1];
                    dtemp = new double[peakcount + 1];
                    // One or two peaks are ordered directly; two peaks with equal retention times
                    // get the order 2 then 1.
                    if (peakcount < 3)
                    {
                        if (peakcount == 1)
                            RTptr[1] = 1;
                        if (peakcount == 2)
                        {
                            if (peaklist[1].retentiontime < peaklist[2].retentiontime)
                            {
                                RTptr[1] = 1;
                                RTptr[2] = 2;
                            }
                            else
                            {
                                RTptr[1] = 2;
                                RTptr[2] = 1;
                            }
                        }
                    }
                    else
                    {
                        for (m = 1; m <= peakcount; m++)
                        {
                            RTptr[m] = m;
                            dtemp[m] = peaklist[m].retentiontime;
                        }
                        // For three or more peaks, Area_Sort receives the retention times in dtemp
                        // together with an identity index to reorder.
                        Area_Sort(ref peakcount, ref dtemp, ref RTptr);
                    }
                }
            }

            // The summary is filled only once no rerun is pending, so it describes the final or
            // restored pass; peaks_with_merges is this pass's count even when another pass was
            // restored.
            if (!next_pass)
            {
                Q3summary.peakcount = peakcount;
                Q3summary.kept = good_peaks;
                Q3summary.inspect = peaks_concerning;
                Q3summary.discarded = peaks_tossed;
                Q3summary.spikes = spikecount;
                Q3summary.merges = peaks_with_merges;
                Q3summary.passes = analysis_pass;
                // The baseline is reported with minamp_offset added back, and the filter width is
                // reported as filter_width plus one.
                Q3summary.bl = bl + minamp_offset;
                Q3summary.sd = sd;
                Q3summary.seglength = bl_seg_length;
                Q3summary.filterwidth = filter_width + 1;
                // More than 25 peaks gives a three-entry warning list; otherwise messages is left
                // as it was.
                if (peakcount > 25)
                {
                    Q3summary.messages = new string[3];
                    Q3summary.messages[0] = "gcms concludes with WARNINGS!";
                    Q3summary.messages[1] = "WARNING: realistic peakcount exceeded";
                    Q3summary.messages[2] = "WARNING: subsequent versions will stop after 40 peaks";
                }
            }

            // PrintLine writes to file number 1, which must already be open when gotdebug is set.
            if (!next_pass & gotdebug & !b_stop_me_now)
            {
                tempStr = "Run Results, " + DateAndTime.DateString + " , " + DateAndTime.TimeString;
                FileSystem.PrintLine(1, tempStr);
                tempStr = "peakcount: " + Conversions.ToString(peakcount) + " , kept: " + Conversions.ToString(good_peaks) + " , inspect: " + Conversions.ToString(peaks_concerning) + " , discarded: " + Conversions.ToString(peaks_tossed) + " , spikes: " + Conversions.ToString(spikecount) + " , merges: " + Conversions.ToString(peaks_with_merges);
                FileSystem.PrintLine(1, tempStr);
                tempStr = "passes: " + Conversions.ToString(analysis_pass) + " , bl: " + Strings.Format(bl, "0.000") + " , sd: " + Strings.Format(sd, "0.000") + " , seg_len: " + Conversions.ToString(bl_seg_length) + " , filter_width: " + Conversions.ToString(filter_width + 1);
                FileSystem.PrintLine(1, tempStr);
                if (good_peaks > 0)
                {
                    // Searches storage order rather than retention order for the first kept peak;
                    // when none is found first_kept ends at peakcount plus one and the detail line
                    // is skipped.
                    for (first_kept = 1; first_kept <= peakcount; first_kept++)
                    {
                        if (peaklist[first_kept].judgement == MsMsIntJudgement.kept)
                            break;
                    }
                    if (first_kept <= peakcount)
                    {
                        // The half-height width divided by 2.355, the Gaussian ratio of full width
                        // at half maximum to sigma, gives a sigma estimate. Example: width 0.2355
                        // and a rise of 0.3 from start to apex give a front value of 3; a failed
                        // interpolation prints -1.
                        if (peaklist[first_kept].interpolated_width_at_half_height > 0d)
                        {
                            // NO interpolation fail!
                            front_sig = (peaklist[first_kept].retentiontime - peaklist[first_kept].startingtime) / (peaklist[first_kept].interpolated_width_at_half_height / 2.355d);
                            back_sig = (peaklist[first_kept].endingtime - peaklist[first_kept].retentiontime) / (peaklist[first_kept].interpolated_width_at_half_height / 2.355d);
                        }
                        else
                        {
                            front_sig = -1d;
                            back_sig = -1d;
                        }
                        // The baseline is a quadratic in x, the point offset (t - RT[1]) /
                        // avg_delta: intercept plus x times slope plus x squared times
                        // fitxsquared. Example: x = 10, intercept 100, slope 2 and square term 0.1
                        // give 130 before the offset is added.
                        end_bl = minamp_offset + peaklist[first_kept].fitintercept + (peaklist[first_kept].retentiontime - RT[1]) * peaklist[first_kept].fitslope / avg_delta + Math.Pow((peaklist[first_kept].retentiontime - RT[1]) / avg_delta, 2d) * peaklist[first_kept].fitxsquared;
                        // Times are divided by pts_per_min for printing, and the edge heights are
                        // read from Amp at the peak's earliest and latest locations, with
                        // minamp_offset added back.
                        tempStr = "Robin pk: " + Conversions.ToString(first_kept) + " RT: " + Strings.Format(peaklist[first_kept].retentiontime / pts_per_min, "0.000") + " bl: " + Strings.Format(end_bl, "0.00") + " frht: " + Strings.Format(Amp[peaklist[first_kept].earliestloc] + minamp_offset, "0") + " frtm: " + Strings.Format(peaklist[first_kept].startingtime / pts_per_min, "0.000") + " frsig: " + Strings.Format(front_sig, "0.00") + " bkht: " + Strings.Format(Amp[peaklist[first_kept].latestloc] + minamp_offset, "0") + " bktm: " + Strings.Format(peaklist[first_kept].endingtime / pts_per_min, "0.000") + " bksig: " + Strings.Format(back_sig, "0.00") + "\r\n";
                        FileSystem.PrintLine(1, tempStr);
                    }
                }
                if (good_peaks > 0)
                {
                    tempStr = "Best [Kept] Peaks: " + Conversions.ToString(good_peaks);
                    FileSystem.PrintLine(1, tempStr);
                    row = 1;
                    // Kept peaks are listed in retention order and numbered by row from 1; a zero
                    // back area prints a symmetry of 0 and a failed width prints -1.
                    for (jj = 1; jj <= peakcount; jj++)
                    {
                        m = RTptr[jj];
                        if (peaklist[m].qualitybits == 0)
                        {
                            if (peaklist[m].backarea != 0d)
                                sym = Math.Abs(peaklist[m].frontarea / peaklist[m].backarea);
                            else
                                sym = 0d;
                            area = peaklist[m].posarea - peaklist[m].negarea;
                            if (peaklist[m].interpolated_width_at_half_height > 0d)
                                width_half = peaklist[m].interpolated_width_at_half_height;
                            else
                                width_half = -1d;
                            // baseline fit at the start and end of the peak
                            start_bl = peaklist[m].fitintercept + (peaklist[m].startingtime - RT[1]) * peaklist[m].fitslope / avg_delta + Math.Pow((peaklist[m].startingtime - RT[1]) / avg_delta, 2d) * peaklist[m].fitxsquared;
                            // Baseline at the peak's end time, using the same quadratic as for the
                            // start; both are printed with minamp_offset added.
                            end_bl = peaklist[m].fitintercept + (peaklist[m].endingtime - RT[1]) * peaklist[m].fitslope / avg_delta + Math.Pow((peaklist[m].endingtime - RT[1]) / avg_delta, 2d) * peaklist[m].fitxsquared;
                            tempStr = Conversions.ToString(row) + " of " + Conversions.ToString(good_peaks) + ",RT " + Strings.Format(peaklist[m].retentiontime / pts_per_min, "0.000") + ",Ar " + Strings.Format(area, "0.0") + ",Ht " + Strings.Format(peaklist[m].correctedht, "0.0") + ",Sym " + Strings.Format(sym, "0.000") + ",W " + Strings.Format(width_half, "0.000") + ",SX " + Strings.Format(peaklist[m].startingtime / pts_per_min, "0.000") + ",SY " + Conversions.ToString(Convert.ToInt32(Math.Round(peaklist[m].earliestht + minamp_offset))) + ",CY " + Conversions.ToString(Convert.ToInt32(Math.Round(peaklist[m].maxht + minamp_offset))) + ",EX " + Strings.Format(peaklist[m].endingtime / pts_per_min, "0.000") + ",EY " + Conversions.ToString(Convert.ToInt32(Math.Round(peaklist[m].latestht + minamp_offset))) + ",Sbl " + Strings.Format(start_bl + minamp_offset, "0.00") + ",Ebl " + Strings.Format(end_bl + minamp_offset, "0.00");
                            FileSystem.PrintLine(1, tempStr);
                            row += 1;
                        }
                    }
                }
                if (peaks_concerning > 0)
                {
                    tempStr = "inspect [Questionable] Peaks: " + Conversions.ToString(peaks_concerning);
                    FileSystem.PrintLine(1, tempStr);
                    row = 1;
                    for (jj = 1; jj <= peakcount; jj++)
                    {
                        m = RTptr[jj];
                        // The inspect list selects codes 1 through 1022, matching the inspect
                        // judgement, since no code reaches 1023.
                        if (peaklist[m].qualitybits > 0 & peaklist[m].qualitybits < 1023)
                        {
                            if (peaklist[m].backarea != 0d)
                                sym = Math.Abs(peaklist[m].frontarea / peaklist[m].backarea);
                            else
                                sym = 0d;
                            area = peaklist[m].posarea - peaklist[m].negarea;
                            if (peaklist[m].interpolated_width_at_half_height > 0d)
                                width_half = peaklist[m].interpolated_width_at_half_height;
                            else
                                width_half = -1d;
                            start_bl = peaklist[m].fitintercept + (peaklist[m].startingtime - RT[1]) * peaklist[m].fitslope / avg_delta + Math.Pow((peaklist[m].startingtime - RT[1]) / avg_delta, 2d) * peaklist[m].fitxsquared;
                            end_bl = peaklist[m].fitintercept + (peaklist[m].endingtime - RT[1]) * peaklist[m].fitslope / avg_delta + Math.Pow((peaklist[m].endingtime - RT[1]) / avg_delta, 2d) * peaklist[m].fitxsquared;
                            tempStr = Conversions.ToString(row) + " of " + Conversions.ToString(peaks_concerning) + ",RT " + Strings.Format(peaklist[m].retentiontime / pts_per_min, "0.000") + ",Ar " + Strings.Format(area, "0.0") + ",Ht " + Strings.Format(peaklist[m].correctedht, "0.0") + ",Sym " + Strings.Format(sym, "0.000") + ",W " + Strings.Format(width_half, "0.000") + ",SX " + Strings.Format(peaklist[m].startingtime / pts_per_min, "0.000") + ",SY " + Conversions.ToString(Convert.ToInt32(Math.Round(peaklist[m].earliestht + minamp_offset))) + ",CY " + Conversions.ToString(Convert.ToInt32(Math.Round(peaklist[m].maxht + minamp_offset))) + ",EX " + Strings.Format(peaklist[m].endingtime / pts_per_min, "0.000") + ",EY " + Conversions.ToString(Convert.ToInt32(Math.Round(peaklist[m].latestht + minamp_offset))) + ",Sbl " + Strings.Format(start_bl + minamp_offset, "0.00") + ",Ebl " + Strings.Format(end_bl + minamp_offset, "0.00");
                            FileSystem.PrintLine(1, tempStr);
                            row += 1;
                        }
                    }
                }
                if (peaks_tossed > 0)
                {
                    tempStr = "Discarded Peaks: " + Conversions.ToString(peaks_tossed);
                    FileSystem.PrintLine(1, tempStr);
                    row = 1;
                    for (jj = 1; jj <= peakcount; jj++)
                    {
                        m = RTptr[jj];
                        // Codes above 1023 are exactly the peaks judged discarded, listed in
                        // retention order with the same fields as the other two lists.
                        if (peaklist[m].qualitybits > 1023)
                        {
                            if (peaklist[m].backarea != 0d)
                                sym = Math.Abs(peaklist[m].frontarea / peaklist[m].backarea);
                            else
                                sym = 0d;
                            area = peaklist[m].posarea - peaklist[m].negarea;
                            if (peaklist[m].interpolated_width_at_half_height > 0d)
                                width_half = peaklist[m].interpolated_width_at_half_height;
                            else
                                width_half = -1d;
                            start_bl = peaklist[m].fitintercept + (peaklist[m].startingtime - RT[1]) * peaklist[m].fitslope / avg_delta + Math.Pow((peaklist[m].startingtime - RT[1]) / avg_delta, 2d) * peaklist[m].fitxsquared;
                            end_bl = peaklist[m].fitintercept + (peaklist[m].endingtime - RT[1]) * peaklist[m].fitslope / avg_delta + Math.Pow((peaklist[m].endingtime - RT[1]) / avg_delta, 2d) * peaklist[m].fitxsquared;
                            tempStr = Conversions.ToString(row) + " of " + Conversions.ToString(peaks_tossed) + ",RT " + Strings.Format(peaklist[m].retentiontime / pts_per_min, "0.000") + ",Ar " + Strings.Format(area, "0.0") + ",Ht " + Strings.Format(peaklist[m].correctedht, "0.0") + ",Sym " + Strings.Format(sym, "0.000") + ",W " + Strings.Format(width_half, "0.000") + ",SX " + Strings.Format(peaklist[m].startingtime / pts_per_min, "0.000") + ",SY " + Conversions.ToString(Convert.ToInt32(Math.Round(peaklist[m].earliestht + minamp_offset))) + ",CY " + Conversions.ToString(Convert.ToInt32(Math.Round(peaklist[m].maxht + minamp_offset))) + ",EX " + Strings.Format(peaklist[m].endingtime / pts_per_min, "0.000") + ",EY " + Conversions.ToString(Convert.ToInt32(Math.Round(peaklist[m].latestht + minamp_offset))) + ",Sbl " + Strings.Format(start_bl + minamp_offset, "0.00") + ",Ebl " + Strings.Format(end_bl + minamp_offset, "0.00");
                            FileSystem.PrintLine(1, tempStr);
                            row += 1;
                        }
                    }
                }
            }
        }
    }
}
