/*
 * Draws a filled triangle on an axis whose apex marks Value. Draw maps Value to pane coordinates
 * with DataToCoordinate, then to control coordinates. It anchors the triangle at the start point
 * of the axis's inner bounds, shifted by the control offset. The defaults are visible, red and
 * size 5.
 */
namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System.Drawing;

    /// <summary>
    /// A small triangle on an axis pointing at one data value.
    /// </summary>
    public class AxisMarker
    {
        public AxisMarker()
        {
            Visible = true;
            Color = Color.Red;
            Size = 5;
        }

        public double Value { get; set; }
        public bool Visible { get; set; }
        public Color Color { get; set; }
        public int Size { get; set; }

        internal void Draw(Graphics g, Axis axis)
        {
            Point offset = axis.ControlOffset;
            Point p = axis.GetStartPoint(axis.CalcInnerBounds(axis.Bounds));
            p.Offset(offset);
            int c = axis.PaneCoordinateToControlCoordinate(axis.DataToCoordinate(Value));
            int s = Size;
            Point[] tip;
            if (axis.IsHorizontal)
            {
                // Horizontal axis: the apex sits on the axis line and the base lies 2*Size below
                // it, so Size 5 gives a triangle 10 pixels wide and 10 tall.
                tip = new Point[] { new Point(c, p.Y), new Point(c - s, p.Y + 2 * s), new Point(c + s, p.Y + 2 * s) };
            }
            else
            {
                // Vertical axis: the base points right on a secondary axis and left on a primary
                // one, always 2*Size away from the apex.
                int d = axis.IsSecondary ? 2 * s : -2 * s;
                tip = new Point[] { new Point(p.X, c), new Point(p.X + d, c - s), new Point(p.X + d, c + s) };
            }
            using (Brush brush = new SolidBrush(Color))
            {
                g.FillPolygon(brush, tip);
            }
        }
    }
}
