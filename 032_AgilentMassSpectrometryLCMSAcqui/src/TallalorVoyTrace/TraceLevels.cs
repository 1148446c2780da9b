namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Trace levels of the method migrator, passed as the level of a TraceMe call.
    /// </summary>
    internal static class TRACE_GROUP
    {
        public const int TRC_GRP_LIFETIME = 1;
        public const int TRC_GRP_FUNCTION_ENTRY = 2;
        public const int TRC_GRP_UI_EVENT = 4;
    }

    /// <summary>
    /// Trace masks (cast to the level of a TraceMe call).
    /// </summary>
    internal enum enTcMasks
    {
        TC_LOAD = 1
    }

    /// <summary>
    /// Trace level of function entries and exits.
    /// </summary>
    internal static class TraceInfo
    {
        public const int FUNCTIONINFO = 2;
    }

    /// <summary>
    /// Trace levels by layer (cast to the level of a TraceMe call).
    /// </summary>
    internal enum EtraceID
    {
        MIGRATION_LAYER = 3
    }
}
