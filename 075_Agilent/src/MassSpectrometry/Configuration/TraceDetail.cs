namespace Agilent.MassSpectrometry.Configuration
{
    /// <summary>
    /// Trace levels used by the key resolver (Low = most important).
    /// </summary>
    public enum TraceDetail
    {
        Low = 1,
        Medium = 2
    }
}
