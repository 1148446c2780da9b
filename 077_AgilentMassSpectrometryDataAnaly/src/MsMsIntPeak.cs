/*
 * Holds the figures for one peak as a struct with public, mutable fields. Assigning it or passing
 * it by value makes an independent copy, so changes made to the copy never reach the source.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A default instance has every number at zero, both bools false and both chars '\0', so
    /// readers must tell unset fields from real zeros themselves.
    /// </summary>
    public struct MsMsIntPeak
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
        public double fitxsquared;
        public double fitslope;
        public double fitintercept;
        public int base1start;
        public int base1end;
        public int base2start;
        public int base2end;
        /// <summary>
        /// merged is an int, unlike the bool spiky and soiled, so it can hold more than two states.
        /// </summary>
        public int merged;
        public bool spiky;
        public bool soiled;
        public int bl_quality;
        public double retentiontime;
        public double startingtime;
        public double endingtime;
        public int qualitybits;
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
        /// <summary>
        /// front_term and rear_term are chars and default to '\0' until assigned.
        /// </summary>
        public char front_term;
        public char rear_term;
    }
}
