namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Style of the major or minor grid lines of a pane axis.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Gridlines
    {
        public Gridlines()
        {
            Color = Color.LightGray;
            Thickness = 1;
            DashStyle = DashStyle.Dot;
        }

        public bool Visible { get; set; }
        public Color Color { get; set; }
        public int Thickness { get; set; }
        public DashStyle DashStyle { get; set; }
    }
}
