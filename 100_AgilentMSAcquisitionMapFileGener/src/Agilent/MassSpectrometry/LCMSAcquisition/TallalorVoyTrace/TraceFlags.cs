namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>Trace categories the map file generator passes to TraceMe (they can be combined).</summary>
    internal static class TraceFlags
    {
        public const int Low = 1, ETTraceCategory_Command_Route = 2, MapGenerator = 4, TRC_MASK = 7;
    }

    /// <summary>Trace level of the user's interactive steps.</summary>
    internal static class TraceLevel
    {
        public const int Interactive = 3;
    }
}
