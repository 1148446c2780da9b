// Stand-in for the third-party UI suite's list of status bar panels, found by key.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinStatusBar
{
    public class UltraStatusPanelsCollection : List<UltraStatusPanel>
    {
        readonly UltraStatusBar bar;

        internal UltraStatusPanelsCollection(UltraStatusBar bar) { this.bar = bar; }

        public UltraStatusPanel this[string key] { get { return Find(p => p.Key == key); } }

        /// <summary>
        /// Only this AddRange shows panels on the bar; the inherited Add or Insert does not, unlike
        /// the real collection.
        /// </summary>
        public new void AddRange(IEnumerable<UltraStatusPanel> panels)
        {
            foreach (UltraStatusPanel panel in panels)
            {
                Add(panel);
                if (panel.Style == PanelStyle.KeyState)
                    panel.Text = panel.KeyStateInfo.Key == KeyState.CapsLock ? "CAPS" : panel.KeyStateInfo.Key == KeyState.Scroll ? "SCRL" : panel.KeyStateInfo.Key.ToString().ToUpperInvariant();
                bar.Items.Add(panel.View);
            }
        }
    }
}
