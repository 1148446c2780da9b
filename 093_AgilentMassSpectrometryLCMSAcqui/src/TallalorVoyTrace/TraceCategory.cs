namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace
{
    /// <summary>
    /// Trace areas the device configuration hands to TraceMe, whose calls take the area as a number.
    /// </summary>
    internal static class TraceCategory
    {
        internal const int DEVICECONFIG = 1;
        internal const int DRIVERDATA = 2;
        internal const int LOADER = 3;
        internal const int UI = 4;
    }
}
