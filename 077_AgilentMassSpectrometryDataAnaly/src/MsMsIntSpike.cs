/*
 * Groups two doubles and one int for a spike, copied by value.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public struct MsMsIntSpike
    {
        public double maxht;
        public double corrht;
        public int maxloc;
    }
}
