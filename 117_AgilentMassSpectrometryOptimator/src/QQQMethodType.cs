namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    /// <summary>
    /// The QQQ method types, as part 063 defines them (063_*/src/Optimizer.2.cs). Part 063 does
    /// not compile yet: once it does, this file goes and this part references 063 instead.
    /// </summary>
    public enum QQQMethodType
    {
        MS2SIM,
        PISCAN,
        MRM,
        DYNAMICMRM,
        PISCAN_NARROW
    }
}
