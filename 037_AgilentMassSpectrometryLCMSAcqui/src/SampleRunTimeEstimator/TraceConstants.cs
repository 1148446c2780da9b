namespace Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator
{
    /// <summary>Trace levels of the estimator, from its public calls down to single functions.</summary>
    internal static class TraceConstants
    {
        public const int PUBLIC_API = 1;
        public const int GENERAL = 2;
        public const int CONSTRUCTORS = 3;
        public const int METHODS = 4;
        public const int METHOD_SETTINGS = 5;
        public const int FUNCTION_SCOPE = 6;
    }
}
