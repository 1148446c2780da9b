namespace Agilent.MassSpectrometry.GUI.Plot
{
    /// <summary>
    /// A range of data values.
    /// </summary>
    public struct PlotRange
    {
        /// <summary>
        /// No limit at all.
        /// </summary>
        public static readonly PlotRange Default = new PlotRange(double.MinValue, double.MaxValue);

        public PlotRange(double min, double max)
            : this()
        {
            Min = min;
            Max = max;
        }

        public double Min { get; set; }
        public double Max { get; set; }

        /// <summary>
        /// Index of the first point of series s in [first, last] whose X is at least x (the series
        /// ordered by X); last + 1 when there is none.
        /// </summary>
        public static int FindIndex(IPlotData data, int s, int first, int last, double x)
        {
            int lo = first, hi = last + 1;
            while (lo < hi)
            {
                int mid = lo + (hi - lo) / 2;
                double px, py;
                data.GetPoint(s, mid, out px, out py);
                if (px < x)
                {
                    lo = mid + 1;
                }
                else
                {
                    hi = mid;
                }
            }
            return lo;
        }
    }
}
