// Stand-in for the third-party UI suite's status bar: a WinForms status strip with one label a panel; the status text
// set for a control shows in the first panel while the mouse is over that control.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    public class UltraStatusBar : StatusStrip
    {
        public UltraStatusBar() { Panels = new UltraStatusPanelsCollection(this); AutoSize = false; Height = 24; }

        public UltraStatusPanelsCollection Panels { get; private set; }
        public ViewStyle ViewStyle { get; set; }

        public void SetStatusBarText(Control control, string text)
        {
            control.MouseEnter += (s, e) => { if (Panels.Count > 0) Panels[0].Text = text; };
            control.MouseLeave += (s, e) => { if (Panels.Count > 0) Panels[0].Text = string.Empty; };
        }
    }
}
