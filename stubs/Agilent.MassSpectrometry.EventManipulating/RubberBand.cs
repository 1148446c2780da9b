// Stand-in for the event-manipulation framework's rubber band: remembers where it was drawn and erases itself by repainting the control.
namespace Agilent.MassSpectrometry.EventManipulating
{
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.MassSpectrometry.EventManipulating.Model;

    public abstract class RubberBand : IRubberBand
    {
        private Control m_control;
        private Point m_position;

        /// <summary>Where the free corner was last drawn.</summary>
        public Point Position
        {
            get { return m_position; }
        }

        public virtual void MoveTo(Control ctrl, Point position)
        {
            Hide();
            m_control = ctrl;
            m_position = position;
            Draw(ctrl, position);
        }

        public void Hide()
        {
            // GDI+ has no XOR pen, so the band is erased by repainting what lies under it.
            if (m_control != null)
            {
                m_control.Refresh();
                m_control = null;
            }
        }

        protected abstract void Draw(Control ctrl, Point point);
    }
}
