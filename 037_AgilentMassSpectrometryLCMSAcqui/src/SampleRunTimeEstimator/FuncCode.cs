namespace Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator
{
    /// <summary>Function codes of an injector's injection program rows (the one the estimator looks for).</summary>
    internal enum FuncCode
    {
        NeedleWash = 3
    }
}
