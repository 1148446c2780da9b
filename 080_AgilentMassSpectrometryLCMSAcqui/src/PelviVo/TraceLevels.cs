namespace Agilent.MassSpectrometry.LCMSAcquisition.PelviVo
{
    /// <summary>
    /// Trace levels the configuration dialog hands to TraceMe, whose calls take the level as a number;
    /// a higher number is a more detailed level.
    /// </summary>
    internal static class TraceLevels
    {
        public const int Level1 = 1;
        public const int Level2 = 2;
        public const int Level3 = 3;
        public const int Level5 = 5;
    }
}
