/*
 * Collects counts and statistics for one run as a value type. Copying it shares the messages
 * array, because arrays are reference types.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public struct MsMsIntSummary
    {
        public int peakcount;
        public int kept;
        public int inspect;
        public int discarded;
        public int spikes;
        public int merges;
        public int passes;
        public double bl;
        public double sd;
        public double spike_excess_height;
        public int seglength;
        public int filterwidth;
        /// <summary>
        /// Null in a default instance, so check it before indexing.
        /// </summary>
        public string[] messages;
    }
}
