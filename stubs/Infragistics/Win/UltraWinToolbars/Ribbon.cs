// Stand-in for the third-party UI suite's ribbon: its tabs, application menu, caption, selected tab and minimized state,
// shown by the manager as a tab control in the form's top dock area.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public class Ribbon
    {
        internal TabControl View;
        bool minimized;

        public ApplicationMenu ApplicationMenu { get; } = new ApplicationMenu();
        public Image ApplicationMenuButtonImage { get; set; }
        public UIElementBorderStyle GroupBorderStyle { get; set; }
        public RibbonTabsCollection NonInheritedRibbonTabs { get; } = new RibbonTabsCollection();
        public RibbonTabSettings TabSettings { get; } = new RibbonTabSettings();
        public bool Visible { get; set; }
        public string Caption { get; set; }

        /// <summary>The tab shown, or the first tab before the ribbon is shown.</summary>
        public RibbonTab SelectedTab
        {
            get
            {
                if (View != null && View.SelectedTab != null)
                    return (RibbonTab)View.SelectedTab.Tag;
                return NonInheritedRibbonTabs.Count > 0 ? NonInheritedRibbonTabs[0] : null;
            }
            set
            {
                if (View != null)
                    foreach (TabPage page in View.TabPages)
                        if (page.Tag == value)
                            View.SelectedTab = page;
            }
        }

        /// <summary>A minimized ribbon shows its tab headers only.</summary>
        public bool IsMinimized
        {
            get { return minimized; }
            set
            {
                minimized = value;
                if (View != null && View.Parent != null)
                    View.Parent.Height = value ? View.ItemSize.Height + 6 : View.Tag is int ? (int)View.Tag : View.Parent.Height;
            }
        }
    }
}
