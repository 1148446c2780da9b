namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System.Drawing;

    /// <summary>
    /// Axis drawn outside the panes and shared by the linked panes of one column (X) or row (Y, Y2).
    /// Its bounds are control coordinates, taken when it is drawn.
    /// </summary>
    public class LinkedAxis : Axis
    {
        private readonly LinkedAxisCollection m_parent;
        private readonly int m_index;

        internal LinkedAxis(LinkedAxisCollection parent, int index, AxisType type)
            : base(type, parent.Extent)
        {
            m_parent = parent;
            m_index = index;
        }

        public LinkedAxisCollection ParentCollection { get { return m_parent; } }
        public int Index { get { return m_index; } }
        public override PlotControl PlotControl { get { return m_parent.PlotControl; } }

        public override bool Visible
        {
            get { return m_parent.Visible; }
            set { m_parent.Visible = value; }
        }

        public override int Extent
        {
            get { return m_parent.Extent; }
            set { m_parent.Extent = value; }
        }

        /// <summary>
        /// With LinkAll, every axis of the collection shows the range of the first one.
        /// </summary>
        public override double MinValue
        {
            get { return IsShared ? m_parent[0].MinValue : base.MinValue; }
            set { if (IsShared) { m_parent[0].MinValue = value; } else { base.MinValue = value; } }
        }

        public override double MaxValue
        {
            get { return IsShared ? m_parent[0].MaxValue : base.MaxValue; }
            set { if (IsShared) { m_parent[0].MaxValue = value; } else { base.MaxValue = value; } }
        }

        public override PlotRange PreferredRangeLimit
        {
            get
            {
                return IsHorizontal ? PlotControl.GetPreferredXRangeLimit(0, m_index)
                                    : PlotControl.GetPreferredYRangeLimit(m_index, 0);
            }
        }

        /// <summary>
        /// The part facing the panes' plot areas: the pane border pixel and the axis line pixel
        /// are left out at both ends.
        /// </summary>
        public override Rectangle CalcInnerBounds(Rectangle bounds)
        {
            return IsHorizontal ? new Rectangle(bounds.Left + 1, bounds.Top, bounds.Width - 3, bounds.Height)
                                : new Rectangle(bounds.Left, bounds.Top + 1, bounds.Width, bounds.Height - 3);
        }

        public void Draw(Graphics g, Rectangle rect)
        {
            UpdateBounds(rect.Left, rect.Top, rect.Width, rect.Height);
            Rectangle inner = CalcInnerBounds(rect);
            Draw(g, rect, rect, inner);
        }

        internal void UpdateSize(int width, int height)
        {
            UpdateBounds(Bounds.Left, Bounds.Top, width, height);
        }

        private bool IsShared
        {
            get { return m_parent.LinkAll && m_index != 0 && 0 < m_parent.Count; }
        }
    }
}
