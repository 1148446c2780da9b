namespace Agilent.MSAcquisition.SharedScripts
{
    /// <summary>
    /// Trace levels the scripts hand to TraceMe, whose calls take the level as a number.
    /// </summary>
    internal static class TraceLevel
    {
        internal const int Error = 1;
        internal const int Info = 3;
    }
}
