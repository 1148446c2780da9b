// Stand-in for the third-party UI suite's ribbon group: a captioned set of tools on a ribbon tab.
namespace Infragistics.Win.UltraWinToolbars
{
    public class RibbonGroup
    {
        public RibbonGroup(string key) { Key = key; Caption = key; Visible = true; }

        public string Key { get; private set; }
        public string Caption { get; set; }
        public bool Visible { get; set; }
        public RibbonToolSize PreferredToolSize { get; set; }
        public ToolsCollection Tools { get; } = new ToolsCollection(null);
    }
}
