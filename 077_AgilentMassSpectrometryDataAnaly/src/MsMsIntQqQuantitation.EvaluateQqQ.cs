/*
 * Scores each detected peak event of one analysis pass with height, area, width, symmetry and
 * merge tests. The results are packed into quality bits that mark each peak as kept, inspect or
 * discarded. The pass's counts and areas go into @params, and its peaks are copied into per-pass
 * arrays. The method then decides whether another pass is needed by changing the shared
 * filter_width field and setting next_pass. From the second pass on, it ranks the stored passes
 * and, when no further pass follows, reloads the chosen pass into peaklist, spikelist, RTptr and
 * the baseline fields. Last, it fills Q3summary and, with debugging on, prints a run report to
 * file number 1 and optionally to BatchLogFile.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace Agilent.MassSpectrometry.DataAnalysis
{
public partial class MsMsIntQqQuantitation
    {
        /// <summary>
        /// The ref parameters carry state between passes: bl and bl_seg_length describe the
        /// baseline, analysis_pass is the current pass number, and next_pass tells the caller
        /// whether to run again with the changed filter_width. Peaks live in peaklist at indices
        /// 1..peakcount, and RTptr[1..peakcount] maps each position to a peaklist index. Every loop
        /// below walks peaks through RTptr, not directly.
        /// </summary>
        private void EvaluateQqQ(ref double bl, ref int spikecount, ref double baseline_only_sd, ref int analysis_pass, ref double[] totals, ref bool next_pass, ref int bl_seg_length, ref double avg_delta, ref MsMsIntSummary Q3summary, ref bool b_stop_me_now, ref int max_pass)
        {
            double w_area_good = 0;
            double w_tot_inspect = 0;
            double merged_area = 0;
            int i_area_count = 0;
            // Starts at peakcount so that, when no peak raises a concern, every peak counts as
            // kept without the correction further down.
            int i_height_count = peakcount;
            // Counts peaks whose quality bits stay 0; it later overrides i_height_count when any
            // peak was flagged.
            int total_kept = 0;

            double sigma;
            int bits = 0;
            int i = 0;
            int z = 0;
            int kept_best = 0;
            string msg = "";

            bool b_height_ok, b_height_toss, b_area_ok, b_area_toss, b_width_ok, b_width_toss, sym_ok, sym_extreme, b_merge_ok, b_merge_height_CONTAMINATED, b_eliminated;
            double maxht;
            bool b_spiked = false;
            int i_merged = 0;
            double area_tot_inspect = 0, area_avg_good = 0;
            // Totals for kept, inspect and discarded peaks. Each is filled only by the second loop
            // over peaks and then turned into averages for the debug log and @params.
            double totpts_in = 0, totpts_good = 0;
            double sym_tot_good = 0;
            double w_tot = 0;
            int w_count = 0;
            double sym_tot_in = 0;
            double ht_tot_in = 0;
            double area_tot_bad = 0;
            double totpts_sp = 0;
            double ht_tot_sp = 0;
            // w_tot_suspect sums the half-height widths of kept peaks for a plain average.
            // w_tot_best sums the same widths weighted by net area, and that weighted value drives
            // the filter-width changes.
            double w_tot_best = 0, w_tot_suspect = 0;
            double ht_tot_good = 0;
            double sym_tot_sp = 0;
            // Despite its name, this counts discarded peak events within this pass, not passes.
            int problem_passes = 0;

            // Peak evaluation code
            next_pass = false;
            // When stopping, no peak is judged and the kept count becomes 0. Control still falls
            // through to the best-pass choice and the summary, with next_pass left false.
            if ( b_stop_me_now )
            {
                i_height_count = 0;
            }
            else
            {
                if ( peakcount != 0 )
                {
                    if ( true == gotdebug )
                    {
                        // totals is read here only for debug averages, at index 0 (area), 3
                        // (height), 1 (width at base) and 4 (front-to-back ratio), each divided by
                        // peakcount.
                        DebugWrite( 1, ( "\r\n Evaluate ALL " + Conversions.ToDouble( peakcount ) + " Peak Events for PASS " + Conversions.ToDouble( analysis_pass ) + "\r\n" ) );
                        DebugWrite( 1, ( " Average AREA: " + Strings.Format( totals[0] / peakcount, "0" ) + "\r\n" + " Average Height: " + Strings.Format( totals[3] / peakcount, "0" ) + "\r\n" + " Average width@base: " + Strings.Format( totals[1] / peakcount, "0.0" ) + "\r\n" + " Average F2B: " + Strings.Format( totals[4] / peakcount, "0.00" ) ) );
                        DebugWrite( 1, "\r\n Possible DISCARDED Peak Events \r\n" );
                    }

                    // First loop: judge every peak independently and record its judgement and
                    // quality bits; the aggregates come in a second loop.
                    int loopTo = peakcount;
                    // Start by looking for peak events that aren't interesting
                    // most of which are not actually resolvably detected peaks
                    for ( z = 1; z <= loopTo; z++ )
                    {
                        // kept_best is the peaklist index reached through RTptr, so the peaks are
                        // visited in RTptr order.
                        kept_best = RTptr[z];
                        // Each flag starts optimistic and must be reset here, because the flags
                        // are declared once outside the loop and would otherwise carry over from
                        // the previous peak.
                        b_height_ok = true;
                        b_height_toss = false;
                        b_area_ok = true;
                        b_area_toss = false;
                        b_width_ok = true;
                        b_width_toss = false;
                        b_merge_ok = true;
                        sym_ok = true;
                        sym_extreme = false;
                        b_merge_height_CONTAMINATED = false;
                        b_eliminated = false;
                        bits = 0;
                        maxht = peaklist[kept_best].correctedht;
                        if ( peaklist[kept_best].merged > 0 )
                        {
                            i_merged += 1;
                        }
                        // merged selects which neighbouring edge height counts as merge
                        // contamination: 1 uses latestht, 2 uses earliestht, 3 uses both. Each
                        // height is measured above the baseline bl, and 0 means no merge. For
                        // example, with merged 1, latestht 300, bl 100 and a corrected height of
                        // 1000, merged_area is 200 and mergehtpct becomes 20.
                        switch ( peaklist[kept_best].merged )
                        {
                            case 0:
                                {
                                    merged_area = 0;
                                    break;
                                }

                            case 1:
                                {
                                    merged_area = peaklist[kept_best].latestht - bl;
                                    break;
                                }

                            case 2:
                                {
                                    merged_area = peaklist[kept_best].earliestht - bl;
                                    break;
                                }

                            case 3:
                                {
                                    merged_area = peaklist[kept_best].latestht - 2.0 * bl + peaklist[kept_best].earliestht;
                                    break;
                                }
                        }
                        // Only a positive edge height overwrites mergehtpct. Otherwise the peak
                        // keeps whatever mergehtpct it already held, and that value feeds the
                        // merge tests below.
                        if ( merged_area > 0.0 )
                        {
                            peaklist[kept_best].mergehtpct = merged_area * 100.0 / maxht;
                        }

                        // "the peak is above threshold"
                        if ( maxht < 4.0 * baseline_only_sd )
                        {
                            // Height tests against the baseline-only noise: below 4 sd the peak is
                            // only questioned, below 2 sd it is eliminated. With sd 50, a
                            // corrected height of 150 fails only the 200 test and lands in
                            // inspect, while 90 also fails the 100 test and is eliminated.
                            b_height_ok = false;
                        }
                        if ( maxht < 2.0 * baseline_only_sd )
                        {
                            b_eliminated = true;
                            b_height_toss = true;
                        }
                        // "area is positive"
                        if ( peaklist[kept_best].posarea < 4.0 * peaklist[kept_best].negarea )
                        {
                            // Area tests: positive area must exceed 4 times the negative area, or
                            // the peak is questioned. Below 2 times, it is eliminated. The "area
                            // negative" message is used only when negative area is at least as
                            // large as positive area.
                            b_area_ok = false;
                        }
                        if ( peaklist[kept_best].posarea < 2.0 * peaklist[kept_best].negarea )
                        {
                            b_eliminated = true;
                            if ( peaklist[kept_best].negarea >= peaklist[kept_best].posarea )
                            {
                                b_area_toss = true;
                            }
                        }
                        // "there are many points in the peak event"
                        if ( peaklist[kept_best].totalpts < 2 * filter_width )
                        {
                            // A peak event with fewer than 2 × filter_width points is eliminated
                            // outright. With filter_width 4, anything under 8 points is dropped.
                            b_width_ok = false;
                            b_width_toss = true;
                            b_eliminated = true;
                        }
                        // Net area must exceed avg_delta × totalpts × baseline_only_sd, roughly a
                        // noise-high band spread over the peak's points. Otherwise the area is
                        // only questioned.
                        if ( peaklist[kept_best].posarea - peaklist[kept_best].negarea < avg_delta * ( (double)peaklist[kept_best].totalpts * baseline_only_sd ) )
                        {
                            b_area_ok = false;
                        }
                        if ( peaklist[kept_best].beforeh2 < filter_width - 1 | peaklist[kept_best].afterh2 < filter_width - 1 )
                        {
                            if ( peaklist[kept_best].totalpts < 2.5 * (double)filter_width )
                            {
                                b_width_ok = false;
                            }
                        }

                        // A peak with fewer than 2.5 × filter_width points is questioned. With
                        // filter_width 4, a 9-point peak passes the elimination test at 8 but is
                        // flagged for inspection because it is under 10.
                        if ( peaklist[kept_best].totalpts < 2.5 * (double)filter_width )
                        {
                            b_width_ok = false;
                        }

                        // "the peak is reasonably symmetric"
                        if ( peaklist[kept_best].backarea != 0.0 )
                        {
                            // Symmetry is the absolute ratio of front area to back area, tested
                            // only when back area is nonzero. Ratios above 10 or below 0.1 flag
                            // inspection.
                            if ( Math.Abs( peaklist[kept_best].frontarea / peaklist[kept_best].backarea ) > 10.0 | Math.Abs( peaklist[kept_best].frontarea / peaklist[kept_best].backarea ) < 0.1 )
                            {
                                sym_ok = false;
                            }

                            // "the peak is not very asymmetric"
                            if ( Math.Abs( peaklist[kept_best].frontarea / peaklist[kept_best].backarea ) > 20.0 | Math.Abs( peaklist[kept_best].frontarea / peaklist[kept_best].backarea ) < 0.05 )
                            {
                                // sym_extreme only switches the debug text to "symmetry extreme".
                                // It adds no bits, so even an extreme ratio leaves the peak in
                                // inspect unless another test eliminates it.
                                sym_extreme = true;
                            }
                        }

                        // Merge contamination above 50% of peak height eliminates the peak; above
                        // 15% it is only questioned. Using the earlier example, 20% lands in
                        // inspect.
                        if ( peaklist[kept_best].mergehtpct > 50.0 )
                        {
                            b_merge_ok = false;
                            b_merge_height_CONTAMINATED = true;
                            b_eliminated = true;
                        }
                        else if ( peaklist[kept_best].mergehtpct > 15.0 )
                        {
                            b_merge_ok = false;
                        }

                        // A peak that is both spiky and soiled is treated as merge-contaminated,
                        // which later adds the 1056 bits and so discards it.
                        if ( peaklist[kept_best].spiky & peaklist[kept_best].soiled )
                        {
                            b_merge_ok = false;
                            b_merge_height_CONTAMINATED = true;
                        }

                        // The message prefix: for peak 3 at RT 12.345 with maxloc 250 it is 34
                        // characters. Remarks appended below push it over the 40-character limit
                        // checked before writing.
                        msg = " Peak " + Conversions.ToString( kept_best ) + " RT: " + Strings.Format( peaklist[kept_best].retentiontime, "0.000" ) + " maxloc: " + Conversions.ToString( peaklist[kept_best].maxloc ) + "  : ";

                        // Bit layout: 1 height, 2 area, 4 width, 8 symmetry, 16 merge, 64 spiky,
                        // 512 thresholded data, 1024 eliminated. Without the 1024 bit the largest
                        // sum is 607, so every flagged but not eliminated peak fits the 1..1022
                        // inspect range.
                        if ( b_eliminated )
                        {
                            bits += 1024;
                            msg += " peak ELIMINATED ";
                        }
                        if ( !b_height_ok )
                        {
                            bits += 1;
                            if ( !b_height_toss )
                                msg += " height inspect  ";
                            else
                                msg += " height < 2*sd  ";
                        }
                        if ( !b_area_ok )
                        {
                            bits += 2;
                            if ( !b_area_toss )
                                msg += " area inspect  ";
                            else
                                msg += " area negative  ";
                        }
                        if ( !b_width_ok )
                        {
                            bits += 4;
                            if ( !b_width_toss )
                                msg += " width@base inspect  ";
                            else
                                msg += " width@base too low  ";
                        }
                        if ( !sym_ok )
                        {
                            bits += 8;
                            if ( !sym_extreme )
                                msg += " symmetry inspect  ";
                            else
                                msg += " symmetry extreme  ";
                        }
                        // A significant but uncontaminated merge adds 16. A contaminated merge
                        // adds 1056, which is 1024 plus 32, so it always pushes the peak into the
                        // discarded range.
                        if ( !b_merge_ok & !b_merge_height_CONTAMINATED )
                        {
                            bits += 16;
                            msg = msg + " significant merge[s]: " + Strings.Format( peaklist[kept_best].mergehtpct, "0.0" ) + "  % of peakheight";
                        }
                        else if ( !b_merge_ok & b_merge_height_CONTAMINATED )
                        {
                            bits += 1056;
                            msg = msg + " peak is CONTAMINATED by merge[s]: " + Strings.Format( peaklist[kept_best].mergehtpct, "0.0" ) + "  % of peakheight";
                        }
                        // b_thresh_data is a field, not a per-peak value. When set, every peak
                        // gets 512 and at least an inspect judgement, so none can be kept.
                        if ( b_thresh_data )
                        {
                            bits += 512;
                            msg += " thresholded data ";
                        }
                        // b_spiked records that any peak was spiky or soiled. It later blocks the
                        // filter-width reduction branch for this pass.
                        if ( peaklist[kept_best].spiky )
                        {
                            b_spiked = true;
                            bits += 64;
                            msg += "peak is spiky type ";
                        }
                        if ( peaklist[kept_best].soiled )
                        {
                            b_spiked = true;
                        }
                        // Judgement follows the bit total: 0 is kept, 1..1022 is inspect, and 1024
                        // or more is discarded. Later loops recognise kept peaks by qualitybits
                        // equal to 0.
                        if ( bits == 0 )
                        {
                            peaklist[kept_best].judgement = MsMsIntJudgement.kept;
                            total_kept += 1;
                        }
                        // "there are reasons for concern about this peak"
                        else if ( bits > 0 )
                        {
                            // qualitybits is written only for flagged peaks, so a kept peak keeps
                            // the value it already held.
                            peaklist[kept_best].qualitybits = bits;
                            if ( bits > 0 & bits < 1023 )
                            {
                                i_area_count += 1;
                                peaklist[kept_best].judgement = MsMsIntJudgement.inspect;
                            }
                            else if ( bits >= 1024 )
                            {
                                problem_passes += 1;
                                peaklist[kept_best].judgement = MsMsIntJudgement.discarded;
                            }
                        }
                        // Only messages longer than 40 characters are written to the debug log.
                        if ( Strings.Len( msg ) > 40 & gotdebug )
                        {
                            DebugWrite( 1, msg );
                        }
                    }

                    // After all peak events have been counted and the bad ones tossed,
                    // see if any reasonable peak is left for detection
                    if ( problem_passes > 0 | i_area_count > 0 )
                    {
                        // The kept count is first derived by subtraction, then replaced by the
                        // directly counted total_kept. With 10 peaks, 2 discarded and 3 inspect,
                        // both give 5.
                        i_height_count = peakcount - problem_passes - i_area_count;
                        if ( i_height_count != total_kept )
                        {
                            i_height_count = total_kept;
                        }

                        if ( true == gotdebug )
                        {
                            DebugWrite( 1, ( "\r\n Single Peak Evaluation REJECTS: " + Conversions.ToDouble( problem_passes ) + " Peak Events and has Concerns with " + Conversions.ToDouble( i_area_count ) + " Questionable Peak Events" ) );
                        }
                    }

                    // Second loop: accumulate area, point, height, width and symmetry totals
                    // separately for the kept, inspect and discarded groups, using the bits set
                    // above.
                    if ( i_height_count > 0 | i_area_count > 0 )
                    {
                        int loopTo1 = peakcount;
                        for ( z = 1; z <= loopTo1; z++ )
                        {
                            kept_best = RTptr[z];
                            // Kept peaks contribute only when their net area (positive minus
                            // negative) is above zero, because net area is the weight for the
                            // weighted widths.
                            if ( i_height_count > 0 && peaklist[kept_best].qualitybits == 0 && peaklist[kept_best].posarea - peaklist[kept_best].negarea > 0.0 )
                            {
                                area_avg_good += peaklist[kept_best].posarea - peaklist[kept_best].negarea;
                                totpts_good += peaklist[kept_best].totalpts;
                                // w_tot sums totalpts × net area so that, after division by the
                                // summed net area, it becomes an area-weighted width at base in
                                // points.
                                w_tot += peaklist[kept_best].totalpts * ( peaklist[kept_best].posarea - peaklist[kept_best].negarea );
                                ht_tot_good += peaklist[kept_best].correctedht;
                                // Only kept peaks with a positive interpolated half-height width
                                // feed the half-height averages. w_area_good keeps their own
                                // net-area total so the weighted width divides by the matching
                                // weights.
                                if ( w_tot_suspect >= 0.0 & peaklist[kept_best].interpolated_width_at_half_height > 0.0 )
                                {
                                    w_tot_suspect += peaklist[kept_best].interpolated_width_at_half_height;
                                    w_count += 1;
                                    w_tot_best += peaklist[kept_best].interpolated_width_at_half_height * ( peaklist[kept_best].posarea - peaklist[kept_best].negarea );
                                    w_area_good += peaklist[kept_best].posarea - peaklist[kept_best].negarea;
                                }
                                if ( peaklist[kept_best].backarea != 0.0 )
                                {
                                    sym_tot_good = sym_tot_good + Math.Abs( peaklist[kept_best].frontarea / peaklist[kept_best].backarea );
                                }
                            }

                            // Inspect peaks are those with bits 1..1023. Their area total uses
                            // positive area only, while the width weighting uses net area.
                            if ( i_area_count > 0 & peaklist[kept_best].qualitybits < 1024 & peaklist[kept_best].qualitybits > 0 )
                            {
                                area_tot_inspect += peaklist[kept_best].posarea;
                                totpts_in += peaklist[kept_best].totalpts;
                                w_tot_inspect += peaklist[kept_best].totalpts * ( peaklist[kept_best].posarea - peaklist[kept_best].negarea );
                                ht_tot_in += peaklist[kept_best].correctedht;
                                if ( peaklist[kept_best].backarea != 0.0 )
                                {
                                    sym_tot_in = sym_tot_in + Math.Abs( peaklist[kept_best].frontarea / peaklist[kept_best].backarea );
                                }
                            }

                            // Discarded peaks contribute positive area, points, height and
                            // symmetry. Their point total is reported in the debug log as the
                            // average width at base.
                            if ( problem_passes > 0 & peaklist[kept_best].qualitybits >= 1024 )
                            {
                                area_tot_bad += peaklist[kept_best].posarea;
                                totpts_sp += peaklist[kept_best].totalpts;
                                ht_tot_sp += peaklist[kept_best].correctedht;
                                if ( peaklist[kept_best].backarea != 0.0 )
                                {
                                    sym_tot_sp = sym_tot_sp + Math.Abs( peaklist[kept_best].frontarea / peaklist[kept_best].backarea );
                                }
                            }
                        } //  For
                    } // kept peaks

                    // Turns the weighted sums into averages. For example, kept peaks with net
                    // areas 100 and 300 and 10 and 20 points give w_tot = (1000 + 6000) / 400 =
                    // 17.5 points.
                    if ( area_avg_good > 0.0 )
                    {
                        w_tot /= area_avg_good;
                    }
                    if ( area_tot_inspect > 0.0 )
                    {
                        w_tot_inspect /= area_tot_inspect;
                    }
                    // With half-height widths 0.1 and 0.2 and net areas 100 and 300, w_tot_suspect
                    // becomes 0.15, while w_tot_best becomes (10 + 60) / 400 = 0.175.
                    if ( w_count > 0 )
                    {
                        w_tot_suspect /= (double)w_count;
                        w_tot_best /= w_area_good;
                    }
                    // Debug summaries for each group. The averages divide by the group counts, and
                    // each block is guarded by a nonzero count.
                    if ( true == gotdebug )
                    {
                        if ( i_height_count > 0 )
                        {
                            DebugWrite( 1, ( "\r\n Summarize  " + Conversions.ToDouble( i_height_count ) + " KEPT Peaks with no detected Faults\r\n" ) );
                            DebugWrite( 1, ( " Average Kept AREA: " + Strings.Format( area_avg_good / i_height_count, "0" ) + "\r\n" + " Average Kept Height: " + Strings.Format( ht_tot_good / i_height_count, "0" ) + "\r\n" + " Weighted Kept width@base: " + Strings.Format( w_tot, "0.0" ) + "\r\n" + " Average Kept wid@0.5ht: " + Strings.Format( w_tot_suspect, "0.000" ) + "\r\n" + " Weighted Kept wid@0.5ht: " + Strings.Format( w_tot_best, "0.000" ) + "\r\n" + " Average Kept F2B: " + Strings.Format( sym_tot_good / i_height_count, "0.00" ) ) );
                        }
                        else if ( i_height_count == 0 & i_area_count == 0 & analysis_pass < 3 )
                        {
                            DebugWrite( 1, "No peaks detected on PASS: " + Conversions.ToDouble( analysis_pass ) );
                        }

                        if ( i_area_count > 0 )
                        {
                            DebugWrite( 1, ( "\r\n Summarize  " + Conversions.ToDouble( i_area_count ) + " inspect Peaks\r\n" ) );
                            DebugWrite( 1, ( " Average inspect AREA: " + Strings.Format( area_tot_inspect / i_area_count, "0" ) + "\r\n" + " Average inspect Height: " + Strings.Format( ht_tot_in / i_area_count, "0" ) + "\r\n" + " Weighted inspect width@base: " + Strings.Format( w_tot_inspect, "0.0" ) + "\r\n" + " Average inspect F2B: " + Strings.Format( sym_tot_in / i_area_count, "0.00" ) ) );
                        }

                        if ( problem_passes > 0 )
                        {
                            DebugWrite( 1, ( "\r\n Summarize " + Conversions.ToDouble( problem_passes ) + " DISCARDED Peak Events\r\n" ) );
                            DebugWrite( 1, ( " Average discarded AREA: " + Strings.Format( area_tot_bad / problem_passes, "0" ) + "\r\n" + " Average discarded Height: " + Strings.Format( ht_tot_sp / problem_passes, "0" ) + "\r\n" + " Average discarded width@base: " + Strings.Format( totpts_sp / problem_passes, "0.0" ) + "\r\n" + " Average discarded F2B: " + Strings.Format( sym_tot_sp / problem_passes, "0.00" ) ) );
                        }
                    } // end gotdebug TRUE
                }

                // after the peak evaluation:
                if ( peakcount == 0 )
                {
                    // No peaks in this pass: decide whether to retry with a wider filter. A retry
                    // is refused once analysis_pass has reached max_pass.
                    msg = "";
                    if ( gotdebug )
                    {
                        msg = "No peaks detected on PASS: " + Conversions.ToString( analysis_pass );
                        DebugWrite( 1, msg );
                    }
                    if ( max_pass <= analysis_pass )
                    {
                        if ( gotdebug )
                        {
                            DebugWrite( 1, ( "Max_pass = " + Conversions.ToDouble( max_pass ) + " operation is concluded!" ) );
                        }
                        next_pass = false;
                    }
                    else
                    {
                        // tweak the filter_width and set next_pass true
                        if ( analysis_pass > 1 )
                        {
                            // not first pass
                            if ( filter_width < maxCount / 24.0 & analysis_pass < 5 & !b_stop_me_now )
                            {
                                // On passes after the first, the filter is tripled from this
                                // pass's stored qp_filter_width only while the current width is
                                // under maxCount/24, the pass is below 5 and no stop was
                                // requested. With maxCount 240, that limit is a width of 10.
                                filter_width = 3 * @params[analysis_pass].qp_filter_width;
                                next_pass = true;
                                msg = "increasing filter_width to: " + Conversions.ToString( filter_width ) + "  after PASS: " + Conversions.ToString( analysis_pass );
                            }
                            else
                            {
                                next_pass = false;
                                msg = "Done - unable to increase filter_width beyond: " + Conversions.ToString( filter_width );
                            }
                        }
                        else
                        {
                            // On the first pass, the width is tripled from the stored pass-1 value
                            // and clipped to maxCount/8 − 1 (integer division) when it overshoots
                            // a previously small width. With maxCount 240 the limits are 30 and
                            // 20: a stored width of 12 triples to 36, which is clipped to 29; a
                            // stored width of 8 triples to 24, which is accepted.
                            int previous_filter_width = filter_width;
                            filter_width = 3 * @params[analysis_pass].qp_filter_width;
                            if ( filter_width > maxCount / 8.0 & previous_filter_width < maxCount / 12.0 )
                            {
                                filter_width = maxCount / 8 - 1;
                                next_pass = true;
                                msg = "Clipped enlarged filter_width to: " + Conversions.ToString( filter_width ) + "  after PASS: " + Conversions.ToString( analysis_pass );
                            }
                            else
                            {
                                if ( filter_width < maxCount / 8.0 )
                                {
                                    next_pass = true;
                                    msg = "Increasing filter_width to: " + Conversions.ToString( filter_width ) + "  after PASS: " + Conversions.ToString( analysis_pass );
                                }
                                else
                                {
                                    // A tripled width above maxCount/8 from an already large width
                                    // reverts to the previous width and ends the search. A tripled
                                    // width exactly equal to maxCount/8 matches no branch, so it
                                    // is kept with next_pass still false.
                                    if ( filter_width > maxCount / 8.0 & previous_filter_width >= maxCount / 12.0 )
                                    {
                                        filter_width = previous_filter_width;
                                        next_pass = false;
                                        msg = "Done - unable to increase filter_width beyond: " + Conversions.ToString( filter_width );
                                    }
                                }
                            }
                        }
                        // This write is not guarded by gotdebug. Outside debugging, msg may still
                        // carry the retry or done text set above.
                        DebugWrite( 1, msg );
                    }
                }
                else if ( peakcount > 0 )
                {
                    // results persist through PASS
                    @params[analysis_pass].qp_sd = sd;
                    // Persist this pass's statistics by pass number so that the best-pass
                    // selection below can compare passes after later passes have overwritten
                    // peaklist.
                    @params[analysis_pass].qp_bl = bl;
                    @params[analysis_pass].qp_peak_tossed = problem_passes;
                    @params[analysis_pass].qp_peak_suspect = i_area_count;
                    @params[analysis_pass].qp_peak_kept = i_height_count;
                    @params[analysis_pass].qp_tossed_area = area_tot_bad;
                    @params[analysis_pass].qp_suspect_area = area_tot_inspect;
                    @params[analysis_pass].qp_kept_area = area_avg_good;
                    @params[analysis_pass].qp_merged_peaks = i_merged;
                    @params[analysis_pass].qp_bl_seg_length = bl_seg_length;
                    if ( i_height_count > 0 )
                    {
                        // The weighted width at base is stored only when the pass kept at least
                        // one peak; otherwise the stored value is left as it was.
                        @params[analysis_pass].qp_kept_width_base = w_tot;
                    }
                    if ( analysis_pass == 1 )
                    {
                        int loopTo2 = peakcount;
                        for ( z = 1; z <= loopTo2; z++ )
                        {
                            kept_best = RTptr[z];
                            // Copies each peak to the same index in the pass array. The array must
                            // already hold at least peakcount + 1 slots before CopyArray trims it
                            // to exactly peakcount + 1, keeping elements 0..peakcount.
                            PASS1Peaks[kept_best] = peaklist[kept_best];
                        }
                        PASS1Peaks = (MsMsIntPeak[])Utils.CopyArray( PASS1Peaks, new MsMsIntPeak[peakcount + 1] );
                    }
                    else if ( analysis_pass == 2 )
                    {
                        int loopTo3 = peakcount;
                        for ( z = 1; z <= loopTo3; z++ )
                        {
                            kept_best = RTptr[z];
                            PASS2Peaks[kept_best] = peaklist[kept_best];
                        }
                        PASS2Peaks = (MsMsIntPeak[])Utils.CopyArray( PASS2Peaks, new MsMsIntPeak[peakcount + 1] );
                    }
                    else if ( analysis_pass == 3 )
                    {
                        int loopTo4 = peakcount;
                        for ( z = 1; z <= loopTo4; z++ )
                        {
                            kept_best = RTptr[z];
                            PASS3Peaks[kept_best] = peaklist[kept_best];
                        }
                        PASS3Peaks = (MsMsIntPeak[])Utils.CopyArray( PASS3Peaks, new MsMsIntPeak[peakcount + 1] );
                    }

                    if ( spikecount > 0 )
                    {
                        int loopTo5 = spikecount;
                        for ( z = 1; z <= loopTo5; z++ )
                        {
                            if ( z <= maxspikes )
                            {
                                // Spikes are saved per pass in a two-dimensional array, and any
                                // beyond maxspikes are dropped.
                                PASSNSpikes[analysis_pass, z] = spikelist[z];
                            }
                        }
                    }

                    // try making the filter_width 2*width@half_height
                    if ( i_height_count >= 1 && analysis_pass < max_pass )
                    {
                        // Widen the filter to half the weighted half-height width, measured in
                        // avg_delta units, when that is at least twice the current width. The
                        // result is forced even by subtracting 1 when odd. For example, w_tot_best
                        // 0.9 with avg_delta 0.05 gives 9; with filter_width 4, 9 ≥ 8, so the new
                        // width is 8.
                        if ( w_tot_best / (double)( 2.0 * avg_delta ) >= 2 * filter_width )
                        {
                            i = (int)Math.Round( w_tot_best / (double)( 2.0 * avg_delta ) ) % 2;
                            if ( i == 0 )
                                filter_width = (int)Math.Round( w_tot_best / (double)( 2.0 * avg_delta ) );
                            else
                                filter_width = (int)Math.Round( w_tot_best / (double)( 2.0 * avg_delta ) ) - 1;
                            next_pass = true;
                            if ( true == gotdebug )
                            {
                                DebugWrite( 1, ( "\r\n Weighted_w0.5: " + Strings.Format( w_tot_best, "0.000" ) + "  Increasing filter width to: " + Conversions.ToDouble( filter_width ) + "   for NEXT PASS" ) );
                            }
                        }
                        else
                        {
                            // Narrowing is considered only when no peak was spiky or soiled and
                            // the trace has at least 128 points.
                            if ( !( b_spiked | maxCount < 128 ) )
                            {
                                if ( sd > 0.0 )
                                {
                                    // sigma is the height-to-noise ratio of peaklist[1], the first
                                    // stored peak rather than the RTptr-first one. When sd is not
                                    // positive, the raw height is used instead.
                                    sigma = peaklist[1].correctedht / sd;
                                }
                                else
                                {
                                    sigma = peaklist[1].correctedht;
                                }
                                int m = 1;
                                int m_2 = filter_width - 1;
                                double rat = 1.0;
                                // rat grows linearly from 0 at sigma 20 to about 1 at sigma 200,
                                // roughly (sigma − 20)/180. Sigma 110 gives 0.5. Below sigma 20,
                                // no narrowing is tried.
                                if ( sigma >= 20.0 )
                                {
                                    if ( sigma >= 200.0 )
                                    {
                                        rat = 1.0;
                                    }
                                    else
                                    {
                                        rat = (double)( sigma - 20.0 ) * 0.0055555556;
                                    }

                                    // Protects against noisy but low amp peaks reducing filter width
                                    if ( !( w_tot_best / (double)avg_delta < 3.0 && (double)( peaklist[kept_best].totalpts / 3.0 ) >= 1.5 * ( w_tot_best / (double)avg_delta ) & sd > 1.0 & sigma < 50.0 ) )
                                    {
                                        // Narrowing is indicated when the weighted half-height
                                        // width, scaled down by (1 + rat), is under filter_width −
                                        // 1 units. With w_tot_best 0.12, avg_delta 0.05 and rat
                                        // 0.5, the ratio is 1.6, which is below 3 for a width of
                                        // 4.
                                        if ( w_tot_best / ( (double)( 1.0 + rat ) * (double)avg_delta ) < m_2 )
                                        {
                                            // Only a width of exactly 4 is reduced, to 2. Since 2
                                            // is even, the odd correction does not apply. Other
                                            // widths are left unchanged and, apart from a debug
                                            // note at width 2, nothing happens.
                                            if ( filter_width == 4 )
                                            {
                                                filter_width /= 2;
                                                m = filter_width % 2;
                                                if ( m > 0 )
                                                {
                                                    filter_width = (int)Math.Round( filter_width + 1.0 );
                                                }

                                                next_pass = true;
                                                if ( true == gotdebug )
                                                {
                                                    DebugWrite( 1, ( "\r\nWeighted_w0.5: " + Strings.Format( w_tot_best, "0.000" ) + "  Decreasing filter width to: " + Conversions.ToDouble( filter_width ) + "   for NEXT PASS" ) );
                                                }
                                            }
                                            else if ( filter_width == 2 && gotdebug )
                                            {
                                                DebugWrite( 1, ( "\r\n Decreasing filter width INDICATED but already at minimum: " + Conversions.ToDouble( filter_width ) ) );
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    return;
                }
            }

            // choose the best pass so far
            if ( analysis_pass > 1 )
            {
                // From the second pass on, compare all stored passes 1..analysis_pass. Ties keep
                // the earlier pass, because every comparison is strict.
                int most_kept = 0;
                int most_kept_pass = 0;
                double most_kept_area = 0;
                int most_area_pass = 0;
                // The starting limits mean a pass with 20 or more suspects, or 200 or more
                // problems, is never selected on those criteria. In that case the pass index stays
                // 0.
                int fewest_suspect = 20;
                int fewest_suspect_pass = 0;
                int fewest_problems = 200;
                int fewest_problems_pass = 0;
                bool b_same_kept = false, b_same_suspect = false, b_same_problems = false;
                // The best filter match is taken to be the current pass, using the current
                // filter_width for reporting.
                int best_filter_pass = analysis_pass;
                int best_filter_width = filter_width;
                int best_pass;
                int last_pass = analysis_pass;
                for ( int pass = 1; pass <= last_pass; pass++ )
                {
                    if ( @params[pass].qp_peak_kept > most_kept )
                    {
                        most_kept_pass = pass;
                        most_kept = @params[pass].qp_peak_kept;
                    }
                    // The b_same flags compare only pass 2 against pass 1. They mark criteria on
                    // which those two passes tie and therefore do not discriminate.
                    if ( pass == 2 && @params[pass].qp_peak_kept == @params[1].qp_peak_kept )
                    {
                        b_same_kept = true;
                    }
                    if ( @params[pass].qp_kept_area > most_kept_area )
                    {
                        most_area_pass = pass;
                        most_kept_area = @params[pass].qp_kept_area;
                    }
                    if ( @params[pass].qp_peak_suspect < fewest_suspect )
                    {
                        fewest_suspect_pass = pass;
                        fewest_suspect = @params[pass].qp_peak_suspect;
                    }
                    if ( pass == 2 && @params[pass].qp_peak_suspect == @params[1].qp_peak_suspect )
                    {
                        b_same_suspect = true;
                    }
                    if ( @params[pass].qp_peak_suspect + @params[pass].qp_peak_tossed < fewest_problems )
                    {
                        fewest_problems_pass = pass;
                        fewest_problems = @params[pass].qp_peak_suspect + @params[pass].qp_peak_tossed;
                    }
                    // The problem-count tie is recorded only when pass 1 still holds the fewest
                    // problems and pass 2 matches it.
                    if ( pass == 2 && fewest_problems_pass == 1 && fewest_problems == @params[pass].qp_peak_suspect + @params[pass].qp_peak_tossed )
                    {
                        b_same_problems = true;
                    }
                }

                if ( gotdebug )
                {
                    DebugWrite( 1, "\r\n most_kept_area: " + Strings.Format( most_kept_area, "0.00" ) + "  pass: " + Conversions.ToString( most_area_pass ) + "\r\n best_filter_match@0.5 " + Strings.Format( best_filter_width, "0" ) + "  pass: " + Conversions.ToString( best_filter_pass ) );
                    if ( !b_same_kept )
                        msg = " Most_kept_pks: " + Conversions.ToString( most_kept ) + "  pass: " + Conversions.ToString( most_kept_pass );
                    else
                        msg = " Most_kept_pks: " + Conversions.ToString( most_kept ) + "  NO DIFFERENCE ";
                    DebugWrite( 1, msg );
                    if ( !b_same_problems )
                        msg = " fewest_problems: " + Conversions.ToString( fewest_problems ) + "  pass: " + Conversions.ToString( fewest_problems_pass );
                    else
                        msg = " fewest_problems: " + Conversions.ToString( fewest_problems ) + "  NO DIFFERENCE ";
                    DebugWrite( 1, msg );
                    if ( !b_same_suspect )
                        msg = " fewest_suspect_pks: " + Conversions.ToString( fewest_suspect ) + "  pass: " + Conversions.ToString( fewest_suspect_pass );
                    else
                        msg = " fewest_suspect_pks: " + Conversions.ToString( fewest_suspect ) + "  NO DIFFERENCE ";
                    DebugWrite( 1, msg );
                }

                // If any pass kept peaks, prefer the current pass when it also leads on kept count
                // (without a tie) or on kept area. Otherwise pick the pass leading on both kept
                // count and kept area, and fall back to the current pass.
                best_pass = 1;
                if ( most_kept > 0 )
                {
                    if ( ( best_filter_pass == most_kept_pass && !b_same_kept ) | best_filter_pass == most_area_pass )
                    {
                        best_pass = best_filter_pass;
                        DebugWrite( 1, " Best analysis: " + Conversions.ToString( best_pass ) + "  best filter match &  at least 1 most_kept OR most area\r\n" );
                    }
                    else if ( !b_same_kept && most_kept_pass == most_area_pass )
                    {
                        best_pass = most_kept_pass;
                        if ( gotdebug )
                        {
                            DebugWrite( 1, " Best analysis: " + Conversions.ToString( best_pass ) + "  most kept area &  most kept pks\r\n" );
                        }
                    }
                    else
                    {
                        best_pass = best_filter_pass;
                        if ( gotdebug )
                        {
                            DebugWrite( 1, " Best analysis: " + Conversions.ToString( best_pass ) + "  UH-OH, go with best filter match\r\n" );
                        }
                    }
                }
                else
                {
                    // If no pass kept peaks, the same pattern applies using fewest suspects and
                    // fewest total problems, again ignoring criteria that tie between passes 1 and
                    // 2.
                    if ( ( best_filter_pass == fewest_suspect_pass && !b_same_suspect ) | ( best_filter_pass == fewest_problems_pass && !b_same_problems ) )
                    {
                        best_pass = best_filter_pass;
                        if ( gotdebug )
                        {
                            DebugWrite( 1, " no kept pks! Best analysis: " + Conversions.ToString( best_pass ) + "  best filter match & fewest problems\r\n" );
                        }
                    }
                    else if ( fewest_suspect_pass == fewest_problems_pass && !b_same_problems && !b_same_suspect )
                    {
                        best_pass = fewest_suspect_pass;
                        if ( gotdebug )
                        {
                            DebugWrite( 1, " no kept pks! Best analysis: " + Conversions.ToString( best_pass ) + "  fewest_suspect &  fewest_problems\r\n" );
                        }
                    }
                    else
                    {
                        best_pass = best_filter_pass;
                        if ( gotdebug )
                        {
                            DebugWrite( 1, " no kept pks! Best analysis: " + Conversions.ToString( best_pass ) + "  UH-OH, go with best filter match\r\n" );
                        }
                    }
                }

                // restore the results of the best pass
                if ( !next_pass & !( best_pass == analysis_pass ) )
                {
                    // The earlier pass is restored only when no further pass follows.
                    // qp_peakcount, qp_spikecount and qp_filter_width are read from @params but
                    // not written in this method.
                    peakcount = @params[best_pass].qp_peakcount;
                    i_area_count = @params[best_pass].qp_peak_suspect;
                    i_height_count = @params[best_pass].qp_peak_kept;
                    problem_passes = @params[best_pass].qp_peak_tossed;
                    spikecount = @params[best_pass].qp_spikecount;
                    bl = @params[best_pass].qp_bl;
                    sd = @params[best_pass].qp_sd;
                    filter_width = @params[best_pass].qp_filter_width;
                    bl_seg_length = @params[best_pass].qp_bl_seg_length;
                    if ( spikecount > 0 )
                    {
                        // spikelist is reallocated to spikecount + 1 slots. Entries beyond
                        // maxspikes were never saved, so those slots stay empty.
                        spikelist = new MsMsIntSpike[spikecount + 1];
                        for ( z = 1; z <= spikecount; z++ )
                        {
                            if ( z <= maxspikes )
                            {
                                spikelist[z] = PASSNSpikes[best_pass, z];
                            }
                        }
                    }
                    // peaklist is rebuilt from the chosen pass's saved array by index. Any pass
                    // number other than 2 or 3 takes pass 1's peaks.
                    peaklist = new MsMsIntPeak[peakcount + 1];
                    if ( best_pass == 1 )
                    {
                        for ( z = 1; z <= peakcount; z++ )
                        {
                            peaklist[z] = PASS1Peaks[z];
                        }
                    }
                    else if ( best_pass == 2 )
                    {
                        for ( z = 1; z <= peakcount; z++ )
                        {
                            peaklist[z] = PASS2Peaks[z];
                        }
                    }
                    else if ( best_pass == 3 )
                    {
                        for ( z = 1; z <= peakcount; z++ )
                        {
                            peaklist[z] = PASS3Peaks[z];
                        }
                    }
                    else
                    {
                        for ( z = 1; z <= peakcount; z++ )
                        {
                            peaklist[z] = PASS1Peaks[z];
                        }
                    }
                    // RTptr is rebuilt as an index list over the restored peaks. One or two peaks
                    // are ordered directly by ascending retention time; three or more are handed
                    // to Area_Sort with their retention times as keys.
                    RTptr = new int[peakcount + 1];
                    double[] rt_sort = new double[peakcount + 1];
                    if ( peakcount < 3 )
                    {
                        if ( peakcount == 1 )
                        {
                            RTptr[1] = 1;
                        }
                        if ( peakcount == 2 )
                        {
                            if ( peaklist[1].retentiontime < peaklist[2].retentiontime )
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
                        for ( z = 1; z <= peakcount; z++ )
                        {
                            RTptr[z] = z;
                            rt_sort[z] = peaklist[z].retentiontime;
                        }
                        Area_Sort( ref peakcount, ref rt_sort, ref RTptr );
                    }
                }
            }

            // Q3summary is filled only once the pass loop ends, meaning no further pass was
            // requested.
            if ( !next_pass )
            {
                Q3summary.peakcount = peakcount;
                Q3summary.kept = i_height_count;
                Q3summary.inspect = i_area_count;
                Q3summary.discarded = problem_passes;
                Q3summary.spikes = spikecount;
                Q3summary.merges = i_merged;
                Q3summary.passes = analysis_pass;
                // The offset minamp_offset is added back to the baseline, and the reported filter
                // width is filter_width + 1.
                Q3summary.bl = bl + minamp_offset;
                Q3summary.sd = sd;
                Q3summary.seglength = bl_seg_length;
                Q3summary.filterwidth = filter_width + 1;
                // More than 25 peaks replaces messages with three warning strings.
                if ( peakcount > 25 )
                {
                    Q3summary.messages = new string[3];
                    Q3summary.messages[0] = "msmsint concludes with WARNINGS!";
                    Q3summary.messages[1] = "WARNING: realistic MRM peakcount exceeded";
                    Q3summary.messages[2] = "WARNING: subsequent versions will stop after 25 peaks";
                }
            }

            // The run report is written with FileSystem.PrintLine to file number 1, which must
            // already be open. Each summary line is also appended to BatchLogFile when its path is
            // longer than 5 characters.
            if ( !next_pass & gotdebug & !b_stop_me_now )
            {
                msg = "Run Results, " + Microsoft.VisualBasic.DateAndTime.DateString + " , " + Microsoft.VisualBasic.DateAndTime.TimeString;
                FileSystem.PrintLine( 1, msg );
                msg = "peakcount: " + Conversions.ToString( peakcount ) + " , kept: " + Conversions.ToString( i_height_count ) + " , inspect: " + Conversions.ToString( i_area_count ) + " , discarded: " + Conversions.ToString( problem_passes ) + " , spikes: " + Conversions.ToString( spikecount ) + " , merges: " + Conversions.ToString( i_merged );
                FileSystem.PrintLine( 1, msg );
                if ( Strings.Len( BatchLogFile ) > 5 )
                {
                    DebugAppend( BatchLogFile, msg );
                }
                msg = "passes: " + Conversions.ToString( analysis_pass ) + " , bl: " + Strings.Format( bl, "0.000" ) + " , sd: " + Strings.Format( sd, "0.000" ) + " , seg_len: " + Conversions.ToString( bl_seg_length ) + " , filter_width: " + Conversions.ToString( filter_width + 1 );
                FileSystem.PrintLine( 1, msg );
                if ( Strings.Len( BatchLogFile ) > 5 )
                {
                    DebugAppend( BatchLogFile, msg );
                }

                if ( i_height_count > 0 )
                {
                    int loopTo6 = peakcount;
                    // Find the first kept peak in peaklist order. If none is found, the loop ends
                    // with i at peakcount + 1 and the detail line is skipped.
                    for ( i = 1; i <= loopTo6; i++ )
                    {
                        if ( peaklist[i].judgement == MsMsIntJudgement.kept )
                            break;
                    }

                    if ( i <= peakcount )
                    {
                        double right_sd, left_sd, lbl;
                        if ( peaklist[i].interpolated_width_at_half_height > 0.0 )
                        {
                            // 2.355 converts a full width at half height into a Gaussian standard
                            // deviation. Each side's span is then expressed in those units. For
                            // example, width 0.2355 gives sd 0.1, so a 0.3 span from start to apex
                            // prints as 3.00. Without a width, both sides print −1.
                            left_sd = (double)( peaklist[i].retentiontime - peaklist[i].startingtime ) / ( peaklist[i].interpolated_width_at_half_height / 2.355 );
                            right_sd = (double)( peaklist[i].endingtime - peaklist[i].retentiontime ) / ( peaklist[i].interpolated_width_at_half_height / 2.355 );
                        }
                        else
                        {
                            left_sd = -1.0;
                            right_sd = -1.0;
                        }

                        // The local baseline at the apex comes from the peak's quadratic fit,
                        // intercept + slope·x + xsquared·x², with x = (retentiontime − RT[1]) /
                        // avg_delta. minamp_offset is added back for reporting.
                        lbl = minamp_offset + peaklist[i].fitintercept + (double)( peaklist[i].retentiontime - RT[1] ) * peaklist[i].fitslope / (double)avg_delta + (double)Math.Pow( (double)( peaklist[i].retentiontime - RT[1] ) / (double)avg_delta, 2.0 ) * peaklist[i].fitxsquared;
                        // Times are divided by pts_per_min for printing. The front and back
                        // heights are read from Amp at earliestloc and latestloc, with the offset
                        // restored.
                        msg = "Dana pk: " + Conversions.ToString( i ) + " RT: " + Strings.Format( peaklist[i].retentiontime / pts_per_min, "0.000" ) + " ar: " + Strings.Format( peaklist[i].posarea - peaklist[i].negarea, "0.0" ) + " ht: " + Strings.Format( peaklist[i].correctedht, "0.0" ) + " bl: " + Strings.Format( lbl, "0.00" ) + " frht: " + Strings.Format( Amp[peaklist[i].earliestloc] + minamp_offset, "0" ) + " frtm: " + Strings.Format( peaklist[i].startingtime / pts_per_min, "0.000" ) + " frsig: " + Strings.Format( left_sd, "0.00" ) + " bkht: " + Strings.Format( Amp[peaklist[i].latestloc] + minamp_offset, "0" ) + " bktm: " + Strings.Format( peaklist[i].endingtime / pts_per_min, "0.000" ) + " bksig: " + Strings.Format( right_sd, "0.00" ) + "\r\n";
                        FileSystem.PrintLine( 1, msg );
                        if ( Strings.Len( BatchLogFile ) > 5 )
                        {
                            DebugAppend( BatchLogFile, msg );
                        }
                    }
                }

                // List kept peaks (qualitybits 0) in RTptr order. The counter i numbers them
                // 1..i_height_count in the printed "i of n" prefix.
                if ( i_height_count > 0 )
                {
                    FileSystem.PrintLine( 1, "Best [Kept] Peaks: " + Conversions.ToString( i_height_count ) );
                    i = 1;
                    int loopTo7 = peakcount;
                    for ( z = 1; z <= loopTo7; z++ )
                    {
                        kept_best = RTptr[z];
                        if ( peaklist[kept_best].qualitybits == 0 )
                        {
                            double sym;
                            double area;
                            double wid;
                            double slbl;
                            double elbl;
                            // Calculate symmetry
                            if ( peaklist[kept_best].backarea != 0.0 )
                            {
                                sym = Math.Abs( peaklist[kept_best].frontarea / peaklist[kept_best].backarea );
                            }
                            else
                            {
                                sym = 0.0;
                            }
                            // Calculate area
                            area = peaklist[kept_best].posarea - peaklist[kept_best].negarea;
                            // Calculate width@0.5Hmax
                            if ( peaklist[kept_best].interpolated_width_at_half_height > 0.0 )
                            {
                                wid = peaklist[kept_best].interpolated_width_at_half_height;
                            }
                            else
                            {
                                wid = -1.0;
                            }
                            // Calculate baselines at the start and end points
                            slbl = peaklist[kept_best].fitintercept + (double)( peaklist[kept_best].startingtime - RT[1] ) * peaklist[kept_best].fitslope / (double)avg_delta + (double)Math.Pow( (double)( peaklist[kept_best].startingtime - RT[1] ) / (double)avg_delta, 2.0 ) * peaklist[kept_best].fitxsquared;
                            elbl = peaklist[kept_best].fitintercept + (double)( peaklist[kept_best].endingtime - RT[1] ) * peaklist[kept_best].fitslope / (double)avg_delta + (double)Math.Pow( (double)( peaklist[kept_best].endingtime - RT[1] ) / (double)avg_delta, 2.0 ) * peaklist[kept_best].fitxsquared;
                            // One comma-separated line per peak: RT, net area, height, symmetry,
                            // half-height width (−1 when absent), start X/Y, apex Y, end X/Y, and
                            // start and end baselines. All heights are shifted back by
                            // minamp_offset.
                            FileSystem.PrintLine( 1, Conversions.ToString( i ) + " of " + Conversions.ToString( i_height_count ) + ",RT " + Strings.Format( peaklist[kept_best].retentiontime / pts_per_min, "0.000" ) + ",Ar " + Strings.Format( area, "0.0" ) + ",Ht " + Strings.Format( peaklist[kept_best].correctedht, "0.0" ) + ",Sym " + Strings.Format( sym, "0.000" ) + ",W " + Strings.Format( wid, "0.000" ) + ",SX " + Strings.Format( peaklist[kept_best].startingtime / pts_per_min, "0.000" ) + ",SY " + Conversions.ToString( (int)Math.Round( peaklist[kept_best].earliestht + minamp_offset ) ) + ",CY " + Conversions.ToString( (int)Math.Round( peaklist[kept_best].maxht + minamp_offset ) ) + ",EX " + Strings.Format( peaklist[kept_best].endingtime / pts_per_min, "0.000" ) + ",EY " + Conversions.ToString( (int)Math.Round( peaklist[kept_best].latestht + minamp_offset ) ) + ",Sbl " + Strings.Format( slbl + minamp_offset, "0.00" ) + ",Ebl " + Strings.Format( elbl + minamp_offset, "0.00" ) );
                            i += 1;
                        }
                    }
                }

                // List inspect peaks, whose qualitybits are 1..1022, matching the inspect
                // judgement range used above.
                if ( i_area_count > 0 )
                {
                    FileSystem.PrintLine( 1, "inspect [Questionable] Peaks: " + Conversions.ToString( i_area_count ) );
                    i = 1;
                    int loopTo8 = peakcount;
                    for ( z = 1; z <= loopTo8; z++ )
                    {
                        kept_best = RTptr[z];
                        if ( peaklist[kept_best].qualitybits > 0 & peaklist[kept_best].qualitybits < 1023 )
                        {
                            double sym;
                            double area;
                            double wid;
                            double slbl;
                            double elbl;
                            // Calculate symmetry
                            if ( peaklist[kept_best].backarea != 0.0 )
                            {
                                sym = Math.Abs( peaklist[kept_best].frontarea / peaklist[kept_best].backarea );
                            }
                            else
                            {
                                sym = 0.0;
                            }
                            // Calculate area
                            area = peaklist[kept_best].posarea - peaklist[kept_best].negarea;
                            // Calculate width@0.5Hmax
                            if ( peaklist[kept_best].interpolated_width_at_half_height > 0.0 )
                            {
                                wid = peaklist[kept_best].interpolated_width_at_half_height;
                            }
                            else
                            {
                                wid = -1.0;
                            }
                            // Calculate baselines at the start and end points
                            slbl = peaklist[kept_best].fitintercept + (double)( peaklist[kept_best].startingtime - RT[1] ) * peaklist[kept_best].fitslope / (double)avg_delta + (double)Math.Pow( (double)( peaklist[kept_best].startingtime - RT[1] ) / (double)avg_delta, 2.0 ) * peaklist[kept_best].fitxsquared;
                            elbl = peaklist[kept_best].fitintercept + (double)( peaklist[kept_best].endingtime - RT[1] ) * peaklist[kept_best].fitslope / (double)avg_delta + (double)Math.Pow( (double)( peaklist[kept_best].endingtime - RT[1] ) / (double)avg_delta, 2.0 ) * peaklist[kept_best].fitxsquared;
                            FileSystem.PrintLine( 1, Conversions.ToString( i ) + " of " + Conversions.ToString( i_area_count ) + ",RT " + Strings.Format( peaklist[kept_best].retentiontime / pts_per_min, "0.000" ) + ",Ar " + Strings.Format( area, "0.0" ) + ",Ht " + Strings.Format( peaklist[kept_best].correctedht, "0.0" ) + ",Sym " + Strings.Format( sym, "0.000" ) + ",W " + Strings.Format( wid, "0.000" ) + ",SX " + Strings.Format( peaklist[kept_best].startingtime / pts_per_min, "0.000" ) + ",SY " + Conversions.ToString( (int)Math.Round( peaklist[kept_best].earliestht + minamp_offset ) ) + ",CY " + Conversions.ToString( (int)Math.Round( peaklist[kept_best].maxht + minamp_offset ) ) + ",EX " + Strings.Format( peaklist[kept_best].endingtime / pts_per_min, "0.000" ) + ",EY " + Conversions.ToString( (int)Math.Round( peaklist[kept_best].latestht + minamp_offset ) ) + ",Sbl " + Strings.Format( slbl + minamp_offset, "0.00" ) + ",Ebl " + Strings.Format( elbl + minamp_offset, "0.00" ) );
                            i += 1;
                        }
                    }
                }

                // List discarded peaks, whose qualitybits exceed 1023, so every elimination or
                // contaminated-merge peak appears here.
                if ( problem_passes > 0 )
                {
                    FileSystem.PrintLine( 1, "Discarded Peaks: " + Conversions.ToString( problem_passes ) );
                    i = 1;
                    int loopTo9 = peakcount;
                    for ( z = 1; z <= loopTo9; z++ )
                    {
                        kept_best = RTptr[z];
                        if ( peaklist[kept_best].qualitybits > 1023 )
                        {
                            double sym;
                            double area;
                            double wid;
                            double slbl;
                            double elbl;
                            // Calculate symmetry
                            if ( peaklist[kept_best].backarea != 0.0 )
                            {
                                sym = Math.Abs( peaklist[kept_best].frontarea / peaklist[kept_best].backarea );
                            }
                            else
                            {
                                sym = 0.0;
                            }
                            // Calculate area
                            area = peaklist[kept_best].posarea - peaklist[kept_best].negarea;
                            // Calculate width@0.5Hmax
                            if ( peaklist[kept_best].interpolated_width_at_half_height > 0.0 )
                            {
                                wid = peaklist[kept_best].interpolated_width_at_half_height;
                            }
                            else
                            {
                                wid = -1.0;
                            }
                            // Calculate baselines at the start and end points
                            slbl = peaklist[kept_best].fitintercept + (double)( peaklist[kept_best].startingtime - RT[1] ) * peaklist[kept_best].fitslope / (double)avg_delta + (double)Math.Pow( (double)( peaklist[kept_best].startingtime - RT[1] ) / (double)avg_delta, 2.0 ) * peaklist[kept_best].fitxsquared;
                            elbl = peaklist[kept_best].fitintercept + (double)( peaklist[kept_best].endingtime - RT[1] ) * peaklist[kept_best].fitslope / (double)avg_delta + (double)Math.Pow( (double)( peaklist[kept_best].endingtime - RT[1] ) / (double)avg_delta, 2.0 ) * peaklist[kept_best].fitxsquared;
                            FileSystem.PrintLine( 1, Conversions.ToString( i ) + " of " + Conversions.ToString( problem_passes ) + ",RT " + Strings.Format( peaklist[kept_best].retentiontime / pts_per_min, "0.000" ) + ",Ar " + Strings.Format( area, "0.0" ) + ",Ht " + Strings.Format( peaklist[kept_best].correctedht, "0.0" ) + ",Sym " + Strings.Format( sym, "0.000" ) + ",W " + Strings.Format( wid, "0.000" ) + ",SX " + Strings.Format( peaklist[kept_best].startingtime / pts_per_min, "0.000" ) + ",SY " + Conversions.ToString( (int)Math.Round( peaklist[kept_best].earliestht + minamp_offset ) ) + ",CY " + Conversions.ToString( (int)Math.Round( peaklist[kept_best].maxht + minamp_offset ) ) + ",EX " + Strings.Format( peaklist[kept_best].endingtime / pts_per_min, "0.000" ) + ",EY " + Conversions.ToString( (int)Math.Round( peaklist[kept_best].latestht + minamp_offset ) ) + ",Sbl " + Strings.Format( slbl + minamp_offset, "0.00" ) + ",Ebl " + Strings.Format( elbl + minamp_offset, "0.00" ) );
                            i += 1;
                        }
                    }
                }
            }
        }

    } // MsMsIntQqQuantitation class
} // namespace
