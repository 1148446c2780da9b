// Stand-in for the third-party UI suite's two-state button tool: a click toggles Checked (shared by the tools of its key)
// before the manager's ToolClick.
namespace Infragistics.Win.UltraWinToolbars
{
    public class StateButtonTool : ToolBase
    {
        CheckedState state = new CheckedState();

        public StateButtonTool(string key, string optionSetKey) : base(key) { OptionSetKey = optionSetKey; }

        public string OptionSetKey { get; set; }

        public bool Checked
        {
            get { return state.Value; }
            set { state.Value = value; SharedProps.OnChanged(); }
        }

        internal override void Share(ToolBase root)
        {
            base.Share(root);
            StateButtonTool other = root as StateButtonTool;
            if (other != null)
                state = other.state;
        }

        class CheckedState { public bool Value; }

        public StateButtonToolbarDisplayStyle ToolbarDisplayStyle { get; set; }
    }
}
