namespace Agilent.MassSpectrometry.GUI.Plot
{
    /// <summary>
    /// Plot data that puts some series on the second Y axis.
    /// </summary>
    public interface IPlotDataAxisAssoc
    {
        bool IsSecondaryY(int series);
    }
}
