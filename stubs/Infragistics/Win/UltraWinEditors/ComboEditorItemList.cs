// Stand-in for the third-party UI suite's combo editor item list: the combo box's items, each read as a value list item
// (an item added as a plain value shows its text).
using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class ComboEditorItemList : IEnumerable
    {
        readonly ComboBox.ObjectCollection items;

        internal ComboEditorItemList(ComboBox.ObjectCollection items) { this.items = items; }

        public ValueListItem this[int index]
        {
            get { return items[index] as ValueListItem ?? new ValueListItem(items[index], System.Convert.ToString(items[index])); }
        }

        public int Count { get { return items.Count; } }

        public int Add(object dataValue) { return items.Add(dataValue); }

        public int Add(object dataValue, string displayText) { return items.Add(new ValueListItem(dataValue, displayText)); }

        public void AddRange(object[] values) { items.AddRange(values); }

        public void Insert(int index, object dataValue) { items.Insert(index, dataValue); }

        public void Remove(object dataValue) { items.Remove(dataValue); }

        public void RemoveAt(int index) { items.RemoveAt(index); }

        public bool Contains(object dataValue) { return items.Contains(dataValue); }

        public int IndexOf(object dataValue) { return items.IndexOf(dataValue); }

        public void Clear() { items.Clear(); }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}
