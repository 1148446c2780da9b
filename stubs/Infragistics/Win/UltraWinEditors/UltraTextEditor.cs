// Stand-in for the third-party UI suite's text editor (a plain WinForms text box).
namespace Infragistics.Win.UltraWinEditors
{
    public class UltraTextEditor : System.Windows.Forms.TextBox, System.ComponentModel.ISupportInitialize
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; } = true;
        public new UIElementBorderStyle BorderStyle { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
