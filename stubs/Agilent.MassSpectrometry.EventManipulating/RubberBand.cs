// Stand-in for the event-manipulation framework's rubber band: remembers the control it was drawn on and erases itself by repainting that control.
namespace Agilent.MassSpectrometry.EventManipulating
{
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.MassSpectrometry.EventManipulating.Model;

    public abstract class RubberBand : IRubberBand
    {
        private Control m_control;

        public virtual void MoveTo(Control ctrl, Point position)
        {
            Hide();
            m_control = ctrl;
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
