// Stand-in for the third-party UI suite's value lists of a grid layout, found by key.
using System.Collections.ObjectModel;
using System.Linq;

namespace Infragistics.Win
{
    public class ValueListsCollection : Collection<ValueList>
    {
        public ValueList Add(string key)
        {
            ValueList list = new ValueList(key);
            base.Add(list);
            return list;
        }

        public ValueList this[string key] { get { return this.FirstOrDefault(l => l.Key == key); } }
    }
}
