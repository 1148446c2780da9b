namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    // Trace levels the study manager's files pass to TraceMe (which takes an int level): 1 errors, 3 information,
    // 5 method flow, 7 details. The trace helper itself is part 105's copy, compiled in.

    internal partial class TraceMe
    {
        public const int TR_ERRORS = 1, TRACE_DEFAULT = 3, TRACE_INFO = 3, TR_CALLBACKS = 5, TRACE_METHOD = 5, TRACE_DEBUG = 6, TR_MAX = 7;
    }

    internal static class TraceLevel
    {
        public const int Error = 1, Warning = 2, Init = 3, Out = 3, Func = 5, Resize = 6, Verbose = 7;
    }

    internal static class EventTraceLevel
    {
        public const int Error = 1, Info = 3, Block = 5, DetailProgram = 7;
    }
}
