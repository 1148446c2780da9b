// Stand-in for the event-manipulation framework's context contract: a stack of manipulators, the top one gets the control's events.
namespace Agilent.MassSpectrometry.EventManipulating.Model
{
    public interface IEventContext
    {
        /// <summary>The manipulator that receives events now, or null.</summary>
        EventManipulatorBase Current { get; }

        /// <summary>Puts the manipulator on top and starts it.</summary>
        void Push(EventManipulatorBase manipulator);

        /// <summary>Takes the manipulator off, ends and disposes it.</summary>
        void Pop(EventManipulatorBase manipulator);
    }
}
