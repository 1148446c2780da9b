namespace Agilent.MassSpectrometry.LCMSAcquisition.SamplePositionValidator
{
    /// <summary>Trace levels of the validator: general lines and the low-level ones.</summary>
    internal static class TraceKeys
    {
        public const int TraceGeneralLevelKey = 1;
        public const int TraceLowLevelKey = 5;
    }
}
