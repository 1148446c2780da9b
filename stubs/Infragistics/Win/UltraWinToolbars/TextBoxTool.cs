// Stand-in for the third-party UI suite's text box tool: an edit field in the ribbon; a new text raises ToolValueChanged
// (the tool's and the manager's).
namespace Infragistics.Win.UltraWinToolbars
{
    public class TextBoxTool : ToolBase
    {
        string text;

        public TextBoxTool(string key) : base(key) { }

        public event ToolEventHandler ToolValueChanged;

        public string Text
        {
            get { return text; }
            set
            {
                if (text == value)
                    return;
                text = value;
                ToolValueChanged?.Invoke(this, new ToolEventArgs(this));
                Manager?.OnToolValueChanged(this);
            }
        }
    }
}
