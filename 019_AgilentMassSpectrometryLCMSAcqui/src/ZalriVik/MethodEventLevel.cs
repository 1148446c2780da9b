namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    /// <summary>
    /// Trace levels of the column setup dialog's event handlers, which TraceMe takes as a number: the main path of a
    /// user action, and the transitions between its steps.
    /// </summary>
    internal static class MethodEventLevel
    {
        public const int MainPath = 1;
        public const int Trans = 2;
    }
}
