// Stand-in for the event-manipulation framework's manipulator base: receives the routed control events, detects drags, moves the rubber band.
namespace Agilent.MassSpectrometry.EventManipulating.Model
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public abstract class EventManipulatorBase : IDisposable
    {
        private IEventContext m_context;
        private MouseButtons m_downButton = MouseButtons.None;
        private Point m_downPoint;
        private IRubberBand m_rubberBand;

        protected EventManipulatorBase(IEventContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            m_context = context;
        }

        /// <summary>True between the start and the end of a drag.</summary>
        public bool Dragging { get; protected set; }

        /// <summary>The band moved with the mouse while dragging; replacing it hides the old one.</summary>
        public IRubberBand RubberBand
        {
            get { return m_rubberBand; }
            protected set
            {
                if (m_rubberBand != null && !ReferenceEquals(m_rubberBand, value))
                {
                    m_rubberBand.Hide();
                }
                m_rubberBand = value;
            }
        }

        public void Push()
        {
            m_context.Push(this);
        }

        public void Pop()
        {
            m_context.Pop(this);
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnEnd()
        {
            RubberBand = null;
        }

        public virtual void OnMouseDown(object sender, MouseEventArgs e)
        {
            m_downButton = e.Button;
            m_downPoint = e.Location;
        }

        public virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (Dragging)
            {
                if (m_rubberBand != null)
                {
                    m_rubberBand.MoveTo(sender as Control, e.Location);
                }
            }
            else if (m_downButton != MouseButtons.None && e.Button != MouseButtons.None)
            {
                Size drag = SystemInformation.DragSize;
                if (Math.Abs(e.X - m_downPoint.X) > drag.Width / 2 || Math.Abs(e.Y - m_downPoint.Y) > drag.Height / 2)
                {
                    DragStart(sender as Control, m_downPoint, e);
                }
            }
        }

        public virtual void OnMouseUp(object sender, MouseEventArgs e)
        {
            m_downButton = MouseButtons.None;
            if (Dragging)
            {
                DragEnd(sender as Control, e);
            }
        }

        public virtual void OnMouseWheel(object sender, MouseEventArgs e)
        {
        }

        public virtual void OnDoubleClick(object sender, EventArgs e)
        {
        }

        public virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
        }

        public virtual void OnKeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>Called once the mouse moved past the drag size with a button held.</summary>
        protected virtual void DragStart(Control control, Point startPoint, MouseEventArgs e)
        {
            Dragging = true;
        }

        /// <summary>Called when the button is released after a drag.</summary>
        protected virtual void DragEnd(Control control, MouseEventArgs e)
        {
            Dragging = false;
            RubberBand = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
