// Stand-in for the device-control framework's result of a module's pretreatment consistency check (outside code).
namespace Agilent.RapidControl.ProcessInterfaces
{
    public enum EConsistentPretreat
    {
        Consistent = 0,
        WasNotConsistentButConsistencyWasResolved,
        NoPretreatmentsAvailable,
        // The name the method pane (120) reads a consistent answer under.
        CONSISTENT = Consistent
    }
}
