namespace Agilent.MassSpectrometry.GUI.Plot
{
    /// <summary>
    /// How a series is drawn: not at all, or as a line through its points.
    /// </summary>
    public enum PlotModes
    {
        None,
        Lines
    }
}
