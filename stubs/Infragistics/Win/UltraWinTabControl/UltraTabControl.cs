// Stand-in for the third-party UI suite's tab control: a WinForms tab control showing one page a tab (the shared
// controls page is not a tab); SelectedTab is the tab whose page is shown.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public class UltraTabControl : TabControl, ISupportInitialize
    {
        UltraTabSharedControlsPage shared;

        public UltraTabsCollection Tabs { get; } = new UltraTabsCollection();
        public ViewStyle ViewStyle { get; set; }
        public new Appearance Appearance { get; set; } = new Appearance();
        public Appearance ActiveTabAppearance { get; set; } = new Appearance();
        public Appearance ClientAreaAppearance { get; set; } = new Appearance();
        public Appearance HotTrackAppearance { get; set; } = new Appearance();
        public Appearance ScrollButtonAppearance { get; set; } = new Appearance();
        public Appearance ScrollTrackAppearance { get; set; } = new Appearance();
        public Appearance SelectedTabAppearance { get; set; } = new Appearance();
        public Appearance TabHeaderAreaAppearance { get; set; } = new Appearance();
        public Appearance TabListButtonAppearance { get; set; } = new Appearance();

        /// <summary>Raised when another tab's page is shown (by a click or by setting ActiveTab or SelectedTab).</summary>
        public event ActiveTabChangedEventHandler ActiveTabChanged;
        public event SelectedTabChangedEventHandler SelectedTabChanged;
        UltraTab lastActive;

        public UltraTabControl()
        {
            Tabs.Owner = this;
        }

        /// <summary>The tab whose page is shown, as SelectedTab.</summary>
        public UltraTab ActiveTab
        {
            get { return SelectedTab; }
            set { SelectedTab = value; }
        }

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            UltraTab previous = lastActive;
            lastActive = SelectedTab;
            if (lastActive != previous) ActiveTabChanged?.Invoke(this, new ActiveTabChangedEventArgs(lastActive, previous));
            if (lastActive != previous) SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(lastActive, previous));
        }

        public UltraTabSharedControlsPage SharedControlsPage
        {
            get { return shared; }
            set { shared = value; TabPages.Remove(value); }
        }

        public UltraTab SelectedTab
        {
            get { return Tabs.Find(t => t.TabPage == base.SelectedTab); }
            set { base.SelectedTab = value == null ? null : value.TabPage; }
        }

        public void BeginInit() { }

        public void EndInit()
        {
            foreach (UltraTab tab in Tabs)
                if (tab.TabPage != null && tab.Text != null)
                    tab.TabPage.Text = tab.Text;
        }
    }
}
