namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    /// <summary>
    /// Trace levels the engine files pass to TraceMe under these names (errors at 1, the flow of calls at 5).
    /// </summary>
    internal static class TraceLevels
    {
        public const int Error = 1, FuncArgs = 5;
    }

    /// <summary>
    /// The same trace levels under the names other engine files use.
    /// </summary>
    internal static class Trace_Level
    {
        public const int Level_1 = 1, Level_5 = 5;
    }
}
