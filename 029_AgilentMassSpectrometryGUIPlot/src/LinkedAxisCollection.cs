/*
 * Keeps an ordered list of LinkedAxis objects for one side of a PlotControl; the axis type is
 * fixed at construction from the horizontal and secondary flags. The control sizes the list with
 * SetCount. Changing Extent or Visible triggers a relayout of the control through UpdatePaneSize
 * and Invalidate, while LinkAll only repaints. HitTest turns a point inside one indexed axis into
 * HitTestInfo carrying the row or column. Dispose detaches the control, after which layout updates
 * do nothing.
 */
namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// The linked axes of one side of the control: one per column (bottom) or per row (left, right).
    /// </summary>
    public class LinkedAxisCollection : IDisposable
    {
        private PlotControl m_control;
        private readonly AxisType m_type;
        private readonly List<LinkedAxis> m_axes = new List<LinkedAxis>();
        private int m_extent;
        private bool m_visible = true;
        private bool m_linkAll;

        internal LinkedAxisCollection(PlotControl control, bool horizontal, bool secondary)
        {
            m_control = control;
            // The horizontal flag wins: a horizontal collection is X whatever secondary says.
            m_type = horizontal ? AxisType.X : (secondary ? AxisType.Y2 : AxisType.Y);
        }

        public PlotControl PlotControl { get { return m_control; } }
        public int Count { get { return m_axes.Count; } }
        public LinkedAxis this[int index] { get { return m_axes[index]; } }
        public int OuterExtent { get { return m_extent; } }

        public int Extent
        {
            get { return m_extent; }
            set { m_extent = value; UpdateLayout(); }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; UpdateLayout(); }
        }

        /// <summary>
        /// When true, one range is shared by all axes of the collection (and auto-scaled over all panes).
        /// </summary>
        public bool LinkAll
        {
            get { return m_linkAll; }
            // Only a repaint is requested here, since sharing a range does not change the layout.
            set { m_linkAll = value; m_control.Invalidate(); }
        }

        public LinkedAxis GetLinkedAxis(int index)
        {
            return m_axes[index];
        }

        /// <summary>
        /// Axes are removed from the end and appended with index equal to the current count, so the
        /// surviving axes keep their objects and indices. Example: going from 3 to 5 adds indices 3
        /// and 4; going from 5 to 2 removes 4, 3 and 2.
        /// </summary>
        internal void SetCount(int count)
        {
            while (m_axes.Count > count)
            {
                m_axes.RemoveAt(m_axes.Count - 1);
            }
            while (m_axes.Count < count)
            {
                m_axes.Add(new LinkedAxis(this, m_axes.Count, m_type));
            }
        }

        internal HitTestInfo HitTest(Point point, int index)
        {
            // Returns null when the side is hidden, the index is outside the list, or the point
            // lies outside that one axis's bounds; no other axis is tested.
            if (!m_visible || 0 > index || index >= m_axes.Count || !m_axes[index].Bounds.Contains(point))
            {
                return null;
            }
            HitTestInfo info = new HitTestInfo();
            info.Type = (m_type == AxisType.X) ? HitTestType.LinkedXAxis : (m_type == AxisType.Y ? HitTestType.LinkedYAxis : HitTestType.LinkedY2Axis);
            // An X axis belongs to a column and a Y or Y2 axis to a row, so the unused coordinate
            // is -1. Example: index 2 on X gives Column 2, Row -1.
            info.Row = (m_type == AxisType.X) ? -1 : index;
            info.Column = (m_type == AxisType.X) ? index : -1;
            return info;
        }

        public void Dispose()
        {
            // Once the control is null, UpdateLayout skips its work because of its null check.
            m_axes.Clear();
            m_control = null;
        }

        private void UpdateLayout()
        {
            if (m_control != null)
            {
                m_control.UpdatePaneSize();
                m_control.Invalidate();
            }
        }
    }
}
