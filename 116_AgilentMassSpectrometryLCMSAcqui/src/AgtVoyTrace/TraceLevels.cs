namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>
    /// Trace levels the adapter passes to TraceMe (errors at 1, status at 5).
    /// </summary>
    internal enum SCICTraceLevel
    {
        Error = 1,
        Info = 5
    }

    /// <summary>
    /// Trace levels the data writer and the event converter pass to TraceMe.
    /// </summary>
    internal static class TraceLevel
    {
        public const int ERROR = 1;
        public const int APP_TRACELEVEL_ERRREXCEP_LVL = 1;
        public const int APP_TRACELEVEL_STATUSINFO_LVL = 5;
        public const int DATAACQUISITION_ADAPTERS_API = 5;
    }
}
