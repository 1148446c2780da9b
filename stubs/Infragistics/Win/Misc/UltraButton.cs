// Stand-in for the third-party UI suite's button (a plain WinForms button).
namespace Infragistics.Win.Misc
{
    public class UltraButton : System.Windows.Forms.Button
    {
        public DefaultableBoolean UseFlatMode { get; set; }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public new Appearance Appearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; } = true;
    }
}
