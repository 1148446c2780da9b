namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>
    /// Trace levels the instrument configuration hands to TraceMe, whose calls take the level as a number.
    /// </summary>
    internal static class TraceLevel
    {
        internal const int L1 = 1;
        internal const int L2 = 2;
        internal const int L3 = 3;
        internal const int L7 = 7;
    }
}
