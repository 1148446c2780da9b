namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System.Drawing;

    /// <summary>
    /// A symbol drawn at a data point: Size is its half width in pixels.
    /// </summary>
    public abstract class Marker
    {
        protected Marker()
        {
            Size = 3;
            Color = SystemColors.ControlText;
            LineColor = SystemColors.ControlText;
        }

        public int Size { get; set; }

        /// <summary>
        /// Fill color; Transparent draws the outline only.
        /// </summary>
        public Color Color { get; set; }

        public Color LineColor { get; set; }

        public abstract void Draw(Graphics g, int x, int y);
    }
}
