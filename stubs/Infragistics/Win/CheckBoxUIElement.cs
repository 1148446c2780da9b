// Stand-in for the third-party UI suite's check box element: a box drawn inside another element; a click turns it
// to Checked (or back to Unchecked when it was) and then raises ElementClick.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class CheckBoxUIElement : UIElement
    {
        public CheckBoxUIElement(UIElement parent) : base(parent) { }

        public event UIElementEventHandler ElementClick;

        public CheckState CheckState { get; set; }

        public Size CheckSize { get { return new Size(13, 13); } }

        internal void Click()
        {
            CheckState = CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
            if (ElementClick != null)
                ElementClick(this, new UIElementEventArgs(this));
        }

        internal void Draw(Graphics g)
        {
            ControlPaint.DrawCheckBox(g, Rect, CheckState == CheckState.Checked ? ButtonState.Checked
                : CheckState == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal);
        }
    }
}
