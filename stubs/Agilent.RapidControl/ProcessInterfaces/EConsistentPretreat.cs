// Stand-in for the device-control framework's result of a module's pretreatment consistency check (outside code).
namespace Agilent.RapidControl.ProcessInterfaces
{
    public enum EConsistentPretreat
    {
        Consistent = 0,
        WasNotConsistentButConsistencyWasResolved,
        NoPretreatmentsAvailable
    }
}
