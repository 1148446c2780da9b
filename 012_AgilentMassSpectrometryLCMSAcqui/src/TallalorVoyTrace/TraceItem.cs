namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Trace levels this part hands to TraceMe.
    /// </summary>
    internal static class TraceItem
    {
        public const int VSHELL = 1;
        public const int SCHEMA = 2;
    }
}
