/*
 * Holds integer trace constants in static classes and enums; several names share the value 3 and
 * others 5, so a check on the level alone cannot tell those names apart.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>Trace levels by subsystem, passed as the level of a TraceMe call.</summary>
    internal static class TraceFilter
    {
        public const int TRACEENGCORE = 3;
    }

    internal static class TraceLevel
    {
        public const int FUNC_INTERFACE = 3;
        public const int VERBOSE_LOW = 5;
    }

    internal static class TraceingEnable
    {
        public const int ENABLE_TIME_ENTRY = 3;
        public const int ENABLE_INFO = 5;
        public const int ENABLE_TIME_EXIT = 3;
        public const int ENABLE_DEBUG_ENTRY = 7;
    }

    internal enum FilterLevel
    {
        LEVEL_CONTROLLER = 3
    }

    /// <summary>
    /// Values are fixed explicitly, so casting to int compares them with the constants above.
    /// </summary>
    internal enum AgtVoyTrcLevels
    {
        AgtVoyTraceError = 1,
        AgtVoyTraceCall = 3,
        AgtVoyTraceInfo = 5
    }
}
