namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Rubber band of an X range: a shaded box over the full height of its region.
    /// </summary>
    public class XRangeFillBoxRubberBand : BoxRubberBand
    {
        public XRangeFillBoxRubberBand(Point startPoint, Rectangle region)
            : base(startPoint, region)
        {
        }

        protected override void Draw(Control ctrl, Point point)
        {
            int left = Math.Min(StartPoint.X, point.X);
            int right = Math.Max(StartPoint.X, point.X);
            using (Graphics g = ctrl.CreateGraphics())
            using (Brush brush = new SolidBrush(Color.FromArgb(64, SystemColors.Highlight)))
            {
                g.FillRectangle(brush, left, Region.Top, right - left, Region.Height);
            }
        }
    }
}
