namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>Trace levels of the engine core's subsystems, passed as the level of a TraceMe call.</summary>
    internal partial class TraceMe
    {
        public const int ENG_CORE = 3;
        public const int LOGICAL_COORD = 5;
        public const int ENTRY_ACG = 3;
        public const int ENTRY_ACG_P = 4;
        public const int ENTRY_RUNNER_UI = 6;
        public const int ENTRY_RUNNER_DEV = 7;
        public const int ENTRY_LOGICAL = 8;
    }

    /// <summary>Trace levels of the run engine's messages.</summary>
    internal enum ENUM_TRACE_TYPE
    {
        TRACE_ERROR = 1,
        TRACE_RUNNEREVENT = 7
    }
}
