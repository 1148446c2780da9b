namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// The trace helper as this part's files call it, with the level of its interface calls (the
    /// part holds no copy of its own: part 009's AgtVoyTrace copy is compiled in and does the tracing).
    /// </summary>
    internal class TraceMe : AgtVoyTrace.TraceMe
    {
        public const int TR_INFO = 1;
    }
}
