/*
 * Holds quantitation settings and results as plain public fields. Peak counts sit beside the
 * matching tossed, suspect and kept area totals.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public struct QuantParms
    {
        public double qp_sd;
        public double qp_bl;
        public double qp_slope;
        public int qp_evalpts;
        public int qp_filter_width;
        /// <summary>
        /// qp_peakcount is stored on its own and is not computed from the tossed, suspect and kept
        /// counts.
        /// </summary>
        public int qp_peakcount;
        public int qp_spikecount;
        public int qp_peak_tossed;
        public int qp_peak_suspect;
        public int qp_peak_kept;
        public int qp_merged_peaks;
        public int qp_bl_seg_length;
        public double qp_tossed_area;
        public double qp_suspect_area;
        public double qp_kept_area;
        public double qp_kept_width_base;
    }
}
