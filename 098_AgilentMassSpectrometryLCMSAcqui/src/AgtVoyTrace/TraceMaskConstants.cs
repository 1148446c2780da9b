namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>
    /// Trace mask bits the launcher UI passes as the level of each TraceMe call.
    /// </summary>
    internal class TraceMaskConstants
    {
        internal const int TM_GEN = 1;
        internal const int TM_EVENT = 2;
        internal const int TM_EVENT_HANDLER = 4;
    }
}
