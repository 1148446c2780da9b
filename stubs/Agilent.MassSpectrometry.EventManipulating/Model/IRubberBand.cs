// Stand-in for the event-manipulation framework's rubber-band contract (a band drawn while dragging).
namespace Agilent.MassSpectrometry.EventManipulating.Model
{
    using System.Drawing;
    using System.Windows.Forms;

    public interface IRubberBand
    {
        /// <summary>Moves the band's free corner to the position and redraws it on the control.</summary>
        void MoveTo(Control ctrl, Point position);

        /// <summary>Removes the band from the control it was drawn on.</summary>
        void Hide();
    }
}
