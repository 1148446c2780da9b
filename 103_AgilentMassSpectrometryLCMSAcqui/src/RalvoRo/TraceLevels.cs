namespace Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo
{
    /// <summary>
    /// Trace levels the script dialog hands to TraceMe, whose calls take the level as a number;
    /// a higher number is a more detailed level.
    /// </summary>
    internal static class TraceLevels
    {
        public const int Basic = 1;
        public const int Functions = 2;
        public const int Parameter = 3;
        public const int Verbose = 4;
        public const int Detailed = 5;
    }
}
