namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Drawing helpers for rotated text and rubber-band frames.
    /// </summary>
    public static class GraphicsHelper
    {
        /// <summary>
        /// Draws text reading from bottom to top inside rect.
        /// </summary>
        public static void DrawStringBottomUp(Graphics g, string text, Font font, Brush brush, RectangleF rect, StringFormat format)
        {
            GraphicsState state = g.Save();
            g.TranslateTransform(rect.Left, rect.Bottom);
            g.RotateTransform(-90);
            g.DrawString(text, font, brush, new RectangleF(0, 0, rect.Height, rect.Width), format);
            g.Restore(state);
        }

        /// <summary>
        /// Draws a frame between the two corners in the inverse of color (white gives black), so it
        /// stands out on a plot of that color.
        /// </summary>
        public static void DrawRectangleInvert(Graphics g, int left, int top, int right, int bottom, Color color)
        {
            using (Pen pen = new Pen(Color.FromArgb(color.R ^ 0xFF, color.G ^ 0xFF, color.B ^ 0xFF)))
            {
                pen.DashStyle = DashStyle.Dot;
                g.DrawRectangle(pen, left, top, right - left, bottom - top);
            }
        }
    }
}
