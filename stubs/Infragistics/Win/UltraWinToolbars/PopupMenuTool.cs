// Stand-in for the third-party UI suite's pop-up menu tool: a button that drops down the tools it holds.
namespace Infragistics.Win.UltraWinToolbars
{
    public class PopupMenuTool : ToolBase
    {
        public PopupMenuTool(string key) : base(key) { Tools = new ToolsCollection(null); }

        public ToolsCollection Tools { get; private set; }
        public PopupMenuSettings Settings { get; } = new PopupMenuSettings();
    }
}
