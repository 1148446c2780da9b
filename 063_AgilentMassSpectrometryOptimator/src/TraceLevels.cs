namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    /// <summary>
    /// Trace levels of the optimizer's calls (the trace calls take the level as a number).
    /// </summary>
    enum OPTIMIZER_TRACE_LEVEL
    {
        BASIC = 1,
        DETAIL = 2,
        VERBOSE = 3
    }

    /// <summary>
    /// Trace levels of the ion breakdown profile graph's calls.
    /// </summary>
    enum TRACE_LEVEL
    {
        LEVEL_APIS = 1,
        LEVEL_APIS_DETAILS = 2
    }
}
