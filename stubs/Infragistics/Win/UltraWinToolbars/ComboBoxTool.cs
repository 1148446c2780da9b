// Stand-in for the third-party UI suite's combo box tool: a drop-down list in the ribbon over a value list; choosing an
// item (or setting the text of one) makes its data value the tool's value and raises the manager's ToolValueChanged.
namespace Infragistics.Win.UltraWinToolbars
{
    public class ComboBoxTool : ToolBase
    {
        object value;

        public ComboBoxTool(string key) : base(key) { }

        public ValueList ValueList { get; set; }

        public object Value
        {
            get { return value; }
            set
            {
                if (Equals(this.value, value))
                    return;
                this.value = value;
                Manager?.OnToolValueChanged(this);
            }
        }

        /// <summary>The display text of the chosen item; setting it chooses the item of that text.</summary>
        public string Text
        {
            get
            {
                if (ValueList != null)
                    foreach (ValueListItem item in ValueList.ValueListItems)
                        if (Equals(item.DataValue, value))
                            return item.DisplayText;
                return value == null ? null : value.ToString();
            }
            set
            {
                if (ValueList != null)
                    foreach (ValueListItem item in ValueList.ValueListItems)
                        if (item.DisplayText == value)
                        {
                            Value = item.DataValue;
                            return;
                        }
                Value = value;
            }
        }
    }
}
