namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    // Trace levels the part's files pass to TraceMe (which takes an int level).

    internal static class Trace
    {
        public const int Level1 = 1, Level5 = 5;
    }
}
