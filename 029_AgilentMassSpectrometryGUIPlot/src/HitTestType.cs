namespace Agilent.MassSpectrometry.GUI.Plot
{
    /// <summary>
    /// The part of the control a point lies on.
    /// </summary>
    public enum HitTestType
    {
        None,
        PlotArea,
        TopTitle,
        XAxis,
        XAxisTitle,
        YAxis,
        YAxisTitle,
        Y2Axis,
        Y2AxisTitle,
        LinkedXAxis,
        LinkedYAxis,
        LinkedY2Axis
    }
}
