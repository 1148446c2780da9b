// Stand-in for the third-party UI suite's label control (a plain WinForms label).
namespace Infragistics.Win.Misc
{
    public class UltraLabel : System.Windows.Forms.Label
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; } = true;
    }
}
