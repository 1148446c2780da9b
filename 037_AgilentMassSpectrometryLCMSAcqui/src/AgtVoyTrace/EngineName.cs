namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    /// <summary>The names the engine launcher hands its engines out by.</summary>
    internal static class EngineName
    {
        public const string ACQENG = "AcqEng";
    }
}
