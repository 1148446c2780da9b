namespace Agilent.MassSpectrometry.GUI.Plot
{
    /// <summary>
    /// Which peak labels are drawn: all, those that do not overlap taller ones, or the highest N.
    /// </summary>
    public enum PeakLabelMode
    {
        All,
        NonOverlap,
        HighestPeaks
    }
}
