/*
 * Turns the base manipulator's drag hooks, which receive a plain Control, into virtual OnDragStart
 * and OnDragEnd that receive a PlotControl. The default versions set and clear Dragging, and clear
 * RubberBand at the end of a drag. Shared cursors for shifting and stretching axes are exposed as
 * static properties.
 */
namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.MassSpectrometry.EventManipulating.Model;

    /// <summary>
    /// Base of the plot's mouse manipulators: hands drags on a plot control to OnDragStart and
    /// OnDragEnd.
    /// </summary>
    public abstract class PlotEventManipulatorBase : EventManipulatorBase
    {
        protected PlotEventManipulatorBase(IEventContext context)
            : base(context)
        {
        }

        public static Cursor HorizontalShiftCursor { get { return Cursors.SizeWE; } }
        public static Cursor VerticalShiftCursor { get { return Cursors.SizeNS; } }
        /// <summary>
        /// Stretching uses the splitter cursors; shifting uses the sizing arrows.
        /// </summary>
        public static Cursor HorizontalStretchCursor { get { return Cursors.VSplit; } }
        public static Cursor VerticalStretchCursor { get { return Cursors.HSplit; } }

        public virtual void OnDragStart(PlotControl control, Point startPoint, MouseEventArgs e)
        {
            // An override that does not call the base leaves Dragging unset.
            Dragging = true;
        }

        public virtual void OnDragEnd(PlotControl control, MouseEventArgs e)
        {
            Dragging = false;
            // Ending a drag also drops any rubber band, so overrides should call the base to clear
            // it.
            RubberBand = null;
        }

        protected override void DragStart(Control control, Point startPoint, MouseEventArgs e)
        {
            // The as cast passes null when the control is not a PlotControl, so overrides receive
            // null in that case.
            OnDragStart(control as PlotControl, startPoint, e);
        }

        protected override void DragEnd(Control control, MouseEventArgs e)
        {
            OnDragEnd(control as PlotControl, e);
        }
    }
}
