// Stand-in for the device-control framework's result of a module's method consistency check (outside code).
namespace Agilent.RapidControl.ProcessInterfaces
{
    public enum EConsistentMethod
    {
        Consistent = 0,
        WasNotConsistentButConsistencyWasResolved,
        WasNotConsistentButConsistencyWasResolvedEvenUncritically,
        NoMethodsAvailable
    }
}
