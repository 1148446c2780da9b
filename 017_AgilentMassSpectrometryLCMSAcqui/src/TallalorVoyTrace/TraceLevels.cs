namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Trace levels this part's files hand to TraceMe, whose calls take the level as a number:
    /// the reader and writer name them by leg (HIGH for the interface calls, LOW for the helpers
    /// below them), the value object by L1, and the method pane tab by kind of message.
    /// </summary>
    internal static class TR_LEG
    {
        public const int HIGH = 1, REG = 2, LOW = 3;
    }

    internal static class Level
    {
        public const int L1 = 1;
    }

    internal enum TraceLevel : uint
    {
        APPERR = 1,
        ERROR = 2,
        FUNCTION = 4,
        INFORMATION = 8
    }
}
