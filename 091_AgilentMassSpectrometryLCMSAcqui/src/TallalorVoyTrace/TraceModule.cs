namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Trace areas the discovery engine hands to TraceMe, whose calls take the area as a number.
    /// </summary>
    internal static class TraceModule
    {
        internal const int DeviceConnection = 1;
        internal const int DeviceDriver = 2;
        internal const int UserInterface = 3;
    }
}
