// Stand-in for the third-party UI suite's check editor (a plain WinForms check box).
namespace Infragistics.Win.UltraWinEditors
{
    public class UltraCheckEditor : System.Windows.Forms.CheckBox, System.ComponentModel.ISupportInitialize
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; } = true;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
