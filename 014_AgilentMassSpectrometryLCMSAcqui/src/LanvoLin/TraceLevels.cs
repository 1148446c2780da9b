namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    /// <summary>
    /// The logical instrument's trace level (its set of the trace module), as the controller files name it.
    /// </summary>
    internal static class TraceProcSets
    {
        internal static class LCMSAcquisition
        {
            public const int LogicalInstrument = 5;
        }
    }

    /// <summary>
    /// Trace levels as the device files name them.
    /// </summary>
    internal static class TraceLevel
    {
        public const int INFO = 3, DATA = 7, VERBOSE = 9;
    }

    /// <summary>
    /// The trace components of the device-control side, as the state handling files name them (their values are trace levels).
    /// </summary>
    internal static class RapidControlMgr
    {
        internal enum TraceComponent
        {
            General = 1,
            Events = 3,
            LogicalInstrument = 5
        }
    }
}
