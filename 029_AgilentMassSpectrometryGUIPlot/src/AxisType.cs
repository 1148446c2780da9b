namespace Agilent.MassSpectrometry.GUI.Plot
{
    /// <summary>
    /// Which side an axis belongs to: bottom (X), left (Y) or right (Y2).
    /// </summary>
    public enum AxisType
    {
        X,
        Y,
        Y2
    }
}
