// Stand-in for the third-party UI suite's appearance settings (the image, colours and styles an element is drawn with).
using System.Drawing;
using System.Linq;

namespace Infragistics.Win
{
    public class Appearance : Infragistics.Shared.SubObjectBase
    {
        public FontData FontData { get; } = new FontData();
        public object Image { get; set; }
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
        public ImageBackgroundStretchMargins ImageBackgroundStretchMargins { get; set; }

        public Color ForeColor { get; set; }
        Color backColor;
        /// <summary>Told when the back colour changes (a grid row's redraws its grid).</summary>
        internal System.Action Changed;
        public Color BackColor { get { return backColor; } set { backColor = value; Changed?.Invoke(); } }
        public Color BackColor2 { get; set; }
        public Color BackColorDisabled { get; set; }
        public Color BackColorDisabled2 { get; set; }
        public Alpha BorderAlpha { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderColor2 { get; set; }
        public Color BorderColor3DBase { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public VAlign TextVAlign { get; set; }
        public HAlign TextHAlign { get; set; }

        /// <summary>TextHAlign by its name ("Right", "Center").</summary>
        public string TextHAlignAsString
        {
            get { return TextHAlign.ToString(); }
            set { TextHAlign = (HAlign)System.Enum.Parse(typeof(HAlign), value); }
        }

        /// <summary>Back to the defaults: no colour, image or style of its own.</summary>
        public void Reset()
        {
            foreach (var p in GetType().GetProperties().Where(p => p.CanWrite && p.Name != nameof(TextHAlignAsString)))
                p.SetValue(this, p.PropertyType.IsValueType ? System.Activator.CreateInstance(p.PropertyType) : null);
        }
    }
}
