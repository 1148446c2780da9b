// Stand-in for the third-party UI suite's area of the ribbon's application menu (left and right tool areas, footer).
namespace Infragistics.Win.UltraWinToolbars
{
    public class ApplicationMenuArea
    {
        public ToolsCollection NonInheritedTools { get; } = new ToolsCollection(null);
        public int MaxWidth { get; set; }
        public int MinWidth { get; set; }
    }
}
