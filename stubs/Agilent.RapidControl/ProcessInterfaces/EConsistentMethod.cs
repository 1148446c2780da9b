// Stand-in for the device-control framework's result of a module's method consistency check (outside code).
namespace Agilent.RapidControl.ProcessInterfaces
{
    public enum EConsistentMethod
    {
        Consistent = 0,
        WasNotConsistentButConsistencyWasResolved,
        WasNotConsistentButConsistencyWasResolvedEvenUncritically,
        NoMethodsAvailable,
        // The names the method pane (120) reads a driver's answer under: consistent, or not (inconsistent, mixed, incomplete, unsupported).
        CONSISTENT = Consistent,
        INCONSISTENT = NoMethodsAvailable + 1,
        MIXED,
        INCOMPLETE,
        UnSupported
    }
}
