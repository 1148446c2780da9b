namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System.Drawing;

    /// <summary>
    /// Peaks of the series of a pane's plot data: position, label, marker and filled area.
    /// </summary>
    public interface IPeakData
    {
        int GetPeakCount(int series);
        void GetPeak(int series, int peak, out double x, out double y);
        bool DisplayLabel(int series, int peak, ref string label, ref Color color);
        bool DisplayMarker(int series, int peak, ref Marker marker);

        /// <summary>
        /// Returns true to fill the area between the points startPlotIndex..endPlotIndex and the
        /// baseline from (startBaselineX, startBaselineY) to (endBaselineX, endBaselineY).
        /// </summary>
        bool Fill(int series, int peak, ref int startPlotIndex, ref int endPlotIndex, ref double startBaselineX, ref double startBaselineY, ref double endBaselineX, ref double endBaselineY, ref Color baselineColor, ref Color fillColor);
    }
}
