// Stand-in for the third-party UI suite's group box (a plain WinForms group box).
namespace Infragistics.Win.Misc
{
    public class UltraGroupBox : System.Windows.Forms.GroupBox, System.ComponentModel.ISupportInitialize
    {
        /// <summary>
        /// Stored only: the WinForms GroupBox draws its usual frame and header whatever these are
        /// set to.
        /// </summary>
        public new GroupBoxBorderStyle BorderStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public GroupBoxViewStyle ViewStyle { get; set; }
        public Appearance ContentAreaAppearance { get; set; } = new Appearance();
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; } = true;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
