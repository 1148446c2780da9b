namespace Agilent.MassSpectrometry.GUI.Plot
{
    /// <summary>
    /// How a series is drawn: not at all, or as a line through its points
    /// (part 058 names it Line, part 004 draws its calibration points as ticks).
    /// </summary>
    public enum PlotModes
    {
        None,
        Lines,
        Line = Lines,
        ticks
    }
}
