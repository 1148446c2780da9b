namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    // Trace levels the worklist pane's files pass to TraceMe (which takes an int level): 1 errors, 5 method flow.

    internal static class TraceLevels
    {
        public const int Method = 5;
    }

    internal static class TraceMeLevel
    {
        public const int Error = 1;
    }
}
