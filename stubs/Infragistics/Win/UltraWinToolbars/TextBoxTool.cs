// Stand-in for the third-party UI suite's text box tool: an edit field in the ribbon.
namespace Infragistics.Win.UltraWinToolbars
{
    public class TextBoxTool : ToolBase
    {
        public TextBoxTool(string key) : base(key) { }

        public string Text { get; set; }
    }
}
