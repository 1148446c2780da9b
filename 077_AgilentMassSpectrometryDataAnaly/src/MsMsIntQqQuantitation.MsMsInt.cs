/*
 * Finds and integrates peaks in a single chromatogram of retention-time/amplitude pairs, returning
 * the peaks, the spikes removed and status messages. It shifts amplitudes so the minimum is zero,
 * ranks them by size, and uses segment statistics and line fits over the ranked values to estimate
 * a baseline (bl), a noise level (sd) and how many top-ranked points to examine. Each pass then
 * walks those points from the largest down, rejecting or replacing spikes and handing accepted
 * apexes to SinkQqQ, then FitnessQqQ and EvaluateQqQ. EvaluateQqQ decides whether another pass
 * runs, up to maxpass. All working arrays are 1-based instance fields shared with the helper
 * methods.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.CompilerServices;

    public partial class MsMsIntQqQuantitation
    {
        /// <summary>
        /// Q3Data is read 1-based: Q3Data[0,0] holds the point count and rows 1..count hold
        /// retention time in column 0 and amplitude in column 1. Q3peaklist and Q3Spikelist are
        /// replaced only when at least one peak or spike is found; otherwise they keep whatever the
        /// caller passed. error_return starts at None and later checks can overwrite it, so only
        /// the last condition set is reported. Both early exits leave the output arrays untouched.
        /// </summary>
        public void MsMsInt(ref double[,] Q3Data, ref MsMsIntPeak[] Q3peaklist, ref MsMsIntSummary Q3summary, ref string Q3FileName, ref MsMsIntSpike[] Q3Spikelist, ref SordidError error_return)
        {
            bool pass_deleted = false;
            bool dirty_baselines = false;
            bool gotFit;
            double numr2 = 0.0;
            double pvalue = 0.0;
            double histogram_ratio = 0.0;
            double yi_intercept = 0.0;
            double slope = 0.0;
            double rsquared = 0.0;
            double maxAmp = 0.0;
            double baseIntercept = 0.0;
            int maxLoc = 0;
            int minLoc = 0;
            int evalpopA = 0;
            int evalpopB = 0;
            int evalpopS = 0;
            int zeroCount = 0;
            int maxpass = 3;
            int index;
            int seg;
            int pt;
            int counter;
            int begin = 0;
            int eend = 0;
            string str;
            error_return = SordidError.None;
            // The switch level comes from the application's trace configuration, and Trace.Refresh
            // reloads it first so a changed setting applies to this call. Any level of Error or
            // above turns on debug logging for the whole run.
            TraceSwitch @switch = new TraceSwitch("ParameterFreeIntegrator", "set debugging logfile on/off");
            Trace.Refresh();
            if (@switch.TraceError)
            {
                this.gotdebug = true;
            }
            else
            {
                this.gotdebug = false;
            }
            if (this.gotdebug)
            {
                // Data_Reader gets Q3Data by reference before the point count is read from it, so
                // in debug mode the count and the values used below come from whatever Data_Reader
                // leaves in the array.
                this.Data_Reader(ref Q3Data);
            }
            // The count is stored as a double and rounded, so 63.6 becomes 64 and passes the
            // 64-point minimum checked next.
            this.maxCount = (int) Math.Round(Q3Data[0, 0]);
            // Below 64 points (0x40) the method returns NotEnoughPoints with two messages and
            // allocates nothing. Later steps such as maxCount / 8 segments and windows of maxCount
            // / 20 points rely on this minimum.
            if (this.maxCount < 0x40)
            {
                str = "Halting Quantitation because only " + Conversions.ToString(this.maxCount) + "  data points found. Require at least 64 data points.";
                Q3summary.messages = new string[] { "msmsint terminating at startup", str };
                error_return = SordidError.NotEnoughPoints;
            }
            else
            {
                bool b_sink_peaks_again = false;
                this.bl = 1.0;
                // Amp, SaveAmp, RT and Zeroed_Out are sized maxCount + 1 so that positions
                // 1..maxCount match the rows of Q3Data; element 0 is never used.
                this.Amp = new double[this.maxCount + 1];
                this.SaveAmp = new double[this.maxCount + 1];
                this.RT = new double[this.maxCount + 1];
                double[] bl_stats = new double[5];
                this.Zeroed_Out = new bool[this.maxCount + 1];
                bool debug_verbose = false;
                string runtime = "";
                if (this.gotdebug)
                {
                    if (debug_verbose)
                    {
                        runtime = "";
                    }
                    else
                    {
                        runtime = Strings.Format(DateAndTime.Now, "_hh_mm_ss.fff_tt");
                    }
                    // Debug output needs a writable temp folder on drive C or D; if neither
                    // exists, debug logging is switched off even though the trace switch asked for
                    // it. Outside verbose mode each run gets its own log file, named with the time
                    // of day.
                    if (Directory.Exists("c:\\temp"))
                    {
                        this.gotdebug = true;
                        this.OutFileVerbose = "c:\\temp\\msmsintdebug" + runtime + ".txt";
                        this.BatchLogFile = "c:\\temp\\massive.txt";
                    }
                    else if (Directory.Exists("d:\\temp"))
                    {
                        this.gotdebug = true;
                        this.OutFileVerbose = "d:\\temp\\msmsintdebug" + runtime + ".txt";
                        this.BatchLogFile = "d:\\temp\\massive.txt";
                    }
                    else
                    {
                        this.gotdebug = false;
                    }
                }
                // This single scan copies the data and counts exact zeros (for
                // thresholding_sniffer). It also records the first position of the maximum and of
                // the minimum. Because of the else-if chain, index 1 seeds both extremes and every
                // later point can update only one of them.
                for (index = 1; index <= this.maxCount; index++)
                {
                    this.Amp[index] = Q3Data[index, 1];
                    this.RT[index] = Q3Data[index, 0];
                    if (this.Amp[index] == 0.0)
                    {
                        zeroCount++;
                    }
                    if (index == 1)
                    {
                        maxAmp = this.Amp[index];
                        this.minamp = this.Amp[index];
                        minLoc = index;
                        maxLoc = index;
                    }
                    else if (this.Amp[index] > maxAmp)
                    {
                        maxAmp = this.Amp[index];
                        maxLoc = index;
                    }
                    else if (this.Amp[index] < this.minamp)
                    {
                        this.minamp = this.Amp[index];
                        minLoc = index;
                    }
                }
                // thresholding_sniffer returns -1 for data it judges to be thresholded. That case
                // only adds messages and the ThresholdedData error; processing continues. Any
                // other return value is kept as evalpts and may be replaced by the baseline search
                // further down.
                int evalpts = this.thresholding_sniffer(ref this.Amp, ref this.maxCount, ref zeroCount, ref this.minamp);
                if (evalpts == -1)
                {
                    string part = "Thresholded data is incompatible with the parameter-free integrator. Thresholding cripples its ability to estimate noise and track baseline.";
                    part = part + "Please use only full-range data for reliable quantitation with the parameter-free integrator.";
                    Q3summary.messages = new string[] { "msmsint degraded at startup", part };
                    this.b_thresh_data = true;
                    error_return = SordidError.ThresholdedData;
                }
                // The minimum is subtracted from every amplitude so the signal starts at zero. For
                // raw data from 250 to 1250, maxAmp becomes 1000 and minamp_offset keeps 250 for
                // later use.
                double origMaxAmp = maxAmp;
                this.minamp_offset = this.minamp;
                maxAmp = origMaxAmp - this.minamp;
                // deltaT is the mean of the first and last sampling intervals. For RT[1] = 0.00,
                // RT[2] = 0.01, RT[999] = 9.98 and RT[1000] = 9.99, it is (0.01 + 0.01) / 2 =
                // 0.01.
                this.deltaT = ((this.RT[this.maxCount] - this.RT[this.maxCount - 1]) + this.RT[2] - this.RT[1]) / 2.0;
                this.avg_delta = 0.0;
                for (index = 2; index <= this.maxCount; index++)
                {
                    this.avg_delta += this.RT[index] - this.RT[index - 1];
                }
                // After the loop, index equals maxCount + 1, so the sum of maxCount - 1 intervals
                // is divided by maxCount.
                this.avg_delta /= (double) (index - 1);
                this.pts_per_min = 60.0;
                for (index = 1; index <= this.maxCount; index++)
                {
                    this.Amp[index] -= this.minamp;
                    // SaveAmp keeps the offset-corrected amplitudes before any spike is flattened.
                    // Later passes copy it back into Amp when the previous pass changed spike
                    // points.
                    this.SaveAmp[index] = this.Amp[index];
                }
                this.minamp = 0.0;
                // This test uses the offset-corrected range. A trace from 100 to 102.5 has maxAmp
                // 2.5 and is rejected with NoSignificantSignal before any sorting or fitting.
                if (maxAmp < 3.0)
                {
                    str = "Halting Quantitation - No significant signal amplitude found    maxAmp = " + Strings.Format(maxAmp, "0.000");
                    Q3summary.messages = new string[] { "msmsint terminating at startup", str };
                    error_return = SordidError.NoSignificantSignal;
                }
                else
                {
                    // pointer and valueArray are sorted together by Area_Sort. Afterwards
                    // pointer[k] gives the original chromatogram position of the k-th ranked
                    // amplitude. Later code treats valueArray as ascending, reading it from
                    // maxCount downward for the largest values.
                    this.pointer = new int[this.maxCount + 1];
                    double[] valueArray = new double[this.maxCount + 1];
                    double[] xarray = new double[this.maxCount + 1];
                    double[] yarray = new double[this.maxCount + 1];
                    // Passing an empty array closes every file opened with FileOpen, which frees
                    // file number 1 for the debug log opened below.
                    FileSystem.FileClose(new int[0]);
                    runtime = Strings.Format(DateAndTime.Now, " hh_mm_ss.fff tt ");
                    str = "11.04.08 MsMsInt median " + DateAndTime.DateString + ",  " + runtime + "   maxCount: " + Conversions.ToString(this.maxCount) + "   Zeros: " + Conversions.ToString(zeroCount);
                    if (Q3FileName == null)
                    {
                        runtime = " InputFile is null";
                    }
                    // A non-empty file name replaces the null-file note. An empty string leaves
                    // only the amplitude summary appended below.
                    if (Strings.Len(Q3FileName) > 0)
                    {
                        runtime = " InputFile: " + Q3FileName + "\r\n";
                    }
                    runtime = runtime + "  Orig maxAmp: " + Strings.Format(origMaxAmp, "0.000") + "  at: " + Conversions.ToString(maxLoc) + "  Offset corr maxAmp: " + Strings.Format(maxAmp, "0.000") + "  first minimum at: " + Conversions.ToString(minLoc);
                    if (this.gotdebug && (Strings.Len(this.OutFileVerbose) > 5))
                    {
                        FileSystem.FileOpen(1, this.OutFileVerbose, OpenMode.Output, OpenAccess.Default, OpenShare.Shared, -1);
                        this.DebugWrite(1);
                        this.DebugWrite(1, str);
                        this.DebugWrite(1, runtime);
                        if (Strings.Len(this.BatchLogFile) > 5)
                        {
                            this.DebugAppend(this.BatchLogFile, str);
                            this.DebugAppend(this.BatchLogFile, runtime);
                        }
                    }
                    if (this.gotdebug)
                    {
                        this.DebugWrite(1);
                        str = "Here comes the input data";
                        this.DebugWrite(1, str);
                        this.DebugWrite(1);
                        for (index = 1; index <= this.maxCount; index++)
                        {
                            str = Strings.Format(this.RT[index], "0.0000") + "," + Conversions.ToString((int) Math.Round(this.Amp[index]));
                            this.DebugWrite(1, str);
                        }
                    }
                    this.DebugWrite(1);
                    // The default smoothing width is 4 points. When b_Claire_change_fw is set, a
                    // width from ClaireParams replaces it (values below 2 fall back to 4) and only
                    // one pass is allowed.
                    this.filter_width = 4;
                    if (this.b_Claire_change_fw)
                    {
                        this.filter_width = ClaireParams.filter_width;
                        if (this.filter_width < 2)
                        {
                            this.filter_width = 4;
                        }
                        maxpass = 1;
                    }
                    int pass = 1;
                    int sortCount = this.maxCount;
                    // maxpeaks caps peaklist at 100 entries, and spikelist holds twice that. Spike
                    // counts beyond the cap are still counted but not stored.
                    this.maxpeaks = 100;
                    this.maxspikes = 2 * this.maxpeaks;
                    this.bl = 1.0;
                    gotFit = false;
                    for (index = 1; index <= sortCount; index++)
                    {
                        this.pointer[index] = index;
                        valueArray[index] = this.Amp[index];
                    }
                    this.Area_Sort(ref sortCount, ref valueArray, ref this.pointer);
                    Statistics[] hist = new Statistics[9];
                    Statistics[] region = new Statistics[11];
                    Statistics[] thirds = new Statistics[9];
                    // The ranked amplitudes are cut into eight equal blocks, and block 8 also
                    // takes the remainder. For maxCount = 1003, segLength is 125, block 1 covers
                    // 1..125 and block 8 covers 876..1003 with segLength raised to 128. That is
                    // why segLength is recomputed after the loop.
                    int segLength = this.maxCount / 8;
                    seg = 1;
                    do
                    {
                        // Each block's extremes are seeded with values outside any expected
                        // amplitude before StatMe fills in the block's statistics.
                        hist[seg].maximum = -10000000.0;
                        hist[seg].minimum = 1E+09;
                        begin = ((seg - 1) * segLength) + 1;
                        if (seg == 8)
                        {
                            eend = this.maxCount;
                            segLength = (eend - begin) + 1;
                        }
                        else
                        {
                            eend = segLength * seg;
                        }
                        hist[seg].segBegin = begin;
                        hist[seg].segEnd = eend;
                        this.StatMe(ref valueArray, ref hist, ref begin, ref eend, ref seg, ref segLength);
                        if (this.gotdebug)
                        {
                            str = "Histogram" + Conversions.ToString(seg) + " " + Conversions.ToString(begin) + " : " + Conversions.ToString(eend) + "   min: " + Strings.Format(hist[seg].minimum, "0.000") + "   max: " + Strings.Format(hist[seg].maximum, "0.000") + "   mean: " + Strings.Format(hist[seg].mean, "0.000") + "   stdev: " + Strings.Format(hist[seg].stddev, "0.000") + "   skew: " + Strings.Format(hist[seg].skew, "0.000") + "   curt: " + Strings.Format(hist[seg].curt, "0.000");
                            this.DebugWrite(1, str);
                            if (Strings.Len(this.BatchLogFile) > 5)
                            {
                                this.DebugAppend(this.BatchLogFile, str);
                            }
                        }
                        seg++;
                    }
                    while (seg <= 8);
                    if (this.gotdebug)
                    {
                        this.DebugWrite(1);
                    }
                    // Region statistics use Amp in time order rather than the ranked values.
                    // Region 8 is the last segLength points, so it ends exactly at maxCount.
                    segLength = this.maxCount / 8;
                    int regionCount = 8;
                    // Two extra regions (the first and last 100 points) are added only when
                    // segLength exceeds 150, which needs maxCount of at least 1208. Otherwise
                    // regions 9 and 10 keep default values with a count of zero.
                    if (segLength > 150)
                    {
                        regionCount = 10;
                    }
                    for (seg = 1; seg <= regionCount; seg++)
                    {
                        region[seg].maximum = -1E+09;
                        region[seg].minimum = 1E+09;
                        if (seg < 8)
                        {
                            begin = ((seg - 1) * segLength) + 1;
                            eend = segLength * seg;
                        }
                        else if (seg == 8)
                        {
                            begin = (this.maxCount - segLength) + 1;
                            eend = this.maxCount;
                        }
                        else if (seg == 9)
                        {
                            begin = 1;
                            eend = 100;
                            segLength = 100;
                        }
                        else if (seg == 10)
                        {
                            begin = this.maxCount - 99;
                            eend = this.maxCount;
                            segLength = 100;
                        }
                        region[seg].segBegin = begin;
                        region[seg].segEnd = eend;
                        this.StatMe(ref this.Amp, ref region, ref begin, ref eend, ref seg, ref segLength);
                        if (this.gotdebug)
                        {
                            str = "Chromatogram" + Conversions.ToString(seg) + " " + Conversions.ToString(begin) + " : " + Conversions.ToString(eend) + "   min: " + Strings.Format(region[seg].minimum, "0.000") + "   max: " + Strings.Format(region[seg].maximum, "0.000") + "   mean: " + Strings.Format(region[seg].mean, "0.000") + "   stdev: " + Strings.Format(region[seg].stddev, "0.000") + "   skew: " + Strings.Format(region[seg].skew, "0.000") + "   curt: " + Strings.Format(region[seg].curt, "0.000");
                            this.DebugWrite(1, str);
                            if (Strings.Len(this.BatchLogFile) > 5)
                            {
                                this.DebugAppend(this.BatchLogFile, str);
                            }
                        }
                    }
                    double[] stdarray = new double[9];
                    seg = 1;
                    do
                    {
                        // The ratio compares the spread of the top-ranked block with the spread of
                        // the first block that has nonzero deviation and range. If block 1 spans
                        // 0..20 and block 8 spans 0..500, the ratio is 25, which is above 5 and
                        // counts as a clear peak-versus-baseline contrast.
                        if ((hist[seg].stddev > 0.0) && ((hist[seg].maximum - hist[seg].minimum) > 0.0))
                        {
                            histogram_ratio = (hist[8].maximum - hist[8].minimum) / (hist[seg].maximum - hist[seg].minimum);
                            break;
                        }
                        seg++;
                    }
                    while (seg <= 8);
                    if (histogram_ratio > 5.0)
                    {
                        if (this.gotdebug)
                        {
                            str = "hist_ratio = " + Strings.Format(histogram_ratio, "0.00") + "   PASSES SPOOF TEST";
                            this.DebugWrite(1, str);
                            if (Strings.Len(this.BatchLogFile) > 5)
                            {
                                this.DebugAppend(this.BatchLogFile, str);
                            }
                        }
                    }
                    else
                    {
                        // When the ranked data shows little contrast, the time-ordered regions are
                        // checked instead. A jump in mean between neighbouring regions larger than
                        // the smallest region deviation (chromval) counts as structure.
                        seg = 1;
                        do
                        {
                            stdarray[seg] = region[seg].stddev;
                            seg++;
                        }
                        while (seg <= 8);
                        double chromval = Minval(stdarray);
                        seg = 1;
                        do
                        {
                            // The loop leaves seg below 8 when it finds a jump. Outside debug mode
                            // it breaks without logging. Only when no neighbouring pair differs by
                            // more than chromval does seg reach 8 and the warning below get
                            // written.
                            if ((region[seg + 1].mean > (region[seg].mean + chromval)) || (region[seg + 1].mean < (region[seg].mean - chromval)))
                            {
                                if (!this.gotdebug)
                                {
                                    break;
                                }
                                str = "chromval = " + Strings.Format(chromval, "0.00") + "   EXCEEDED by cregion[" + Conversions.ToString(seg) + "] = " + Strings.Format(region[seg].mean, "0.00") + "  to cregion[" + Conversions.ToString(seg + 1) + "] = " + Strings.Format(region[seg + 1].mean, "0.00") + "  PASSES SPOOF TEST";
                                this.DebugWrite(1, str);
                                if (Strings.Len(this.BatchLogFile) > 5)
                                {
                                    this.DebugAppend(this.BatchLogFile, str);
                                }
                                break;
                            }
                            seg++;
                        }
                        while (seg <= 7);
                        if ((seg == 8) && this.gotdebug)
                        {
                            str = "hist_ratio: " + Strings.Format(histogram_ratio, "0.00") + "  chromval: " + Strings.Format(chromval, "0.00") + "\r\n";
                            str = str + "Should have aborted; can't separate peaks from baseline";
                            this.DebugWrite(1, str);
                            if (Strings.Len(this.BatchLogFile) > 5)
                            {
                                this.DebugAppend(this.BatchLogFile, str);
                            }
                        }
                    }
                    // The baseline windows are taken from the ranked values around the median
                    // rank. halfSeg is one twentieth of the count, capped at 100. For maxCount =
                    // 1000, zeropoint is 500 and halfSeg is 50.
                    int zeropoint = this.maxCount / 2;
                    int halfSeg = this.maxCount / 20;
                    if (halfSeg > 100)
                    {
                        halfSeg = 100;
                    }
                    double buline = 9E+30;
                    int bottomest = 0;
                    int howmany;
                    seg = 1;
                    do
                    {
                        thirds[seg].maximum = -1E-09;
                        thirds[seg].minimum = 1E+09;
                        // Windows 1–3 are centred on the median rank with half-widths halfSeg,
                        // 2·halfSeg and 4·halfSeg. For maxCount = 1000 they are 450..550, 400..600
                        // and 300..700, with howmany values of 101, 201 and 401.
                        if (seg < 4)
                        {
                            begin = zeropoint - ((int) Math.Round(halfSeg * Math.Pow(2.0, (double) (seg - 1))));
                            eend = zeropoint + ((int) Math.Round(halfSeg * Math.Pow(2.0, (double) (seg - 1))));
                            counter = 1;
                            for (index = begin; index <= eend; index++)
                            {
                                xarray[counter] = index;
                                yarray[counter] = valueArray[index];
                                counter++;
                            }
                            howmany = ((int) Math.Round(2 * halfSeg * Math.Pow(2.0, (double) (seg - 1)))) + 1;
                        }
                        else
                        {
                            // Windows 4–8 each span 2·halfSeg + 1 ranks, centred lower and lower:
                            // for maxCount = 1000 they run 350..450, 300..400, 250..350, 200..300
                            // and 150..250. begin is raised to at least halfSeg so small traces
                            // stay in range.
                            begin = ((int) Math.Round(this.maxCount * (0.4 - (0.05 * (seg - 4))))) - halfSeg;
                            if (begin < halfSeg)
                            {
                                begin = halfSeg;
                            }
                            eend = begin + (2 * halfSeg);
                            counter = 1;
                            for (index = begin; index <= eend; index++)
                            {
                                xarray[counter] = index;
                                yarray[counter] = valueArray[index];
                                counter++;
                            }
                            howmany = (2 * halfSeg) + 1;
                        }
                        thirds[seg].segBegin = begin;
                        thirds[seg].segEnd = eend;
                        this.StatMe(ref valueArray, ref thirds, ref begin, ref eend, ref seg, ref howmany);
                        // After the fill loop, counter is one past the last point loaded.
                        // Decrementing it gives the number of (rank, value) pairs passed to LSF.
                        counter--;
                        if ((thirds[seg].stddev > 0.0) && (thirds[seg].numberofvalues > 2))
                        {
                            this.LSF(ref xarray, ref yarray, ref counter, ref yi_intercept, ref slope, ref rsquared, ref pvalue);
                            // The line fitted through ranked amplitudes is extrapolated to the top
                            // rank, maxCount. That value becomes the baseline when its window has
                            // the flattest slope so far. A slope of 0.01 with intercept 5 and
                            // maxCount 1000 gives bl = 15.
                            double maxIntercept = (slope * this.maxCount) + yi_intercept;
                            thirds[seg].slope = slope;
                            thirds[seg].intercept = yi_intercept;
                            thirds[seg].rr = rsquared;
                            gotFit = true;
                            runtime = "";
                            // buline starts at 9E+30, so the first window with real spread (stddev
                            // above 0.01) always sets bl. Later windows replace it only with a
                            // smaller slope. bottomest records the number of points in the chosen
                            // window.
                            if ((slope < buline) && (thirds[seg].stddev > 0.01))
                            {
                                this.bl = maxIntercept;
                                buline = slope;
                                baseIntercept = yi_intercept;
                                bottomest = counter;
                                runtime = "Median Hist: " + Conversions.ToString(seg) + "  NEW lowest Baseline: " + Strings.Format(this.bl, "0.000") + "    from lowest LSF slope   bl_seg_length: " + Conversions.ToString(bottomest);
                            }
                            else if (thirds[seg].stddev <= 0.01)
                            {
                                runtime = "EXCEPTION for Invalid sample: region is near-constant";
                            }
                            if (this.gotdebug)
                            {
                                str = "Median Hist" + Conversions.ToString(seg) + " " + Conversions.ToString(thirds[seg].segBegin) + " : " + Conversions.ToString(thirds[seg].segEnd) + "   min: " + Strings.Format(thirds[seg].minimum, "0.000") + "   max: " + Strings.Format(thirds[seg].maximum, "0.000") + "   mean: " + Strings.Format(thirds[seg].mean, "0.000") + "   stdev: " + Strings.Format(thirds[seg].stddev, "0.000") + "   skew: " + Strings.Format(thirds[seg].skew, "0.000") + "   curt: " + Strings.Format(thirds[seg].curt, "0.000");
                                this.DebugWrite(1);
                                if (Strings.Len(runtime) > 5)
                                {
                                    this.DebugWrite(1, runtime);
                                }
                                this.DebugWrite(1, str);
                                this.DebugWrite(1, "Least Squares Fit:         Y = " + Strings.Format(slope, "0.0000E+00") + " X + " + Strings.Format(yi_intercept, "0.0000E+00") + " ; R^2 = " + Strings.Format(rsquared, "0.0000") + "  max intercept = " + Strings.Format(maxIntercept, "0.0000E+00"));
                            }
                        }
                        else if ((thirds[seg].stddev < 1.0) && (thirds[seg].maximum < (1.0 + thirds[seg].mean)) && ((1.0 + thirds[seg].minimum) > thirds[seg].mean) && (thirds[seg].count >= 10))
                        {
                            // A window whose values all lie within 1 of their mean (at least 10
                            // points, stddev below 1) counts as a flat fit with slope 0. Its mean
                            // × 1.5 becomes the baseline only if this window has more points than
                            // the one chosen so far.
                            thirds[seg].slope = 0.0;
                            thirds[seg].intercept = thirds[seg].mean;
                            thirds[seg].rr = 1.0;
                            gotFit = true;
                            runtime = "";
                            if (counter > bottomest)
                            {
                                this.bl = 1.5 * thirds[seg].mean;
                                buline = 0.0;
                                baseIntercept = thirds[seg].mean;
                                bottomest = counter;
                                runtime = "Median Hist: " + Conversions.ToString(seg) + "  NEW lowest Baseline: " + Strings.Format(this.bl, "0.000") + "    from near-constant region with  bl_seg_length: " + Conversions.ToString(bottomest);
                            }
                            if (this.gotdebug)
                            {
                                str = "Median Hist" + Conversions.ToString(seg) + " " + Conversions.ToString(thirds[seg].segBegin) + " : " + Conversions.ToString(thirds[seg].segEnd) + "   min: " + Strings.Format(thirds[seg].minimum, "0.000") + "   max: " + Strings.Format(thirds[seg].maximum, "0.000") + "   mean: " + Strings.Format(thirds[seg].mean, "0.000") + "   stdev: " + Strings.Format(thirds[seg].stddev, "0.000") + "   skew: " + Strings.Format(thirds[seg].skew, "0.000") + "   curt: " + Strings.Format(thirds[seg].curt, "0.000");
                                this.DebugWrite(1);
                                if (Strings.Len(runtime) > 5)
                                {
                                    this.DebugWrite(1, runtime);
                                }
                                this.DebugWrite(1, str);
                            }
                        }
                        else if (this.gotdebug)
                        {
                            this.DebugWrite(1, " ");
                            runtime = "Fitting EXCEPTION Median Hist" + Conversions.ToString(seg) + " " + Conversions.ToString(thirds[seg].segBegin) + " : " + Conversions.ToString(thirds[seg].segEnd) + "   mean: " + Strings.Format(thirds[seg].mean, "0.000") + "   max: " + Strings.Format(thirds[seg].maximum, "0.0") + "   min: " + Strings.Format(thirds[seg].minimum, "0.0") + "   stdev: " + Strings.Format(thirds[seg].stddev, "0.000");
                            this.DebugWrite(1, runtime);
                        }
                        seg++;
                    }
                    while (seg <= 8);
                    // The noise estimate is searched only while sd is still zero. The 9E+10 start
                    // is replaced by the smallest positive standard deviation among regions with
                    // more than 7 points. evalpopA and evalpopB add up the points in nearly flat
                    // and non-flat regions, and evalpopS keeps the count of the region that
                    // supplied sd.
                    if (this.sd == 0.0)
                    {
                        this.sd = 9E+10;
                        seg = 1;
                        do
                        {
                            if ((region[seg].count > 7) && (region[seg].stddev < 0.001))
                            {
                                evalpopA += region[seg].count;
                            }
                            if ((region[seg].count > 7) && (region[seg].stddev >= 0.001))
                            {
                                evalpopB += region[seg].count;
                            }
                            if ((region[seg].count > 7) && (region[seg].stddev < this.sd) && (region[seg].stddev > 0.0))
                            {
                                this.sd = region[seg].stddev;
                                evalpopS = region[seg].count;
                            }
                            seg++;
                        }
                        while (seg <= 10);
                    }
                    // When points in nearly flat regions outnumber the rest four to one, sd is
                    // capped at 1. For example, evalpopA 800 and evalpopB 200 trigger the cap.
                    if ((this.sd > 1.0) && (evalpopA >= (4 * evalpopB)))
                    {
                        this.sd = 1.0;
                    }
                    // Without a usable fit, or with a baseline of 1 or less, the baseline is
                    // treated as flat and sd gets a floor of 1, so later thresholds of 1.5·sd are
                    // at least 1.5.
                    if (!gotFit || (this.bl <= 1.0))
                    {
                        buline = 0.0;
                        if (this.sd < 1.0)
                        {
                            this.sd = 1.0;
                        }
                    }
                    bool evalpts_found = false;
                    // For a flat baseline with low noise, evalpts counts ranked values down to the
                    // first one below 3 from the top. If valueArray[700] is the highest value
                    // below 3 with maxCount = 1000, evalpts is 300.
                    if ((buline == 0.0) && (this.sd < 6.0) && (maxAmp > 3.0))
                    {
                        for (pt = this.maxCount; pt >= 1; pt--)
                        {
                            if (valueArray[pt] < 3.0)
                            {
                                evalpts = this.maxCount - pt;
                                evalpts_found = true;
                                if (this.gotdebug)
                                {
                                    str = "Too many Zeroes - just eval > 2 up " + DateAndTime.DateString + "  " + DateAndTime.TimeString + "  evalpts: " + Conversions.ToString(evalpts);
                                    this.DebugWrite(1);
                                    this.DebugWrite(1, str);
                                }
                                break;
                            }
                        }
                    }
                    if (!evalpts_found)
                    {
                        // Otherwise the cut-off is where a ranked value falls below the median
                        // regression line (baseIntercept + rank × buline) plus sd/2, or below 3.
                        // The top ranks above that point are the peak candidates.
                        for (pt = this.maxCount; pt >= 1; pt--)
                        {
                            if ((valueArray[pt] < ((baseIntercept + (pt * buline)) + (this.sd / 2.0))) || (valueArray[pt] < 3.0))
                            {
                                evalpts = this.maxCount - pt;
                                if (this.gotdebug)
                                {
                                    str = "Use Median regression line " + DateAndTime.DateString + "  " + DateAndTime.TimeString + "  evalpts: " + Conversions.ToString(evalpts);
                                    this.DebugWrite(1);
                                    this.DebugWrite(1, str);
                                }
                                break;
                            }
                        }
                    }
                    if (this.gotdebug)
                    {
                        this.DebugWrite(1, "after sort - top " + Conversions.ToString(evalpts) + "   values");
                        this.DebugWrite(1, " ");
                    }
                    // The spike table and params are sized maxpass + 1 so that passes 1..maxpass
                    // index them directly.
                    int maxpeaksPlus = this.maxpeaks + 1;
                    this.PASSNSpikes = new MsMsIntSpike[maxpass + 1, this.maxspikes + 1];
                    this.@params = new QuantParms[maxpass + 1];
                    this.PASS1Peaks = new MsMsIntPeak[this.maxpeaks + 1];
                    while (true)
                    {
                        // params[pass] records the settings each pass starts with, so EvaluateQqQ
                        // and later passes can compare them. buline here holds whatever the
                        // previous pass's local line fits left in it.
                        this.@params[pass].qp_sd = this.sd;
                        this.@params[pass].qp_bl = this.bl;
                        this.@params[pass].qp_slope = buline;
                        this.@params[pass].qp_evalpts = evalpts;
                        this.@params[pass].qp_filter_width = this.filter_width;
                        // Apexes closer than twice the filter width to either end are skipped.
                        // With width 4 and maxCount = 1000, only 8..992 qualify. This also keeps
                        // the apex±3 window used below inside the array.
                        this.minapexloc = 2 * this.filter_width;
                        this.maxapexloc = this.maxCount - this.minapexloc;
                        int startgate = this.maxCount;
                        int ganding = 1;
                        if (pass == 2)
                        {
                            this.PASS2Peaks = new MsMsIntPeak[this.maxpeaks + 1];
                        }
                        if (pass == 3)
                        {
                            this.PASS3Peaks = new MsMsIntPeak[this.maxpeaks + 1];
                        }
                        this.Zeroed_Out = new bool[this.maxCount + 1];
                        // If the previous pass flattened spikes in Amp, the untouched SaveAmp
                        // values are copied back so this pass starts from the same data.
                        if (this.spikecount > 0)
                        {
                            if (this.gotdebug)
                            {
                                this.DebugWrite(1, " analysis_pass: " + Conversions.ToString(pass) + "   replacing Amp() array because previous spikecount: " + Conversions.ToString(this.spikecount));
                                this.DebugWrite(1, " ");
                            }
                            for (index = 1; index <= this.maxCount; index++)
                            {
                                this.Amp[index] = this.SaveAmp[index];
                            }
                        }
                        this.peaklist = new MsMsIntPeak[this.maxpeaks + 1];
                        this.spikelist = new MsMsIntSpike[this.maxspikes + 1];
                        // ptrcpy and srtcpy are per-pass copies of the ranking. Candidates are
                        // consumed by zeroing entries here, which leaves pointer and valueArray
                        // intact for later passes.
                        this.ptrcpy = new int[this.maxCount + 1];
                        this.srtcpy = new double[this.maxCount + 1];
                        for (index = 1; index <= this.maxCount; index++)
                        {
                            this.ptrcpy[index] = this.pointer[index];
                            this.srtcpy[index] = valueArray[index];
                        }
                        this.peakcount = 0;
                        this.spikecount = 0;
                        int peakindex = 0;
                        int soilindex = 0;
                        int gand;
                        // LoseEnds receives ganding, startgate and evalpts by reference before the
                        // scan, so the scan range below uses evalpts as LoseEnds leaves it.
                        this.LoseEnds(ref ganding, ref startgate, ref evalpts);
                        if (this.gotdebug)
                        {
                            str = "here come the PASS " + Conversions.ToString(pass) + " peaks    filter_width: " + Conversions.ToString(this.filter_width) + "   Median bl = " + Strings.Format(this.bl, "0.000") + "   SEGMENT[S] std dev = " + Strings.Format(this.sd, "0.000");
                            this.DebugWrite(1);
                            this.DebugWrite(1, DateAndTime.DateString + "    " + DateAndTime.TimeString);
                            this.DebugWrite(1, str);
                            this.DebugWrite(1);
                        }
                        // The scan runs from the highest-ranked amplitude down to rank maxCount -
                        // evalpts. Large peaks are claimed first, and SinkQqQ can then mark their
                        // points before smaller candidates are reached.
                        int lowest = this.maxCount - evalpts;
                        for (index = this.maxCount; index >= lowest; index--)
                        {
                            // A candidate needs its ranked amplitude above |bl - sd|, an MF value
                            // above 1.5·sd, and a height more than 2 above the baseline. Failing
                            // candidates with a negative MF value go to the spike test at the end.
                            if ((this.srtcpy[index] > Math.Abs((double) (this.bl - this.sd))) & ((this.MF(ref index) > (1.5 * this.sd)) & ((this.srtcpy[index] - this.bl) > 2.0)))
                            {
                                int apex = this.ptrcpy[index];
                                if ((apex < this.minapexloc) || (apex > this.maxapexloc))
                                {
                                    continue;
                                }
                                // A candidate whose Amp value is below point1test stops the whole
                                // scan for this pass, not just this point.
                                if (this.Amp[apex] < this.point1test)
                                {
                                    if (this.gotdebug)
                                    {
                                        str = "UH-OH  QqQ  point: " + Conversions.ToString(apex) + " with maxht: " + Strings.Format(this.srtcpy[index], "0.00") + "  fails point1test amplitude";
                                        this.DebugWrite(1, str);
                                    }
                                    this.srtcpy[index] = 0.0;
                                    this.ptrcpy[index] = 0;
                                    break;
                                }
                                int after = apex + 1;
                                // Both immediate neighbours must also give DMF values of at least
                                // 1.5·sd. A lone high point without support on either side is
                                // discarded here.
                                bool weakAfter = this.DMF(ref after) < (1.5 * this.sd);
                                int before = apex - 1;
                                if (weakAfter | (this.DMF(ref before) < (1.5 * this.sd)))
                                {
                                    if (this.gotdebug)
                                    {
                                        str = "UH-OH  QqQ  point: " + Conversions.ToString(apex) + " with maxht: " + Strings.Format(this.srtcpy[index], "0.000") + "  NOT Verified by sufficient 2 point amplitude";
                                        this.DebugWrite(1, str);
                                    }
                                    this.srtcpy[index] = 0.0;
                                    this.ptrcpy[index] = 0;
                                }
                                else
                                {
                                    // If two or more of the five points around the apex are zero
                                    // or already claimed (Zeroed_Out), the candidate is dropped.
                                    // This keeps peaks from being built on thresholded or consumed
                                    // data.
                                    int nfit = 0;
                                    for (pt = apex - 2; pt <= apex + 2; pt++)
                                    {
                                        if (((pt > 0) && (pt <= this.maxCount)) && ((this.Amp[pt] == 0.0) | this.Zeroed_Out[pt]))
                                        {
                                            nfit++;
                                        }
                                    }
                                    if (nfit > 1)
                                    {
                                        if (this.gotdebug)
                                        {
                                            str = "UH-OH  QqQ  point: " + Conversions.ToString(apex) + " with maxht: " + Strings.Format(this.srtcpy[index], "0.000") + "  Rejected by too many ZEROes ";
                                            this.DebugWrite(1, str);
                                        }
                                        this.srtcpy[index] = 0.0;
                                        this.ptrcpy[index] = 0;
                                    }
                                    else
                                    {
                                        // A straight line is fitted through the four neighbours at
                                        // ±1 and ±2, leaving out the apex, and evaluated at the
                                        // apex. The result overwrites baseIntercept, buline and
                                        // rsquared.
                                        xarray = new double[5];
                                        yarray = new double[5];
                                        nfit = 0;
                                        for (pt = apex - 2; pt <= apex + 2; pt++)
                                        {
                                            if (pt != apex)
                                            {
                                                nfit++;
                                                xarray[nfit] = pt;
                                                yarray[nfit] = this.Amp[pt];
                                            }
                                        }
                                        this.LSF(ref xarray, ref yarray, ref nfit, ref baseIntercept, ref buline, ref rsquared, ref pvalue);
                                        double fitted = (apex * buline) + baseIntercept;
                                        // A point more than 30% above a well-fitting local line
                                        // (r² > 0.6) and higher than its two neighbours combined
                                        // is tested as a spike. For example, neighbours of 100 and
                                        // an apex of 500 qualify.
                                        if ((rsquared > 0.6) && (this.Amp[apex] > (1.3 * fitted)))
                                        {
                                            if (this.Amp[apex] > (this.Amp[apex - 1] + this.Amp[apex + 1]))
                                            {
                                                xarray = new double[8];
                                                yarray = new double[8];
                                                double[] yOut = new double[4];
                                                nfit = 0;
                                                // A quadratic is fitted over the seven points
                                                // apex-3..apex+3. A real peak fits a parabola well;
                                                // an r² below 0.5 marks a one-point spike.
                                                for (pt = apex - 3; pt <= apex + 3; pt++)
                                                {
                                                    nfit++;
                                                    xarray[nfit] = pt;
                                                    yarray[nfit] = this.Amp[pt];
                                                }
                                                int order = 2;
                                                this.regresspoly(ref xarray, ref yarray, ref nfit, ref yOut, ref order, ref rsquared, ref pt);
                                                if (rsquared < 0.5)
                                                {
                                                    // The spike is always counted, but it is stored only
                                                    // while within maxspikes. It is flattened to the
                                                    // mean of its two neighbours in Amp and then
                                                    // consumed, so it cannot become a peak.
                                                    this.spikecount++;
                                                    if (this.spikecount <= this.maxspikes)
                                                    {
                                                        this.spikelist[this.spikecount].maxht = this.srtcpy[index];
                                                        this.spikelist[this.spikecount].maxloc = this.ptrcpy[index];
                                                    }
                                                    apex = this.ptrcpy[index];
                                                    if ((apex > 1) && (apex < this.maxCount))
                                                    {
                                                        this.Amp[apex] = (this.Amp[apex - 1] + this.Amp[apex + 1]) / 2.0;
                                                        if (this.spikecount <= this.maxspikes)
                                                        {
                                                            this.spikelist[this.spikecount].corrht = this.Amp[apex];
                                                        }
                                                    }
                                                    this.srtcpy[index] = 0.0;
                                                    this.ptrcpy[index] = 0;
                                                    continue;
                                                }
                                            }
                                        }
                                        else if ((rsquared > 0.9) && (fitted < (1.1 * this.Amp[apex])) && (fitted > (0.9 * this.Amp[apex])))
                                        {
                                            // A point within ±10% of a very good line fit (r² >
                                            // 0.9) sits on a slope rather than forming a peak, so
                                            // it is consumed without being recorded.
                                            this.srtcpy[index] = 0.0;
                                            this.ptrcpy[index] = 0;
                                            continue;
                                        }
                                        // CheckOccupied decides whether this rank is skipped, and
                                        // it sets counter, which is then used as the new peak's
                                        // slot number in peaklist.
                                        if (this.CheckOccupied(ref index, ref counter))
                                        {
                                            continue;
                                        }
                                        if ((counter <= this.maxpeaks) && (counter > 0))
                                        {
                                            this.peakcount = counter;
                                            // If the apex is at least as high as both neighbours,
                                            // the peak starts there, spanning apex-1 to apex+1.
                                            // The rank entry is consumed before AdjacentPeaks and
                                            // SinkQqQ extend the peak.
                                            if ((this.Amp[apex] >= this.Amp[apex - 1]) && (this.Amp[apex] >= this.Amp[apex + 1]) && (this.Amp[apex] >= this.point1test))
                                            {
                                                this.peaklist[counter].maxht = this.srtcpy[index];
                                                this.peaklist[counter].maxloc = this.ptrcpy[index];
                                                this.peaklist[counter].totalpts = 1;
                                                gand = 1;
                                                this.peaklist[counter].latestloc = this.ptrcpy[index] + 1;
                                                this.peaklist[counter].earliestloc = this.ptrcpy[index] - 1;
                                                this.srtcpy[index] = 0.0;
                                                this.ptrcpy[index] = 0;
                                                this.AdjacentPeaks();
                                                this.SinkQqQ(ref gand, ref this.Amp, ref this.RT, ref this.peaklist, ref peakindex, ref soilindex, ref ganding, ref startgate, ref evalpts, ref this.deltaT, ref pass);
                                                continue;
                                            }
                                            // If the left neighbour is higher and is itself an
                                            // unclaimed local maximum, the peak is moved one point
                                            // earlier. For Amp values of 80, 120, 100 at apex-2,
                                            // apex-1 and apex, the peak starts at apex-1 spanning
                                            // apex-2..apex.
                                            if ((this.Amp[apex - 1] > this.Amp[apex]) && (this.Amp[apex - 1] >= this.Amp[apex + 1]) && !this.Zeroed_Out[apex - 1] && (this.Amp[apex - 1] > this.Amp[apex - 2]) && (this.Amp[apex - 1] >= this.point1test))
                                            {
                                                this.peaklist[counter].maxht = this.Amp[apex - 1];
                                                this.peaklist[counter].maxloc = apex - 1;
                                                this.peaklist[counter].totalpts = 1;
                                                gand = 1;
                                                this.peaklist[counter].latestloc = apex;
                                                this.peaklist[counter].earliestloc = apex - 2;
                                                this.srtcpy[index] = 0.0;
                                                this.ptrcpy[index] = 0;
                                                this.AdjacentPeaks();
                                                this.SinkQqQ(ref gand, ref this.Amp, ref this.RT, ref this.peaklist, ref peakindex, ref soilindex, ref ganding, ref startgate, ref evalpts, ref this.deltaT, ref pass);
                                                continue;
                                            }
                                            // This is the same move one point later, when the
                                            // right neighbour is the unclaimed local maximum.
                                            if ((this.Amp[apex + 1] > this.Amp[apex]) && (this.Amp[apex + 1] >= this.Amp[apex - 1]) && !this.Zeroed_Out[apex + 1] && (this.Amp[apex + 1] > this.Amp[apex + 2]) && (this.Amp[apex + 1] >= this.point1test))
                                            {
                                                this.peaklist[counter].maxht = this.Amp[apex + 1];
                                                this.peaklist[counter].maxloc = apex + 1;
                                                this.peaklist[counter].totalpts = 1;
                                                gand = 1;
                                                this.peaklist[counter].latestloc = apex + 2;
                                                this.peaklist[counter].earliestloc = apex;
                                                this.srtcpy[index] = 0.0;
                                                this.ptrcpy[index] = 0;
                                                this.AdjacentPeaks();
                                                this.SinkQqQ(ref gand, ref this.Amp, ref this.RT, ref this.peaklist, ref peakindex, ref soilindex, ref ganding, ref startgate, ref evalpts, ref this.deltaT, ref pass);
                                                continue;
                                            }
                                            // When no local maximum is found, the slot from
                                            // CheckOccupied is given back by decrementing
                                            // peakcount and counter, as long as peakcount is
                                            // positive.
                                            if (this.gotdebug)
                                            {
                                                str = "UH-OH  QqQ  point: " + Conversions.ToString(apex) + " with maxht: " + Strings.Format(this.srtcpy[index], "0.000") + "  not max & failed offset OR < 0.1% ";
                                                this.DebugWrite(1, str);
                                            }
                                            this.srtcpy[index] = 0.0;
                                            this.ptrcpy[index] = 0;
                                            if (this.peakcount <= 0)
                                            {
                                                continue;
                                            }
                                            this.peakcount--;
                                            counter--;
                                            continue;
                                        }
                                        // A slot number above maxpeaks, or one that is not
                                        // positive, ends this pass's scan.
                                        str = "UH-OH: more than " + Conversions.ToString(this.maxpeaks) + " peaks; EXITING find loop!";
                                        this.DebugWrite(1, str);
                                        break;
                                    }
                                }
                            }
                            else if ((this.srtcpy[index] > this.bl) & (this.MF(ref index) < 0.0))
                            {
                                // A point that fails the peak test with a negative MF value is
                                // treated as a spike only if it is above both 3·bl and bl + 3·sd.
                                // Every point reaching this branch is consumed either way.
                                if ((this.srtcpy[index] > (3.0 * this.bl)) && (this.srtcpy[index] > (this.bl + (3.0 * this.sd))))
                                {
                                    this.spikecount++;
                                    if (this.spikecount <= this.maxspikes)
                                    {
                                        this.spikelist[this.spikecount].maxht = this.srtcpy[index];
                                        this.spikelist[this.spikecount].maxloc = this.ptrcpy[index];
                                    }
                                    int spikeLoc = this.ptrcpy[index];
                                    if ((spikeLoc > 1) && (spikeLoc < this.maxCount))
                                    {
                                        this.Amp[spikeLoc] = (this.Amp[spikeLoc - 1] + this.Amp[spikeLoc + 1]) / 2.0;
                                        if (this.spikecount <= this.maxspikes)
                                        {
                                            this.spikelist[this.spikecount].corrht = this.Amp[spikeLoc];
                                        }
                                    }
                                }
                                this.srtcpy[index] = 0.0;
                                this.ptrcpy[index] = 0;
                            }
                        }
                        // The counts recorded here are taken before FitnessQqQ, which may add
                        // spikes. A deleted pass has its peak count set back to zero below.
                        this.@params[pass].qp_peakcount = this.peakcount;
                        this.@params[pass].qp_spikecount = this.spikecount;
                        if (this.gotdebug)
                        {
                            str = "PASS " + Conversions.ToString(pass) + " HEIGHT order   resolved: " + Conversions.ToString(this.peakcount) + "   spikes: " + Conversions.ToString(this.spikecount);
                            this.DebugWrite(1);
                            this.DebugWrite(1, str);
                            this.DebugWrite(1);
                            int lastPeak = this.peakcount;
                            for (index = 1; index <= lastPeak; index++)
                            {
                                str = "#: " + Conversions.ToString(index) + "  maxht: " + Strings.Format(this.peaklist[index].maxht, "0.000") + "  maxloc: " + Strings.Format(this.peaklist[index].maxloc, "0") + "  pts: " + Strings.Format(this.peaklist[index].totalpts, "0") + "  start: " + Strings.Format(this.peaklist[index].earliestloc, "0") + "  end: " + Strings.Format(this.peaklist[index].latestloc, "0") + "  merge: " + Strings.Format(this.peaklist[index].merged, "0");
                                this.DebugWrite(1, str);
                            }
                        }
                        if (this.gotdebug)
                        {
                            str = " examine PASS " + Conversions.ToString(pass) + " widths and symmetry in RT order - W1/2 not available ";
                            this.DebugWrite(1);
                            this.DebugWrite(1, str);
                            this.DebugWrite(1);
                            int lastPeak = this.peakcount;
                            for (counter = 1; counter <= lastPeak; counter++)
                            {
                                // The listing follows RTptr, which is filled outside this method,
                                // so peaks appear in retention-time order.
                                index = this.RTptr[counter];
                                int front = this.peaklist[index].maxloc - this.peaklist[index].earliestloc;
                                int rear = this.peaklist[index].latestloc - this.peaklist[index].maxloc;
                                str = "#: " + Conversions.ToString(index) + "  RT: " + Strings.Format(this.peaklist[index].retentiontime, "0.000") + "  maxht: " + Strings.Format(this.peaklist[index].maxht, "0.000") + "  maxloc: " + Strings.Format(this.peaklist[index].maxloc, "0") + "  pts: " + Strings.Format(this.peaklist[index].totalpts, "0") + "  frt: " + Strings.Format(front, "0") + "  rear: " + Strings.Format(rear, "0") + "  Wfr: " + Strings.Format(this.peaklist[index].beforeh2, "0") + "  Wbk: " + Strings.Format(this.peaklist[index].afterh2, "0") + "  merge: " + Strings.Format(this.peaklist[index].merged, "0");
                                this.DebugWrite(1, str);
                            }
                            str = " examine SPIKES before peak area summation";
                            this.DebugWrite(1);
                            this.DebugWrite(1, str);
                            this.DebugWrite(1);
                            // The summary's spike count and total excess height are first set only
                            // in debug mode. The comparison after FitnessQqQ then decides whether
                            // they are updated again.
                            Q3summary.spike_excess_height = 0.0;
                            Q3summary.spikes = this.spikecount;
                            if (this.spikecount > 0)
                            {
                                int lastSpike = this.spikecount;
                                for (counter = 1; counter <= lastSpike; counter++)
                                {
                                    if (counter <= this.maxspikes)
                                    {
                                        Q3summary.spike_excess_height = Q3summary.spike_excess_height + this.spikelist[counter].maxht - this.spikelist[counter].corrht;
                                        str = "SPIKE#: " + Conversions.ToString(counter) + "  maxht: " + Strings.Format(this.spikelist[counter].maxht, "0.000") + "  maxloc: " + Strings.Format(this.spikelist[counter].maxloc, "0") + "  corrected ht: " + Strings.Format(this.spikelist[counter].corrht, "0.000");
                                        this.DebugWrite(1, str);
                                    }
                                    else
                                    {
                                        str = "SPIKE#: " + Conversions.ToString(counter) + " exceeded storage allocation and is not listed";
                                        this.DebugWrite(1, str);
                                    }
                                }
                                str = "Total spike excess height: " + Strings.Format(Q3summary.spike_excess_height, "0.0");
                                this.DebugWrite(1, str);
                            }
                        }
                        if (this.peakcount > 0)
                        {
                            bool delete_pass = false;
                            // FitnessQqQ works on the same shared peak and spike lists and reports
                            // a bad baseline through delete_pass. It can also change spikecount
                            // and dirty_baselines.
                            this.FitnessQqQ(ref this.Amp, ref this.peaklist, ref this.spikelist, ref this.spikecount, ref maxpeaksPlus, ref numr2, ref pass, ref bottomest, ref bl_stats, ref this.deltaT, ref evalpopS, ref dirty_baselines, ref delete_pass, ref this.rt_vent_loc);
                            if (delete_pass)
                            {
                                // A failed baseline on pass 1 ends the method with
                                // InsufficientBaseline. It returns before the closing file calls
                                // and before the output arrays are filled.
                                if (pass == 1)
                                {
                                    str = "Did not find sufficient baseline for quantitation";
                                    Q3summary.messages = new string[] { "msmsint terminating during analysis", str };
                                    error_return = SordidError.InsufficientBaseline;
                                    return;
                                }
                                // A failure on a later pass only zeroes that pass's recorded
                                // counts and sets pass_deleted, which EvaluateQqQ receives.
                                pass_deleted = true;
                                this.@params[pass].qp_peakcount = 0;
                                this.@params[pass].qp_kept_area = 0.0;
                            }
                            else
                            {
                                // If FitnessQqQ added spikes, the summary takes the new count and
                                // the excess height is summed again. Each stored spike adds its
                                // maxht minus its corrected height, and spikes beyond maxspikes
                                // are listed as unstored.
                                if (this.spikecount > Q3summary.spikes)
                                {
                                    Q3summary.spikes = this.spikecount;
                                    str = " examine SPIKES After peak area summation";
                                    this.DebugWrite(1);
                                    this.DebugWrite(1, str);
                                    this.DebugWrite(1);
                                    Q3summary.spike_excess_height = 0.0;
                                    int lastSpike = this.spikecount;
                                    for (counter = 1; counter <= lastSpike; counter++)
                                    {
                                        if (counter <= this.maxspikes)
                                        {
                                            Q3summary.spike_excess_height = Q3summary.spike_excess_height + this.spikelist[counter].maxht - this.spikelist[counter].corrht;
                                            str = "SPIKE#: " + Conversions.ToString(counter) + "  maxht: " + Strings.Format(this.spikelist[counter].maxht, "0.000") + "  maxloc: " + Strings.Format(this.spikelist[counter].maxloc, "0") + "  corrected ht: " + Strings.Format(this.spikelist[counter].corrht, "0.000");
                                            this.DebugWrite(1, str);
                                        }
                                        else
                                        {
                                            str = "SPIKE#: " + Conversions.ToString(counter) + " exceeded storage allocation and is not listed";
                                            this.DebugWrite(1, str);
                                        }
                                    }
                                    str = "Total spike excess height: " + Strings.Format(Q3summary.spike_excess_height, "0.0");
                                    this.DebugWrite(1, str);
                                }
                                int[] areaPointer = new int[this.peakcount + 1];
                                double[] areaSorted = new double[this.peakcount + 1];
                                // Area ranking is only needed for more than one peak. A single
                                // peak points to itself. With several peaks, posarea values are
                                // sorted and listed in area order in the debug log.
                                if (this.peakcount == 1)
                                {
                                    areaPointer[1] = 1;
                                }
                                else
                                {
                                    int lastPeak = this.peakcount;
                                    for (counter = 1; counter <= lastPeak; counter++)
                                    {
                                        areaPointer[counter] = counter;
                                        areaSorted[counter] = this.peaklist[counter].posarea;
                                    }
                                    this.Area_Sort(ref this.peakcount, ref areaSorted, ref areaPointer);
                                    if (this.gotdebug)
                                    {
                                        str = " examine PASS " + Conversions.ToString(pass) + " in AREA order ";
                                        this.DebugWrite(1);
                                        this.DebugWrite(1, str);
                                        this.DebugWrite(1);
                                        lastPeak = this.peakcount;
                                        for (counter = 1; counter <= lastPeak; counter++)
                                        {
                                            index = areaPointer[counter];
                                            int front = this.peaklist[index].maxloc - this.peaklist[index].earliestloc;
                                            int rear = this.peaklist[index].latestloc - this.peaklist[index].maxloc;
                                            double sym;
                                            // Symmetry is the ratio of front area to back area. A
                                            // zero back area gives 0 instead of dividing by zero.
                                            if (this.peaklist[index].backarea != 0.0)
                                            {
                                                sym = Math.Abs((double) (this.peaklist[index].frontarea / this.peaklist[index].backarea));
                                            }
                                            else
                                            {
                                                sym = 0.0;
                                            }
                                            double peakArea = this.peaklist[index].posarea;
                                            str = "#: " + Conversions.ToString(index) + "  AR: " + Strings.Format(peakArea, "0.000") + "  RT: " + Strings.Format(this.peaklist[index].retentiontime, "0.000") + "  loc: " + Strings.Format(this.peaklist[index].maxloc, "0") + "  pts: " + Strings.Format(this.peaklist[index].totalpts, "0") + "  sym: " + Strings.Format(sym, "0.000") + "  fr: " + Strings.Format(front, "0") + "  rear: " + Strings.Format(rear, "0") + "  W1/2: " + Strings.Format(this.peaklist[index].interpolated_width_at_half_height, "0.00") + "  Wfr: " + Strings.Format(this.peaklist[index].beforeh2, "0") + "  Wbk: " + Strings.Format(this.peaklist[index].afterh2, "0");
                                            runtime = "";
                                            if (this.peaklist[index].merged > 0)
                                            {
                                                runtime = " merged ";
                                            }
                                            if (this.peaklist[index].spiky)
                                            {
                                                runtime = runtime + " spiky ";
                                            }
                                            if (this.peaklist[index].soiled)
                                            {
                                                runtime = runtime + " soiled ";
                                            }
                                            str = str + runtime;
                                            this.DebugWrite(1, str);
                                        }
                                    }
                                }
                            }
                        }
                        // EvaluateQqQ sets b_sink_peaks_again. The loop stops when it is false or
                        // the pass limit is reached, so at most maxpass passes run (one under the
                        // filter-width override).
                        this.EvaluateQqQ(ref this.bl, ref this.spikecount, ref numr2, ref pass, ref bl_stats, ref b_sink_peaks_again, ref bottomest, ref this.deltaT, ref Q3summary, ref pass_deleted, ref maxpass);
                        if (!b_sink_peaks_again || (pass >= maxpass))
                        {
                            break;
                        }
                        pass++;
                    }
                    if (this.gotdebug & !pass_deleted)
                    {
                        str = " all done at PASS " + Conversions.ToString(pass) + "  time: " + Strings.Format(DateAndTime.Now, "Long Time");
                        this.DebugWrite(1, str);
                        if (Strings.Len(this.BatchLogFile) > 5)
                        {
                            this.DebugAppend(this.BatchLogFile, str);
                        }
                    }
                    // All FileOpen handles, including the debug log on file number 1, are closed
                    // before results are returned.
                    FileSystem.FileClose(new int[0]);
                    // The output arrays are 0-based copies of the 1-based peaklist and spikelist
                    // from the last pass, so output element 0 is internal entry 1.
                    if (this.peakcount > 0)
                    {
                        Q3peaklist = new MsMsIntPeak[(this.peakcount - 1) + 1];
                        int lastPeak = this.peakcount;
                        for (index = 1; index <= lastPeak; index++)
                        {
                            Q3peaklist[index - 1] = this.peaklist[index];
                        }
                    }
                    if (this.spikecount > 0)
                    {
                        // spikecount can exceed the stored entries, so it is trimmed to maxspikes
                        // before copying. Only stored spikes are returned.
                        if (this.spikecount > this.maxspikes)
                        {
                            this.spikecount = this.maxspikes;
                        }
                        Q3Spikelist = new MsMsIntSpike[(this.spikecount - 1) + 1];
                        int lastSpike = this.spikecount;
                        for (index = 1; index <= lastSpike; index++)
                        {
                            Q3Spikelist[index - 1] = this.spikelist[index];
                        }
                    }
                }
            }
        }
    }
}
