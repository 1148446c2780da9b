/*
 * Draws a circle of radius Size around (x, y): it fills with Color only when the colour is not
 * fully transparent, then always outlines the circle with LineColor.
 */
namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System.Drawing;

    /// <summary>
    /// A circle centred on the point.
    /// </summary>
    public class CircleMarker : Marker
    {
        public override void Draw(Graphics g, int x, int y)
        {
            // With Size 4 at (50, 20), the bounding box is 8 by 8 and starts at (46, 16).
            Rectangle r = new Rectangle(x - Size, y - Size, 2 * Size, 2 * Size);
            if (Color.A != 0)
            {
                using (Brush brush = new SolidBrush(Color))
                {
                    g.FillEllipse(brush, r);
                }
            }
            using (Pen pen = new Pen(LineColor))
            {
                g.DrawEllipse(pen, r);
            }
        }
    }
}
