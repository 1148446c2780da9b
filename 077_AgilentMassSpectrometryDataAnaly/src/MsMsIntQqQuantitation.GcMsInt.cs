/*
 * Finds and checks peak apices in one trace of retention time and amplitude points, over up to
 * three analysis passes on the same data. Q3Data[0,0] holds the point count, and rows 1..count
 * hold time in column 0 and amplitude in column 1; every working array is 1-based, with index 0
 * unused. GcMsInt shifts amplitudes to a zero floor and gathers segment statistics from the sorted
 * amplitudes and from the trace in time order. It then fits lines over windows of the sorted
 * values to choose a baseline level, a slope and a noise level sd. Each pass walks the largest
 * sorted values downward, rejects noise, points crowded by zeros and apices that sit on a straight
 * ramp, and smooths spikes. It hands accepted apices to SinkQqQ and FitnessQqQ, and EvaluateGcMs
 * decides whether another pass runs. Setup failures return early with two messages in Q3summary
 * and a code in error_return.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace Agilent.MassSpectrometry.DataAnalysis {
	public partial class MsMsIntQqQuantitation {
		/// <summary>
		/// Every argument is passed by reference. Q3peaklist and Q3Spikelist are replaced only when
		/// at least one peak or spike was found; otherwise they stay as the caller passed them.
		/// error_return is reset to None on entry, and the ThresholdedData code does not stop the
		/// run.
		/// </summary>
		public void GcMsInt(ref double [,] Q3Data, ref MsMsIntPeak [] Q3peaklist, ref MsMsIntSummary Q3summary, ref string Q3FileName, ref MsMsIntSpike [] Q3Spikelist, ref double tmSolventVentStart, ref double tmSolventVentEnd, ref bool bSim, ref bool bScan, ref SordidError error_return)
{
	bool good_sample = false;
	bool exceptioned = false;

			// b_baseline_chased is set by FitnessQqQ. The two smearing flags mark traces in which
			// at least 50% or at least 87.5% of the points are exactly zero.
			bool b_baseline_chased = false;
			bool b_sizeable_smearing = false;
			bool b_major_smearing = false;
	// b_more_passes is set by EvaluateGcMs and ends the pass loop when it is false.
	bool b_more_passes = false;
	bool bl_rechase = false;
	bool b_evalpts_set = false;

			int i = 0;
			int j = 0;
			int imax = 0;

			double but = 0;

			string lines = null;
			string stime = null;
			string remark = null;

			double HistogramRatio = 0;

			double TinyDegreeOfSlip = 0;

			double fit_baseline = 0;

			double delta = 0;

			int uboundptr = 0;
			int lboundptr = 0;

			int ptr = 0;

		int		backrie = 0;
		int		frontrie = 0;


			int lngseg = 0;
			int m_8th_nvals = 0;


			int numsamples = 0;

			int segBegin = 0;

			int segEnd = 0;

			int ndx = 0;

			int zero_segnumber = 0;

			int k = 0;

	int  analysis_pass = 0;
	// This is the upper limit on passes. It drops to 1 when the filter width comes from the
	// override parameters.
	int  analysis_passes = 3;

	int minapex_element = 0;
	int maxapex_element = 0;
	int mostpeaks = 0;

	int flat_count = 0;
	int noisy_count = 0;
	int best_mf = 0;

	int cvphase = 0;
	int rvphase = 0;
	int ir = 0;
	int ob = 0;
	int peakpts = 0;

	int currentpoint = 0;
	int maxpoint = 0;
	int minampatZero = 0;

	double maxAmp = 0;
	double priormaxamp = 0;

	double baseline_apex = 0;
	double tvy_intercept = 0;

	double YIntercept = 0;
	double Slope = 0;
	double rr = 0;
	double sdres = 0;
	double aintercept = 0;

	double[] X = null;
	double[] Y = null;
	double[] distr = null;
	double[] hist_ratios = null;
	double[] baselines = null;
	double[] RTptr_scratch = null;
	int[] FindMaximum_sorting_scratch_data = null;

	MsMsIntQqQuantitation.Statistics [] statsets = null;
	MsMsIntQqQuantitation.Statistics [] cstats = null;
	MsMsIntQqQuantitation.Statistics [] unique_statsets = null;

	 error_return = SordidError.None;

	// Debug output is on only when this trace switch is configured at Error level or higher.
	// Trace.Refresh re-reads the trace configuration first, so a changed setting takes effect on
	// the next call.
	System.Diagnostics.TraceSwitch mySwitch = new System.Diagnostics.TraceSwitch("ParameterFreeIntegrator", "set debugging logfile on/off");

	System.Diagnostics.Trace.Refresh();
	if (mySwitch.TraceError) {
		gotdebug = true;
	} else {
		gotdebug = false;
	}

	if (gotdebug) {
		// This runs before the count is read from Q3Data[0,0]. Q3Data is passed by reference, so
		// Data_Reader sees the input first.
		Data_Reader(ref Q3Data);
	}

	// The point count is stored as a double in the header cell and is rounded to an int.
	maxCount = (int)Math.Round(Q3Data[0, 0]);

	// At least 64 points are required. With that minimum, maxCount / 8 gives a segment length of
	// at least 8 for the statistics below.
	if (maxCount < 64) {
		lines = "Halting Quantitation because only " + Conversions.ToString(maxCount) + "  data points found. Require at least 64 data points.";
		Q3summary.messages = new string[2];
		Q3summary.messages[0] = "gcmsint terminating at startup";
		Q3summary.messages[1] = lines;
		error_return = SordidError.NotEnoughPoints;
		return;
	}

	baseline_apex = 1.0;

	// The arrays are sized maxCount + 1 so that points can be addressed as 1..maxCount.
	Amp = new double[maxCount + 1];
	SaveAmp = new double[maxCount + 1];
	RT = new double[maxCount + 1];
	baselines = new double[5];
	Zeroed_Out = new bool[maxCount + 1];

	if (gotdebug) {
		// The debug file name carries a time stamp. The temp folder on drive C is tried first,
		// then the one on drive D; if neither exists, debug output is switched off.
		stime = Strings.Format(DateAndTime.Now, "_hh_mm_ss.fff_tt");
		if (System.IO.Directory.Exists("c:\\temp")) {
			gotdebug = true;
			OutFileVerbose = "c:\\temp\\gcmsintdebug" + stime + ".txt";
			BatchLogFile = "c:\\temp\\massive.txt";
		} else if (System.IO.Directory.Exists("d:\\temp")) {
			gotdebug = true;
			OutFileVerbose = "d:\\temp\\gcmsintdebug" + stime + ".txt";
			BatchLogFile = "d:\\temp\\massive.txt";
		} else {
			gotdebug = false;
		}
	}

	// One pass over the input copies the points, counts exact zeros and tracks the extremes. A
	// strict comparison keeps the first index of the minimum. Example: amplitudes 5, 2, 9, 2 give
	// maxAmp 9 at point 3 and minamp 2 at point 2.
	for (i = 1; i <= maxCount; i += 1) {
		Amp[i] = Q3Data[i, 1];
		RT[i] = Q3Data[i, 0];
		if (Amp[i] == 0.0) {
			zero_segnumber += 1;
		}
		
		if (i == 1) {
			maxAmp = Amp[i];
			minamp = Amp[i];
			minampatZero = i;
			maxpoint = i;
		} else if (Amp[i] > maxAmp) {
			maxAmp = Amp[i];
			maxpoint = i;
		} else if (Amp[i] < minamp) {
			minamp = Amp[i];
			minampatZero = i;
		}
	}

	// A result of -1 marks the data as thresholded and sets the error code, but the analysis goes
	// on. A later early return can replace these messages.
	int threshold_sniffer = thresholding_sniffer(ref Amp, ref maxCount, ref zero_segnumber, ref minamp);
	if (threshold_sniffer == -1) {
		lines = "Thresholded data is incompatible with the parameter-free integrator. Thresholding cripples its ability to estimate noise and track baseline.Please use only full-range data for reliable quantitation with the parameter-free integrator.";
		Q3summary.messages = new string[2];
		Q3summary.messages[0] = "gcmsint degraded at startup";
		Q3summary.messages[1] = lines;
		b_thresh_data = true;
		error_return = SordidError.ThresholdedData;
	}

	priormaxamp = maxAmp;

	// minamp_offset keeps the raw floor, and maxAmp becomes the range above it. Example: raw
	// values 100..1100 give maxAmp 1000.
	minamp_offset = minamp;
	maxAmp = priormaxamp - minamp;

	// The zero share is a percentage of all points. Example: 600 zeros in 1000 points is 60%,
	// which sets only the sizeable flag.
	if ((zero_segnumber * 100.0 / maxCount) >= 50.0) {
		b_sizeable_smearing = true;
	}
	if ((zero_segnumber * 100.0 / maxCount) >= 87.5) {
		b_major_smearing = true;
	}

	// deltaT averages the first and last sample spacing. Example: a first gap of 0.01 and a last
	// gap of 0.02 give 0.015.
	deltaT = (RT[maxCount] - RT[maxCount - 1] + RT[2] - RT[1]) / 2;
	avg_delta = 0.0;
	for (i = 2; i <= maxCount; i += 1) {
		 delta = (RT[i] - RT[i - 1]);
		avg_delta += delta;
	}
	// The loop leaves i at maxCount + 1, so the summed gaps are divided by maxCount.
	avg_delta = avg_delta / (i - 1);

	pts_per_min = 60.0;

	// Every amplitude is shifted so the lowest becomes 0. SaveAmp keeps the shifted copy so a
	// later pass can undo the spike edits it makes to Amp.
	for (i = 1; i <= maxCount; i += 1) {
		Amp[i] = Amp[i] - minamp;
		SaveAmp[i] = Amp[i];
	}
	minamp = 0.0;

	// This check runs on the offset-corrected range, so a trace that varies by less than 3 counts
	// stops here whatever its raw level.
	if (maxAmp < 3) {
		lines = "Halting Quantitation - No significant signal amplitude found    maxAmp = " + Strings.Format(maxAmp, "0.000");
		Q3summary.messages = new string[2];
		Q3summary.messages[0] = "gcmsint terminating at startup";
		Q3summary.messages[1] = lines;
		error_return = SordidError.NoSignificantSignal;
		return;
	}

	//  data and data sorted pointer
	pointer = new int[maxCount + 1];
	distr = new double[maxCount + 1];
	X = new double[maxCount + 1];
	Y = new double[maxCount + 1];

	// FileClose with no argument closes every file opened through FileSystem, so file number 1 is
	// free for the debug log.
	FileSystem.FileClose();

	stime = Strings.Format(DateAndTime.Now, " hh_mm_ss.fff tt ");

	lines = "11.05.08 GcMsInt median " + DateAndTime.DateString + ",  " + stime + "   maxCount: " + Conversions.ToString(maxCount) + "   Zeros: " + Conversions.ToString(zero_segnumber);

	lines += "\r\nnew input params! ventstart: " + Strings.Format(tmSolventVentStart, "0.000") + "  ventend: " + Strings.Format(tmSolventVentEnd, "0.000") + "  bSim: " + Conversions.ToString(bSim) + "  bScan: " + Conversions.ToString(bScan);

	if (Q3FileName == null) {
		stime = " InputFile is null";
	}
	if (Strings.Len(Q3FileName) > 0) {
		stime = " InputFile: " + Q3FileName + "\r\n";
	}
	
	stime = stime + "  Orig maxAmp: " + Strings.Format(priormaxamp, "0.000") + "  at: " + Conversions.ToString(maxpoint) + "  Offset corr maxAmp: " + Strings.Format(maxAmp, "0.000") + "  first minimum at: " + Conversions.ToString(minampatZero);

	// The single & evaluates both operands. The log opens only when debugging is on and a path was
	// chosen.
	if ((gotdebug & Strings.Len(OutFileVerbose) > 5)) {
		FileSystem.FileOpen(1, OutFileVerbose, OpenMode.Output, OpenAccess.Default, OpenShare.Shared);
		DebugWrite(1);
		DebugWrite(1, lines);
		DebugWrite(1, stime);

		if ((Strings.Len(BatchLogFile) > 5)) {
			DebugAppend(BatchLogFile, lines);
			DebugAppend(BatchLogFile, stime);
		}
	}

	if (gotdebug) {
		DebugWrite(1);
			lines = "Here comes the input data";
		DebugWrite(1, lines);
		DebugWrite(1);
		int loopTo = maxCount;
		for (i = 1; i <= loopTo; i += 1) {
			lines = Strings.Format(RT[i], "0.0000") + "," + Conversions.ToString((int)Math.Round(Amp[i]));
			DebugWrite(1, lines);
		}
	}
	DebugWrite(1);

	// The default width is 2. An override value below 2 is raised to 2, and minapexloc = 2 *
	// filter_width later keeps apices at least that many points from either end.
	filter_width = 2;

	if (b_Claire_change_fw)
		{ 
		filter_width = ClaireParams.filter_width;
		if (filter_width < 2) {
			filter_width = 2;
		}
		analysis_passes = 1;
	}


	analysis_pass = 1;
	numsamples = maxCount;

	maxpeaks = 40;
	maxspikes = 2 * maxpeaks;

	maxapex_element = maxCount;
	minapex_element = 1;

	baseline_apex = 1;
	good_sample = false;

	// distr starts as a copy of Amp, and pointer starts as the identity. After Area_Sort the code
	// reads distr from the top index down as the largest values, with pointer giving each value's
	// time index.
	for (i = 1; i <= numsamples; i += 1) {
		pointer[i] = i;
		distr[i] = Amp[i];
	}

	Area_Sort(ref numsamples, ref distr, ref pointer);

	// These arrays are sized for 1-based entries: 8 sorted segments, up to 10 time segments and 8
	// regression windows.
	statsets = new MsMsIntQqQuantitation.Statistics[9];

	cstats = new MsMsIntQqQuantitation.Statistics[11];

	unique_statsets = new MsMsIntQqQuantitation.Statistics[9];

	// The sorted values are split into eight equal segments, and the last one takes the remainder.
	// Example: 1003 points give segments of 125, with segment 8 covering 876..1003 (128 values).
	// lngseg is changed here and is reset afterwards.
	lngseg = maxCount / 8;

	for (ndx = 1; ndx <= 8; ndx++) {
		statsets[ndx].maximum = -10000000.0;
		statsets[ndx].minimum = 1000000000.0;
		segBegin = (ndx - 1) * lngseg + 1;
		if (ndx == 8) {

			segEnd = maxCount;
			lngseg = segEnd - segBegin + 1;

		} else {
			segEnd = lngseg * ndx;

		}
		statsets[ndx].segBegin = segBegin;
		statsets[ndx].segEnd = segEnd;
		// The debug line below shows that StatMe fills the min, max, mean, stdev, skew and curt of
		// entry ndx.
		StatMe(ref distr, ref statsets, ref segBegin, ref segEnd, ref ndx, ref lngseg);
		if (gotdebug) {
			lines = "Histogram" + Conversions.ToString(ndx) + " " + Conversions.ToString(segBegin) + " : " + Conversions.ToString(segEnd) + "   min: " + Strings.Format(statsets[ndx].minimum, "0.000") + "   max: " + Strings.Format(statsets[ndx].maximum, "0.000") + "   mean: " + Strings.Format(statsets[ndx].mean, "0.000") + "   stdev: " + Strings.Format(statsets[ndx].stddev, "0.000") + "   skew: " + Strings.Format(statsets[ndx].skew, "0.000") + "   curt: " + Strings.Format(statsets[ndx].curt, "0.000");
			DebugWrite(1, lines);
			if ((Strings.Len(BatchLogFile) > 5)) {
				DebugAppend(BatchLogFile, lines);
			}
		}
	}
	if (gotdebug) {
		DebugWrite(1);
	}

	if (b_sizeable_smearing) {
		// Amplitudes are at least 0 after the shift, so a zero minimum in the top sorted segment
		// means the lower seven eighths are zero as well. This only writes to the debug log.
		if (statsets[Information.UBound(statsets, 1)].minimum == 0.0 & gotdebug) {
			lines = " ?????? Excessive Thresholding ??????\r\n Percent Zeros: " + Strings.Format((zero_segnumber * 100.0 / maxCount), "0.0") + "  highest hist minimum: " + Strings.Format(statsets[8].minimum, "0.000") + "\r\n";
			DebugWrite(1, lines);
		}
	}

	// The time-ordered segments 1..7 run from the start of the trace, and segment 8 is the last
	// lngseg points. Example: with 1003 points, segment 7 is 751..875, segment 8 is 879..1003, and
	// points 876..878 fall in neither.
	lngseg = maxCount / 8;
	imax = 8;
	// The extra 100-point windows at the very start and end (entries 9 and 10) are used only when
	// lngseg exceeds 150, that is, from 1208 points upward.
	if (lngseg > 150)
		imax = 10;

	int loopTo1 = imax;
	for (ndx = 1; ndx <= loopTo1; ndx += 1) {
		cstats[ndx].maximum = -1000000000.0;
		cstats[ndx].minimum = 1000000000.0;
		if (ndx < 8) {
			segBegin = (ndx - 1) * lngseg + 1;
			segEnd = lngseg * ndx;
		} else if (ndx == 8) {
			segBegin = (maxCount - lngseg) + 1;
			segEnd = maxCount;
		} else if (ndx == 9) {
			segBegin = 1;
			segEnd = 100;
			lngseg = 100;
		} else if (ndx == 10) {
			segBegin = maxCount - 99;
			segEnd = maxCount;
			lngseg = 100;
		}

		cstats[ndx].segBegin = segBegin;
		cstats[ndx].segEnd = segEnd;
		StatMe(ref Amp, ref cstats, ref segBegin, ref segEnd, ref ndx, ref lngseg);
		if (gotdebug) {
			lines = "Chromatogram" + Conversions.ToString(ndx) + " " + Conversions.ToString(segBegin) + " : " + Conversions.ToString(segEnd) + "   min: " + Strings.Format(cstats[ndx].minimum, "0.000") + "   max: " + Strings.Format(cstats[ndx].maximum, "0.000") + "   mean: " + Strings.Format(cstats[ndx].mean, "0.000") + "   stdev: " + Strings.Format(cstats[ndx].stddev, "0.000") + "   skew: " + Strings.Format(cstats[ndx].skew, "0.000") + "   curt: " + Strings.Format(cstats[ndx].curt, "0.000");
			DebugWrite(1, lines);
			if ((Strings.Len(BatchLogFile) > 5)) {
				DebugAppend(BatchLogFile, lines);
			}
		}
	}

	hist_ratios = new double[9];

	// The range of the top sorted segment is divided by the range of the first segment that
	// varies. Example: a top range of 500 over a range of 20 gives 25, which is above 5. If no
	// segment varies, the ratio stays 0 and the time-segment test runs instead.
	for (ndx = 1; ndx <= 8; ndx++) {
		if (statsets[ndx].stddev > 0 & (statsets[ndx].maximum - statsets[ndx].minimum) > 0) {
			HistogramRatio = (statsets[8].maximum - statsets[8].minimum) / (statsets[ndx].maximum - statsets[ndx].minimum);
			break;
		}
	}
	if (HistogramRatio > 5.0) {
		lines = "hist_ratio = " + Strings.Format(HistogramRatio, "0.00") + "   PASSES SPOOF TEST";
		if (gotdebug) {
			DebugWrite(1, lines);
			if ((Strings.Len(BatchLogFile) > 5)) {
				DebugAppend(BatchLogFile, lines);
			}
		}
	} else {
		for (ndx = 1; ndx <= 8; ndx++) {
			hist_ratios[ndx] = cstats[ndx].stddev;
		}
		// The smallest stddev among the time segments is the tolerance. The test passes as soon as
		// two adjacent segment means differ by more than that amount.
		TinyDegreeOfSlip = Minval(hist_ratios);

		for (ndx = 1; ndx <= 7; ndx++) {
			if ((cstats[ndx + 1].mean > (cstats[ndx].mean + TinyDegreeOfSlip) | cstats[ndx + 1].mean < (cstats[ndx].mean - TinyDegreeOfSlip))) {
				lines = "chromval = " + Strings.Format(TinyDegreeOfSlip, "0.00") + "   EXCEEDED by cregion[" + Conversions.ToString(ndx) + "] = " + Strings.Format(cstats[ndx].mean, "0.00") + "  to cregion[" + Conversions.ToString(ndx + 1) + "] = " + Strings.Format(cstats[ndx + 1].mean, "0.00") + "  PASSES SPOOF TEST";
				if (gotdebug) {
					DebugWrite(1, lines);
					if ((Strings.Len(BatchLogFile) > 5)) {
						DebugAppend(BatchLogFile, lines);
					}
				}
				break;
			}
		}
		// ndx reaches 8 only when no adjacent pair differed. Both checks only write to the log,
		// and neither of them stops the run.
		if (ndx == 8) {
			lines = "hist_ratio: " + Strings.Format(HistogramRatio, "0.00") + "  chromval: " + Strings.Format(TinyDegreeOfSlip, "0.00") + "\r\n";
			lines += "should have aborted, can't separate peaks from baseline";
			if (gotdebug) {
				DebugWrite(1, lines);
				if ((Strings.Len(BatchLogFile) > 5)) {
					DebugAppend(BatchLogFile, lines);
				}
			}
		}
	}

	// Regression windows are centred on the median of the sorted values. lngseg is maxCount / 20,
	// capped at 100.
	uboundptr = maxCount / 2;
	lngseg = maxCount / 20;
	if (lngseg > 100)
		lngseg = 100;

	but = 9e+30;
	// regression fit areas...................................

	lboundptr = 0;
	for (ndx = 1; ndx <= 8; ndx++) {
		unique_statsets[ndx].maximum = -1e-09;
		unique_statsets[ndx].minimum = 1000000000.0;

		// Windows 1..3 double in half-width around the median. Example: 1000 points give lngseg 50
		// and windows 450..550, 400..600 and 300..700, with 101, 201 and 401 values.
		if (ndx < 4) {
			segBegin = (int)Math.Round(uboundptr - lngseg * Math.Pow(2.0, (ndx - 1)));
			segEnd = (int)Math.Round(uboundptr + lngseg * Math.Pow(2.0, (ndx - 1)));
			k = 1;
			int loopTo2 = segEnd;
			for (backrie = segBegin; backrie <= loopTo2; backrie += 1) {
				X[k] = backrie;
				Y[k] = distr[backrie];
				k += 1;
			}
			m_8th_nvals = (int)Math.Round(2 * lngseg * Math.Pow(2.0, (ndx - 1)) + 1);
		} else {
			// Windows 4..8 step downward from 40% of the sorted order in steps of 5%, and none
			// starts below lngseg. Example: 1000 points give 350..450, 300..400, 250..350,
			// 200..300 and 150..250. They are skipped when half the points are zero or when the
			// baseline has dropped to 0.
			if (b_sizeable_smearing | baseline_apex == 0) {
				break;
			}
			segBegin = (int)Math.Round(maxCount * (0.4 - 0.05 * (ndx - 4))) - lngseg;
			if (segBegin < lngseg)
				segBegin = lngseg;
			
			segEnd = segBegin + 2 * lngseg;
			k = 1;
			int loopTo3 = segEnd;
			for (backrie = segBegin; backrie <= loopTo3; backrie += 1) {
				X[k] = backrie;
				Y[k] = distr[backrie];
				k += 1;
			}
			m_8th_nvals = 2 * lngseg + 1;

		}

		unique_statsets[ndx].segBegin = segBegin;
		unique_statsets[ndx].segEnd = segEnd;
		StatMe(ref distr, ref unique_statsets, ref segBegin, ref segEnd, ref ndx, ref m_8th_nvals);
		// k ends one past the last filled slot, so this makes it the number of X/Y pairs passed to
		// LSF.
		k = k - 1;
		if (unique_statsets[ndx].stddev > 0 & unique_statsets[ndx].numberofvalues > 2) {
			LSF(ref X, ref Y, ref k, ref YIntercept, ref Slope, ref rr, ref sdres);
			// aintercept is the fitted line evaluated at x = maxCount, the top of the sorted
			// order.
			aintercept = Slope * maxCount + YIntercept;
			unique_statsets[ndx].slope = Slope;
			unique_statsets[ndx].intercept = YIntercept;
			unique_statsets[ndx].rr = rr;

			good_sample = true;
			remark = "";
			// but starts at 9e30, so the first varying fit is always taken. After that, only a
			// window with a lower slope replaces the baseline, intercept and window length.
			if ((Slope < but & unique_statsets[ndx].stddev > 0.01)) {
				// replace only a lower baseline!
				
				baseline_apex = aintercept;
				but = Slope;
				tvy_intercept = YIntercept;
				
				lboundptr = k;

				remark = "Median Hist: " + Conversions.ToString(ndx) + "  NEW lowest Baseline: " + Strings.Format(baseline_apex, "0.000") + "    from lowest LSF slope   bl_seg_length: " + Conversions.ToString(lboundptr);
			} else if (unique_statsets[ndx].stddev <= 0.01) {
				remark = "EXCEPTION for Invalid sample: region is near-constant";
			}

			if (gotdebug) {
				lines = "Median Hist" + Conversions.ToString(ndx) + " " + Conversions.ToString(unique_statsets[ndx].segBegin) + " : " + Conversions.ToString(unique_statsets[ndx].segEnd) + "   min: " + Strings.Format(unique_statsets[ndx].minimum, "0.000") + "   max: " + Strings.Format(unique_statsets[ndx].maximum, "0.000") + "   mean: " + Strings.Format(unique_statsets[ndx].mean, "0.000") + "   stdev: " + Strings.Format(unique_statsets[ndx].stddev, "0.000") + "   skew: " + Strings.Format(unique_statsets[ndx].skew, "0.000") + "   curt: " + Strings.Format(unique_statsets[ndx].curt, "0.000");
				DebugWrite(1);
				if ((Strings.Len(remark) > 5)) {
					DebugWrite(1, remark);
				}
				DebugWrite(1, lines);
				DebugWrite(1, "Least Squares Fit:         Y = " + Strings.Format(Slope, "0.0000E+00") + " X + " + Strings.Format(YIntercept, "0.0000E+00") + " ; R^2 = " + Strings.Format(rr, "0.0000") + "  max intercept = " + Strings.Format(aintercept, "0.0000E+00"));
			}
		} else if ((unique_statsets[ndx].stddev < 1.0 & unique_statsets[ndx].maximum < 1.0 + unique_statsets[ndx].mean & 1.0 + unique_statsets[ndx].minimum > unique_statsets[ndx].mean & unique_statsets[ndx].count >= 10)) {
			unique_statsets[ndx].slope = 0;
			unique_statsets[ndx].intercept = unique_statsets[ndx].mean;
			unique_statsets[ndx].rr = 1;
			good_sample = true;

			remark = "";
			if (k > lboundptr) {
				// replace only a lower baseline!
				baseline_apex = 1.5 * unique_statsets[ndx].mean;
				but = 0;
				tvy_intercept = unique_statsets[ndx].mean;
				
				lboundptr = k;

				remark = "Median Hist: " + Conversions.ToString(ndx) + "  NEW lowest Baseline: " + Strings.Format(baseline_apex, "0.000") + "    from near-constant region with  bl_seg_length: " + Conversions.ToString(lboundptr);
			}

			if (gotdebug) {
				lines = "Median Hist" + Conversions.ToString(ndx) + " " + Conversions.ToString(unique_statsets[ndx].segBegin) + " : " + Conversions.ToString(unique_statsets[ndx].segEnd) + "   min: " + Strings.Format(unique_statsets[ndx].minimum, "0.000") + "   max: " + Strings.Format(unique_statsets[ndx].maximum, "0.000") + "   mean: " + Strings.Format(unique_statsets[ndx].mean, "0.000") + "   stdev: " + Strings.Format(unique_statsets[ndx].stddev, "0.000") + "   skew: " + Strings.Format(unique_statsets[ndx].skew, "0.000") + "   curt: " + Strings.Format(unique_statsets[ndx].curt, "0.000");
				DebugWrite(1);
				if ((Strings.Len(remark) > 5)) {
					DebugWrite(1, remark);
				}
				DebugWrite(1, lines);
			}

		} else {
			//If tracing is on, write the information to the trace log.
			if (gotdebug) {
				DebugWrite(1, " ");
				remark = "Fitting EXCEPTION Median Hist" + Conversions.ToString(ndx) + " " + Conversions.ToString(unique_statsets[ndx].segBegin) + " : " + Conversions.ToString(unique_statsets[ndx].segEnd) + "   mean: " + Strings.Format(unique_statsets[ndx].mean, "0.000") + "   max: " + Strings.Format(unique_statsets[ndx].maximum, "0.0") + "   min: " + Strings.Format(unique_statsets[ndx].minimum, "0.0") + "   stdev: " + Strings.Format(unique_statsets[ndx].stddev, "0.000");
				DebugWrite(1, remark);
			}
		}
	}

	// sd is a field, and it is recomputed only when it is 0 on entry. The smallest positive stddev
	// among time segments with more than 7 points wins. If none qualifies, sd stays at 9e10.
	if (sd == 0.0) {
		sd = 90000000000.0;
		int loopTo5 = 10;
		for (ndx = 1; ndx <= loopTo5; ndx += 1) {
			if(cstats[ndx].count > 7 && cstats[ndx].stddev < 0.001) {
				flat_count = flat_count + cstats[ndx].count;
			}
			if (cstats[ndx].count > 7 && cstats[ndx].stddev >= 0.001) {
				noisy_count += cstats[ndx].count;
			}
			if (cstats[ndx].count > 7 && cstats[ndx].stddev < sd && cstats[ndx].stddev > 0 ) {
				sd = cstats[ndx].stddev;
				
				best_mf = cstats[ndx].count;
			}
		}
	}

	// When flat points outnumber noisy ones at least 4 to 1, sd is capped at 1. Example: 800 flat
	// and 200 noisy points cap it.
	if (sd > 1 & flat_count >= 4 * noisy_count) {
		sd = 1;
	}
	if (b_major_smearing && sd > 1) {
		sd = 1;
	}

	// Without a usable fit, or with a baseline of at most 1, the slope is set to zero and sd is
	// raised to at least 1.
	if ((!good_sample | baseline_apex <= 1)) {
		but = 0;
		if (sd < 1) {
			sd = 1.0;
		}
	}

	// ptr counts the sorted values above the first one, from the top, that lies under 3. Example:
	// with 1000 points, if distr[880] is the first under 3, then ptr is 120. The shifted minimum
	// is 0, so the scan stops by the lowest value at the latest.
	if (but == 0 & sd < 6 & maxAmp > 3.0) {
		k = maxCount;
		while (k >= 1) {
			if (distr[k] < 3.0) {
				ptr = maxCount - k;
				b_evalpts_set = true;

				if(!gotdebug) {
					break;
				}
				lines = "Too many Zeroes - just eval > 2 up " + DateAndTime.DateString + "  " + DateAndTime.TimeString + "  evalpts: " + Conversions.ToString(ptr);
				DebugWrite(1);
				DebugWrite(1, lines);
				break;
			}
			k += -1;
		}
	}
	if (!b_evalpts_set) {
		k = maxCount;
		while (k >= 1) {
			// Without the low-noise shortcut, the scan stops at the first value from the top that
			// falls below the regression line plus sd / 2, or below 3.
			if((distr[k] < tvy_intercept + (k * but) + sd / 2.0 | distr[k] < 3.0)) {
				ptr = maxCount - k;

				if(!gotdebug) {
					break;
				}
				lines = "Use Median regression line " + DateAndTime.DateString + "  " + DateAndTime.TimeString + "  evalpts: " + Conversions.ToString(ptr);
				DebugWrite(1);
				DebugWrite(1, lines);
				break;
			}

			k += -1;
		}
	}
	
	if(gotdebug) {
		DebugWrite(1, "after sort - top " + Conversions.ToString(ptr) + "   values");
		DebugWrite(1, " ");
	}

	// mostpeaks is one above the 40-peak limit and is passed to FitnessQqQ.
	mostpeaks = maxpeaks + 1;

	PASSNSpikes = new MsMsIntSpike[analysis_passes + 1, maxspikes + 1];
	@params = new QuantParms[analysis_passes + 1];
	PASS1Peaks = new MsMsIntPeak[maxpeaks + 1];

	while (true) {
	// @params keeps one record per pass, indexed 1..analysis_passes, of the settings used in that
	// pass.
	@params[analysis_pass].qp_sd = sd;
	@params[analysis_pass].qp_bl = baseline_apex;
	@params[analysis_pass].qp_slope = but;
	@params[analysis_pass].qp_evalpts = ptr;
	@params[analysis_pass].qp_filter_width = filter_width;

	minapexloc = 2 * filter_width;
	maxapexloc = maxCount - minapexloc;

	if (analysis_pass == 2)
		PASS2Peaks = new MsMsIntPeak[maxpeaks + 1];
	if (analysis_pass == 3)
		PASS3Peaks = new MsMsIntPeak[maxpeaks + 1];

	// Zeroed_Out is cleared for each pass. Spike edits from the previous pass are undone by
	// restoring Amp from SaveAmp.
	Zeroed_Out = new bool[maxCount + 1];
	if (spikecount > 0) {
		if (gotdebug) {
			DebugWrite(1, " analysis_pass: " + Conversions.ToString(analysis_pass) + "   replacing Amp() array because previous spikecount: " + Conversions.ToString(spikecount));
			DebugWrite(1, " ");
		}
		int loopTo6 = maxCount;
		for (i = 1; i <= loopTo6; i += 1) {
			Amp[i] = SaveAmp[i];
		}
	}

	peaklist = new MsMsIntPeak[maxpeaks + 1];
	spikelist = new MsMsIntSpike[maxspikes + 1];

	//  to copy the pointer/mag arrays from pass one

	ptrcpy = new int[maxCount + 1];
	srtcpy = new double[maxCount + 1];

	int loopTo7 = maxCount;
	for (i = 1; i <= loopTo7; i += 1) {
		ptrcpy[i] = pointer[i];
		srtcpy[i] = distr[i];
	}

	peakcount = 0;
	spikecount = 0;
	cvphase = 0;
	rvphase = 0;

	LoseEnds(ref minapex_element, ref maxapex_element, ref ptr);

	if (gotdebug) {
		lines = "here come the PASS " + Conversions.ToString(analysis_pass) + " peaks   filter_width: " + Conversions.ToString(filter_width) + "  Median bl: " + Strings.Format(baseline_apex, "0.000") + "  SEGMENT[S] std dev: " + Strings.Format(sd, "0.000");
		DebugWrite(1);
		DebugWrite(1, DateAndTime.DateString + "    " + DateAndTime.TimeString);
		DebugWrite(1, lines);
		DebugWrite(1);
	}

	//largest peaks first without depending on the state of Zeroed_Out

	int num_losses = 0;
	// The loop visits the ptr + 1 largest values, largest first. Example: with 1000 points and ptr
	// 120, i runs from 1000 down to 880.
	int loopTo8 = maxCount - ptr;
	for (i = maxCount; i >= loopTo8; i += -1) {

		// not baseline;beyond spike factor;above noise by sd
		
		if (srtcpy[i] > System.Math.Abs(baseline_apex - sd) & (MF(ref i) > (1.5 * sd) & srtcpy[i] - baseline_apex > 2.0)) {
			ir = ptrcpy[i];
			// Points near either end are skipped, which also keeps the ir ± 2 reads below inside
			// the array.
			if (ir < minapexloc | ir > maxapexloc) {
				continue;
			}

			// eliminate local noise
			
			if (Amp[ir] < point1test) {
				if(gotdebug) {
					lines = "UH-OH  GcMs  point: " + Conversions.ToString(ir) + " with maxht: " + Strings.Format(srtcpy[i], "0.00") + "  fails point1test amplitude";
					DebugWrite(1, lines);
				}
					srtcpy[i] = 0;
					ptrcpy[i] = 0;

				break;
			}

			// Both neighbours must also clear 1.5 sd through DMF, so an apex supported by a single
			// point is dropped.
			int nextpt = ir + 1;
			bool next_low = DMF(ref nextpt) < (1.5 * sd);
			int prevpt = ir - 1;
			if (next_low | DMF(ref prevpt) < (1.5 * sd)) {
				if (gotdebug) {
					lines = "UH-OH  GcMs  point: " + Conversions.ToString(ir) + " with maxht: " + Strings.Format(srtcpy[i], "0.000") + "  NOT Verified by sufficient 2 point amplitude";
					DebugWrite(1, lines);
				}

				srtcpy[i] = 0;
				ptrcpy[i] = 0;
			} else {
				// currentpoint counts zero or zeroed points in the five points around the apex,
				// and ob counts them among the central three. Example: zeros at ir-2 and ir-1 give
				// 2 and 1, and the point is kept.
				currentpoint = 0;
				ob = 0;
				int loopTo9 = ir + 2;
				for (k = ir - 2; k <= loopTo9; k += 1) {
					if (k > 0 & k <= maxCount) {
						if (Amp[k] == 0.0 || Zeroed_Out[k]) {
							currentpoint += 1;
						}
						// adjacent point
						if (k == ir || (k == ir + 1 | k == ir - 1)) {
							if (Amp[k] == 0.0 | Zeroed_Out[k]) {
								ob += 1;
							}
						}

					}
				}
				if (currentpoint > 2 || ob > 1) {
					if (gotdebug) {
						lines = "UH-OH  GcMs  point: " + Conversions.ToString(ir) + " with maxht: " + Strings.Format(srtcpy[i], "0.000") + "  Rejected by too many ZEROes ";
						DebugWrite(1, lines);
					}
					srtcpy[i] = 0;
					ptrcpy[i] = 0;
				} else {
					//  fit the four points around the apex
				
					X = new double[5];
					Y = new double[5];
					currentpoint = 0;
					int loopTo10 = ir + 2;
					for (k = ir - 2; k <= loopTo10; k += 1) {
						if (k != ir) {
							currentpoint += 1;
							X[currentpoint] = k;
							Y[currentpoint] = Amp[k];
						}
					}
					LSF(ref X, ref Y, ref currentpoint, ref tvy_intercept, ref but, ref rr, ref sdres);
					// This test evaluates the fitted line at the apex location and compares it
					// with the apex height.
					if (rr > 0.9 && (but * ir + tvy_intercept) < 1.1 * Amp[ir] && (but * ir + tvy_intercept) > 0.9 * Amp[ir]) {
						lines = "Near linear fit around apex loc: " + Conversions.ToString(ptrcpy[i]) + "    height: " + Conversions.ToString(srtcpy[i]) + "    REJECTED!";
						srtcpy[i] = 0;
						ptrcpy[i] = 0;
					} else {
						//check previously resolved
						if ((CheckOccupied(ref i, ref num_losses))) {
							continue;
						}

						if (num_losses <= maxpeaks & num_losses > 0) {
							peakcount = num_losses;


							// this is the most common outcome
							
							if ((Amp[ir] >= Amp[ir - 1] && Amp[ir] >= Amp[ir + 1]) && Amp[ir] >= point1test) {
								peaklist[num_losses].maxht = srtcpy[i];
								peaklist[num_losses].maxloc = ptrcpy[i];
								peaklist[num_losses].totalpts = 1;
								peakpts = 1;
								peaklist[num_losses].latestloc = ptrcpy[i] + 1;
								peaklist[num_losses].earliestloc = ptrcpy[i] - 1;
								srtcpy[i] = 0;
								ptrcpy[i] = 0;
								AdjacentPeaks();
								SinkQqQ(ref peakpts, ref Amp, ref RT, ref peaklist, ref cvphase, ref rvphase, ref minapex_element, ref maxapex_element, ref ptr, ref deltaT, ref analysis_pass);
							} else if ((Amp[ir - 1] > Amp[ir] && Amp[ir - 1] >= Amp[ir + 1] && !Zeroed_Out[ir - 1] && Amp[ir - 1] > Amp[ir - 2] && Amp[ir - 1] >= point1test)) {
								peaklist[num_losses].maxht = Amp[ir - 1];
								peaklist[num_losses].maxloc = ir - 1;
								peaklist[num_losses].totalpts = 1;
								peakpts = 1;
								peaklist[num_losses].latestloc = ir;
								peaklist[num_losses].earliestloc = ir - 2;
								srtcpy[i] = 0;
								ptrcpy[i] = 0;
								AdjacentPeaks();
								SinkQqQ(ref peakpts, ref Amp, ref RT, ref peaklist, ref cvphase, ref rvphase, ref minapex_element, ref maxapex_element, ref ptr, ref deltaT, ref analysis_pass);
							} else if ((Amp[ir + 1] > Amp[ir] && Amp[ir + 1] >= Amp[ir - 1] && !Zeroed_Out[ir + 1] && Amp[ir + 1] > Amp[ir + 2] && Amp[ir + 1] >= point1test)) {
								peaklist[num_losses].maxht = Amp[ir + 1];
								peaklist[num_losses].maxloc = ir + 1;
								peaklist[num_losses].totalpts = 1;
								peakpts = 1;
								peaklist[num_losses].latestloc = ir + 2;
								peaklist[num_losses].earliestloc = ir;
								srtcpy[i] = 0;
								ptrcpy[i] = 0;
								AdjacentPeaks();
								SinkQqQ(ref peakpts, ref Amp, ref RT, ref peaklist, ref cvphase, ref rvphase, ref minapex_element, ref maxapex_element, ref ptr, ref deltaT, ref analysis_pass);

							} else {
								// the problem with two point maxima 
								
								if (gotdebug) {
									lines = "UH-OH  GcMs  point: " + Conversions.ToString(ir) + " with maxht: " + Strings.Format(srtcpy[i], "0.000") + "  not max & failed offset OR < 0.1% ";
									DebugWrite(1, lines);
								}

								srtcpy[i] = 0;
								ptrcpy[i] = 0;
								// A failed apex gives back the slot it was about to use.
								if (peakcount > 0) {
									peakcount -= 1;
									num_losses = num_losses - 1;
								}
							}

						} else {
							lines = "UH-OH: more than " + Conversions.ToString(maxpeaks) + " peaks; Exiting find loop";
							DebugWrite(1, lines);
							break;
						}
					}

				}


			}
			// spikes

		} else if (srtcpy[i] > baseline_apex & MF(ref i) < 0) {

			if ((srtcpy[i] > 3.0 * baseline_apex & srtcpy[i] > baseline_apex + 3.0 * sd)) {
				spikecount = spikecount + 1;
				if (spikecount <= maxspikes) {
					spikelist[spikecount].maxht = srtcpy[i];
					spikelist[spikecount].maxloc = ptrcpy[i];
				}
				lines = "spike: " + Conversions.ToString(spikecount) + "    loc: " + Conversions.ToString(ptrcpy[i]) + "    height: " + Conversions.ToString(srtcpy[i]) + "    REJECTED!";
				ir = ptrcpy[i];
				if ((ir > 1 & ir < maxCount)) {
					//   split the difference between  neighbors
					Amp[ir] = (Amp[ir - 1] + Amp[ir + 1]) / 2.0;
					if (spikecount <= maxspikes) {
						spikelist[spikecount].corrht = Amp[ir];
					}

				}
				srtcpy[i] = 0;
				ptrcpy[i] = 0;
			} else {
				srtcpy[i] = 0;
				ptrcpy[i] = 0;
			}
		}
	}


	// These counts reflect the height-ordered scan, before FitnessQqQ runs.
	@params[analysis_pass].qp_peakcount = peakcount;
	@params[analysis_pass].qp_spikecount = spikecount;

	if (gotdebug) {
		lines = "PASS " + Conversions.ToString(analysis_pass) + " HEIGHT order   resolved: " + Conversions.ToString(peakcount) + "   spikes: " + Conversions.ToString(spikecount);
		DebugWrite(1);
		DebugWrite(1, lines);
		DebugWrite(1);
		int loopTo11 = peakcount;
		for (k = 1; k <= loopTo11; k += 1) {
			lines = "#: " + Conversions.ToString(k) + "  maxht: " + Strings.Format(peaklist[k].maxht, "0.000") + "  maxloc: " + Strings.Format(peaklist[k].maxloc, "0") + "  pts: " + Strings.Format(peaklist[k].totalpts, "0") + "  start: " + Strings.Format(peaklist[k].earliestloc, "0") + "  end: " + Strings.Format(peaklist[k].latestloc, "0") + "  merge: " + Strings.Format(peaklist[k].merged, "0");
			DebugWrite(1, lines);
		}
	}


	if (gotdebug) {

		lines = " examine PASS " + Conversions.ToString(analysis_pass) + " widths and symmetry in RT order - W1/2 not available ";
		DebugWrite(1);
		DebugWrite(1, lines);
		DebugWrite(1);
		int loopTo12 = peakcount;
		for (j = 1; j <= loopTo12; j += 1) {
			k = RTptr[j];
			frontrie = peaklist[k].maxloc - peaklist[k].earliestloc;
			backrie = peaklist[k].latestloc - peaklist[k].maxloc;

			lines = "#: " + Conversions.ToString(k) + "  RT: " + Strings.Format(peaklist[k].retentiontime, "0.000") + "  maxht: " + Strings.Format(peaklist[k].maxht, "0.000") + "  maxloc: " + Strings.Format(peaklist[k].maxloc, "0") + "  pts: " + Strings.Format(peaklist[k].totalpts, "0") + "  frt: " + Strings.Format(frontrie, "0") + "  rear: " + Strings.Format(backrie, "0") + "  Wfr: " + Strings.Format(peaklist[k].beforeh2, "0") + "  Wbk: " + Strings.Format(peaklist[k].afterh2, "0") + "  merge: " + Strings.Format(peaklist[k].merged, "0");
			DebugWrite(1, lines);
		}
		lines = " examine SPIKES before peak area summation";
		DebugWrite(1);
		DebugWrite(1, lines);
		DebugWrite(1);
		// Q3summary.spikes and spike_excess_height are assigned here only when debugging is on.
		// The excess is the sum of height minus corrected height, so 200 corrected to 12 adds 188.
		Q3summary.spike_excess_height = 0.0;
		Q3summary.spikes = spikecount;
		if (spikecount > 0) {
			int loopTo13 = spikecount;
			for (j = 1; j <= loopTo13; j += 1) {
				if (j <= maxspikes) {
					Q3summary.spike_excess_height = Q3summary.spike_excess_height + spikelist[j].maxht - spikelist[j].corrht;
					lines = "SPIKE#: " + Conversions.ToString(j) + "  maxht: " + Strings.Format(spikelist[j].maxht, "0.000") + "  maxloc: " + Strings.Format(spikelist[j].maxloc, "0") + "  corrected ht: " + Strings.Format(spikelist[j].corrht, "0.000");
					DebugWrite(1, lines);
				} else {
					lines = "SPIKE#: " + Conversions.ToString(j) + " exceeded storage allocation and is not listed";
					DebugWrite(1, lines);
				}
			}

			lines = "Total spike excess height: " + Strings.Format(Q3summary.spike_excess_height, "0.0");
			DebugWrite(1, lines);
		}
	}
	if (peakcount > 0) {
		b_baseline_chased = false;
		// FitnessQqQ may add spikes, fill the peak areas and set b_baseline_chased.
		FitnessQqQ(ref Amp, ref peaklist, ref spikelist, ref spikecount, ref mostpeaks, ref fit_baseline, ref analysis_pass, ref lboundptr, ref baselines, ref deltaT, ref best_mf, ref exceptioned, ref b_baseline_chased, ref rt_vent_loc);
		if (b_baseline_chased) {
			// On the first pass a missing baseline ends the call, and no peaks are copied out. On
			// later passes the pass is kept, but its peak count and kept area are zeroed.
			if (analysis_pass == 1) {
				lines = "Did not find sufficient baseline for quantitation";
				Q3summary.messages = new string[2];
				Q3summary.messages[0] = "gcmsint terminating during analysis";
				Q3summary.messages[1] = lines;
				error_return = SordidError.InsufficientBaseline;
				return;
			} else if (analysis_pass > 1) {
				bl_rechase = true;
				@params[analysis_pass].qp_peakcount = 0;
				@params[analysis_pass].qp_kept_area = 0.0;
			}
		} else {

		// This rebuilds the spike summary when FitnessQqQ raised spikecount above the recorded
		// number.
		if (spikecount > Q3summary.spikes) {
			Q3summary.spikes = spikecount;
			lines = " examine SPIKES After peak area summation";
			DebugWrite(1);
			DebugWrite(1, lines);
			DebugWrite(1);
			Q3summary.spike_excess_height = 0.0;
			int loopTo14 = spikecount;
			for (j = 1; j <= loopTo14; j += 1) {
				if (j <= maxspikes) {
					Q3summary.spike_excess_height = Q3summary.spike_excess_height + spikelist[j].maxht - spikelist[j].corrht;
					lines = "SPIKE#: " + Conversions.ToString(j) + "  maxht: " + Strings.Format(spikelist[j].maxht, "0.000") + "  maxloc: " + Strings.Format(spikelist[j].maxloc, "0") + "  corrected ht: " + Strings.Format(spikelist[j].corrht, "0.000");
					DebugWrite(1, lines);
				} else {
					lines = "SPIKE#: " + Conversions.ToString(j) + " exceeded storage allocation and is not listed";
					DebugWrite(1, lines);
				}
			}

			lines = "Total spike excess height: " + Strings.Format(Q3summary.spike_excess_height, "0.0"); 
			DebugWrite(1, lines);
		}


		// Sorting peaks by posarea only orders the debug listing that follows. A single peak needs
		// no sort.
		FindMaximum_sorting_scratch_data = new int[peakcount + 1];
		RTptr_scratch = new double[peakcount + 1];
		if ((peakcount == 1)) {
			FindMaximum_sorting_scratch_data[1] = 1;
		} else {
			int loopTo15 = peakcount;
			for (i = 1; i <= loopTo15; i += 1) {
				FindMaximum_sorting_scratch_data[i] = i;
				RTptr_scratch[i] = peaklist[i].posarea;
			}
			Area_Sort(ref peakcount, ref RTptr_scratch, ref FindMaximum_sorting_scratch_data);

			if (gotdebug) {
				lines = " examine PASS " + Conversions.ToString(analysis_pass) + " in AREA order ";
				DebugWrite(1);
				DebugWrite(1, lines);
				DebugWrite(1);
				int loopTo16 = peakcount;
				for (i = 1; i <= loopTo16; i += 1) {
					k = FindMaximum_sorting_scratch_data[i];
					frontrie = peaklist[k].maxloc - peaklist[k].earliestloc;
					backrie = peaklist[k].latestloc - peaklist[k].maxloc;
					double availableratio = 0;
					// The front-to-back area ratio is left at 0 when the back area is 0, to avoid
					// dividing by zero.
					if (peaklist[k].backarea != 0) {
						availableratio = System.Math.Abs(peaklist[k].frontarea / peaklist[k].backarea);
					}
					double theseareas = 0;
					
					theseareas = peaklist[k].posarea;


					lines = "#: " + Conversions.ToString(k) + "  AR: " + Strings.Format(theseareas, "0.000") + "  RT: " + Strings.Format(peaklist[k].retentiontime, "0.000") + "  loc: " + Strings.Format(peaklist[k].maxloc, "0") + "  pts: " + Strings.Format(peaklist[k].totalpts, "0") + "  sym: " + Strings.Format(availableratio, "0.000") + "  fr: " + Strings.Format(frontrie, "0") + "  rear: " + Strings.Format(backrie, "0") + "  W1/2: " + Strings.Format(peaklist[k].interpolated_width_at_half_height, "0.00") + "  Wfr: " + Strings.Format(peaklist[k].beforeh2, "0") + "  Wbk: " + Strings.Format(peaklist[k].afterh2, "0");

					if ((peaklist[k].merged > 0)) {
						lines = lines + " merged ";
					}
					if (peaklist[k].spiky) {
						lines = lines + " spiky ";
					}
					if (peaklist[k].soiled) {
						lines = lines + " soiled ";
					}
					DebugWrite(1, lines);
				}
			}
		}
		}
	}

	// EvaluateGcMs decides, through b_more_passes, whether another pass should run.
	EvaluateGcMs(ref baseline_apex, ref spikecount, ref fit_baseline, ref analysis_pass, ref baselines, ref b_more_passes, ref lboundptr, ref deltaT, ref Q3summary, ref bl_rechase);

	// The loop stops when EvaluateGcMs asks for no more passes or the pass limit is reached.
	if (!b_more_passes || analysis_pass >= analysis_passes) {
		break;
	}
	analysis_pass += 1;
	}

	if (gotdebug & !bl_rechase) {
		lines = " all done at PASS " + Conversions.ToString(analysis_pass) + "  time: " + Strings.Format(DateAndTime.Now, "Long Time");
		DebugWrite(1, lines);
		if ((Strings.Len(BatchLogFile) > 5)) {
			DebugAppend(BatchLogFile, lines);
		}
	}

	FileSystem.FileClose();

	// The 1-based peaklist is copied into a 0-based array of exactly peakcount entries.
	if ((peakcount > 0)) {
		Q3peaklist = new MsMsIntPeak[peakcount - 1 + 1];

		int loopTo17 = peakcount;
		for (i = 1; i <= loopTo17; i += 1) {
			Q3peaklist[i - 1] = peaklist[i];
		}
	}

	if ((spikecount > 0)) {
		// Only maxspikes entries were stored, so the copy is limited to that many.
		if (spikecount > maxspikes) {
			spikecount = maxspikes;
		}

		Q3Spikelist = new MsMsIntSpike[spikecount - 1 + 1];

		int loopTo18 = spikecount;
		for (i = 1; i <= loopTo18; i += 1) {
			Q3Spikelist[i - 1] = spikelist[i];
		}

	}
}
	}
}
