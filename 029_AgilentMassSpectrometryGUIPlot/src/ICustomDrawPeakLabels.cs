namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System.Drawing;

    /// <summary>
    /// Draws peak labels in place of the label mode: called once per label, then once with
    /// fNotifyEnd true.
    /// </summary>
    public interface ICustomDrawPeakLabels
    {
        void DrawPeakLabel(PlotPane plotPane, double x, double y, string text, Color color, bool fNotifyEnd);
    }
}
