// Stand-in for the event-manipulation framework's context: hooks registered controls and routes their events to the top manipulator.
namespace Agilent.MassSpectrometry.EventManipulating
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Agilent.MassSpectrometry.EventManipulating.Model;

    public class EventContext : IEventContext
    {
        private readonly List<EventManipulatorBase> m_stack = new List<EventManipulatorBase>();

        public EventManipulatorBase Current
        {
            get { return m_stack.Count == 0 ? null : m_stack[m_stack.Count - 1]; }
        }

        public void RegisterControl(Control control)
        {
            control.MouseDown += (s, e) => Route(m => m.OnMouseDown(s, e));
            control.MouseMove += (s, e) => Route(m => m.OnMouseMove(s, e));
            control.MouseUp += (s, e) => Route(m => m.OnMouseUp(s, e));
            control.MouseWheel += (s, e) => Route(m => m.OnMouseWheel(s, e));
            control.DoubleClick += (s, e) => Route(m => m.OnDoubleClick(s, e));
            control.KeyDown += (s, e) => Route(m => m.OnKeyDown(s, e));
            control.KeyUp += (s, e) => Route(m => m.OnKeyUp(s, e));
        }

        public void Push(EventManipulatorBase manipulator)
        {
            m_stack.Add(manipulator);
            manipulator.OnStart();
        }

        public void Pop(EventManipulatorBase manipulator)
        {
            if (m_stack.Remove(manipulator))
            {
                manipulator.OnEnd();
                manipulator.Dispose();
            }
        }

        private void Route(Action<EventManipulatorBase> call)
        {
            EventManipulatorBase current = Current;
            if (current != null)
            {
                call(current);
            }
        }
    }
}
