/*
 * Finds and measures peaks and spikes in one chromatogram passed as a 1-based array of retention
 * time and amplitude rows. It copies the samples into the shared Amp, RT and SaveAmp fields and
 * halts on too few points or too small a range. If the data look thresholded, it keeps only the
 * positive samples. It then picks either a histogram baseline fitted by Fit_Chrom or Fit_Hist, or
 * a straight-line regression over the sorted amplitudes, and from that choice derives bl, sd,
 * pct_slope and how many of the tallest sorted points to examine. Up to n_total_passes passes walk
 * those points from the tallest down, replace spikes, seed peaks that SinkQqQ or SinkBaseQqQ grow,
 * score them with FitnessQqQ and let EvaluateGcMs ask for another pass, before the final lists are
 * copied out 0-based.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.Diagnostics;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public partial class MsMsIntQqQuantitation
	{
	
	/// <summary>
	/// Q3Data row 0 column 0 carries the point count, and rows 1..count carry retention time in
	/// column 0 and amplitude in column 1. On a halt, error_return is set, Q3summary.messages
	/// explains why and the output lists are left as passed. Q3peaklist and Q3Spikelist are
	/// replaced only when the final pass found peaks or spikes. tmSolventVentStart is only logged,
	/// while tmSolventVentEnd marks the first sample whose time reaches it.
	/// </summary>
	public void GCMsBase(ref double[,] Q3Data, 
						 ref MsMsIntPeak[] Q3peaklist, 
						 ref MsMsIntSummary Q3summary,
						 ref string Q3FileName,
						 ref MsMsIntSpike[] Q3Spikelist,
						 ref double tmSolventVentStart,
						 ref double tmSolventVentEnd,
						 ref bool bSim,   // single quad
						 ref bool bScan,  // single quad
						 ref SordidError error_return)
	{
		int n;
		int i;
		int j;
		int seg_begin;
		int limj;
		string em;
		string em2;
		int Zeros = 0;
		int nonzero = 0;
		int nz_maxptr = 0;
		int nz_minptr = 0;
		int nz_ventptr = 0;
		// Upper bound on analysis passes. The filter-width override drops it to 1, and the pass
		// loop also stops early when EvaluateGcMs does not ask for another pass.
		int n_total_passes = 3;
		// True selects the median-regression baseline. It is set when the data are short or mostly
		// high, or when a histogram baseline fit fails.
		bool condition_2 = false;
		bool condition_m = false;
		bool got_ratio = false;
		bool got_vent = false;
		bool got_longfit = false;
		bool last_pass_failed = false;
		bool wantanother = false;
		bool nochas = false;
		bool entire = false;
		bool entire_prev = false;
		bool entire_wide = false;
		// Baseline level returned by Fit_Chrom or Fit_Hist; a value above zero is what marks the
		// fitted baseline as available.
		double fit_bl = 0;
		double sd_from_baseline = 0;
		double hist_ratio = 0;
		double intercept = 0;
		double slope = 0;
		double rsqrd = 0;
		double fitstd = 0;
		double firstval;
		double intercept_arb = 0;
		double pct_slope = 0;
		double spikescore = 0;
		// Point count of the median window whose fit set bl. A near-constant window must be longer
		// than this to replace bl, and the value is also handed to FitnessQqQ and EvaluateGcMs.
		int bl_seg_length = 0;
		int ncx = 0;
		int nc = 0;
		int sd_count = 0;
		int ch;
		// Peak slot chosen through CheckOccupied; it is stepped back when a seeded candidate is
		// rejected.
		int pc = 0;
		int mlimj;

	    // Cleared first because the thresholded-data check below sets an error code but lets
	    // processing continue, so a caller can see ThresholdedData together with results.
	    error_return = SordidError.None;
		// TraceError is true when the switch's configured level is Error or more verbose, which
		// turns on the debug log and the raw-data dump below.
		TraceSwitch traceSw = new TraceSwitch("ParameterFreeIntegrator", "set debugging logfile on/off");
		System.Diagnostics.Trace.Refresh();
		if (traceSw.TraceError == true)
		{
			gotdebug = true;
		}
		else
		{
			gotdebug = false;
		}
		
		if (gotdebug) Data_Reader(ref Q3Data);
		
		// b_single_quad is only raised here, never cleared.
		if (bScan || bSim) b_single_quad = true;
		
		// Rounded, so a count stored as 511.9999 becomes 512; row 0 holds no sample.
		maxCount = (int) Math.Round(Q3Data[0, 0]);
    	
    	// Positive samples are packed into these arrays from index 1 upward, so that if the data
    	// prove thresholded they can replace Amp and RT without the zero runs.
    	double[] spikear  = new double[maxCount + 1];
    	double[] spikertr = new double[maxCount + 1];
		
		// Below 64 samples the method stops before the per-point arrays are allocated.
		if (maxCount < 64)
		{
			em = "Halting Quantitation because only " + maxCount.ToString() + "  data points found. Require at least 64 data points.";
			Q3summary.messages = new string[2];
			Q3summary.messages[0] = "gcmsbase terminating at startup";
			Q3summary.messages[1] = em;
			error_return = SordidError.NotEnoughPoints;
			return;
		}
		
		// Resets fields that other members read. The slope extremes start at opposite sentinels so
		// that the first real baseline-segment slope replaces both.
		bl = 0.0;
		lr_count = -1;
		bl_slope_min = 5E+50;
		bl_slope_max = -5E+50;
		double vent_time = 0;
		rt_vent_loc = 0;
		
		// Index 0 of every per-point array stays unused, so sample n sits at index n, matching
		// Q3Data rows.
		Amp = new double[maxCount + 1];
		SaveAmp = new double[maxCount + 1];
		RT = new double[maxCount + 1];
		double[] fitpts = new double[5];
		Zeroed_Out = new bool[maxCount + 1];
		GC_Baseline = new bool[maxCount + 1];
		
		if (gotdebug)
		{
			// The time-of-day suffix gives each run its own verbose log. If neither temp directory
			// exists, debugging is switched off again.
			string OutFileHook = System.DateTime.Now.ToString("_hh_mm_ss.fff_tt");

			if ( My.MyProject.Computer.FileSystem.DirectoryExists("c:\\temp") )
			{
				gotdebug = true;
				OutFileVerbose = "c:\\temp\\gcmsbasedebug" + OutFileHook + ".txt";
			 	BatchLogFile = "c:\\temp\\massive.txt";
			}
			else if ( My.MyProject.Computer.FileSystem.DirectoryExists("d:\\temp") )
			{
				gotdebug = true;
				OutFileVerbose = "d:\\temp\\gcmsbasedebug" + OutFileHook + ".txt";
			 	BatchLogFile = "d:\\temp\\massive.txt";
			}
			else
			{
				gotdebug = false;
			}
		}
		
		// Sentinels so the first sample sets maxamp and minamp; minamp_pos tracks the smallest
		// strictly positive amplitude for the thresholded case.
		double maxamp = -1E-50;
		minamp = 1E+50;
		double minamp_pos = 1E+50;
		int maxptr = -1;
		int minptr = -1;
		
		// One pass records amplitude and time and counts non-positive samples. It also keeps both
		// full and packed indexes of the maximum, the minimum and the vent point, so either
		// indexing can be used afterwards.
		for (n = 1; n <= maxCount; n = n + 1)
		{
			Amp[n] = Q3Data[n, 1];
			RT[n] = Q3Data[n, 0];
			
			if (Amp[n] <= 0)
			{
				Zeros = Zeros + 1;
			}
			else
			{
				nonzero = nonzero + 1;
				spikear[nonzero] = Amp[n];
				spikertr[nonzero] = RT[n];
			}
			if (Amp[n] > maxamp)
			{
				maxamp = Amp[n];
				maxptr = n;
				// When this sample is positive, nonzero equals its packed index, so nz_maxptr
				// names the same sample in the packed arrays.
				nz_maxptr = nonzero;
			}
			if (Amp[n] < minamp)
			{
				minamp = Amp[n];
				minptr = n;
			}
			if (Amp[n] > 0 && Amp[n] < minamp_pos)
			{
				nz_minptr = nonzero;
				minamp_pos = Amp[n];
			}
			// Only the first sample at or past tmSolventVentEnd is taken. vent_time == 0 acts as
			// the not-yet-found flag, and a non-positive end disables the search.
			if (tmSolventVentEnd > 0 && vent_time == 0 && RT[n] >= tmSolventVentEnd)
			{
				vent_time = RT[n];
				rt_vent_loc = n;
				nz_ventptr = nonzero;
			}
			
		}   // --------- that was the first pass  for n = 1  to  maxCount   ----------
		
		// A return of -1 is treated as thresholded data. Otherwise the value stays as the number
		// of top sorted points to examine if no later rule sets eval_points.
		int eval_points = thresholding_sniffer(ref Amp, ref maxCount, ref Zeros, ref minamp);
		
		// Processing continues in degraded mode; the two messages written here are kept and
		// extended if the packed data then prove too short.
		if (eval_points == -1)
		{
			em = "Thresholded data is incompatible with the parameter-free integrator. Thresholding cripples its ability to estimate noise and track baseline.Please use only full-range data for reliable quantitation with the parameter-free integrator.";
			Q3summary.messages = new string[2];
			Q3summary.messages[0] = "gcmsbase degraded at startup";
			Q3summary.messages[1] = em;
			b_thresh_data = true;
			error_return = SordidError.ThresholdedData;
		}
		
		double delta_rt;
		avg_delta = 0;
		
		for (n = 2; n <= maxCount; n = n + 1)
		{
			delta_rt = RT[n] - RT[n-1];
			avg_delta = avg_delta + delta_rt;
		}
		
		// After the loop n equals maxCount + 1, so the divisor n - 2 is the number of intervals.
		// For times 0, 0.1, 0.2 and 0.3 the sum is 0.3 and the divisor 3, giving 0.1.
		avg_delta = avg_delta / (n - 2);
		
		// Used only to print retention times divided by 60 in the debug listings.
		pts_per_min = 60.0;
		
		// Read before any packing, so this is the last original retention time even when maxCount
		// shrinks later.
		double time_max = RT[maxCount];
		
		if (eval_points < 0)
		{
			// CopyArray keeps the first nonzero + 1 entries, trimming the packed arrays to exactly
			// the positive samples plus slot 0.
			spikertr = (double[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray((Array) spikertr, new double[nonzero + 1]);
			spikear = (double[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray((Array) spikear, new double[nonzero + 1]);
		}
		// For thresholded data the positive samples replace the full arrays and maxCount becomes
		// their count. The minimum becomes the smallest positive amplitude, and the saved packed
		// indexes take over for the vent, the minimum and the maximum.
		if (eval_points < 0)
		{
			b_thresh_amputate = true;
			minamp = minamp_pos;
			
			maxCount = nonzero;
			
			// Packed data need at least 192 points, the same size the histogram baseline search
			// needs. messages grows to four entries and keeps the two written above.
			if (maxCount < 192)
			{
				em = "Halting Quantitation on thresholded data because only " + maxCount.ToString() + "  non-zero data points found. Require at least 192 non-zero data points for baseline determination.";
				Q3summary.messages = (string[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray((Array) Q3summary.messages, new string[4]);
				Q3summary.messages[2] = "gcmsbase terminating at startup";
				Q3summary.messages[3] = em;
				error_return = SordidError.NotEnoughPoints;
				return;
			}
			
			Amp = new double[maxCount + 1];
			SaveAmp = new double[maxCount + 1];
			RT = new double[maxCount + 1];
			fitpts = new double[5];
			Zeroed_Out = new bool[maxCount + 1];
			GC_Baseline = new bool[maxCount + 1];
			
			// Both copies include slot 0, which is zero in the packed arrays.
			System.Array.Copy(spikear, Amp, maxCount + 1);
			System.Array.Copy(spikertr, RT, maxCount + 1);
			
			rt_vent_loc = nz_ventptr;
			minptr = nz_minptr;
			maxptr = nz_maxptr;
		}
		
		double save_maxamp = maxamp;
		minamp_offset = 0.0;
		
		// maxamp now holds the amplitude range while save_maxamp keeps the raw peak. The cut sits
		// 30 % up that range: a minimum of 100 and a maximum of 1100 give a range of 1000 and
		// base_ht_limit = 300 + 100 = 400.
		maxamp = save_maxamp - minamp;
		double base_ht_limit;
		
		base_ht_limit = (int) Math.Round(0.3 * maxamp) + minamp;
		
		if (time_max > tmSolventVentEnd && rt_vent_loc > 0 && vent_time > 0)   // a solvent vent boundary was specified, this can cause median baseline to fail
		{
			// All three tests above must hold: the run extends past the vent end, a sample at or
			// after it was found, and that sample's time is nonzero.
			got_vent = true;
		}

		// The sorted copy includes slot 0 (value zero), and s[maxCount/2] serves as the median. If
		// that median reaches the 30 % cut, most of the trace is high and the median baseline is
		// chosen.
		int median_offset = 0;
		if (maxCount >= 192)
		{
			median_offset = maxCount / 2;
			double[] s = new double[maxCount + 1];
			System.Array.Copy(Amp, s, maxCount+1);
			
			System.Array.Sort(s);
			if (s[median_offset] >= base_ht_limit)
				condition_2 = true;
		}
		
		// Histogram-baseline path: allocates the per-point baseline flags, fitted values and
		// region ids used by the baseline merging below.
		if (maxCount >= 192 && condition_2 == false)
		{
			GC_Baseline = new bool[maxCount + 1];
			GC_BL_avail = new bool[maxCount + 1];
			computed_BL = new double[maxCount + 1];
			bl_region_id = new int[maxCount + 1];

		    // mCx01 is one percent of the point count, clamped to 8..64: 3000 points give 30, 500
		    // give 8 and 10000 give 64. Twice this value is later the minimum segment length for
		    // replacing sd_from_baseline.
		    mCx01 = maxCount / 100;

		    if (mCx01 > 64)
		    {
			    mCx01 = 64;
		    }
		    else if (mCx01 < 8)
		    {
			    mCx01 = 8;
		    }
		    // SaveAmp keeps these amplitudes so that spike repairs made during a pass can be
		    // undone at the start of the next pass.
		    System.Array.Copy(Amp, SaveAmp, maxCount + 1);
		}
		else
		{
			// Median path: every amplitude is shifted so the minimum becomes zero, the cut is
			// recomputed without the offset, and the shift is remembered in minamp_offset. With a
			// minimum of 100, a sample of 350 becomes 250 and the cut becomes 300.
			for (n = 1; n <= maxCount; n = n + 1)
			{
				Amp[n] = Amp[n] - minamp;
				SaveAmp[n] = Amp[n];
			}
			base_ht_limit = (int) Math.Round(0.3 * maxamp);
			minamp_offset = minamp;
			minamp = 0.0;
			mCx01 = 0;
			condition_2 = true;
		}

		// The test is on the range, so a flat trace at any level halts here. The range was
		// computed before the shift, so both paths test the same value.
		if (maxamp < 3)
		{
			em = "Halting Quantitation - No significant signal amplitude found    maxAmp = " + Strings.Format(maxamp, "0.000");
			Q3summary.messages = new string[2];
			Q3summary.messages[0] = "gcmsbase terminating at startup";
			Q3summary.messages[1] = em;
			error_return = SordidError.NoSignificantSignal;
			return;
		}
		
		pointer = new int[maxCount + 1];
		double[] srtamp = new double[maxCount + 1];
		
		// FileClose with no file numbers closes every file opened through the Visual Basic file
		// functions, so file number 1 can be opened for this run's log.
		Microsoft.VisualBasic.FileSystem.FileClose(new int[0]);
		string timestamp = Strings.Format(System.DateTime.Now, " hh_mm_ss.fff tt ");
	
		// For packed data the reported total adds the zeros back, because maxCount now counts only
		// positive samples.
		if (b_thresh_amputate == true)
			em = "01.05.09 GCMsBase " + DateAndTime.DateString + ",  " + timestamp + "   maxCount: " + (maxCount + Zeros).ToString() + "   Zeros: " 
				+ Zeros.ToString() + "   Non-zero: " + maxCount.ToString();
		else
			em = "11.05.08 GCMsBase " + DateAndTime.DateString + ",  " + timestamp + "   maxCount: " + maxCount.ToString() + "   Zeros: " + Zeros.ToString();
		
		em = em + "\r\nparams! ventstart: " + Strings.Format(tmSolventVentStart, "0.000") 
				+ "  ventend: " + Strings.Format(tmSolventVentEnd, "0.000") 
				+ "  bSim: " + bSim.ToString()
				+ "  bScan: " + bScan.ToString() 
				+ "  base_ht_lim: " + Strings.Format(base_ht_limit, "0");
		
		em2 = timestamp;
		// A null name gets an explicit note. Strings.Len treats null as length 0, so an empty name
		// leaves the timestamp in em2.
		if (Q3FileName == null)
			em2 = " InputFile is null";
		if (Strings.Len(Q3FileName) > 0)
			em2 = " InputFile: " + Q3FileName;
		em2 = em2 + "\r\n  Orig max: " + ((int) Math.Round(save_maxamp)).ToString() + "  at: " + maxptr.ToString() + "  corr max: "
			+ ((int) Math.Round(maxamp)).ToString() + "  minamp: " + ((int) Math.Round(minamp)).ToString() + "  at: " + minptr.ToString()
			+ "  avg_delta: " + Strings.Format(avg_delta, "0.00000") ;
		
		if (condition_2)
		{
				em2 = em2 + "\r\n   MEDIAN fit selected";
		}
		else
		{
			em2 = em2 + "\r\n   GC-MS Baseline fit";
			if (b_thresh_amputate)
				em2 = em2 + " with ANTI-thresh amputation";
		}
		
		// The verbose log is opened as file number 1, the number every DebugWrite call in this
		// method passes. The length test skips the open when no path was set.
		if (gotdebug && Strings.Len(OutFileVerbose) > 5)
		{
			Microsoft.VisualBasic.FileSystem.FileOpen(1, OutFileVerbose, Microsoft.VisualBasic.OpenMode.Output, Microsoft.VisualBasic.OpenAccess.Default, Microsoft.VisualBasic.OpenShare.Shared, -1);
			DebugWrite(1);
			DebugWrite(1, em);
			DebugWrite(1, em2);
			if (Strings.Len(BatchLogFile) > 5)
			{
				DebugAppend(BatchLogFile, em);
				DebugAppend(BatchLogFile, em2);
			}
		}
		
		if (gotdebug)
		{
			DebugWrite(1);
			em = "Here comes ORIGINAL data    revised minamp_offset: " + ((int) Math.Round(minamp_offset)).ToString() 
						+ "  slvt_vent_time: " + Strings.Format(vent_time, "0.000") + "  base_ht_lim: " 
						+ Strings.Format(base_ht_limit, "0");
			DebugWrite(1, em);
			DebugWrite(1);
			// Dumps the caller's rows straight from Q3Data, so packed or shifted values do not
			// appear here.
			for (n = 1; n <= (int) Math.Round(Q3Data[0, 0]); n = n + 1)
			{
				em = Strings.Format((object) Q3Data[n, 0], "0.0000") + "," + ((int) Math.Round(Q3Data[n, 1])).ToString();
				DebugWrite(1, em);
			}
		}
		
		DebugWrite(1);
		
		// The default filter width is 2. The override can only raise it, and it also limits the
		// run to a single pass.
		filter_width = 2;
		if (b_Claire_change_fw)
		{
			filter_width = ClaireParams.filter_width;
			if (filter_width < 2) filter_width = 2;
			n_total_passes = 1;
		}
		int analysis_pass = 1;

		baseline_count = 0;
		// The whole trace is sorted; sortlim is a variable because Area_Sort takes the length by
		// reference.
		int sortlim = maxCount;
		
		maxpeaks = 50;  // offset array by 1, maximum number of significant GC peaks
		// Twice the peak limit; spikes beyond this count are still counted but not stored.
		maxspikes = 2 * maxpeaks;
		
		// looplim and sftlooplim start as the full index range and are handed by reference to
		// LoseEnds and the sink routines on each pass.
		int looplim = maxCount;
		int sftlooplim = 1;
		// Provisional baseline. The histogram branch below replaces it with the minimum amplitude,
		// and later steps replace it with a fitted or regressed level.
		bl = 1.0;
		
		System.Array.Copy(Amp, srtamp, maxCount + 1);

		for (n = 1; n <= sortlim; n = n + 1)
		     pointer[n] = n;   // pointer yields the index of the nth element in the sorted list
		     
		// Area_Sort reorders srtamp and pointer together. The code below treats srtamp as
		// ascending: band 1 is the lowest, and the peak search walks down from srtamp[maxCount],
		// the tallest sample, which sits at Amp index pointer[maxCount].
		Area_Sort(ref sortlim, ref srtamp, ref pointer);
		
		// These are working copies. The peak search zeroes entries in srtcpy and ptrcpy as it
		// consumes them, so each pass rebuilds them from srtamp and pointer.
		srtcpy = new double[maxCount + 1];
		System.Array.Copy(srtamp, srtcpy, maxCount + 1);
		
		ptrcpy = new int[maxCount + 1];
		System.Array.Copy(pointer, ptrcpy, maxCount + 1);
		
		// mregion holds the eight median windows at indexes 1..8; ft starts with one usable slot
		// and is reallocated where more are needed.
		MsMsIntQqQuantitation.Statistics[] mregion = new MsMsIntQqQuantitation.Statistics[9];
		MsMsIntQqQuantitation.Statistics[] ft = new MsMsIntQqQuantitation.Statistics[2];
		
		int hist_count;
		int seg_size;
		// The median path uses eight bands of sorted amplitudes and the histogram baseline uses
		// sixteen. In the eight-band case cregion gets eleven slots because the sd fallback later
		// scans cregion 1..10.
		if (maxCount < 192 || srtamp[median_offset] >= base_ht_limit || condition_2)
		{
			hist_count = 8;
			region = new MsMsIntQqQuantitation.Statistics[hist_count + 1];
			cregion = new MsMsIntQqQuantitation.Statistics[hist_count + 2 + 1];
			seg_size = maxCount / hist_count;
			condition_2 = true;
		}
		else
		{
			hist_count = 16;
			region = new MsMsIntQqQuantitation.Statistics[hist_count + 1];
			cregion = new MsMsIntQqQuantitation.Statistics[hist_count + 1];
			ft = new MsMsIntQqQuantitation.Statistics[hist_count + 1];
			bl_region = new MsMsIntQqQuantitation.Statistics[2];
			if (! got_vent)
			{
				// The band size is rounded, so the last band takes the remainder. For 1000 points,
				// Math.Round(62.5) rounds to even and gives 62; bands 1..15 end at 930 and band 16
				// covers 931..1000, 70 points. With a vent, only the points after rt_vent_loc are
				// divided.
				seg_size = (int) Math.Round((double) maxCount / (double) hist_count);
				bl = minamp;
			}
			else
			{
				seg_size = (int) Math.Round((double) (maxCount - rt_vent_loc) / (double) hist_count);
				bl = minamp;
			}
		}
		
		int save_seg_size = seg_size;
		// When non-positive samples outnumber one band, bl goes back to 1 instead of the minimum
		// amplitude.
		if (Zeros > seg_size)
		{
			bl = 1.0;
		}
		
		// With a vent, the bands start just after rt_vent_loc, so the first rt_vent_loc sorted
		// entries are left out.
		int hist_offset = 1;
		if (got_vent)
		{
			hist_offset = rt_vent_loc + 1;
			if (gotdebug)
			{
				em = "hist_offset:" + hist_offset.ToString() + "   due to NONZERO tmSolventVentEnd: " + Strings.Format(tmSolventVentEnd, "0.000");
				DebugWrite(1, em);
			}
		}

		// Bands are taken over the sorted amplitudes. The last band runs to maxCount and
		// temporarily changes seg_size, which is restored after the loop.
		for (i = 1; i <= hist_count; i = i + 1)
		{
			region[i].maximum = -1E+07;
			region[i].minimum = 1E+09;
			seg_begin = (i - 1) * seg_size + hist_offset;
			
			if (i == hist_count)
			{
				limj = maxCount;
				seg_size = limj - seg_begin + 1;
			}
			else
			{
				limj = seg_size * i + hist_offset - 1;
			}
			
			region[i].segBegin = seg_begin;
			region[i].segEnd = limj;

			StatMe(ref srtamp, ref region, ref seg_begin, ref limj, ref i, ref seg_size);
			
			if (gotdebug)
			{
			    em = "Hist" + i.ToString() + " " + seg_begin.ToString() 
					+ ":" + limj.ToString() 
					+ "  min: " + ((int) Math.Round(region[i].minimum)).ToString()
					+ "  max: " + ((int) Math.Round(region[i].maximum)).ToString()
					+ "  dif: " + ((int) Math.Round(region[i].maximum - region[i].minimum)).ToString()
					+ "  mean: " + Strings.Format(region[i].mean, "0.00")
					+ "  sd: " + Strings.Format(region[i].stddev, "0.000")
					+ "  %sd: " + Strings.Format(region[i].pctsd, "0.00")
					+ "  skew: " + Strings.Format(region[i].skew, "0.000")
					+ "  curt: " + Strings.Format(region[i].curt, "0.000");
				DebugWrite(1, em);
				if (Strings.Len(BatchLogFile) > 5)
					DebugAppend(BatchLogFile, em);
			}

		}
		
		seg_size = save_seg_size;

		if (gotdebug) DebugWrite(1);
		
		// Histogram path only: the amplitude spans of the sixteen bands are sorted ascending, and
		// hist_rptr maps each sorted span back to its band.
		if (maxCount >= 192 && condition_2 == false)
		{
			double[] hist_ranges = new double[17];
			int[] hist_rptr = new int[17];
	
			for (i = 1; i <= 16; i = i + 1)
			{
				hist_ranges[i] = region[i].maximum - region[i].minimum;
				hist_rptr[i] = i;
			}

		    int sortlen = 16;
		    Area_Sort(ref sortlen, ref hist_ranges, ref hist_rptr);
			
			if (gotdebug)
			{
				em = "sorted ranges for histogram regions ";
				DebugWrite(1, em);
				for (i = 1; i <= 16; i = i + 1)
				{
					em = "range: " + ((int) Math.Round(hist_ranges[i])).ToString() + "  region: " + hist_rptr[i].ToString();
					em = em + "  %sd: " + Strings.Format(region[hist_rptr[i]].pctsd, "0.000");
					DebugWrite(1, em);
				}
				DebugWrite(1);
			}
			
			// These ratios are only logged; no decision is made in this loop.
			for (i = 16; i >= 8; i = i + -1)
			{
				if (hist_ranges[i-1] > 0 && hist_ranges[i-2] > 0 && gotdebug)
				{
					double hist_region_sum = hist_ranges[i] + hist_ranges[i-1] + hist_ranges[i-2];
					
					em = "region ratios:  " + i.ToString() + " : " + (i-1).ToString() + "  = " + Strings.Format(hist_ranges[i]/hist_ranges[i-1], "0.00")
					    + "     " + (i-1).ToString() + " : " + (i-2).ToString() + "  = " + Strings.Format(hist_ranges[i-1]/hist_ranges[i-2], "0.00")
					    + "   region sum:  " + Strings.Format(hist_region_sum, "0");

					DebugWrite(1, em);
				}
			}
			
			double minval = region[1].minimum;

			// got_ratio is set when sorted spans 7 through 10 each grow by less than 20 % over the
			// previous one, for example 10, 11, 12, 13. The three lower spans must be positive,
			// which also keeps the divisions defined.
			if (hist_ranges[9] > 0 && hist_ranges[8] > 0 && hist_ranges[7] > 0 &&
				hist_ranges[10] / hist_ranges[9] < 1.2 &&
				hist_ranges[9] / hist_ranges[8] < 1.2 &&
				hist_ranges[8] / hist_ranges[7] < 1.2)
			{
				got_ratio = true;
			}

			// The top of band 8 of 16 sorted bands is about the median amplitude, and cmean8 is
			// the mean of the highest band. Both serve below as thresholds for counting high
			// points in each time segment.
			double median_criterion = region[8].maximum;
				
			double cmean8 = region[16].mean;

			if (gotdebug)
			{
				em = "ANTI-SPOOF peakyness test params   median: " + Strings.Format(median_criterion, "0.00")
					+ "  peak ht criterion: " + Strings.Format(cmean8, "0.00");
				DebugWrite(1, em);
			}

#region A little more histogram resolution
			// Unlike the bands above, these sixteen segments follow acquisition order in Amp. For
			// each segment, ft counts points at or above the median (maxloc), the subset also at
			// or above cmean8 (numberofvalues), and points below the median (minloc). These fields
			// are reused as counters and start at zero because ft was just allocated.
			mlimj = 16;
			
			for (i = 1; i <= mlimj; i = i + 1)
			{
				cregion[i].maximum = -1E+09;
				cregion[i].minimum = 1E+09;
				seg_begin = (i - 1) * seg_size + hist_offset;
				if (i == mlimj)
				{
					limj = maxCount;
					seg_size = limj - seg_begin - 1;
				}
				else
				{
					limj = seg_size * i + hist_offset - 1;
				}
				cregion[i].segBegin = seg_begin;
				cregion[i].segEnd = limj;
				
				ft[i].segBegin = seg_begin;
				ft[i].segEnd = limj;
	
				cregion[i].count = limj - seg_begin + 1;
				ft[i].count = cregion[i].count;
				// m10_x holds sample indexes and m10_y holds amplitudes, both filled from slot 1,
				// so LSF fits amplitude against index across the segment.
				double [] m10_x = new double[cregion[i].count + 1];
				double [] m10_y = new double[cregion[i].count + 1];
				
				System.Array.Copy(Amp, cregion[i].segBegin, m10_y, 1, cregion[i].count);
	
				for (int loopcounter = 0; loopcounter <= cregion[i].count - 1;  loopcounter = loopcounter + 1)
				{
					m10_x[loopcounter + 1] = cregion[i].segBegin + loopcounter;
					if (m10_y[loopcounter + 1] >= median_criterion)
					{
						ft[i].maxloc++;
						if (m10_y[loopcounter + 1] >= cmean8)
						{
							ft[i].numberofvalues++;
						}
					}
					else
					{
						ft[i].minloc++;
					}
				}
				
				StatMe(ref Amp, ref cregion, ref seg_begin, ref limj, ref i, ref seg_size);
				int fitcount = cregion[i].count;
				LSF(ref m10_x, ref m10_y, ref fitcount, ref intercept, ref slope, ref rsqrd, ref fitstd);
				cregion[i].slope = slope;
				cregion[i].intercept = intercept;
				cregion[i].rr = rsqrd;
				cregion[i].fitstd = fitstd;
			}
			
			seg_size = save_seg_size;
#endregion A little more histogram resolution

			double[] crag0 = new double[17];
			int[] crag0ptr = new int[17];
			
			int below_final = 0;

			// condition_m is raised when more than three segments lie wholly below the mean of the
			// final segment, and it forces Fit_Chrom below.
			double final_mean = cregion[mlimj].mean;
			for (n = 1; n <= mlimj; n = n + 1)
			{
			    if (cregion[n].maximum < final_mean)
			    {
				    below_final = below_final + 1;
				}
			}
			if (below_final > 3)
			{
				condition_m = true;
				if (gotdebug)
				{
					em = "DONT use fit_hist!   found: " + below_final.ToString() + "  CREGIONS entirely below final signal value: " + Strings.Format(final_mean, "0.0");
					DebugWrite(1, em);
				}
			}

			// The balance is points above the median minus points below it, and a zero balance
			// counts as positive. pctpeak divides the count of points at or above cmean8 by 5 *
			// filter_width, so with filter width 2, three such points give 0.3.
			for (n = 1; n <= 16; n = n + 1)
			{
				crag0[n] = ft[n].maxloc - ft[n].minloc;
				ft[n].pctpeak = (double) ft[n].numberofvalues / (double) (filter_width * 5);
				if (crag0[n] >= 0)
				{
					crag0ptr[n] = 1;
				}
				else
				{
					crag0ptr[n] = -1;
				}
    		}

			if (gotdebug)
			{
				em = "distribution of signal amplitude about the median: " + Strings.Format(median_criterion, "0"); 
				DebugWrite(1, em);
				for (i = 1; i <= 16; i = i + 1)
				{
					em = "region: " + i.ToString() + "  above median: " + ft[i].maxloc.ToString() + "  below median: " + ft[i].minloc.ToString() + "  balance: " + ((int) Math.Round(crag0[i])).ToString()
						+ "  pks??: " + ((int) Math.Round(ft[i].pctpeak)).ToString();
					DebugWrite(1, em);
				}
				DebugWrite(1);
			}
			
			// chrag1 counts neighbouring segment pairs whose balance sign flips. When there is no
			// flip, a pair still counts if the earlier segment holds any top-band points.
			int chrag1 = 0;
			
			for (n = 1; n <= mlimj-1; n = n + 1)
			{
				if (crag0ptr[n] > 0 && crag0ptr[n+1] < 0)
				{
					chrag1 = chrag1 + 1;
				}
				else if (crag0ptr[n] < 0 && crag0ptr[n+1] > 0)
				{
					chrag1 = chrag1 + 1;
				}
				else if (ft[n].pctpeak > 0)
				{
					chrag1 = chrag1 + 1;
				}
			}

			// Balances are summed separately over segments 1..8 and 9..16. num_crag counts early
			// segments with a non-negative balance or top-band points; num_back_crag counts late
			// segments with a non-negative balance.
			int num_back_crag = 0;
			int num_crag = 0;
			int first_sum = 0;
			int second_sum = 0;
			
			for (n = 1; n <= mlimj; n = n + 1)
			{
				if (n < 9)
				{
					first_sum = first_sum + (int) Math.Round(crag0[n]);
				}
				else
				{
					second_sum = second_sum + (int) Math.Round(crag0[n]);
				}
				if (n < 9)
				{
					if (crag0ptr[n] > 0 || ft[n].pctpeak > 0.0)
					{
						num_crag = num_crag + 1;
					}
				}
				if (n > 8 && crag0ptr[n] > 0)
				{
					num_back_crag = num_back_crag + 1;
				}
			}

			if (gotdebug)
			{
				em = "Transitions: " + chrag1.ToString() + "  firstsum: " + first_sum.ToString() + "  first+: " + num_crag.ToString()
					+ "  secondsum: " + second_sum.ToString() + "  second+: " + num_back_crag.ToString();
				DebugWrite(1, em);
			}
			
			// Each segment's balance lies within plus or minus its length, so with 62-point
			// segments a half sums to at most 496 in size. The limits 4.5 * 62 = 279 and 5.5 * 62
			// = 341 therefore mean a half is strongly one-sided. Lopsided halves with few sign
			// changes or few positive segments, or condition_m, send the trace to Fit_Chrom;
			// otherwise Fit_Hist is tried.
			if ((chrag1 < 3 && (Math.Abs(first_sum) > 4.5 * ft[1].count || (chrag1 < 6 && Math.Abs(second_sum) > 4.5 * ft[1].count)))
				 || (num_crag < 2 && Math.Abs(first_sum) > 5.5 * ft[1].count)
				 || (num_back_crag < 2 && Math.Abs(second_sum) > 5.5 * ft[1].count)
				 || condition_m)
				Fit_Chrom(ref cregion, ref fit_bl, ref bl_total_count, ref bl_reg_index, ref sd_from_baseline, ref maxamp, ref hist_offset);
			else
			{
				// With evenly growing spans, the higher top of band 10 replaces the band-8 median
				// as the cut.
				if (got_ratio)
				{
					median_criterion = region[10].maximum;
					if (gotdebug)
					{
						em = "Replacing linear_end: " + Strings.Format(region[8].maximum, "0")
							+ "  with region(10).max: " + Strings.Format(median_criterion, "0");
						DebugWrite(1, em);
					}
				}

				// A cut above the 30 % height limit abandons the histogram baseline, and the
				// median path takes over.
				if (median_criterion > base_ht_limit)
				{
					if (gotdebug)
					{
						em = "region(8).maximum = " + ((int) Math.Round(region[8].maximum)).ToString() 
							+ " 1% maxAmp = " + Strings.Format(maxamp, "0")
							+ "  linear_end exceeds  base_ht_limit: " + base_ht_limit.ToString() + "  ABORTING histogram baseline!";
						DebugWrite(1, em);
					}
					b_baseline_available = false;
					condition_2 = true;
				}
				else
				{
					// valu_hmin is the distance from the lowest sorted amplitude to the cut; it is
					// passed to Fit_Hist along with the sorted array.
					double valu_hmin = Math.Abs(median_criterion - minval);
					
					Fit_Hist(ref srtamp, ref got_longfit, ref minval, ref median_criterion, ref valu_hmin, ref fit_bl, ref bl_total_count, ref bl_reg_index, ref sd_from_baseline, ref maxamp, ref hist_offset);
				}
			}

			// fit_bl starts at zero, so a fit that sets no positive level leaves the baseline
			// unavailable and falls back to the median path.
			if (fit_bl > 0)
			{
				b_baseline_available = true;
			}
			else
			{
				b_baseline_available = false;
				condition_2 = true;
			}
		}
		
		seg_size = save_seg_size;
		
		// Sixteen time segments are used with a fitted baseline and eight otherwise, sized over
		// the points after hist_offset. For 1000 points with offset 1, Math.Round(999 / 8) gives
		// 125.
		if (b_baseline_available && condition_2 == false)
		{
			mlimj = 16;
		}
		else
		{
			mlimj = 8;

			seg_size = (int) Math.Round((double) (maxCount - hist_offset) / (double) mlimj);
		}
		
		double [] crange = new double[mlimj + 1];
		int[] cregptr = new int[mlimj + 1];
		for (i = 1; i <= mlimj; i = i + 1)
		{
			// A zero count in the last slot means these segments have no statistics yet, so they
			// are reset here and StatMe fills them. Otherwise the earlier sixteen-segment
			// statistics stay, and only the boundaries and pctflat are refreshed.
			if (cregion[mlimj].count == 0)
			{
				cregion[i].maximum = -1E+09;
				cregion[i].minimum = 1E+09;
			}

			seg_begin = (i - 1) * seg_size + hist_offset;

			if (i == mlimj)
			{
				limj = maxCount;
				seg_size = limj - seg_begin - 1;
			}
			else
			{
				limj = seg_size * i + hist_offset - 1;
			}
			
			cregion[i].segBegin = seg_begin;
			cregion[i].segEnd = limj;

			// pctflat is the percentage of the segment already flagged as baseline: 31 flagged
			// points in a 62-point segment give 50.
			int pctflat = 0;
			for (n = seg_begin; n <= limj; n = n + 1)
			{
				if (GC_Baseline[n]) pctflat = pctflat + 1;
			}
			cregion[i].pctflat = 100.0 * pctflat / seg_size;

			if (cregion[mlimj].count == 0)
				StatMe(ref Amp, ref cregion, ref seg_begin, ref limj, ref i, ref seg_size);
			if (gotdebug)
			{
				em = "Chrom" + i.ToString() + " " + seg_begin.ToString() + ":" + limj.ToString() 
					+ "  min: " + ((int) Math.Round(cregion[i].minimum)).ToString()
					+ "  max: " + ((int) Math.Round(cregion[i].maximum)).ToString()
					+ "  %flat: " + Strings.Format(cregion[i].pctflat, "0")
					+ "  mean: " + Strings.Format(cregion[i].mean, "0.0")
					+ "  sd: " + Strings.Format(cregion[i].stddev, "0.00")
					+ "  skew: " + Strings.Format(cregion[i].skew, "0.000")
					+ "  curt: " + Strings.Format(cregion[i].curt, "0.000");
				DebugWrite(1, em);
				if (Strings.Len(BatchLogFile) > 5)
					DebugAppend(BatchLogFile, em);
			}
			
			// Segment standard deviations are collected only in the sixteen-segment case, for the
			// quiet-segment search below.
			if (mlimj == 16)
			{
				crange[i] = cregion[i].stddev;
				cregptr[i] = i;   
			}
		}
		
		double [] chrom_SD = new double[mlimj + 1];
		// hist_ratio divides the span of the top sorted band by the span of the first band with
		// positive spread and span; a top span of 500 over 50 gives 10.
		for (n = 1; n <= mlimj; n = n + 1)
		{
			if (region[n].stddev > 0 && region[n].maximum - region[n].minimum > 0)
			{
				hist_ratio = (region[mlimj].maximum - region[mlimj].minimum) / (region[n].maximum - region[n].minimum);
				break;
			}
		}
		
		// The two spoof checks below report their verdicts to the debug log.
		bool spoof_passed = false;
		if (hist_ratio > 4)
		{
			em = "hist_ratio = " + Strings.Format(hist_ratio, "0.00") + "   PASSES SPOOF TEST";
			if (gotdebug)
			{
				DebugWrite(1, em);
				if (Strings.Len(BatchLogFile) > 5) DebugAppend(BatchLogFile, em);
				spoof_passed = true;
			}
		}
		
		if (! spoof_passed)
		{
			for (n = 1; n <= mlimj; n = n + 1)
				chrom_SD[n] = cregion[n].stddev;
			
			// chromval is Minval of the segment standard deviations. A step in mean between
			// neighbouring segments larger than chromval is reported.
			double chromval = Minval(chrom_SD);
			
			for (n = 1; n <= mlimj - 1; n = n + 1)
			{
				if (cregion[n+1].mean > cregion[n].mean + chromval || cregion[n+1].mean < cregion[n].mean - chromval)
				{
					em = "chromval = " + Strings.Format(chromval, "0.00") + "   EXCEEDED by cregion[" 
						+ n.ToString() + "] = " + Strings.Format(cregion[n].mean, "0.00") + "  to cregion[" 
						+ (n+1).ToString() + "] = " + Strings.Format(cregion[n+1].mean, "0.00") + "  PASSES SPOOF TEST";
					if (gotdebug)
					{
						DebugWrite(1, em);
						if (Strings.Len(BatchLogFile) > 5) DebugAppend(BatchLogFile, em);
						break;
					}
				}
			}
			
			// n reaches mlimj only when the loop above ran to its end without breaking.
			if (n == mlimj)
			{
				em = "hist_ratio: " + Strings.Format(hist_ratio, "0.00") + "  chromval: " + Strings.Format(chromval, "0.00") + "\r\n"; 
				em = em + "MIGHT HAVE Aborted, can't separate peaks from baseline???";
				if (gotdebug)
				{
					DebugWrite(1, em);
					if (Strings.Len(BatchLogFile) > 5) DebugAppend(BatchLogFile, em);
				}
			}
		}
	
		// Only the sixteen-segment case reaches here. After sorting, cregptr[1] is the quietest
		// segment. If it spans at least 2 * mCx01 points (60 when mCx01 is 30) and is quieter than
		// the fitted baseline noise, its deviation is adopted.
		if (Information.UBound(crange, 1) >= 16)
		{
			int sortlen = 16;
		    Area_Sort(ref sortlen, ref crange, ref cregptr);
			
			if ((cregptr[1] > 0 && cregion[cregptr[1]].count >= 2 * mCx01) && cregion[cregptr[1]].stddev < sd_from_baseline)
			{
				if (gotdebug)
				{
					em = "replace sd_from_baseline: " + Strings.Format(sd_from_baseline, "0.000") + "  with sd from cregion[ " + cregptr[1].ToString() + " ] = " + Strings.Format(cregion[cregptr[1]].stddev, "0.000");
					DebugWrite(1, em);
				}
			    sd_from_baseline = cregion[cregptr[1]].stddev;
			}
			else if (cregion[1].count < 2 * mCx01)
			{
				ft = new MsMsIntQqQuantitation.Statistics[2];
		
				n = 1;
				do
				{
					int first;
			 		if (cregptr[n] < 16)
					{
						ft[1].segBegin = cregion[cregptr[n]].segBegin;
						ft[1].segEnd = cregion[cregptr[n] + 1].segEnd;
						ft[1].count = cregion[cregptr[n]].count + cregion[cregptr[n] + 1].count;
						ft[1].maximum = -5E+50;
						ft[1].minimum = 5E+50;
						first = 1;
						StatMe(ref Amp, ref ft, ref ft[1].segBegin, ref ft[1].segEnd, ref first, ref ft[1].count);
	
						if (ft[1].stddev < sd_from_baseline)
						{
							if (gotdebug)
							{
								em = "replace sd_from_baseline: " + Strings.Format(sd_from_baseline, "0.000") + "  with sd from Amp[ " + ft[1].segBegin.ToString() + " : " + ft[1].segEnd.ToString() + " ] = " + Strings.Format(ft[1].stddev, "0.000");
								DebugWrite(1, em);
							}
							
							// region_segcount counts window points not yet flagged as baseline. If
							// all are unflagged, a fresh region is saved whole; a mix extends
							// existing regions; if none are unflagged, only the noise estimate
							// changes.
							int region_segcount = 0;
							for (int loopcounter = ft[1].segBegin; loopcounter <= ft[1].segEnd;  loopcounter = loopcounter + 1)
							{
								if (! GC_Baseline[loopcounter])
									region_segcount = region_segcount + 1;
							}
							
							if (region_segcount == ft[1].count)
							{
							    double[] x = new double[region_segcount + 1];
							    double[] y = new double[region_segcount + 1];
							    
							    System.Array.Copy(Amp, ft[1].segBegin, y, 1, region_segcount);
								for (int loopcounter = 0; loopcounter <= region_segcount - 1;  loopcounter = loopcounter + 1)
								{
									x[loopcounter + 1] = ft[1].segBegin + loopcounter;
								}

								LSF(ref x, ref y, ref region_segcount, ref ft[1].intercept, ref ft[1].slope, ref ft[1].rr, ref ft[1].fitstd);
								
								first = 1;
								SaveEntireBLSegment(ref ft, ref first, ref bl_region, ref bl_reg_index, ref bl_total_count, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref entire);
							}
							else if (region_segcount > 0)
							{
							    // Tallies how many window points belong to each existing baseline
							    // region; ids of zero or above bl_reg_index are ignored.
							    int[] temp_region_cnt = new int[bl_reg_index + 1];

								for (int loopcounter = ft[1].segBegin; loopcounter <= ft[1].segEnd;  loopcounter = loopcounter + 1)
								{
									if (bl_region_id[loopcounter] > 0 && bl_region_id[loopcounter] <= Information.UBound(temp_region_cnt, 1))
									{
										temp_region_cnt[bl_region_id[loopcounter]] = temp_region_cnt[bl_region_id[loopcounter]] + 1;
									}
								}

								// max_region_ptr becomes the region owning the most window points;
								// on a tie the lower id wins, because only a strictly larger count
								// replaces it.
								int nregions = 0;
								int foundsegptr = 0;
								int max_region_ptr = 0;
								for (int loopcounter = 1; loopcounter <= bl_reg_index; loopcounter = loopcounter + 1)
								{
									if (temp_region_cnt[loopcounter] > 0)
									{
										nregions = nregions + 1;
										if (temp_region_cnt[loopcounter] > foundsegptr)
										{
											foundsegptr = temp_region_cnt[loopcounter];
											max_region_ptr = loopcounter;
										}
									}
								}

								// A single owning region is stretched to cover the window, its
								// statistics and line fit are recomputed, and every point in it is
								// flagged. bl_total_count grows by the previously unflagged
								// points.
								if (nregions == 1)
								{
									if (bl_region[max_region_ptr].segBegin > ft[1].segBegin)
									{
										bl_region[max_region_ptr].segBegin = ft[1].segBegin;
									}
									if (bl_region[max_region_ptr].segEnd < ft[1].segEnd)
									{
										bl_region[max_region_ptr].segEnd = ft[1].segEnd;
									}
									bl_region[max_region_ptr].count = bl_region[max_region_ptr].segEnd - bl_region[max_region_ptr].segBegin + 1;
									bl_region[max_region_ptr].maximum = -5E+50;
									bl_region[max_region_ptr].minimum = 5E+50;
									
									StatMe(ref Amp, ref bl_region, ref bl_region[max_region_ptr].segBegin, ref bl_region[max_region_ptr].segEnd, ref max_region_ptr, ref bl_region[max_region_ptr].count);
			
									double[] x = new double[bl_region[max_region_ptr].count + 1];
									double[] y = new double[bl_region[max_region_ptr].count + 1];
									
									System.Array.Copy(Amp, bl_region[max_region_ptr].segBegin, y, 1, bl_region[max_region_ptr].count);
		
									for (int loopcounter = 0; loopcounter <= bl_region[max_region_ptr].count - 1;  loopcounter = loopcounter + 1)
									{
										x[loopcounter + 1] = bl_region[max_region_ptr].segBegin + loopcounter;
									}
		
									// The fit uses the extended region's full count, not
									// region_segcount, the number of new points.
									LSF(ref x, ref y, ref bl_region[max_region_ptr].count, ref bl_region[max_region_ptr].intercept, ref bl_region[max_region_ptr].slope, ref bl_region[max_region_ptr].rr, ref bl_region[max_region_ptr].fitstd);

									for (int loopcounter = bl_region[max_region_ptr].segBegin; loopcounter <= bl_region[max_region_ptr].segEnd; loopcounter = loopcounter + 1)
									{
										GC_Baseline[loopcounter] = true;
										bl_region_id[loopcounter] = max_region_ptr;
									}
									bl_total_count = bl_total_count + region_segcount;
								}
								else if (nregions > 1)
								{
									// With several owners, left_ptr and right_ptr are the
									// outermost unflagged window points not tagged with the main
									// region. With exactly two owners, the main region is
									// stretched to them and refitted; with more than two owners,
									// nothing changes.
									int left_ptr = -1;
									int right_ptr = -1;
									for (int loopcounter = ft[1].segBegin; loopcounter <= ft[1].segEnd; loopcounter = loopcounter + 1)
									{
										if (!GC_Baseline[loopcounter] && bl_region_id[loopcounter] != max_region_ptr)
										{
											left_ptr = loopcounter;
											break;
										}
									}
			
									for (int loopcounter = ft[1].segEnd; loopcounter >= ft[1].segBegin; loopcounter = loopcounter + -1)
									{
										if (!GC_Baseline[loopcounter] && bl_region_id[loopcounter] != max_region_ptr)
										{
											right_ptr = loopcounter;
											break;
										}
									}
			
									if (nregions == 2)
									{
										if (left_ptr > 0 && left_ptr < bl_region[max_region_ptr].segBegin)
										{
											bl_region[max_region_ptr].segBegin = left_ptr;
										}
										if (right_ptr > 0 && right_ptr > bl_region[max_region_ptr].segEnd)
										{
											bl_region[max_region_ptr].segEnd = right_ptr;
										}
										bl_region[max_region_ptr].count = bl_region[max_region_ptr].segEnd - bl_region[max_region_ptr].segBegin + 1;
										bl_region[max_region_ptr].maximum = -5E+50;
										bl_region[max_region_ptr].minimum = 5E+50;
										StatMe(ref Amp, ref bl_region, ref bl_region[max_region_ptr].segBegin, ref bl_region[max_region_ptr].segEnd, ref max_region_ptr, ref bl_region[max_region_ptr].count);	
									
										double[] x = new double[bl_region[max_region_ptr].count + 1];
										double[] y = new double[bl_region[max_region_ptr].count + 1];
										
										System.Array.Copy(Amp, bl_region[max_region_ptr].segBegin, y, 1, bl_region[max_region_ptr].count);
			
										for (int loopcounter = 0; loopcounter <= bl_region[max_region_ptr].count - 1;  loopcounter = loopcounter + 1)
										{
											x[loopcounter + 1] = bl_region[max_region_ptr].segBegin + loopcounter;
										}
			
										LSF(ref x, ref y, ref bl_region[max_region_ptr].count, ref bl_region[max_region_ptr].intercept, ref bl_region[max_region_ptr].slope, ref bl_region[max_region_ptr].rr, ref bl_region[max_region_ptr].fitstd);
		
										for (int loopcounter = bl_region[max_region_ptr].segBegin; loopcounter <= bl_region[max_region_ptr].segEnd; loopcounter = loopcounter + 1)
										{
											GC_Baseline[loopcounter] = true;
											bl_region_id[loopcounter] = max_region_ptr;
										}
		
										bl_total_count = bl_total_count + region_segcount;
									}
								}
							}

							// The window's deviation is adopted whenever it beat the old estimate,
							// whichever merge case ran.
							sd_from_baseline = ft[1].stddev;
						}
					}
					// Second window: the segment joined with its predecessor. This variant has no
					// two-owner case.
					if (cregptr[n] > 1)
 					{
						ft[1].segBegin = cregion[cregptr[n] - 1].segBegin;
						ft[1].segEnd = cregion[cregptr[n]].segEnd;
						ft[1].count = cregion[cregptr[n]].count + cregion[cregptr[n] - 1].count;
						ft[1].maximum = -5E+50;
						ft[1].minimum = 5E+50;
						first = 1;
						StatMe(ref Amp, ref ft, ref ft[1].segBegin, ref ft[1].segEnd, ref first, ref ft[1].count);	
						if (ft[1].stddev < sd_from_baseline)
						{
							if (gotdebug)
							{
								em = "replace sd_from_baseline: " + Strings.Format(sd_from_baseline, "0.000") + "  with sd from Amp[ " + ft[1].segBegin.ToString() + " : " + ft[1].segEnd.ToString() + " ] = " + Strings.Format(ft[1].stddev, "0.000");
								DebugWrite(1, em);
							}
							
							int region_segcount = 0;
							for (int loopcounter = ft[1].segBegin; loopcounter <= ft[1].segEnd;  loopcounter = loopcounter + 1)
							{
								if (! GC_Baseline[loopcounter])
									region_segcount = region_segcount + 1;
							}
							
							if (region_segcount == ft[1].count)
							{
								first = 1;
								SaveEntireBLSegment(ref ft, ref first, ref bl_region, ref bl_reg_index, ref bl_total_count, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref entire_prev);
							}
							else if (region_segcount > 0)
							{
							    int[] temp_region_cnt = new int[bl_reg_index + 1];

								for (int loopcounter = ft[1].segBegin; loopcounter <= ft[1].segEnd;  loopcounter = loopcounter + 1)
								{
									if (bl_region_id[loopcounter] > 0 && bl_region_id[loopcounter] <= Information.UBound(temp_region_cnt, 1))
									{
										temp_region_cnt[bl_region_id[loopcounter]] = temp_region_cnt[bl_region_id[loopcounter]] + 1;
									}
								}

								int nregions = 0;
								int foundsegptr = 0;
								int max_region_ptr = 0;
								for (int loopcounter = 1; loopcounter <= bl_reg_index; loopcounter = loopcounter + 1)
								{
									if (temp_region_cnt[loopcounter] > 0)
									{
										nregions = nregions + 1;
										if (temp_region_cnt[loopcounter] > foundsegptr)
										{
											foundsegptr = temp_region_cnt[loopcounter];
											max_region_ptr = loopcounter;
										}
									}
								}

								if (nregions == 1)
								{
									if (bl_region[max_region_ptr].segBegin > ft[1].segBegin)
									{
										bl_region[max_region_ptr].segBegin = ft[1].segBegin;
									}
									if (bl_region[max_region_ptr].segEnd < ft[1].segEnd)
									{
										bl_region[max_region_ptr].segEnd = ft[1].segEnd;
									}
									bl_region[max_region_ptr].count = bl_region[max_region_ptr].segEnd - bl_region[max_region_ptr].segBegin + 1;
									bl_region[max_region_ptr].maximum = -5E+50;
									bl_region[max_region_ptr].minimum = 5E+50;
									StatMe(ref Amp, ref bl_region, ref bl_region[max_region_ptr].segBegin, ref bl_region[max_region_ptr].segEnd, ref max_region_ptr, ref bl_region[max_region_ptr].count);
			
									double[] x = new double[bl_region[max_region_ptr].count + 1];
									double[] y = new double[bl_region[max_region_ptr].count + 1];
									
									System.Array.Copy(Amp, bl_region[max_region_ptr].segBegin, y, 1, bl_region[max_region_ptr].count);
		
									for (int loopcounter = 0; loopcounter <= bl_region[max_region_ptr].count - 1;  loopcounter = loopcounter + 1)
									{
										x[loopcounter + 1] = bl_region[max_region_ptr].segBegin + loopcounter;
									}
		
									LSF(ref x, ref y, ref bl_region[max_region_ptr].count, ref bl_region[max_region_ptr].intercept, ref bl_region[max_region_ptr].slope, ref bl_region[max_region_ptr].rr, ref bl_region[max_region_ptr].fitstd);

									for (int loopcounter = bl_region[max_region_ptr].segBegin; loopcounter <= bl_region[max_region_ptr].segEnd; loopcounter = loopcounter + 1)
									{
										GC_Baseline[loopcounter] = true;
										bl_region_id[loopcounter] = max_region_ptr;
									}

									bl_total_count = bl_total_count + region_segcount;
								}
							}
								
							sd_from_baseline = ft[1].stddev;
						}
					}
					if (cregptr[n] > 1 && cregptr[n] < 16)
					{
						// Third window, used when the segment is neither first nor last: it widens
						// by half the quietest segment's count on each side. A segment at 249..310
						// with a 62-point quietest segment gives 218..341, 124 points.
						ft[1].segBegin = cregion[cregptr[n]].segBegin - cregion[cregptr[1]].count / 2;
						ft[1].segEnd = cregion[cregptr[n]].segEnd + cregion[cregptr[1]].count / 2;
						ft[1].count = ft[1].segEnd - ft[1].segBegin + 1;
						ft[1].maximum = -5E+50;
						ft[1].minimum = 5E+50;
						first = 1;
						StatMe(ref Amp, ref ft, ref ft[1].segBegin, ref ft[1].segEnd, ref first, ref ft[1].count);
						if (ft[1].stddev < sd_from_baseline)
						{
							if (gotdebug)
							{
								em = "replace sd_from_baseline: " + Strings.Format(sd_from_baseline, "0.000") + "  with sd from Amp[ " + ft[1].segBegin.ToString() + " : " + ft[1].segEnd.ToString() + " ] = " + Strings.Format(ft[1].stddev, "0.000");
								DebugWrite(1, em);
							}
							
							int region_segcount = 0;
							for (int loopcounter = ft[1].segBegin; loopcounter <= ft[1].segEnd;  loopcounter = loopcounter + 1)
							{
								if (! GC_Baseline[loopcounter])
									region_segcount = region_segcount + 1;
							}
							
							if (region_segcount == ft[1].count)
							{
								first = 1;
								SaveEntireBLSegment(ref ft, ref first, ref bl_region, ref bl_reg_index, ref bl_total_count, ref bl_slope_max, ref bl_slope_min, ref GC_Baseline, ref bl_region_id, ref entire_wide);
							}
							else if (region_segcount > 0)
							{
							    int[] temp_region_cnt = new int[bl_reg_index + 1];

								for (int loopcounter = ft[1].segBegin; loopcounter <= ft[1].segEnd;  loopcounter = loopcounter + 1)
								{
									if (bl_region_id[loopcounter] > 0 && bl_region_id[loopcounter] <= Information.UBound(temp_region_cnt, 1))
									{
										temp_region_cnt[bl_region_id[loopcounter]] = temp_region_cnt[bl_region_id[loopcounter]] + 1;
									}
								}

								int nregions = 0;
								int foundsegptr = 0;
								int max_region_ptr = 0;
								for (int loopcounter = 1; loopcounter <= bl_reg_index; loopcounter = loopcounter + 1)
								{
									if (temp_region_cnt[loopcounter] > 0)
									{
										nregions = nregions + 1;
										if (temp_region_cnt[loopcounter] > foundsegptr)
										{
											foundsegptr = temp_region_cnt[loopcounter];
											max_region_ptr = loopcounter;
										}
									}
								}

								if (nregions == 1)
								{
									if (bl_region[max_region_ptr].segBegin > ft[1].segBegin)
									{
										bl_region[max_region_ptr].segBegin = ft[1].segBegin;
									}
									if (bl_region[max_region_ptr].segEnd < ft[1].segEnd)
									{
										bl_region[max_region_ptr].segEnd = ft[1].segEnd;
									}
									bl_region[max_region_ptr].count = bl_region[max_region_ptr].segEnd - bl_region[max_region_ptr].segBegin + 1;
									bl_region[max_region_ptr].maximum = -5E+50;
									bl_region[max_region_ptr].minimum = 5E+50;
									
									StatMe(ref Amp, ref bl_region, ref bl_region[max_region_ptr].segBegin, ref bl_region[max_region_ptr].segEnd, ref max_region_ptr, ref bl_region[max_region_ptr].count);
			
									double[] x = new double[bl_region[max_region_ptr].count + 1];
									double[] y = new double[bl_region[max_region_ptr].count + 1];
									
									System.Array.Copy(Amp, bl_region[max_region_ptr].segBegin, y, 1, bl_region[max_region_ptr].count);
		
									for (int loopcounter = 0; loopcounter <= bl_region[max_region_ptr].count - 1;  loopcounter = loopcounter + 1)
									{
										x[loopcounter + 1] = bl_region[max_region_ptr].segBegin + loopcounter;
									}
		
									LSF(ref x, ref y, ref bl_region[max_region_ptr].count, ref bl_region[max_region_ptr].intercept, ref bl_region[max_region_ptr].slope, ref bl_region[max_region_ptr].rr, ref bl_region[max_region_ptr].fitstd);

									for (int loopcounter = bl_region[max_region_ptr].segBegin; loopcounter <= bl_region[max_region_ptr].segEnd; loopcounter = loopcounter + 1)
									{
										GC_Baseline[loopcounter] = true;
										bl_region_id[loopcounter] = max_region_ptr;
									}
									bl_total_count = bl_total_count + region_segcount;
								}
							}
							    
							sd_from_baseline = ft[1].stddev;
						}
					}
					// The four quietest segments are tried, n = 1..4.
					n = n + 1;
				} while (!(n > 4));
			}
		}

		// With a fitted baseline, its level and noise become bl and sd, and the median-path offset
		// is cleared.
		if (b_baseline_available)
		{
			bl = fit_bl;
			sd = sd_from_baseline;
			condition_2 = false;
			minamp_offset = 0.0;
		}
		else
		{
			int median_mid;
			int local_offset;
			int median_segsize;
			int mcount;
			double [] median_x;
			double [] median_y;
			
			// Median path: eight windows on the sorted amplitudes are fitted with straight lines,
			// and the flattest one sets the baseline. local_offset is 5 % of the points, at most
			// 100.
			median_mid = maxCount / 2;
			local_offset = maxCount / 20;
			if (local_offset > 100)
				local_offset = 100;
			
			pct_slope = 9E+30;
			bl_seg_length = 0;
			i = 1;
			do
			{
				mregion[i].maximum = -1E-09;
				mregion[i].minimum = 1E+09;
				// Windows 1..3 are centred on the middle index, with half-widths of local_offset,
				// twice that and four times that. For 1000 points (offset 50) they cover 450..550,
				// 400..600 and 300..700.
				if (i < 4)
				{
					seg_begin = median_mid - (int)Math.Round((double) local_offset * Math.Pow(2,(double)(i - 1)));
					limj = median_mid + (int)Math.Round((double) local_offset * Math.Pow(2,(double)(i - 1)));
					median_x = new double[limj - seg_begin + 1 + 1];
			    	median_y = new double[limj - seg_begin + 1 + 1];
					
					mcount = 1;
					for (n = seg_begin; n <= limj; n = n + 1)
					{
						median_x[mcount] = n;
						median_y[mcount] = srtamp[n];
						mcount = mcount + 1;
					}
					median_segsize = (int)Math.Round((double) (2 * local_offset * Math.Pow(2, (double) (i - 1)))) + 1;
				}
				else
				{
					// Windows 4..8 hold 2 * local_offset + 1 points and start local_offset below
					// 40 %, 35 %, ... 20 % of the count. For 1000 points, window 4 covers 350..450
					// and window 8 covers 150..250; a start below local_offset is raised to it.
					seg_begin = (int)Math.Round((double)maxCount * (0.4 - 0.05 * (i - 4))) - local_offset;
					if (seg_begin < local_offset)
						seg_begin = local_offset;
					limj = seg_begin + 2 * local_offset;
					median_x = new double[limj - seg_begin + 1 + 1];
			    	median_y = new double[limj - seg_begin + 1 + 1];
					
					mcount = 1;
					for (n = seg_begin; n <= limj; n = n + 1)
					{
						median_x[mcount] = n;
						median_y[mcount] = srtamp[n];
						mcount = mcount + 1;
					}
					median_segsize = 2 * local_offset + 1;
				}
				
				mregion[i].segBegin = seg_begin;
				mregion[i].segEnd = limj;
			
				StatMe(ref srtamp, ref mregion, ref seg_begin, ref limj, ref i, ref median_segsize);
				
				// mcount ran one past the last filled slot, so it is stepped back to the number of
				// points.
				mcount = mcount - 1;
				if (mregion[i].stddev > 0 & mregion[i].numberofvalues > 2)
				{
			    	LSF(ref median_x, ref median_y, ref mcount, ref intercept, ref slope, ref rsqrd, ref fitstd);
					// firstval evaluates the fitted line at the top index maxCount.
					firstval = slope * maxCount + intercept;

					mregion[i].slope = slope;
					mregion[i].intercept = intercept;
					mregion[i].rr = rsqrd;
					
					condition_2 = true;
					
					em2 = "";

					// pct_slope starts at 9E+30, so the first window with spread above 0.01 is
					// taken, and a later one replaces it only with a smaller slope. The chosen
					// window's line end, slope and intercept become bl, pct_slope and
					// intercept_arb.
					if (slope < pct_slope & mregion[i].stddev > 0.01)
					{
					    bl = firstval;
					    pct_slope = slope;
					    intercept_arb = intercept;
					    bl_seg_length = mcount;
					    em2 = "Median Hist: " + i.ToString() + "  NEW lowest Baseline: " + ((int) Math.Round(bl)).ToString() 
							+ "    from lowest LSF slope   bl_seg_length: " + bl_seg_length.ToString();
					}
					else if (mregion[i].stddev <= 0.01)
					{
					        em2 = "EXCEPTION for Invalid sample: region is near-constant";
					}

					if (gotdebug)
					{
						em = "Median Hist" + i.ToString() + " " + mregion[i].segBegin.ToString()
						    + " : " + mregion[i].segEnd.ToString() 
							+ "   min: " + ((int) Math.Round(mregion[i].minimum)).ToString()
							+ "   max: " + ((int) Math.Round(mregion[i].maximum)).ToString()
							+ "   mean: " + Strings.Format(mregion[i].mean, "0.000")
							+ "   stdev: " + Strings.Format(mregion[i].stddev, "0.000")
							+ "   skew: " + Strings.Format(mregion[i].skew, "0.000")
							+ "   curt: " + Strings.Format(mregion[i].curt, "0.000");
						    
						DebugWrite(1);
						if (Strings.Len(em2) > 5)
							DebugWrite(1, em2);
						DebugWrite(1, em);
						DebugWrite(1, "Least Squares Fit:         Y = " 
								+ Strings.Format(slope, "0.0000E+00")
								+ " X + " + Strings.Format(intercept, "0.0000E+00") 
								+ " ; R^2 = " + Strings.Format(rsqrd, "0.0000")
								+ "  max intercept = " + Strings.Format(firstval, "0.0000E+00"));
					}
				}
				else if (mregion[i].stddev < 1 & mregion[i].maximum < 1 + mregion[i].mean & 1 + mregion[i].minimum > mregion[i].mean & mregion[i].count >= 10)
				{
			    	// A near-constant window (spread under 1, every value within 1 of the mean, at
			    	// least 10 points) is treated as a flat line at the mean. It sets bl to 1.5
			    	// times the mean if it is longer than the window that set bl so far.
			    	mregion[i].slope = 0;
					mregion[i].intercept = mregion[i].mean;
					mregion[i].rr = 1;
					
					condition_2 = true;
					
					em2 = "";

					if (mcount > bl_seg_length)
					{
					    bl = 1.5 * mregion[i].mean;   // to assure that baseline is at least 2 sd above the mean
					    pct_slope = 0.0;
					    intercept_arb = mregion[i].mean;
					    bl_seg_length = mcount;
					    em2 = "Median Hist: " + i.ToString() + "  NEW lowest Baseline: " + ((int) Math.Round(bl)).ToString() 
							+ "    from near-constant region with  bl_seg_length: " + bl_seg_length.ToString();
					}

					if (gotdebug)
					{
						em = "Median Hist" + i.ToString() + " " + mregion[i].segBegin.ToString()
						    + " : " + mregion[i].segEnd.ToString() 
							+ "   min: " + ((int) Math.Round(mregion[i].minimum)).ToString()
							+ "   max: " + ((int) Math.Round(mregion[i].maximum)).ToString()
							+ "   mean: " + Strings.Format(mregion[i].mean, "0.000")
							+ "   stdev: " + Strings.Format(mregion[i].stddev, "0.000")
							+ "   skew: " + Strings.Format(mregion[i].skew, "0.000")
							+ "   curt: " + Strings.Format(mregion[i].curt, "0.000");
						    
						DebugWrite(1);
						if (Strings.Len(em2) > 5)
							DebugWrite(1, em2);
						DebugWrite(1, em);
					}
				}
				else if (gotdebug)
				{
					DebugWrite(1, " ");
					em2 = "Fitting EXCEPTION Median Hist" + i.ToString() + " " + mregion[i].segBegin.ToString()
					    + " : " + mregion[i].segEnd.ToString() 
						+ "   mean: " + Strings.Format(mregion[i].mean, "0.000")
						+ "   max: " + ((int) Math.Round(mregion[i].maximum)).ToString()
						+ "   min: " + ((int) Math.Round(mregion[i].minimum)).ToString()
						+ "   stdev: " + Strings.Format(mregion[i].stddev, "0.000");
					DebugWrite(1, em2);
				}
				i = i + 1;
			} while (i <= 8);

			// Fallback noise when sd is still zero: the smallest positive deviation among cregion
			// 1..10 with more than 7 points. ncx totals the points in near-flat segments
			// (deviation under 0.001) and nc the points in the rest.
			if (sd == 0)
			{
			    sd = 9E+10;

			    i = 1;
			    do
			    {
				    if (cregion[i].count > 7 & cregion[i].stddev < 0.001)
				        ncx = ncx + cregion[i].count;
				    	
				    if (cregion[i].count > 7 & cregion[i].stddev >= 0.001)
						nc = nc + cregion[i].count;
				    	
				    if (cregion[i].count > 7 & cregion[i].stddev < sd & cregion[i].stddev > 0)
				    {
					    sd = cregion[i].stddev;
					    sd_count = cregion[i].count;
				    }
				    i = i + 1;
				} while (i <= 10);
			}
			
			// Mostly flat data cap sd at 1: 800 flat points against 200 others meet 800 >= 4 *
			// 200.
			if (sd > 1 & ncx >= 4 * nc)
			{
				sd = 1;
			}
		}
		
		// With a fitted baseline, or a regressed level of 1 or below, the baseline is treated as
		// flat and sd is raised to at least 1.
		if (! condition_2 | bl <= 1)
		{
			pct_slope = 0;
			if (sd < 1)
			 	sd = 1;
		}
		
		// eval_points becomes the number of top sorted entries above a cut, and the peak loop then
		// visits n from maxCount down to maxCount - eval_points. With 1000 points, if srtamp[880]
		// is the first entry from the top below the cut, eval_points is 120.
		bool got_evalpts = false;
		if (pct_slope == 0 & sd < 6 & maxamp > 3)   // CH Baseline
		{
			// For a flat, quiet baseline the cut is amplitude 3, or bl when a fitted baseline
			// exists.
			for (i = maxCount; i >= 1; i = i + -1)
			{
				if (srtamp[i] < 3 || (b_baseline_available && srtamp[i] < bl))
				{
					eval_points = maxCount - i;
					if (gotdebug)
					{
						em = "Too many Zeroes - just eval > 2 up " + DateAndTime.DateString + "  " + DateAndTime.TimeString + "  evalpts: " + eval_points.ToString();
						DebugWrite(1);
						DebugWrite(1, em);
					}
					got_evalpts = true;
					break;
				}
			}
		}
		
		if (! got_evalpts)
		{
			if (condition_2)
			{
				// On the median path the cut is the regression line at index i plus half an sd.
				// Intercept 100, slope 0.05 and sd 10 at i = 900 give 100 + 45 + 5 = 150.
				for (i = maxCount; i >= 1; i = i + -1)
				{
					if (srtamp[i] < intercept_arb + i * pct_slope + sd / 2.0 | srtamp[i] < 3)
					{
						eval_points = maxCount - i;
						if (gotdebug)
						{
	    					em = "Use Median regression line " + DateAndTime.DateString + "  " + DateAndTime.TimeString + "  evalpts: " + eval_points.ToString();
	    					DebugWrite(1);
	    					DebugWrite(1, em);
						}
						break;
					}
				}
			}
			else if (b_baseline_available)
			{
				// With a fitted baseline the cut is the absolute difference between bl and sd.
				for (i = maxCount; i >= 1; i = i + -1)
				{
					if (srtamp[i] < Math.Abs(bl - sd))
					{
						eval_points = maxCount - i;
						if (gotdebug)
						{
							em = "Use baseline - stddev " + DateAndTime.DateString + "  " + DateAndTime.TimeString + "  evalpts: " + eval_points.ToString();
							DebugWrite(1);
							DebugWrite(1, em);
						}
						break;
					}
				}
			}
		}

		if (gotdebug)
		{
			DebugWrite(1, "after sort - top " + eval_points.ToString() + "   values");
			DebugWrite(1, " ");
		}
		
		// sfalloclim is one more than the peak limit and is passed to FitnessQqQ.
		int sfalloclim = maxpeaks + 1;

		// Per-pass records are indexed 1..n_total_passes.
		PASSNSpikes = new MsMsIntSpike[n_total_passes + 1, maxspikes + 1];
		@params = new QuantParms[n_total_passes + 1];
		PASS1Peaks = new MsMsIntPeak[maxpeaks + 1];

		while (true)
		{
			// pct_slope and intercept_arb are also overwritten by the apex line fit in the loop
			// below, so from the second pass on qp_slope records whatever slope was last written
			// there.
			@params[analysis_pass].qp_sd = sd;
			@params[analysis_pass].qp_bl = bl;
			@params[analysis_pass].qp_slope = pct_slope;
			@params[analysis_pass].qp_evalpts = eval_points;
			@params[analysis_pass].qp_filter_width = filter_width;
			
			// With filter width 2, an apex must lie in 6..maxCount - 6, which keeps the ptr ± 3
			// reads of the apex checks inside the arrays.
			minapexloc = 3 * filter_width;
			maxapexloc = maxCount - minapexloc;

			// PASS2Peaks and PASS3Peaks are allocated when their pass begins.
			if (analysis_pass == 2)
				PASS2Peaks = new MsMsIntPeak[maxpeaks + 1];
			if (analysis_pass == 3)
				PASS3Peaks = new MsMsIntPeak[maxpeaks + 1];

			// Zeroed_Out is cleared at the start of each pass.
			Zeroed_Out = new bool[maxCount + 1];
			
			if (b_baseline_available)
			{
				Valley_Points = new int[maxCount + 1, 2];
				valley_count = 0;
			}
			
			// Spike repairs from the previous pass rewrote Amp, so it is restored from SaveAmp
			// before the search runs again.
			if (spikecount > 0)
			{
				if (gotdebug)
				{
					DebugWrite(1, " analysis_pass: " + analysis_pass.ToString() + "   replacing Amp() array because previous spikecount: " + spikecount.ToString());
					DebugWrite(1, " ");
				}
				System.Array.Copy(SaveAmp, Amp, maxCount+1);
			}
			
			peaklist = new MsMsIntPeak[maxpeaks + 1];
			spikelist = new MsMsIntSpike[maxspikes + 1];
			
			ptrcpy = new int[maxCount + 1];
			srtcpy = new double[maxCount + 1];
			
			System.Array.Copy(pointer, ptrcpy, maxCount+1);
			
			System.Array.Copy(srtamp, srtcpy, maxCount+1);
			
			peakcount = 0;
			spikecount = 0;
			
			int max_avail = 0;
			int non_max_count = 0;
			
			LoseEnds(ref sftlooplim, ref looplim, ref eval_points);
			
			if (gotdebug)
			{
				em = "here come the PASS " + analysis_pass.ToString() + " peaks   fw: " + filter_width.ToString() + "  baseline: " + Strings.Format(bl, "0.000") + "  std dev: " + Strings.Format(sd, "0.000");
				DebugWrite(1);
				DebugWrite(1, DateAndTime.DateString + "    " + DateAndTime.TimeString);
				DebugWrite(1, em);
				DebugWrite(1);
			}
	    	
			// Half-window for the nearby-zero test, at least 2: width 2 gives 2 and width 6 gives
			// 3.
			int filter_shift = filter_width / 2;
			if (filter_shift < 2) filter_shift = 2;
			
			int ptr;
			double local_bl;

			for (n = maxCount; n >= maxCount - eval_points; n = n + -1)
			{
				// Consumed entries are zero, and samples that round to zero are skipped as well.
				if (((int) Math.Round(srtcpy[n])) != 0)
				{
					ptr = ptrcpy[n];
					
					if (GC_Baseline[ptr] || Zeroed_Out[ptr])   // will not happen if segments have been fit
						continue;   // fall into loop increment
					
					local_bl = bl;  // signal-- is not in a baseline, continue testing
					
					// With a fitted baseline, the level is taken at this sample's index.
					if (b_baseline_available)
						local_bl = @base(ref ptr);

					// A peak candidate must exceed point1test, lie above the absolute gap between
					// the local baseline and sd, have an MF value at n above 1.5 sd, and stand
					// more than 2 above the local baseline. Candidates that fail go to the spike
					// test at the end.
					if (srtcpy[n] > point1test && srtcpy[n] > Math.Abs(local_bl - sd) && MF(ref n) > 1.5 * sd && (srtcpy[n] - local_bl) > 2)
					{    // it is the largest raw value, not proximate to baseline

						// Apexes near either end are skipped without being consumed.
						if (ptr < minapexloc || ptr > maxapexloc)
							continue;   // fall into top of n-loop

		                // Amp can differ from the sorted copy after a spike repair. The break ends
		                // the whole search for this pass, not just this entry.
		                if (Amp[ptr] < point1test)
		                {
						    if (gotdebug)
						    {
							    em = "UH-OH  QqQ  point: " + ptr.ToString() + " with maxht: " 
		    	    				+ ((int) Math.Round(srtcpy[n])).ToString() + "  fails point1test amplitude";
							    DebugWrite(1, em);
						    }
							srtcpy[n] = 0;
						    ptrcpy[n] = 0;
						    break;
						}
						int ptr_after = ptr + 1;
						int ptr_before = ptr - 1;
						// Both neighbours must pass the DMF test; the non-short-circuit |
						// evaluates both calls.
						if (DMF(ref ptr_after) < 1.5 * sd |
							DMF(ref ptr_before) < 1.5 * sd)
						{
						    if (gotdebug)
						    {
							    em = "UH-OH  QqQ  point: " + ptr.ToString() + " with maxht: " + ((int) Math.Round(srtcpy[n])).ToString() + "  NOT Verified by sufficient 2 point amplitude";
							    DebugWrite(1, em);
						    }
							    srtcpy[n] = 0;
							    ptrcpy[n] = 0;
						}
						else
						{
							int loopcounter;
							int notzero = 0;
							int[] candidate = new int[2 * filter_shift + 1];
							bool rejected = false;
							
							// Scans the window ptr ± filter_shift and counts points that are zero,
							// zeroed out or baseline. For packed data, a time gap above 1.5 *
							// avg_delta inside the window means removed zeros were there, so the
							// candidate is dropped; with avg_delta 0.01, a 0.02 gap exceeds 0.015.
							for (loopcounter = ptr - filter_shift; loopcounter <= (ptr + filter_shift); loopcounter = loopcounter + 1)
							{
						        if ((loopcounter > 0 && loopcounter <= maxCount && (Amp[loopcounter] == 0 || Zeroed_Out[loopcounter] || GC_Baseline[loopcounter])))
						        {
							        notzero = notzero + 1;
						            candidate[notzero] = loopcounter;
						        }
								if (b_thresh_amputate && 
									loopcounter > ptr - filter_shift
									&& (RT[loopcounter] - RT[loopcounter-1]) > 1.5 * avg_delta)
								{
									if (gotdebug)
									{
										em = "amputated zero near apex: " + ptr.ToString() + "  reject it!";
										DebugWrite(1, em);
									}
									srtcpy[n] = 0;
									ptrcpy[n] = 0;
									rejected = true;
									break;
								}
						    }
							if (rejected)
								continue;
							
						    // More than one such point nearby rejects the candidate.
						    if (notzero > 1)
						    {
							    if (gotdebug)
							    {
								    em = "UH-OH  Apex? point: " + ptr.ToString() + "   with maxht: " + ((int) Math.Round(srtcpy[n])).ToString() + "   Rejected by: " + notzero.ToString() 
									    + "   nearby 0's or bl at: " 
									    + candidate[1].ToString() + "   AND: & " + candidate[2].ToString();
								    DebugWrite(1, em);
							    }
								srtcpy[n] = 0;
							    ptrcpy[n] = 0;
							}
							else
						    {
							    // Fits a line through the four neighbours ptr ± 1 and ptr ± 2.
							    // fitampy carries their indexes and fitrty their amplitudes, which
							    // is the x, y order LSF takes.
							    double[] fitampy = new double[5];
							    double[] fitrty = new double[5];
							
							    notzero = 0;
							    for (loopcounter = ptr - 2; loopcounter <= ptr + 2; loopcounter = loopcounter + 1)
							    {
								    if (loopcounter != ptr)
								    {
								    	notzero = notzero + 1;
								    	fitampy[notzero] = loopcounter;
								    	fitrty[notzero] = Amp[loopcounter];
								    }
								}
							
							    LSF(ref fitampy, ref fitrty, ref notzero, ref intercept_arb, ref pct_slope, ref rsqrd, ref fitstd);
								double ycheck = ptr * pct_slope + intercept_arb;
							    // A well-fitting neighbour line (R² over 0.6) with an apex 30 %
							    // above it and higher than both neighbours combined flags a
							    // possible spike. Neighbours at 100 and an apex of 400 give ycheck
							    // 100, and 400 exceeds both 130 and 200.
							    if (rsqrd > 0.6 & Amp[ptr] > 1.3 * ycheck && Amp[ptr] > Amp[ptr - 1] + Amp[ptr + 1])
							    {
								    double [] apexpts = new double [8];
								    double [] ampfit = new double[8];
								    double [] polycoef = new double[4];
								    
								    notzero = 0;
								    for (loopcounter = ptr - 3; loopcounter <= ptr + 3; loopcounter = loopcounter + 1)
								    {
										notzero = notzero + 1;
										apexpts[notzero] = loopcounter;
										ampfit[notzero] = Amp[loopcounter];
									}
								    
								    // A quadratic over the seven points ptr - 3..ptr + 3 that fits
								    // poorly (R² under 0.5) confirms a spike. The spike is
								    // recorded, its amplitude is replaced by the mean of its
								    // neighbours, and the entry is consumed.
								    int poly_order = 2;
								    regresspoly(ref apexpts, ref ampfit, ref notzero, ref polycoef, ref poly_order, ref rsqrd, ref loopcounter);
								
								    if (rsqrd < 0.5)
								    {
									    spikecount = spikecount + 1;
									    if (spikecount <= maxspikes)
									    {
										    spikelist[spikecount].maxht = srtcpy[n];
										    spikelist[spikecount].maxloc = ptrcpy[n];
									    }
									    else
									    {
									    	em = "UH-OH: more than " + maxspikes.ToString() + " spikes!";
									    	DebugWrite(1, em);
									    }
									    
									    if (gotdebug)
									    {
									    	em = "Apex confirmation finds spike: " + spikecount.ToString() + "    loc: " + ptrcpy[n].ToString() + "    height: " + srtcpy[n].ToString() + "    REJECTED!";
									    	DebugWrite(1, em);
									    }
										
										ptr = ptrcpy[n];
										
										if (ptr > 1 & ptr < maxCount)
										{
											Amp[ptr] = (Amp[ptr - 1] + Amp[ptr + 1]) / 2.0;
											if (spikecount <= maxspikes)
											{
												spikelist[spikecount].corrht = Amp[ptr];
											}
											
											if (gotdebug)
											{
												em = "Replaced spike amplitude: " + srtcpy[n].ToString() + "  with averaged value: " + Amp[ptr].ToString();
												DebugWrite(1, em);
											}
										}
									    
									    srtcpy[n] = 0;
									    ptrcpy[n] = 0;
									    continue;
								    }
							    }
							    
								// CheckOccupied receives n and pc by reference. A true result
								// skips the entry; otherwise pc is the slot filled below.
								if (CheckOccupied(ref n, ref pc))
								{
									continue;
						    	}
								
						    	if (pc <= maxpeaks & pc > 0)
						    	{
									peakcount = pc; 
						        	// Seeds a peak at the apex if it is a local maximum, or else
						        	// at a higher left or right neighbour that is itself a
						        	// maximum, with bounds starting one point either side. Without
						        	// a fitted baseline SinkQqQ grows the peak; with one,
						        	// SinkBaseQqQ does, after lolim and hilim are copied as its
						        	// base range.
						        	if (Amp[ptr] >= Amp[ptr - 1] && Amp[ptr] >= Amp[ptr + 1] && Amp[ptr] >= point1test)
						        	{
							    		peaklist[pc].maxht = srtcpy[n];
							    		peaklist[pc].maxloc = ptrcpy[n];
							    		peaklist[pc].totalpts = 1;
							    		peaklist[pc].baseline_estimate = local_bl;
							    		ch = 1;
							    		peaklist[pc].latestloc = ptrcpy[n] + 1;
							    		peaklist[pc].earliestloc = ptrcpy[n] - 1;
							    		srtcpy[n] = 0;
							    		ptrcpy[n] = 0;
							    		
							    		AdjacentPeaks();
							    			
							    		if (! b_baseline_available)
							    		{
											SinkQqQ(ref ch, ref Amp, ref RT, ref peaklist, ref max_avail, ref non_max_count, ref sftlooplim, ref looplim, ref eval_points, ref avg_delta, ref analysis_pass);
							    		}
							    		else
										{
											peaklist[pc].base1start = lolim;
											peaklist[pc].base1end = hilim;
											SinkBaseQqQ(ref ch, ref Amp, ref RT, ref peaklist, ref max_avail, ref non_max_count, ref sftlooplim, ref got_longfit, ref looplim, ref eval_points, ref avg_delta, ref point1pct_limit);
										}
								    }
							    	else if (Amp[ptr - 1] > Amp[ptr] && Amp[ptr - 1] >= Amp[ptr + 1] && Zeroed_Out[ptr - 1] != true &&
							    	           Amp[ptr - 1] > Amp[ptr - 2] && Amp[ptr - 1] >= point1test)
							    	{
	    						    		peaklist[pc].maxht = Amp[ptr - 1];
	    						    		peaklist[pc].maxloc = ptr - 1;
	    						    		peaklist[pc].totalpts = 1;
								    		peaklist[pc].baseline_estimate = local_bl;
	    						    		ch = 1;
	    						    		peaklist[pc].latestloc = ptr;
	    						    		peaklist[pc].earliestloc = ptr - 2;
	    						    		srtcpy[n] = 0;
	    						    		ptrcpy[n] = 0;
	    						    		
	    						    		AdjacentPeaks();
	    						    			
	    						    		if (! b_baseline_available)
	    						    		{
												SinkQqQ(ref ch, ref Amp, ref RT, ref peaklist, ref max_avail, ref non_max_count, ref sftlooplim, ref looplim, ref eval_points, ref avg_delta, ref analysis_pass);
									    	}
									    	else
											{
												peaklist[pc].base1start = lolim;
												peaklist[pc].base1end = hilim;
												SinkBaseQqQ(ref ch, ref Amp, ref RT, ref peaklist, ref max_avail, ref non_max_count, ref sftlooplim, ref got_longfit, ref looplim, ref eval_points, ref avg_delta, ref point1pct_limit);
											}
								    }
								    else if (Amp[ptr + 1] > Amp[ptr] && Amp[ptr + 1] >= Amp[ptr - 1] && Zeroed_Out[ptr + 1] != true &&
								               Amp[ptr + 1] > Amp[ptr + 2] && Amp[ptr + 1] >= point1test)
								    {
	    						    		peaklist[pc].maxht = Amp[ptr + 1];
	    						    		peaklist[pc].maxloc = ptr + 1;
	    						    		peaklist[pc].totalpts = 1;
								    		peaklist[pc].baseline_estimate = local_bl;
	    						    		ch = 1;
	    						    		peaklist[pc].latestloc = ptr + 2;
	    						    		peaklist[pc].earliestloc = ptr;
	    						    		srtcpy[n] = 0;
	    						    		ptrcpy[n] = 0;
	    						    		
	    						    		AdjacentPeaks();
	    						    			
	    						    		if (! b_baseline_available)
	    						    		{
												SinkQqQ(ref ch, ref Amp, ref RT, ref peaklist, ref max_avail, ref non_max_count, ref sftlooplim, ref looplim, ref eval_points, ref avg_delta, ref analysis_pass);
									    	}
									    	else
											{
												peaklist[pc].base1start = lolim;
												peaklist[pc].base1end = hilim;
												SinkBaseQqQ(ref ch, ref Amp, ref RT, ref peaklist, ref max_avail, ref non_max_count, ref sftlooplim, ref got_longfit, ref looplim, ref eval_points, ref avg_delta, ref point1pct_limit);
											}
								    }
								    else
								    {
							    		// With no acceptable maximum, the entry is consumed and
							    		// the slot is handed back, so pc 5 becomes 4 and the next
							    		// peak reuses it.
							    		if (gotdebug)
							    		{
    										em = "UH-OH  QqQ  point: " + ptr.ToString() + " with maxht: " + ((int) Math.Round(srtcpy[n])).ToString() + "  not max & failed offset OR < 0.1% ";
							    		 	DebugWrite(1, em);
							    		}
							    		srtcpy[n] = 0;
							    		ptrcpy[n] = 0;
					        
					        			if (peakcount > 0)
					        			{
					        				peakcount = peakcount - 1;
					        				pc = pc - 1;
					        			}
								   	}
								}
								else if (gotdebug)
								{
						    		em = "UH-OH: more than " + maxpeaks.ToString() + " peaks, TERMINATE peaksearch!";
						    		DebugWrite(1, em);
						    		break;
								}
							}  // test for isolated peak
						}  // test for 2 point slope
		            }   // test for max
					else if (srtcpy[n] > bl & MF(ref n) < 0)
					{
						// A failed candidate above bl with a negative MF value is a spike when it
						// lies above both 3 * bl and bl + 3 sd; with bl 50 and sd 5 that means
						// above 150 and 65. Spikes are replaced by the mean of their neighbours,
						// and the entry is consumed either way.
						if (srtcpy[n] > 3.0 * bl & srtcpy[n] > bl + 3.0 * sd)
						{
							    spikecount = spikecount + 1;
							    if (spikecount <= maxspikes)
							    {
								    spikelist[spikecount].maxht = srtcpy[n];
								    spikelist[spikecount].maxloc = ptrcpy[n];
							    }
							    	
							    ptr = ptrcpy[n];
							    	
								if (ptr > 1 & ptr < maxCount)
								{
									Amp[ptr] = (Amp[ptr - 1] + Amp[ptr + 1]) / 2.0;
									if (spikecount <= maxspikes)
									{
										spikelist[spikecount].corrht = Amp[ptr];
									}
								}
						}
						srtcpy[n] = 0;
						ptrcpy[n] = 0;
					}
				}
			}

			// Counts are recorded per pass before FitnessQqQ, which takes spikecount by reference.
			@params[analysis_pass].qp_peakcount = peakcount;
			@params[analysis_pass].qp_spikecount = spikecount;

			if (gotdebug)
			{
				em = "PASS " + analysis_pass.ToString() + " HEIGHT order   resolved: " + peakcount.ToString()
					+ "   spikes: " + spikecount.ToString();
				DebugWrite(1);
				DebugWrite(1, em);
				DebugWrite(1);
				
				for (n = 1; n <= peakcount; n = n + 1)
				{
					em = "#: " + n.ToString() + "  maxht: " + ((int) Math.Round(peaklist[n].maxht)).ToString()
						+ "  maxloc: " + peaklist[n].maxloc.ToString() + "  pts: " + peaklist[n].totalpts.ToString()
						+ "  start: " + peaklist[n].earliestloc.ToString() + "  end: "
						+ peaklist[n].latestloc.ToString() + "  merge: " + peaklist[n].merged.ToString();
					DebugWrite(1, em);
				}
			}
	        
	        if (gotdebug)
	        {
				em = " examine PASS " + analysis_pass.ToString() + " widths and symmetry in RT order - W1/2 not available ";
				DebugWrite(1);
				DebugWrite(1, em);
				DebugWrite(1);
			
				for (j = 1; j <= peakcount; j = j + 1)
				{
					n = RTptr[j];
					int y = peaklist[n].maxloc - peaklist[n].earliestloc;
					int a = peaklist[n].latestloc - peaklist[n].maxloc;
					em = "# " + n.ToString() + "  RT " + Strings.Format(peaklist[n].retentiontime, "0.000")
						+ " [" + Strings.Format(peaklist[n].retentiontime / pts_per_min, "0.000")
						+ "]   maxht " + ((int) Math.Round(peaklist[n].maxht)).ToString() + "  maxloc " + peaklist[n].maxloc.ToString() + "  pts "
						+ peaklist[n].totalpts.ToString() + "  fr " + y.ToString() + "  bk " + a.ToString() + "  Wfr "
						+ peaklist[n].beforeh2.ToString() + "  Wbk " + peaklist[n].afterh2.ToString() + "  merge "
						+ peaklist[n].merged.ToString();
					DebugWrite(1, em);
				}
				
				em = " examine SPIKES before peak area summation";
				DebugWrite(1);
				DebugWrite(1, em);
				DebugWrite(1);
				
				// The summary spike totals are written here only when debugging. The excess height
				// sums maxht minus corrht over the stored spikes.
				Q3summary.spike_excess_height = 0;
				Q3summary.spikes = spikecount;
		
				if (spikecount > 0)
				{
				    for (n = 1; n <= spikecount; n = n + 1)
				    {
				        if (n <= maxspikes)
				        {
					        Q3summary.spike_excess_height = Q3summary.spike_excess_height + spikelist[n].maxht - spikelist[n].corrht;
					    	em = "SPIKE#: " + n.ToString() + "  maxht: " + ((int) Math.Round(spikelist[n].maxht)).ToString()
							    + "  maxloc: " + spikelist[n].maxloc.ToString() + "  corrected ht: " + Strings.Format(spikelist[n].corrht, "0.0");
						    DebugWrite(1, em);
						}
						else
						{
							em = "SPIKE#: " + n.ToString() + " exceeded storage allocation and is not listed";
						    DebugWrite(1, em);
						}
					}
					
					em = "Total spike excess height: " + Strings.Format(Q3summary.spike_excess_height, "0.0");
					DebugWrite(1, em);
				}
			}

			if (peakcount > 0)
			{
				bool skipall = false;
				// If FitnessQqQ sets skipall on the first pass, the method halts with
				// InsufficientBaseline before any output list is written. On a later pass the pass
				// is marked failed and its counts are zeroed.
				FitnessQqQ(ref Amp, ref peaklist, ref spikelist, ref spikecount, ref sfalloclim, ref spikescore, ref analysis_pass, ref bl_seg_length, ref fitpts, ref avg_delta, ref sd_count, ref nochas, ref skipall, ref rt_vent_loc);
				if (skipall)
				{
					if (analysis_pass == 1)
					{
						em = "Did not find sufficient baseline for quantitation";
							Q3summary.messages = new string[2];
							Q3summary.messages[0] = "gcmsbase terminating during analysis";
							Q3summary.messages[1] = em;
							error_return = SordidError.InsufficientBaseline;
							return;
					}
					else if (analysis_pass > 1)
					{
						last_pass_failed = true;
						@params[analysis_pass].qp_peakcount = 0;
						@params[analysis_pass].qp_kept_area = 0;
					}
				}
				
				if (! skipall)
				{
					// If spikecount rose above the recorded total, the summary totals are rebuilt
					// from the stored spikes.
					if (spikecount > Q3summary.spikes)
					{
						Q3summary.spikes = spikecount;
						
						em = " examine SPIKES After peak area summation";
						DebugWrite(1);
						DebugWrite(1, em);
						DebugWrite(1);
						
						Q3summary.spike_excess_height = 0;
			
					    for (n = 1; n <= spikecount; n = n + 1)
					    {
					        if (n <= maxspikes)
					        {
						        Q3summary.spike_excess_height = Q3summary.spike_excess_height + spikelist[n].maxht - spikelist[n].corrht;
						    	em = "SPIKE#: " + n.ToString() + "  maxht: " + ((int) Math.Round(spikelist[n].maxht)).ToString()
								    + "  maxloc: " + spikelist[n].maxloc.ToString() + "  corrected ht: " + Strings.Format(spikelist[n].corrht, "0.0");
							    DebugWrite(1, em);
							}
							else
							{
								em = "SPIKE#: " + n.ToString() + " exceeded storage allocation and is not listed";
							    DebugWrite(1, em);
							}
						}
						
						em = "Total spike excess height: " + Strings.Format(Q3summary.spike_excess_height, "0.0");
						DebugWrite(1, em);
					}
					
					// Peaks are ranked by net area (positive minus negative) for the area-order
					// listing; a single peak needs no sort.
					int [] area_rank = new int[peakcount + 1];
					double [] area_srt = new double[peakcount + 1];

					if (peakcount == 1)
					{
						area_rank[1] = 1;
					}
					else
					{
						for (n = 1; n <= peakcount; n = n + 1)
						{
							area_rank[n] = n;
							area_srt[n] = peaklist[n].posarea - peaklist[n].negarea;
						}
						
				        Area_Sort(ref peakcount, ref area_srt, ref area_rank);
						
						if (gotdebug)
						{
							em = " examine PASS " + analysis_pass.ToString() + " in AREA order ";
							DebugWrite(1);
							DebugWrite(1, em);
							DebugWrite(1);
							
							for (j = 1; j <= peakcount; j = j + 1)
							{
								n = area_rank[j];
								int y = peaklist[n].maxloc - peaklist[n].earliestloc;
								int a = peaklist[n].latestloc - peaklist[n].maxloc;
								
							    double sym;
							    // Symmetry is front area over back area, reported as 0 when the
							    // back area is zero.
							    if (peaklist[n].backarea != 0)
							        sym = Math.Abs(peaklist[n].frontarea / peaklist[n].backarea);
							    else
							        sym = 0;
								
							    double pkarea = peaklist[n].posarea - peaklist[n].negarea;
								
								em = "# " + n.ToString() + "  A " + Strings.Format(pkarea, "0.0") + "  R " + Strings.Format(peaklist[n].retentiontime, "0.000")
									+ " [" + Strings.Format(peaklist[n].retentiontime / pts_per_min, "0.000")
									+ "]   loc " + peaklist[n].maxloc.ToString()
									+ "  pts " + peaklist[n].totalpts.ToString() + "  sym " + Strings.Format(sym, "0.000") + "  fr " + y.ToString() + "  bk " + a.ToString() + "  W.5 " + Strings.Format(peaklist[n].interpolated_width_at_half_height, "0.00")
									+ "  Wfr " + peaklist[n].beforeh2.ToString() + "  Wbk " + peaklist[n].afterh2.ToString() ;
								
								string po = "";
								if (peaklist[n].merged > 0)
									po = " merged ";
								if (peaklist[n].spiky == true)
									po = po + " spiky ";
								if (peaklist[n].soiled == true)
									po = po + " soiled ";
								em = em + po;
								
								DebugWrite(1, em);
							}
						}
					}
				}
			}

			// EvaluateGcMs takes bl by reference and sets wantanother. The loop stops when no
			// further pass is wanted or n_total_passes is reached, so at most three passes run by
			// default.
			EvaluateGcMs(ref bl, ref spikecount, ref spikescore, ref analysis_pass, ref fitpts, ref wantanother, ref bl_seg_length, ref avg_delta, ref Q3summary, ref last_pass_failed);
			
			if (! wantanother || analysis_pass >= n_total_passes)
				break;
			
			analysis_pass = analysis_pass + 1;   // increment the pass-number for the next go
		}
		
		if (gotdebug && ! last_pass_failed)
		{
			em = " all done at PASS " + analysis_pass.ToString() + "  time: " + Strings.Format(DateAndTime.Now, "Long Time");
			DebugWrite(1, em);
			if (Strings.Len(BatchLogFile) > 5)
			    DebugAppend(BatchLogFile, em);
		}
		
		// Closes the verbose log along with any other Visual Basic file handles.
		Microsoft.VisualBasic.FileSystem.FileClose(new int[0]);

		// peaklist is rebuilt each pass, so the outputs hold the last pass's peaks, moved from
		// 1-based to 0-based arrays. With zero peaks, Q3peaklist stays as the caller passed it.
		if (peakcount > 0)
		{
			Q3peaklist = new MsMsIntPeak[peakcount - 1 + 1];
			
			for (n = 1; n <= peakcount; n = n + 1)
			{
			    Q3peaklist[n - 1] = peaklist[n];
			}
		}
		
		if (spikecount > 0)
		{
			// Only maxspikes spikes were stored, so the count is clamped before copying.
			if (spikecount > maxspikes) spikecount = maxspikes;
			
			Q3Spikelist = new MsMsIntSpike[spikecount - 1 + 1];
			
			for (n = 1; n <= spikecount; n = n + 1)
			{
			    Q3Spikelist[n - 1] = spikelist[n];
			}
		}
		
		return;
	}
}   // ------------------------------------ qquantitation; i.e. QqQ timed-scan, single-quad timed-scan, single-quad sim
}
