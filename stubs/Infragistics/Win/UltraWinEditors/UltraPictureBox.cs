// Stand-in for the third-party UI suite's picture box (a plain WinForms picture box).
namespace Infragistics.Win.UltraWinEditors
{
    public class UltraPictureBox : System.Windows.Forms.PictureBox
    {
        public bool UseAppStyling { get; set; } = true;
        public System.Drawing.Color ImageTransparentColor { get; set; }
        public System.Drawing.Color BorderShadowColor { get; set; }
        public new object Image { get { return base.Image; } set { base.Image = value as System.Drawing.Image; } }
        public new UIElementBorderStyle BorderStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
    }
}
