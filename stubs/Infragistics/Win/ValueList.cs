// Stand-in for the third-party UI suite's value list: a named list of the values a drop-down cell offers.
namespace Infragistics.Win
{
    public class ValueList
    {
        public ValueList(string key) { Key = key; }

        public string Key { get; private set; }

        public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();
    }
}
