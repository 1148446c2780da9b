/*
 * Gives one pane its own X, Y or second Y axis, with an extent of 34 for X and 60 for the others.
 * While the pane is linked in the axis's direction, LinkedAxis finds the shared axis by the pane's
 * column (X) or row (Y, Y2), and MinValue and MaxValue read and write that axis instead of this
 * one. A range change on one linked pane therefore shows on every pane in that column or row.
 * After Dispose clears the pane, PlotControl and LinkedAxis return null, so range reads fall back
 * to this axis's own values.
 */
namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System;
    using System.Drawing;

    /// <summary>
    /// X, Y or second Y axis of one pane. Its bounds are pane coordinates. While the pane is linked
    /// on this axis's direction, the range is read from and written to the shared linked axis.
    /// </summary>
    public class PaneAxis : Axis, IDisposable
    {
        private Pane m_pane;
        private readonly Gridlines m_majorGridlines = new Gridlines();
        private readonly Gridlines m_minorGridlines = new Gridlines();

        internal PaneAxis(Pane pane, AxisType type)
            : base(type, type == AxisType.X ? 34 : 60)
        {
            m_pane = pane;
        }

        public Pane Pane { get { return m_pane; } }
        public override PlotControl PlotControl { get { return (m_pane != null) ? m_pane.PlotControl : null; } }
        public Gridlines MajorGridlines { get { return m_majorGridlines; } }
        public Gridlines MinorGridlines { get { return m_minorGridlines; } }

        /// <summary>
        /// The shared axis this one follows, or null when the pane is not linked this way.
        /// </summary>
        public LinkedAxis LinkedAxis
        {
            get
            {
                PlotControl control = PlotControl;
                if (control == null)
                {
                    return null;
                }
                LinkedAxisCollection axes;
                int index;
                if (IsHorizontal)
                {
                    axes = m_pane.XLinked ? control.InternalLinkedAxesX : null;
                    index = m_pane.Column;
                }
                else
                {
                    // Secondary axes use their own collection, so a second Y range is shared only
                    // with other second Y axes in the row.
                    axes = m_pane.YLinked ? (IsSecondary ? control.InternalLinkedAxesY2 : control.InternalLinkedAxesY) : null;
                    index = m_pane.Row;
                }
                // A row or column past the collection's end gives null; for example, column 2 with
                // two linked X axes keeps its own range.
                return (axes != null && 0 <= index && index < axes.Count) ? axes[index] : null;
            }
        }

        public override double MinValue
        {
            get { LinkedAxis la = LinkedAxis; return (la != null) ? la.MinValue : base.MinValue; }
            // The linked axis may forward this again to the collection's first axis when LinkAll
            // is set.
            set { LinkedAxis la = LinkedAxis; if (la != null) { la.MinValue = value; } else { base.MinValue = value; } }
        }

        public override double MaxValue
        {
            get { LinkedAxis la = LinkedAxis; return (la != null) ? la.MaxValue : base.MaxValue; }
            set { LinkedAxis la = LinkedAxis; if (la != null) { la.MaxValue = value; } else { base.MaxValue = value; } }
        }

        public override PlotRange PreferredRangeLimit
        {
            get
            {
                // The limit is looked up by the pane's row and column.
                return IsHorizontal ? PlotControl.GetPreferredXRangeLimit(m_pane.Row, m_pane.Column)
                                    : PlotControl.GetPreferredYRangeLimit(m_pane.Row, m_pane.Column);
            }
        }

        internal override Point ControlOffset
        {
            // Shifts pane coordinates by the pane's position to get control coordinates.
            get { return m_pane.Location; }
        }

        public void Dispose()
        {
            m_pane = null;
        }
    }
}
