/*
 * Takes a snapshot of axis ranges in its constructor: every linked X, Y and Y2 axis, then the X
 * and Y axis of every pane. Each range is copied into a PlotRange at that moment. Restore writes
 * the stored minimum and maximum back onto the same Axis objects, in the order they were captured.
 */
namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System.Collections.Generic;

    /// <summary>
    /// The X and Y ranges of every pane and linked axis of a plot control at one moment.
    /// </summary>
    public class ZoomInfo
    {
        private readonly PlotControl m_control;
        private readonly List<KeyValuePair<Axis, PlotRange>> m_ranges = new List<KeyValuePair<Axis, PlotRange>>();

        public ZoomInfo(PlotControl control)
        {
            m_control = control;
            foreach (LinkedAxisCollection axes in new LinkedAxisCollection[] { control.InternalLinkedAxesX, control.InternalLinkedAxesY, control.InternalLinkedAxesY2 })
            {
                // A missing linked axis collection is skipped.
                for (int i = 0; axes != null && i < axes.Count; i++)
                {
                    Add(axes[i]);
                }
            }
            foreach (Pane pane in control.Panes)
            {
                // Null panes are skipped.
                if (pane != null)
                {
                    Add(pane.AxisX);
                    Add(pane.AxisY);
                }
            }
        }

        public PlotControl PlotControl
        {
            get { return m_control; }
        }

        /// <summary>
        /// Puts the saved ranges back.
        /// </summary>
        public void Restore()
        {
            foreach (KeyValuePair<Axis, PlotRange> range in m_ranges)
            {
                // Each axis gets its minimum first, then its maximum.
                range.Key.MinValue = range.Value.Min;
                range.Key.MaxValue = range.Value.Max;
            }
        }

        private void Add(Axis axis)
        {
            // The current values are copied now, so later zooming does not change the snapshot.
            m_ranges.Add(new KeyValuePair<Axis, PlotRange>(axis, new PlotRange(axis.MinValue, axis.MaxValue)));
        }
    }
}
