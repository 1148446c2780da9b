namespace Agilent.MSAcquisition.MelviVan
{
    /// <summary>Trace levels of the wizard's trace calls (TraceMe levels 1 to 3).</summary>
    internal enum LogFilter
    {
        FLTR_L1 = 1,
        FLTR_L2 = 2,
        FLTR_L3 = 3
    }

    /// <summary>Trace section of the study data accessor's trace calls (TraceMe level 1).</summary>
    internal enum TR_Sections : uint
    {
        TR_SECTION1 = 1
    }
}
