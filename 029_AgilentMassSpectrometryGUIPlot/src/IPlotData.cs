/*
 * Defines what a pane reads to draw lines: the number of series, whether each series is shown, its
 * line style, and its points fetched one at a time by series and index.
 */
namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Series of points a pane draws.
    /// </summary>
    public interface IPlotData
    {
        void GetXRange(out double minX, out double maxX);
        void GetYRange(out double minY, out double maxY);
        int GetSeriesCount();
        bool DisplaySeries(int series);
        void GetSeriesLineStyle(int series, out PlotModes mode, out Color color, out DashStyle style, out int width);
        int GetPointCount(int series);
        /// <summary>
        /// PlotPane draws a series only when DisplaySeries is true, the mode is not None and there
        /// are at least two points.
        /// </summary>
        void GetPoint(int series, int pointIndex, out double x, out double y);
    }
}
