// Stand-in for the third-party UI suite's ribbon tab: a key, a caption and its groups.
namespace Infragistics.Win.UltraWinToolbars
{
    public class RibbonTab
    {
        public RibbonTab(string key) { Key = key; Caption = key; }

        public string Key { get; private set; }
        public string Caption { get; set; }
        public RibbonGroupsCollection Groups { get; } = new RibbonGroupsCollection();
    }
}
