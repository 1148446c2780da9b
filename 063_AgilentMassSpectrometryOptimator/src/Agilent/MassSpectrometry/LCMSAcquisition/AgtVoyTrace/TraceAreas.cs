namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>
    /// The trace levels of the adapter's calls by area (the trace calls take the level as a number).
    /// </summary>
    internal static class TraceType
    {
        public const int INFO = 1;
        public const int DEVICE = 2;
        public const int ACQUISITION = 3;
    }

    /// <summary>
    /// The trace level of the run data's worklist calls.
    /// </summary>
    internal static class TracingAreas
    {
        public const int WorkList = 4;
    }
}
