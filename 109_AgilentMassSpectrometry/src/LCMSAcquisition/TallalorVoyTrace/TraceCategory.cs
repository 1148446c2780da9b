namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Trace levels this part's files hand to TraceMe, whose calls take the level as a number:
    /// Trace&lt;level&gt;F&lt;flag&gt;.
    /// </summary>
    internal static class TraceCategory
    {
        public const int Trace1F1 = 1, Trace3F1 = 3;
    }
}
