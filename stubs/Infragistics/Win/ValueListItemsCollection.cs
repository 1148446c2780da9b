// Stand-in for the third-party UI suite's value list items of an editor.
using System.Collections.ObjectModel;

namespace Infragistics.Win
{
    public class ValueListItemsCollection : Collection<ValueListItem>
    {
        /// <summary>Adds a value shown as its text.</summary>
        public ValueListItem Add(object dataValue)
        {
            ValueListItem item = new ValueListItem(dataValue, System.Convert.ToString(dataValue));
            base.Add(item);
            return item;
        }

        /// <summary>Adds an item as it is (its value, text and tag kept).</summary>
        public new void Add(ValueListItem item)
        {
            base.Add(item);
        }

        /// <summary>Adds a value shown as the given text.</summary>
        public ValueListItem Add(object dataValue, string displayText)
        {
            ValueListItem item = new ValueListItem(dataValue, displayText);
            base.Add(item);
            return item;
        }

        public void AddRange(ValueListItem[] items)
        {
            foreach (var item in items)
                Add(item);
        }
    }
}
