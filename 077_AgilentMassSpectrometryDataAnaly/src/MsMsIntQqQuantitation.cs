using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Computes the integrals of a number of chromatographic peaks.
    /// </summary>
    [Serializable()]
    public partial class MsMsIntQqQuantitation
    {
        private int maxCount;           // Maximum count
        private int peakcount;            // Count of peaks processed so far

        // AOIs that have already been integrated will be zeroed out in
        // order not to evaluate them in quantitating AOIs that overlap.
        private int[] pointer;       // Points to the next segment to be done every round.

        /// <summary> The number of missing ions not included in the parameter list </summary>
        private int missing_count;
        private int orig_Maxcount;        // Tracks the number of parameter lines being sent.

        private int maxpeaks;			// Maximum number of peaks to search in one sweep

        /// <summary>
        /// Absolute abundance in the same units as Amp; a peak below this level is cut off.
        /// </summary>
        private double point1pct_limit; // absolute abundance level that will truncate a peak

        private int maxspikes;          // Maximum number of spikes that can be found on any pass
        private int spikecount;           // Count of recognized spikes already processed
        private int mCx01;               // count of artifactual spikes
        private int bl_reg_index;       // index for bl_region[]
        private int lr_count;             // number of points more to the left of the current peak

        private double bl;              // Baseline count level
        private double[] SaveAmp;            // Stored data array

        private double[] Amp;                // Amplitude value N(i)
        private double[] RT;                   // Retention time values T(i)

        private double sd;              // Standard deviation of the error around the fit
        private double[] srtcpy;             // Spike times are saved here for re-orienting times
        private double minamp_offset;
        /// <summary>
        /// Set when the apex exceeds the front dip by at least the MIN_MAX_RATIO factor; the rear
        /// flag below uses the same test on the rear dip.
        /// </summary>
        private bool b_front_valley;  // Apex of a peak > front dip by factor of MIN_MAX_RATIO
        private bool b_rear_valley;   // Apex of a peak > rear dip by factor of MIN_MAX_RATIO
        private bool b_Claire_change_fw;  // allow locking on to significant changes of slope
        private bool b_single_quad;   // allow integration of data from single quad data files
        /// <summary>
        /// Two-dimensional table of sample indices into Amp and RT marking dips between peaks;
        /// valley_count gives how many entries are used.
        /// </summary>
        private int[,] Valley_Points;        // Holds the location of dips (valleys) between peaks
        private int bl_at;                // Maximum number of baseline segments
        private int bl_total_count;       // Actual number of baseline segments

        /// <summary> Stores the number of valleys (dips) between peaks, above min threshold </summary>
        private int valley_count;
        private ValleyStruct[] Valleys;
        private int[] bl_region_id;     // Flagging segments that have a declining baseline line
        private double bl_slope_max;    // Sets the boundary on plus slopes for declining baselines
        private double bl_slope_min;    // Sets the boundary on minus slopes for declining baselines
        private double baseline_minval;
        private double baseline_maxval;
        private int baseline_count;
        private int[] sorted_bl_regions;
        private double[] computed_BL;        // The re-computed 'fit' to the averaged baselines
        private MsMsIntPeak[] peaklist;
        private QuantParms[] @params;
        private MsMsIntSpike[] spikelist;
        private int filter_width;       // Width for within-line filtering/damping/smoothing

        /// <summary> The data index for every new peak when it was integrated and is used by the print_reports routines. </summary>
        private int[] ptrcpy;
        private int[] RTptr;          // This distinguishes similar entries in rt_segments

        private int bias_filter_width;   // Width for across-line averaging filtering/damping/smoothing
        private MsMsIntSpike[,] PASSNSpikes;
                                                 // Saves the found spikes in sequential order 
        private MsMsIntPeak[] PASS1Peaks;          // Marks the first/earliest peaks in a multiple peak run
        private MsMsIntPeak[] PASS2Peaks;          // Marks the second peaks in a multiple peak run
        private MsMsIntPeak[] PASS3Peaks;          // Marks the third peaks in a multiple peak run
        private Statistics[] region;
        private Statistics[] cregion;
        private Statistics[] lregion;
        private Statistics[] bl_region;
        private Statistics[] dregion;
        private string OutFileVerbose;
        private string BatchLogFile;
        private bool gotdebug;
        private bool gotbias;
        private bool b_bimodal;
        private bool b_baseline_available;
        /// <summary>
        /// Difference between successive RT values, in the units of RT; pts_per_min is the count of
        /// samples per minute in those same units.
        /// </summary>
        private double deltaT;         // Sequential difference of retention times
        private double avg_delta;      // Average difference between RT elements
        private double pts_per_min;    // Points extracted per minute
        private bool[] Zeroed_Out;           // Keeps track of zeroed out sections
        private bool[] GC_Baseline;          // Keeps track of baseline for first integration
        private bool[] GC_BL_avail;        // Determines if GC baselines are available
        private int rt_vent_loc;        // Location where solvent eluting peaks end
        private int minapexloc;         // Marks the peak with the onset of the biggest peak
        private int maxapexloc;          // Marks the peak with the maximum amplitude
        private double point1test;
        private double minamp;          // absolute abundance level that will truncate a peak found previously in setdata
        private double bl_stddev;            // Std dev of all of the baselines

        // =================API-exposed parameters =================
        private static MsMsClairvoyance ClaireParams;
        private FitEquation[] best_parab;              // Saves the parameters of the fits to the front, apex, and back
        private FitEquation[] best_A_linear;
        private FitEquation[] best_B_linear;
        private bool b_thresh_amputate;
        private int hilim;
        private int lolim;
        private bool b_thresh_data;
        private SordidError error_return;

        /// <summary>
        /// Only a few limits are set here; the arrays and lists stay null until other code sizes
        /// them, and the remaining counters and flags start at zero or false.
        /// </summary>
        public MsMsIntQqQuantitation()
        {
            // The highest number of peaks looked for in one sweep.
            maxpeaks = 20;

            // Zero means no abundance cut-off applies until another value is set.
            point1pct_limit = 0;
            point1test = 1;

            // Four entries each for the parabolic and the two linear fits; the comment on
            // best_parab names only front, apex and back, so the fourth slot has no role stated
            // here.
            best_parab = new FitEquation[4];
            best_A_linear = new FitEquation[4];
            best_B_linear = new FitEquation[4];
        }

        /// <summary>
        /// Only ever turns debug output on; once set, gotdebug stays true for the life of this
        /// instance, and the result is always true.
        /// </summary>
        private bool SetDebug()
        {
            gotdebug = true;

            return true;
        }

        // Writes an empty line to the debug file number
        void DebugWrite(int fileNumber)
        {
            // Every debug writer checks gotdebug first, so with debugging off nothing is written
            // and the file number or file name is never touched.
            if (gotdebug)
            {
                // With no value, the Visual Basic WriteLine writes only a line break to a file
                // number that must already be open through FileOpen; an unopened number throws.
                Microsoft.VisualBasic.FileSystem.WriteLine(fileNumber);
            }
        }

        void DebugWrite(int fileNumber, string msg)
        {
            if (gotdebug)
            {
                // The Visual Basic WriteLine writes the message in its quoted, comma-delimited
                // form, so the file reads back with Input rather than as plain text.
                Microsoft.VisualBasic.FileSystem.WriteLine(fileNumber, msg);
            }
        }

        void DebugAppend(string filename, string msg)
        {
            if (gotdebug)
            {
                // WriteAllText adds no line break of its own, so each message gets a CR LF here to
                // keep one message per line.
                msg = msg + "\r\n";
                // The true argument appends, so the file keeps growing across calls and is created
                // if it does not exist.
                My.MyProject.Computer.FileSystem.WriteAllText(filename, msg, true);
            }
        }
    }
}
