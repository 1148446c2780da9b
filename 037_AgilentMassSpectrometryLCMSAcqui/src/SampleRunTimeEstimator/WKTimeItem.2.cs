namespace Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator
{
    /// <summary>
    /// method object. Worklist really calls methods.
    /// </summary>
    internal class WKTimeItem: IWKTimeItem
    {
        /// <summary>
        /// Holds the resolved full method path, not just a name.
        /// </summary>
        public string MethodName { get; set; }
        /// <summary>
        /// Number of samples that use this method, starting at 1.
        /// </summary>
        public int RepeatTime { get; set; }
    }
}
