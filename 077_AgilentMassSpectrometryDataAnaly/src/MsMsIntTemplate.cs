/*
 * Holds peak figures in a mutable value type that mirrors MsMsIntPeak field for field, except that
 * fitxsquared is absent. Quality factors, filter, sigma, height-percent and claire fit fields are
 * added on top. Nothing links the two structs, so moving data between them means copying each
 * shared field by hand. Any field added to one is not reflected in the other.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public struct MsMsIntTemplate
    {
        public double maxht;
        public double signal_offset;
        public int maxloc;
        public int totalpts;
        public double correctedht;
        public int beforeh2;
        public int afterh2;
        public double interpolated_width_at_half_height;
        public double earliestht;
        public double latestht;
        public int earliestloc;
        public int latestloc;
        public double posarea;
        public double negarea;
        public double frontarea;
        public double backarea;
        public double fitslope;
        public double fitintercept;
        public int base1start;
        public int base1end;
        public int base2start;
        public int base2end;
        public int merged;
        public bool spiky;
        public bool soiled;
        public int bl_quality;
        public double retentiontime;
        public double startingtime;
        public double endingtime;
        public int qualitybits;
        /// <summary>
        /// These three int factors, together with qualitybits, appear only here and have no
        /// counterpart in MsMsIntPeak.
        /// </summary>
        public int qualityfactor_size;
        public int qualityfactor_shape;
        public int qualityfactor_baseline;
        public double rt_offset;
        public int previouspk;
        public MsMsIntJudgement judgement;
        public int nextpk;
        public double latestsliceoffset;
        public double earliestsliceoffset;
        public double mergehtpct;
        public double spikehtpct;
        public double meas_error;
        public double baseline_estimate;
        public char front_term;
        public char rear_term;
        /// <summary>
        /// filter_width has no counterpart in MsMsIntPeak, while MsMsIntSummary uses filterwidth
        /// and QuantParms uses qp_filter_width.
        /// </summary>
        public int filter_width;
        public double front_sigma;
        public double rear_sigma;
        public double front_ht_pct;
        public double rear_hr_pct;
        /// <summary>
        /// claireslope and claireintercept sit beside fitslope and fitintercept as a second slope
        /// and intercept pair.
        /// </summary>
        public double claireslope;
        public double claireintercept;
    }
}
