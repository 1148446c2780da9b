namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    /// <summary>
    /// The trace helper as the engine files call it: a class TallalorVoyTrace holding the trace
    /// levels they pass and TraceMe (this part's copy in the TallalorVoyTrace namespace does the tracing).
    /// </summary>
    internal static class TallalorVoyTrace
    {
        public const int ErrorTraceLevel = 1, ModuleTracesDetail = 5, DetailLogTraceLevel = 9;

        public enum TraceFlags
        {
            ERROR = 1,
            PUBLIC = 5,
            CONSTRUCT = 7
        }

        internal class TraceMe : Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe
        {
        }
    }
}
