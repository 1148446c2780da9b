// Stand-in for the third-party UI suite's button tool: clicking it raises the manager's ToolClick.
namespace Infragistics.Win.UltraWinToolbars
{
    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }
    }
}
