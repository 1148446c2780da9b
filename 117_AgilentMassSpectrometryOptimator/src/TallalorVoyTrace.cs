namespace Agilent.MassSpectrometry.LCMSAcquisition
{
    /// <summary>
    /// The trace helper as this part's files call it: a class TallalorVoyTrace holding the trace
    /// levels they pass and TraceMe (the part holds no copy of its own: the AgtVoyTrace copy of
    /// part 009 is compiled in and does the tracing).
    /// </summary>
    internal static class TallalorVoyTrace
    {
        public const int TRACE_LVL_INFORMATION = 3, TRACE_LVL_MEDIUM = 5;

        internal class TraceMe : AgtVoyTrace.TraceMe
        {
        }
    }
}
