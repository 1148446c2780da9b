// Stand-in for the event-manipulation framework's default manipulator: remembers the last pressed button and point for derived handlers.
namespace Agilent.MassSpectrometry.EventManipulating
{
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.MassSpectrometry.EventManipulating.Model;

    public class DefaultEventManipulatorBase : EventManipulatorBase
    {
        public DefaultEventManipulatorBase(IEventContext context)
            : base(context)
        {
        }

        public MouseButtons LastButton { get; private set; }

        public Point LastPoint { get; private set; }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
            LastButton = e.Button;
            LastPoint = e.Location;
        }
    }
}
