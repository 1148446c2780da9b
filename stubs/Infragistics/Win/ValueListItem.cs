// Stand-in for the third-party UI suite's value list item: a value and its display text.
namespace Infragistics.Win
{
    public class ValueListItem : Infragistics.Shared.SubObjectBase
    {
        public ValueListItem()
        {
        }

        public ValueListItem(object dataValue, string displayText)
        {
            DataValue = dataValue;
            DisplayText = displayText;
        }

        public object DataValue { get; set; }
        public string DisplayText { get; set; }

        /// <summary>The display text, else the value's text (an item given only a value shows it).</summary>
        public override string ToString()
        {
            return DisplayText ?? System.Convert.ToString(DataValue);
        }
    }
}
