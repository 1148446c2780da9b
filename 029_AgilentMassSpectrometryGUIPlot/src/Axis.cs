namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;

    /// <summary>
    /// Base of pane and linked axes: range, scale, tick style, title and the mapping between data
    /// values and pixels along the axis bounds.
    /// </summary>
    public abstract class Axis
    {
        /// <summary>
        /// Tick label format that draws one shared power-of-ten exponent (see DrawAxis).
        /// </summary>
        public const string SeparateExponentFormat = "SeparateExponentFormat";

        private readonly AxisType m_type;
        private double m_min;
        private double m_max = 1;
        private bool m_visible;
        private bool m_logScale;
        private int m_extent;
        private Rectangle m_bounds;
        private Font m_tickLabelFont;
        private PaneTitle m_title;

        protected Axis(AxisType type, int extent)
        {
            m_type = type;
            m_extent = extent;
            m_title = new PaneTitle(this, type != AxisType.X);
            Color = SystemColors.ControlText;
            TickLabelColor = SystemColors.ControlText;
            LineThickness = 1;
            DashStyle = DashStyle.Solid;
            TickLabelFormat = "G";
            MajorTickVisible = true;
            MinorTickVisible = true;
            MajorTickLabelVisible = true;
            TickLabelHorizontalAlignment = (type == AxisType.X) ? StringAlignment.Center : (type == AxisType.Y ? StringAlignment.Far : StringAlignment.Near);
            TickLabelVerticalAlignment = (type == AxisType.X) ? StringAlignment.Near : StringAlignment.Center;
        }

        public abstract PlotControl PlotControl { get; }

        public AxisType AxisType { get { return m_type; } }
        public bool IsHorizontal { get { return m_type == AxisType.X; } }
        public bool IsSecondary { get { return m_type == AxisType.Y2; } }
        public PaneTitle Title { get { return m_title; } }
        public Rectangle Bounds { get { return m_bounds; } }

        public virtual double MinValue
        {
            get { return m_min; }
            set { m_min = value; Invalidate(); }
        }

        public virtual double MaxValue
        {
            get { return m_max; }
            set { m_max = value; Invalidate(); }
        }

        public virtual bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; UpdateLayout(); }
        }

        /// <summary>
        /// Width (vertical axis) or height (horizontal axis) the axis takes beside the plot area.
        /// </summary>
        public virtual int Extent
        {
            get { return m_extent; }
            set { m_extent = value; UpdateLayout(); }
        }

        public int OuterExtent { get { return Extent; } }

        public bool IsLogScale
        {
            get { return m_logScale; }
            set { m_logScale = value; Invalidate(); }
        }

        public Color Color { get; set; }
        public int LineThickness { get; set; }
        public DashStyle DashStyle { get; set; }
        public Color TickLabelColor { get; set; }
        public StringAlignment TickLabelHorizontalAlignment { get; set; }
        public StringAlignment TickLabelVerticalAlignment { get; set; }
        public string TickLabelFormat { get; set; }
        public int ExponentLabelOffset { get; set; }
        public bool MajorTickVisible { get; set; }
        public bool MinorTickVisible { get; set; }
        public bool MajorTickLabelVisible { get; set; }
        public bool MinorTickLabelVisible { get; set; }

        /// <summary>
        /// Major tick spacing in data units; 0 lets the axis find one that keeps labels apart.
        /// </summary>
        public double MajorTickInterval { get; set; }

        /// <summary>
        /// When set, the axis line and ticks stop at this data value.
        /// </summary>
        public double? MaxClipValue { get; set; }

        public AxisMarker Marker { get; set; }

        public Font TickLabelFont
        {
            get { return m_tickLabelFont ?? PlotControl.Font; }
            set { m_tickLabelFont = value; Invalidate(); }
        }

        /// <summary>
        /// Range the axis may be panned or scaled within.
        /// </summary>
        public abstract PlotRange PreferredRangeLimit { get; }

        public void AutoScale()
        {
            PlotControl.AutoScaleAxis(this);
        }

        public virtual Rectangle CalcInnerBounds(Rectangle bounds)
        {
            return bounds;
        }

        /// <summary>
        /// Where the minimum lies on the axis line. The line runs one pixel outside the plot area
        /// on the X and Y2 sides and on the right edge of the Y axis.
        /// </summary>
        public Point GetStartPoint(Rectangle innerBounds)
        {
            switch (m_type)
            {
                case AxisType.X: return new Point(innerBounds.Left, innerBounds.Top - 1);
                case AxisType.Y: return new Point(innerBounds.Right, innerBounds.Bottom);
                default: return new Point(innerBounds.Left - 1, innerBounds.Bottom);
            }
        }

        public Point GetEndPoint(Rectangle innerBounds)
        {
            Point p = GetStartPoint(innerBounds);
            if (IsHorizontal)
            {
                p.X = innerBounds.Right;
            }
            else
            {
                p.Y = innerBounds.Top;
            }
            return p;
        }

        /// <summary>
        /// Data value to pixel along the axis, in the coordinates of <see cref="Bounds"/>.
        /// </summary>
        public int DataToCoordinate(double value)
        {
            Rectangle r = CalcInnerBounds(m_bounds);
            double f = ValueToFraction(value);
            return IsHorizontal ? r.Left + (int)Math.Round(f * r.Width, MidpointRounding.AwayFromZero)
                                : r.Bottom - (int)Math.Round(f * r.Height, MidpointRounding.AwayFromZero);
        }

        public double CoordinateToData(int coordinate)
        {
            Rectangle r = CalcInnerBounds(m_bounds);
            int length = IsHorizontal ? r.Width : r.Height;
            double f = (0 >= length) ? 0 : (IsHorizontal ? coordinate - r.Left : r.Bottom - coordinate) / (double)length;
            double min = MinValue, max = MaxValue;
            if (m_logScale && 0 < min && 0 < max)
            {
                return Math.Pow(10, Math.Log10(min) + f * (Math.Log10(max) - Math.Log10(min)));
            }
            return min + f * (max - min);
        }

        public int PaneCoordinateToControlCoordinate(int coordinate)
        {
            Point offset = ControlOffset;
            return coordinate + (IsHorizontal ? offset.X : offset.Y);
        }

        public int ControlCoordinateToPaneCoordinate(int coordinate)
        {
            Point offset = ControlOffset;
            return coordinate - (IsHorizontal ? offset.X : offset.Y);
        }

        /// <summary>
        /// Label text of a tick; values within rounding noise of zero show as 0.
        /// </summary>
        public string TickString(double value)
        {
            if (Math.Abs(value) < Math.Abs(MaxValue - MinValue) * 1e-9)
            {
                value = 0;
            }
            string format = (SeparateExponentFormat == TickLabelFormat || string.IsNullOrEmpty(TickLabelFormat)) ? "G" : TickLabelFormat;
            return value.ToString(format, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Label text of a tick drawn under a shared exponent: the value divided by 10^log.
        /// </summary>
        public string ExponentTickString(double value, int log, string format)
        {
            return (value / Math.Pow(10, log)).ToString(format, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Offset from the coordinates of <see cref="Bounds"/> to control coordinates.
        /// </summary>
        internal virtual Point ControlOffset
        {
            get { return Point.Empty; }
        }

        internal void GetIntervals(Graphics g, DrawAxis drawAxis, out double majorInterval, out double minorInterval)
        {
            drawAxis.DetermineTickIntervals(g, out majorInterval, out minorInterval);
        }

        /// <summary>
        /// Sets the bounds and lays the title out at the outer edge.
        /// </summary>
        internal void UpdateBounds(int left, int top, int width, int height)
        {
            m_bounds = new Rectangle(left, top, width, height);
            int th = (m_title.Visible && 0 < m_title.Text.Length) ? m_title.Font.Height : 0;
            switch (m_type)
            {
                case AxisType.X: m_title.UpdateBounds(left, top + height - th, width, th); break;
                case AxisType.Y: m_title.UpdateBounds(left, top, th, height); break;
                default: m_title.UpdateBounds(left + width - th, top, th, height); break;
            }
        }

        /// <summary>
        /// Draws axis, ticks, grid lines and title; bounds are <see cref="Bounds"/> moved to where
        /// they are drawn.
        /// </summary>
        internal void Draw(Graphics g, Rectangle bounds, Rectangle clipBounds, Rectangle gridBounds)
        {
            using (DrawAxis drawAxis = new DrawAxis(this))
            {
                drawAxis.Draw(g, bounds, clipBounds, gridBounds);
            }
            if (Visible && m_title.Visible)
            {
                Rectangle r = m_title.Bounds;
                r.Offset(bounds.X - m_bounds.X, bounds.Y - m_bounds.Y);
                m_title.Draw(g, r, clipBounds);
            }
        }

        protected void Invalidate()
        {
            PlotControl control = PlotControl;
            if (control != null)
            {
                control.Invalidate();
            }
        }

        internal void UpdateLayout()
        {
            PlotControl control = PlotControl;
            if (control != null)
            {
                control.UpdatePaneSize();
                control.Invalidate();
            }
        }

        private double ValueToFraction(double value)
        {
            double min = MinValue, max = MaxValue;
            if (m_logScale)
            {
                if (0 >= min || 0 >= max || 0 >= value)
                {
                    return 0;
                }
                value = Math.Log10(value);
                min = Math.Log10(min);
                max = Math.Log10(max);
            }
            return (max == min) ? 0 : (value - min) / (max - min);
        }
    }
}
