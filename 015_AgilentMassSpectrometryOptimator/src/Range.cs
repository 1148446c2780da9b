/*
 * Holds a read-only pair of float bounds and turns a list of them into two parallel arrays, from
 * and to.
 */
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.Optimator.Shared
{
    /// <summary>
    /// Both bounds are kept as given; nothing checks that From is at most To.
    /// </summary>
    public class Range
    {
        float from;
        float to;

        public Range(float from, float to)
        {
            this.from = from;
            this.to = to;
        }

        /// <summary>
        /// Copies both bounds from another Range; a null argument throws.
        /// </summary>
        public Range(Range range)
        {
            this.from = range.from;
            this.to = range.to;
        }

        public float From
        {
            get { return from; }
        }

        public float To
        {
            get { return to; }
        }

        /// <summary>
        /// Each index holds one range in both arrays. A null list gives two empty arrays and false;
        /// an empty list gives empty arrays and true.
        /// </summary>
        public static bool ToArray(List<Range> lstRange,out float[] from,out float[] to)
        {
            from = new float[0];
            to = new float[0];
            if (lstRange == null)
            {
                return false;
            }

            from = new float[lstRange.Count];
            to = new float[lstRange.Count];
            // Filling from the end still places each range at its own index.
            for (int s = lstRange.Count-1; s >= 0; s--)
            {
                from[s] = lstRange[s].from;
                to[s] = lstRange[s].to;
            }

            return true;
        }
    }
}
