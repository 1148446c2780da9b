namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System;
    using System.Collections.Generic;
    using Agilent.MassSpectrometry.GUI.Plot.Events;

    /// <summary>
    /// Stack of earlier views of a plot control; Undo goes back one step.
    /// </summary>
    public class ZoomHistory : IDisposable
    {
        private PlotControl m_control;
        private readonly Stack<ZoomInfo> m_stack = new Stack<ZoomInfo>();

        internal ZoomHistory(PlotControl control)
        {
            m_control = control;
        }

        public int Count
        {
            get { return m_stack.Count; }
        }

        /// <summary>
        /// Saves the view before a zoom; the event carries it and the view now shown.
        /// </summary>
        public void Push(ZoomInfo zoomInfo)
        {
            m_stack.Push(zoomInfo);
            m_control.FireZoomHistoryChanged(new ZoomHistoryEventArgs(zoomInfo, new ZoomInfo(m_control)));
        }

        /// <summary>
        /// Restores the last saved view and returns it; null when there is none.
        /// </summary>
        public ZoomInfo Undo()
        {
            if (0 == m_stack.Count)
            {
                return null;
            }
            ZoomInfo current = new ZoomInfo(m_control);
            ZoomInfo previous = m_stack.Pop();
            previous.Restore();
            m_control.FireZoomHistoryChanged(new ZoomHistoryEventArgs(current, previous));
            return previous;
        }

        public void Clear()
        {
            if (0 < m_stack.Count)
            {
                m_stack.Clear();
                m_control.FireZoomHistoryChanged(new ZoomHistoryEventArgs(null, null));
            }
        }

        public void Dispose()
        {
            m_stack.Clear();
            m_control = null;
        }
    }
}
