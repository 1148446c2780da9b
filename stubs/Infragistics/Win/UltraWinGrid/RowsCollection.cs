// Stand-in for the third-party UI suite's grid rows, in the order they are shown (Move reorders the display only).
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class RowsCollection : Infragistics.Shared.SubObjectsCollectionBase, IEnumerable<UltraGridRow>
    {
        readonly UltraGrid grid;
        internal readonly List<UltraGridRow> Items = new List<UltraGridRow>();

        internal RowsCollection(UltraGrid grid) { this.grid = grid; }

        public int Count { get { return Items.Count; } }

        public UltraGridRow this[int index] { get { return Items[index]; } }

        public UltraGridBand Band { get { return grid.DisplayLayout.Bands.Count > 0 ? grid.DisplayLayout.Bands[0] : null; } }

        public int IndexOf(UltraGridRow row) { return Items.IndexOf(row); }

        /// <summary>The rows, in the order they are shown.</summary>
        public new UltraGridRow[] All { get { return Items.ToArray(); } }

        protected override object[] AllItems { get { return All; } }

        public void Move(UltraGridRow row, int newIndex)
        {
            Items.Remove(row);
            Items.Insert(newIndex, row);
            grid.UpdateView();
        }

        public IEnumerator<UltraGridRow> GetEnumerator() { return Items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
