// Stand-in for the third-party UI suite's tab: a key, a caption and the page it shows.
namespace Infragistics.Win.UltraWinTabControl
{
    public class UltraTab
    {
        string text;

        public string Key { get; set; }
        public UltraTabPageControl TabPage { get; set; }
        public object Tag { get; set; }

        /// <summary>A disabled tab's page takes no input.</summary>
        public bool Enabled
        {
            get { return TabPage == null || TabPage.Enabled; }
            set { if (TabPage != null) TabPage.Enabled = value; }
        }

        /// <summary>Whether the tab control shows this tab's page; setting it shows the page.</summary>
        public bool Selected
        {
            get { var owner = TabPage == null ? null : TabPage.Parent as UltraTabControl; return owner != null && owner.SelectedTab == this; }
            set { var owner = TabPage == null ? null : TabPage.Parent as UltraTabControl; if (value && owner != null) owner.SelectedTab = this; }
        }
        public Appearance Appearance { get; set; } = new Appearance();

        public string ToolTipText
        {
            get { return TabPage == null ? null : TabPage.ToolTipText; }
            set { if (TabPage != null) TabPage.ToolTipText = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; if (TabPage != null) TabPage.Text = value; }
        }
    }
}
