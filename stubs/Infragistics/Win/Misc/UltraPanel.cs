// Stand-in for the third-party UI suite's panel: a WinForms panel whose child controls sit in its client area.
namespace Infragistics.Win.Misc
{
    public class UltraPanel : System.Windows.Forms.Panel
    {
        public UltraPanel()
        {
            ClientArea = new System.Windows.Forms.Panel { Dock = System.Windows.Forms.DockStyle.Fill };
            Controls.Add(ClientArea);
        }

        public System.Windows.Forms.Panel ClientArea { get; private set; }
    }
}
