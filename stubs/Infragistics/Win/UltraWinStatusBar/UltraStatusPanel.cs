// Stand-in for the third-party UI suite's status bar panel: a key, a text (or a key state) and a width.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    public class UltraStatusPanel
    {
        internal readonly ToolStripStatusLabel View = new ToolStripStatusLabel { AutoSize = false, Size = new System.Drawing.Size(100, 20), TextAlign = System.Drawing.ContentAlignment.MiddleLeft };

        public string Key { get; set; }
        public string Text { get { return View.Text; } set { View.Text = value; } }
        public int Width { get { return View.Width; } set { View.Width = value; } }
        public PanelSizingMode SizingMode { get { return View.Spring ? PanelSizingMode.Spring : PanelSizingMode.Fixed; } set { View.Spring = value == PanelSizingMode.Spring; } }
        public PanelStyle Style { get; set; }
        public KeyStateInfo KeyStateInfo { get; } = new KeyStateInfo();
        public Appearance Appearance { get; set; }
    }
}
