namespace Agilent.MassSpectrometry.GUI.Plot
{
    /// <summary>
    /// Result of <see cref="PlotControl.HitTest"/>: what was hit, in which pane (null on a linked
    /// axis), and its row and column (-1 where it does not apply).
    /// </summary>
    public class HitTestInfo
    {
        public HitTestType Type { get; set; }
        public Pane Pane { get; set; }
        public int Row { get; set; }
        public int Column { get; set; }
    }
}
