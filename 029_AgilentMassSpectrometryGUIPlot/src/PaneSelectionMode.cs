namespace Agilent.MassSpectrometry.GUI.Plot
{
    /// <summary>
    /// How many panes may be selected at once.
    /// </summary>
    public enum PaneSelectionMode
    {
        None,
        Single,
        Multiple
    }
}
