// Stand-in for the third-party UI suite's pop-up menu tool: a button that drops down the tools it holds (a placed
// instance without tools of its own drops down those of the manager's tool of its key).
namespace Infragistics.Win.UltraWinToolbars
{
    public class PopupMenuTool : ToolBase
    {
        public PopupMenuTool(string key) : base(key) { Tools = new ToolsCollection(null); }

        public ToolsCollection Tools { get; private set; }
        public PopupMenuSettings Settings { get; } = new PopupMenuSettings();

        internal override void Share(ToolBase root)
        {
            base.Share(root);
            PopupMenuTool other = root as PopupMenuTool;
            if (other != null && Tools.Count == 0)
                Tools = other.Tools;
        }
    }
}
