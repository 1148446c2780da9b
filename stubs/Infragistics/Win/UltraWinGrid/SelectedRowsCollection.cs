// Stand-in for the third-party UI suite's grid selected rows; a change of the selection raises AfterSelectChange.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class SelectedRowsCollection : IEnumerable<UltraGridRow>
    {
        readonly UltraGrid grid;
        readonly List<UltraGridRow> items = new List<UltraGridRow>();

        internal SelectedRowsCollection(UltraGrid grid) { this.grid = grid; }

        public int Count { get { return items.Count; } }

        public UltraGridRow this[int index] { get { return items[index]; } }

        public bool Contains(UltraGridRow row) { return items.Contains(row); }

        public void Add(UltraGridRow row)
        {
            if (items.Contains(row))
                return;
            items.Add(row);
            grid.OnSelectionChanged();
        }

        public void Remove(UltraGridRow row)
        {
            if (items.Remove(row))
                grid.OnSelectionChanged();
        }

        public void Clear()
        {
            if (items.Count == 0)
                return;
            items.Clear();
            grid.OnSelectionChanged();
        }

        /// <summary>Makes the row the only selected one (a click on it): one change, raising the event once if any.</summary>
        internal void Select(UltraGridRow row)
        {
            if (items.Count == 1 && items[0] == row)
                return;
            items.Clear();
            items.Add(row);
            grid.OnSelectionChanged();
        }

        /// <summary>Drops rows that are no longer shown, without raising the event.</summary>
        internal void Keep(ICollection<UltraGridRow> shown) { items.RemoveAll(r => !shown.Contains(r)); }

        /// <summary>The rows selected when the walk begins: a change of the selection meanwhile (the grid re-made from its list) does not stop it.</summary>
        public IEnumerator<UltraGridRow> GetEnumerator() { return new List<UltraGridRow>(items).GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>The selected rows as an array.</summary>
        public UltraGridRow[] All { get { return items.ToArray(); } }
    }
}
