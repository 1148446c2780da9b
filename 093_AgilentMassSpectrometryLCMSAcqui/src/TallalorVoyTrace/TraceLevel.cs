namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Trace level of the device configuration dialog's calls, handed to TraceMe as a number.
    /// </summary>
    internal static class TraceLevel
    {
        internal const int LEAF = 5;
    }
}
