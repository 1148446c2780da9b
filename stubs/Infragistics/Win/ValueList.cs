// Stand-in for the third-party UI suite's value list: a named list of the values a drop-down cell offers, and the one picked.
namespace Infragistics.Win
{
    public class ValueList : IValueList
    {
        public ValueList() { }

        public ValueList(string key) { Key = key; }

        /// <summary>The display text of the item at an index (null outside the list).</summary>
        public object GetValue(int index) { return index < 0 || index >= ValueListItems.Count ? null : ValueListItems[index].DisplayText; }

        public int SelectedItemIndex { get; set; } = -1;

        public string Key { get; private set; }

        public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();
    }
}
