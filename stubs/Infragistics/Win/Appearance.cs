// Stand-in for the third-party UI suite's appearance settings (the image, colours and styles an element is drawn with).
using System.Drawing;

namespace Infragistics.Win
{
    public class Appearance
    {
        public Image Image { get; set; }

        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderColor2 { get; set; }
        public Color BorderColor3DBase { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public TextTrimming TextTrimming { get; set; }

        /// <summary>Back to the defaults: no colour, image or style of its own.</summary>
        public void Reset()
        {
            foreach (var p in GetType().GetProperties())
                p.SetValue(this, p.PropertyType.IsValueType ? System.Activator.CreateInstance(p.PropertyType) : null);
        }
    }
}
