/*
 * Finds and measures chromatographic peaks in one trace of retention times and amplitudes, and
 * reports peaks, removed spikes and status messages through its ref parameters. MsMsBase loads the
 * trace, stops early on traces that are too short or too flat, then estimates a baseline level,
 * slope and noise figure. That estimate comes either from a histogram fit over the sorted
 * amplitudes or from regression lines over windows of the sorted data. It then runs up to three
 * analysis passes, each scanning the sorted amplitudes from the top to reject spikes, seed peaks
 * and hand them to the sink, fitness and evaluation routines, which share state through class
 * fields. EvaluateQqQ's redo flag decides whether another pass runs, and the final peaklist and
 * spikelist are copied out as zero-based arrays.
 */
using System;
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public partial class MsMsIntQqQuantitation
    {
        /// <summary>
        /// Q3Data is read as a transposed table: element [0,0] holds the point count, and rows
        /// 1..count hold retention time in column 0 and amplitude in column 1. Q3peaklist and
        /// Q3Spikelist are replaced only when peaks or spikes were found, so on an empty result
        /// they keep whatever the caller passed in. error_return starts at None and is set to the
        /// reason whenever the method stops early or degrades.
        /// </summary>
        public void MsMsBase(ref double[,] Q3Data, ref MsMsIntPeak[] Q3peaklist, ref MsMsIntSummary Q3summary,
                             ref string Q3FileName, ref MsMsIntSpike[] Q3Spikelist, ref SordidError error_return)
        {
            double bl_result = 0;
            bool thisChromoSpoofsAsNoisy = false;
            bool bl_got_median_fit = false;
            bool hist_lsf = false;
            bool backestimates = false;
            double ref_sd = 0;
            int bl_seg_length = 0;
            double coll = 0;
            double hist_ratio = 0;
            int halfCount = 0;
            double reconstant = 0, reslope = 0, reer = 0;
            double bl_intercept = 0;
            int zeroes = 0, nonzeroes = 0, cmean = 0;
            double sd_from_baseline = 0;
            double bl_slope = 0;
            int zeroes_sq = 0;
            bool bLSF_next = false, bLSF_prev = false, bLSF_wide = false;
            bool badENDpatches = false;
            bool thiskludge = false;
            bool redo;
            bool skipaddl = false;
            bool outOfOrder = false;
            int outOfOrderAt = 0;
            int analysis_pass;
            // Caps the pass loop; a filter-width override further down lowers it to 1, and
            // EvaluateQqQ also receives it by reference.
            int analysis_passes = 3;
            int i, j, l;
            int regionCount;
            int regional_entities;
            int segLength;
            int lastpoint;
            int ahead;
            int evals;
            int Ltotal;
            int limit1;
            int loc = 0;
            int defs, mx;
            int xloc, yloc, xfound, yfound;
            int item, too;
            int rtCount, maxloc, minloc;
            int harvester, testpt, firstval, secondval, mf, npts;
            int hit_counter;
            int filterindex, vertex, jj, peakindx = 0, sinkCount;
            int constrainL, constrainR;
            int lowest;
            int wtshtbl;
            int locft, locbk;
            int argValue;
            double maxamp, orig_max, axis_min, tmin, tmax, bin_limit, hereitis;
            double test1, test2, avg, diff, hist_floor;
            double chromval;
            double avgratio, temp_max;
            double temp_double, mypolarity;
            double[] Amp_srt, ValSep, yvect, xvect, ratios, temp_lsf, tmp_dbl;
            int[] indx, arrpts, tmp_area;
            double[] BL_region_defs;
            Statistics[] median_region;
            Statistics[] bridgeRegion;
            string minmsg, minmsge, debugtime;
            bool suppress;

            // Cleared first so that a caller sees None unless one of the startup checks or the
            // baseline check below sets a reason.
            error_return = SordidError.None;

            // The named trace switch's level comes from the application configuration; TraceError
            // is true at Error level or above, and Refresh reloads the settings so a changed
            // configuration applies to this call.
            System.Diagnostics.TraceSwitch swtch = new System.Diagnostics.TraceSwitch("ParameterFreeIntegrator", "set debugging logfile on/off");
            System.Diagnostics.Trace.Refresh();

            if (swtch.TraceError)
            {
                gotdebug = true;
            }
            else
            {
                gotdebug = false;
            }

            // Runs before maxCount is read, so anything Data_Reader does to Q3Data is what the
            // rest of the method sees.
            if (gotdebug) Data_Reader(ref Q3Data);
            // The count is stored as a double in the data table and rounded, so 250.0 gives 250;
            // every array below is sized maxCount + 1 and used from index 1.
            maxCount = (int)Math.Round(Q3Data[0, 0]);

            // Below 64 points the region statistics that follow would cover too few samples each,
            // for example 8 regions of fewer than 8 points, so the method stops with
            // NotEnoughPoints and leaves the output lists untouched.
            if (maxCount < 64)
            {
                // not enough data to continue with any robustness
                minmsg = "Halting Quantitation because only " + Conversions.ToString(maxCount) + "  data points found. Require at least 64 data points.";
                Q3summary.messages = new string[2];
                Q3summary.messages[0] = "msmsbase terminating at startup";
                Q3summary.messages[1] = minmsg;
                error_return = SordidError.NotEnoughPoints;
                return;
            }

            // Resets the class-level baseline state, since these fields keep their values from an
            // earlier call on the same instance; the slope bounds start at opposite extremes so
            // the first saved segment sets both.
            redo = false;
            bl = 0d;
            lr_count = -1;
            bl_slope_min = 5E+50;
            bl_slope_max = -5E+50;
            Amp = new double[maxCount + 1];
            SaveAmp = new double[maxCount + 1];
            RT = new double[maxCount + 1];
            BL_region_defs = new double[5];

            // Per-point flags: Zeroed_Out marks points removed from consideration and GC_Baseline
            // marks points claimed by a fitted baseline segment; both are read by the peak scan,
            // which skips any flagged point.
            Zeroed_Out = new bool[maxCount + 1];
            GC_Baseline = new bool[maxCount + 1];

            suppress = false;
            // suppress is set false just above, so the file name always gets a timestamp and each
            // call writes a separate verbose log.
            if (gotdebug)
            {
                // if the logs are verbose, let's spread them out by timestamp ie. one per flush
                if (suppress)
                {
                    debugtime = "";
                }
                else
                {
                    debugtime = Strings.Format(DateAndTime.Now, "_hh_mm_ss.fff_tt");
                }

                // The verbose log and the batch log go into the first of two temp directories that
                // exists; when neither exists debugging is turned off, so no later DebugWrite or
                // DebugAppend branch guarded by gotdebug runs.
                if (Directory.Exists("c:\\temp"))
                {
                    gotdebug = true;
                    OutFileVerbose = "c:\\temp\\msmsbasedebug" + debugtime + ".txt";
                    BatchLogFile = "c:\\temp\\massive.txt";
                }
                else if (Directory.Exists("d:\\temp"))
                {
                    gotdebug = true;
                    OutFileVerbose = "d:\\temp\\msmsbasedebug" + debugtime + ".txt";
                    BatchLogFile = "d:\\temp\\massive.txt";
                }
                else
                {
                    gotdebug = false;
                }
            }

            // maxamp starts at a tiny negative value and minamp at a huge one, so the first sample
            // replaces both; maxloc and minloc stay -1 only if the loop never runs.
            rtCount = 0;
            maxamp = -1E-50;
            minamp = 1E+50;
            maxloc = -1;
            minloc = -1;
            for (i = 1; i <= maxCount; i++)
            {
                // Deal with Q3data in its transposed form
                Amp[i] = Q3Data[i, 1];
                RT[i] = Q3Data[i, 0];
                // rtCount counts strictly positive retention times; the order test compares the
                // entries at positions rtCount and rtCount - 1 and records the loop index where a
                // time does not increase.
                if (RT[i] > 0d) rtCount = rtCount + 1;
                if (i == 3 && RT[1] > 0d && RT[2] > 0d) skipaddl = true;
                if (rtCount > 1 && RT[rtCount] <= RT[rtCount - 1])
                {
                    debugtime = "out of order time value at element: " + Conversions.ToString(i);
                    outOfOrder = true;
                    outOfOrderAt = i;
                }
                // zeroes_sq counts non-positive amplitudes; it feeds the thresholding check and
                // later the heavy-pollution test against the points per region.
                if (Amp[i] <= 0d)
                {
                    zeroes_sq = zeroes_sq + 1;
                }
                if (Amp[i] > maxamp)
                {
                    maxamp = Amp[i];
                    maxloc = i;
                }
                if (Amp[i] < minamp)
                {
                    minamp = Amp[i];
                    minloc = i;
                }
            }
            // PFI sensitive to thresholded baselines - look for this and usually save the day
            evals = thresholding_sniffer(ref Amp, ref maxCount, ref zeroes_sq, ref minamp);
            if (evals == -1)
            {
                minmsg = "Thresholded data is incompatible with the parameter-free integrator. Thresholding cripples its ability to estimate noise and track baseline." +
                         "Please use only full-range data for reliable quantitation with the parameter-free integrator.";
                Q3summary.messages = new string[2];
                Q3summary.messages[0] = "msmsbase degraded at startup";
                Q3summary.messages[1] = minmsg;
                b_thresh_data = true;
                error_return = SordidError.ThresholdedData;
            }

            // From here maxamp holds the amplitude range rather than the peak value: a trace from
            // 100 to 1100 gives orig_max 1100 and maxamp 1000, and the flat-signal test further
            // down applies to this range.
            orig_max = maxamp;
            minamp_offset = 0d;
            axis_min = minamp;
            maxamp = orig_max - minamp;
            tmax = -1E+08;
            tmin = 1E+08;
            avg_delta = 0d;

            // Sums the spacing between consecutive retention times and tracks the smallest and
            // largest gap.
            for (i = 2; i <= maxCount; i++)
            {
                temp_max = RT[i] - RT[i - 1];
                avg_delta += temp_max;
                if (temp_max < tmin) tmin = temp_max;
                if (temp_max > tmax) tmax = temp_max;
            }
            // When the loop ends i is maxCount + 1, so the divisor is maxCount - 1, the number of
            // gaps: 100 points spanning 0 to 9.9 minutes give an average spacing of 0.1.
            avg_delta /= (i - 2);

            // Used only to rescale retention times in the debug listings.
            pts_per_min = 60d;

            // The limit sits 15 percent of the range above the minimum: minamp 100 and range 1000
            // give 250.
            bin_limit = (int)Math.Round(0.15 * maxamp) + minamp;

            // Needs at least 192 points; the amplitudes are copied and sorted ascending, and if
            // the middle value already reaches the 15 percent limit most of the trace is elevated,
            // so the median-regression baseline is chosen instead of the histogram fit.
            if (maxCount >= 192)
            {
                // long enough for 16 regions - histogram fitting
                halfCount = maxCount / 2;
                double[] histo_data = new double[maxCount + 1];
                Array.Copy(Amp, histo_data, maxCount + 1);
                Array.Sort(histo_data);
                if (histo_data[halfCount] >= bin_limit)
                {
                    bl_got_median_fit = true;
                }
            }

            // The histogram branch keeps raw amplitudes and prepares the per-point baseline
            // bookkeeping; mCx01 is one percent of the point count clamped to 8..64, so 1000
            // points give 10, 192 give 8 and 10000 give 64.
            if (maxCount >= 192 & !bl_got_median_fit)
            {
                // set up arrays for clearing GC_Baseline as we go along
                GC_Baseline = new bool[maxCount + 1];
                GC_BL_avail = new bool[maxCount + 1];
                computed_BL = new double[maxCount + 1];
                bl_region_id = new int[maxCount + 1];
                mCx01 = maxCount / 100;
                if (mCx01 > 64)
                {
                    mCx01 = 64;
                }
                else if (mCx01 < 8)
                {
                    mCx01 = 8;
                }
                // SaveAmp keeps the unmodified amplitudes so later passes can restore Amp after
                // spike replacement.
                Array.Copy(Amp, SaveAmp, maxCount + 1);
            }
            else
            {
                // The median path shifts the trace so its minimum becomes 0 and records the shift
                // in minamp_offset; bin_limit is recomputed without the offset, so with minamp 100
                // and range 1000 it becomes 250 on the shifted scale.
                for (i = 1; i <= maxCount; i++)
                {
                    Amp[i] = Amp[i] - minamp;
                    SaveAmp[i] = Amp[i];
                }
                bin_limit = (int)Math.Round(0.15 * maxamp);
                minamp_offset = minamp;

                minamp = 0d;

                mCx01 = 0;
                bl_got_median_fit = true;
            }

            // A range below 3 counts as no signal: the method stops with NoSignificantSignal
            // before any arrays for the scan are built.
            if (maxamp < 3d)
            {
                minmsg = "Halting Quantitation - No significant signal amplitude found    maxAmp = " + Strings.Format(maxamp, "0.000");
                Q3summary.messages = new string[2];
                Q3summary.messages[0] = "msmsbase terminating at startup";
                Q3summary.messages[1] = minmsg;
                error_return = SordidError.NoSignificantSignal;
                return;
            }

            // pointer maps sorted positions back to sample indices; it starts as the identity and
            // is reordered together with Amp_srt by Area_Sort.
            pointer = new int[maxCount + 1];
            Amp_srt = new double[maxCount + 1];
            yvect = new double[maxCount + 1];
            xvect = new double[maxCount + 1];

            // With no arguments FileClose closes every file opened through FileSystem.FileOpen, so
            // file number 1 is free for the verbose log opened below.
            FileSystem.FileClose();
            debugtime = Strings.Format(DateAndTime.Now, " hh_mm_ss.fff tt ");
            minmsg = "11.05.08 LCMSproto MsMsBase " + DateAndTime.DateString + ",  " + debugtime + "   maxCount: " + Conversions.ToString(maxCount) + "   Zeros: " + Conversions.ToString(zeroes_sq);

            if (Q3FileName == null)
            {
                debugtime = " InputFile is null";
            }
            // Strings.Len returns 0 for a null string, so a null name keeps the "is null" text and
            // an empty name keeps the timestamp text.
            if (Strings.Len(Q3FileName) > 0)
            {
                debugtime = " InputFile: " + Q3FileName;
            }

            minmsge = debugtime + "\r\n  Orig max: " + Conversions.ToString((int)Math.Round(orig_max)) +
                      "  at: " + Conversions.ToString(maxloc) + "  corr max: " + Conversions.ToString((int)Math.Round(maxamp)) +
                      "  minamp: " + Conversions.ToString((int)Math.Round(minamp)) +
                      "  at: " + Conversions.ToString(minloc) + "  avg_delta: " + Strings.Format(avg_delta, "0.00000");

            if (bl_got_median_fit)
            {
                minmsge += "   MEDIAN fit selected";
            }
            else
            {
                minmsge += "   Attempt Baseline fit";
            }

            // The verbose log is opened only when its path was set above; every later
            // DebugWrite(1, ...) writes to this file number.
            if (gotdebug & Strings.Len(OutFileVerbose) > 5)
            {
                FileSystem.FileOpen(1, OutFileVerbose, OpenMode.Output, OpenAccess.Default, OpenShare.Shared, -1);

                DebugWrite(1);
                DebugWrite(1, minmsg);
                DebugWrite(1, minmsge);

                if (Strings.Len(BatchLogFile) > 5)
                {
                    DebugAppend(BatchLogFile, minmsg);
                    DebugAppend(BatchLogFile, minmsge);
                }
            }

            if (gotdebug)
            {
                DebugWrite(1);
                minmsg = "Here comes the input data" + "   minamp_offset: " + Conversions.ToString((int)Math.Round(minamp_offset));
                DebugWrite(1, minmsg);
                DebugWrite(1);

                for (i = 1; i <= maxCount; i++)
                {
                    minmsg = Strings.Format(RT[i], "0.0000") + "," + Conversions.ToString((int)Math.Round(Amp[i]));
                    DebugWrite(1, minmsg);
                }
            }

            DebugWrite(1);

            // Default filter width; it sets both the apex edge margin and the half-window used to
            // reject apexes near zeros or baseline points.
            filter_width = 4;

            if (b_Claire_change_fw)
            {
                filter_width = ClaireParams.filter_width;
                if (filter_width < 2) filter_width = 4;
                // A Claire width override forces a single analysis pass. A width below 2 falls
                // back to 4.
                analysis_passes = 1;
            }

            // Passes are numbered from 1, and @params, PASSNSpikes and the per-pass peak arrays
            // are all indexed by this number.
            analysis_pass = 1;
            baseline_count = 0;
            Ltotal = maxCount;
            // At most 40 peaks and 80 spikes are kept per pass; further spikes are still counted
            // but not stored.
            maxpeaks = 40;
            maxspikes = 2 * maxpeaks;
            lastpoint = maxCount;
            ahead = 1;
            bl = 1d;

            // Amp_srt starts as a copy of Amp and is sorted by Area_Sort, with pointer carrying
            // each value's sample index; the peak scan later reads ptrcpy[i] as the sample index
            // of srtcpy[i].
            Array.Copy(Amp, Amp_srt, maxCount + 1);
            for (i = 1; i <= Ltotal; i++)
            {
                pointer[i] = i;
            }

            Area_Sort(ref Ltotal, ref Amp_srt, ref pointer);

            // srtcpy and ptrcpy are working copies that the peak scan zeroes entry by entry; each
            // pass rebuilds them from Amp_srt and pointer.
            srtcpy = new double[maxCount + 1];
            Array.Copy(Amp_srt, srtcpy, maxCount + 1);

            ptrcpy = new int[maxCount + 1];
            Array.Copy(pointer, ptrcpy, maxCount + 1);
            median_region = new Statistics[9];

            // Eight regions are used unless there are at least 192 points, the sorted middle value
            // stays below the limit and no median fit was chosen; halfCount is 0 on the short
            // path, so the middle test then reads element 0.
            if (maxCount < 192 | Amp_srt[halfCount] >= bin_limit | bl_got_median_fit)
            {
                // choosing only 8 regions for this module
                regionCount = 8;
                region = new Statistics[regionCount + 1];
                cregion = new Statistics[regionCount + 2 + 1];
                // Integer division, with the last region absorbing the remainder: 100 points give
                // 12 per region and region 8 covers 85..100, 16 points.
                regional_entities = maxCount / regionCount;
                bl_got_median_fit = true;
            }
            else
            {
                // choose 16 regions for histogram
                regionCount = 16;
                region = new Statistics[regionCount + 1];
                cregion = new Statistics[regionCount + 1];
                bl_region = new Statistics[2];
                // Rounded to nearest with ties to even: 200 points give 12.5, rounded to 12, and
                // the last region covers 181..200; 250 points give 16 and the last region only
                // 241..250.
                regional_entities = (int)Math.Round((double)maxCount / (double)regionCount);
                bl = minamp;
            }

            // When non-positive samples outnumber one region's share, bl is forced to 1 and the
            // trace is flagged as heavily polluted.
            if (zeroes_sq > regional_entities)
            {
                bl = 1d;
                thisChromoSpoofsAsNoisy = true; // spoof for heavy pollution
            }

            // These regions split the sorted amplitudes, not the time axis, so region 1 holds the
            // lowest values and the last region the highest; minimum and maximum start at
            // sentinels before StatMe fills the statistics.
            for (i = 1; i <= regionCount; i++)
            {
                region[i].maximum = -1E+07;
                region[i].minimum = 1E+09;
                // item and too are the 1-based inclusive bounds of region i; for the last region
                // regional_entities is overwritten with its actual size before StatMe is called.
                item = ((i - 1) * regional_entities) + 1;
                if (i == regionCount)
                {
                    too = maxCount;
                    regional_entities = too - item + 1;
                }
                else
                {
                    too = regional_entities * i;
                }
                region[i].segBegin = item;
                region[i].segEnd = too;
                StatMe(ref Amp_srt, ref region, ref item, ref too, ref i, ref regional_entities);
                if (gotdebug)
                {
                    minmsg = "Histogram" + Conversions.ToString(i) + " "
                        + Conversions.ToString(item) + ":" + Conversions.ToString(too) + "  min: "
                        + Conversions.ToString((int)Math.Round(region[i].minimum)) + "  max: " + Conversions.ToString((int)Math.Round(region[i].maximum))
                        + "  dif: " + Conversions.ToString((int)Math.Round(region[i].maximum - region[i].minimum)) + "  mean: "
                        + Strings.Format(region[i].mean, "0.00") + "  sd: " + Strings.Format(region[i].stddev, "0.000")
                        + "  %sd: " + Strings.Format(region[i].pctsd, "0.00") + "  skew: " + Strings.Format(region[i].skew, "0.000")
                        + "  curt: " + Strings.Format(region[i].curt, "0.000");

                    DebugWrite(1, minmsg);
                    if (Strings.Len(BatchLogFile) > 5) DebugAppend(BatchLogFile, minmsg);
                }
            }

            if (gotdebug) DebugWrite(1);

            // Ranks the 16 histogram regions by spread (maximum minus minimum); the sorted list is
            // only written to the debug log.
            if (maxCount >= 192 & !bl_got_median_fit)
            {
                ratios = new double[17];
                indx = new int[17];

                for (i = 1; i <= 16; i++)
                {
                    ratios[i] = region[i].maximum - region[i].minimum;
                    indx[i] = i;
                }
                argValue = 16;
                Area_Sort(ref argValue, ref ratios, ref indx);

                if (gotdebug)
                {
                    minmsg = "sorted ranges for histogram regions ";
                    DebugWrite(1, minmsg);
                    for (i = 1; i <= 16; i++)
                    {
                        minmsg = "range: " + Conversions.ToString((int)Math.Round(ratios[i])) + "  region: " + Conversions.ToString(indx[i]) + "  %sd: " + Strings.Format(region[indx[i]].pctsd, "0.000");
                        DebugWrite(1, minmsg);
                    }
                    DebugWrite(1);
                }

                // now check for convergence to a single value
                test1 = region[1].minimum;
                // Region 8 ends halfway up the sorted amplitudes, so test1 to test2 spans the
                // lower half of the data handed to the histogram fit.
                test2 = region[8].maximum;

                // If the top of the lower half already passes the 15 percent limit, the histogram
                // baseline is abandoned and the median path takes over.
                if (test2 > bin_limit)
                {
                    if (gotdebug)
                    {
                        minmsg = "region(8).maximum = " + Conversions.ToString((int)Math.Round(region[8].maximum)) + "  exceeds  base_ht_limit: " + Conversions.ToString(bin_limit) +
                                 "  ABORTING histogram baseline!";
                        DebugWrite(1, minmsg);
                    }

                    b_baseline_available = false;
                    bl_got_median_fit = true;
                }
                else
                {
                    avg = (test1 + test2) / 2d;
                    hist_floor = test1;
                    diff = Math.Abs(test2 - test1);

                    argValue = 1;
                    // Fit_Hist writes its baseline level to bl_result and its noise estimate to
                    // sd_from_baseline, and updates the shared baseline-region counters; a result
                    // of 0 or less means no usable baseline.
                    Fit_Hist(ref Amp_srt, ref hist_lsf, ref test1, ref test2, ref diff, ref bl_result, ref bl_total_count, ref bl_reg_index, ref sd_from_baseline, ref maxamp, ref argValue);
                    if (bl_result > 0d)
                    {
                        b_baseline_available = true;
                    }
                    else
                    {
                        // fit failed all attempts
                        b_baseline_available = false;
                        bl_got_median_fit = true;
                    }
                }
            }

            // Sixteen time-ordered regions are used only when the histogram fit succeeded;
            // otherwise eight.
            if (b_baseline_available & !bl_got_median_fit)
            {
                segLength = maxCount / 16;
                l = 16;
            }
            else
            {
                segLength = maxCount / 8;
                l = 8;
            }

            // ratios is sized to the region count, so its upper bound reaches 16 only on the
            // histogram path; the ranking block below depends on that.
            ratios = new double[l + 1];
            indx = new int[l + 1];

            for (j = 1; j <= l; j++)
            {
                cregion[j].maximum = -1E+09;
                cregion[j].minimum = 1E+09;
                // Unlike the histogram regions there is no remainder region here: with 1000 points
                // and 16 regions each covers 62 points and the last ends at 992, leaving 993..1000
                // outside every region.
                item = ((j - 1) * segLength) + 1;
                too = segLength * j;
                cregion[j].segBegin = item;
                cregion[j].segEnd = too;

                // These statistics use Amp in time order, so cregion[j] describes a stretch of the
                // chromatogram rather than a slice of the sorted values.
                StatMe(ref Amp, ref cregion, ref item, ref too, ref j, ref segLength);
                if (gotdebug)
                {
                    minmsg = "Chromatogram" + Conversions.ToString(j) + " "
                        + Conversions.ToString(item) + " : " + Conversions.ToString(too) + "   min: "
                        + Conversions.ToString((int)Math.Round(cregion[j].minimum)) + "   max: " + Conversions.ToString((int)Math.Round(cregion[j].maximum))
                        + "   mean: " + Strings.Format(cregion[j].mean, "0.000") + "   stdev: " + Strings.Format(cregion[j].stddev, "0.000")
                        + "   skew: " + Strings.Format(cregion[j].skew, "0.000")
                        + "   curt: " + Strings.Format(cregion[j].curt, "0.000");

                    DebugWrite(1, minmsg);
                    if (Strings.Len(BatchLogFile) > 5) DebugAppend(BatchLogFile, minmsg);
                }
                // Only on the 16-region path are standard deviations collected for ranking.
                if (l == 16)
                {
                    ratios[j] = cregion[j].stddev;
                    indx[j] = j;
                }
            }

            ValSep = new double[l + 1];
            for (j = 1; j <= l; j++)
            {
                // Takes the first region j with a nonzero spread and divides region l's spread by
                // it: a top region ranging 0..5000 against a first region ranging 10..60 gives
                // 100.
                if (region[j].stddev > 0d && (region[j].maximum - region[j].minimum) > 0d)
                {
                    hist_ratio = (region[l].maximum - region[l].minimum) / (region[j].maximum - region[j].minimum);
                    break;
                }
            }

            bool spoofTestPassed = false;
            // A ratio above 5 means the top region is spread much wider than the low regions, so
            // peaks stand out from baseline; spoofTestPassed is set true only when debugging is
            // on.
            if (hist_ratio > 5d)
            {
                // adequate relative dispersion of data - histogram worked
                minmsg = "hist_ratio = " + Strings.Format(hist_ratio, "0.00") + "   PASSES SPOOF TEST";

                if (gotdebug)
                {
                    DebugWrite(1, minmsg);
                    if (Strings.Len(BatchLogFile) > 5)
                    {
                        DebugAppend(BatchLogFile, minmsg);
                    }
                    spoofTestPassed = true;
                }
            }

            // Fallback test: the smallest chromatogram-region standard deviation is the step size,
            // and a jump in mean between adjacent regions larger than that step counts as a pass.
            if (!spoofTestPassed)
            {
                // less span
                for (j = 1; j <= l; j++)
                {
                    ValSep[j] = cregion[j].stddev;
                }
                chromval = Minval(ValSep);

                for (j = 1; j <= l - 1; j++)
                {
                    // With chromval 2, region means of 10 then 15 differ by more than 2 and pass;
                    // the loop breaks on a pass only when debugging is on.
                    if (cregion[j + 1].mean > (cregion[j].mean + chromval) | cregion[j + 1].mean < (cregion[j].mean - chromval))
                    {
                        minmsg = "chromval = " + Strings.Format(chromval, "0.00") + "   EXCEEDED by cregion[" + Conversions.ToString(j) + "] = "
                            + Strings.Format(cregion[j].mean, "0.00") + "  to cregion[" + Conversions.ToString(j + 1) + "] = "
                            + Strings.Format(cregion[j + 1].mean, "0.00") + "  PASSES SPOOF TEST";

                        if (gotdebug)
                        {
                            DebugWrite(1, minmsg);
                            if (Strings.Len(BatchLogFile) > 5) DebugAppend(BatchLogFile, minmsg);
                            break;
                        }
                    }
                }
                // After the loop j equals l only when it ran to the end, so the doubtful message
                // is logged only when no break occurred.
                if (j == l)
                {
                    minmsg = "hist_ratio: " + Strings.Format(hist_ratio, "0.00") +
                             "  chromval: " + Strings.Format(chromval, "0.00") + "\r\n";

                    minmsg += "MIGHT HAVE Aborted, can't separate peaks from baseline???";

                    if (gotdebug)
                    {
                        DebugWrite(1, minmsg);

                        if (Strings.Len(BatchLogFile) > 5) DebugAppend(BatchLogFile, minmsg);
                    }
                }
            }

            // rank all regions by their standard deviation - best estimator of baseline
            if (ratios.GetUpperBound(0) >= 16)
            {
                // search for sensible baseline starting with smallest deviation
                argValue = 16;
                // Sorts the 16 region standard deviations with indx carrying the region numbers,
                // so indx[1] names the region at the front of the ranking.
                Area_Sort(ref argValue, ref ratios, ref indx);

                // The front-ranked region's spread replaces the histogram noise estimate when it
                // has at least twice mCx01 points and is lower; with mCx01 10 that means 20 or
                // more points.
                if (indx[1] > 0 && cregion[indx[1]].count >= (2 * mCx01) && cregion[indx[1]].stddev < sd_from_baseline)
                {
                    if (gotdebug)
                    {
                        minmsg = "replace sd_from_baseline: " + Strings.Format(sd_from_baseline, "0.000")
                            + "  with sd from cregion[ " + Conversions.ToString(indx[1]) + " ] = " + Strings.Format(cregion[indx[1]].stddev, "0.000");
                        DebugWrite(1, minmsg);
                    }
                    // The bridging search further down runs only when this replacement did not
                    // happen and region 1 is shorter than twice mCx01.
                    sd_from_baseline = cregion[indx[1]].stddev;
                }
                else if (cregion[1].count < (2 * mCx01))
                {
                    // check for bridging region 1 for a high-res constant baseline
                    bridgeRegion = new Statistics[2];
                    // Tries the four front-ranked regions; each is joined with the next region,
                    // with the previous region, and with a window widened on both sides, and every
                    // combined stretch that lowers sd_from_baseline is kept.
                    for (int rank = 1; rank <= 4; rank++)
                    {
                        // Region 16 has no next region, so the forward join is skipped for it.
                        if (indx[rank] < 16)
                        {
                            bridgeRegion[1].segBegin = cregion[indx[rank]].segBegin;
                            bridgeRegion[1].segEnd = cregion[indx[rank] + 1].segEnd;
                            bridgeRegion[1].count = cregion[indx[rank]].count + cregion[indx[rank] + 1].count;
                            bridgeRegion[1].maximum = -5E+50;
                            bridgeRegion[1].minimum = 5E+50;
                            argValue = 1;
                            // The combined stretch's statistics are computed from Amp; its count
                            // is the two regions' counts added, which matches its span because
                            // adjacent cregions are contiguous.
                            StatMe(ref Amp, ref bridgeRegion, ref bridgeRegion[1].segBegin, ref bridgeRegion[1].segEnd, ref argValue, ref bridgeRegion[1].count);
                            if (bridgeRegion[1].stddev < sd_from_baseline)
                            {
                                if (gotdebug)
                                {
                                    minmsg = "replace sd_from_baseline: " + Strings.Format(sd_from_baseline, "0.000")
                                        + "  with sd from Amp[ " + Conversions.ToString(bridgeRegion[1].segBegin) + " : " + Conversions.ToString(bridgeRegion[1].segEnd) + " ] = " + Strings.Format(bridgeRegion[1].stddev, "0.000");
                                    DebugWrite(1, minmsg);
                                }

                                limit1 = 0;
                                // Counts the points in the stretch that no baseline segment owns
                                // yet; the count decides between saving a new segment, extending
                                // an existing one, or neither.
                                for (i = bridgeRegion[1].segBegin; i <= bridgeRegion[1].segEnd; i++)
                                {
                                    if (!GC_Baseline[i]) limit1 += 1;
                                }
                                // When no point is owned the whole stretch becomes a new baseline
                                // segment through SaveEntireBLSegment, after a line fit whose
                                // results are stored in bridgeRegion[1].
                                if (limit1 == bridgeRegion[1].count)
                                {
                                    yvect = new double[limit1 + 1];
                                    xvect = new double[limit1 + 1];
                                    // The fit arrays are 1-based: xvect holds the amplitudes and
                                    // yvect the sample positions, so for a stretch starting at 500
                                    // yvect[1] is 500.
                                    Array.Copy(Amp, bridgeRegion[1].segBegin, xvect, 1, limit1);
                                    // populate the X-axis with the point positions
                                    for (i = 0; i <= limit1 - 1; i++)
                                    {
                                        yvect[i + 1] = bridgeRegion[1].segBegin + i;
                                    }
                                    LSF(ref yvect, ref xvect, ref limit1, ref bridgeRegion[1].intercept, ref bridgeRegion[1].slope, ref bridgeRegion[1].rr, ref bridgeRegion[1].fitstd);

                                    argValue = 1;
                                    SaveEntireBLSegment(ref bridgeRegion, ref argValue, ref bl_region, ref bl_reg_index, ref bl_total_count,
                                                        ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref bLSF_next);
                                }
                                else if (limit1 > 0)
                                {
                                    // notinit counts, per existing baseline segment, how many
                                    // points of the stretch it already owns; ids outside
                                    // 1..bl_reg_index are ignored.
                                    int[] notinit = new int[bl_reg_index + 1];
                                    int[] defined = new int[bl_reg_index + 1];
                                    for (i = bridgeRegion[1].segBegin; i <= bridgeRegion[1].segEnd; i++)
                                    {
                                        if (bl_region_id[i] > 0 && bl_region_id[i] <= notinit.GetUpperBound(0))
                                        {
                                            notinit[bl_region_id[i]] += 1;
                                        }
                                    }
                                    defs = 0;
                                    mx = 0;
                                    loc = 0;
                                    // defs is the number of existing segments touching the stretch
                                    // and loc the one owning most of its points, the first such
                                    // segment on a tie.
                                    for (i = 1; i <= bl_reg_index; i++)
                                    {
                                        if (notinit[i] > 0)
                                        {
                                            defs += 1;
                                            if (notinit[i] > mx)
                                            {
                                                mx = notinit[i];
                                                loc = i;
                                            }
                                        }
                                    }
                                    xloc = bridgeRegion[1].segBegin;
                                    yloc = bridgeRegion[1].segEnd;
                                    // With a single owning segment, that segment is stretched to
                                    // cover the whole bridge, its statistics and line fit are
                                    // recomputed, and every point in it is assigned to it.
                                    if (defs == 1)
                                    {
                                        // enhancement in case boundaries of adjacent region are split with odd count in first or last
                                        if (bl_region[loc].segBegin > xloc)
                                        {
                                            bl_region[loc].segBegin = xloc;
                                        }
                                        if (bl_region[loc].segEnd < yloc)
                                        {
                                            bl_region[loc].segEnd = yloc;
                                        }
                                        // Count is recomputed from the widened bounds: segBegin
                                        // 500 and segEnd 623 give 124.
                                        bl_region[loc].count = bl_region[loc].segEnd - bl_region[loc].segBegin + 1;
                                        bl_region[loc].maximum = -5E+50;
                                        bl_region[loc].minimum = 5E+50;
                                        StatMe(ref Amp, ref bl_region, ref bl_region[loc].segBegin, ref bl_region[loc].segEnd, ref loc, ref bl_region[loc].count);
                                        yvect = new double[bl_region[loc].count + 1];
                                        xvect = new double[bl_region[loc].count + 1];
                                        Array.Copy(Amp, bl_region[loc].segBegin, xvect, 1, bl_region[loc].count);

                                        // populate the X-axis with the point positions
                                        for (i = 0; i <= bl_region[loc].count - 1; i++)
                                        {
                                            yvect[i + 1] = bl_region[loc].segBegin + i;
                                        }
                                        LSF(ref yvect, ref xvect, ref bl_region[loc].count, ref bl_region[loc].intercept, ref bl_region[loc].slope, ref bl_region[loc].rr, ref bl_region[loc].fitstd);
                                        // Points already owned by another id inside the widened
                                        // span are reassigned to loc here.
                                        for (i = bl_region[loc].segBegin; i <= bl_region[loc].segEnd; i++)
                                        {
                                            GC_Baseline[i] = true;
                                            bl_region_id[i] = loc;
                                        }
                                        // Only the newly claimed points are added to the running
                                        // total, not the full widened count.
                                        bl_total_count += limit1;
                                    }
                                    else if (defs > 1)
                                    {
                                        // With two or more owners, xfound and yfound find the
                                        // first and last unclaimed points in the stretch whose id
                                        // differs from loc; they stay -1 when none exists.
                                        xfound = -1;
                                        yfound = -1;
                                        for (i = xloc; i <= yloc; i++)
                                        {
                                            if (!GC_Baseline[i] && (bl_region_id[i] != loc))
                                            {
                                                xfound = i;
                                                break;
                                            }
                                        }
                                        for (i = yloc; i >= xloc; i--)
                                        {
                                            if (!GC_Baseline[i] && (bl_region_id[i] != loc))
                                            {
                                                yfound = i;
                                                break;
                                            }
                                        }

                                        // Only the two-owner case is handled: the majority segment
                                        // grows just as far as the unclaimed points, and a stretch
                                        // touched by three or more segments changes nothing here.
                                        if (defs == 2)
                                        {
                                            if (xfound > 0 && xfound < bl_region[loc].segBegin)
                                            {
                                                bl_region[loc].segBegin = xfound;
                                            }
                                            if (yfound > 0 && yfound > bl_region[loc].segEnd)
                                            {
                                                bl_region[loc].segEnd = yfound;
                                            }
                                            bl_region[loc].count = bl_region[loc].segEnd - bl_region[loc].segBegin + 1;
                                            bl_region[loc].maximum = -5E+50;
                                            bl_region[loc].minimum = 5E+50;
                                            StatMe(ref Amp, ref bl_region, ref bl_region[loc].segBegin, ref bl_region[loc].segEnd, ref loc, ref bl_region[loc].count);
                                            yvect = new double[bl_region[loc].count + 1];
                                            xvect = new double[bl_region[loc].count + 1];
                                            Array.Copy(Amp, bl_region[loc].segBegin, xvect, 1, bl_region[loc].count);

                                            // populate the X-axis with the point positions
                                            for (i = 0; i <= bl_region[loc].count - 1; i++)
                                            {
                                                yvect[i + 1] = bl_region[loc].segBegin + i;
                                            }
                                            LSF(ref yvect, ref xvect, ref bl_region[loc].count, ref bl_region[loc].intercept, ref bl_region[loc].slope, ref bl_region[loc].rr, ref bl_region[loc].fitstd);
                                            for (i = bl_region[loc].segBegin; i <= bl_region[loc].segEnd; i++)
                                            {
                                                GC_Baseline[i] = true;
                                                bl_region_id[i] = loc;
                                            }
                                            bl_total_count += limit1;
                                        }
                                    }
                                }
                                // The lower spread of the bridged stretch becomes the noise
                                // estimate even when no segment was saved or extended.
                                sd_from_baseline = bridgeRegion[1].stddev;
                            }
                        }
                        // Backward join of the ranked region with its predecessor; region 1 has
                        // none, so it is skipped there.
                        if (indx[rank] > 1)
                        {
                            bridgeRegion[1].segBegin = cregion[indx[rank] - 1].segBegin;
                            bridgeRegion[1].segEnd = cregion[indx[rank]].segEnd;
                            bridgeRegion[1].count = cregion[indx[rank]].count + cregion[indx[rank] - 1].count;
                            bridgeRegion[1].maximum = -5E+50;
                            bridgeRegion[1].minimum = 5E+50;
                            argValue = 1;
                            StatMe(ref Amp, ref bridgeRegion, ref bridgeRegion[1].segBegin, ref bridgeRegion[1].segEnd, ref argValue, ref bridgeRegion[1].count);
                            if (bridgeRegion[1].stddev < sd_from_baseline)
                            {
                                if (gotdebug)
                                {
                                    minmsg = "replace sd_from_baseline: " + Strings.Format(sd_from_baseline, "0.000")
                                        + "  with sd from Amp[ " + Conversions.ToString(bridgeRegion[1].segBegin) + " : " + Conversions.ToString(bridgeRegion[1].segEnd) + " ] = " + Strings.Format(bridgeRegion[1].stddev, "0.000");
                                    DebugWrite(1, minmsg);
                                }

                                limit1 = 0;
                                for (i = bridgeRegion[1].segBegin; i <= bridgeRegion[1].segEnd; i++)
                                {
                                    if (!GC_Baseline[i]) limit1 += 1;
                                }
                                if (limit1 == bridgeRegion[1].count)
                                {
                                    argValue = 1;
                                    SaveEntireBLSegment(ref bridgeRegion, ref argValue, ref bl_region, ref bl_reg_index, ref bl_total_count,
                                                        ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref bLSF_prev);
                                }
                                else if (limit1 > 0)
                                {
                                    int[] notinit = new int[bl_reg_index + 1];
                                    int[] defined = new int[bl_reg_index + 1];
                                    for (i = bridgeRegion[1].segBegin; i <= bridgeRegion[1].segEnd; i++)
                                    {
                                        if (bl_region_id[i] > 0 && bl_region_id[i] <= notinit.GetUpperBound(0))
                                        {
                                            notinit[bl_region_id[i]] += 1;
                                        }
                                    }
                                    defs = 0;
                                    mx = 0;
                                    loc = 0;
                                    for (i = 1; i <= bl_reg_index; i++)
                                    {
                                        if (notinit[i] > 0)
                                        {
                                            defs += 1;
                                            if (notinit[i] > mx)
                                            {
                                                mx = notinit[i];
                                                loc = i;
                                            }
                                        }
                                    }
                                    xloc = bridgeRegion[1].segBegin;
                                    yloc = bridgeRegion[1].segEnd;
                                    if (defs == 1)
                                    {
                                        // enhancement in case boundaries of adjacent region are split with odd count in first or last
                                        if (bl_region[loc].segBegin > xloc)
                                        {
                                            bl_region[loc].segBegin = xloc;
                                        }
                                        if (bl_region[loc].segEnd < yloc)
                                        {
                                            bl_region[loc].segEnd = yloc;
                                        }
                                        bl_region[loc].count = bl_region[loc].segEnd - bl_region[loc].segBegin + 1;
                                        bl_region[loc].maximum = -5E+50;
                                        bl_region[loc].minimum = 5E+50;
                                        StatMe(ref Amp, ref bl_region, ref bl_region[loc].segBegin, ref bl_region[loc].segEnd, ref loc, ref bl_region[loc].count);
                                        yvect = new double[bl_region[loc].count + 1];
                                        xvect = new double[bl_region[loc].count + 1];
                                        Array.Copy(Amp, bl_region[loc].segBegin, xvect, 1, bl_region[loc].count);

                                        // populate the X-axis with the point positions
                                        for (i = 0; i <= bl_region[loc].count - 1; i++)
                                        {
                                            yvect[i + 1] = bl_region[loc].segBegin + i;
                                        }
                                        LSF(ref yvect, ref xvect, ref bl_region[loc].count, ref bl_region[loc].intercept, ref bl_region[loc].slope, ref bl_region[loc].rr, ref bl_region[loc].fitstd);
                                        for (i = bl_region[loc].segBegin; i <= bl_region[loc].segEnd; i++)
                                        {
                                            GC_Baseline[i] = true;
                                            bl_region_id[i] = loc;
                                        }
                                        bl_total_count += limit1;
                                    }
                                }
                                sd_from_baseline = bridgeRegion[1].stddev;
                            }
                        }

                        // Only interior regions get the widened window, which keeps the padded
                        // bounds inside the data.
                        if (indx[rank] > 1 && indx[rank] < 16)
                        {
                            // The padding is half the front-ranked region's count on each side: a
                            // region 125..186 padded by 31 becomes 94..217, 124 points.
                            bridgeRegion[1].segBegin = cregion[indx[rank]].segBegin - cregion[indx[1]].count / 2;
                            bridgeRegion[1].segEnd = cregion[indx[rank]].segEnd + cregion[indx[1]].count / 2;
                            bridgeRegion[1].count = bridgeRegion[1].segEnd - bridgeRegion[1].segBegin + 1;
                            bridgeRegion[1].maximum = -5E+50;
                            bridgeRegion[1].minimum = 5E+50;
                            argValue = 1;
                            StatMe(ref Amp, ref bridgeRegion, ref bridgeRegion[1].segBegin, ref bridgeRegion[1].segEnd, ref argValue, ref bridgeRegion[1].count);
                            if (bridgeRegion[1].stddev < sd_from_baseline)
                            {
                                if (gotdebug)
                                {
                                    minmsg = "replace sd_from_baseline: " + Strings.Format(sd_from_baseline, "0.000")
                                        + "  with sd from Amp[ " + Conversions.ToString(bridgeRegion[1].segBegin) + " : " + Conversions.ToString(bridgeRegion[1].segEnd) + " ] = " + Strings.Format(bridgeRegion[1].stddev, "0.000");
                                    DebugWrite(1, minmsg);
                                }
                                limit1 = 0;
                                for (i = bridgeRegion[1].segBegin; i <= bridgeRegion[1].segEnd; i++)
                                {
                                    if (!GC_Baseline[i]) limit1 += 1;
                                }
                                if (limit1 == bridgeRegion[1].count)
                                {
                                    argValue = 1;
                                    SaveEntireBLSegment(ref bridgeRegion, ref argValue, ref bl_region, ref bl_reg_index, ref bl_total_count,
                                                        ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref bLSF_wide);
                                }
                                else if (limit1 > 0)
                                {
                                    int[] notinit = new int[bl_reg_index + 1];
                                    int[] defined = new int[bl_reg_index + 1];
                                    for (i = bridgeRegion[1].segBegin; i <= bridgeRegion[1].segEnd; i++)
                                    {
                                        if (bl_region_id[i] > 0 && bl_region_id[i] <= notinit.GetUpperBound(0))
                                        {
                                            notinit[bl_region_id[i]] += 1;
                                        }
                                    }
                                    defs = 0;
                                    mx = 0;
                                    loc = 0;
                                    for (i = 1; i <= bl_reg_index; i++)
                                    {
                                        if (notinit[i] > 0)
                                        {
                                            defs += 1;
                                            if (notinit[i] > mx)
                                            {
                                                mx = notinit[i];
                                                loc = i;
                                            }
                                        }
                                    }
                                    xloc = bridgeRegion[1].segBegin;
                                    yloc = bridgeRegion[1].segEnd;
                                    if (defs == 1)
                                    {
                                        // enhancement in case boundaries of adjacent region are split with odd count in first or last
                                        if (bl_region[loc].segBegin > xloc)
                                        {
                                            bl_region[loc].segBegin = xloc;
                                        }
                                        if (bl_region[loc].segEnd < yloc)
                                        {
                                            bl_region[loc].segEnd = yloc;
                                        }
                                        bl_region[loc].count = bl_region[loc].segEnd - bl_region[loc].segBegin + 1;
                                        bl_region[loc].maximum = -5E+50;
                                        bl_region[loc].minimum = 5E+50;
                                        StatMe(ref Amp, ref bl_region, ref bl_region[loc].segBegin, ref bl_region[loc].segEnd, ref loc, ref bl_region[loc].count);
                                        yvect = new double[bl_region[loc].count + 1];
                                        xvect = new double[bl_region[loc].count + 1];
                                        Array.Copy(Amp, bl_region[loc].segBegin, xvect, 1, bl_region[loc].count);

                                        // populate the X-axis with the point positions
                                        for (i = 0; i <= bl_region[loc].count - 1; i++)
                                        {
                                            yvect[i + 1] = bl_region[loc].segBegin + i;
                                        }
                                        LSF(ref yvect, ref xvect, ref bl_region[loc].count, ref bl_region[loc].intercept, ref bl_region[loc].slope, ref bl_region[loc].rr, ref bl_region[loc].fitstd);
                                        for (i = bl_region[loc].segBegin; i <= bl_region[loc].segEnd; i++)
                                        {
                                            GC_Baseline[i] = true;
                                            bl_region_id[i] = loc;
                                        }
                                        bl_total_count += limit1;
                                    }
                                }
                                sd_from_baseline = bridgeRegion[1].stddev;
                            }
                        }
                    }
                }
            }

            // A histogram baseline sets bl and sd directly; minamp_offset is zeroed because Amp
            // was never shifted on this path.
            if (b_baseline_available)
            {
                bl = bl_result;
                sd = sd_from_baseline;
                bl_got_median_fit = false;
                minamp_offset = 0d;
            }
            else
            {
                // slope finding algorithm
                harvester = maxCount / 2;
                testpt = maxCount / 20;
                if (testpt > 100) testpt = 100;

                bl_slope = 9E+30;
                bl_seg_length = 0;

                for (j = 1; j <= 8; j++)
                {
                    median_region[j].maximum = -1E-09;
                    median_region[j].minimum = 1E+09;
                    // Windows 1 to 3 are centred and double in width: with 400 points (harvester
                    // 200, testpt 20) they cover 180..220, 160..240 and 120..280.
                    if (j < 4)
                    {
                        firstval = harvester - (int)Math.Round(testpt * Math.Pow(2d, j - 1));
                        secondval = harvester + (int)Math.Round(testpt * Math.Pow(2d, j - 1));

                        yvect = new double[secondval - firstval + 1 + 1];
                        xvect = new double[secondval - firstval + 1 + 1];

                        npts = 1;
                        for (i = firstval; i <= secondval; i++)
                        {
                            yvect[npts] = i;
                            xvect[npts] = Amp_srt[i];
                            npts += 1;
                        }

                        // mf equals the window length, 41, 81 and 161 in the 400-point example,
                        // and is passed to StatMe as the point count.
                        mf = (int)Math.Round(2 * testpt * Math.Pow(2d, j - 1)) + 1;
                    }
                    else
                    {
                        // Windows 4 to 8 have a fixed width of 2 * testpt + 1 and step down from
                        // the 40th to the 20th percentile: with 400 points they start at 140, 120,
                        // 100, 80 and 60; the start never goes below testpt.
                        firstval = (int)Math.Round(maxCount * (0.4 - 0.05 * (j - 4))) - testpt;
                        if (firstval < testpt) firstval = testpt;
                        secondval = firstval + 2 * testpt;
                        yvect = new double[secondval - firstval + 1 + 1];
                        xvect = new double[secondval - firstval + 1 + 1];
                        npts = 1;
                        for (i = firstval; i <= secondval; i++)
                        {
                            yvect[npts] = i;
                            xvect[npts] = Amp_srt[i];
                            npts += 1;
                        }
                        mf = 2 * testpt + 1;
                    }
                    median_region[j].segBegin = firstval;
                    median_region[j].segEnd = secondval;

                    // StatMe reads the window from Amp_srt, so the statistics describe a slice of
                    // the sorted amplitudes.
                    StatMe(ref Amp_srt, ref median_region, ref firstval, ref secondval, ref j, ref mf);

                    // npts was incremented after the last stored pair, so it is stepped back to
                    // the number of points filled.
                    npts -= 1;

                    if (median_region[j].stddev > 0d & median_region[j].numberofvalues > 2)
                    {
                        // A fit needs some spread and more than two values; the fitted line is
                        // evaluated at the last sorted position, maxCount, to give avgratio.
                        LSF(ref yvect, ref xvect, ref npts, ref reconstant, ref reslope, ref reer, ref coll);
                        avgratio = (reslope * maxCount) + reconstant;
                        median_region[j].slope = reslope;
                        median_region[j].intercept = reconstant;
                        median_region[j].rr = reer;
                        bl_got_median_fit = true;
                        minmsge = "";

                        // The window with the smallest slope wins, provided its spread is above
                        // 0.01; bl becomes that line's value at maxCount and bl_intercept and
                        // bl_slope set the threshold used to size the scan below.
                        if (reslope < bl_slope & median_region[j].stddev > 0.01)
                        {
                            bl = avgratio;
                            bl_slope = reslope;
                            bl_intercept = reconstant;
                            bl_seg_length = npts;
                            minmsge = "Median Hist: " + Conversions.ToString(j) + "  NEW lowest Baseline: " + Conversions.ToString((int)Math.Round(bl)) +
                                      "    from lowest LSF slope   bl_seg_length: " + Conversions.ToString(bl_seg_length);
                        }
                        else if (median_region[j].stddev <= 0.01)
                        {
                            minmsge = "EXCEPTION for Invalid sample: region is near-constant";
                        }
                        if (gotdebug)
                        {
                            minmsg = "Median Hist" + Conversions.ToString(j) + " "
                                + Conversions.ToString(median_region[j].segBegin) + " : " + Conversions.ToString(median_region[j].segEnd) + "   min: "
                                + Conversions.ToString((int)Math.Round(median_region[j].minimum)) + "   max: " + Conversions.ToString((int)Math.Round(median_region[j].maximum))
                                + "   mean: " + Strings.Format(median_region[j].mean, "0.000") + "   stdev: " + Strings.Format(median_region[j].stddev, "0.000")
                                + "   skew: " + Strings.Format(median_region[j].skew, "0.000")
                                + "   curt: " + Strings.Format(median_region[j].curt, "0.000");
                            DebugWrite(1);
                            if (Strings.Len(minmsge) > 5) DebugWrite(1, minmsge);
                            DebugWrite(1, minmsg);

                            // position of intercept with MZ = 0
                            DebugWrite(1, "Least Squares Fit:" +
                                "         Y = " + Strings.Format(reslope, "0.0000E+00") + " X + " + Strings.Format(reconstant, "0.0000E+00") + " ; R^2 = " +
                                Strings.Format(reer, "0.0000") + "  max intercept = " + Strings.Format(avgratio, "0.0000E+00"));
                        }
                    }
                    else if (median_region[j].stddev < 1d & median_region[j].maximum < (1d + median_region[j].mean)
                        & (1d + median_region[j].minimum) > median_region[j].mean & median_region[j].count >= 10)
                    {
                        // a segment too narrow to undergo LSF but still within boundary for treatment as baseline
                        median_region[j].slope = 0d;
                        median_region[j].intercept = median_region[j].mean;
                        median_region[j].rr = 1d;
                        bl_got_median_fit = true;
                        minmsge = "";
                        // A flat window too narrow for a fit is accepted when its spread is under
                        // 1, it stays within 1 of its mean and it has at least 10 points; it
                        // replaces the current choice only when longer.
                        if (npts > bl_seg_length)
                        {
                            // A flat window with mean 4 gives bl 6 and a zero-slope line at 4.
                            bl = 1.5 * median_region[j].mean;
                            bl_slope = 0d;
                            bl_intercept = median_region[j].mean;
                            bl_seg_length = npts;
                            minmsge = "Median Hist: " + Conversions.ToString(j) + "  NEW lowest Baseline: " + Conversions.ToString((int)Math.Round(bl)) + "    from near-constant region with  bl_seg_length: " + Conversions.ToString(bl_seg_length);
                        }

                        if (gotdebug)
                        {
                            minmsg = "Median Hist" + Conversions.ToString(j) + " "
                                + Conversions.ToString(median_region[j].segBegin) + " : " + Conversions.ToString(median_region[j].segEnd) + "   min: "
                                + Conversions.ToString((int)Math.Round(median_region[j].minimum)) + "   max: " + Conversions.ToString((int)Math.Round(median_region[j].maximum))
                                + "   mean: " + Strings.Format(median_region[j].mean, "0.000") + "   stdev: " + Strings.Format(median_region[j].stddev, "0.000")
                                + "   skew: " + Strings.Format(median_region[j].skew, "0.000")
                                + "   curt: " + Strings.Format(median_region[j].curt, "0.000");
                            DebugWrite(1);
                            if (Strings.Len(minmsge) > 5) DebugWrite(1, minmsge);
                            DebugWrite(1, minmsg);
                        }
                    }
                    else if (gotdebug)
                    {
                        DebugWrite(1, " ");

                        minmsge = "Fitting EXCEPTION Median Hist" + Conversions.ToString(j) + " "
                            + Conversions.ToString(median_region[j].segBegin) + " : " + Conversions.ToString(median_region[j].segEnd) + "   mean: "
                            + Strings.Format(median_region[j].mean, "0.000") + "   max: " + Conversions.ToString((int)Math.Round(median_region[j].maximum))
                            + "   min: " + Conversions.ToString((int)Math.Round(median_region[j].minimum)) + "   stdev: " + Strings.Format(median_region[j].stddev, "0.000");
                        DebugWrite(1, minmsge);
                    }
                }

                if (thisChromoSpoofsAsNoisy)
                {
                    hit_counter = 0;
                    for (i = 1; i <= 8; i++)
                    {
                        if (region[i].maximum <= bl) hit_counter += 1;
                    }
                }
                // With no noise estimate yet, sd becomes the smallest positive spread among
                // chromatogram regions of more than 7 points, and points in near-zero-spread
                // regions are tallied against the rest.
                if (sd == 0d)
                {
                    sd = 9E+10;
                    // Indices up to 10 stay in range on the 8-region path because cregion was
                    // allocated with 11 slots there; slots 9 and 10 hold default values with a
                    // count of 0 and are excluded by the count test.
                    for (j = 1; j <= 10; j++)
                    {
                        if (cregion[j].count > 7 & cregion[j].stddev < 0.001)
                        {
                            zeroes += cregion[j].count;
                        }
                        if (cregion[j].count > 7 & cregion[j].stddev >= 0.001)
                        {
                            nonzeroes += cregion[j].count;
                        }
                        if (cregion[j].count > 7 & cregion[j].stddev < sd & cregion[j].stddev > 0d)
                        {
                            sd = cregion[j].stddev;
                            cmean = cregion[j].count;
                        }
                    }
                }
                // When near-constant regions hold at least four times as many points as the
                // others, 400 against 100 for example, sd is capped at 1.
                if (sd > 1d & zeroes >= (4 * nonzeroes))
                {
                    sd = 1d;
                }
            }

            // hope for the best on baseline determination
            if (!bl_got_median_fit | bl <= 1d)
            {
                // Without a usable median fit, or with a baseline of 1 or less, the slope is
                // zeroed and sd is floored at 1.
                bl_slope = 0d;
                if (sd < 1d) sd = 1d;
            }

            bool zeroesFound = false;
            // For a flat baseline with little noise, evals counts the sorted positions above the
            // first one, scanning down from the top, whose value is below 3, or below bl when a
            // histogram baseline exists.
            if (bl_slope == 0d & sd < 6d & maxamp > 3d)
            {
                for (j = maxCount; j >= 1; j--)
                {
                    if (Amp_srt[j] < 3d | (b_baseline_available && Amp_srt[j] < bl))
                    {
                        // With 500 points and the first low value at position 450, evals is 50,
                        // and the peak scan below looks only at sorted positions 450..500.
                        evals = maxCount - j;
                        if (gotdebug)
                        {
                            minmsg = "Too many Zeroes - just eval > 2 up " + DateAndTime.DateString + "  " + DateAndTime.TimeString + "  evalpts: " + Conversions.ToString(evals);
                            DebugWrite(1);
                            DebugWrite(1, minmsg);
                        }
                        zeroesFound = true;
                        break;
                    }
                }
            }

            if (!zeroesFound)
            {
                if (bl_got_median_fit)
                {
                    for (j = maxCount; j >= 1; j--)
                    {
                        // Otherwise the cutoff follows the median regression line plus half of sd
                        // at each sorted position, again with 3 as a floor: intercept 10, slope
                        // 0.02 and sd 4 give 10 + 0.02 * j + 2.
                        if (Amp_srt[j] < (bl_intercept + j * bl_slope + sd / 2d) | Amp_srt[j] < 3d)
                        {
                            evals = maxCount - j;
                            if (gotdebug)
                            {
                                minmsg = "Use Median regression line " + DateAndTime.DateString + "  " + DateAndTime.TimeString + "  evalpts: " + Conversions.ToString(evals);
                                DebugWrite(1);
                                DebugWrite(1, minmsg);
                            }
                            break;
                        }
                    }
                }
                else if (b_baseline_available)
                {
                    for (j = maxCount; j >= 1; j--)
                    {
                        // On the histogram path the cutoff is the absolute value of bl - sd.
                        if (Amp_srt[j] < Math.Abs(bl - sd))
                        {
                            evals = maxCount - j;
                            if (gotdebug)
                            {
                                minmsg = "Use baseline - stddev " + DateAndTime.DateString + "  " + DateAndTime.TimeString + "  evalpts: " + Conversions.ToString(evals);
                                DebugWrite(1);
                                DebugWrite(1, minmsg);
                            }
                            break;
                        }
                    }
                }
            }

            if (gotdebug)
            {
                DebugWrite(1, "after sort - top " + Conversions.ToString(evals) + "   values");
                DebugWrite(1, " ");
            }
            // This value is passed by reference to FitnessQqQ.
            wtshtbl = maxpeaks + 1;
            // Spike and parameter tables have one row per pass, index 0 unused; the pass-1 peak
            // array is created here and those for passes 2 and 3 inside the loop.
            PASSNSpikes = new MsMsIntSpike[analysis_passes + 1, maxspikes + 1];
            @params = new QuantParms[analysis_passes + 1];
            PASS1Peaks = new MsMsIntPeak[maxpeaks + 1];

            // Each iteration is one analysis pass; the current sd, bl, slope, evals and filter
            // width are stored in @params before the scan so EvaluateQqQ can compare passes.
            while (true)
            {
                @params[analysis_pass].qp_sd = sd;
                @params[analysis_pass].qp_bl = bl;
                @params[analysis_pass].qp_slope = bl_slope;
                @params[analysis_pass].qp_evalpts = evals;
                @params[analysis_pass].qp_filter_width = filter_width;
                // Apexes must sit at least 1.33 filter widths from either end: a width of 4 gives
                // 5, so with 500 points apexes are allowed at 5..495.
                minapexloc = (int)Math.Round(1.33 * filter_width);
                maxapexloc = maxCount - minapexloc;

                if (analysis_pass == 2)
                {
                    PASS2Peaks = new MsMsIntPeak[maxpeaks + 1];
                }
                if (analysis_pass == 3)
                {
                    PASS3Peaks = new MsMsIntPeak[maxpeaks + 1];
                }

                // Zeroed_Out is rebuilt every pass so points removed in one pass become available
                // again.
                Zeroed_Out = new bool[maxCount + 1];

                if (b_baseline_available)
                {
                    Valley_Points = new int[maxCount + 1, 2];
                    valley_count = 0;
                }

                // spikecount still holds the previous pass's count here, since it is reset further
                // down; spike replacement wrote averaged values into Amp, so those are undone from
                // SaveAmp.
                if (spikecount > 0)
                {
                    if (gotdebug)
                    {
                        DebugWrite(1, " analysis_pass: " + Conversions.ToString(analysis_pass) + "   replacing Amp() array " + "because previous spikecount: " + Conversions.ToString(spikecount));
                        DebugWrite(1, " ");
                    }
                    Array.Copy(SaveAmp, Amp, maxCount + 1);
                }

                peaklist = new MsMsIntPeak[maxpeaks + 1];
                spikelist = new MsMsIntSpike[maxspikes + 1];
                // Fresh working copies, because the scan below zeroes each consumed entry of
                // srtcpy and ptrcpy.
                ptrcpy = new int[maxCount + 1];
                srtcpy = new double[maxCount + 1];
                Array.Copy(pointer, ptrcpy, maxCount + 1);
                Array.Copy(Amp_srt, srtcpy, maxCount + 1);
                peakcount = 0;    // zero again for each pass
                spikecount = 0;   // zero again for each pass
                constrainL = 0;
                constrainR = 0;
                // LoseEnds receives ahead, lastpoint and evals by reference before the scan uses
                // evals.
                LoseEnds(ref ahead, ref lastpoint, ref evals);
                if (gotdebug)
                {
                    minmsg = "here come the PASS " + Conversions.ToString(analysis_pass) +
                             " peaks" + "   fw: " + Conversions.ToString(filter_width) + "   baseline: " + Strings.Format(bl, "0.000") + "   std dev: " + Strings.Format(sd, "0.000");

                    DebugWrite(1);
                    DebugWrite(1, DateAndTime.DateString + "    " + DateAndTime.TimeString);
                    DebugWrite(1, minmsg);
                    DebugWrite(1);
                }

                // Half the filter width, at least 2: a width of 4 gives a check window of loc -
                // 2..loc + 2.
                filterindex = filter_width / 2;
                if (filterindex < 2) filterindex = 2;
                // Scans from the last sorted position down, so only the evals + 1 highest entries
                // are visited.
                lowest = maxCount - evals;
                for (i = maxCount; i >= lowest; i--)
                {
                    // Entries zeroed earlier in this pass, or with values that round to 0, are
                    // skipped; so are points already claimed as baseline or zeroed out.
                    if ((int)Math.Round(srtcpy[i]) != 0)
                    {
                        loc = ptrcpy[i];
                        if (GC_Baseline[loc] | Zeroed_Out[loc])
                        {
                            continue;
                        }
                        // The local baseline is the flat bl unless a histogram baseline exists, in
                        // which case @base gives the value at this sample.
                        hereitis = bl;
                        if (b_baseline_available) hereitis = @base(ref loc);

                        // A candidate must pass point1test, exceed the absolute value of hereitis
                        // - sd, have an MF value above 1.5 * sd and stand more than 2 above
                        // hereitis: with hereitis 10 and sd 2 a value of 12 fails and 12.5 passes.
                        if (srtcpy[i] > point1test && srtcpy[i] > Math.Abs(hereitis - sd) && MF(ref i) > 1.5 * sd && (srtcpy[i] - hereitis) > 2d)
                        {
                            // Apexes inside the edge margins are skipped, which also keeps the
                            // neighbour reads loc ± 3 below within the arrays.
                            if (loc < minapexloc | loc > maxapexloc)
                            {
                                continue;
                            }
                            // This break ends the whole scan for the pass, not just the current
                            // candidate.
                            if (Amp[loc] < point1test)
                            {
                                // paranoia
                                if (gotdebug)
                                {
                                    minmsg = "UH-OH  QqQ  point: " + Conversions.ToString(loc) + " with maxht: " + Conversions.ToString((int)Math.Round(srtcpy[i])) + "  fails point1test amplitude";
                                    DebugWrite(1, minmsg);
                                }
                                srtcpy[i] = 0d;
                                ptrcpy[i] = 0;
                                break;
                            }

                            // DMF at each neighbour must reach 1.5 * sd on both sides, otherwise
                            // the candidate is dropped.
                            argValue = loc + 1;
                            bool lowAfter = DMF(ref argValue) < 1.5 * sd;
                            argValue = loc - 1;
                            if (lowAfter | DMF(ref argValue) < 1.5 * sd)
                            {
                                // paranoia 2
                                if (gotdebug)
                                {
                                    minmsg = "UH-OH  QqQ  point: " + Conversions.ToString(loc) + " with maxht: " + Conversions.ToString((int)Math.Round(srtcpy[i])) + "  NOT Verified by sufficient 2 point amplitude";
                                    DebugWrite(1, minmsg);
                                }
                                srtcpy[i] = 0d;
                                ptrcpy[i] = 0;
                            }
                            else
                            {
                                vertex = 0;

                                // Collects zero, zeroed-out and baseline points inside the
                                // half-window around the apex; two or more such points reject it.
                                arrpts = new int[2 * filterindex + 1];

                                for (jj = loc - filterindex; jj <= loc + filterindex; jj++)
                                {
                                    if (jj > 0 & jj <= maxCount)
                                    {
                                        if (Amp[jj] == 0d | Zeroed_Out[jj] | GC_Baseline[jj])
                                        {
                                            vertex += 1;
                                            arrpts[vertex] = jj;
                                        }
                                    }
                                }

                                if (vertex > 1)
                                {
                                    if (gotdebug)
                                    {
                                        minmsg = "UH-OH  Apex? point: " + Conversions.ToString(loc) + "   with maxht: " +
                                                 Conversions.ToString((int)Math.Round(srtcpy[i])) + "   Rejected by: " + Conversions.ToString(vertex) + "   nearby 0's or bl at: " +
                                                 Conversions.ToString(arrpts[1]) + "   AND: & " + Conversions.ToString(arrpts[2]);

                                        DebugWrite(1, minmsg);
                                    }
                                    srtcpy[i] = 0d;
                                    ptrcpy[i] = 0;
                                }
                                else
                                {
                                    // Fits a line through the four neighbours loc - 2, loc - 1,
                                    // loc + 1 and loc + 2 and predicts the apex height from it.
                                    yvect = new double[5];
                                    xvect = new double[5];

                                    vertex = 0;

                                    for (jj = loc - 2; jj <= loc + 2; jj++)
                                    {
                                        if (jj != loc)
                                        {
                                            vertex += 1;
                                            yvect[vertex] = jj;
                                            xvect[vertex] = Amp[jj];
                                        }
                                    }

                                    LSF(ref yvect, ref xvect, ref vertex, ref bl_intercept, ref bl_slope, ref reer, ref coll);
                                    temp_max = (loc * bl_slope) + bl_intercept;
                                    // A spike candidate needs a fit score above 0.6, an apex more
                                    // than 1.3 times the prediction and an apex above the sum of
                                    // its two neighbours: predicted 100, apex 140 and neighbours
                                    // 60 and 70 qualify.
                                    if (reer > 0.6 & Amp[loc] > (1.3 * temp_max) &&
                                        Amp[loc] > (Amp[loc - 1] + Amp[loc + 1]))
                                    {
                                        yvect = new double[8];
                                        xvect = new double[8];
                                        temp_lsf = new double[4];

                                        vertex = 0;

                                        // A seven-point degree-2 fit from loc - 3 to loc + 3 then
                                        // decides: a score below 0.5 means the point does not
                                        // follow a peak shape and is treated as a spike.
                                        for (jj = loc - 3; jj <= loc + 3; jj++)
                                        {
                                            vertex += 1;

                                            yvect[vertex] = jj;
                                            xvect[vertex] = Amp[jj];
                                        }
                                        argValue = 2;
                                        regresspoly(ref yvect, ref xvect, ref vertex, ref temp_lsf, ref argValue, ref reer, ref jj);

                                        // The spike is counted even past maxspikes, but only the
                                        // first maxspikes are stored; its amplitude is replaced by
                                        // the mean of its two neighbours and the entry is
                                        // consumed.
                                        if (reer < 0.5)
                                        {
                                            spikecount += 1;
                                            if (spikecount <= maxspikes)
                                            {
                                                spikelist[spikecount].maxht = srtcpy[i];
                                                spikelist[spikecount].maxloc = ptrcpy[i];
                                            }
                                            else
                                            {
                                                minmsg = "UH-OH: more than " + Conversions.ToString(maxspikes) + " spikes!";
                                                DebugWrite(1, minmsg);
                                            }
                                            if (gotdebug)
                                            {
                                                minmsg = "Apex confirmation finds spike: " + Conversions.ToString(spikecount) +
                                                         "    loc: " + Conversions.ToString(ptrcpy[i]) + "    height: " + Conversions.ToString(srtcpy[i]) + "    REJECTED!";
                                                DebugWrite(1, minmsg);
                                            }
                                            loc = ptrcpy[i];
                                            if (loc > 1 & loc < maxCount)
                                            {
                                                Amp[loc] = (Amp[loc - 1] + Amp[loc + 1]) / 2d;
                                                if (spikecount <= maxspikes)
                                                {
                                                    spikelist[spikecount].corrht = Amp[loc];
                                                }
                                                if (gotdebug)
                                                {
                                                    minmsg = "Replaced spike amplitude: " + Conversions.ToString(srtcpy[i]) + "  with averaged value: " + Conversions.ToString(Amp[loc]);
                                                    DebugWrite(1, minmsg);
                                                }
                                            }
                                            srtcpy[i] = 0d;
                                            ptrcpy[i] = 0;
                                            continue;
                                        }
                                    }

                                    // CheckOccupied sets peakindx, the slot for this apex; when it
                                    // returns true the candidate is skipped.
                                    if (CheckOccupied(ref i, ref peakindx))
                                    {
                                        continue;
                                    }

                                    // peakindx outside 1..maxpeaks leaves no slot; with debugging
                                    // on the scan also stops in that case.
                                    if (peakindx <= maxpeaks & peakindx > 0)
                                    {
                                        peakcount = peakindx;
                                        // The apex is taken at loc when it is a local maximum,
                                        // otherwise at whichever neighbour is higher than loc and
                                        // its own outer neighbour and not zeroed out; a neighbour
                                        // apex is recorded with its own height and position.
                                        if (Amp[loc] >= Amp[loc - 1] && Amp[loc] >= Amp[loc + 1] && Amp[loc] >= point1test)
                                        {
                                            peaklist[peakindx].maxht = srtcpy[i];
                                            peaklist[peakindx].maxloc = ptrcpy[i];
                                            peaklist[peakindx].totalpts = 1;
                                            peaklist[peakindx].baseline_estimate = hereitis;
                                            sinkCount = 1;
                                            // The peak starts as three points, one either side of
                                            // the apex, and the sink routine widens it.
                                            peaklist[peakindx].latestloc = ptrcpy[i] + 1;
                                            peaklist[peakindx].earliestloc = ptrcpy[i] - 1;
                                            srtcpy[i] = 0d;
                                            ptrcpy[i] = 0;
                                            // After AdjacentPeaks, the sink routine is chosen by
                                            // baseline mode: SinkQqQ for the flat or median
                                            // baseline, SinkBaseQqQ for the histogram baseline.
                                            AdjacentPeaks();
                                            if (!b_baseline_available)
                                            {
                                                SinkQqQ(ref sinkCount, ref Amp, ref RT, ref peaklist, ref constrainL, ref constrainR, ref ahead, ref lastpoint, ref evals, ref avg_delta, ref analysis_pass);
                                            }
                                            else
                                            {
                                                SinkBaseQqQ(ref sinkCount, ref Amp, ref RT, ref peaklist, ref constrainL, ref constrainR, ref ahead, ref hist_lsf, ref lastpoint, ref evals, ref avg_delta, ref point1pct_limit);
                                            }
                                        }
                                        else if (Amp[loc - 1] > Amp[loc] && Amp[loc - 1] >= Amp[loc + 1] && !Zeroed_Out[loc - 1] && Amp[loc - 1] > Amp[loc - 2] && Amp[loc - 1] >= point1test)
                                        {
                                            peaklist[peakindx].maxht = Amp[loc - 1];
                                            peaklist[peakindx].maxloc = loc - 1;
                                            peaklist[peakindx].totalpts = 1;
                                            peaklist[peakindx].baseline_estimate = hereitis;
                                            sinkCount = 1;
                                            peaklist[peakindx].latestloc = loc;
                                            peaklist[peakindx].earliestloc = loc - 2;
                                            srtcpy[i] = 0d;
                                            ptrcpy[i] = 0;
                                            AdjacentPeaks();
                                            if (!b_baseline_available)
                                            {
                                                SinkQqQ(ref sinkCount, ref Amp, ref RT, ref peaklist, ref constrainL, ref constrainR, ref ahead, ref lastpoint, ref evals, ref avg_delta, ref analysis_pass);
                                            }
                                            else
                                            {
                                                SinkBaseQqQ(ref sinkCount, ref Amp, ref RT, ref peaklist, ref constrainL, ref constrainR, ref ahead, ref hist_lsf, ref lastpoint, ref evals, ref avg_delta, ref point1pct_limit);
                                            }
                                        }
                                        else if (Amp[loc + 1] > Amp[loc] && Amp[loc + 1] >= Amp[loc - 1] && !Zeroed_Out[loc + 1] && Amp[loc + 1] > Amp[loc + 2] && Amp[loc + 1] >= point1test)
                                        {
                                            peaklist[peakindx].maxht = Amp[loc + 1];
                                            peaklist[peakindx].maxloc = loc + 1;
                                            peaklist[peakindx].totalpts = 1;
                                            peaklist[peakindx].baseline_estimate = hereitis;
                                            sinkCount = 1;
                                            peaklist[peakindx].latestloc = loc + 2;
                                            peaklist[peakindx].earliestloc = loc;
                                            srtcpy[i] = 0d;
                                            ptrcpy[i] = 0;
                                            AdjacentPeaks();
                                            if (!b_baseline_available)
                                            {
                                                SinkQqQ(ref sinkCount, ref Amp, ref RT, ref peaklist, ref constrainL, ref constrainR, ref ahead, ref lastpoint, ref evals, ref avg_delta, ref analysis_pass);
                                            }
                                            else
                                            {
                                                SinkBaseQqQ(ref sinkCount, ref Amp, ref RT, ref peaklist, ref constrainL, ref constrainR, ref ahead, ref hist_lsf, ref lastpoint, ref evals, ref avg_delta, ref point1pct_limit);
                                            }
                                        }
                                        else
                                        {
                                            if (gotdebug)
                                            {
                                                minmsg = "UH-OH  QqQ  point: " + Conversions.ToString(loc) + " with maxht: " + Conversions.ToString((int)Math.Round(srtcpy[i])) + "  not max & failed offset OR < 0.1% ";
                                                DebugWrite(1, minmsg);
                                            }
                                            srtcpy[i] = 0d;
                                            ptrcpy[i] = 0;
                                            // A rejected apex gives back the slot that
                                            // CheckOccupied assigned.
                                            if (peakcount > 0)
                                            {
                                                peakcount -= 1;
                                                peakindx -= 1;
                                            }
                                        }
                                    }
                                    else if (gotdebug)
                                    {
                                        minmsg = "UH-OH: more than " + Conversions.ToString(maxpeaks) + " peaks; EXITING find loop!";
                                        DebugWrite(1, minmsg);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (srtcpy[i] > bl & MF(ref i) < 0d)
                        {
                            // A value above bl with a negative MF value is a spike only if it is
                            // over 3 * bl and over bl + 3 * sd: with bl 10 and sd 2 that means
                            // above 30; either way the sorted entry is consumed.
                            if (srtcpy[i] > 3d * bl & srtcpy[i] > (bl + 3d * sd))
                            {
                                spikecount += 1;
                                if (spikecount <= maxspikes)
                                {
                                    spikelist[spikecount].maxht = srtcpy[i];
                                    spikelist[spikecount].maxloc = ptrcpy[i];
                                }
                                minmsg = "spike: " + Conversions.ToString(spikecount) +
                                         "    loc: " + Conversions.ToString(ptrcpy[i]) + "    height: " + Conversions.ToString(srtcpy[i]) + "    REJECTED!";

                                loc = ptrcpy[i];
                                if (loc > 1 & loc < maxCount)
                                {
                                    Amp[loc] = (Amp[loc - 1] + Amp[loc + 1]) / 2d;
                                    if (spikecount <= maxspikes)
                                    {
                                        spikelist[spikecount].corrht = Amp[loc];
                                    }
                                }
                            }
                            srtcpy[i] = 0d;
                            ptrcpy[i] = 0;
                        }
                    }
                }

                // The pass's peak and spike counts are recorded before FitnessQqQ and EvaluateQqQ
                // run.
                @params[analysis_pass].qp_peakcount = peakcount;
                @params[analysis_pass].qp_spikecount = spikecount;
                if (gotdebug)
                {
                    minmsg = "PASS " + Conversions.ToString(analysis_pass) + " HEIGHT order   resolved: " + Conversions.ToString(peakcount) + "   spikes: " + Conversions.ToString(spikecount);
                    DebugWrite(1);
                    DebugWrite(1, minmsg);
                    DebugWrite(1);
                    for (i = 1; i <= peakcount; i++)
                    {
                        minmsg = "#: " + Conversions.ToString(i) + "  maxht: " + Conversions.ToString((int)Math.Round(peaklist[i].maxht)) + "  maxloc: " + Conversions.ToString(peaklist[i].maxloc)
                            + "  pts: " + Conversions.ToString(peaklist[i].totalpts) + "  start: " + Conversions.ToString(peaklist[i].earliestloc) + "  end: " + Conversions.ToString(peaklist[i].latestloc) + "  merge: " + Conversions.ToString(peaklist[i].merged);
                        DebugWrite(1, minmsg);
                    }
                }

                if (gotdebug)
                {
                    minmsg = " examine PASS " + Conversions.ToString(analysis_pass) +
                             " widths and symmetry in RT order - W1/2 not available ";
                    DebugWrite(1);
                    DebugWrite(1, minmsg);
                    DebugWrite(1);
                    for (j = 1; j <= peakcount; j++)
                    {
                        // RTptr lists peaklist indices in retention-time order; it is only read
                        // here.
                        i = RTptr[j];

                        locft = peaklist[i].maxloc - peaklist[i].earliestloc;
                        locbk = peaklist[i].latestloc - peaklist[i].maxloc;

                        minmsg = "# " + Conversions.ToString(i) + "  RT " + Strings.Format(peaklist[i].retentiontime, "0.000") + " ["
                            + Strings.Format(peaklist[i].retentiontime / pts_per_min, "0.000") + "]   maxht " + Conversions.ToString((int)Math.Round(peaklist[i].maxht)) + "  maxloc " + Conversions.ToString(peaklist[i].maxloc) + "  pts " +
                            Conversions.ToString(peaklist[i].totalpts) + "  fr " +
                            Conversions.ToString(locft) + "  bk " +
                            Conversions.ToString(locbk) + "  Wfr " + Conversions.ToString(peaklist[i].beforeh2) +
                            "  Wbk " + Conversions.ToString(peaklist[i].afterh2) + "  merge " + Conversions.ToString(peaklist[i].merged);
                        DebugWrite(1, minmsg);
                    }

                    minmsg = " examine SPIKES before peak area summation";
                    DebugWrite(1);
                    DebugWrite(1, minmsg);
                    DebugWrite(1);

                    // The summary spike count and excess height are filled here only when
                    // debugging is on; the excess is the sum of each stored spike's height minus
                    // its corrected height.
                    Q3summary.spike_excess_height = 0d;
                    Q3summary.spikes = spikecount;
                    if (spikecount > 0)
                    {
                        for (j = 1; j <= spikecount; j++)
                        {
                            if (j <= maxspikes)
                            {
                                Q3summary.spike_excess_height = Q3summary.spike_excess_height + spikelist[j].maxht - spikelist[j].corrht;
                                minmsg = "SPIKE#: " + Conversions.ToString(j) + "  maxht: " + Conversions.ToString((int)Math.Round(spikelist[j].maxht)) + "  maxloc: " + Conversions.ToString(spikelist[j].maxloc)
                                    + "  corrected ht: " + Strings.Format(spikelist[j].corrht, "0.0");
                                DebugWrite(1, minmsg);
                            }
                            else
                            {
                                minmsg = "SPIKE#: " + Conversions.ToString(j) + " exceeded storage allocation and is not listed";
                                DebugWrite(1, minmsg);
                            }
                        }
                        minmsg = "Total spike excess height: " + Strings.Format(Q3summary.spike_excess_height, "0.0");
                        DebugWrite(1, minmsg);
                    }
                }

                if (peakcount > 0)
                {
                    thiskludge = false;
                    // FitnessQqQ works on the found peaks and spikes; it may add spikes and sets
                    // thiskludge when the baseline is not good enough.
                    FitnessQqQ(ref Amp, ref peaklist, ref spikelist, ref spikecount, ref wtshtbl,
                               ref ref_sd, ref analysis_pass, ref bl_seg_length, ref BL_region_defs, ref avg_delta,
                               ref cmean, ref badENDpatches, ref thiskludge, ref rt_vent_loc);

                    // On the first pass a failed baseline stops the method with
                    // InsufficientBaseline and no peaks copied out; on later passes the pass is
                    // marked as backed off and its count and kept area are zeroed.
                    if (thiskludge)
                    {
                        if (analysis_pass == 1)
                        {
                            minmsg = "Did not find sufficient baseline for quantitation";
                            Q3summary.messages = new string[2];
                            Q3summary.messages[0] = "msmsbase terminating during analysis";
                            Q3summary.messages[1] = minmsg;
                            error_return = SordidError.InsufficientBaseline;
                            return;
                        }
                        backestimates = true;
                        @params[analysis_pass].qp_peakcount = 0;
                        @params[analysis_pass].qp_kept_area = 0d;
                    }
                    else
                    {
                        // When FitnessQqQ raised the spike count above the summary's figure, the
                        // summary and excess height are recomputed.
                        if (spikecount > Q3summary.spikes)
                        {
                            Q3summary.spikes = spikecount;
                            minmsg = " examine SPIKES After peak area summation";
                            DebugWrite(1);
                            DebugWrite(1, minmsg);
                            DebugWrite(1);

                            Q3summary.spike_excess_height = 0d;
                            for (j = 1; j <= spikecount; j++)
                            {
                                if (j <= maxspikes)
                                {
                                    Q3summary.spike_excess_height = Q3summary.spike_excess_height + spikelist[j].maxht - spikelist[j].corrht;
                                    minmsg = "SPIKE#: " + Conversions.ToString(j) + "  maxht: " + Conversions.ToString((int)Math.Round(spikelist[j].maxht)) + "  maxloc: " + Conversions.ToString(spikelist[j].maxloc)
                                        + "  corrected ht: " + Strings.Format(spikelist[j].corrht, "0.0");
                                    DebugWrite(1, minmsg);
                                }
                                else
                                {
                                    minmsg = "SPIKE#: " + Conversions.ToString(j) + " exceeded storage allocation and is not listed";
                                    DebugWrite(1, minmsg);
                                }
                            }
                            minmsg = "Total spike excess height: " + Strings.Format(Q3summary.spike_excess_height, "0.0");
                            DebugWrite(1, minmsg);
                        }

                        tmp_area = new int[peakcount + 1];
                        tmp_dbl = new double[peakcount + 1];

                        // Net areas are posarea minus negarea; the area order they produce is
                        // written only to the debug log.
                        if (peakcount == 1)
                        {
                            tmp_area[1] = 1;
                        }
                        else
                        {
                            for (j = 1; j <= peakcount; j++)
                            {
                                tmp_area[j] = j;
                                tmp_dbl[j] = peaklist[j].posarea - peaklist[j].negarea;
                            }

                            Area_Sort(ref peakcount, ref tmp_dbl, ref tmp_area);
                            if (gotdebug)
                            {
                                minmsg = " examine PASS " + Conversions.ToString(analysis_pass) +
                                         " in AREA order ";
                                DebugWrite(1);
                                DebugWrite(1, minmsg);
                                DebugWrite(1);
                                for (j = 1; j <= peakcount; j++)
                                {
                                    i = tmp_area[j];
                                    locft = peaklist[i].maxloc - peaklist[i].earliestloc;
                                    locbk = peaklist[i].latestloc - peaklist[i].maxloc;

                                    // Symmetry is front area over back area, taken as 0 when the
                                    // back area is zero so nothing divides by it.
                                    if (peaklist[i].backarea != 0d)
                                    {
                                        temp_double = Math.Abs(peaklist[i].frontarea / peaklist[i].backarea);
                                    }
                                    else
                                    {
                                        temp_double = 0d;
                                    }

                                    mypolarity = peaklist[i].posarea - peaklist[i].negarea;
                                    minmsg = "# " + Conversions.ToString(i) + "  A " + Strings.Format(mypolarity, "0.0") + "  R " + Strings.Format(peaklist[i].retentiontime, "0.000")
                                        + " [" + Strings.Format(peaklist[i].retentiontime / pts_per_min, "0.000") + "]   loc " + Conversions.ToString(peaklist[i].maxloc)
                                        + "  pts " + Conversions.ToString(peaklist[i].totalpts) + "  sym " + Strings.Format(temp_double, "0.000") + "  fr " +
                                        Conversions.ToString(locft) + "  bk " +
                                        Conversions.ToString(locbk) + "  W.5 " + Strings.Format(peaklist[i].interpolated_width_at_half_height, "0.00") + "  Wfr " + Conversions.ToString(peaklist[i].beforeh2) +
                                        "  Wbk " + Conversions.ToString(peaklist[i].afterh2);
                                    minmsge = "";
                                    if (peaklist[i].merged > 0) minmsge = " merged ";
                                    if (peaklist[i].spiky) minmsge += " spiky ";
                                    if (peaklist[i].soiled) minmsge += " soiled ";
                                    minmsg += minmsge;
                                    DebugWrite(1, minmsg);
                                }
                            }
                        }
                    }
                }
                // EvaluateQqQ compares the passes and sets redo; it also receives the summary,
                // backestimates and the pass limit by reference.
                EvaluateQqQ(ref bl, ref spikecount, ref ref_sd, ref analysis_pass, ref BL_region_defs, ref redo,
                            ref bl_seg_length, ref avg_delta, ref Q3summary, ref backestimates, ref analysis_passes);

                // The loop stops when EvaluateQqQ asks for no redo, or when the pass limit is
                // reached. A Claire filter-width override limits it to one pass.
                if (!redo || analysis_pass >= analysis_passes)
                {
                    break;
                }
                // The next pass starts with the sd, bl, slope, evals and filter width left by this
                // pass.
                analysis_pass += 1;
            }

            if (gotdebug & !backestimates)
            {
                minmsg = " all done at PASS " + Conversions.ToString(analysis_pass) + "  time: " + Strings.Format(DateAndTime.Now, "Long Time");

                DebugWrite(1, minmsg);
                if (Strings.Len(BatchLogFile) > 5)
                {
                    DebugAppend(BatchLogFile, minmsg);
                }
            }

            // Closes the verbose log along with any other FileOpen handle still open.
            FileSystem.FileClose();
            if (peakcount > 0)
            {
                // peaklist is 1-based and the output is 0-based, so peak 1 lands in element 0.
                Q3peaklist = new MsMsIntPeak[peakcount];
                for (i = 1; i <= peakcount; i++)
                {
                    Q3peaklist[i - 1] = peaklist[i];
                }
            }

            if (spikecount > 0)
            {
                // Spikes beyond storage were counted but never stored, so the output is capped at
                // maxspikes.
                if (spikecount > maxspikes) spikecount = maxspikes;
                Q3Spikelist = new MsMsIntSpike[spikecount];
                for (i = 1; i <= spikecount; i++)
                {
                    Q3Spikelist[i - 1] = spikelist[i];
                }
            }
        }
    }
}
