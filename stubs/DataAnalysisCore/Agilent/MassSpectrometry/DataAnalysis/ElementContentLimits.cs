// Stand-in for the data-analysis core libraries (outside code): plausible element content of small molecules: the largest mass fraction of an element and the fewest atoms.
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public static class ElementContentLimits
    {
        public static double MaxC(double mass) { return 0.95; }
        public static double MaxH(double mass) { return 0.17; }
        public static double MaxO(double mass) { return 0.75; }
        public static double MaxN(double mass) { return 0.7; }
        public static double MaxS(double mass) { return 0.7; }
        public static double MaxF(double mass) { return 0.8; }
        public static double MaxNa(double mass) { return 0.4; }

        /// <summary>Organic molecules above 100 u carry at least one carbon per 100 u beyond the first 100.</summary>
        public static int MinCCount(double mass) { return mass < 100 ? 0 : (int)Math.Floor((mass - 100) / 100); }

        public static int MinHCount(double mass) { return 0; }
    }
}
