namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>
    /// Trace levels by subsystem, passed as the level of a TraceMe call.
    /// </summary>
    internal enum TFlags
    {
        Engine = 1
    }
}
